/*
 * Fills a serial number page from public fields and hands the user's entries back through fields
 * when it closes. The caller sets the configuration fields, calls InitDialogInstance to push them
 * into the controls, then shows the form. When the form closes, DlgSerialNumber_FormClosing writes
 * the text box and check boxes back. Both hyperlinks, like the button, appear only when their
 * caption is non-empty. While the page is open, the option click handlers keep option 1 apart from
 * options 2 and 3.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page for the serial number: a captioned box that can be disabled, a button shown
	/// when it has a caption, an options header with three check boxes (each shown when it has a
	/// caption), two hyperlinks and a footer. Clicking hyperlink 2 sets m_Hyperlink2Clicked and,
	/// while m_Hyperlink2ClicksNext holds, closes the page as Next.
	/// </summary>
	public class DlgSerialNumber : Dlg_Template
	{
		/// <summary>
		/// InitDialogInstance reads this configuration once. m_bOption1IsExclusive and
		/// m_Hyperlink2ClicksNext are instead read at click time, so changing those two after that
		/// call still takes effect.
		/// </summary>
		public string m_strExplanation;
		public string m_strTextbox1Caption;
		public bool m_bDisableTextbox1;
		public string m_strButton1Caption;
		public string m_strOptionsHeader;
		public string m_strOption1Caption;
		public string m_strOption2Caption;
		public string m_strOption3Caption;
		public bool m_bOption1IsExclusive;
		public string m_strHyperlink1Caption;
		public string m_strHyperlink2Caption;
		public bool m_Hyperlink2ClicksNext;
		public string m_strFooter;

		// User input data
		public string m_strSerialNumber;
		/// <summary>
		/// m_strSerialNumber and these options work both ways: InitDialogInstance loads them into
		/// the controls as starting values, and FormClosing overwrites them with what the controls
		/// hold.
		/// </summary>
		public bool m_bOption1;
		public bool m_bOption2;
		public bool m_bOption3;
		/// <summary>
		/// Only the hyperlink 2 handler sets this, and only to true; after the constructor nothing
		/// on this page resets it.
		/// </summary>
		public bool m_Hyperlink2Clicked;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Textbox1;
		private IPTextBox textBox_SerialNumber;
		private System.Windows.Forms.Button button_Button1;
		private IPLabel label_OptionsHeader;
		private IPCheckBox checkBox_Option1;
		private IPCheckBox checkBox_Option2;
		private IPCheckBox checkBox_Option3;
		private System.Windows.Forms.LinkLabel linkLabel_Hyperlink1;
		private System.Windows.Forms.LinkLabel linkLabel_Hyperlink2;
		private IPLabel label_Footer;

		public DlgSerialNumber()
		{
			// Creates the controls with designer defaults; they show no field values until
			// InitDialogInstance runs.
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strTextbox1Caption = "";
			this.m_bDisableTextbox1 = false;
			this.m_strButton1Caption = "";
			this.m_strOptionsHeader = "";
			this.m_strOption1Caption = "";
			this.m_strOption2Caption = "";
			this.m_strOption3Caption = "";
			this.m_bOption1IsExclusive = false;
			this.m_strHyperlink1Caption = "";
			this.m_strHyperlink2Caption = "";
			this.m_Hyperlink2ClicksNext = false;
			this.m_strFooter = "";
			this.m_strSerialNumber = "";
			this.m_bOption1 = false;
			this.m_bOption2 = false;
			this.m_bOption3 = false;
			this.m_Hyperlink2Clicked = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// An empty caption keeps the designer text "Serial number:" instead of blanking the
			// label; a caption such as "Licence key:" replaces it.
			if (m_strTextbox1Caption.Length > 0)
				label_Textbox1.Text = m_strTextbox1Caption;
			textBox_SerialNumber.Text = m_strSerialNumber;
			// A disabled box still shows the preset m_strSerialNumber and hands that same text
			// back on close.
			textBox_SerialNumber.Enabled = !m_bDisableTextbox1;

			button_Button1.Text = m_strButton1Caption;
			button_Button1.Visible = (m_strButton1Caption.Length > 0);

			label_OptionsHeader.Text = m_strOptionsHeader;

			// A check box without a caption is hidden but keeps its value.
			checkBox_Option1.Text = m_strOption1Caption;
			checkBox_Option1.Visible = (m_strOption1Caption.Length > 0);
			// Checked is loaded without the exclusive rule: with m_bOption1 and m_bOption2 both
			// true, both boxes show checked until the user clicks one.
			checkBox_Option1.Checked = m_bOption1;
			checkBox_Option2.Text = m_strOption2Caption;
			checkBox_Option2.Visible = (m_strOption2Caption.Length > 0);
			checkBox_Option2.Checked = m_bOption2;
			checkBox_Option3.Text = m_strOption3Caption;
			checkBox_Option3.Visible = (m_strOption3Caption.Length > 0);
			checkBox_Option3.Checked = m_bOption3;

			linkLabel_Hyperlink1.Text = m_strHyperlink1Caption;
			linkLabel_Hyperlink1.Visible = (m_strHyperlink1Caption.Length > 0);
			linkLabel_Hyperlink2.Text = m_strHyperlink2Caption;
			linkLabel_Hyperlink2.Visible = (m_strHyperlink2Caption.Length > 0);

			label_Footer.Text = m_strFooter;

			return iRet;
		}

		/// <summary>
		/// While option 1 is exclusive, checking it clears the other two.
		/// </summary>
		private void checkBox_Option1_Click(object sender, EventArgs e)
		{
			// Checked is read as the state after the click, so unchecking option 1 leaves options
			// 2 and 3 as they are.
			if (m_bOption1IsExclusive && checkBox_Option1.Checked)
			{
				checkBox_Option2.Checked = false;
				checkBox_Option3.Checked = false;
			}
		}

		/// <summary>
		/// While option 1 is exclusive, checking option 2 or 3 clears it.
		/// </summary>
		private void checkBox_Option2or3_Click(object sender, EventArgs e)
		{
			// Options 2 and 3 share this handler, so sender tells which one was clicked;
			// unchecking either leaves option 1 unchanged.
			if (m_bOption1IsExclusive && ((CheckBox)sender).Checked)
				checkBox_Option1.Checked = false;
		}

		private void linkLabel_Hyperlink2_Click(object sender, EventArgs e)
		{
			m_Hyperlink2Clicked = true;
			// Without m_Hyperlink2ClicksNext the click is only recorded and the page stays open.
			// Setting DialogResult on a form shown with ShowDialog closes it, which runs
			// FormClosing.
			if (m_Hyperlink2ClicksNext)
				this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back hand back the entries too.
		/// </summary>
		private void DlgSerialNumber_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Hidden check boxes are read too, so an option with no caption returns the value it
			// was given.
			m_strSerialNumber = textBox_SerialNumber.Text;
			m_bOption1 = checkBox_Option1.Checked;
			m_bOption2 = checkBox_Option2.Checked;
			m_bOption3 = checkBox_Option3.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Frees the component container only on an explicit dispose, then lets the base class
			// release the rest.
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
			this.label_Textbox1 = new IPLabel();
			this.textBox_SerialNumber = new IPTextBox();
			this.button_Button1 = new System.Windows.Forms.Button();
			this.label_OptionsHeader = new IPLabel();
			this.checkBox_Option1 = new IPCheckBox();
			this.checkBox_Option2 = new IPCheckBox();
			this.checkBox_Option3 = new IPCheckBox();
			this.linkLabel_Hyperlink1 = new System.Windows.Forms.LinkLabel();
			this.linkLabel_Hyperlink2 = new System.Windows.Forms.LinkLabel();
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
			this.label_Explanation.TabIndex = 28;
			// 
			// label_Textbox1
			// 
			this.label_Textbox1.CSSClass = "font12 colormain";
			this.label_Textbox1.Location = new System.Drawing.Point(225, 160);
			this.label_Textbox1.Name = "label_Textbox1";
			this.label_Textbox1.Size = new System.Drawing.Size(300, 15);
			this.label_Textbox1.TabIndex = 29;
			this.label_Textbox1.Text = "Serial number:";
			this.label_Textbox1.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_SerialNumber
			// 
			this.textBox_SerialNumber.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_SerialNumber.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_SerialNumber.IPUseCustom = false;
			this.textBox_SerialNumber.Location = new System.Drawing.Point(225, 177);
			this.textBox_SerialNumber.MaxLength = 255;
			this.textBox_SerialNumber.Name = "textBox_SerialNumber";
			this.textBox_SerialNumber.Size = new System.Drawing.Size(300, 21);
			this.textBox_SerialNumber.TabIndex = 4;
			// 
			// button_Button1
			// 
			this.button_Button1.BackColor = System.Drawing.Color.White;
			this.button_Button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Button1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Button1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Button1.Location = new System.Drawing.Point(535, 174);
			this.button_Button1.Name = "button_Button1";
			this.button_Button1.Size = new System.Drawing.Size(150, 27);
			this.button_Button1.TabIndex = 5;
			this.button_Button1.Text = "";
			this.button_Button1.UseVisualStyleBackColor = false;
			// 
			// label_OptionsHeader
			// 
			this.label_OptionsHeader.CSSClass = "font14 colormain";
			this.label_OptionsHeader.Location = new System.Drawing.Point(225, 262);
			this.label_OptionsHeader.Name = "label_OptionsHeader";
			this.label_OptionsHeader.Size = new System.Drawing.Size(513, 20);
			this.label_OptionsHeader.TabIndex = 30;
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 287);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option1.TabIndex = 7;
			this.checkBox_Option1.Text = "";
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			this.checkBox_Option1.Click += new System.EventHandler(this.checkBox_Option1_Click);
			// 
			// checkBox_Option2
			// 
			this.checkBox_Option2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option2.IPUseCustom = false;
			this.checkBox_Option2.Location = new System.Drawing.Point(225, 312);
			this.checkBox_Option2.Name = "checkBox_Option2";
			this.checkBox_Option2.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option2.TabIndex = 8;
			this.checkBox_Option2.Text = "";
			this.checkBox_Option2.UseVisualStyleBackColor = true;
			this.checkBox_Option2.Click += new System.EventHandler(this.checkBox_Option2or3_Click);
			// 
			// checkBox_Option3
			// 
			this.checkBox_Option3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option3.IPUseCustom = false;
			this.checkBox_Option3.Location = new System.Drawing.Point(225, 337);
			this.checkBox_Option3.Name = "checkBox_Option3";
			this.checkBox_Option3.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option3.TabIndex = 9;
			this.checkBox_Option3.Text = "";
			this.checkBox_Option3.UseVisualStyleBackColor = true;
			this.checkBox_Option3.Click += new System.EventHandler(this.checkBox_Option2or3_Click);
			// 
			// linkLabel_Hyperlink1
			// 
			this.linkLabel_Hyperlink1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.linkLabel_Hyperlink1.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.linkLabel_Hyperlink1.Location = new System.Drawing.Point(225, 372);
			this.linkLabel_Hyperlink1.Name = "linkLabel_Hyperlink1";
			this.linkLabel_Hyperlink1.Size = new System.Drawing.Size(513, 20);
			this.linkLabel_Hyperlink1.TabIndex = 10;
			this.linkLabel_Hyperlink1.TabStop = true;
			this.linkLabel_Hyperlink1.Text = "";
			// 
			// linkLabel_Hyperlink2
			// 
			this.linkLabel_Hyperlink2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.linkLabel_Hyperlink2.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.linkLabel_Hyperlink2.Location = new System.Drawing.Point(225, 397);
			this.linkLabel_Hyperlink2.Name = "linkLabel_Hyperlink2";
			this.linkLabel_Hyperlink2.Size = new System.Drawing.Size(513, 20);
			this.linkLabel_Hyperlink2.TabIndex = 11;
			this.linkLabel_Hyperlink2.TabStop = true;
			this.linkLabel_Hyperlink2.Text = "";
			this.linkLabel_Hyperlink2.Click += new System.EventHandler(this.linkLabel_Hyperlink2_Click);
			// 
			// label_Footer
			// 
			this.label_Footer.CSSClass = "font12 colormain";
			this.label_Footer.Location = new System.Drawing.Point(225, 430);
			this.label_Footer.Name = "label_Footer";
			this.label_Footer.Size = new System.Drawing.Size(513, 60);
			this.label_Footer.TabIndex = 31;
			// 
			// DlgSerialNumber
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Footer);
			this.Controls.Add(this.linkLabel_Hyperlink2);
			this.Controls.Add(this.linkLabel_Hyperlink1);
			this.Controls.Add(this.checkBox_Option3);
			this.Controls.Add(this.checkBox_Option2);
			this.Controls.Add(this.checkBox_Option1);
			this.Controls.Add(this.label_OptionsHeader);
			this.Controls.Add(this.button_Button1);
			this.Controls.Add(this.textBox_SerialNumber);
			this.Controls.Add(this.label_Textbox1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgSerialNumber";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSerialNumber_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Textbox1, 0);
			this.Controls.SetChildIndex(this.textBox_SerialNumber, 0);
			this.Controls.SetChildIndex(this.button_Button1, 0);
			this.Controls.SetChildIndex(this.label_OptionsHeader, 0);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.checkBox_Option2, 0);
			this.Controls.SetChildIndex(this.checkBox_Option3, 0);
			this.Controls.SetChildIndex(this.linkLabel_Hyperlink1, 0);
			this.Controls.SetChildIndex(this.linkLabel_Hyperlink2, 0);
			this.Controls.SetChildIndex(this.label_Footer, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
