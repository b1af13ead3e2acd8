using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// DlgMaintenanceOptions with a third option and its description.
	/// </summary>
	public class DlgMaintenanceOptions2 : DlgMaintenanceOptions
	{
		public string m_strOption3Caption;
		public string m_strOption3Description;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPRadioButton radioButton_Option3;
		private IPLabel label_Option3Description;

		public DlgMaintenanceOptions2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strOption3Caption = "";
			this.m_strOption3Description = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			base.InitDialogInstance();

			this.radioButton_Option3.Text = m_strOption3Caption;
			this.label_Option3Description.Text = m_strOption3Description;
			this.radioButton_Option3.Checked = (m_eSelectedOption == SelectedOption.Option3);

			return 0;
		}

		/// <summary>
		/// Runs after the base handler, which has already taken Option1 or Option2.
		/// </summary>
		private void DlgMaintenanceOptions2_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.radioButton_Option3.Checked)
				m_eSelectedOption = SelectedOption.Option3;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.radioButton_Option3 = new IPRadioButton();
			this.label_Option3Description = new IPLabel();
			this.SuspendLayout();
			// 
			// radioButton_Option3
			// 
			this.radioButton_Option3.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_Option3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Option3.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPUseCustom = false;
			this.radioButton_Option3.Location = new System.Drawing.Point(225, 385);
			this.radioButton_Option3.Name = "radioButton_Option3";
			this.radioButton_Option3.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option3.TabIndex = 6;
			this.radioButton_Option3.TabStop = true;
			this.radioButton_Option3.UseVisualStyleBackColor = true;
			// 
			// label_Option3Description
			// 
			this.label_Option3Description.CSSClass = "font12 colormain";
			this.label_Option3Description.Location = new System.Drawing.Point(240, 408);
			this.label_Option3Description.Name = "label_Option3Description";
			this.label_Option3Description.Size = new System.Drawing.Size(498, 50);
			this.label_Option3Description.TabIndex = 34;
			// 
			// DlgMaintenanceOptions2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Option3Description);
			this.Controls.Add(this.radioButton_Option3);
			this.Name = "DlgMaintenanceOptions2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMaintenanceOptions2_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.radioButton_Option3, 0);
			this.Controls.SetChildIndex(this.label_Option3Description, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
