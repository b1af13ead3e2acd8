/*
 * Presents a wizard page where the user picks one of two maintenance actions, each shown as a
 * radio button with a description beneath it. The caller sets the public fields and calls
 * InitDialogInstance, which fills the labels and checks the button that matches m_eSelectedOption.
 * After the form closes, the caller reads m_eSelectedOption again. DlgMaintenanceOptions2 derives
 * from this class and adds a third choice to the same field.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Maintenance page: a second heading, an explanation and two options with descriptions.
	/// DlgMaintenanceOptions2 adds the third option.
	/// </summary>
	public class DlgMaintenanceOptions : Dlg_Template
	{
		/// <summary>
		/// Option3 is only offered by DlgMaintenanceOptions2.
		/// </summary>
		public enum SelectedOption
		{
			/// <summary>
			/// The values are numbered from 0 in this order, and Option1 is the value the
			/// constructor sets.
			/// </summary>
			Option1,
			Option2,
			Option3,
		}

		public string m_strHeading2;
		public string m_strExplanation;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		public string m_strOption2Caption;
		public string m_strOption2Description;
		/// <summary>
		/// This field is both the starting choice, read by InitDialogInstance, and the result,
		/// written back by the closing handler.
		/// </summary>
		public SelectedOption m_eSelectedOption;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Heading2;
		private IPLabel label_Explanation;
		private IPRadioButton radioButton_Option1;
		private IPLabel label_Option1Description;
		private IPRadioButton radioButton_Option2;
		private IPLabel label_Option2Description;

		public DlgMaintenanceOptions()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strHeading2 = "";
			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_strOption2Caption = "";
			this.m_strOption2Description = "";
			// A new page therefore opens with the first button checked unless the caller changes
			// this field before InitDialogInstance.
			this.m_eSelectedOption = SelectedOption.Option1;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			this.label_Heading2.Text = m_strHeading2;
			this.label_Explanation.Text = m_strExplanation;
			this.radioButton_Option1.Text = m_strOption1Caption;
			this.label_Option1Description.Text = m_strOption1Description;
			this.radioButton_Option2.Text = m_strOption2Caption;
			this.label_Option2Description.Text = m_strOption2Description;
			// Both lines assign a value, so when the field is Option3 both buttons end up
			// unchecked here, and the derived page then checks its own button.
			this.radioButton_Option1.Checked = (m_eSelectedOption == SelectedOption.Option1);
			this.radioButton_Option2.Checked = (m_eSelectedOption == SelectedOption.Option2);

			return 0;
		}

		/// <summary>
		/// Runs for every way of closing. With neither button checked the field is left for
		/// DlgMaintenanceOptions2, whose handler runs after this one.
		/// </summary>
		private void DlgMaintenanceOptions_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The tests run in order, so if both buttons reported checked, Option1 would be the
			// one stored.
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
			this.label_Option1Description = new IPLabel();
			this.radioButton_Option2 = new IPRadioButton();
			this.label_Option2Description = new IPLabel();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 60);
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
			this.radioButton_Option1.Location = new System.Drawing.Point(225, 225);
			this.radioButton_Option1.Name = "radioButton_Option1";
			this.radioButton_Option1.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option1.TabIndex = 4;
			this.radioButton_Option1.TabStop = true;
			this.radioButton_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 248);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 50);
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
			this.radioButton_Option2.Location = new System.Drawing.Point(225, 305);
			this.radioButton_Option2.Name = "radioButton_Option2";
			this.radioButton_Option2.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option2.TabIndex = 5;
			this.radioButton_Option2.TabStop = true;
			this.radioButton_Option2.UseVisualStyleBackColor = true;
			// 
			// label_Option2Description
			// 
			this.label_Option2Description.CSSClass = "font12 colormain";
			this.label_Option2Description.Location = new System.Drawing.Point(240, 328);
			this.label_Option2Description.Name = "label_Option2Description";
			this.label_Option2Description.Size = new System.Drawing.Size(498, 50);
			this.label_Option2Description.TabIndex = 33;
			// 
			// DlgMaintenanceOptions
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Option2Description);
			this.Controls.Add(this.radioButton_Option2);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.radioButton_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Controls.Add(this.label_Heading2);
			this.Name = "DlgMaintenanceOptions";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMaintenanceOptions_FormClosing);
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
			this.PerformLayout();

		}
		#endregion
	}
}
