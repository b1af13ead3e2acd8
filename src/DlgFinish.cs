/*
 * Shows an explanation and up to two check boxes and hands their states back through public
 * fields. The caller sets the captions and starting values, calls InitDialogInstance and shows the
 * page. Afterwards it reads m_bOption1 and m_bOption2, which the FormClosing handler has copied
 * back from the boxes.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Finish page: an explanation and two check boxes. DlgLicenseAgreement builds on it.
	/// </summary>
	public class DlgFinish : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strOption1Caption;
		/// <summary>
		/// Holds the box's starting state going in and its final state coming out.
		/// </summary>
		public bool m_bOption1;
		public string m_strOption2Caption;
		public bool m_bOption2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Protected so derived pages can reach these controls.
		/// </summary>
		protected IPLabel label_Explanation;
		protected IPCheckBox checkBox_Option1;
		protected IPCheckBox checkBox_Option2;

		public DlgFinish()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_bOption1 = false;
			this.m_strOption2Caption = "";
			this.m_bOption2 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. A check box without a
		/// caption is hidden and keeps its value. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			this.label_Explanation.Text = m_strExplanation;
			this.checkBox_Option1.Text = m_strOption1Caption;
			// Checked is set whatever the caption, so a hidden box still holds its value. With
			// m_bOption1 true and an empty caption, it comes back true.
			this.checkBox_Option1.Checked = m_bOption1;
			this.checkBox_Option1.Visible = (m_strOption1Caption.Length > 0);
			this.checkBox_Option2.Text = m_strOption2Caption;
			this.checkBox_Option2.Checked = m_bOption2;
			this.checkBox_Option2.Visible = (m_strOption2Caption.Length > 0);

			return 0;
		}

		/// <summary>
		/// Runs for every way of closing.
		/// </summary>
		private void DlgFinish_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The states are copied on Cancel and Back too, so a box the user toggled before
			// cancelling reports its new state.
			m_bOption1 = this.checkBox_Option1.Checked;
			m_bOption2 = this.checkBox_Option2.Checked;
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
			this.checkBox_Option1 = new IPCheckBox();
			this.checkBox_Option2 = new IPCheckBox();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 200);
			this.label_Explanation.TabIndex = 28;
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 330);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 24);
			this.checkBox_Option1.TabIndex = 4;
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			// 
			// checkBox_Option2
			// 
			this.checkBox_Option2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option2.IPUseCustom = false;
			this.checkBox_Option2.Location = new System.Drawing.Point(225, 360);
			this.checkBox_Option2.Name = "checkBox_Option2";
			this.checkBox_Option2.Size = new System.Drawing.Size(513, 24);
			this.checkBox_Option2.TabIndex = 5;
			this.checkBox_Option2.UseVisualStyleBackColor = true;
			// 
			// DlgFinish
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.checkBox_Option2);
			this.Controls.Add(this.checkBox_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgFinish";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgFinish_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.checkBox_Option2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
