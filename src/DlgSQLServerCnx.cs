/*
 * Gathers a database server name and a sign-in choice, and hands them back through the same public
 * fields that seed the controls. InitDialogInstance copies the fields into the controls, applies
 * any caption overrides and forces the Windows-authentication box to match the allowed modes. The
 * CheckedChanged handler keeps the login boxes in step with that box. FormClosing copies every
 * control back and, only on OK with SQL sign-in, can veto the close through
 * Helper_CheckCredentials.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page asking for the database server and how to sign in to it: with the Windows
	/// account, or with a SQL Server login name and password, as far as m_eAllowedAuthModes allows.
	/// </summary>
	public class DlgSQLServerCnx : Dlg_Template
	{
		/// <summary>
		/// WindowsOnly forces the box checked and SQLOnly forces it clear, both disabled.
		/// WindowsAndSQL leaves it to the user, starting from m_bUseWinAuth.
		/// </summary>
		public enum AllowedAuthModes
		{
			WindowsOnly,
			SQLOnly,
			WindowsAndSQL,
		}

		public string m_strExplanation;
		/// <summary>
		/// Each non-empty caption replaces a designer text: Textbox1 names the server label,
		/// Textbox2 the login label, Textbox3 the password label, Checkbox1 the check box and
		/// Groupbox1 the group. The explanation is always assigned, so empty blanks it.
		/// </summary>
		public string m_strTextbox1Caption;
		public string m_strCheckbox1Caption;
		public string m_strGroupbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strTextbox3Caption;
		public AllowedAuthModes m_eAllowedAuthModes;
		/// <summary>
		/// These four are both input and result: they fill the controls and are overwritten from
		/// them on every close.
		/// </summary>
		public string m_strSQLServer;
		public bool m_bUseWinAuth;
		public string m_strSQLLoginName;
		public string m_strPassword;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_SQLServer;
		private IPTextBox textBox_SQLServer;
		private System.Windows.Forms.GroupBox groupBox_Login;
		private IPCheckBox checkBox_WinAuth;
		private IPLabel label_LoginName;
		private IPTextBox textBox_LoginName;
		private IPLabel label_Password;
		private IPTextBox textBox_Password;

		public DlgSQLServerCnx()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strTextbox1Caption = "";
			this.m_strCheckbox1Caption = "";
			this.m_strGroupbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox3Caption = "";
			// By default both modes are allowed and Windows sign-in starts checked.
			this.m_eAllowedAuthModes = AllowedAuthModes.WindowsAndSQL;
			this.m_strSQLServer = "";
			this.m_bUseWinAuth = true;
			this.m_strSQLLoginName = "";
			this.m_strPassword = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. A single allowed
		/// sign-in mode overrides m_bUseWinAuth and locks the check box. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			if (m_strTextbox1Caption.Length > 0)
				label_SQLServer.Text = m_strTextbox1Caption;
			if (m_strGroupbox1Caption.Length > 0)
				groupBox_Login.Text = m_strGroupbox1Caption;
			if (m_strCheckbox1Caption.Length > 0)
				checkBox_WinAuth.Text = m_strCheckbox1Caption;
			if (m_strTextbox2Caption.Length > 0)
				label_LoginName.Text = m_strTextbox2Caption;
			if (m_strTextbox3Caption.Length > 0)
				label_Password.Text = m_strTextbox3Caption;

			textBox_SQLServer.Text = m_strSQLServer;
			textBox_LoginName.Text = m_strSQLLoginName;
			textBox_Password.Text = m_strPassword;

			// The field itself is forced, not only the box, so it already matches the allowed mode
			// before the page closes.
			if (m_eAllowedAuthModes == AllowedAuthModes.WindowsOnly)
				m_bUseWinAuth = true;
			else if (m_eAllowedAuthModes == AllowedAuthModes.SQLOnly)
				m_bUseWinAuth = false;
			checkBox_WinAuth.Enabled = (m_eAllowedAuthModes == AllowedAuthModes.WindowsAndSQL);
			checkBox_WinAuth.Checked = m_bUseWinAuth;
			// The handler is called directly so the login boxes match the box even when setting
			// Checked raised no change event.
			checkBox_WinAuth_CheckedChanged(checkBox_WinAuth, EventArgs.Empty);

			return iRet;
		}

		/// <summary>
		/// The login name and password are usable only with SQL Server sign-in.
		/// </summary>
		private void checkBox_WinAuth_CheckedChanged(object sender, EventArgs e)
		{
			// Only the enabled state changes. The typed texts are kept, so switching back restores
			// them, and FormClosing still copies them out under Windows sign-in.
			textBox_LoginName.Enabled = !checkBox_WinAuth.Checked;
			textBox_Password.Enabled = !checkBox_WinAuth.Checked;
		}

		/// <summary>
		/// Copies the controls back for every way of closing; on Next with SQL Server sign-in a
		/// failed credential check keeps the page open.
		/// </summary>
		private void DlgSQLServerCnx_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Copying comes before the check, so the fields hold what was entered even when the
			// close is vetoed or the page ends with Cancel or Back.
			m_strSQLServer = textBox_SQLServer.Text;
			m_bUseWinAuth = checkBox_WinAuth.Checked;
			m_strSQLLoginName = textBox_LoginName.Text;
			m_strPassword = textBox_Password.Text;

			// Windows sign-in, and any result other than OK, skip the credential check.
			if (this.DialogResult == DialogResult.OK && !m_bUseWinAuth && !Helper_CheckCredentials(m_strSQLLoginName, m_strPassword, null))
			{
				e.Cancel = true;
				// Clearing the OK result leaves the page open with no result until the user acts
				// again.
				this.DialogResult = DialogResult.None;
				return;
			}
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
			this.label_SQLServer = new IPLabel();
			this.textBox_SQLServer = new IPTextBox();
			this.groupBox_Login = new System.Windows.Forms.GroupBox();
			this.checkBox_WinAuth = new IPCheckBox();
			this.label_LoginName = new IPLabel();
			this.textBox_LoginName = new IPTextBox();
			this.label_Password = new IPLabel();
			this.textBox_Password = new IPTextBox();
			this.groupBox_Login.SuspendLayout();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 60);
			this.label_Explanation.TabIndex = 1;
			// 
			// label_SQLServer
			// 
			this.label_SQLServer.CSSClass = "font12 colormain";
			this.label_SQLServer.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_SQLServer.Text = "Database server:";
			this.label_SQLServer.Location = new System.Drawing.Point(225, 185);
			this.label_SQLServer.Name = "label_SQLServer";
			this.label_SQLServer.Size = new System.Drawing.Size(312, 15);
			this.label_SQLServer.TabIndex = 2;
			// 
			// textBox_SQLServer
			// 
			this.textBox_SQLServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_SQLServer.IPUseCustom = false;
			this.textBox_SQLServer.MaxLength = 1023;
			this.textBox_SQLServer.Location = new System.Drawing.Point(225, 202);
			this.textBox_SQLServer.Name = "textBox_SQLServer";
			this.textBox_SQLServer.Size = new System.Drawing.Size(312, 21);
			this.textBox_SQLServer.TabIndex = 3;
			// 
			// groupBox_Login
			// 
			this.groupBox_Login.Controls.Add(this.textBox_Password);
			this.groupBox_Login.Controls.Add(this.label_Password);
			this.groupBox_Login.Controls.Add(this.textBox_LoginName);
			this.groupBox_Login.Controls.Add(this.label_LoginName);
			this.groupBox_Login.Controls.Add(this.checkBox_WinAuth);
			this.groupBox_Login.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.groupBox_Login.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.groupBox_Login.TabStop = false;
			this.groupBox_Login.Text = "Sign-in";
			this.groupBox_Login.Location = new System.Drawing.Point(225, 245);
			this.groupBox_Login.Name = "groupBox_Login";
			this.groupBox_Login.Size = new System.Drawing.Size(425, 185);
			this.groupBox_Login.TabIndex = 4;
			// 
			// checkBox_WinAuth
			// 
			this.checkBox_WinAuth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_WinAuth.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_WinAuth.IPUseCustom = false;
			this.checkBox_WinAuth.Text = "Use Windows authentication";
			this.checkBox_WinAuth.Location = new System.Drawing.Point(20, 25);
			this.checkBox_WinAuth.Name = "checkBox_WinAuth";
			this.checkBox_WinAuth.Size = new System.Drawing.Size(380, 20);
			this.checkBox_WinAuth.TabIndex = 5;
			this.checkBox_WinAuth.UseVisualStyleBackColor = true;
			this.checkBox_WinAuth.CheckedChanged += new System.EventHandler(this.checkBox_WinAuth_CheckedChanged);
			// 
			// label_LoginName
			// 
			this.label_LoginName.CSSClass = "font12 colormain";
			this.label_LoginName.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_LoginName.Text = "Login name:";
			this.label_LoginName.Location = new System.Drawing.Point(49, 60);
			this.label_LoginName.Name = "label_LoginName";
			this.label_LoginName.Size = new System.Drawing.Size(310, 15);
			this.label_LoginName.TabIndex = 6;
			// 
			// textBox_LoginName
			// 
			this.textBox_LoginName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_LoginName.IPUseCustom = false;
			this.textBox_LoginName.MaxLength = 511;
			this.textBox_LoginName.Location = new System.Drawing.Point(50, 77);
			this.textBox_LoginName.Name = "textBox_LoginName";
			this.textBox_LoginName.Size = new System.Drawing.Size(312, 21);
			this.textBox_LoginName.TabIndex = 7;
			// 
			// label_Password
			// 
			this.label_Password.CSSClass = "font12 colormain";
			this.label_Password.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Password.Text = "Password:";
			this.label_Password.Location = new System.Drawing.Point(49, 115);
			this.label_Password.Name = "label_Password";
			this.label_Password.Size = new System.Drawing.Size(310, 15);
			this.label_Password.TabIndex = 8;
			// 
			// textBox_Password
			// 
			this.textBox_Password.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Password.IPUseCustom = false;
			this.textBox_Password.MaxLength = 511;
			this.textBox_Password.PasswordChar = '*';
			this.textBox_Password.Location = new System.Drawing.Point(50, 132);
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.Size = new System.Drawing.Size(312, 21);
			this.textBox_Password.TabIndex = 9;
			// 
			// DlgSQLServerCnx
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.groupBox_Login);
			this.Controls.Add(this.textBox_SQLServer);
			this.Controls.Add(this.label_SQLServer);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgSQLServerCnx";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSQLServerCnx_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_SQLServer, 0);
			this.Controls.SetChildIndex(this.textBox_SQLServer, 0);
			this.Controls.SetChildIndex(this.groupBox_Login, 0);
			this.groupBox_Login.ResumeLayout(false);
			this.groupBox_Login.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
