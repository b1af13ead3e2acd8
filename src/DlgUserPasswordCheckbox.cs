using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The user name and password page with a Windows sign-in check box under the two boxes;
	/// while it is checked the boxes are disabled and Next skips the credential check.
	/// </summary>
	public class DlgUserPasswordCheckbox : DlgUserPassword
	{
		public string m_strCheckboxCaption;
		public bool m_bUseWinAuth;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPCheckBox checkBox_UseWinAuth;

		public DlgUserPasswordCheckbox()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strCheckboxCaption = "";
			this.m_bUseWinAuth = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			if (m_strCheckboxCaption.Length > 0)
				checkBox_UseWinAuth.Text = m_strCheckboxCaption;
			checkBox_UseWinAuth.Checked = m_bUseWinAuth;
			Helper_EnableCredentials();

			return iRet;
		}

		private void Helper_EnableCredentials()
		{
			textBox_User.Enabled = !checkBox_UseWinAuth.Checked;
			textBox_Password.Enabled = !checkBox_UseWinAuth.Checked;
		}

		private void checkBox_UseWinAuth_CheckedChanged(object sender, EventArgs e)
		{
			Helper_EnableCredentials();
		}

		private void DlgUserPasswordCheckbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_bUseWinAuth = checkBox_UseWinAuth.Checked;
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
		private void InitializeComponent()
		{
			this.checkBox_UseWinAuth = new IPCheckBox();
			this.SuspendLayout();
			// 
			// checkBox_UseWinAuth
			// 
			this.checkBox_UseWinAuth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_UseWinAuth.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_UseWinAuth.IPUseCustom = false;
			this.checkBox_UseWinAuth.Text = "Use Windows authentication";
			this.checkBox_UseWinAuth.Location = new System.Drawing.Point(225, 315);
			this.checkBox_UseWinAuth.Name = "checkBox_UseWinAuth";
			this.checkBox_UseWinAuth.Size = new System.Drawing.Size(513, 24);
			this.checkBox_UseWinAuth.TabIndex = 6;
			this.checkBox_UseWinAuth.UseVisualStyleBackColor = true;
			this.checkBox_UseWinAuth.CheckedChanged += new System.EventHandler(this.checkBox_UseWinAuth_CheckedChanged);
			// 
			// DlgUserPasswordCheckbox
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.checkBox_UseWinAuth);
			this.Name = "DlgUserPasswordCheckbox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgUserPasswordCheckbox_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.checkBox_UseWinAuth, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
