using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// A Windows sign-in check box over a user name and password; while it is checked the two boxes are
	/// disabled. The user box is read-only when m_bTextbox1ReadOnly.
	/// </summary>
	public class DlgUserPasswordCheckbox : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strCheckboxCaption;
		public bool m_bUseWinAuth;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strUser;
		public string m_strPassword;
		public bool m_bTextbox1ReadOnly;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPCheckBox checkBox_UseWinAuth;
		private IPLabel label_Textbox1;
		private IPTextBox textBox_User;
		private IPLabel label_Textbox2;
		private IPTextBox textBox_Password;

		public DlgUserPasswordCheckbox()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strCheckboxCaption = "";
			this.m_bUseWinAuth = false;
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strUser = "";
			this.m_strPassword = "";
			this.m_bTextbox1ReadOnly = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			if (m_strCheckboxCaption.Length > 0)
				checkBox_UseWinAuth.Text = m_strCheckboxCaption;
			label_Textbox1.Text = m_strTextbox1Caption;
			label_Textbox2.Text = m_strTextbox2Caption;
			textBox_User.Text = m_strUser;
			textBox_Password.Text = m_strPassword;
			textBox_User.ReadOnly = m_bTextbox1ReadOnly;
			checkBox_UseWinAuth.Checked = m_bUseWinAuth;
			Helper_EnableCredentials();

			return 0;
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

		/// <summary>
		/// With SQL sign-in, Next stays on the page while the template's credential check fails.
		/// </summary>
		private void DlgUserPasswordCheckbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			if ((this.DialogResult == DialogResult.OK) && !checkBox_UseWinAuth.Checked &&
				!Helper_CheckCredentials(textBox_User.Text, textBox_Password.Text, null))
			{
				e.Cancel = true;
				this.DialogResult = DialogResult.None;
				return;
			}
			m_bUseWinAuth = checkBox_UseWinAuth.Checked;
			m_strUser = textBox_User.Text;
			m_strPassword = textBox_Password.Text;
		}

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
			this.label_Explanation = new IPLabel();
			this.checkBox_UseWinAuth = new IPCheckBox();
			this.label_Textbox1 = new IPLabel();
			this.textBox_User = new IPTextBox();
			this.label_Textbox2 = new IPLabel();
			this.textBox_Password = new IPTextBox();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 130);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 60);
			this.label_Explanation.TabIndex = 1;
			// 
			// checkBox_UseWinAuth
			// 
			this.checkBox_UseWinAuth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_UseWinAuth.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_UseWinAuth.IPUseCustom = false;
			this.checkBox_UseWinAuth.Text = "Use Windows authentication";
			this.checkBox_UseWinAuth.Location = new System.Drawing.Point(225, 200);
			this.checkBox_UseWinAuth.Name = "checkBox_UseWinAuth";
			this.checkBox_UseWinAuth.Size = new System.Drawing.Size(513, 24);
			this.checkBox_UseWinAuth.TabIndex = 2;
			this.checkBox_UseWinAuth.UseVisualStyleBackColor = true;
			this.checkBox_UseWinAuth.CheckedChanged += new System.EventHandler(this.checkBox_UseWinAuth_CheckedChanged);
			// 
			// label_Textbox1
			// 
			this.label_Textbox1.CSSClass = "font12 colormain";
			this.label_Textbox1.Location = new System.Drawing.Point(225, 240);
			this.label_Textbox1.Name = "label_Textbox1";
			this.label_Textbox1.Size = new System.Drawing.Size(513, 20);
			this.label_Textbox1.TabIndex = 3;
			// 
			// textBox_User
			// 
			this.textBox_User.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_User.IPUseCustom = false;
			this.textBox_User.Location = new System.Drawing.Point(225, 262);
			this.textBox_User.Name = "textBox_User";
			this.textBox_User.Size = new System.Drawing.Size(300, 22);
			this.textBox_User.TabIndex = 4;
			// 
			// label_Textbox2
			// 
			this.label_Textbox2.CSSClass = "font12 colormain";
			this.label_Textbox2.Location = new System.Drawing.Point(225, 300);
			this.label_Textbox2.Name = "label_Textbox2";
			this.label_Textbox2.Size = new System.Drawing.Size(513, 20);
			this.label_Textbox2.TabIndex = 5;
			// 
			// textBox_Password
			// 
			this.textBox_Password.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Password.IPUseCustom = false;
			this.textBox_Password.UseSystemPasswordChar = true;
			this.textBox_Password.Location = new System.Drawing.Point(225, 322);
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.Size = new System.Drawing.Size(300, 22);
			this.textBox_Password.TabIndex = 6;
			// 
			// DlgUserPasswordCheckbox
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Password);
			this.Controls.Add(this.label_Textbox2);
			this.Controls.Add(this.textBox_User);
			this.Controls.Add(this.label_Textbox1);
			this.Controls.Add(this.checkBox_UseWinAuth);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgUserPasswordCheckbox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgUserPasswordCheckbox_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.checkBox_UseWinAuth, 0);
			this.Controls.SetChildIndex(this.label_Textbox1, 0);
			this.Controls.SetChildIndex(this.textBox_User, 0);
			this.Controls.SetChildIndex(this.label_Textbox2, 0);
			this.Controls.SetChildIndex(this.textBox_Password, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
