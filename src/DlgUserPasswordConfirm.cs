using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The user name and password page with a box that confirms the password and a footnote; Next
	/// stays on the page, after the template's message, while the two passwords differ.
	/// </summary>
	public class DlgUserPasswordConfirm : DlgUserPassword
	{
		public string m_strTextbox3Caption;
		public string m_strFootnote;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Confirm;
		private IPTextBox textBox_Confirm;
		private IPLabel label_Footnote;

		public DlgUserPasswordConfirm()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strTextbox3Caption = "";
			this.m_strFootnote = "";
		}

		/// <summary>
		/// Sets up the user name and password boxes, then the confirmation, which starts as the
		/// given password so an unchanged one passes. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			if (m_strTextbox3Caption.Length > 0)
				label_Confirm.Text = m_strTextbox3Caption;

			textBox_Confirm.Text = m_strPassword;
			label_Footnote.Text = m_strFootnote;

			return iRet;
		}

		protected override string Helper_GetPasswordConfirmation()
		{
			return textBox_Confirm.Text;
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
			this.label_Confirm = new IPLabel();
			this.textBox_Confirm = new IPTextBox();
			this.label_Footnote = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Confirm
			// 
			this.label_Confirm.CSSClass = "font12 colormain";
			this.label_Confirm.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Confirm.Text = "Confirm password:";
			this.label_Confirm.Location = new System.Drawing.Point(225, 315);
			this.label_Confirm.Name = "label_Confirm";
			this.label_Confirm.Size = new System.Drawing.Size(312, 15);
			this.label_Confirm.TabIndex = 6;
			// 
			// textBox_Confirm
			// 
			this.textBox_Confirm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Confirm.IPUseCustom = false;
			this.textBox_Confirm.MaxLength = 511;
			this.textBox_Confirm.PasswordChar = '*';
			this.textBox_Confirm.Location = new System.Drawing.Point(225, 332);
			this.textBox_Confirm.Name = "textBox_Confirm";
			this.textBox_Confirm.Size = new System.Drawing.Size(312, 21);
			this.textBox_Confirm.TabIndex = 7;
			// 
			// label_Footnote
			// 
			this.label_Footnote.CSSClass = "font12 colormain";
			this.label_Footnote.Location = new System.Drawing.Point(225, 440);
			this.label_Footnote.Name = "label_Footnote";
			this.label_Footnote.Size = new System.Drawing.Size(513, 50);
			this.label_Footnote.TabIndex = 8;
			// 
			// DlgUserPasswordConfirm
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Footnote);
			this.Controls.Add(this.textBox_Confirm);
			this.Controls.Add(this.label_Confirm);
			this.Name = "DlgUserPasswordConfirm";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Confirm, 0);
			this.Controls.SetChildIndex(this.textBox_Confirm, 0);
			this.Controls.SetChildIndex(this.label_Footnote, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
