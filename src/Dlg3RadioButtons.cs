using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Dlg2RadioButtons with a third option in the group box; each option can be disabled.
	/// </summary>
	public class Dlg3RadioButtons : Dlg2RadioButtons
	{
		public string m_strOption3Caption;
		public bool m_bOption1Disabled;
		public bool m_bOption2Disabled;
		public bool m_bOption3Disabled;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPRadioButton radioButton_Option3;

		public Dlg3RadioButtons()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strOption3Caption = "";
			this.m_bOption1Disabled = false;
			this.m_bOption2Disabled = false;
			this.m_bOption3Disabled = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			if (m_strOption3Caption.Length > 0)
				radioButton_Option3.Text = m_strOption3Caption;
			radioButton_Option3.Checked = (m_eSelectedOption == SelectedOption.Option3);

			radioButton_Option1.Enabled = !m_bOption1Disabled;
			radioButton_Option2.Enabled = !m_bOption2Disabled;
			radioButton_Option3.Enabled = !m_bOption3Disabled;

			return iRet;
		}

		private void Dlg3RadioButtons_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (radioButton_Option3.Checked)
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
			this.groupBox_Options.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox_Options
			// 
			this.groupBox_Options.Controls.Add(this.radioButton_Option3);
			this.groupBox_Options.Size = new System.Drawing.Size(513, 168);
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
			this.radioButton_Option3.Location = new System.Drawing.Point(15, 128);
			this.radioButton_Option3.Name = "radioButton_Option3";
			this.radioButton_Option3.Size = new System.Drawing.Size(483, 20);
			this.radioButton_Option3.TabIndex = 3;
			this.radioButton_Option3.TabStop = true;
			this.radioButton_Option3.Text = "Option 3";
			this.radioButton_Option3.UseVisualStyleBackColor = true;
			// 
			// Dlg3RadioButtons
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Name = "Dlg3RadioButtons";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg3RadioButtons_FormClosing);
			this.groupBox_Options.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
