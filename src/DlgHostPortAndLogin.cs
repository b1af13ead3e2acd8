/*
 * A wizard page that collects a host name, a port, a login name, a password and a localhost flag.
 * The caller sets the public configured and input fields, calls InitDialogInstance to push them
 * into the controls, then shows the form. When the form is shown, focus goes to the first empty
 * field that can be edited. FormClosing copies the control values back into the input fields for
 * the caller to read. Checking Localhost clears and disables the host box, and the port box
 * accepts only digits and backspace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	public class DlgHostPortAndLogin : Priveren.InstallUtils.Dlg_Template
	{
		// Configured data
		public bool m_bEnableLocalhostCheckbox;
		/// <summary>
		/// Controls Visible, while m_bEnableLocalhostCheckbox controls Enabled. The constructor
		/// sets both to true.
		/// </summary>
		public bool m_ShowLocalhostCheckbox;
		public bool m_bEnablePortTextbox;
		public bool m_bShowPortTextbox;
		public bool m_bShowLoginGroupbox;
		public string m_strExplanation;
		public string m_strHostnameLabel;
		public string m_strPortLabel;
		public string m_strCheckboxCaption;
		public string m_strGroupboxTitle;
		public string m_strLoginNameLabel;
		public string m_strPasswordLabel;

		// User input data
		public bool m_bLocalhost;
		public string m_strHostname;
		public string m_strPort;
		public string m_strLoginName;
		public string m_strPassword;

		// Controls
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Hostname;
		private IPTextBox textBox_Hostname;
		private IPCheckBox checkBox_Localhost;
		private System.Windows.Forms.GroupBox groupBox_UserPassword;
		private IPTextBox textBox_Password;
		private IPLabel label_Password;
		private IPTextBox textBox_LoginName;
		private IPLabel label_LoginName;
		private IPLabel label_Port;
		private IPTextBox textBox_Port;

		public DlgHostPortAndLogin()
		{
			InitializeComponent();
			this.m_bEnableLocalhostCheckbox = true;
			this.m_bEnablePortTextbox = true;
			this.m_ShowLocalhostCheckbox = true;
			this.m_bShowPortTextbox = true;
			this.m_bShowLoginGroupbox = true;
			this.m_strExplanation = "";
			this.m_strHostnameLabel = "";
			this.m_strPortLabel = "";
			this.m_strCheckboxCaption = "";
			this.m_strGroupboxTitle = "";
			this.m_strLoginNameLabel = "";
			this.m_strPasswordLabel = "";
			this.m_bLocalhost = false;
			this.m_strHostname = "";
			this.m_strPort = "";
			this.m_strLoginName = "";
			this.m_strPassword = "";
		}


		//
		// Public methods
		//

		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			// The explanation is assigned unconditionally, so an empty string blanks the label.
			// The captions below are only replaced when non-empty, so an empty caption keeps the
			// designer text.
			label_Explanation.Text = m_strExplanation;

			if (m_strHostnameLabel.Length > 0)
				label_Hostname.Text = m_strHostnameLabel;

			if (m_strPortLabel.Length > 0)
				label_Port.Text = m_strPortLabel;

			if (m_strCheckboxCaption.Length > 0)
				checkBox_Localhost.Text = m_strCheckboxCaption;

			if (m_strGroupboxTitle.Length > 0)
				groupBox_UserPassword.Text = m_strGroupboxTitle;

			if (m_strLoginNameLabel.Length > 0)
				label_LoginName.Text = m_strLoginNameLabel;

			if (m_strPasswordLabel.Length > 0)
				label_Password.Text = m_strPasswordLabel;

			textBox_Hostname.Text = m_strHostname;
			textBox_Port.Text = m_strPort;
			textBox_LoginName.Text = m_strLoginName;
			textBox_Password.Text = m_strPassword;

			// Localhost overrides any supplied hostname. The box is cleared and disabled, so
			// closing the form returns an empty m_strHostname. The Click handler does not run when
			// Checked is set from code, which is why its logic is repeated here.
			if (m_bLocalhost)
			{
				checkBox_Localhost.Checked = true;
				textBox_Hostname.Text = "";
				textBox_Hostname.Enabled = false;
			}
			else
			{
				checkBox_Localhost.Checked = false;
			}

			checkBox_Localhost.Enabled = m_bEnableLocalhostCheckbox;
			checkBox_Localhost.Visible = m_ShowLocalhostCheckbox;
			textBox_Port.Enabled = m_bEnablePortTextbox;
			// One flag hides both the port label and the port box, whereas m_bEnablePortTextbox
			// only greys out the box.
			label_Port.Visible = m_bShowPortTextbox;
			textBox_Port.Visible = m_bShowPortTextbox;

			// Only hides. When the flag is true, the designer visibility is left unchanged.
			if (!m_bShowLoginGroupbox)
			{
				label_LoginName.Visible = false;
				textBox_LoginName.Visible = false;
				label_Password.Visible = false;
				textBox_Password.Visible = false;
				groupBox_UserPassword.Visible = false;
			}

			return iRet;
		}

		//
		// Event handlers
		//

		private void DlgHostPortAndLogin_Shown(object sender, EventArgs e)
		{
			// If password is empty, focus on password
			// Order is reversed, so the next one takes focus
			if ((textBox_Password.Visible) && (textBox_Password.Text.Length == 0)) textBox_Password.Focus();

			// If login name is empty, focus on login name
			if ((textBox_LoginName.Visible) && (textBox_LoginName.Text.Length == 0)) textBox_LoginName.Focus();

			// If port is empty, focus on port
			if ((textBox_Port.Visible) && (textBox_Port.Enabled) && (textBox_Port.Text.Length == 0)) textBox_Port.Focus();

			// If hostname is empty, focus on hostname
			if ((textBox_Hostname.Enabled) && (textBox_Hostname.Text.Length == 0)) textBox_Hostname.Focus();
		}

		/// <summary>
		/// Runs for every way of closing, including Cancel and Back, so the public fields always
		/// reflect the final control state.
		/// </summary>
		private void DlgHostPortAndLogin_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strHostname = textBox_Hostname.Text;
			m_bLocalhost = checkBox_Localhost.Checked;
			m_strPort = textBox_Port.Text;
			m_strLoginName = textBox_LoginName.Text;
			m_strPassword = textBox_Password.Text;
		}

		/// <summary>
		/// Unchecking re-enables the host box but does not restore the text cleared when it was
		/// checked.
		/// </summary>
		private void checkBox_Localhost_Click(object sender, EventArgs e)
		{
			if (checkBox_Localhost.Checked)
			{
				m_bLocalhost = true;
				textBox_Hostname.Text = "";
				textBox_Hostname.Enabled = false;
			}
			else
			{
				m_bLocalhost = false;
				textBox_Hostname.Enabled = true;
			}
		}

		/// <summary>
		/// Key code 8 is backspace. Together with MaxLength 5, typed input is limited to at most
		/// five digits, so 99999 is the largest value that can be typed. No range check is made
		/// here.
		/// </summary>
		private void textBox_Port_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != 8)
				e.Handled = true;
		}

		//
		// Designer support
		//

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Host box allows 1023 characters, login name and password 511 each. The password is
		/// masked with '*'.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.label_Hostname = new IPLabel();
			this.textBox_Hostname = new IPTextBox();
			this.checkBox_Localhost = new IPCheckBox();
			this.groupBox_UserPassword = new System.Windows.Forms.GroupBox();
			this.textBox_Password = new IPTextBox();
			this.label_Password = new IPLabel();
			this.textBox_LoginName = new IPTextBox();
			this.label_LoginName = new IPLabel();
			this.label_Port = new IPLabel();
			this.textBox_Port = new IPTextBox();
			this.groupBox_UserPassword.SuspendLayout();
			this.SuspendLayout();
			//
			// button_Back
			//
			this.button_Back.FlatAppearance.BorderColor = Color.FromArgb(175, 184, 188);
			this.button_Back.FlatAppearance.MouseDownBackColor = Color.FromArgb(226, 231, 232);
			this.button_Back.FlatAppearance.MouseOverBackColor = Color.FromArgb(226, 231, 232);
			//
			// button_Next
			//
			this.button_Next.FlatAppearance.BorderColor = Color.FromArgb(0, 123, 137);
			this.button_Next.FlatAppearance.BorderSize = 0;
			this.button_Next.FlatAppearance.MouseDownBackColor = Color.FromArgb(33, 156, 165);
			this.button_Next.FlatAppearance.MouseOverBackColor = Color.FromArgb(33, 156, 165);
			//
			// label_Explanation
			//
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new Point(225, 113);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new Size(513, 110);
			this.label_Explanation.TabIndex = 28;
			this.label_Explanation.Text = "Explanation";
			//
			// label_Hostname
			//
			this.label_Hostname.CSSClass = "font12 colormain";
			this.label_Hostname.Location = new Point(225, 235);
			this.label_Hostname.Name = "label_Hostname";
			this.label_Hostname.Size = new Size(260, 15);
			this.label_Hostname.TabIndex = 29;
			this.label_Hostname.Text = "Host:";
			this.label_Hostname.VerticalTextAlign = IPLabel.TextAlign.bottom;
			//
			// textBox_Hostname
			//
			this.textBox_Hostname.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.textBox_Hostname.ForeColor = Color.FromArgb(79, 80, 81);
			this.textBox_Hostname.IPUseCustom = false;
			this.textBox_Hostname.Location = new Point(225, 252);
			this.textBox_Hostname.MaxLength = 1023;
			this.textBox_Hostname.Name = "textBox_Hostname";
			this.textBox_Hostname.Size = new Size(260, 21);
			this.textBox_Hostname.TabIndex = 4;
			//
			// checkBox_Localhost
			//
			this.checkBox_Localhost.AutoSize = true;
			this.checkBox_Localhost.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.checkBox_Localhost.ForeColor = Color.FromArgb(79, 80, 81);
			this.checkBox_Localhost.IPUseCustom = false;
			this.checkBox_Localhost.Location = new Point(225, 279);
			this.checkBox_Localhost.Name = "checkBox_Localhost";
			this.checkBox_Localhost.Size = new Size(80, 19);
			this.checkBox_Localhost.TabIndex = 6;
			this.checkBox_Localhost.Text = "Localhost";
			this.checkBox_Localhost.TextAlign = ContentAlignment.TopLeft;
			this.checkBox_Localhost.UseVisualStyleBackColor = true;
			this.checkBox_Localhost.Click += new System.EventHandler(this.checkBox_Localhost_Click);
			//
			// groupBox_UserPassword
			//
			this.groupBox_UserPassword.Controls.Add(this.textBox_Password);
			this.groupBox_UserPassword.Controls.Add(this.label_Password);
			this.groupBox_UserPassword.Controls.Add(this.textBox_LoginName);
			this.groupBox_UserPassword.Controls.Add(this.label_LoginName);
			this.groupBox_UserPassword.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.groupBox_UserPassword.ForeColor = Color.FromArgb(79, 80, 81);
			this.groupBox_UserPassword.Location = new Point(225, 323);
			this.groupBox_UserPassword.Name = "groupBox_UserPassword";
			this.groupBox_UserPassword.Size = new Size(425, 155);
			this.groupBox_UserPassword.TabIndex = 32;
			this.groupBox_UserPassword.TabStop = false;
			this.groupBox_UserPassword.Text = "Login";
			//
			// textBox_Password
			//
			this.textBox_Password.ForeColor = Color.FromArgb(79, 80, 81);
			this.textBox_Password.IPUseCustom = false;
			this.textBox_Password.Location = new Point(50, 105);
			this.textBox_Password.MaxLength = 511;
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.PasswordChar = '*';
			this.textBox_Password.Size = new Size(312, 21);
			this.textBox_Password.TabIndex = 8;
			//
			// label_Password
			//
			this.label_Password.CSSClass = "font12 colormain";
			this.label_Password.Location = new Point(49, 88);
			this.label_Password.Name = "label_Password";
			this.label_Password.Size = new Size(310, 15);
			this.label_Password.TabIndex = 2;
			this.label_Password.Text = "Password:";
			this.label_Password.VerticalTextAlign = IPLabel.TextAlign.bottom;
			//
			// textBox_LoginName
			//
			this.textBox_LoginName.ForeColor = Color.FromArgb(79, 80, 81);
			this.textBox_LoginName.IPUseCustom = false;
			this.textBox_LoginName.Location = new Point(50, 45);
			this.textBox_LoginName.MaxLength = 511;
			this.textBox_LoginName.Name = "textBox_LoginName";
			this.textBox_LoginName.Size = new Size(312, 21);
			this.textBox_LoginName.TabIndex = 7;
			//
			// label_LoginName
			//
			this.label_LoginName.CSSClass = "font12 colormain";
			this.label_LoginName.Location = new Point(49, 28);
			this.label_LoginName.Name = "label_LoginName";
			this.label_LoginName.Size = new Size(310, 15);
			this.label_LoginName.TabIndex = 0;
			this.label_LoginName.Text = "Login name:";
			this.label_LoginName.VerticalTextAlign = IPLabel.TextAlign.bottom;
			//
			// label_Port
			//
			this.label_Port.CSSClass = "font12 colormain";
			this.label_Port.Location = new Point(510, 235);
			this.label_Port.Name = "label_Port";
			this.label_Port.Size = new Size(100, 15);
			this.label_Port.TabIndex = 33;
			this.label_Port.Text = "Port:";
			this.label_Port.VerticalTextAlign = IPLabel.TextAlign.bottom;
			//
			// textBox_Port
			//
			this.textBox_Port.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.textBox_Port.ForeColor = Color.FromArgb(79, 80, 81);
			this.textBox_Port.IPUseCustom = false;
			this.textBox_Port.Location = new Point(510, 252);
			this.textBox_Port.MaxLength = 5;
			this.textBox_Port.Name = "textBox_Port";
			this.textBox_Port.Size = new Size(75, 21);
			this.textBox_Port.TabIndex = 5;
			this.textBox_Port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Port_KeyPress);
			//
			// DlgHostPortAndLogin
			//
			this.ClientSize = new Size(758, 560);
			this.Controls.Add(this.textBox_Port);
			this.Controls.Add(this.label_Port);
			this.Controls.Add(this.groupBox_UserPassword);
			this.Controls.Add(this.checkBox_Localhost);
			this.Controls.Add(this.textBox_Hostname);
			this.Controls.Add(this.label_Hostname);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgHostPortAndLogin";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgHostPortAndLogin_FormClosing);
			this.Shown += new System.EventHandler(this.DlgHostPortAndLogin_Shown);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Hostname, 0);
			this.Controls.SetChildIndex(this.textBox_Hostname, 0);
			this.Controls.SetChildIndex(this.checkBox_Localhost, 0);
			this.Controls.SetChildIndex(this.groupBox_UserPassword, 0);
			this.Controls.SetChildIndex(this.label_Port, 0);
			this.Controls.SetChildIndex(this.textBox_Port, 0);
			this.groupBox_UserPassword.ResumeLayout(false);
			this.groupBox_UserPassword.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
