/*
 * Presents two on/off options to the caller through public fields. The caller fills in captions,
 * descriptions, starting states and disable flags, and InitDialogInstance pushes them onto the
 * controls. The closing handler then writes the final check states back into m_bOption1 and
 * m_bOption2. The fields are read only once, so they must be set before InitDialogInstance runs,
 * and anything set later is ignored.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with an explanation and two check boxes, each with a description under it and
	/// each of which can be disabled.
	/// </summary>
	public class Dlg2Checkboxes : Dlg_Template
	{
		public string m_strDialogInstance;
		public string m_strExplanation;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		/// <summary>
		/// True greys the box out, but its Checked state is still shown and still read back on
		/// close, so a disabled option reports whatever the caller preset.
		/// </summary>
		public bool m_bDisableOption1;
		public bool m_bOption1;
		public string m_strOption2Caption;
		public string m_strOption2Description;
		public bool m_bDisableOption2;
		public bool m_bOption2;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPCheckBox checkBox_Option1;
		private IPLabel label_Option1Description;
		private IPCheckBox checkBox_Option2;
		private IPLabel label_Option2Description;

		public Dlg2Checkboxes()
		{
			InitializeComponent();

			this.m_strDialogInstance = "";
			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_bDisableOption1 = false;
			this.m_bOption1 = false;
			this.m_strOption2Caption = "";
			this.m_strOption2Description = "";
			this.m_bDisableOption2 = false;
			this.m_bOption2 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// An empty caption keeps the designer text "Option 1". The description has no such
			// check and is set even when empty.
			if (m_strOption1Caption.Length > 0)
				checkBox_Option1.Text = m_strOption1Caption;
			checkBox_Option1.Checked = m_bOption1;
			checkBox_Option1.Enabled = !m_bDisableOption1;
			label_Option1Description.Text = m_strOption1Description;

			if (m_strOption2Caption.Length > 0)
				checkBox_Option2.Text = m_strOption2Caption;
			checkBox_Option2.Checked = m_bOption2;
			checkBox_Option2.Enabled = !m_bDisableOption2;
			label_Option2Description.Text = m_strOption2Description;

			return 0;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also return both states.
		/// </summary>
		private void Dlg2Checkboxes_FormClosing(object sender, FormClosingEventArgs e)
		{
			// These overwrite the inputs, so after the page closes m_bOption1 and m_bOption2 hold
			// the user's choices, not the presets.
			m_bOption1 = checkBox_Option1.Checked;
			m_bOption2 = checkBox_Option2.Checked;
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
			this.checkBox_Option1 = new IPCheckBox();
			this.label_Option1Description = new IPLabel();
			this.checkBox_Option2 = new IPCheckBox();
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
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 113);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 80);
			this.label_Explanation.TabIndex = 28;
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 200);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 20);
			this.checkBox_Option1.TabIndex = 4;
			this.checkBox_Option1.Text = "Option 1";
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(243, 223);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(495, 45);
			this.label_Option1Description.TabIndex = 29;
			// 
			// checkBox_Option2
			// 
			this.checkBox_Option2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option2.IPUseCustom = false;
			this.checkBox_Option2.Location = new System.Drawing.Point(225, 275);
			this.checkBox_Option2.Name = "checkBox_Option2";
			this.checkBox_Option2.Size = new System.Drawing.Size(513, 20);
			this.checkBox_Option2.TabIndex = 5;
			this.checkBox_Option2.Text = "Option 2";
			this.checkBox_Option2.UseVisualStyleBackColor = true;
			// 
			// label_Option2Description
			// 
			this.label_Option2Description.CSSClass = "font12 colormain";
			this.label_Option2Description.Location = new System.Drawing.Point(243, 298);
			this.label_Option2Description.Name = "label_Option2Description";
			this.label_Option2Description.Size = new System.Drawing.Size(495, 45);
			this.label_Option2Description.TabIndex = 30;
			// 
			// Dlg2Checkboxes
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Option2Description);
			this.Controls.Add(this.checkBox_Option2);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.checkBox_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg2Checkboxes";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg2Checkboxes_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.checkBox_Option2, 0);
			this.Controls.SetChildIndex(this.label_Option2Description, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
