using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with an explanation and one captioned text box. Dlg1Textbox2 builds on it.
	/// </summary>
	public class Dlg1Textbox : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strTextboxCaption;
		/// <summary>
		/// The text box's maximum length when it is a whole number above 0.
		/// </summary>
		public string m_strTextboxMaxLength;
		public string m_strEdit1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_TextboxCaption;
		private IPTextBox textBox_Edit1;

		public Dlg1Textbox()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strTextboxCaption = "";
			this.m_strTextboxMaxLength = "";
			this.m_strEdit1 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_TextboxCaption.Text = m_strTextboxCaption;
			Helper_SetMaxLength(textBox_Edit1, m_strTextboxMaxLength);
			textBox_Edit1.Text = m_strEdit1;

			return iRet;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also hand back the text.
		/// </summary>
		private void Dlg1Textbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strEdit1 = textBox_Edit1.Text;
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.label_TextboxCaption = new IPLabel();
			this.textBox_Edit1 = new IPTextBox();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation.TabIndex = 28;
			// 
			// label_TextboxCaption
			// 
			this.label_TextboxCaption.CSSClass = "font12 colormain";
			this.label_TextboxCaption.Location = new System.Drawing.Point(225, 160);
			this.label_TextboxCaption.Name = "label_TextboxCaption";
			this.label_TextboxCaption.Size = new System.Drawing.Size(513, 15);
			this.label_TextboxCaption.TabIndex = 29;
			this.label_TextboxCaption.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Edit1
			// 
			this.textBox_Edit1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Edit1.IPUseCustom = false;
			this.textBox_Edit1.Location = new System.Drawing.Point(225, 177);
			this.textBox_Edit1.Name = "textBox_Edit1";
			this.textBox_Edit1.Size = new System.Drawing.Size(318, 21);
			this.textBox_Edit1.TabIndex = 4;
			// 
			// Dlg1Textbox
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Edit1);
			this.Controls.Add(this.label_TextboxCaption);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg1Textbox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg1Textbox_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_TextboxCaption, 0);
			this.Controls.SetChildIndex(this.textBox_Edit1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
