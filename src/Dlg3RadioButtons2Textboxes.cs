/*
 * Shows a wizard page with an explanation, three options that can each be hidden, and two text
 * boxes tied to the third option. The caller sets the public fields and calls InitDialogInstance,
 * which applies captions, visibility, preset text and the checked option. When the page closes,
 * the FormClosing handler writes the chosen option and both texts back into the same fields.
 * String fields start empty because InitDialogInstance reads their Length, and a null field would
 * throw.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with three options, each of which can be hidden, the third with two
	/// captioned text boxes that hide with it. Option 1 is chosen unless the caller picks
	/// another.
	/// </summary>
	public class Dlg3RadioButtons2Textboxes : Dlg_Template
	{
		/// <summary>
		/// Each value maps to one radio button in order, and Option1 is the value the constructor
		/// sets.
		/// </summary>
		public enum SelectedOption
		{
			Option1,
			Option2,
			Option3,
		}

		public string m_strExplanation;
		public string m_strOption1Caption;
		public string m_strOption2Caption;
		public string m_strOption3Caption;
		/// <summary>
		/// Each hide flag hides only its own radio button, except the third flag, which also hides
		/// the two text boxes and their captions.
		/// </summary>
		public bool m_bHideOption1;
		public bool m_bHideOption2;
		public bool m_bHideOption3;
		public string m_strOption3Textbox1Caption;
		public string m_strOption3Textbox2Caption;

		// User input data
		public SelectedOption m_eSelectedOption;
		/// <summary>
		/// These hold preset text on the way in and the boxes' text after closing. They are read
		/// back even when option 3 is hidden or not chosen.
		/// </summary>
		public string m_strOption3Textbox1;
		public string m_strOption3Textbox2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPRadioButton radioButton_Option1;
		private IPRadioButton radioButton_Option2;
		private IPRadioButton radioButton_Option3;
		private IPLabel label_Option3Textbox1;
		private IPTextBox textBox_Option3Textbox1;
		private IPLabel label_Option3Textbox2;
		private IPTextBox textBox_Option3Textbox2;

		public Dlg3RadioButtons2Textboxes()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_strOption2Caption = "";
			this.m_strOption3Caption = "";
			this.m_bHideOption1 = false;
			this.m_bHideOption2 = false;
			this.m_bHideOption3 = false;
			this.m_strOption3Textbox1Caption = "";
			this.m_strOption3Textbox2Caption = "";
			this.m_eSelectedOption = SelectedOption.Option1;
			this.m_strOption3Textbox1 = "";
			this.m_strOption3Textbox2 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Empty captions keep
		/// the designer text. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;
			if (m_strOption3Caption.Length > 0)
				radioButton_Option3.Text = m_strOption3Caption;
			// Visibility does not change the checked state set further down. For example, with
			// m_bHideOption1 true and the default Option1, a hidden button stays checked and
			// Option1 is returned unless the user picks another option.
			radioButton_Option1.Visible = !m_bHideOption1;
			radioButton_Option2.Visible = !m_bHideOption2;
			radioButton_Option3.Visible = !m_bHideOption3;

			if (m_strOption3Textbox1Caption.Length > 0)
				label_Option3Textbox1.Text = m_strOption3Textbox1Caption;
			if (m_strOption3Textbox2Caption.Length > 0)
				label_Option3Textbox2.Text = m_strOption3Textbox2Caption;
			// The preset text is filled in before the visibility of the boxes is decided, so
			// hidden boxes still carry their values.
			textBox_Option3Textbox1.Text = m_strOption3Textbox1;
			textBox_Option3Textbox2.Text = m_strOption3Textbox2;
			label_Option3Textbox1.Visible = !m_bHideOption3;
			textBox_Option3Textbox1.Visible = !m_bHideOption3;
			label_Option3Textbox2.Visible = !m_bHideOption3;
			textBox_Option3Textbox2.Visible = !m_bHideOption3;

			// At most one button is set checked. A cast enum value outside the three members
			// leaves all of them unchecked.
			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);
			radioButton_Option3.Checked = (m_eSelectedOption == SelectedOption.Option3);

			return iRet;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back hand back the entries too.
		/// </summary>
		private void Dlg3RadioButtons2Textboxes_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Option1 and Option2 are tested, and anything else becomes Option3. If no button is
			// checked, the result is therefore Option3, unlike the two-option page, which falls
			// back to Option1.
			if (radioButton_Option1.Checked)
				m_eSelectedOption = SelectedOption.Option1;
			else if (radioButton_Option2.Checked)
				m_eSelectedOption = SelectedOption.Option2;
			else
				m_eSelectedOption = SelectedOption.Option3;
			m_strOption3Textbox1 = textBox_Option3Textbox1.Text;
			m_strOption3Textbox2 = textBox_Option3Textbox2.Text;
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
			this.radioButton_Option1 = new IPRadioButton();
			this.radioButton_Option2 = new IPRadioButton();
			this.radioButton_Option3 = new IPRadioButton();
			this.label_Option3Textbox1 = new IPLabel();
			this.textBox_Option3Textbox1 = new IPTextBox();
			this.label_Option3Textbox2 = new IPLabel();
			this.textBox_Option3Textbox2 = new IPTextBox();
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
			// radioButton_Option1
			// 
			this.radioButton_Option1.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_Option1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Option1.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Option1.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Option1.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Option1.IPUseCustom = false;
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 170);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option1.TabIndex = 4;
			this.radioButton_Option1.TabStop = true;
			this.radioButton_Option1.Text = "Option 1";
			this.radioButton_Option1.UseVisualStyleBackColor = true;
			// 
			// radioButton_Option2
			// 
			this.radioButton_Option2.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_Option2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Option2.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Option2.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Option2.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Option2.IPUseCustom = false;
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 200);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Option 2";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// radioButton_Option3
			// 
			this.radioButton_Option3.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_Option3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Option3.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPUseCustom = false;
			this.radioButton_Option3.Location = new System.Drawing.Point(225, 230);
			this.radioButton_Option3.Name = "radioButton_Option3";
			this.radioButton_Option3.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option3.TabIndex = 6;
			this.radioButton_Option3.TabStop = true;
			this.radioButton_Option3.Text = "Option 3";
			this.radioButton_Option3.UseVisualStyleBackColor = true;
			// 
			// label_Option3Textbox1
			// 
			this.label_Option3Textbox1.CSSClass = "font12 colormain";
			this.label_Option3Textbox1.Location = new System.Drawing.Point(240, 258);
			this.label_Option3Textbox1.Name = "label_Option3Textbox1";
			this.label_Option3Textbox1.Size = new System.Drawing.Size(300, 15);
			this.label_Option3Textbox1.TabIndex = 29;
			this.label_Option3Textbox1.Text = "Value 1:";
			this.label_Option3Textbox1.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Option3Textbox1
			// 
			this.textBox_Option3Textbox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Option3Textbox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Option3Textbox1.IPUseCustom = false;
			this.textBox_Option3Textbox1.Location = new System.Drawing.Point(240, 275);
			this.textBox_Option3Textbox1.MaxLength = 255;
			this.textBox_Option3Textbox1.Name = "textBox_Option3Textbox1";
			this.textBox_Option3Textbox1.Size = new System.Drawing.Size(300, 21);
			this.textBox_Option3Textbox1.TabIndex = 7;
			// 
			// label_Option3Textbox2
			// 
			this.label_Option3Textbox2.CSSClass = "font12 colormain";
			this.label_Option3Textbox2.Location = new System.Drawing.Point(240, 305);
			this.label_Option3Textbox2.Name = "label_Option3Textbox2";
			this.label_Option3Textbox2.Size = new System.Drawing.Size(300, 15);
			this.label_Option3Textbox2.TabIndex = 30;
			this.label_Option3Textbox2.Text = "Value 2:";
			this.label_Option3Textbox2.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Option3Textbox2
			// 
			this.textBox_Option3Textbox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Option3Textbox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Option3Textbox2.IPUseCustom = false;
			this.textBox_Option3Textbox2.Location = new System.Drawing.Point(240, 322);
			this.textBox_Option3Textbox2.MaxLength = 255;
			this.textBox_Option3Textbox2.Name = "textBox_Option3Textbox2";
			this.textBox_Option3Textbox2.Size = new System.Drawing.Size(300, 21);
			this.textBox_Option3Textbox2.TabIndex = 8;
			// 
			// Dlg3RadioButtons2Textboxes
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Option3Textbox2);
			this.Controls.Add(this.label_Option3Textbox2);
			this.Controls.Add(this.textBox_Option3Textbox1);
			this.Controls.Add(this.label_Option3Textbox1);
			this.Controls.Add(this.radioButton_Option3);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg3RadioButtons2Textboxes";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg3RadioButtons2Textboxes_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.radioButton_Option3, 0);
			this.Controls.SetChildIndex(this.label_Option3Textbox1, 0);
			this.Controls.SetChildIndex(this.textBox_Option3Textbox1, 0);
			this.Controls.SetChildIndex(this.label_Option3Textbox2, 0);
			this.Controls.SetChildIndex(this.textBox_Option3Textbox2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
