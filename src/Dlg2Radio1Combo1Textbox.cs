/*
 * Offers a choice between two options, where the second comes with a drop-down list of items, plus
 * a free text box. The caller fills public fields, and InitDialogInstance splits the item string
 * into the list and picks the starting option and item. It also ties the list's enabled state to
 * the second option, and the CheckedChanged handler keeps that in step afterwards. On closing, the
 * chosen option, the list text and the box text are written back into the same fields.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with two options, a combo box of items for the second, and a text box.
	/// </summary>
	public class Dlg2Radio1Combo1Textbox : Dlg_Template
	{
		public enum SelectedOption
		{
			Option1,
			Option2,
		}

		public string m_strExplanation;
		public string m_strOptionsHeading;
		public string m_strOption1Caption;
		public string m_strOption2Caption;
		/// <summary>
		/// The combo box's items, split at cComboBoxItemsSeparator; each item is its own ID.
		/// </summary>
		public string m_strOption2Items;
		/// <summary>
		/// The chosen item's ID, in and out; "" when none is chosen.
		/// </summary>
		public string m_strOption2SelectedItem;
		/// <summary>
		/// Defaults to '|'. For example, "A|B||C" yields the items A, B and C, because empty
		/// entries are dropped.
		/// </summary>
		public char cComboBoxItemsSeparator;
		public SelectedOption m_eSelectedOption;
		public string m_strEdit1Caption;
		public string m_strEdit1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_OptionsHeading;
		private IPRadioButton radioButton_Option1;
		private IPRadioButton radioButton_Option2;
		private System.Windows.Forms.ComboBox comboBox_Option2Items;
		private IPLabel label_Edit1Caption;
		private IPTextBox textBox_Edit1;

		public Dlg2Radio1Combo1Textbox()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strOptionsHeading = "";
			this.m_strOption1Caption = "";
			this.m_strOption2Caption = "";
			this.m_strOption2Items = "";
			this.m_strOption2SelectedItem = "";
			this.cComboBoxItemsSeparator = '|';
			this.m_eSelectedOption = SelectedOption.Option1;
			this.m_strEdit1Caption = "";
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
			label_OptionsHeading.Text = m_strOptionsHeading;

			// An empty caption keeps the designer text.
			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;

			// An ID not among the items leaves the combo box without a choice.
			comboBox_Option2Items.Items.AddRange(m_strOption2Items.Split(new char[] { cComboBoxItemsSeparator }, StringSplitOptions.RemoveEmptyEntries));
			// Selection is by value: with items "A|B|C" and an ID of "B", the second entry is
			// chosen.
			comboBox_Option2Items.SelectedItem = m_strOption2SelectedItem;

			// Both buttons are set from the enum so the pair always matches it; a value outside
			// the enum leaves both unchecked.
			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);
			// Needed because CheckedChanged fires only on a change. With Option1 chosen,
			// radioButton_Option2 stays unchecked, the handler never runs, and without this line
			// the list would stay enabled.
			comboBox_Option2Items.Enabled = radioButton_Option2.Checked;

			label_Edit1Caption.Text = m_strEdit1Caption;
			textBox_Edit1.Text = m_strEdit1;

			return iRet;
		}

		/// <summary>
		/// The combo box is only usable while the second option is chosen.
		/// </summary>
		private void radioButton_Option2_CheckedChanged(object sender, EventArgs e)
		{
			comboBox_Option2Items.Enabled = radioButton_Option2.Checked;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also hand back the controls' state.
		/// </summary>
		private void Dlg2Radio1Combo1Textbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Anything other than the first button being checked, including neither button, reads
			// as Option2.
			m_eSelectedOption = radioButton_Option1.Checked ? SelectedOption.Option1 : SelectedOption.Option2;
			// With the DropDownList style, Text is either a list item or "" when nothing is
			// chosen. It is kept even when Option1 is chosen and the list is disabled.
			m_strOption2SelectedItem = comboBox_Option2Items.Text;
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
			this.label_OptionsHeading = new IPLabel();
			this.radioButton_Option1 = new IPRadioButton();
			this.radioButton_Option2 = new IPRadioButton();
			this.comboBox_Option2Items = new System.Windows.Forms.ComboBox();
			this.label_Edit1Caption = new IPLabel();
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
			// label_OptionsHeading
			// 
			this.label_OptionsHeading.CSSClass = "font14 colormain";
			this.label_OptionsHeading.Location = new System.Drawing.Point(225, 160);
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 188);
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 218);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Option 2";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			this.radioButton_Option2.CheckedChanged += new System.EventHandler(this.radioButton_Option2_CheckedChanged);
			// 
			// comboBox_Option2Items
			// 
			this.comboBox_Option2Items.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Option2Items.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_Option2Items.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_Option2Items.Location = new System.Drawing.Point(243, 244);
			this.comboBox_Option2Items.Name = "comboBox_Option2Items";
			this.comboBox_Option2Items.Size = new System.Drawing.Size(300, 21);
			this.comboBox_Option2Items.TabIndex = 6;
			// 
			// label_Edit1Caption
			// 
			this.label_Edit1Caption.CSSClass = "font12 colormain";
			this.label_Edit1Caption.Location = new System.Drawing.Point(225, 290);
			this.label_Edit1Caption.Name = "label_Edit1Caption";
			this.label_Edit1Caption.Size = new System.Drawing.Size(513, 15);
			this.label_Edit1Caption.TabIndex = 30;
			this.label_Edit1Caption.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Edit1
			// 
			this.textBox_Edit1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Edit1.IPUseCustom = false;
			this.textBox_Edit1.Location = new System.Drawing.Point(225, 307);
			this.textBox_Edit1.Name = "textBox_Edit1";
			this.textBox_Edit1.Size = new System.Drawing.Size(318, 21);
			this.textBox_Edit1.TabIndex = 7;
			// 
			// Dlg2Radio1Combo1Textbox
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Edit1);
			this.Controls.Add(this.label_Edit1Caption);
			this.Controls.Add(this.comboBox_Option2Items);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_OptionsHeading);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg2Radio1Combo1Textbox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg2Radio1Combo1Textbox_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_OptionsHeading, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.comboBox_Option2Items, 0);
			this.Controls.SetChildIndex(this.label_Edit1Caption, 0);
			this.Controls.SetChildIndex(this.textBox_Edit1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
