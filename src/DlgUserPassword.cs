/*
 * Collects a user name and a password on a wizard page. The caller sets the public fields,
 * InitDialogInstance copies them into the labels and boxes, and the FormClosing handler copies the
 * boxes back into m_strUser and m_strPassword. On an OK close with the user box enabled, the
 * handler passes both values and the result of the virtual Helper_GetPasswordConfirmation to
 * Helper_CheckCredentials, and cancels the close when that returns false.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page asking for a user name and a password. Next stays on the page, after the
	/// template's message, while either holds a character outside ASCII (see
	/// Dlg_Template.Helper_CheckCredentials).
	/// </summary>
	public class DlgUserPassword : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strUser;
		public string m_strPassword;
		/// <summary>
		/// Makes only the user box read-only. The box stays enabled, so its value is still checked
		/// on Next.
		/// </summary>
		public bool m_bTextbox1ReadOnly;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_User;
		/// <summary>
		/// Protected so subclasses can enable, disable or read the two boxes.
		/// </summary>
		protected IPTextBox textBox_User;
		private IPLabel label_Password;
		protected IPTextBox textBox_Password;

		public DlgUserPassword()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strUser = "";
			this.m_strPassword = "";
			this.m_bTextbox1ReadOnly = false;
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

			if (m_strTextbox1Caption.Length > 0)
				label_User.Text = m_strTextbox1Caption;

			if (m_strTextbox2Caption.Length > 0)
				label_Password.Text = m_strTextbox2Caption;

			textBox_User.Text = m_strUser;
			// ReadOnly, unlike Enabled, does not switch off the credential check in the closing
			// handler.
			textBox_User.ReadOnly = m_bTextbox1ReadOnly;
			textBox_Password.Text = m_strPassword;

			return iRet;
		}

		/// <summary>
		/// The text the password must equal on Next; null where the page has no confirmation box.
		/// </summary>
		protected virtual string Helper_GetPasswordConfirmation()
		{
			// Returning null here passes no confirmation text to Helper_CheckCredentials.
			return null;
		}

		/// <summary>
		/// Copies the boxes back for every way of closing; on Next a failed credential check keeps
		/// the page open. Disabled boxes (DlgUserPasswordCheckbox's Windows sign-in) are not checked.
		/// </summary>
		private void DlgUserPassword_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The copy runs before the check, so Back and Cancel also hand back what was typed,
			// and a rejected Next still updates both fields.
			m_strUser = textBox_User.Text;
			m_strPassword = textBox_Password.Text;

			// Only textBox_User.Enabled gates the check; the password box's enabled state is not
			// consulted.
			if (this.DialogResult == DialogResult.OK && textBox_User.Enabled && !Helper_CheckCredentials(m_strUser, m_strPassword, Helper_GetPasswordConfirmation()))
			{
				e.Cancel = true;
				// DialogResult is cleared along with Cancel so the page does not keep reporting OK
				// while it stays open.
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
			this.label_User = new IPLabel();
			this.textBox_User = new IPTextBox();
			this.label_Password = new IPLabel();
			this.textBox_Password = new IPTextBox();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 80);
			this.label_Explanation.TabIndex = 1;
			// 
			// label_User
			// 
			this.label_User.CSSClass = "font12 colormain";
			this.label_User.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_User.Text = "User name:";
			this.label_User.Location = new System.Drawing.Point(225, 205);
			this.label_User.Name = "label_User";
			this.label_User.Size = new System.Drawing.Size(312, 15);
			this.label_User.TabIndex = 2;
			// 
			// textBox_User
			// 
			this.textBox_User.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_User.IPUseCustom = false;
			this.textBox_User.MaxLength = 511;
			this.textBox_User.Location = new System.Drawing.Point(225, 222);
			this.textBox_User.Name = "textBox_User";
			this.textBox_User.Size = new System.Drawing.Size(312, 21);
			this.textBox_User.TabIndex = 3;
			// 
			// label_Password
			// 
			this.label_Password.CSSClass = "font12 colormain";
			this.label_Password.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Password.Text = "Password:";
			this.label_Password.Location = new System.Drawing.Point(225, 260);
			this.label_Password.Name = "label_Password";
			this.label_Password.Size = new System.Drawing.Size(312, 15);
			this.label_Password.TabIndex = 4;
			// 
			// textBox_Password
			// 
			this.textBox_Password.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Password.IPUseCustom = false;
			this.textBox_Password.MaxLength = 511;
			this.textBox_Password.PasswordChar = '*';
			this.textBox_Password.Location = new System.Drawing.Point(225, 277);
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.Size = new System.Drawing.Size(312, 21);
			this.textBox_Password.TabIndex = 5;
			// 
			// DlgUserPassword
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Password);
			this.Controls.Add(this.label_Password);
			this.Controls.Add(this.textBox_User);
			this.Controls.Add(this.label_User);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgUserPassword";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgUserPassword_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_User, 0);
			this.Controls.SetChildIndex(this.textBox_User, 0);
			this.Controls.SetChildIndex(this.label_Password, 0);
			this.Controls.SetChildIndex(this.textBox_Password, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
