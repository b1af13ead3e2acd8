/*
 * Offers a two-way certificate choice: a described first option, or a certificate file with Browse
 * plus a second box masked with '*'. Settings pass in through public fields, which the caller sets
 * before InitDialogInstance copies them onto the controls. DlgCertificate3_FormClosing copies the
 * chosen option and both boxes' text back into the fields on every close.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page for the certificate with two options: the first with a description, the
	/// second a certificate file with Browse and a password box, each box of which can be hidden.
	/// </summary>
	public class DlgCertificate3 : Dlg_Template
	{
		public enum SelectedOption
		{
			Option1,
			Option2,
		}

		public string m_strExplanation;
		public string m_strOptionsHeading;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		public string m_strOption2Caption;
		public string m_strOption2ButtonCaption;
		/// <summary>
		/// Hides only the file box; the Browse button stays visible.
		/// </summary>
		public bool m_bHideOption2Textbox;
		public string m_strOption2MaxLength;
		public string m_strOption2FileFilter;
		/// <summary>
		/// Hides both the second box and its label.
		/// </summary>
		public bool m_bHideOption2Textbox2;
		public string m_strOption2Textbox2Caption;

		// User input data
		public SelectedOption m_eSelectedOption;
		public string m_strOption2Selection;
		/// <summary>
		/// Holds the masked box's text unmasked, both when preloaded and after close.
		/// </summary>
		public string m_strOption2Selection2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_OptionsHeading;
		private IPRadioButton radioButton_Option1;
		private IPLabel label_Option1Description;
		private IPRadioButton radioButton_Option2;
		private IPTextBox textBox_Option2;
		private System.Windows.Forms.Button button_Option2;
		private IPLabel label_Option2Textbox2;
		private IPTextBox textBox_Option2Textbox2;

		public DlgCertificate3()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strOptionsHeading = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_strOption2Caption = "";
			this.m_strOption2ButtonCaption = "";
			this.m_bHideOption2Textbox = false;
			this.m_strOption2MaxLength = "";
			this.m_strOption2FileFilter = "";
			this.m_bHideOption2Textbox2 = false;
			this.m_strOption2Textbox2Caption = "";
			this.m_eSelectedOption = SelectedOption.Option1;
			this.m_strOption2Selection = "";
			this.m_strOption2Selection2 = "";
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

			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			label_Option1Description.Text = m_strOption1Description;

			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;
			// The designer limit of 255 applies until this call.
			Helper_SetMaxLength(textBox_Option2, m_strOption2MaxLength);
			textBox_Option2.Text = m_strOption2Selection;
			textBox_Option2.Visible = !m_bHideOption2Textbox;
			// With an empty caption the button keeps its designer text "Browse...".
			if (m_strOption2ButtonCaption.Length > 0)
				button_Option2.Text = m_strOption2ButtonCaption;
			// An empty caption keeps the designer label "Password:".
			if (m_strOption2Textbox2Caption.Length > 0)
				label_Option2Textbox2.Text = m_strOption2Textbox2Caption;
			textBox_Option2Textbox2.Text = m_strOption2Selection2;
			label_Option2Textbox2.Visible = !m_bHideOption2Textbox2;
			textBox_Option2Textbox2.Visible = !m_bHideOption2Textbox2;

			// Both are assigned so the one matching m_eSelectedOption ends up checked.
			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);

			return iRet;
		}

		private void button_Option2_Click(object sender, EventArgs e)
		{
			// The file box and filter go to the helper; m_strOption2Selection changes only on
			// close.
			Helper_BrowseFile(this, textBox_Option2, m_strOption2FileFilter);
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back hand back the entries too.
		/// </summary>
		private void DlgCertificate3_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any state other than Option2 checked, including neither checked, maps to Option1.
			m_eSelectedOption = radioButton_Option2.Checked ? SelectedOption.Option2 : SelectedOption.Option1;
			m_strOption2Selection = textBox_Option2.Text;
			// The masked box's Text is the plain entry; the '*' affects only how it is displayed.
			m_strOption2Selection2 = textBox_Option2Textbox2.Text;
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
			this.radioButton_Option2 = new IPRadioButton();
			this.textBox_Option2 = new IPTextBox();
			this.button_Option2 = new System.Windows.Forms.Button();
			this.label_Option2Textbox2 = new IPLabel();
			this.textBox_Option2Textbox2 = new IPTextBox();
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 180);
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
			this.label_Option1Description.Location = new System.Drawing.Point(240, 203);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 40);
			this.label_Option1Description.TabIndex = 30;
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 255);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Use a certificate file";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// textBox_Option2
			// 
			this.textBox_Option2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Option2.IPUseCustom = false;
			this.textBox_Option2.Location = new System.Drawing.Point(240, 280);
			this.textBox_Option2.MaxLength = 255;
			this.textBox_Option2.Name = "textBox_Option2";
			this.textBox_Option2.Size = new System.Drawing.Size(380, 21);
			this.textBox_Option2.TabIndex = 6;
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
			this.button_Option2.Location = new System.Drawing.Point(630, 278);
			this.button_Option2.Name = "button_Option2";
			this.button_Option2.Size = new System.Drawing.Size(108, 25);
			this.button_Option2.TabIndex = 7;
			this.button_Option2.Text = "Browse...";
			this.button_Option2.UseVisualStyleBackColor = false;
			this.button_Option2.Click += new System.EventHandler(this.button_Option2_Click);
			// 
			// label_Option2Textbox2
			// 
			this.label_Option2Textbox2.CSSClass = "font12 colormain";
			this.label_Option2Textbox2.Location = new System.Drawing.Point(240, 312);
			this.label_Option2Textbox2.Name = "label_Option2Textbox2";
			this.label_Option2Textbox2.Size = new System.Drawing.Size(300, 15);
			this.label_Option2Textbox2.TabIndex = 31;
			this.label_Option2Textbox2.Text = "Password:";
			this.label_Option2Textbox2.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Option2Textbox2
			// 
			this.textBox_Option2Textbox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Option2Textbox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Option2Textbox2.IPUseCustom = false;
			this.textBox_Option2Textbox2.Location = new System.Drawing.Point(240, 329);
			this.textBox_Option2Textbox2.MaxLength = 255;
			this.textBox_Option2Textbox2.Name = "textBox_Option2Textbox2";
			this.textBox_Option2Textbox2.PasswordChar = '*';
			this.textBox_Option2Textbox2.Size = new System.Drawing.Size(300, 21);
			this.textBox_Option2Textbox2.TabIndex = 8;
			// 
			// DlgCertificate3
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Option2Textbox2);
			this.Controls.Add(this.label_Option2Textbox2);
			this.Controls.Add(this.button_Option2);
			this.Controls.Add(this.textBox_Option2);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_OptionsHeading);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgCertificate3";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgCertificate3_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_OptionsHeading, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.textBox_Option2, 0);
			this.Controls.SetChildIndex(this.button_Option2, 0);
			this.Controls.SetChildIndex(this.label_Option2Textbox2, 0);
			this.Controls.SetChildIndex(this.textBox_Option2Textbox2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
