/*
 * Welcome wizard page whose text comes from public fields that the caller sets before calling
 * InitDialogInstance. The single check box's state goes out through m_bOption1 in
 * InitDialogInstance. It comes back in the closing handler, which is wired to FormClosing in
 * InitializeComponent and runs for any close, so the caller reads m_bOption1 after the form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Welcome page: a second heading, the explanation, one check box option with its description
	/// and two link captions. m_bOption1 is read back from the check box when the page closes.
	/// </summary>
	public class DlgWelcome : Dlg_Template
	{
		public string m_strHeading2;
		public string m_strExplanation;
		public string m_strOption1Caption;
		public string m_strOption1Description;
		public string m_strHyperlink1Caption;
		public string m_strHyperlink2Caption;
		/// <summary>
		/// Sets the starting state of the check box and, after closing, holds the user's choice.
		/// </summary>
		public bool m_bOption1;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Heading2;
		private IPLabel label_Explanation;
		private IPCheckBox checkBox_Option1;
		private IPLabel label_Option1Description;
		private IPLabel linkLabel_Link1;
		private IPLabel linkLabel_Link2;

		public DlgWelcome()
		{
			InitializeComponent();

			this.m_strHeading2 = "";
			this.m_strExplanation = "";
			this.m_strOption1Caption = "";
			this.m_strOption1Description = "";
			this.m_strHyperlink1Caption = "";
			this.m_strHyperlink2Caption = "";
			this.m_bOption1 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. An empty option
		/// caption keeps the designer text; an empty link caption hides its link. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Heading2.Text = m_strHeading2;
			label_Explanation.Text = m_strExplanation;

			if (m_strOption1Caption.Length > 0)
				checkBox_Option1.Text = m_strOption1Caption;
			checkBox_Option1.Checked = m_bOption1;
			label_Option1Description.Text = m_strOption1Description;

			linkLabel_Link1.Text = m_strHyperlink1Caption;
			// The Visible flag follows the caption, so a link slot without a caption shows
			// nothing.
			linkLabel_Link1.Visible = (m_strHyperlink1Caption.Length > 0);
			linkLabel_Link2.Text = m_strHyperlink2Caption;
			linkLabel_Link2.Visible = (m_strHyperlink2Caption.Length > 0);

			return 0;
		}

		private void DlgWelcome_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This runs on every close, including Back and Cancel, with no check, so the field
			// always ends with the box's last state.
			m_bOption1 = checkBox_Option1.Checked;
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
		/// The option description is indented 18 pixels under the check box (243 against 225).
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Heading2 = new IPLabel();
			this.label_Explanation = new IPLabel();
			this.checkBox_Option1 = new IPCheckBox();
			this.label_Option1Description = new IPLabel();
			this.linkLabel_Link1 = new IPLabel();
			this.linkLabel_Link2 = new IPLabel();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 80);
			this.label_Explanation.TabIndex = 2;
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 250);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 24);
			this.checkBox_Option1.TabIndex = 3;
			this.checkBox_Option1.Text = "Option 1";
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(243, 277);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(495, 80);
			this.label_Option1Description.TabIndex = 4;
			// 
			// linkLabel_Link1
			// 
			this.linkLabel_Link1.CSSClass = "font12 colormain";
			this.linkLabel_Link1.Location = new System.Drawing.Point(225, 420);
			this.linkLabel_Link1.Name = "linkLabel_Link1";
			this.linkLabel_Link1.Size = new System.Drawing.Size(513, 30);
			this.linkLabel_Link1.TabIndex = 5;
			// 
			// linkLabel_Link2
			// 
			this.linkLabel_Link2.CSSClass = "font12 colormain";
			this.linkLabel_Link2.Location = new System.Drawing.Point(225, 455);
			this.linkLabel_Link2.Name = "linkLabel_Link2";
			this.linkLabel_Link2.Size = new System.Drawing.Size(513, 30);
			this.linkLabel_Link2.TabIndex = 6;
			// 
			// DlgWelcome
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.linkLabel_Link2);
			this.Controls.Add(this.linkLabel_Link1);
			this.Controls.Add(this.label_Option1Description);
			this.Controls.Add(this.checkBox_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Controls.Add(this.label_Heading2);
			this.Name = "DlgWelcome";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgWelcome_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Heading2, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.linkLabel_Link1, 0);
			this.Controls.SetChildIndex(this.linkLabel_Link2, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
