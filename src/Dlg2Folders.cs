/*
 * Collects two folder paths. The caller sets texts, optional maximum lengths and starting folders
 * in public fields, and InitDialogInstance applies them to the two label, box and button groups.
 * Each Browse click hands its own box to the shared Helper_BrowseFolder, and the closing handler
 * copies both boxes back into m_strFolder1 and m_strFolder2. Both groups go through the same steps
 * and differ only in which controls and fields they use.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page asking for two folders, each with a captioned text box and a Browse button that
	/// opens a folder chooser and puts the choice in its box.
	/// </summary>
	public class Dlg2Folders : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strTextbox1Caption;
		/// <summary>
		/// Passed as text to Helper_SetMaxLength rather than parsed here, so the forms it accepts
		/// are those that helper accepts.
		/// </summary>
		public string m_strTextbox1MaxLength;
		public string m_strBrowseButton1Caption;
		public string m_strFolder1;
		public string m_strTextbox2Caption;
		public string m_strTextbox2MaxLength;
		public string m_strBrowseButton2Caption;
		public string m_strFolder2;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Folder1;
		private IPTextBox textBox_Folder1;
		private System.Windows.Forms.Button button_Browse1;
		private IPLabel label_Folder2;
		private IPTextBox textBox_Folder2;
		private System.Windows.Forms.Button button_Browse2;

		public Dlg2Folders()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox1MaxLength = "";
			this.m_strBrowseButton1Caption = "";
			this.m_strFolder1 = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox2MaxLength = "";
			this.m_strBrowseButton2Caption = "";
			this.m_strFolder2 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// Empty caption strings keep the designer texts "Folder:" and "Browse...".
			if (m_strTextbox1Caption.Length > 0)
				label_Folder1.Text = m_strTextbox1Caption;
			if (m_strBrowseButton1Caption.Length > 0)
				button_Browse1.Text = m_strBrowseButton1Caption;
			Helper_SetMaxLength(textBox_Folder1, m_strTextbox1MaxLength);
			textBox_Folder1.Text = m_strFolder1;

			if (m_strTextbox2Caption.Length > 0)
				label_Folder2.Text = m_strTextbox2Caption;
			if (m_strBrowseButton2Caption.Length > 0)
				button_Browse2.Text = m_strBrowseButton2Caption;
			Helper_SetMaxLength(textBox_Folder2, m_strTextbox2MaxLength);
			textBox_Folder2.Text = m_strFolder2;

			return 0;
		}

		private void button_Browse1_Click(object sender, EventArgs e)
		{
			// Passing textBox_Folder1 is what ties this button to the first folder; the second
			// handler differs only in the box it passes.
			Helper_BrowseFolder(this, textBox_Folder1);
		}

		private void button_Browse2_Click(object sender, EventArgs e)
		{
			Helper_BrowseFolder(this, textBox_Folder2);
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also return both boxes' folders.
		/// </summary>
		private void Dlg2Folders_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Both paths are taken exactly as typed, with no check here that the folders exist, so
			// callers get whatever text is in the boxes, including an empty string.
			m_strFolder1 = textBox_Folder1.Text;
			m_strFolder2 = textBox_Folder2.Text;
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
			this.label_Folder1 = new IPLabel();
			this.textBox_Folder1 = new IPTextBox();
			this.button_Browse1 = new System.Windows.Forms.Button();
			this.label_Folder2 = new IPLabel();
			this.textBox_Folder2 = new IPTextBox();
			this.button_Browse2 = new System.Windows.Forms.Button();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 110);
			this.label_Explanation.TabIndex = 28;
			// 
			// label_Folder1
			// 
			this.label_Folder1.CSSClass = "font12 colormain";
			this.label_Folder1.Location = new System.Drawing.Point(225, 235);
			this.label_Folder1.Name = "label_Folder1";
			this.label_Folder1.Size = new System.Drawing.Size(513, 15);
			this.label_Folder1.TabIndex = 29;
			this.label_Folder1.Text = "Folder:";
			this.label_Folder1.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Folder1
			// 
			this.textBox_Folder1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Folder1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Folder1.IPUseCustom = false;
			this.textBox_Folder1.Location = new System.Drawing.Point(225, 254);
			this.textBox_Folder1.Name = "textBox_Folder1";
			this.textBox_Folder1.Size = new System.Drawing.Size(398, 21);
			this.textBox_Folder1.TabIndex = 4;
			// 
			// button_Browse1
			// 
			this.button_Browse1.BackColor = System.Drawing.Color.White;
			this.button_Browse1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Browse1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Browse1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Browse1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Browse1.Location = new System.Drawing.Point(628, 250);
			this.button_Browse1.Name = "button_Browse1";
			this.button_Browse1.Size = new System.Drawing.Size(110, 28);
			this.button_Browse1.TabIndex = 5;
			this.button_Browse1.Text = "Browse...";
			this.button_Browse1.UseVisualStyleBackColor = false;
			this.button_Browse1.Click += new System.EventHandler(this.button_Browse1_Click);
			// 
			// label_Folder2
			// 
			this.label_Folder2.CSSClass = "font12 colormain";
			this.label_Folder2.Location = new System.Drawing.Point(225, 300);
			this.label_Folder2.Name = "label_Folder2";
			this.label_Folder2.Size = new System.Drawing.Size(513, 15);
			this.label_Folder2.TabIndex = 30;
			this.label_Folder2.Text = "Folder:";
			this.label_Folder2.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Folder2
			// 
			this.textBox_Folder2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Folder2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Folder2.IPUseCustom = false;
			this.textBox_Folder2.Location = new System.Drawing.Point(225, 319);
			this.textBox_Folder2.Name = "textBox_Folder2";
			this.textBox_Folder2.Size = new System.Drawing.Size(398, 21);
			this.textBox_Folder2.TabIndex = 6;
			// 
			// button_Browse2
			// 
			this.button_Browse2.BackColor = System.Drawing.Color.White;
			this.button_Browse2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Browse2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Browse2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Browse2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Browse2.Location = new System.Drawing.Point(628, 315);
			this.button_Browse2.Name = "button_Browse2";
			this.button_Browse2.Size = new System.Drawing.Size(110, 28);
			this.button_Browse2.TabIndex = 7;
			this.button_Browse2.Text = "Browse...";
			this.button_Browse2.UseVisualStyleBackColor = false;
			this.button_Browse2.Click += new System.EventHandler(this.button_Browse2_Click);
			// 
			// Dlg2Folders
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Browse2);
			this.Controls.Add(this.textBox_Folder2);
			this.Controls.Add(this.label_Folder2);
			this.Controls.Add(this.button_Browse1);
			this.Controls.Add(this.textBox_Folder1);
			this.Controls.Add(this.label_Folder1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg2Folders";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg2Folders_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Folder1, 0);
			this.Controls.SetChildIndex(this.textBox_Folder1, 0);
			this.Controls.SetChildIndex(this.button_Browse1, 0);
			this.Controls.SetChildIndex(this.label_Folder2, 0);
			this.Controls.SetChildIndex(this.textBox_Folder2, 0);
			this.Controls.SetChildIndex(this.button_Browse2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
