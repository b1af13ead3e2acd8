/*
 * Builds a wizard page whose caller fills the public fields, calls InitDialogInstance to copy them
 * into the labels and radio buttons, and reads m_eSelectedOption after the page closes. The
 * FormClosing handler writes the checked button back into that same field, so one field carries
 * the choice in and out. The group box and both buttons are protected, so derived pages can reach
 * them.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with an explanation and a group box holding a description and two options.
	/// Dlg2RadioButtons1Checkbox and Dlg3RadioButtons build on it.
	/// </summary>
	public class Dlg2RadioButtons : Dlg_Template
	{
		/// <summary>
		/// Option3 is the third button, which only Dlg3RadioButtons has.
		/// </summary>
		public enum SelectedOption
		{
			Option1,
			Option2,
			Option3,
		}

		/// <summary>
		/// These fields are only read inside InitDialogInstance, so changes made after that call do
		/// not reach the shown page.
		/// </summary>
		public string m_strExplanation;
		public string m_strGroupboxCaption;
		public string m_strGroupboxDescription;
		public string m_strOption1Caption;
		public string m_strOption2Caption;
		/// <summary>
		/// Option1 is the default, so a caller that sets nothing gets the first button checked.
		/// </summary>
		public SelectedOption m_eSelectedOption;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		protected System.Windows.Forms.GroupBox groupBox_Options;
		private IPLabel label_GroupboxDescription;
		protected IPRadioButton radioButton_Option1;
		protected IPRadioButton radioButton_Option2;

		public Dlg2RadioButtons()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			// With these empty defaults an unconfigured page shows blank labels but keeps the
			// "Option 1" and "Option 2" designer captions.
			this.m_strGroupboxCaption = "";
			this.m_strGroupboxDescription = "";
			this.m_strOption1Caption = "";
			this.m_strOption2Caption = "";
			this.m_eSelectedOption = SelectedOption.Option1;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			groupBox_Options.Text = m_strGroupboxCaption;
			label_GroupboxDescription.Text = m_strGroupboxDescription;

			// An empty caption keeps the designer text.
			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;

			// Both buttons are assigned, so a stale check is cleared: Option2 gives false and
			// true, and Option3 gives false and false, which leaves neither checked here.
			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);

			return iRet;
		}

		/// <summary>
		/// Runs for every way of closing. With no button of its own checked the field keeps its
		/// value, so a derived page's third button can set it.
		/// </summary>
		private void Dlg2RadioButtons_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (radioButton_Option1.Checked)
				m_eSelectedOption = SelectedOption.Option1;
			else if (radioButton_Option2.Checked)
				m_eSelectedOption = SelectedOption.Option2;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The base class disposes the controls added to Controls; this only covers the
			// designer container when one exists.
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
			this.groupBox_Options = new System.Windows.Forms.GroupBox();
			this.label_GroupboxDescription = new IPLabel();
			this.radioButton_Option1 = new IPRadioButton();
			this.radioButton_Option2 = new IPRadioButton();
			this.groupBox_Options.SuspendLayout();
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
			// groupBox_Options
			// 
			this.groupBox_Options.Controls.Add(this.label_GroupboxDescription);
			this.groupBox_Options.Controls.Add(this.radioButton_Option1);
			this.groupBox_Options.Controls.Add(this.radioButton_Option2);
			this.groupBox_Options.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.groupBox_Options.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.groupBox_Options.Location = new System.Drawing.Point(225, 165);
			this.groupBox_Options.Name = "groupBox_Options";
			this.groupBox_Options.Size = new System.Drawing.Size(513, 135);
			this.groupBox_Options.TabIndex = 4;
			this.groupBox_Options.TabStop = false;
			// 
			// label_GroupboxDescription
			// 
			this.label_GroupboxDescription.CSSClass = "font12 colormain";
			this.label_GroupboxDescription.Location = new System.Drawing.Point(15, 22);
			this.label_GroupboxDescription.Name = "label_GroupboxDescription";
			this.label_GroupboxDescription.Size = new System.Drawing.Size(483, 36);
			this.label_GroupboxDescription.TabIndex = 0;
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
			this.radioButton_Option1.Location = new System.Drawing.Point(15, 62);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(483, 20);
			this.radioButton_Option1.TabIndex = 1;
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
			this.radioButton_Option2.Location = new System.Drawing.Point(15, 95);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(483, 20);
			this.radioButton_Option2.TabIndex = 2;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Option 2";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// Dlg2RadioButtons
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.groupBox_Options);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg2RadioButtons";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg2RadioButtons_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.groupBox_Options, 0);
			this.groupBox_Options.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
