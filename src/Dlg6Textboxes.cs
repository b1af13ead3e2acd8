/*
 * Drives a wizard page of six caption and text box rows between an explanation and a footer. The
 * caller sets the public fields and calls InitDialogInstance, which runs the template setup and
 * then walks six parallel arrays. For each row it sets the caption, length limit, text, enabled
 * state and visibility. When the page closes, the FormClosing handler copies all six texts back
 * into m_strEdit1 to m_strEdit6. Hide and disable flags are separate, so a row can be hidden,
 * read-only, or both.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with up to six captioned text boxes, one under the other, and a footer. The
	/// caller captions the first three; the others keep their designer captions.
	/// </summary>
	public class Dlg6Textboxes : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strFooter;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strTextbox3Caption;
		/// <summary>
		/// Maximum lengths are held as strings and parsed during InitDialogInstance, which decides
		/// which values take effect.
		/// </summary>
		public string m_strTextbox1MaxLength;
		public string m_strTextbox2MaxLength;
		public string m_strTextbox3MaxLength;
		public string m_strTextbox4MaxLength;
		public string m_strTextbox5MaxLength;
		public string m_strTextbox6MaxLength;
		public bool m_bHideEdit1;
		public bool m_bHideEdit2;
		public bool m_bHideEdit3;
		public bool m_bHideEdit4;
		public bool m_bHideEdit5;
		public bool m_bHideEdit6;
		public bool m_bDisableEdit1;
		public bool m_bDisableEdit2;
		public bool m_bDisableEdit3;
		public bool m_bDisableEdit4;
		public bool m_bDisableEdit5;
		public bool m_bDisableEdit6;
		public string m_strEdit1;
		public string m_strEdit2;
		public string m_strEdit3;
		public string m_strEdit4;
		public string m_strEdit5;
		public string m_strEdit6;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Edit1;
		private IPTextBox textBox_Edit1;
		private IPLabel label_Edit2;
		private IPTextBox textBox_Edit2;
		private IPLabel label_Edit3;
		private IPTextBox textBox_Edit3;
		private IPLabel label_Edit4;
		private IPTextBox textBox_Edit4;
		private IPLabel label_Edit5;
		private IPTextBox textBox_Edit5;
		private IPLabel label_Edit6;
		private IPTextBox textBox_Edit6;
		private IPLabel label_Footer;

		public Dlg6Textboxes()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			// With these empty defaults every caption test and every TryParse fails, so a page
			// left unset shows the designer captions and the 511 limit.
			this.m_strFooter = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox3Caption = "";
			this.m_strTextbox1MaxLength = "";
			this.m_strTextbox2MaxLength = "";
			this.m_strTextbox3MaxLength = "";
			this.m_strTextbox4MaxLength = "";
			this.m_strTextbox5MaxLength = "";
			this.m_strTextbox6MaxLength = "";
			this.m_bHideEdit1 = false;
			this.m_bHideEdit2 = false;
			this.m_bHideEdit3 = false;
			this.m_bHideEdit4 = false;
			this.m_bHideEdit5 = false;
			this.m_bHideEdit6 = false;
			this.m_bDisableEdit1 = false;
			this.m_bDisableEdit2 = false;
			this.m_bDisableEdit3 = false;
			this.m_bDisableEdit4 = false;
			this.m_bDisableEdit5 = false;
			this.m_bDisableEdit6 = false;
			this.m_strEdit1 = "";
			this.m_strEdit2 = "";
			this.m_strEdit3 = "";
			this.m_strEdit4 = "";
			this.m_strEdit5 = "";
			this.m_strEdit6 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. A maximum length that
		/// is not a positive number keeps the box's designer limit; a hidden box hides its caption
		/// too and keeps its place. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Footer.Text = m_strFooter;

			IPLabel[] labels = { label_Edit1, label_Edit2, label_Edit3, label_Edit4, label_Edit5, label_Edit6 };
			IPTextBox[] textBoxes = { textBox_Edit1, textBox_Edit2, textBox_Edit3, textBox_Edit4, textBox_Edit5, textBox_Edit6 };
			// The three "" entries make the caption test below skip rows 4 to 6.
			string[] captions = { m_strTextbox1Caption, m_strTextbox2Caption, m_strTextbox3Caption, "", "", "" };
			string[] maxLengths = { m_strTextbox1MaxLength, m_strTextbox2MaxLength, m_strTextbox3MaxLength, m_strTextbox4MaxLength, m_strTextbox5MaxLength, m_strTextbox6MaxLength };
			string[] values = { m_strEdit1, m_strEdit2, m_strEdit3, m_strEdit4, m_strEdit5, m_strEdit6 };
			bool[] hide = { m_bHideEdit1, m_bHideEdit2, m_bHideEdit3, m_bHideEdit4, m_bHideEdit5, m_bHideEdit6 };
			bool[] disable = { m_bDisableEdit1, m_bDisableEdit2, m_bDisableEdit3, m_bDisableEdit4, m_bDisableEdit5, m_bDisableEdit6 };

			for (int i = 0; i < textBoxes.Length; i++)
			{
				if (captions[i].Length > 0)
					labels[i].Text = captions[i];

				int iMaxLength;
				// Example: "40" sets MaxLength to 40, while "", "abc", "0" and "-5" all leave the
				// designer value of 511.
				if (int.TryParse(maxLengths[i], out iMaxLength) && iMaxLength > 0)
					textBoxes[i].MaxLength = iMaxLength;

				// Text is set for hidden and disabled rows too, so FormClosing hands those values
				// back unchanged.
				textBoxes[i].Text = values[i];
				textBoxes[i].Enabled = !disable[i];
				// Visible and Enabled are set independently: a row with hide true and disable
				// false is still enabled but cannot be reached by the user.
				labels[i].Visible = !hide[i];
				textBoxes[i].Visible = !hide[i];
			}

			return iRet;
		}

		/// <summary>
		/// Copies the boxes back for every way of closing, hidden and disabled ones included.
		/// </summary>
		private void Dlg6Textboxes_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strEdit1 = textBox_Edit1.Text;
			m_strEdit2 = textBox_Edit2.Text;
			m_strEdit3 = textBox_Edit3.Text;
			m_strEdit4 = textBox_Edit4.Text;
			m_strEdit5 = textBox_Edit5.Text;
			m_strEdit6 = textBox_Edit6.Text;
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
		/// All controls sit at x 225. Rows are 50 pixels apart starting at y 158, and each caption
		/// sits 17 pixels above its box. Each SetChildIndex call with index 0 moves that control to
		/// the front, so later calls end up on top of earlier ones and of the template buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.label_Edit1 = new IPLabel();
			this.textBox_Edit1 = new IPTextBox();
			this.label_Edit2 = new IPLabel();
			this.textBox_Edit2 = new IPTextBox();
			this.label_Edit3 = new IPLabel();
			this.textBox_Edit3 = new IPTextBox();
			this.label_Edit4 = new IPLabel();
			this.textBox_Edit4 = new IPTextBox();
			this.label_Edit5 = new IPLabel();
			this.textBox_Edit5 = new IPTextBox();
			this.label_Edit6 = new IPLabel();
			this.textBox_Edit6 = new IPTextBox();
			this.label_Footer = new IPLabel();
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
			this.label_Explanation.TabIndex = 1;
			// 
			// label_Edit1
			// 
			this.label_Edit1.CSSClass = "font12 colormain";
			this.label_Edit1.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Edit1.Text = "Textbox 1:";
			this.label_Edit1.Location = new System.Drawing.Point(225, 158);
			this.label_Edit1.Name = "label_Edit1";
			this.label_Edit1.Size = new System.Drawing.Size(312, 15);
			this.label_Edit1.TabIndex = 2;
			// 
			// textBox_Edit1
			// 
			this.textBox_Edit1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit1.IPUseCustom = false;
			this.textBox_Edit1.MaxLength = 511;
			this.textBox_Edit1.Location = new System.Drawing.Point(225, 175);
			this.textBox_Edit1.Name = "textBox_Edit1";
			this.textBox_Edit1.Size = new System.Drawing.Size(312, 21);
			this.textBox_Edit1.TabIndex = 3;
			// 
			// label_Edit2
			// 
			this.label_Edit2.CSSClass = "font12 colormain";
			this.label_Edit2.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Edit2.Text = "Textbox 2:";
			this.label_Edit2.Location = new System.Drawing.Point(225, 208);
			this.label_Edit2.Name = "label_Edit2";
			this.label_Edit2.Size = new System.Drawing.Size(312, 15);
			this.label_Edit2.TabIndex = 4;
			// 
			// textBox_Edit2
			// 
			this.textBox_Edit2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit2.IPUseCustom = false;
			this.textBox_Edit2.MaxLength = 511;
			this.textBox_Edit2.Location = new System.Drawing.Point(225, 225);
			this.textBox_Edit2.Name = "textBox_Edit2";
			this.textBox_Edit2.Size = new System.Drawing.Size(312, 21);
			this.textBox_Edit2.TabIndex = 5;
			// 
			// label_Edit3
			// 
			this.label_Edit3.CSSClass = "font12 colormain";
			this.label_Edit3.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Edit3.Text = "Textbox 3:";
			this.label_Edit3.Location = new System.Drawing.Point(225, 258);
			this.label_Edit3.Name = "label_Edit3";
			this.label_Edit3.Size = new System.Drawing.Size(312, 15);
			this.label_Edit3.TabIndex = 6;
			// 
			// textBox_Edit3
			// 
			this.textBox_Edit3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit3.IPUseCustom = false;
			this.textBox_Edit3.MaxLength = 511;
			this.textBox_Edit3.Location = new System.Drawing.Point(225, 275);
			this.textBox_Edit3.Name = "textBox_Edit3";
			this.textBox_Edit3.Size = new System.Drawing.Size(312, 21);
			this.textBox_Edit3.TabIndex = 7;
			// 
			// label_Edit4
			// 
			this.label_Edit4.CSSClass = "font12 colormain";
			this.label_Edit4.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Edit4.Text = "Textbox 4:";
			this.label_Edit4.Location = new System.Drawing.Point(225, 308);
			this.label_Edit4.Name = "label_Edit4";
			this.label_Edit4.Size = new System.Drawing.Size(312, 15);
			this.label_Edit4.TabIndex = 8;
			// 
			// textBox_Edit4
			// 
			this.textBox_Edit4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit4.IPUseCustom = false;
			this.textBox_Edit4.MaxLength = 511;
			this.textBox_Edit4.Location = new System.Drawing.Point(225, 325);
			this.textBox_Edit4.Name = "textBox_Edit4";
			this.textBox_Edit4.Size = new System.Drawing.Size(312, 21);
			this.textBox_Edit4.TabIndex = 9;
			// 
			// label_Edit5
			// 
			this.label_Edit5.CSSClass = "font12 colormain";
			this.label_Edit5.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Edit5.Text = "Textbox 5:";
			this.label_Edit5.Location = new System.Drawing.Point(225, 358);
			this.label_Edit5.Name = "label_Edit5";
			this.label_Edit5.Size = new System.Drawing.Size(312, 15);
			this.label_Edit5.TabIndex = 10;
			// 
			// textBox_Edit5
			// 
			this.textBox_Edit5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit5.IPUseCustom = false;
			this.textBox_Edit5.MaxLength = 511;
			this.textBox_Edit5.Location = new System.Drawing.Point(225, 375);
			this.textBox_Edit5.Name = "textBox_Edit5";
			this.textBox_Edit5.Size = new System.Drawing.Size(312, 21);
			this.textBox_Edit5.TabIndex = 11;
			// 
			// label_Edit6
			// 
			this.label_Edit6.CSSClass = "font12 colormain";
			this.label_Edit6.VerticalTextAlign = IPLabel.TextAlign.bottom;
			this.label_Edit6.Text = "Textbox 6:";
			this.label_Edit6.Location = new System.Drawing.Point(225, 408);
			this.label_Edit6.Name = "label_Edit6";
			this.label_Edit6.Size = new System.Drawing.Size(312, 15);
			this.label_Edit6.TabIndex = 12;
			// 
			// textBox_Edit6
			// 
			this.textBox_Edit6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit6.IPUseCustom = false;
			this.textBox_Edit6.MaxLength = 511;
			this.textBox_Edit6.Location = new System.Drawing.Point(225, 425);
			this.textBox_Edit6.Name = "textBox_Edit6";
			this.textBox_Edit6.Size = new System.Drawing.Size(312, 21);
			this.textBox_Edit6.TabIndex = 13;
			// 
			// label_Footer
			// 
			this.label_Footer.CSSClass = "font12 colormain";
			this.label_Footer.Location = new System.Drawing.Point(225, 455);
			this.label_Footer.Name = "label_Footer";
			this.label_Footer.Size = new System.Drawing.Size(513, 40);
			this.label_Footer.TabIndex = 14;
			// 
			// Dlg6Textboxes
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Footer);
			this.Controls.Add(this.textBox_Edit6);
			this.Controls.Add(this.label_Edit6);
			this.Controls.Add(this.textBox_Edit5);
			this.Controls.Add(this.label_Edit5);
			this.Controls.Add(this.textBox_Edit4);
			this.Controls.Add(this.label_Edit4);
			this.Controls.Add(this.textBox_Edit3);
			this.Controls.Add(this.label_Edit3);
			this.Controls.Add(this.textBox_Edit2);
			this.Controls.Add(this.label_Edit2);
			this.Controls.Add(this.textBox_Edit1);
			this.Controls.Add(this.label_Edit1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg6Textboxes";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg6Textboxes_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Edit1, 0);
			this.Controls.SetChildIndex(this.textBox_Edit1, 0);
			this.Controls.SetChildIndex(this.label_Edit2, 0);
			this.Controls.SetChildIndex(this.textBox_Edit2, 0);
			this.Controls.SetChildIndex(this.label_Edit3, 0);
			this.Controls.SetChildIndex(this.textBox_Edit3, 0);
			this.Controls.SetChildIndex(this.label_Edit4, 0);
			this.Controls.SetChildIndex(this.textBox_Edit4, 0);
			this.Controls.SetChildIndex(this.label_Edit5, 0);
			this.Controls.SetChildIndex(this.textBox_Edit5, 0);
			this.Controls.SetChildIndex(this.label_Edit6, 0);
			this.Controls.SetChildIndex(this.textBox_Edit6, 0);
			this.Controls.SetChildIndex(this.label_Footer, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
