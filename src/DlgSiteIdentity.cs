/*
 * Fills a site identity page from public fields and copies the user's entries back when it closes.
 * The caller sets the fields, calls InitDialogInstance to load captions, check states, length
 * limits and preset text into the controls, then shows the form. DlgSiteIdentity_FormClosing then
 * writes the check boxes and text boxes back into m_bCheckbox1–3 and m_strEdit1–6. Every control
 * stays visible whatever its caption.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The site's identity: two headings, three check boxes and six captioned text boxes with max
	/// lengths.
	/// </summary>
	public class DlgSiteIdentity : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strHeading1;
		public string m_strHeading2;
		public string m_strCheckbox1Caption;
		public string m_strCheckbox2Caption;
		public string m_strCheckbox3Caption;
		/// <summary>
		/// The check states and m_strEdit1–6 work both ways: they are starting values on the way in
		/// and the user's values after close.
		/// </summary>
		public bool m_bCheckbox1;
		public bool m_bCheckbox2;
		public bool m_bCheckbox3;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strTextbox3Caption;
		public string m_strTextbox4Caption;
		public string m_strTextbox5Caption;
		public string m_strTextbox6Caption;
		/// <summary>
		/// Limits are held as strings and passed unchanged, one per box, to Helper_SetMaxLength.
		/// </summary>
		public string m_strTextbox1MaxLength;
		public string m_strTextbox2MaxLength;
		public string m_strTextbox3MaxLength;
		public string m_strTextbox4MaxLength;
		public string m_strTextbox5MaxLength;
		public string m_strTextbox6MaxLength;
		public string m_strEdit1;
		public string m_strEdit2;
		public string m_strEdit3;
		public string m_strEdit4;
		public string m_strEdit5;
		public string m_strEdit6;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Heading1;
		private IPCheckBox checkBox_Option1;
		private IPCheckBox checkBox_Option2;
		private IPCheckBox checkBox_Option3;
		private IPLabel label_Heading2;
		private IPLabel label_Textbox1;
		private IPTextBox textBox_Edit1;
		private IPLabel label_Textbox2;
		private IPTextBox textBox_Edit2;
		private IPLabel label_Textbox3;
		private IPTextBox textBox_Edit3;
		private IPLabel label_Textbox4;
		private IPTextBox textBox_Edit4;
		private IPLabel label_Textbox5;
		private IPTextBox textBox_Edit5;
		private IPLabel label_Textbox6;
		private IPTextBox textBox_Edit6;

		public DlgSiteIdentity()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strHeading1 = "";
			this.m_strHeading2 = "";
			this.m_strCheckbox1Caption = "";
			this.m_strCheckbox2Caption = "";
			this.m_strCheckbox3Caption = "";
			this.m_bCheckbox1 = false;
			this.m_bCheckbox2 = false;
			this.m_bCheckbox3 = false;
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox3Caption = "";
			this.m_strTextbox4Caption = "";
			this.m_strTextbox5Caption = "";
			this.m_strTextbox6Caption = "";
			this.m_strTextbox1MaxLength = "";
			this.m_strTextbox2MaxLength = "";
			this.m_strTextbox3MaxLength = "";
			this.m_strTextbox4MaxLength = "";
			this.m_strTextbox5MaxLength = "";
			this.m_strTextbox6MaxLength = "";
			this.m_strEdit1 = "";
			this.m_strEdit2 = "";
			this.m_strEdit3 = "";
			this.m_strEdit4 = "";
			this.m_strEdit5 = "";
			this.m_strEdit6 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Heading1.Text = m_strHeading1;
			label_Heading2.Text = m_strHeading2;
			// A check box with an empty caption stays shown without text, and no rule ties the
			// three check boxes together.
			checkBox_Option1.Text = m_strCheckbox1Caption;
			checkBox_Option2.Text = m_strCheckbox2Caption;
			checkBox_Option3.Text = m_strCheckbox3Caption;
			checkBox_Option1.Checked = m_bCheckbox1;
			checkBox_Option2.Checked = m_bCheckbox2;
			checkBox_Option3.Checked = m_bCheckbox3;

			// These are parallel arrays: index i names the same box in all five, so i = 3 is
			// label_Textbox4, textBox_Edit4, its caption, its limit and its preset text. They hold
			// the field values as read now, so fields changed later don't reach the controls.
			IPLabel[] labels = { label_Textbox1, label_Textbox2, label_Textbox3, label_Textbox4, label_Textbox5, label_Textbox6 };
			IPTextBox[] textBoxes = { textBox_Edit1, textBox_Edit2, textBox_Edit3, textBox_Edit4, textBox_Edit5, textBox_Edit6 };
			string[] captions = { m_strTextbox1Caption, m_strTextbox2Caption, m_strTextbox3Caption, m_strTextbox4Caption, m_strTextbox5Caption, m_strTextbox6Caption };
			string[] maxLengths = { m_strTextbox1MaxLength, m_strTextbox2MaxLength, m_strTextbox3MaxLength, m_strTextbox4MaxLength, m_strTextbox5MaxLength, m_strTextbox6MaxLength };
			string[] edits = { m_strEdit1, m_strEdit2, m_strEdit3, m_strEdit4, m_strEdit5, m_strEdit6 };
			for (int i = 0; i < textBoxes.Length; i++)
			{
				labels[i].Text = captions[i];
				Helper_SetMaxLength(textBoxes[i], maxLengths[i]);
				textBoxes[i].Text = edits[i];
			}

			return 0;
		}

		private void DlgSiteIdentity_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs whenever the form closes, whatever its result, so the fields always end up with
			// the controls' current values.
			m_bCheckbox1 = checkBox_Option1.Checked;
			m_bCheckbox2 = checkBox_Option2.Checked;
			m_bCheckbox3 = checkBox_Option3.Checked;
			m_strEdit1 = textBox_Edit1.Text;
			m_strEdit2 = textBox_Edit2.Text;
			m_strEdit3 = textBox_Edit3.Text;
			m_strEdit4 = textBox_Edit4.Text;
			m_strEdit5 = textBox_Edit5.Text;
			m_strEdit6 = textBox_Edit6.Text;
		}

		protected override void Dispose(bool disposing)
		{
			// Frees the component container only on an explicit dispose, then lets the base class
			// release the controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays the six boxes out in two columns at x 225 and 487 and three rows at y 290, 340 and
		/// 390, with odd-numbered boxes on the left. For example, box 4 has index 3, so its column
		/// is 3 % 2 = 1 (right) and its row is 3 / 2 = 1, placing it at (487, 340). Tab order runs
		/// from 1 to 18 down the page, left before right.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.label_Heading1 = new IPLabel();
			this.checkBox_Option1 = new IPCheckBox();
			this.checkBox_Option2 = new IPCheckBox();
			this.checkBox_Option3 = new IPCheckBox();
			this.label_Heading2 = new IPLabel();
			this.label_Textbox1 = new IPLabel();
			this.textBox_Edit1 = new IPTextBox();
			this.label_Textbox2 = new IPLabel();
			this.textBox_Edit2 = new IPTextBox();
			this.label_Textbox3 = new IPLabel();
			this.textBox_Edit3 = new IPTextBox();
			this.label_Textbox4 = new IPLabel();
			this.textBox_Edit4 = new IPTextBox();
			this.label_Textbox5 = new IPLabel();
			this.textBox_Edit5 = new IPTextBox();
			this.label_Textbox6 = new IPLabel();
			this.textBox_Edit6 = new IPTextBox();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 115);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 36);
			this.label_Explanation.TabIndex = 1;
			// 
			// label_Heading1
			// 
			this.label_Heading1.CSSClass = "font12 colormain bold";
			this.label_Heading1.Location = new System.Drawing.Point(225, 153);
			this.label_Heading1.Name = "label_Heading1";
			this.label_Heading1.Size = new System.Drawing.Size(513, 20);
			this.label_Heading1.TabIndex = 2;
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 174);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option1.TabIndex = 3;
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			// 
			// checkBox_Option2
			// 
			this.checkBox_Option2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option2.IPUseCustom = false;
			this.checkBox_Option2.Location = new System.Drawing.Point(225, 196);
			this.checkBox_Option2.Name = "checkBox_Option2";
			this.checkBox_Option2.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option2.TabIndex = 4;
			this.checkBox_Option2.UseVisualStyleBackColor = true;
			// 
			// checkBox_Option3
			// 
			this.checkBox_Option3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option3.IPUseCustom = false;
			this.checkBox_Option3.Location = new System.Drawing.Point(225, 218);
			this.checkBox_Option3.Name = "checkBox_Option3";
			this.checkBox_Option3.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option3.TabIndex = 5;
			this.checkBox_Option3.UseVisualStyleBackColor = true;
			// 
			// label_Heading2
			// 
			this.label_Heading2.CSSClass = "font12 colormain bold";
			this.label_Heading2.Location = new System.Drawing.Point(225, 246);
			this.label_Heading2.Name = "label_Heading2";
			this.label_Heading2.Size = new System.Drawing.Size(513, 20);
			this.label_Heading2.TabIndex = 6;
			// 
			// label_Textbox1
			// 
			this.label_Textbox1.CSSClass = "font12 colormain";
			this.label_Textbox1.Location = new System.Drawing.Point(225, 270);
			this.label_Textbox1.Name = "label_Textbox1";
			this.label_Textbox1.Size = new System.Drawing.Size(251, 18);
			this.label_Textbox1.TabIndex = 7;
			// 
			// textBox_Edit1
			// 
			this.textBox_Edit1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit1.IPUseCustom = false;
			this.textBox_Edit1.Location = new System.Drawing.Point(225, 290);
			this.textBox_Edit1.Name = "textBox_Edit1";
			this.textBox_Edit1.Size = new System.Drawing.Size(251, 22);
			this.textBox_Edit1.TabIndex = 8;
			// 
			// label_Textbox2
			// 
			this.label_Textbox2.CSSClass = "font12 colormain";
			this.label_Textbox2.Location = new System.Drawing.Point(487, 270);
			this.label_Textbox2.Name = "label_Textbox2";
			this.label_Textbox2.Size = new System.Drawing.Size(251, 18);
			this.label_Textbox2.TabIndex = 9;
			// 
			// textBox_Edit2
			// 
			this.textBox_Edit2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit2.IPUseCustom = false;
			this.textBox_Edit2.Location = new System.Drawing.Point(487, 290);
			this.textBox_Edit2.Name = "textBox_Edit2";
			this.textBox_Edit2.Size = new System.Drawing.Size(251, 22);
			this.textBox_Edit2.TabIndex = 10;
			// 
			// label_Textbox3
			// 
			this.label_Textbox3.CSSClass = "font12 colormain";
			this.label_Textbox3.Location = new System.Drawing.Point(225, 320);
			this.label_Textbox3.Name = "label_Textbox3";
			this.label_Textbox3.Size = new System.Drawing.Size(251, 18);
			this.label_Textbox3.TabIndex = 11;
			// 
			// textBox_Edit3
			// 
			this.textBox_Edit3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit3.IPUseCustom = false;
			this.textBox_Edit3.Location = new System.Drawing.Point(225, 340);
			this.textBox_Edit3.Name = "textBox_Edit3";
			this.textBox_Edit3.Size = new System.Drawing.Size(251, 22);
			this.textBox_Edit3.TabIndex = 12;
			// 
			// label_Textbox4
			// 
			this.label_Textbox4.CSSClass = "font12 colormain";
			this.label_Textbox4.Location = new System.Drawing.Point(487, 320);
			this.label_Textbox4.Name = "label_Textbox4";
			this.label_Textbox4.Size = new System.Drawing.Size(251, 18);
			this.label_Textbox4.TabIndex = 13;
			// 
			// textBox_Edit4
			// 
			this.textBox_Edit4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit4.IPUseCustom = false;
			this.textBox_Edit4.Location = new System.Drawing.Point(487, 340);
			this.textBox_Edit4.Name = "textBox_Edit4";
			this.textBox_Edit4.Size = new System.Drawing.Size(251, 22);
			this.textBox_Edit4.TabIndex = 14;
			// 
			// label_Textbox5
			// 
			this.label_Textbox5.CSSClass = "font12 colormain";
			this.label_Textbox5.Location = new System.Drawing.Point(225, 370);
			this.label_Textbox5.Name = "label_Textbox5";
			this.label_Textbox5.Size = new System.Drawing.Size(251, 18);
			this.label_Textbox5.TabIndex = 15;
			// 
			// textBox_Edit5
			// 
			this.textBox_Edit5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit5.IPUseCustom = false;
			this.textBox_Edit5.Location = new System.Drawing.Point(225, 390);
			this.textBox_Edit5.Name = "textBox_Edit5";
			this.textBox_Edit5.Size = new System.Drawing.Size(251, 22);
			this.textBox_Edit5.TabIndex = 16;
			// 
			// label_Textbox6
			// 
			this.label_Textbox6.CSSClass = "font12 colormain";
			this.label_Textbox6.Location = new System.Drawing.Point(487, 370);
			this.label_Textbox6.Name = "label_Textbox6";
			this.label_Textbox6.Size = new System.Drawing.Size(251, 18);
			this.label_Textbox6.TabIndex = 17;
			// 
			// textBox_Edit6
			// 
			this.textBox_Edit6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit6.IPUseCustom = false;
			this.textBox_Edit6.Location = new System.Drawing.Point(487, 390);
			this.textBox_Edit6.Name = "textBox_Edit6";
			this.textBox_Edit6.Size = new System.Drawing.Size(251, 22);
			this.textBox_Edit6.TabIndex = 18;
			// 
			// DlgSiteIdentity
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Edit6);
			this.Controls.Add(this.label_Textbox6);
			this.Controls.Add(this.textBox_Edit5);
			this.Controls.Add(this.label_Textbox5);
			this.Controls.Add(this.textBox_Edit4);
			this.Controls.Add(this.label_Textbox4);
			this.Controls.Add(this.textBox_Edit3);
			this.Controls.Add(this.label_Textbox3);
			this.Controls.Add(this.textBox_Edit2);
			this.Controls.Add(this.label_Textbox2);
			this.Controls.Add(this.textBox_Edit1);
			this.Controls.Add(this.label_Textbox1);
			this.Controls.Add(this.label_Heading2);
			this.Controls.Add(this.checkBox_Option3);
			this.Controls.Add(this.checkBox_Option2);
			this.Controls.Add(this.checkBox_Option1);
			this.Controls.Add(this.label_Heading1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgSiteIdentity";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSiteIdentity_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Heading1, 0);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.checkBox_Option2, 0);
			this.Controls.SetChildIndex(this.checkBox_Option3, 0);
			this.Controls.SetChildIndex(this.label_Heading2, 0);
			this.Controls.SetChildIndex(this.label_Textbox1, 0);
			this.Controls.SetChildIndex(this.textBox_Edit1, 0);
			this.Controls.SetChildIndex(this.label_Textbox2, 0);
			this.Controls.SetChildIndex(this.textBox_Edit2, 0);
			this.Controls.SetChildIndex(this.label_Textbox3, 0);
			this.Controls.SetChildIndex(this.textBox_Edit3, 0);
			this.Controls.SetChildIndex(this.label_Textbox4, 0);
			this.Controls.SetChildIndex(this.textBox_Edit4, 0);
			this.Controls.SetChildIndex(this.label_Textbox5, 0);
			this.Controls.SetChildIndex(this.textBox_Edit5, 0);
			this.Controls.SetChildIndex(this.label_Textbox6, 0);
			this.Controls.SetChildIndex(this.textBox_Edit6, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
