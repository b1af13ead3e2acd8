/*
 * Shows two side-by-side credential sets on one wizard page and hands their values back through
 * public fields. The caller sets the caption, value and flag fields, calls InitDialogInstance to
 * copy them into the boxes, shows the form, and reads m_strUsername1/2 and m_strPassword1/2 after
 * it closes. The closing handler is wired to FormClosing in InitializeComponent; it copies the
 * values back and holds Next back when a check fails. The confirmation boxes are never copied to a
 * field.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with two sets of user name, password and confirmation, side by side. Next stays
	/// on the page, after the template's message, while a user name or password holds a character
	/// outside ASCII or a confirmation differs from its password.
	/// </summary>
	public class DlgUserPasswordConfirmX2 : Dlg_Template
	{
		/// <summary>
		/// Copied to the explanation label even when empty. The caption fields below only replace
		/// the designer text when they are not empty.
		/// </summary>
		public string m_strExplanation;
		public string m_strUsername1Caption;
		public string m_strPassword1Caption;
		public string m_strConfirm1Caption;
		public string m_strUsername2Caption;
		public string m_strPassword2Caption;
		public string m_strConfirm2Caption;
		public string m_strUsername1;
		public string m_strPassword1;
		public string m_strUsername2;
		public string m_strPassword2;
		public bool m_bDisableUsername1;
		public bool m_bDisablePassword1;
		public bool m_bDisableUsername2;
		public bool m_bDisablePassword2;
		public bool m_bUsername1ReadOnly;
		public bool m_bUsername2ReadOnly;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Username1;
		private IPTextBox textBox_Username1;
		private IPLabel label_Password1;
		private IPTextBox textBox_Password1;
		private IPLabel label_Confirm1;
		private IPTextBox textBox_Confirm1;
		private IPLabel label_Username2;
		private IPTextBox textBox_Username2;
		private IPLabel label_Password2;
		private IPTextBox textBox_Password2;
		private IPLabel label_Confirm2;
		private IPTextBox textBox_Confirm2;

		public DlgUserPasswordConfirmX2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strUsername1Caption = "";
			this.m_strPassword1Caption = "";
			this.m_strConfirm1Caption = "";
			this.m_strUsername2Caption = "";
			this.m_strPassword2Caption = "";
			this.m_strConfirm2Caption = "";
			this.m_strUsername1 = "";
			this.m_strPassword1 = "";
			this.m_strUsername2 = "";
			this.m_strPassword2 = "";
			this.m_bDisableUsername1 = false;
			this.m_bDisablePassword1 = false;
			this.m_bDisableUsername2 = false;
			this.m_bDisablePassword2 = false;
			this.m_bUsername1ReadOnly = false;
			this.m_bUsername2ReadOnly = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. A disabled password
		/// disables its confirmation too; each confirmation starts as its password. Always
		/// returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// An empty caption keeps the designer text ("User name:", "Password:" or "Confirm
			// password:"), so only a non-empty caption replaces it.
			if (m_strUsername1Caption.Length > 0)
				label_Username1.Text = m_strUsername1Caption;
			if (m_strPassword1Caption.Length > 0)
				label_Password1.Text = m_strPassword1Caption;
			if (m_strConfirm1Caption.Length > 0)
				label_Confirm1.Text = m_strConfirm1Caption;
			if (m_strUsername2Caption.Length > 0)
				label_Username2.Text = m_strUsername2Caption;
			if (m_strPassword2Caption.Length > 0)
				label_Password2.Text = m_strPassword2Caption;
			if (m_strConfirm2Caption.Length > 0)
				label_Confirm2.Text = m_strConfirm2Caption;

			textBox_Username1.Text = m_strUsername1;
			textBox_Password1.Text = m_strPassword1;
			// Filling each confirmation with its password lets a preset password that the user
			// leaves alone match on Next without being typed again.
			textBox_Confirm1.Text = m_strPassword1;
			textBox_Username2.Text = m_strUsername2;
			textBox_Password2.Text = m_strPassword2;
			textBox_Confirm2.Text = m_strPassword2;

			textBox_Username1.Enabled = !m_bDisableUsername1;
			textBox_Password1.Enabled = !m_bDisablePassword1;
			// A confirmation has no flag of its own; it follows its password's disable flag.
			textBox_Confirm1.Enabled = !m_bDisablePassword1;
			textBox_Username2.Enabled = !m_bDisableUsername2;
			textBox_Password2.Enabled = !m_bDisablePassword2;
			textBox_Confirm2.Enabled = !m_bDisablePassword2;

			// Disabled and read-only boxes are still copied back on close and still checked on
			// Next.
			textBox_Username1.ReadOnly = m_bUsername1ReadOnly;
			textBox_Username2.ReadOnly = m_bUsername2ReadOnly;

			return iRet;
		}

		/// <summary>
		/// Copies the boxes back for every way of closing; on Next the first set is checked, then
		/// the second, and a failed check keeps the page open.
		/// </summary>
		private void DlgUserPasswordConfirmX2_FormClosing(object sender, FormClosingEventArgs e)
		{
			// These are copied before any check, so the fields hold what the boxes show after Back
			// or Cancel too, and also after a failed check.
			m_strUsername1 = textBox_Username1.Text;
			m_strPassword1 = textBox_Password1.Text;
			m_strUsername2 = textBox_Username2.Text;
			m_strPassword2 = textBox_Password2.Text;

			// Only Next, which sets DialogResult.OK, is checked. With &&, the second set is
			// checked only if the first passes. For example, if set 1 passes and Confirm2 differs
			// from Password2, the second call returns false and the close is cancelled.
			if (this.DialogResult == DialogResult.OK &&
				!(Helper_CheckCredentials(m_strUsername1, m_strPassword1, textBox_Confirm1.Text) &&
				  Helper_CheckCredentials(m_strUsername2, m_strPassword2, textBox_Confirm2.Text)))
			{
				// Cancelling the close and resetting DialogResult to None clears the OK that Next
				// set, so the page stays open with no result for the user to correct.
				e.Cancel = true;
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
		/// <summary>
		/// The first set sits at x=225 and the second at x=490, on the same rows. The tab indices
		/// run down set 1 (2–7) and then set 2 (8–13).
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.label_Username1 = new IPLabel();
			this.textBox_Username1 = new IPTextBox();
			this.label_Password1 = new IPLabel();
			this.textBox_Password1 = new IPTextBox();
			this.label_Confirm1 = new IPLabel();
			this.textBox_Confirm1 = new IPTextBox();
			this.label_Username2 = new IPLabel();
			this.textBox_Username2 = new IPTextBox();
			this.label_Password2 = new IPLabel();
			this.textBox_Password2 = new IPTextBox();
			this.label_Confirm2 = new IPLabel();
			this.textBox_Confirm2 = new IPTextBox();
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
			// label_Username1
			// 
			this.label_Username1.CSSClass = "font12 colormain";
			this.label_Username1.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Username1.Text = "User name:";
			this.label_Username1.Location = new System.Drawing.Point(225, 175);
			this.label_Username1.Name = "label_Username1";
			this.label_Username1.Size = new System.Drawing.Size(240, 15);
			this.label_Username1.TabIndex = 2;
			// 
			// textBox_Username1
			// 
			this.textBox_Username1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Username1.IPUseCustom = false;
			this.textBox_Username1.MaxLength = 511;
			this.textBox_Username1.Location = new System.Drawing.Point(225, 192);
			this.textBox_Username1.Name = "textBox_Username1";
			this.textBox_Username1.Size = new System.Drawing.Size(240, 21);
			this.textBox_Username1.TabIndex = 3;
			// 
			// label_Password1
			// 
			this.label_Password1.CSSClass = "font12 colormain";
			this.label_Password1.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Password1.Text = "Password:";
			this.label_Password1.Location = new System.Drawing.Point(225, 230);
			this.label_Password1.Name = "label_Password1";
			this.label_Password1.Size = new System.Drawing.Size(240, 15);
			this.label_Password1.TabIndex = 4;
			// 
			// textBox_Password1
			// 
			this.textBox_Password1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Password1.IPUseCustom = false;
			this.textBox_Password1.MaxLength = 511;
			this.textBox_Password1.PasswordChar = '*';
			this.textBox_Password1.Location = new System.Drawing.Point(225, 247);
			this.textBox_Password1.Name = "textBox_Password1";
			this.textBox_Password1.Size = new System.Drawing.Size(240, 21);
			this.textBox_Password1.TabIndex = 5;
			// 
			// label_Confirm1
			// 
			this.label_Confirm1.CSSClass = "font12 colormain";
			this.label_Confirm1.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Confirm1.Text = "Confirm password:";
			this.label_Confirm1.Location = new System.Drawing.Point(225, 285);
			this.label_Confirm1.Name = "label_Confirm1";
			this.label_Confirm1.Size = new System.Drawing.Size(240, 15);
			this.label_Confirm1.TabIndex = 6;
			// 
			// textBox_Confirm1
			// 
			this.textBox_Confirm1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Confirm1.IPUseCustom = false;
			this.textBox_Confirm1.MaxLength = 511;
			this.textBox_Confirm1.PasswordChar = '*';
			this.textBox_Confirm1.Location = new System.Drawing.Point(225, 302);
			this.textBox_Confirm1.Name = "textBox_Confirm1";
			this.textBox_Confirm1.Size = new System.Drawing.Size(240, 21);
			this.textBox_Confirm1.TabIndex = 7;
			// 
			// label_Username2
			// 
			this.label_Username2.CSSClass = "font12 colormain";
			this.label_Username2.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Username2.Text = "User name:";
			this.label_Username2.Location = new System.Drawing.Point(490, 175);
			this.label_Username2.Name = "label_Username2";
			this.label_Username2.Size = new System.Drawing.Size(240, 15);
			this.label_Username2.TabIndex = 8;
			// 
			// textBox_Username2
			// 
			this.textBox_Username2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Username2.IPUseCustom = false;
			this.textBox_Username2.MaxLength = 511;
			this.textBox_Username2.Location = new System.Drawing.Point(490, 192);
			this.textBox_Username2.Name = "textBox_Username2";
			this.textBox_Username2.Size = new System.Drawing.Size(240, 21);
			this.textBox_Username2.TabIndex = 9;
			// 
			// label_Password2
			// 
			this.label_Password2.CSSClass = "font12 colormain";
			this.label_Password2.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Password2.Text = "Password:";
			this.label_Password2.Location = new System.Drawing.Point(490, 230);
			this.label_Password2.Name = "label_Password2";
			this.label_Password2.Size = new System.Drawing.Size(240, 15);
			this.label_Password2.TabIndex = 10;
			// 
			// textBox_Password2
			// 
			this.textBox_Password2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Password2.IPUseCustom = false;
			this.textBox_Password2.MaxLength = 511;
			this.textBox_Password2.PasswordChar = '*';
			this.textBox_Password2.Location = new System.Drawing.Point(490, 247);
			this.textBox_Password2.Name = "textBox_Password2";
			this.textBox_Password2.Size = new System.Drawing.Size(240, 21);
			this.textBox_Password2.TabIndex = 11;
			// 
			// label_Confirm2
			// 
			this.label_Confirm2.CSSClass = "font12 colormain";
			this.label_Confirm2.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Confirm2.Text = "Confirm password:";
			this.label_Confirm2.Location = new System.Drawing.Point(490, 285);
			this.label_Confirm2.Name = "label_Confirm2";
			this.label_Confirm2.Size = new System.Drawing.Size(240, 15);
			this.label_Confirm2.TabIndex = 12;
			// 
			// textBox_Confirm2
			// 
			this.textBox_Confirm2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Confirm2.IPUseCustom = false;
			this.textBox_Confirm2.MaxLength = 511;
			this.textBox_Confirm2.PasswordChar = '*';
			this.textBox_Confirm2.Location = new System.Drawing.Point(490, 302);
			this.textBox_Confirm2.Name = "textBox_Confirm2";
			this.textBox_Confirm2.Size = new System.Drawing.Size(240, 21);
			this.textBox_Confirm2.TabIndex = 13;
			// 
			// DlgUserPasswordConfirmX2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Confirm2);
			this.Controls.Add(this.label_Confirm2);
			this.Controls.Add(this.textBox_Password2);
			this.Controls.Add(this.label_Password2);
			this.Controls.Add(this.textBox_Username2);
			this.Controls.Add(this.label_Username2);
			this.Controls.Add(this.textBox_Confirm1);
			this.Controls.Add(this.label_Confirm1);
			this.Controls.Add(this.textBox_Password1);
			this.Controls.Add(this.label_Password1);
			this.Controls.Add(this.textBox_Username1);
			this.Controls.Add(this.label_Username1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgUserPasswordConfirmX2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgUserPasswordConfirmX2_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Username1, 0);
			this.Controls.SetChildIndex(this.textBox_Username1, 0);
			this.Controls.SetChildIndex(this.label_Password1, 0);
			this.Controls.SetChildIndex(this.textBox_Password1, 0);
			this.Controls.SetChildIndex(this.label_Confirm1, 0);
			this.Controls.SetChildIndex(this.textBox_Confirm1, 0);
			this.Controls.SetChildIndex(this.label_Username2, 0);
			this.Controls.SetChildIndex(this.textBox_Username2, 0);
			this.Controls.SetChildIndex(this.label_Password2, 0);
			this.Controls.SetChildIndex(this.textBox_Password2, 0);
			this.Controls.SetChildIndex(this.label_Confirm2, 0);
			this.Controls.SetChildIndex(this.textBox_Confirm2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
