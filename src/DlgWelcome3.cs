/*
 * A wizard page with two mutually exclusive options, an optional check box and two optional link
 * labels, all driven by public fields. The caller constructs the page, fills the caption fields
 * and the initial m_eSelectedOption and m_bOption3, then calls InitDialogInstance to copy them
 * into the controls. The click handlers write the user's choices back into those two fields, which
 * the caller reads once the page is done. Empty captions hide the explanation, the check box and
 * the links.
 */
using Priveren.InstallUtils;
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Wizard page offering two options, an optional check box and two links.
	/// </summary>
	public class DlgWelcome3 : Dlg_Template
	{
		/// <summary>
		/// Records which radio button is chosen; InitDialogInstance reads it and the click handlers
		/// overwrite it.
		/// </summary>
		public enum SelectedOption
		{
			Option1,
			Option2,
		}

		/// <summary>
		/// Caller-set texts: assign them after construction and before InitDialogInstance, and
		/// never to null, because that method reads their Length.
		/// </summary>
		public string m_strHeading2;
		public string m_strExplanation;
		public string m_strOptionsHeading;
		public string m_strOption1Caption;
		public string m_strOption2Caption;
		public string m_strOption1Description;
		public string m_strOption2Description;
		public string m_strOption3Caption;
		/// <summary>
		/// Seeds the radio buttons, then follows the user's clicks, so it ends up holding the final
		/// choice.
		/// </summary>
		public SelectedOption m_eSelectedOption;
		/// <summary>
		/// Only matters when m_strOption3Caption is non-empty; otherwise the box is hidden and this
		/// keeps its initial value.
		/// </summary>
		public bool m_bOption3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Heading2;
		private IPLabel label_Explanation;
		private IPRadioButton radioButton_Option1;
		private IPRadioButton radioButton_Option2;
		private IPLabel label_Option1Description;
		private IPLabel label_Option2Description;
		private IPLabel label_OptionsHeading;
		private IPLabel linkLabel_Link1;
		private IPCheckBox checkBox_Option3;
		/// <summary>
		/// An empty caption hides the matching link label.
		/// </summary>
		public string m_strHyperlink1Caption;
		private IPLabel linkLabel_Link2;
		public string m_strHyperlink2Caption;
		private System.Windows.Forms.Label label_Divider1;
		private System.Windows.Forms.Label label_Divider2;

		public DlgWelcome3()
		{
			// The controls must exist before InitDialogInstance runs.
			InitializeComponent();

			// Init all the instance data.
			this.m_strHeading2 = "";
			this.m_strExplanation = "";
			this.m_strOptionsHeading = "";
			this.m_strOption1Caption = "";
			this.m_strOption2Caption = "";
			this.m_strOption1Description = "";
			this.m_strOption2Description = "";
			this.m_strOption3Caption = "";
			// With these defaults, Option1 is selected and the box is unchecked unless the caller
			// changes them.
			this.m_eSelectedOption = SelectedOption.Option1;
			this.m_bOption3 = false;
			this.m_strHyperlink1Caption = "";
			this.m_strHyperlink2Caption = "";
		}

		/// <summary>
		/// Pushes the fields into the controls and returns 0, because iRet is never changed.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			// The shared template is set up first, and then this page's own controls.
			InitTemplateDialogInstance();

			// Set heading.
			label_Heading2.Text = m_strHeading2;

			// Set explanation text
			label_Explanation.Text = m_strExplanation;

			// If there is no explanation, hide the static control.
			if (m_strExplanation.Length == 0)
			{
				label_Explanation.Visible = false;
			}

			// Options heading
			label_OptionsHeading.Text = m_strOptionsHeading;

			// First option button
			if (m_strOption1Caption.Length > 0)
			{
				// An empty caption keeps the designer text "Option 1"; the same applies to Option
				// 2 below.
				this.radioButton_Option1.Text = m_strOption1Caption;
			}

			// Both buttons are set explicitly, so Option2 gives Option1 unchecked and Option2
			// checked.
			if (this.m_eSelectedOption == SelectedOption.Option1)
			{
				this.radioButton_Option1.Checked = true;
			}
			else
			{
				this.radioButton_Option1.Checked = false;
			}

			// First option description
			this.label_Option1Description.Text = m_strOption1Description;

			// Second option button
			if (m_strOption2Caption.Length > 0)
			{
				this.radioButton_Option2.Text = m_strOption2Caption;
			}

			if (this.m_eSelectedOption == SelectedOption.Option2)
			{
				this.radioButton_Option2.Checked = true;
			}
			else
			{
				this.radioButton_Option2.Checked = false;
			}

			// Second option description
			this.label_Option2Description.Text = m_strOption2Description;

			this.linkLabel_Link1.Text = m_strHyperlink1Caption;

			if (this.m_strHyperlink1Caption.Length == 0)
				this.linkLabel_Link1.Visible = false;

			// When the caption is empty, the box is hidden and neither its Checked state nor
			// m_bOption3 is changed.
			if (this.m_strOption3Caption.Length == 0)
				this.checkBox_Option3.Visible = false;
			else
			{
				this.checkBox_Option3.Text = m_strOption3Caption;

				if (m_bOption3)
				{
					this.checkBox_Option3.Checked = true;
				}
				else
				{
					this.checkBox_Option3.Checked = false;
				}
			}

			this.linkLabel_Link2.Text = m_strHyperlink2Caption;

			if (this.m_strHyperlink2Caption.Length == 0)
				this.linkLabel_Link2.Visible = false;

			return iRet;
		}

		/// <summary>
		/// Setting Checked in code does not raise Click, so InitDialogInstance does not feed back
		/// into m_eSelectedOption.
		/// </summary>
		private void radioButton_Option1_Click(object sender, System.EventArgs e)
		{
			m_eSelectedOption = SelectedOption.Option1;
		}

		private void radioButton_Option2_Click(object sender, System.EventArgs e)
		{
			m_eSelectedOption = SelectedOption.Option2;
		}

		/// <summary>
		/// Copies the box's Checked state at click time into m_bOption3.
		/// </summary>
		private void checkBox_Option3_Click(object sender, System.EventArgs e)
		{
			if (this.checkBox_Option3.Checked)
			{
				m_bOption3 = true;
			}
			else
			{
				m_bOption3 = false;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, and the base class
			// handles the rest.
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
			this.label_Heading2 = new IPLabel();
			this.label_Explanation = new IPLabel();
			this.radioButton_Option1 = new IPRadioButton();
			this.radioButton_Option2 = new IPRadioButton();
			this.label_Option1Description = new IPLabel();
			this.label_Option2Description = new IPLabel();
			this.label_OptionsHeading = new IPLabel();
			this.linkLabel_Link1 = new IPLabel();
			this.checkBox_Option3 = new IPCheckBox();
			this.linkLabel_Link2 = new IPLabel();
			this.label_Divider1 = new System.Windows.Forms.Label();
			this.label_Divider2 = new System.Windows.Forms.Label();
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
			// label_Heading2
			// 
			this.label_Heading2.CSSClass = "font12 colormain bold";
			this.label_Heading2.Location = new System.Drawing.Point(225, 113);
			this.label_Heading2.Margin = new System.Windows.Forms.Padding(0);
			this.label_Heading2.Name = "label_Heading2";
			this.label_Heading2.Size = new System.Drawing.Size(513, 40);
			this.label_Heading2.TabIndex = 28;
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 155);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation.TabIndex = 29;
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 235);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option1.TabIndex = 4;
			this.radioButton_Option1.TabStop = true;
			this.radioButton_Option1.Text = "Option 1";
			this.radioButton_Option1.UseVisualStyleBackColor = true;
			this.radioButton_Option1.Click += new System.EventHandler(this.radioButton_Option1_Click);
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 310);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Option 2";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			this.radioButton_Option2.Click += new System.EventHandler(this.radioButton_Option2_Click);
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 258);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 40);
			this.label_Option1Description.TabIndex = 32;
			// 
			// label_Option2Description
			// 
			this.label_Option2Description.CSSClass = "font12 colormain";
			this.label_Option2Description.Location = new System.Drawing.Point(240, 333);
			this.label_Option2Description.Name = "label_Option2Description";
			this.label_Option2Description.Size = new System.Drawing.Size(498, 40);
			this.label_Option2Description.TabIndex = 33;
			// 
			// label_OptionsHeading
			// 
			this.label_OptionsHeading.CSSClass = "font14 colormain";
			this.label_OptionsHeading.Location = new System.Drawing.Point(225, 210);
			this.label_OptionsHeading.Name = "label_OptionsHeading";
			this.label_OptionsHeading.Size = new System.Drawing.Size(513, 20);
			this.label_OptionsHeading.TabIndex = 34;
			// 
			// linkLabel_Link1
			// 
			this.linkLabel_Link1.CSSClass = "font12 colormain";
			this.linkLabel_Link1.Location = new System.Drawing.Point(225, 455);
			this.linkLabel_Link1.Name = "linkLabel_Link1";
			this.linkLabel_Link1.Size = new System.Drawing.Size(513, 40);
			this.linkLabel_Link1.TabIndex = 6;
			// 
			// checkBox_Option3
			// 
			this.checkBox_Option3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option3.IPUseCustom = false;
			this.checkBox_Option3.Location = new System.Drawing.Point(225, 388);
			this.checkBox_Option3.Name = "checkBox_Option3";
			this.checkBox_Option3.Size = new System.Drawing.Size(513, 32);
			this.checkBox_Option3.TabIndex = 7;
			this.checkBox_Option3.Text = "Option 3";
			this.checkBox_Option3.UseVisualStyleBackColor = true;
			this.checkBox_Option3.Click += new System.EventHandler(this.checkBox_Option3_Click);
			// 
			// linkLabel_Link2
			// 
			this.linkLabel_Link2.CSSClass = "font12 colormain";
			this.linkLabel_Link2.Location = new System.Drawing.Point(240, 428);
			this.linkLabel_Link2.Name = "linkLabel_Link2";
			this.linkLabel_Link2.Size = new System.Drawing.Size(498, 18);
			this.linkLabel_Link2.TabIndex = 8;
			// 
			// label_Divider1
			// 
			this.label_Divider1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_Divider1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(219)), ((System.Byte)(219)));
			this.label_Divider1.Location = new System.Drawing.Point(225, 380);
			this.label_Divider1.Name = "label_Divider1";
			this.label_Divider1.Size = new System.Drawing.Size(513, 2);
			this.label_Divider1.TabIndex = 35;
			// 
			// label_Divider2
			// 
			this.label_Divider2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_Divider2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(219)), ((System.Byte)(219)));
			this.label_Divider2.Location = new System.Drawing.Point(225, 450);
			this.label_Divider2.Name = "label_Divider2";
			this.label_Divider2.Size = new System.Drawing.Size(513, 2);
			this.label_Divider2.TabIndex = 36;
			// 
			// DlgWelcome3
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Divider2);
			this.Controls.Add(this.label_Divider1);
			this.Controls.Add(this.linkLabel_Link2);
			this.Controls.Add(this.checkBox_Option3);
			this.Controls.Add(this.linkLabel_Link1);
			this.Controls.Add(this.label_OptionsHeading);
			this.Controls.Add(this.label_Option2Description);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Controls.Add(this.label_Heading2);
			this.Name = "DlgWelcome3";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Heading2, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.label_Option2Description, 0);
			this.Controls.SetChildIndex(this.label_OptionsHeading, 0);
			this.Controls.SetChildIndex(this.linkLabel_Link1, 0);
			this.Controls.SetChildIndex(this.checkBox_Option3, 0);
			this.Controls.SetChildIndex(this.linkLabel_Link2, 0);
			this.Controls.SetChildIndex(this.label_Divider1, 0);
			this.Controls.SetChildIndex(this.label_Divider2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
