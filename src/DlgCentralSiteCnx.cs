/*
 * Builds a wizard page whose public string fields carry captions, messages and entered values in
 * and out: the caller sets them, calls InitDialogInstance to push them onto the controls, then
 * shows the page. The test button reads the address and port boxes directly, resolves the host and
 * tries a TCP connect on the UI thread, showing progress in a status label. On closing, the boxes
 * are copied back into the fields before any check, so the caller sees the last entry however the
 * page closed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page asking for the central site's address and port and the user and password to
	/// sign in with, with a button that tests a TCP connection to that address and port.
	/// </summary>
	public class DlgCentralSiteCnx : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strExplanation2;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strTextbox3Caption;
		public string m_strTextbox4Caption;
		public string m_strTextbox5Caption;
		public string m_strButton1Caption;
		/// <summary>
		/// Shown in the four boxes at start and rewritten from them on closing; m_strPort stays a
		/// string and is parsed only by the test.
		/// </summary>
		public string m_strAddress;
		public string m_strPort;
		public string m_strUser;
		public string m_strPassword;
		/// <summary>
		/// Texts of the connection test, each with an English default from the constructor.
		/// </summary>
		public string m_strMsgBoxTitle;
		public string m_strMsgWaitForTest;
		public string m_strMsgEnterAddress;
		public string m_strMsgEnterPort;
		public string m_strMsgResolvingHostname;
		public string m_strMsgConnecting;
		public string m_strMsgCnxSuccess;
		public string m_strMsgCnxFailed;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Explanation2;
		private IPLabel label_Address;
		private IPTextBox textBox_Address;
		private IPLabel label_Port;
		private IPTextBox textBox_Port;
		private IPLabel label_User;
		private IPTextBox textBox_User;
		private IPLabel label_Password;
		private IPTextBox textBox_Password;
		private IPLabel label_Test;
		private System.Windows.Forms.Button button_Test;
		private IPLabel label_TestStatus;

		/// <summary>
		/// The messages of the connection test have their own texts; the caller replaces only
		/// those it is given.
		/// </summary>
		public DlgCentralSiteCnx()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strExplanation2 = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox3Caption = "";
			this.m_strTextbox4Caption = "";
			this.m_strTextbox5Caption = "";
			this.m_strButton1Caption = "";
			this.m_strAddress = "";
			this.m_strPort = "";
			this.m_strUser = "";
			this.m_strPassword = "";
			this.m_strMsgBoxTitle = "Connection Test";
			this.m_strMsgWaitForTest = "Testing the connection, please wait...";
			this.m_strMsgEnterAddress = "Please enter the address of the central site.";
			this.m_strMsgEnterPort = "Please enter the port of the central site.";
			this.m_strMsgResolvingHostname = "Resolving the host name...";
			this.m_strMsgConnecting = "Connecting...";
			this.m_strMsgCnxSuccess = "The connection to the central site succeeded.";
			this.m_strMsgCnxFailed = "The connection to the central site failed.";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. An empty caption
		/// keeps the designer text. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Explanation2.Text = m_strExplanation2;

			// Each caption replaces its designer text only when non-empty, so m_strTextbox1Caption
			// = "" keeps "Address:".
			if (m_strTextbox1Caption.Length > 0)
				label_Address.Text = m_strTextbox1Caption;
			if (m_strTextbox2Caption.Length > 0)
				label_Port.Text = m_strTextbox2Caption;
			if (m_strTextbox3Caption.Length > 0)
				label_User.Text = m_strTextbox3Caption;
			if (m_strTextbox4Caption.Length > 0)
				label_Password.Text = m_strTextbox4Caption;
			if (m_strTextbox5Caption.Length > 0)
				label_Test.Text = m_strTextbox5Caption;
			if (m_strButton1Caption.Length > 0)
				button_Test.Text = m_strButton1Caption;

			textBox_Address.Text = m_strAddress;
			textBox_Port.Text = m_strPort;
			textBox_User.Text = m_strUser;
			textBox_Password.Text = m_strPassword;

			return iRet;
		}

		/// <summary>
		/// Tests the address and port: both must be entered; the host name is resolved and a TCP
		/// connection opened, the steps shown under the wait message, and the outcome reported in a
		/// message box.
		/// </summary>
		private void button_Test_Click(object sender, EventArgs e)
		{
			// Both checks read the boxes, not the fields, so the test uses whatever is typed now,
			// before anything is copied back.
			if (textBox_Address.Text.Length == 0)
			{
				MessageBox.Show(this, m_strMsgEnterAddress, m_strMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (textBox_Port.Text.Length == 0)
			{
				MessageBox.Show(this, m_strMsgEnterPort, m_strMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			bool bConnected = false;
			// The test runs on the UI thread, so the wait cursor and the status label are the only
			// feedback while DNS and Connect block.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				Helper_ShowTestStep(m_strMsgResolvingHostname);
				IPAddress[] addresses = Dns.GetHostAddresses(textBox_Address.Text);

				Helper_ShowTestStep(m_strMsgConnecting);
				using (TcpClient tcpClient = new TcpClient())
				{
					// int.Parse throws on a non-number such as "80a", and Connect throws on a port
					// outside the valid range such as 70000; both land in the catch and are
					// reported as a failed connection. Disposing the client closes the connection
					// at once.
					tcpClient.Connect(addresses, int.Parse(textBox_Port.Text));
				}
				bConnected = true;
			}
			catch (Exception)
			{
				// Exceptions from DNS, parsing and connecting all end here, so the message box
				// cannot tell which step failed.
				bConnected = false;
			}
			// Reached in every case because the catch takes every exception; the status label is
			// cleared before the result box appears.
			this.Cursor = Cursors.Default;
			label_TestStatus.Text = "";

			if (bConnected)
				MessageBox.Show(this, m_strMsgCnxSuccess, m_strMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show(this, m_strMsgCnxFailed, m_strMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void Helper_ShowTestStep(string strStep)
		{
			// Refresh repaints the label at once; without it the text would not show until the
			// click handler returned, after the blocking calls.
			label_TestStatus.Text = m_strMsgWaitForTest + Environment.NewLine + strStep;
			label_TestStatus.Refresh();
		}

		/// <summary>
		/// Copies the boxes back for every way of closing; on Next a failed credential check keeps
		/// the page open.
		/// </summary>
		private void DlgCentralSiteCnx_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Copied before the check, so a refused Next or any other close still leaves the typed
			// values in the fields.
			m_strAddress = textBox_Address.Text;
			m_strPort = textBox_Port.Text;
			m_strUser = textBox_User.Text;
			m_strPassword = textBox_Password.Text;

			if (this.DialogResult == DialogResult.OK && !Helper_CheckCredentials(m_strUser, m_strPassword, null))
			{
				e.Cancel = true;
				// Resetting to None keeps the OK from standing while the page stays open for
				// correction.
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
			this.label_Explanation2 = new IPLabel();
			this.label_Address = new IPLabel();
			this.textBox_Address = new IPTextBox();
			this.label_Port = new IPLabel();
			this.textBox_Port = new IPTextBox();
			this.label_User = new IPLabel();
			this.textBox_User = new IPTextBox();
			this.label_Password = new IPLabel();
			this.textBox_Password = new IPTextBox();
			this.label_Test = new IPLabel();
			this.button_Test = new System.Windows.Forms.Button();
			this.label_TestStatus = new IPLabel();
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
			// label_Address
			// 
			this.label_Address.CSSClass = "font12 colormain";
			this.label_Address.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Address.Text = "Address:";
			this.label_Address.Location = new System.Drawing.Point(225, 215);
			this.label_Address.Name = "label_Address";
			this.label_Address.Size = new System.Drawing.Size(312, 15);
			this.label_Address.TabIndex = 3;
			// 
			// textBox_Address
			// 
			this.textBox_Address.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Address.IPUseCustom = false;
			this.textBox_Address.MaxLength = 1023;
			this.textBox_Address.Location = new System.Drawing.Point(225, 232);
			this.textBox_Address.Name = "textBox_Address";
			this.textBox_Address.Size = new System.Drawing.Size(312, 21);
			this.textBox_Address.TabIndex = 4;
			// 
			// label_Port
			// 
			this.label_Port.CSSClass = "font12 colormain";
			this.label_Port.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Port.Text = "Port:";
			this.label_Port.Location = new System.Drawing.Point(560, 215);
			this.label_Port.Name = "label_Port";
			this.label_Port.Size = new System.Drawing.Size(100, 15);
			this.label_Port.TabIndex = 5;
			// 
			// textBox_Port
			// 
			this.textBox_Port.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Port.IPUseCustom = false;
			this.textBox_Port.MaxLength = 5;
			this.textBox_Port.Location = new System.Drawing.Point(560, 232);
			this.textBox_Port.Name = "textBox_Port";
			this.textBox_Port.Size = new System.Drawing.Size(75, 21);
			this.textBox_Port.TabIndex = 6;
			// 
			// label_User
			// 
			this.label_User.CSSClass = "font12 colormain";
			this.label_User.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_User.Text = "User name:";
			this.label_User.Location = new System.Drawing.Point(225, 265);
			this.label_User.Name = "label_User";
			this.label_User.Size = new System.Drawing.Size(312, 15);
			this.label_User.TabIndex = 7;
			// 
			// textBox_User
			// 
			this.textBox_User.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_User.IPUseCustom = false;
			this.textBox_User.MaxLength = 511;
			this.textBox_User.Location = new System.Drawing.Point(225, 282);
			this.textBox_User.Name = "textBox_User";
			this.textBox_User.Size = new System.Drawing.Size(312, 21);
			this.textBox_User.TabIndex = 8;
			// 
			// label_Password
			// 
			this.label_Password.CSSClass = "font12 colormain";
			this.label_Password.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Password.Text = "Password:";
			this.label_Password.Location = new System.Drawing.Point(225, 315);
			this.label_Password.Name = "label_Password";
			this.label_Password.Size = new System.Drawing.Size(312, 15);
			this.label_Password.TabIndex = 9;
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
			this.textBox_Password.TabIndex = 10;
			// 
			// label_Test
			// 
			this.label_Test.CSSClass = "font12 colormain";
			this.label_Test.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Test.Text = "Test the connection to the central site:";
			this.label_Test.Location = new System.Drawing.Point(225, 375);
			this.label_Test.Name = "label_Test";
			this.label_Test.Size = new System.Drawing.Size(513, 15);
			this.label_Test.TabIndex = 11;
			// 
			// button_Test
			// 
			this.button_Test.BackColor = System.Drawing.Color.White;
			this.button_Test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Test.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Test.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Test.Text = "Test Connection";
			this.button_Test.Location = new System.Drawing.Point(225, 395);
			this.button_Test.Name = "button_Test";
			this.button_Test.Size = new System.Drawing.Size(150, 30);
			this.button_Test.TabIndex = 12;
			this.button_Test.UseVisualStyleBackColor = true;
			this.button_Test.Click += new System.EventHandler(this.button_Test_Click);
			// 
			// label_TestStatus
			// 
			this.label_TestStatus.CSSClass = "font12 colormain";
			this.label_TestStatus.Location = new System.Drawing.Point(385, 395);
			this.label_TestStatus.Name = "label_TestStatus";
			this.label_TestStatus.Size = new System.Drawing.Size(353, 40);
			this.label_TestStatus.TabIndex = 13;
			// 
			// DlgCentralSiteCnx
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_TestStatus);
			this.Controls.Add(this.button_Test);
			this.Controls.Add(this.label_Test);
			this.Controls.Add(this.textBox_Password);
			this.Controls.Add(this.label_Password);
			this.Controls.Add(this.textBox_User);
			this.Controls.Add(this.label_User);
			this.Controls.Add(this.textBox_Port);
			this.Controls.Add(this.label_Port);
			this.Controls.Add(this.textBox_Address);
			this.Controls.Add(this.label_Address);
			this.Controls.Add(this.label_Explanation2);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgCentralSiteCnx";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCentralSiteCnx_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Explanation2, 0);
			this.Controls.SetChildIndex(this.label_Address, 0);
			this.Controls.SetChildIndex(this.textBox_Address, 0);
			this.Controls.SetChildIndex(this.label_Port, 0);
			this.Controls.SetChildIndex(this.textBox_Port, 0);
			this.Controls.SetChildIndex(this.label_User, 0);
			this.Controls.SetChildIndex(this.textBox_User, 0);
			this.Controls.SetChildIndex(this.label_Password, 0);
			this.Controls.SetChildIndex(this.textBox_Password, 0);
			this.Controls.SetChildIndex(this.label_Test, 0);
			this.Controls.SetChildIndex(this.button_Test, 0);
			this.Controls.SetChildIndex(this.label_TestStatus, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
