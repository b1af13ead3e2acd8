/*
 * Collects a password typed twice and a choice between two options, all through public fields. The
 * caller sets the fields, calls InitDialogInstance, shows the page, then reads m_strPassword and
 * m_bOption1. The FormClosing handler first copies the controls back into the fields, then decides
 * whether the close may go ahead.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page asking for a password and its confirmation, with two options below. Next stays
	/// on the page, after the template's message, while the password holds a character outside
	/// ASCII or the two passwords differ.
	/// </summary>
	public class DlgPasswordConfirm : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strPassword;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		public string m_strOption2Caption;
		/// <summary>
		/// True selects the first radio button. InitDialogInstance sets the two buttons opposite,
		/// so exactly one starts checked.
		/// </summary>
		public bool m_bOption1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Password;
		private IPTextBox textBox_Password;
		private IPLabel label_Confirm;
		private IPTextBox textBox_Confirm;
		private IPRadioButton radioButton_Option1;
		private IPLabel label_Option1Description;
		private IPRadioButton radioButton_Option2;

		public DlgPasswordConfirm()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strPassword = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_strOption2Caption = "";
			this.m_bOption1 = true;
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

			// An empty caption keeps the designer text ("Password:", "Confirm password:", "Option
			// 1", "Option 2"). The explanation and the option description are set even when empty.
			if (m_strTextbox1Caption.Length > 0)
				label_Password.Text = m_strTextbox1Caption;

			if (m_strTextbox2Caption.Length > 0)
				label_Confirm.Text = m_strTextbox2Caption;

			textBox_Password.Text = m_strPassword;
			textBox_Confirm.Text = m_strPassword;

			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;

			label_Option1Description.Text = m_strOption1Description;

			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;

			radioButton_Option1.Checked = m_bOption1;
			radioButton_Option2.Checked = !m_bOption1;

			return iRet;
		}

		/// <summary>
		/// Copies the controls back for every way of closing; on Next a failed password check
		/// keeps the page open.
		/// </summary>
		private void DlgPasswordConfirm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This copy comes before the check, so a rejected password still lands in
			// m_strPassword while the page stays open. The confirmation text is never stored.
			m_strPassword = textBox_Password.Text;
			m_bOption1 = radioButton_Option1.Checked;

			// Only a close with DialogResult.OK is checked; any other result closes without it.
			if (this.DialogResult == DialogResult.OK && !Helper_CheckCredentials(null, m_strPassword, textBox_Confirm.Text))
			{
				e.Cancel = true;
				// Clearing the result together with e.Cancel leaves the page open with no result
				// recorded. The next OK press then runs the check again.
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
			this.label_Password = new IPLabel();
			this.textBox_Password = new IPTextBox();
			this.label_Confirm = new IPLabel();
			this.textBox_Confirm = new IPTextBox();
			this.radioButton_Option1 = new IPRadioButton();
			this.label_Option1Description = new IPLabel();
			this.radioButton_Option2 = new IPRadioButton();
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
			// label_Password
			// 
			this.label_Password.CSSClass = "font12 colormain";
			this.label_Password.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Password.Text = "Password:";
			this.label_Password.Location = new System.Drawing.Point(225, 185);
			this.label_Password.Name = "label_Password";
			this.label_Password.Size = new System.Drawing.Size(312, 15);
			this.label_Password.TabIndex = 2;
			// 
			// textBox_Password
			// 
			this.textBox_Password.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Password.IPUseCustom = false;
			this.textBox_Password.MaxLength = 511;
			this.textBox_Password.PasswordChar = '*';
			this.textBox_Password.Location = new System.Drawing.Point(225, 202);
			this.textBox_Password.Name = "textBox_Password";
			this.textBox_Password.Size = new System.Drawing.Size(312, 21);
			this.textBox_Password.TabIndex = 3;
			// 
			// label_Confirm
			// 
			this.label_Confirm.CSSClass = "font12 colormain";
			this.label_Confirm.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Confirm.Text = "Confirm password:";
			this.label_Confirm.Location = new System.Drawing.Point(225, 240);
			this.label_Confirm.Name = "label_Confirm";
			this.label_Confirm.Size = new System.Drawing.Size(312, 15);
			this.label_Confirm.TabIndex = 4;
			// 
			// textBox_Confirm
			// 
			this.textBox_Confirm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Confirm.IPUseCustom = false;
			this.textBox_Confirm.MaxLength = 511;
			this.textBox_Confirm.PasswordChar = '*';
			this.textBox_Confirm.Location = new System.Drawing.Point(225, 257);
			this.textBox_Confirm.Name = "textBox_Confirm";
			this.textBox_Confirm.Size = new System.Drawing.Size(312, 21);
			this.textBox_Confirm.TabIndex = 5;
			// 
			// radioButton_Option1
			// 
			this.radioButton_Option1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Option1.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Option1.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Option1.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Option1.IPUseCustom = false;
			this.radioButton_Option1.Text = "Option 1";
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 300);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option1.TabIndex = 6;
			this.radioButton_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 323);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 40);
			this.label_Option1Description.TabIndex = 7;
			// 
			// radioButton_Option2
			// 
			this.radioButton_Option2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Option2.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Option2.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Option2.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Option2.IPUseCustom = false;
			this.radioButton_Option2.Text = "Option 2";
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 370);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 8;
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// DlgPasswordConfirm
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.textBox_Confirm);
			this.Controls.Add(this.label_Confirm);
			this.Controls.Add(this.textBox_Password);
			this.Controls.Add(this.label_Password);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgPasswordConfirm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgPasswordConfirm_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Password, 0);
			this.Controls.SetChildIndex(this.textBox_Password, 0);
			this.Controls.SetChildIndex(this.label_Confirm, 0);
			this.Controls.SetChildIndex(this.textBox_Confirm, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
