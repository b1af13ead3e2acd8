/*
 * Builds a wizard page that takes captions and values through public fields: the caller sets them,
 * calls InitDialogInstance, shows the page, and reads m_strPort, m_strUser and m_strPassword back
 * after it closes. The confirmation box is never copied into a field; it only gates Next in the
 * closing handler, which runs the shared credential check first and the match second.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page asking for the central site's port and the user and password it is to accept,
	/// the password twice. Next stays on the page while the two passwords differ, or while the user
	/// name or password holds a character outside ASCII and the template has a message for it.
	/// </summary>
	public class DlgCentralSiteConfig : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strExplanation2;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strTextbox3Caption;
		public string m_strTextbox4Caption;
		public string m_strPort;
		public string m_strUser;
		public string m_strPassword;
		/// <summary>
		/// Title and text of the mismatch box, with English defaults the caller may replace.
		/// </summary>
		public string m_strMismatchMsgBoxTitle;
		public string m_strMismatchErrMsg;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Explanation2;
		private IPLabel label_Port;
		private IPTextBox textBox_Port;
		private IPLabel label_User;
		private IPTextBox textBox_User;
		private IPLabel label_Password;
		private IPTextBox textBox_Password;
		private IPLabel label_Confirm;
		private IPTextBox textBox_Confirm;

		public DlgCentralSiteConfig()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strExplanation2 = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox3Caption = "";
			this.m_strTextbox4Caption = "";
			this.m_strPort = "";
			this.m_strUser = "";
			this.m_strPassword = "";
			this.m_strMismatchMsgBoxTitle = "Password";
			this.m_strMismatchErrMsg = "The passwords do not match.";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. The confirmation
		/// starts as the given password, so an unchanged one passes. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Explanation2.Text = m_strExplanation2;

			// An empty caption keeps the designer text, as "Confirm password:" when
			// m_strTextbox4Caption is "".
			if (m_strTextbox1Caption.Length > 0)
				label_Port.Text = m_strTextbox1Caption;
			if (m_strTextbox2Caption.Length > 0)
				label_User.Text = m_strTextbox2Caption;
			if (m_strTextbox3Caption.Length > 0)
				label_Password.Text = m_strTextbox3Caption;
			if (m_strTextbox4Caption.Length > 0)
				label_Confirm.Text = m_strTextbox4Caption;

			textBox_Port.Text = m_strPort;
			textBox_User.Text = m_strUser;
			textBox_Password.Text = m_strPassword;
			textBox_Confirm.Text = m_strPassword;

			return iRet;
		}

		/// <summary>
		/// Copies the boxes back for every way of closing; on Next a failed check keeps the page
		/// open, the mismatch with this page's own title and message.
		/// </summary>
		private void DlgCentralSiteConfig_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Copied on every close, before the early return, so the caller sees the last entry
			// even when Next is refused.
			m_strPort = textBox_Port.Text;
			m_strUser = textBox_User.Text;
			m_strPassword = textBox_Password.Text;

			if (this.DialogResult != DialogResult.OK)
				return;

			// The match is compared only after the credential check passes, so this handler shows
			// the mismatch box only then; a password "abc" confirmed as "abd" that passes the
			// check gets it.
			if (!Helper_CheckCredentials(m_strUser, m_strPassword, null))
			{
				e.Cancel = true;
			}
			else if (textBox_Confirm.Text != m_strPassword)
			{
				MessageBox.Show(this, m_strMismatchErrMsg, m_strMismatchMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}
			// Covers both failing branches; resetting to None keeps the page from closing with OK.
			if (e.Cancel)
				this.DialogResult = DialogResult.None;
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
			this.label_Explanation = new IPLabel();
			this.label_Explanation2 = new IPLabel();
			this.label_Port = new IPLabel();
			this.textBox_Port = new IPTextBox();
			this.label_User = new IPLabel();
			this.textBox_User = new IPTextBox();
			this.label_Password = new IPLabel();
			this.textBox_Password = new IPTextBox();
			this.label_Confirm = new IPLabel();
			this.textBox_Confirm = new IPTextBox();
			this.SuspendLayout();
			// 
			// button_Back
			// 
			this.button_Back.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Back.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Back.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			// 
			// button_Next
			// 
			this.button_Next.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.button_Next.FlatAppearance.BorderSize = 0;
			this.button_Next.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			this.button_Next.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 113);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 50);
			this.label_Explanation.TabIndex = 1;
			// 
			// label_Explanation2
			// 
			this.label_Explanation2.CSSClass = "font12 colormain";
			this.label_Explanation2.Location = new System.Drawing.Point(225, 168);
			this.label_Explanation2.Name = "label_Explanation2";
			this.label_Explanation2.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation2.TabIndex = 2;
			// 
			// label_Port
			// 
			this.label_Port.CSSClass = "font12 colormain";
			this.label_Port.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Port.Text = "Port:";
			this.label_Port.Location = new System.Drawing.Point(225, 215);
			this.label_Port.Name = "label_Port";
			this.label_Port.Size = new System.Drawing.Size(312, 15);
			this.label_Port.TabIndex = 3;
			// 
			// textBox_Port
			// 
			this.textBox_Port.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Port.IPUseCustom = false;
			this.textBox_Port.MaxLength = 5;
			this.textBox_Port.Location = new System.Drawing.Point(225, 232);
			this.textBox_Port.Name = "textBox_Port";
			this.textBox_Port.Size = new System.Drawing.Size(75, 21);
			this.textBox_Port.TabIndex = 4;
			// 
			// label_User
			// 
			this.label_User.CSSClass = "font12 colormain";
			this.label_User.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_User.Text = "User name:";
			this.label_User.Location = new System.Drawing.Point(225, 265);
			this.label_User.Name = "label_User";
			this.label_User.Size = new System.Drawing.Size(312, 15);
			this.label_User.TabIndex = 5;
			// 
			// textBox_User
			// 
			this.textBox_User.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_User.IPUseCustom = false;
			this.textBox_User.MaxLength = 511;
			this.textBox_User.Location = new System.Drawing.Point(225, 282);
			this.textBox_User.Name = "textBox_User";
			this.textBox_User.Size = new System.Drawing.Size(312, 21);
			this.textBox_User.TabIndex = 6;
			// 
			// label_Password
			// 
			this.label_Password.CSSClass = "font12 colormain";
			this.label_Password.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Password.Text = "Password:";
			this.label_Password.Location = new System.Drawing.Point(225, 315);
			this.label_Password.Name = "label_Password";
			this.label_Password.Size = new System.Drawing.Size(312, 15);
			this.label_Password.TabIndex = 7;
			// 
			// textBox_Password
			// 
			this.textBox_Password.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Password.IPUseCustom = false;
			this.textBox_Password.MaxLength = 511;
			this.textBox_Password.PasswordChar = '*';
			this.textBox_Password.Location = new System.Drawing.Point(225, 332);
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.Size = new System.Drawing.Size(312, 21);
			this.textBox_Password.TabIndex = 8;
			// 
			// label_Confirm
			// 
			this.label_Confirm.CSSClass = "font12 colormain";
			this.label_Confirm.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Confirm.Text = "Confirm password:";
			this.label_Confirm.Location = new System.Drawing.Point(225, 365);
			this.label_Confirm.Name = "label_Confirm";
			this.label_Confirm.Size = new System.Drawing.Size(312, 15);
			this.label_Confirm.TabIndex = 9;
			// 
			// textBox_Confirm
			// 
			this.textBox_Confirm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Confirm.IPUseCustom = false;
			this.textBox_Confirm.MaxLength = 511;
			this.textBox_Confirm.PasswordChar = '*';
			this.textBox_Confirm.Location = new System.Drawing.Point(225, 382);
			this.textBox_Confirm.Name = "textBox_Confirm";
			this.textBox_Confirm.Size = new System.Drawing.Size(312, 21);
			this.textBox_Confirm.TabIndex = 10;
			// 
			// DlgCentralSiteConfig
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Confirm);
			this.Controls.Add(this.label_Confirm);
			this.Controls.Add(this.textBox_Password);
			this.Controls.Add(this.label_Password);
			this.Controls.Add(this.textBox_User);
			this.Controls.Add(this.label_User);
			this.Controls.Add(this.textBox_Port);
			this.Controls.Add(this.label_Port);
			this.Controls.Add(this.label_Explanation2);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgCentralSiteConfig";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCentralSiteConfig_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Explanation2, 0);
			this.Controls.SetChildIndex(this.label_Port, 0);
			this.Controls.SetChildIndex(this.textBox_Port, 0);
			this.Controls.SetChildIndex(this.label_User, 0);
			this.Controls.SetChildIndex(this.textBox_User, 0);
			this.Controls.SetChildIndex(this.label_Password, 0);
			this.Controls.SetChildIndex(this.textBox_Password, 0);
			this.Controls.SetChildIndex(this.label_Confirm, 0);
			this.Controls.SetChildIndex(this.textBox_Confirm, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
