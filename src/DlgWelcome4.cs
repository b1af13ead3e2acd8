/*
 * Welcome wizard page that InitDialogInstance fills from public fields and a closing handler,
 * wired in InitializeComponent, reads back. The two radio buttons map to the SelectedOption enum
 * both ways: InitDialogInstance checks the button named by m_eSelectedOption, and the handler
 * writes the checked one back. m_bOptionsEnabled greys out both buttons and their descriptions,
 * while the options heading, the graphic and the link stay enabled.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Welcome page with a graphic and its caption, two explanations, two options with
	/// descriptions (which can all be disabled) and a link caption.
	/// </summary>
	public class DlgWelcome4 : Dlg_Template
	{
		/// <summary>
		/// Names which of the two radio buttons is checked; Option1 goes with radioButton_Option1
		/// and Option2 with radioButton_Option2.
		/// </summary>
		public enum SelectedOption
		{
			Option1,
			Option2,
		}

		public string m_strExplanation;
		public string m_strExplanation2;
		public string m_strGraphic1File;
		public string m_strGraphic1Caption;
		/// <summary>
		/// Defaults to true. When false, the options are disabled but still shown with their
		/// captions and their current selection.
		/// </summary>
		public bool m_bOptionsEnabled;
		public string m_strOptionsHeading;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		public string m_strOption2Caption;
		public string m_strOption2Description;
		/// <summary>
		/// Sets the starting choice and, after closing, holds the choice that was shown.
		/// </summary>
		public SelectedOption m_eSelectedOption;
		public string m_strHyperlink1Caption;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.PictureBox pictureBox_Graphic1;
		private IPLabel label_Graphic1Caption;
		private IPLabel label_Explanation2;
		private IPLabel label_OptionsHeading;
		private IPRadioButton radioButton_Option1;
		private IPLabel label_Option1Description;
		private IPRadioButton radioButton_Option2;
		private IPLabel label_Option2Description;
		private IPLabel linkLabel_Link1;

		public DlgWelcome4()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strExplanation2 = "";
			this.m_strGraphic1File = "";
			this.m_strGraphic1Caption = "";
			this.m_bOptionsEnabled = true;
			this.m_strOptionsHeading = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_strOption2Caption = "";
			this.m_strOption2Description = "";
			this.m_eSelectedOption = SelectedOption.Option1;
			this.m_strHyperlink1Caption = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. A graphic file that
		/// cannot be loaded throws, which the caller reports. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			this.label_Explanation.Text = m_strExplanation;
			// An empty path leaves the picture box without an image. A non-empty path is loaded
			// with Image.FromFile, which keeps the file open for as long as the image exists.
			if (m_strGraphic1File.Length > 0)
				this.pictureBox_Graphic1.Image = Image.FromFile(m_strGraphic1File);
			this.label_Graphic1Caption.Text = m_strGraphic1Caption;
			this.label_Explanation2.Text = m_strExplanation2;
			this.label_OptionsHeading.Text = m_strOptionsHeading;
			this.radioButton_Option1.Text = m_strOption1Caption;
			this.label_Option1Description.Text = m_strOption1Description;
			this.radioButton_Option2.Text = m_strOption2Caption;
			this.label_Option2Description.Text = m_strOption2Description;
			// Each button is set from the enum on its own, so for either defined value exactly one
			// button ends up checked. For example, Option2 leaves the first button unchecked and
			// the second checked.
			this.radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			this.radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);

			// Only Enabled changes here, and the text and checked state set above stay as they
			// are.
			this.radioButton_Option1.Enabled = m_bOptionsEnabled;
			this.label_Option1Description.Enabled = m_bOptionsEnabled;
			this.radioButton_Option2.Enabled = m_bOptionsEnabled;
			this.label_Option2Description.Enabled = m_bOptionsEnabled;

			// Unlike DlgWelcome, an empty caption here leaves the label visible but blank.
			this.linkLabel_Link1.Text = m_strHyperlink1Caption;

			return 0;
		}

		/// <summary>
		/// Runs for every way of closing, so Back and Cancel also return the choice shown.
		/// </summary>
		private void DlgWelcome4_FormClosing(object sender, FormClosingEventArgs e)
		{
			// If neither button is checked, m_eSelectedOption keeps the value it had before.
			if (this.radioButton_Option1.Checked)
				m_eSelectedOption = SelectedOption.Option1;
			else if (this.radioButton_Option2.Checked)
				m_eSelectedOption = SelectedOption.Option2;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is never assigned here, so it stays null and this branch is
			// skipped; the base class does the remaining disposal.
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
			this.pictureBox_Graphic1 = new System.Windows.Forms.PictureBox();
			this.label_Graphic1Caption = new IPLabel();
			this.label_Explanation2 = new IPLabel();
			this.label_OptionsHeading = new IPLabel();
			this.radioButton_Option1 = new IPRadioButton();
			this.label_Option1Description = new IPLabel();
			this.radioButton_Option2 = new IPRadioButton();
			this.label_Option2Description = new IPLabel();
			this.linkLabel_Link1 = new IPLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Graphic1)).BeginInit();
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
			// pictureBox_Graphic1
			// 
			this.pictureBox_Graphic1.Location = new System.Drawing.Point(225, 158);
			this.pictureBox_Graphic1.Name = "pictureBox_Graphic1";
			this.pictureBox_Graphic1.Size = new System.Drawing.Size(120, 90);
			this.pictureBox_Graphic1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox_Graphic1.TabIndex = 29;
			this.pictureBox_Graphic1.TabStop = false;
			// 
			// label_Graphic1Caption
			// 
			this.label_Graphic1Caption.CSSClass = "font12 colormain";
			this.label_Graphic1Caption.Location = new System.Drawing.Point(355, 158);
			this.label_Graphic1Caption.Name = "label_Graphic1Caption";
			this.label_Graphic1Caption.Size = new System.Drawing.Size(383, 90);
			this.label_Graphic1Caption.TabIndex = 30;
			// 
			// label_Explanation2
			// 
			this.label_Explanation2.CSSClass = "font12 colormain";
			this.label_Explanation2.Location = new System.Drawing.Point(225, 253);
			this.label_Explanation2.Name = "label_Explanation2";
			this.label_Explanation2.Size = new System.Drawing.Size(513, 36);
			this.label_Explanation2.TabIndex = 31;
			// 
			// label_OptionsHeading
			// 
			this.label_OptionsHeading.CSSClass = "font14 colormain";
			this.label_OptionsHeading.Location = new System.Drawing.Point(225, 293);
			this.label_OptionsHeading.Name = "label_OptionsHeading";
			this.label_OptionsHeading.Size = new System.Drawing.Size(513, 20);
			this.label_OptionsHeading.TabIndex = 32;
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 317);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option1.TabIndex = 4;
			this.radioButton_Option1.TabStop = true;
			this.radioButton_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 339);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 34);
			this.label_Option1Description.TabIndex = 33;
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 377);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// label_Option2Description
			// 
			this.label_Option2Description.CSSClass = "font12 colormain";
			this.label_Option2Description.Location = new System.Drawing.Point(240, 399);
			this.label_Option2Description.Name = "label_Option2Description";
			this.label_Option2Description.Size = new System.Drawing.Size(498, 34);
			this.label_Option2Description.TabIndex = 34;
			// 
			// linkLabel_Link1
			// 
			this.linkLabel_Link1.CSSClass = "font12 colormain";
			this.linkLabel_Link1.Location = new System.Drawing.Point(225, 455);
			this.linkLabel_Link1.Name = "linkLabel_Link1";
			this.linkLabel_Link1.Size = new System.Drawing.Size(513, 40);
			this.linkLabel_Link1.TabIndex = 6;
			// 
			// DlgWelcome4
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.linkLabel_Link1);
			this.Controls.Add(this.label_Option2Description);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_OptionsHeading);
			this.Controls.Add(this.label_Explanation2);
			this.Controls.Add(this.label_Graphic1Caption);
			this.Controls.Add(this.pictureBox_Graphic1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgWelcome4";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgWelcome4_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.pictureBox_Graphic1, 0);
			this.Controls.SetChildIndex(this.label_Graphic1Caption, 0);
			this.Controls.SetChildIndex(this.label_Explanation2, 0);
			this.Controls.SetChildIndex(this.label_OptionsHeading, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.label_Option2Description, 0);
			this.Controls.SetChildIndex(this.linkLabel_Link1, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Graphic1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
