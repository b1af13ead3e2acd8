using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Dlg2RadioButtons with a check box under the group box.
	/// </summary>
	public class Dlg2RadioButtons1Checkbox : Dlg2RadioButtons
	{
		public string m_strOption3Caption;
		public bool m_bOption3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPCheckBox checkBox_Option3;

		public Dlg2RadioButtons1Checkbox()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strOption3Caption = "";
			this.m_bOption3 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			// An empty caption hides the check box; m_bOption3 then comes back as it went in.
			checkBox_Option3.Visible = (m_strOption3Caption.Length > 0);
			checkBox_Option3.Text = m_strOption3Caption;
			checkBox_Option3.Checked = m_bOption3;

			return iRet;
		}

		private void Dlg2RadioButtons1Checkbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_bOption3 = checkBox_Option3.Checked;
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
			this.checkBox_Option3 = new IPCheckBox();
			this.SuspendLayout();
			// 
			// checkBox_Option3
			// 
			this.checkBox_Option3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option3.IPUseCustom = false;
			this.checkBox_Option3.Location = new System.Drawing.Point(225, 318);
			this.checkBox_Option3.Name = "checkBox_Option3";
			this.checkBox_Option3.Size = new System.Drawing.Size(513, 32);
			this.checkBox_Option3.TabIndex = 7;
			this.checkBox_Option3.Text = "Option 3";
			this.checkBox_Option3.UseVisualStyleBackColor = true;
			// 
			// Dlg2RadioButtons1Checkbox
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.checkBox_Option3);
			this.Name = "Dlg2RadioButtons1Checkbox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg2RadioButtons1Checkbox_FormClosing);
			this.Controls.SetChildIndex(this.checkBox_Option3, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
