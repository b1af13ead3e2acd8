/*
 * Drives one wizard page of five check boxes, each with a comment label under it. The caller sets
 * the public fields and calls InitDialogInstance, which runs the template setup and then copies
 * captions, comments, checked flags and disabled flags into the five box and label pairs. The
 * caller then shows the page. When the page closes by any route, the FormClosing handler copies
 * only the checked state back into m_bOption1 to m_bOption5. Captions, comments and disable flags
 * go one way only.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with five check boxes, each with a comment under it and able to be disabled.
	/// </summary>
	public class Dlg5Checkboxes : Dlg_Template
	{
		/// <summary>
		/// Inputs read by InitDialogInstance; the m_bOptionN fields are also outputs, rewritten
		/// from the boxes when the page closes.
		/// </summary>
		public string m_strExplanation;
		public string m_strOption1Caption;
		public string m_strOption1Comment;
		public bool m_bOption1;
		public bool m_bDisableOption1;
		public string m_strOption2Caption;
		public string m_strOption2Comment;
		public bool m_bOption2;
		public bool m_bDisableOption2;
		public string m_strOption3Caption;
		public string m_strOption3Comment;
		public bool m_bOption3;
		public bool m_bDisableOption3;
		public string m_strOption4Caption;
		public string m_strOption4Comment;
		public bool m_bOption4;
		public bool m_bDisableOption4;
		public string m_strOption5Caption;
		public string m_strOption5Comment;
		public bool m_bOption5;
		public bool m_bDisableOption5;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPCheckBox checkBox_Option1;
		private IPLabel label_Option1Comment;
		private IPCheckBox checkBox_Option2;
		private IPLabel label_Option2Comment;
		private IPCheckBox checkBox_Option3;
		private IPLabel label_Option3Comment;
		private IPCheckBox checkBox_Option4;
		private IPLabel label_Option4Comment;
		private IPCheckBox checkBox_Option5;
		private IPLabel label_Option5Comment;

		public Dlg5Checkboxes()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			// Empty rather than null, because InitDialogInstance reads the Length of each caption,
			// which throws on null.
			this.m_strOption1Caption = "";
			this.m_strOption1Comment = "";
			this.m_bOption1 = false;
			this.m_bDisableOption1 = false;
			this.m_strOption2Caption = "";
			this.m_strOption2Comment = "";
			this.m_bOption2 = false;
			this.m_bDisableOption2 = false;
			this.m_strOption3Caption = "";
			this.m_strOption3Comment = "";
			this.m_bOption3 = false;
			this.m_bDisableOption3 = false;
			this.m_strOption4Caption = "";
			this.m_strOption4Comment = "";
			this.m_bOption4 = false;
			this.m_bDisableOption4 = false;
			this.m_strOption5Caption = "";
			this.m_strOption5Comment = "";
			this.m_bOption5 = false;
			this.m_bDisableOption5 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			// The base template setup runs before this page's own controls are filled.
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// Six parallel arrays share one index per option. The initializers copy the field
			// values as they are now, so a field changed after this call does not reach its
			// control until InitDialogInstance runs again.
			IPCheckBox[] aCheckBoxes = { checkBox_Option1, checkBox_Option2, checkBox_Option3, checkBox_Option4, checkBox_Option5 };
			IPLabel[] aCommentLabels = { label_Option1Comment, label_Option2Comment, label_Option3Comment, label_Option4Comment, label_Option5Comment };
			string[] aCaptions = { m_strOption1Caption, m_strOption2Caption, m_strOption3Caption, m_strOption4Caption, m_strOption5Caption };
			string[] aComments = { m_strOption1Comment, m_strOption2Comment, m_strOption3Comment, m_strOption4Comment, m_strOption5Comment };
			bool[] aChecked = { m_bOption1, m_bOption2, m_bOption3, m_bOption4, m_bOption5 };
			bool[] aDisabled = { m_bDisableOption1, m_bDisableOption2, m_bDisableOption3, m_bDisableOption4, m_bDisableOption5 };

			for (int i = 0; i < aCheckBoxes.Length; i++)
			{
				// A box without a caption is hidden with its comment; its value comes back as it
				// went in.
				aCheckBoxes[i].Visible = (aCaptions[i].Length > 0);
				// Example: a caption of "" with a comment of "Needs restart" hides both the box
				// and the comment, though the comment text is still assigned.
				aCommentLabels[i].Visible = (aCaptions[i].Length > 0);
				aCheckBoxes[i].Text = aCaptions[i];
				aCommentLabels[i].Text = aComments[i];
				// Checked and Enabled are set even for hidden boxes, so the preset value is what
				// FormClosing reads back.
				aCheckBoxes[i].Checked = aChecked[i];
				// A disabled box stays visible with its preset check mark, but the user cannot
				// change it.
				aCheckBoxes[i].Enabled = !aDisabled[i];
			}

			return iRet;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also hand back the boxes' state.
		/// </summary>
		private void Dlg5Checkboxes_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Reads the controls directly, not the arrays, which hold only the values copied when
			// the page was set up.
			m_bOption1 = checkBox_Option1.Checked;
			m_bOption2 = checkBox_Option2.Checked;
			m_bOption3 = checkBox_Option3.Checked;
			m_bOption4 = checkBox_Option4.Checked;
			m_bOption5 = checkBox_Option5.Checked;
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
			this.label_Option1Comment = new IPLabel();
			this.checkBox_Option2 = new IPCheckBox();
			this.label_Option2Comment = new IPLabel();
			this.checkBox_Option3 = new IPCheckBox();
			this.label_Option3Comment = new IPLabel();
			this.checkBox_Option4 = new IPCheckBox();
			this.label_Option4Comment = new IPLabel();
			this.checkBox_Option5 = new IPCheckBox();
			this.label_Option5Comment = new IPLabel();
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
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 160);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option1.TabIndex = 4;
			this.checkBox_Option1.Text = "Option 1";
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Option1Comment
			// 
			this.label_Option1Comment.CSSClass = "font12 colormain";
			this.label_Option1Comment.Location = new System.Drawing.Point(243, 183);
			this.label_Option1Comment.Name = "label_Option1Comment";
			this.label_Option1Comment.Size = new System.Drawing.Size(495, 36);
			this.label_Option1Comment.TabIndex = 31;
			// 
			// checkBox_Option2
			// 
			this.checkBox_Option2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option2.IPUseCustom = false;
			this.checkBox_Option2.Location = new System.Drawing.Point(225, 225);
			this.checkBox_Option2.Name = "checkBox_Option2";
			this.checkBox_Option2.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option2.TabIndex = 5;
			this.checkBox_Option2.Text = "Option 2";
			this.checkBox_Option2.UseVisualStyleBackColor = true;
			// 
			// label_Option2Comment
			// 
			this.label_Option2Comment.CSSClass = "font12 colormain";
			this.label_Option2Comment.Location = new System.Drawing.Point(243, 248);
			this.label_Option2Comment.Name = "label_Option2Comment";
			this.label_Option2Comment.Size = new System.Drawing.Size(495, 36);
			this.label_Option2Comment.TabIndex = 32;
			// 
			// checkBox_Option3
			// 
			this.checkBox_Option3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option3.IPUseCustom = false;
			this.checkBox_Option3.Location = new System.Drawing.Point(225, 290);
			this.checkBox_Option3.Name = "checkBox_Option3";
			this.checkBox_Option3.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option3.TabIndex = 6;
			this.checkBox_Option3.Text = "Option 3";
			this.checkBox_Option3.UseVisualStyleBackColor = true;
			// 
			// label_Option3Comment
			// 
			this.label_Option3Comment.CSSClass = "font12 colormain";
			this.label_Option3Comment.Location = new System.Drawing.Point(243, 313);
			this.label_Option3Comment.Name = "label_Option3Comment";
			this.label_Option3Comment.Size = new System.Drawing.Size(495, 36);
			this.label_Option3Comment.TabIndex = 33;
			// 
			// checkBox_Option4
			// 
			this.checkBox_Option4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option4.IPUseCustom = false;
			this.checkBox_Option4.Location = new System.Drawing.Point(225, 355);
			this.checkBox_Option4.Name = "checkBox_Option4";
			this.checkBox_Option4.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option4.TabIndex = 7;
			this.checkBox_Option4.Text = "Option 4";
			this.checkBox_Option4.UseVisualStyleBackColor = true;
			// 
			// label_Option4Comment
			// 
			this.label_Option4Comment.CSSClass = "font12 colormain";
			this.label_Option4Comment.Location = new System.Drawing.Point(243, 378);
			this.label_Option4Comment.Name = "label_Option4Comment";
			this.label_Option4Comment.Size = new System.Drawing.Size(495, 36);
			this.label_Option4Comment.TabIndex = 34;
			// 
			// checkBox_Option5
			// 
			this.checkBox_Option5.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option5.IPUseCustom = false;
			this.checkBox_Option5.Location = new System.Drawing.Point(225, 420);
			this.checkBox_Option5.Name = "checkBox_Option5";
			this.checkBox_Option5.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option5.TabIndex = 8;
			this.checkBox_Option5.Text = "Option 5";
			this.checkBox_Option5.UseVisualStyleBackColor = true;
			// 
			// label_Option5Comment
			// 
			this.label_Option5Comment.CSSClass = "font12 colormain";
			this.label_Option5Comment.Location = new System.Drawing.Point(243, 443);
			this.label_Option5Comment.Name = "label_Option5Comment";
			this.label_Option5Comment.Size = new System.Drawing.Size(495, 36);
			this.label_Option5Comment.TabIndex = 35;
			// 
			// Dlg5Checkboxes
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Option5Comment);
			this.Controls.Add(this.checkBox_Option5);
			this.Controls.Add(this.label_Option4Comment);
			this.Controls.Add(this.checkBox_Option4);
			this.Controls.Add(this.label_Option3Comment);
			this.Controls.Add(this.checkBox_Option3);
			this.Controls.Add(this.label_Option2Comment);
			this.Controls.Add(this.checkBox_Option2);
			this.Controls.Add(this.label_Option1Comment);
			this.Controls.Add(this.checkBox_Option1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg5Checkboxes";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg5Checkboxes_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.label_Option1Comment, 0);
			this.Controls.SetChildIndex(this.checkBox_Option2, 0);
			this.Controls.SetChildIndex(this.label_Option2Comment, 0);
			this.Controls.SetChildIndex(this.checkBox_Option3, 0);
			this.Controls.SetChildIndex(this.label_Option3Comment, 0);
			this.Controls.SetChildIndex(this.checkBox_Option4, 0);
			this.Controls.SetChildIndex(this.label_Option4Comment, 0);
			this.Controls.SetChildIndex(this.checkBox_Option5, 0);
			this.Controls.SetChildIndex(this.label_Option5Comment, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
