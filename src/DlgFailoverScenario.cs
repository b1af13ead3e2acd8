/*
 * Shows an explanation and two radio choices and turns the choice into a SelectedOption. The
 * caller fills the public fields, calls InitDialogInstance to copy them into the controls, then
 * shows the page. The FormClosing handler writes the checked radio back into m_eSelectedOption,
 * which the caller reads afterwards.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Failover page: an explanation and two options. DlgFailoverS1Role and DlgFailoverS2Role build
	/// on it.
	/// </summary>
	public class DlgFailoverScenario : Dlg_Template
	{
		/// <summary>
		/// Option3 is only shown by DlgFailoverS2Role.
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
		/// <summary>
		/// Holds both the starting choice read by InitDialogInstance and the result written on
		/// close, and defaults to Option1.
		/// </summary>
		public SelectedOption m_eSelectedOption;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		protected IPRadioButton radioButton_Option1;
		protected IPRadioButton radioButton_Option2;

		public DlgFailoverScenario()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_strOption2Caption = "";
			this.m_eSelectedOption = SelectedOption.Option1;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			// An empty caption keeps the designer text, here "Option 1".
			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;
			// When m_eSelectedOption is Option3, both radios on this page end up unchecked.
			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);

			return 0;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also return the choice.
		/// </summary>
		private void DlgFailoverScenario_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Anything but a checked option 1 maps to Option2. For example, a page opened with
			// Option3 and closed untouched reports Option2.
			m_eSelectedOption = radioButton_Option1.Checked ? SelectedOption.Option1 : SelectedOption.Option2;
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.radioButton_Option1 = new IPRadioButton();
			this.radioButton_Option2 = new IPRadioButton();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 80);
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 200);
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 275);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.Text = "Option 2";
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// DlgFailoverScenario
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgFailoverScenario";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgFailoverScenario_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
