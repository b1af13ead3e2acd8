/*
 * Carries the caller's settings into a three-way certificate choice and the user's answers back
 * out, using public fields in both directions. The constructor gives every field a default. The
 * caller then overwrites the fields it needs, and InitDialogInstance pushes them onto the controls
 * and checks the radio button named by m_eSelectedOption. While the page is open, the user's input
 * lives only in the controls. DlgCertificate_FormClosing copies the checked option, both text
 * boxes and the combo box's selected ID back into the fields, so the caller should read them after
 * the page has closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page for the certificate: an options heading and three options, a new
	/// certificate's name (a box that can be hidden), an existing certificate from a drop-down,
	/// or a certificate file with Browse (a box that can be hidden). The drop-down lists the
	/// '|'-separated items of m_strOption2Items; each item's details are split by
	/// cComboBoxItemDetailsSeparator, the first detail is its ID and the others, joined by " - ",
	/// its caption (the ID when there are none). m_strOption2SelectedItem picks an item by ID and
	/// receives the chosen ID ("" for none). The button of option 2 is shown when it has a caption.
	/// </summary>
	public class DlgCertificate : Dlg_Template
	{
		public enum SelectedOption
		{
			Option1,
			Option2,
			Option3,
		}

		/// <summary>
		/// Read only by InitDialogInstance when it splits the drop-down items, so changing it after
		/// that call does not change the listed items.
		/// </summary>
		public char cComboBoxItemDetailsSeparator;

		public string m_strExplanation;
		public string m_strOptionsHeading;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		public bool m_bHideOption1Textbox;
		public string m_strOption1TextboxCaption;
		public string m_strOption2Caption;
		public string m_strOption2ButtonCaption;
		public string m_strOption2Items;
		public string m_strOption3Caption;
		public string m_strOption3Description;
		public bool m_bHideOption3Textbox;
		/// <summary>
		/// Kept as text and handed to Helper_SetMaxLength for the file box, whose designer limit is
		/// 255.
		/// </summary>
		public string m_strOption3MaxLength;
		public string m_strOption3ButtonCaption;
		public string m_strOption3FileFilter;

		// User input data
		public SelectedOption m_eSelectedOption;
		public string m_strOption1Selection;
		public string m_strOption2SelectedItem;
		public string m_strOption3Selection;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_OptionsHeading;
		private IPRadioButton radioButton_Option1;
		private IPLabel label_Option1Description;
		private IPLabel label_Option1Textbox;
		private IPTextBox textBox_Option1;
		private IPRadioButton radioButton_Option2;
		private System.Windows.Forms.ComboBox comboBox_Option2;
		private System.Windows.Forms.Button button_Option2;
		/// <summary>
		/// Protected so that derived pages such as DlgCertificate2 can reach the third option's
		/// controls and hide them after the base set-up.
		/// </summary>
		protected IPRadioButton radioButton_Option3;
		protected IPLabel label_Option3Description;
		protected IPTextBox textBox_Option3;
		protected System.Windows.Forms.Button button_Option3;

		public DlgCertificate()
		{
			// Controls are built first; the field defaults below don't touch them, so the designer
			// text stays until InitDialogInstance runs.
			InitializeComponent();

			// Init all the instance data.
			this.cComboBoxItemDetailsSeparator = ';';
			this.m_strExplanation = "";
			this.m_strOptionsHeading = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_bHideOption1Textbox = false;
			this.m_strOption1TextboxCaption = "";
			this.m_strOption2Caption = "";
			this.m_strOption2ButtonCaption = "";
			this.m_strOption2Items = "";
			this.m_strOption3Caption = "";
			this.m_strOption3Description = "";
			this.m_bHideOption3Textbox = false;
			this.m_strOption3MaxLength = "";
			this.m_strOption3ButtonCaption = "";
			this.m_strOption3FileFilter = "";
			this.m_eSelectedOption = SelectedOption.Option1;
			this.m_strOption1Selection = "";
			this.m_strOption2SelectedItem = "";
			this.m_strOption3Selection = "";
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
			label_OptionsHeading.Text = m_strOptionsHeading;

			// A caption replaces the designer text only when it is non-empty, but the description
			// label takes its field as is, so an empty description leaves that label blank.
			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			label_Option1Description.Text = m_strOption1Description;
			if (m_strOption1TextboxCaption.Length > 0)
				label_Option1Textbox.Text = m_strOption1TextboxCaption;
			// Preloaded from m_strOption1Selection, which FormClosing fills, so calling this again
			// after a close restores the earlier entry.
			textBox_Option1.Text = m_strOption1Selection;
			label_Option1Textbox.Visible = !m_bHideOption1Textbox;
			textBox_Option1.Visible = !m_bHideOption1Textbox;

			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;
			button_Option2.Text = m_strOption2ButtonCaption;
			// With an empty caption the button is both blank and hidden.
			button_Option2.Visible = (m_strOption2ButtonCaption.Length > 0);
			List<KeyValuePair<string, string>> listItems = new List<KeyValuePair<string, string>>();
			// RemoveEmptyEntries drops empty items from "||" or a trailing '|'. For example,
			// "A;First;X|B" with ';' yields ID "A" shown as "First - X" and ID "B" shown as "B".
			foreach (string strItem in m_strOption2Items.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] arrDetails = strItem.Split(cComboBoxItemDetailsSeparator);
				// Join starts at the second detail; for a lone ID the count is 0 and the caption
				// is "". Empty details are kept, so "A;;X" gives " - X".
				string strCaption = String.Join(" - ", arrDetails, 1, arrDetails.Length - 1);
				listItems.Add(new KeyValuePair<string, string>(arrDetails[0], (strCaption.Length > 0) ? strCaption : arrDetails[0]));
			}
			// Each pair is ID then caption, and the stored ID is passed along to choose the
			// initial selection.
			Helper_FillComboBox(comboBox_Option2, listItems, m_strOption2SelectedItem);

			if (m_strOption3Caption.Length > 0)
				radioButton_Option3.Text = m_strOption3Caption;
			label_Option3Description.Text = m_strOption3Description;
			Helper_SetMaxLength(textBox_Option3, m_strOption3MaxLength);
			textBox_Option3.Text = m_strOption3Selection;
			textBox_Option3.Visible = !m_bHideOption3Textbox;
			if (m_strOption3ButtonCaption.Length > 0)
				button_Option3.Text = m_strOption3ButtonCaption;

			// All three are assigned so that only the radio button matching m_eSelectedOption ends
			// up checked.
			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);
			radioButton_Option3.Checked = (m_eSelectedOption == SelectedOption.Option3);

			return iRet;
		}

		private void button_Option3_Click(object sender, EventArgs e)
		{
			// The file box and filter go to the helper; m_strOption3Selection itself changes only
			// when the page closes.
			Helper_BrowseFile(this, textBox_Option3, m_strOption3FileFilter);
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back hand back the entries too.
		/// </summary>
		private void DlgCertificate_FormClosing(object sender, FormClosingEventArgs e)
		{
			// If no radio button is checked, the chain falls through to Option3.
			if (radioButton_Option1.Checked)
				m_eSelectedOption = SelectedOption.Option1;
			else if (radioButton_Option2.Checked)
				m_eSelectedOption = SelectedOption.Option2;
			else
				m_eSelectedOption = SelectedOption.Option3;
			m_strOption1Selection = textBox_Option1.Text;
			m_strOption2SelectedItem = Helper_GetSelectedID(comboBox_Option2);
			m_strOption3Selection = textBox_Option3.Text;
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
			this.label_OptionsHeading = new IPLabel();
			this.radioButton_Option1 = new IPRadioButton();
			this.label_Option1Description = new IPLabel();
			this.label_Option1Textbox = new IPLabel();
			this.textBox_Option1 = new IPTextBox();
			this.radioButton_Option2 = new IPRadioButton();
			this.comboBox_Option2 = new System.Windows.Forms.ComboBox();
			this.button_Option2 = new System.Windows.Forms.Button();
			this.radioButton_Option3 = new IPRadioButton();
			this.label_Option3Description = new IPLabel();
			this.textBox_Option3 = new IPTextBox();
			this.button_Option3 = new System.Windows.Forms.Button();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 35);
			this.label_Explanation.TabIndex = 28;
			// 
			// label_OptionsHeading
			// 
			this.label_OptionsHeading.CSSClass = "font14 colormain";
			this.label_OptionsHeading.Location = new System.Drawing.Point(225, 150);
			this.label_OptionsHeading.Name = "label_OptionsHeading";
			this.label_OptionsHeading.Size = new System.Drawing.Size(513, 20);
			this.label_OptionsHeading.TabIndex = 29;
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 175);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option1.TabIndex = 4;
			this.radioButton_Option1.TabStop = true;
			this.radioButton_Option1.Text = "Create a new certificate";
			this.radioButton_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 197);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 30);
			this.label_Option1Description.TabIndex = 30;
			// 
			// label_Option1Textbox
			// 
			this.label_Option1Textbox.CSSClass = "font12 colormain";
			this.label_Option1Textbox.Location = new System.Drawing.Point(240, 228);
			this.label_Option1Textbox.Name = "label_Option1Textbox";
			this.label_Option1Textbox.Size = new System.Drawing.Size(300, 15);
			this.label_Option1Textbox.TabIndex = 31;
			this.label_Option1Textbox.Text = "Certificate name:";
			this.label_Option1Textbox.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Option1
			// 
			this.textBox_Option1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Option1.IPUseCustom = false;
			this.textBox_Option1.Location = new System.Drawing.Point(240, 245);
			this.textBox_Option1.MaxLength = 255;
			this.textBox_Option1.Name = "textBox_Option1";
			this.textBox_Option1.Size = new System.Drawing.Size(300, 21);
			this.textBox_Option1.TabIndex = 5;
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 280);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 6;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Use an existing certificate";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// comboBox_Option2
			// 
			this.comboBox_Option2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Option2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_Option2.FormattingEnabled = true;
			this.comboBox_Option2.Location = new System.Drawing.Point(240, 304);
			this.comboBox_Option2.Name = "comboBox_Option2";
			this.comboBox_Option2.Size = new System.Drawing.Size(380, 21);
			this.comboBox_Option2.TabIndex = 7;
			// 
			// button_Option2
			// 
			this.button_Option2.BackColor = System.Drawing.Color.White;
			this.button_Option2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Option2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Option2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Option2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Option2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Option2.Location = new System.Drawing.Point(630, 302);
			this.button_Option2.Name = "button_Option2";
			this.button_Option2.Size = new System.Drawing.Size(108, 25);
			this.button_Option2.TabIndex = 8;
			this.button_Option2.Text = "";
			this.button_Option2.UseVisualStyleBackColor = false;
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
			this.radioButton_Option3.Location = new System.Drawing.Point(225, 340);
			this.radioButton_Option3.Name = "radioButton_Option3";
			this.radioButton_Option3.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option3.TabIndex = 9;
			this.radioButton_Option3.TabStop = true;
			this.radioButton_Option3.Text = "Use a certificate file";
			this.radioButton_Option3.UseVisualStyleBackColor = true;
			// 
			// label_Option3Description
			// 
			this.label_Option3Description.CSSClass = "font12 colormain";
			this.label_Option3Description.Location = new System.Drawing.Point(240, 362);
			this.label_Option3Description.Name = "label_Option3Description";
			this.label_Option3Description.Size = new System.Drawing.Size(498, 30);
			this.label_Option3Description.TabIndex = 32;
			// 
			// textBox_Option3
			// 
			this.textBox_Option3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Option3.IPUseCustom = false;
			this.textBox_Option3.Location = new System.Drawing.Point(240, 395);
			this.textBox_Option3.MaxLength = 255;
			this.textBox_Option3.Name = "textBox_Option3";
			this.textBox_Option3.Size = new System.Drawing.Size(380, 21);
			this.textBox_Option3.TabIndex = 10;
			// 
			// button_Option3
			// 
			this.button_Option3.BackColor = System.Drawing.Color.White;
			this.button_Option3.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Option3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Option3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Option3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Option3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Option3.Location = new System.Drawing.Point(630, 393);
			this.button_Option3.Name = "button_Option3";
			this.button_Option3.Size = new System.Drawing.Size(108, 25);
			this.button_Option3.TabIndex = 11;
			this.button_Option3.Text = "Browse...";
			this.button_Option3.UseVisualStyleBackColor = false;
			this.button_Option3.Click += new System.EventHandler(this.button_Option3_Click);
			// 
			// DlgCertificate
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Option3);
			this.Controls.Add(this.textBox_Option3);
			this.Controls.Add(this.label_Option3Description);
			this.Controls.Add(this.radioButton_Option3);
			this.Controls.Add(this.button_Option2);
			this.Controls.Add(this.comboBox_Option2);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.textBox_Option1);
			this.Controls.Add(this.label_Option1Textbox);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_OptionsHeading);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgCertificate";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCertificate_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_OptionsHeading, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.label_Option1Textbox, 0);
			this.Controls.SetChildIndex(this.textBox_Option1, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.comboBox_Option2, 0);
			this.Controls.SetChildIndex(this.button_Option2, 0);
			this.Controls.SetChildIndex(this.radioButton_Option3, 0);
			this.Controls.SetChildIndex(this.label_Option3Description, 0);
			this.Controls.SetChildIndex(this.textBox_Option3, 0);
			this.Controls.SetChildIndex(this.button_Option3, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
