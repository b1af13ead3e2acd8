/*
 * Shows a wizard page on the shared Dlg_Template frame that collects three text entries, one check
 * box and one choice from a list. The caller fills the public m_ fields and calls
 * InitDialogInstance to copy them into the controls, then shows the page. When the form closes,
 * the handler copies the typed text, the check state and the selected index back into the same
 * fields, so those fields are both the input and the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The cloud-storage page: a static text, three captioned text boxes with max lengths, a check box,
	/// and a captioned list of m_listOptions whose selected index is m_Index.
	/// </summary>
	public class DlgMOVEitCloudStorage : Dlg_Template
	{
		/// <summary>
		/// The caption and explanation strings are read once, in InitDialogInstance, so changing
		/// them after that call does not change the page already shown.
		/// </summary>
		public string m_strExplanation;
		public string m_strOption0Text;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strTextbox3Caption;
		/// <summary>
		/// Each max length is kept as text and passed unchanged to Helper_SetMaxLength for its box.
		/// </summary>
		public string m_strTextbox1MaxLength;
		public string m_strTextbox2MaxLength;
		public string m_strTextbox3MaxLength;
		public string m_strCheckbox1Caption;
		public bool m_bCheckBox1;
		public string m_strListBox1Caption;
		public List<string> m_listOptions;
		public string m_strEdit1;
		public string m_strEdit2;
		public string m_strEdit3;
		/// <summary>
		/// This is a position in m_listOptions, and -1 means no selection, both going in and coming
		/// back.
		/// </summary>
		public int m_Index;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_StaticText1;
		private IPLabel label_Textbox1;
		private IPTextBox textBox_Edit1;
		private IPLabel label_Textbox2;
		private IPTextBox textBox_Edit2;
		private IPLabel label_Textbox3;
		private IPTextBox textBox_Edit3;
		private IPCheckBox checkBox_Option1;
		private IPLabel label_ListBox1;
		private System.Windows.Forms.ListBox listBox_Options;

		public DlgMOVEitCloudStorage()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strOption0Text = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox3Caption = "";
			this.m_strTextbox1MaxLength = "";
			this.m_strTextbox2MaxLength = "";
			this.m_strTextbox3MaxLength = "";
			this.m_strCheckbox1Caption = "";
			this.m_bCheckBox1 = false;
			this.m_strListBox1Caption = "";
			this.m_listOptions = new List<string>();
			this.m_strEdit1 = "";
			this.m_strEdit2 = "";
			this.m_strEdit3 = "";
			this.m_Index = -1;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_StaticText1.Text = m_strOption0Text;
			label_Textbox1.Text = m_strTextbox1Caption;
			label_Textbox2.Text = m_strTextbox2Caption;
			label_Textbox3.Text = m_strTextbox3Caption;
			Helper_SetMaxLength(textBox_Edit1, m_strTextbox1MaxLength);
			Helper_SetMaxLength(textBox_Edit2, m_strTextbox2MaxLength);
			Helper_SetMaxLength(textBox_Edit3, m_strTextbox3MaxLength);
			textBox_Edit1.Text = m_strEdit1;
			textBox_Edit2.Text = m_strEdit2;
			textBox_Edit3.Text = m_strEdit3;
			checkBox_Option1.Text = m_strCheckbox1Caption;
			checkBox_Option1.Checked = m_bCheckBox1;
			label_ListBox1.Text = m_strListBox1Caption;

			// Clearing the list first means a second call replaces the items instead of adding to
			// them.
			listBox_Options.Items.Clear();
			listBox_Options.Items.AddRange(m_listOptions.ToArray());
			// An index outside the list is ignored: with three options, m_Index 3 or -1 leaves the
			// list with nothing selected instead of throwing.
			if ((m_Index >= 0) && (m_Index < listBox_Options.Items.Count))
				listBox_Options.SelectedIndex = m_Index;

			return 0;
		}

		private void DlgMOVEitCloudStorage_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strEdit1 = textBox_Edit1.Text;
			m_strEdit2 = textBox_Edit2.Text;
			m_strEdit3 = textBox_Edit3.Text;
			m_bCheckBox1 = checkBox_Option1.Checked;
			// A ListBox reports -1 when nothing is selected, and the next InitDialogInstance call
			// again treats that value as no selection.
			m_Index = listBox_Options.SelectedIndex;
		}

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
			this.label_StaticText1 = new IPLabel();
			this.label_Textbox1 = new IPLabel();
			this.textBox_Edit1 = new IPTextBox();
			this.label_Textbox2 = new IPLabel();
			this.textBox_Edit2 = new IPTextBox();
			this.label_Textbox3 = new IPLabel();
			this.textBox_Edit3 = new IPTextBox();
			this.checkBox_Option1 = new IPCheckBox();
			this.label_ListBox1 = new IPLabel();
			this.listBox_Options = new System.Windows.Forms.ListBox();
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
			// label_StaticText1
			// 
			this.label_StaticText1.CSSClass = "font12 colormain";
			this.label_StaticText1.Location = new System.Drawing.Point(225, 155);
			this.label_StaticText1.Name = "label_StaticText1";
			this.label_StaticText1.Size = new System.Drawing.Size(513, 20);
			this.label_StaticText1.TabIndex = 2;
			// 
			// label_Textbox1
			// 
			this.label_Textbox1.CSSClass = "font12 colormain";
			this.label_Textbox1.Location = new System.Drawing.Point(225, 180);
			this.label_Textbox1.Name = "label_Textbox1";
			this.label_Textbox1.Size = new System.Drawing.Size(513, 18);
			this.label_Textbox1.TabIndex = 3;
			// 
			// textBox_Edit1
			// 
			this.textBox_Edit1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit1.IPUseCustom = false;
			this.textBox_Edit1.Location = new System.Drawing.Point(225, 199);
			this.textBox_Edit1.Name = "textBox_Edit1";
			this.textBox_Edit1.Size = new System.Drawing.Size(400, 22);
			this.textBox_Edit1.TabIndex = 4;
			// 
			// label_Textbox2
			// 
			this.label_Textbox2.CSSClass = "font12 colormain";
			this.label_Textbox2.Location = new System.Drawing.Point(225, 226);
			this.label_Textbox2.Name = "label_Textbox2";
			this.label_Textbox2.Size = new System.Drawing.Size(513, 18);
			this.label_Textbox2.TabIndex = 5;
			// 
			// textBox_Edit2
			// 
			this.textBox_Edit2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit2.IPUseCustom = false;
			this.textBox_Edit2.Location = new System.Drawing.Point(225, 245);
			this.textBox_Edit2.Name = "textBox_Edit2";
			this.textBox_Edit2.Size = new System.Drawing.Size(400, 22);
			this.textBox_Edit2.TabIndex = 6;
			// 
			// label_Textbox3
			// 
			this.label_Textbox3.CSSClass = "font12 colormain";
			this.label_Textbox3.Location = new System.Drawing.Point(225, 272);
			this.label_Textbox3.Name = "label_Textbox3";
			this.label_Textbox3.Size = new System.Drawing.Size(513, 18);
			this.label_Textbox3.TabIndex = 7;
			// 
			// textBox_Edit3
			// 
			this.textBox_Edit3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit3.IPUseCustom = false;
			this.textBox_Edit3.Location = new System.Drawing.Point(225, 291);
			this.textBox_Edit3.Name = "textBox_Edit3";
			this.textBox_Edit3.Size = new System.Drawing.Size(400, 22);
			this.textBox_Edit3.TabIndex = 8;
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 320);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option1.TabIndex = 9;
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			// 
			// label_ListBox1
			// 
			this.label_ListBox1.CSSClass = "font12 colormain";
			this.label_ListBox1.Location = new System.Drawing.Point(225, 348);
			this.label_ListBox1.Name = "label_ListBox1";
			this.label_ListBox1.Size = new System.Drawing.Size(513, 18);
			this.label_ListBox1.TabIndex = 10;
			// 
			// listBox_Options
			// 
			this.listBox_Options.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.listBox_Options.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.listBox_Options.Location = new System.Drawing.Point(225, 368);
			this.listBox_Options.Name = "listBox_Options";
			this.listBox_Options.Size = new System.Drawing.Size(513, 120);
			this.listBox_Options.TabIndex = 11;
			// 
			// DlgMOVEitCloudStorage
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.listBox_Options);
			this.Controls.Add(this.label_ListBox1);
			this.Controls.Add(this.checkBox_Option1);
			this.Controls.Add(this.textBox_Edit3);
			this.Controls.Add(this.label_Textbox3);
			this.Controls.Add(this.textBox_Edit2);
			this.Controls.Add(this.label_Textbox2);
			this.Controls.Add(this.textBox_Edit1);
			this.Controls.Add(this.label_Textbox1);
			this.Controls.Add(this.label_StaticText1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgMOVEitCloudStorage";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMOVEitCloudStorage_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_StaticText1, 0);
			this.Controls.SetChildIndex(this.label_Textbox1, 0);
			this.Controls.SetChildIndex(this.textBox_Edit1, 0);
			this.Controls.SetChildIndex(this.label_Textbox2, 0);
			this.Controls.SetChildIndex(this.textBox_Edit2, 0);
			this.Controls.SetChildIndex(this.label_Textbox3, 0);
			this.Controls.SetChildIndex(this.textBox_Edit3, 0);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.label_ListBox1, 0);
			this.Controls.SetChildIndex(this.listBox_Options, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
