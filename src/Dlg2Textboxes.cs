/*
 * Shows a wizard page with an explanation and two captioned text boxes whose length limits arrive
 * as strings. The caller fills the public fields and calls InitDialogInstance, which copies
 * captions, limits and preset text into the controls. The FormClosing handler then writes the box
 * contents back into m_strEdit1 and m_strEdit2. The caption labels and boxes are protected so that
 * derived pages can reach them.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with an explanation and two captioned text boxes. Dlg2Textboxes_2,
	/// Dlg2Textboxes3, Dlg3Textboxes and DlgSimpleCreds build on it.
	/// </summary>
	public class Dlg2Textboxes : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		/// <summary>
		/// A box's maximum length when it is a whole number above 0.
		/// </summary>
		public string m_strTextbox1MaxLength;
		/// <summary>
		/// Follows the same rule as the first box's limit.
		/// </summary>
		public string m_strTextbox2MaxLength;
		/// <summary>
		/// Holds the preset text for the first box and, after closing, the text the user left
		/// there.
		/// </summary>
		public string m_strEdit1;
		public string m_strEdit2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		/// <summary>
		/// Protected so that derived pages can work with these controls, while the explanation
		/// label stays private.
		/// </summary>
		protected IPLabel label_Textbox1Caption;
		protected IPTextBox textBox_Edit1;
		protected IPLabel label_Textbox2Caption;
		protected IPTextBox textBox_Edit2;

		public Dlg2Textboxes()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox1MaxLength = "";
			this.m_strTextbox2MaxLength = "";
			this.m_strEdit1 = "";
			this.m_strEdit2 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			// Captions are assigned without a length check, so an empty caption leaves its label
			// blank; the designer gives these labels no text.
			label_Textbox1Caption.Text = m_strTextbox1Caption;
			label_Textbox2Caption.Text = m_strTextbox2Caption;
			// The limits are applied before the preset text is placed in the boxes.
			Helper_SetMaxLength(textBox_Edit1, m_strTextbox1MaxLength);
			Helper_SetMaxLength(textBox_Edit2, m_strTextbox2MaxLength);
			textBox_Edit1.Text = m_strEdit1;
			textBox_Edit2.Text = m_strEdit2;

			return iRet;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also hand back the text.
		/// </summary>
		private void Dlg2Textboxes_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only the text is read back; captions and limits stay as the caller set them.
			m_strEdit1 = textBox_Edit1.Text;
			m_strEdit2 = textBox_Edit2.Text;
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
			this.label_Textbox1Caption = new IPLabel();
			this.textBox_Edit1 = new IPTextBox();
			this.label_Textbox2Caption = new IPLabel();
			this.textBox_Edit2 = new IPTextBox();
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
			// label_Textbox1Caption
			// 
			this.label_Textbox1Caption.CSSClass = "font12 colormain";
			this.label_Textbox1Caption.Location = new System.Drawing.Point(225, 160);
			this.label_Textbox1Caption.Name = "label_Textbox1Caption";
			this.label_Textbox1Caption.Size = new System.Drawing.Size(513, 15);
			this.label_Textbox1Caption.TabIndex = 29;
			this.label_Textbox1Caption.VerticalTextAlign = IPLabel.TextAlign.bottom;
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
			// label_Textbox2Caption
			// 
			this.label_Textbox2Caption.CSSClass = "font12 colormain";
			this.label_Textbox2Caption.Location = new System.Drawing.Point(225, 210);
			this.label_Textbox2Caption.Name = "label_Textbox2Caption";
			this.label_Textbox2Caption.Size = new System.Drawing.Size(513, 15);
			this.label_Textbox2Caption.TabIndex = 30;
			this.label_Textbox2Caption.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Edit2
			// 
			this.textBox_Edit2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Edit2.IPUseCustom = false;
			this.textBox_Edit2.Location = new System.Drawing.Point(225, 227);
			this.textBox_Edit2.Name = "textBox_Edit2";
			this.textBox_Edit2.Size = new System.Drawing.Size(318, 21);
			this.textBox_Edit2.TabIndex = 5;
			// 
			// Dlg2Textboxes
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Edit2);
			this.Controls.Add(this.label_Textbox2Caption);
			this.Controls.Add(this.textBox_Edit1);
			this.Controls.Add(this.label_Textbox1Caption);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg2Textboxes";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg2Textboxes_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Textbox1Caption, 0);
			this.Controls.SetChildIndex(this.textBox_Edit1, 0);
			this.Controls.SetChildIndex(this.label_Textbox2Caption, 0);
			this.Controls.SetChildIndex(this.textBox_Edit2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
