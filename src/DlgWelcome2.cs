using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Welcome page: a second heading, the explanation and two options with their descriptions.
	/// m_eSelectedOption is read back from the option buttons when the page closes.
	/// </summary>
	public class DlgWelcome2 : Dlg_Template
	{
		public enum SelectedOption
		{
			Option1,
			Option2,
		}

		public string m_strHeading2;
		public string m_strExplanation;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		public string m_strOption2Caption;
		public string m_strOption2Description;
		public SelectedOption m_eSelectedOption;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Heading2;
		private IPLabel label_Explanation;
		private IPRadioButton radioButton_Option1;
		private IPLabel label_Option1Description;
		private IPRadioButton radioButton_Option2;
		private IPLabel label_Option2Description;

		public DlgWelcome2()
		{
			InitializeComponent();

			this.m_strHeading2 = "";
			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_strOption2Caption = "";
			this.m_strOption2Description = "";
			this.m_eSelectedOption = SelectedOption.Option1;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. An empty option
		/// caption keeps the designer text. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Heading2.Text = m_strHeading2;
			label_Explanation.Text = m_strExplanation;

			if (m_strOption1Caption.Length > 0)
				radioButton_Option1.Text = m_strOption1Caption;
			label_Option1Description.Text = m_strOption1Description;
			if (m_strOption2Caption.Length > 0)
				radioButton_Option2.Text = m_strOption2Caption;
			label_Option2Description.Text = m_strOption2Description;

			radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);

			return 0;
		}

		private void DlgWelcome2_FormClosing(object sender, FormClosingEventArgs e)
		{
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
		private void InitializeComponent()
		{
			this.label_Heading2 = new IPLabel();
			this.label_Explanation = new IPLabel();
			this.radioButton_Option1 = new IPRadioButton();
			this.label_Option1Description = new IPLabel();
			this.radioButton_Option2 = new IPRadioButton();
			this.label_Option2Description = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Heading2
			// 
			this.label_Heading2.CSSClass = "font12 colormain bold";
			this.label_Heading2.Location = new System.Drawing.Point(225, 113);
			this.label_Heading2.Margin = new System.Windows.Forms.Padding(0);
			this.label_Heading2.Name = "label_Heading2";
			this.label_Heading2.Size = new System.Drawing.Size(513, 40);
			this.label_Heading2.TabIndex = 1;
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 155);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 70);
			this.label_Explanation.TabIndex = 2;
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 240);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option1.TabIndex = 3;
			this.radioButton_Option1.TabStop = true;
			this.radioButton_Option1.Text = "Option 1";
			this.radioButton_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 263);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 60);
			this.label_Option1Description.TabIndex = 4;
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 335);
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
			this.label_Option2Description.Location = new System.Drawing.Point(240, 358);
			this.label_Option2Description.Name = "label_Option2Description";
			this.label_Option2Description.Size = new System.Drawing.Size(498, 60);
			this.label_Option2Description.TabIndex = 6;
			// 
			// DlgWelcome2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Option2Description);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Controls.Add(this.label_Heading2);
			this.Name = "DlgWelcome2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgWelcome2_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Heading2, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.radioButton_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.radioButton_Option2, 0);
			this.Controls.SetChildIndex(this.label_Option2Description, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
