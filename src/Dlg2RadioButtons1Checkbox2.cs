/*
 * Shows a wizard page with two radio buttons, each followed by its own description label, and an
 * optional check box. The class stands alone and does not reuse Dlg2RadioButtons. The caller sets
 * the public fields, calls InitDialogInstance to push them into the controls, and after closing
 * reads m_eSelectedOption and m_bOption3, which the FormClosing handler writes back. Each option
 * can be disabled on its own without changing which one starts checked.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with two options, each with a description and able to be disabled, and a check
	/// box under them.
	/// </summary>
	public class Dlg2RadioButtons1Checkbox2 : Dlg_Template
	{
		/// <summary>
		/// This enum is separate from Dlg2RadioButtons.SelectedOption, so values of the two types
		/// do not convert into each other.
		/// </summary>
		public enum SelectedOption
		{
			Option1,
			Option2,
		}

		public string m_strDialogInstance;
		public string m_strExplanation;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		/// <summary>
		/// A disabled option can still start checked when m_eSelectedOption names it. The user can
		/// then click away to the other option but cannot return to it.
		/// </summary>
		public bool m_bDisableOption1;
		public string m_strOption2Caption;
		public string m_strOption2Description;
		public bool m_bDisableOption2;
		public SelectedOption m_eSelectedOption;
		public string m_strOption3Caption;
		public bool m_bOption3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		/// <summary>
		/// Both buttons are placed straight on the form and not in a group box, so Windows Forms
		/// groups them by that shared container.
		/// </summary>
		private IPRadioButton radioButton_Option1;
		private IPLabel label_Option1Description;
		private IPRadioButton radioButton_Option2;
		private IPLabel label_Option2Description;
		private IPCheckBox checkBox_Option3;

		public Dlg2RadioButtons1Checkbox2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strDialogInstance = "";
			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_bDisableOption1 = false;
			this.m_strOption2Caption = "";
			this.m_strOption2Description = "";
			this.m_bDisableOption2 = false;
			this.m_eSelectedOption = SelectedOption.Option1;
			this.m_strOption3Caption = "";
			this.m_bOption3 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// An empty caption keeps the designer text.
			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			label_Option1Description.Text = m_strOption1Description;
			// Enabled is set independently of Checked. For example, m_bDisableOption1 true with
			// Option1 selected shows a checked but greyed first button.
			radioButton_Option1.Enabled = !m_bDisableOption1;
			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);

			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;
			label_Option2Description.Text = m_strOption2Description;
			radioButton_Option2.Enabled = !m_bDisableOption2;
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);

			// An empty caption hides the check box; m_bOption3 then comes back as it went in.
			checkBox_Option3.Visible = (m_strOption3Caption.Length > 0);
			checkBox_Option3.Text = m_strOption3Caption;
			checkBox_Option3.Checked = m_bOption3;

			return iRet;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also hand back the controls' state.
		/// </summary>
		private void Dlg2RadioButtons1Checkbox2_FormClosing(object sender, FormClosingEventArgs e)
		{
			// If neither button is checked, the enum keeps the value it had on entry.
			if (radioButton_Option1.Checked)
				m_eSelectedOption = SelectedOption.Option1;
			else if (radioButton_Option2.Checked)
				m_eSelectedOption = SelectedOption.Option2;
			m_bOption3 = checkBox_Option3.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The base class disposes the child controls; this block only disposes the designer
			// container when there is one.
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
			this.label_Option1Description = new IPLabel();
			this.radioButton_Option2 = new IPRadioButton();
			this.label_Option2Description = new IPLabel();
			this.checkBox_Option3 = new IPCheckBox();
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
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 193);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 40);
			this.label_Option1Description.TabIndex = 32;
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 245);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Option 2";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// label_Option2Description
			// 
			this.label_Option2Description.CSSClass = "font12 colormain";
			this.label_Option2Description.Location = new System.Drawing.Point(240, 268);
			this.label_Option2Description.Name = "label_Option2Description";
			this.label_Option2Description.Size = new System.Drawing.Size(498, 40);
			this.label_Option2Description.TabIndex = 33;
			// 
			// checkBox_Option3
			// 
			this.checkBox_Option3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option3.IPUseCustom = false;
			this.checkBox_Option3.Location = new System.Drawing.Point(225, 325);
			this.checkBox_Option3.Name = "checkBox_Option3";
			this.checkBox_Option3.Size = new System.Drawing.Size(513, 32);
			this.checkBox_Option3.TabIndex = 6;
			this.checkBox_Option3.Text = "Option 3";
			this.checkBox_Option3.UseVisualStyleBackColor = true;
			// 
			// Dlg2RadioButtons1Checkbox2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.checkBox_Option3);
			this.Controls.Add(this.label_Option2Description);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg2RadioButtons1Checkbox2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg2RadioButtons1Checkbox2_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.label_Option2Description, 0);
			this.Controls.SetChildIndex(this.checkBox_Option3, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
