/*
 * Shows a wizard page that asks for one file path. The caller fills the public fields, calls
 * InitDialogInstance to copy them into the label, caption, button and text box, then shows the
 * form. Browse hands the text box and filter to the shared file chooser helper. On closing, the
 * box's text is written back to m_strFile for the caller to read.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page asking for one file: an explanation, a captioned text box and a Browse button
	/// that opens a file chooser and puts the choice in the box.
	/// </summary>
	public class Dlg1File : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strTextboxCaption;
		/// <summary>
		/// Kept as text and handed to Helper_SetMaxLength together with the text box.
		/// </summary>
		public string m_strTextboxMaxLength;
		public string m_strBrowseButtonCaption;
		/// <summary>
		/// Passed unchanged to the file chooser as its filter.
		/// </summary>
		public string m_strFileBrowseFilter;
		/// <summary>
		/// Read into the box by InitDialogInstance, then overwritten on close with whatever the box
		/// holds, typed or browsed.
		/// </summary>
		public string m_strFile;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_File;
		private IPTextBox textBox_File;
		private System.Windows.Forms.Button button_Browse;

		public Dlg1File()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strTextboxCaption = "";
			this.m_strTextboxMaxLength = "";
			this.m_strBrowseButtonCaption = "";
			this.m_strFileBrowseFilter = "";
			this.m_strFile = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			// Empty captions leave the designer texts "File:" and "Browse..." in place.
			if (m_strTextboxCaption.Length > 0)
				label_File.Text = m_strTextboxCaption;
			if (m_strBrowseButtonCaption.Length > 0)
				button_Browse.Text = m_strBrowseButtonCaption;
			Helper_SetMaxLength(textBox_File, m_strTextboxMaxLength);
			// The box is filled after the length limit is applied.
			textBox_File.Text = m_strFile;

			return 0;
		}

		/// <summary>
		/// Opens the file chooser with m_strFileBrowseFilter, as given, at the box's file; OK puts
		/// the chosen file in the box.
		/// </summary>
		private void button_Browse_Click(object sender, EventArgs e)
		{
			Helper_BrowseFile(this, textBox_File, m_strFileBrowseFilter);
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back also return the box's file.
		/// </summary>
		private void Dlg1File_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strFile = textBox_File.Text;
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
			this.label_File = new IPLabel();
			this.textBox_File = new IPTextBox();
			this.button_Browse = new System.Windows.Forms.Button();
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
			// label_File
			// 
			this.label_File.CSSClass = "font12 colormain";
			this.label_File.Location = new System.Drawing.Point(225, 235);
			this.label_File.Name = "label_File";
			this.label_File.Size = new System.Drawing.Size(513, 15);
			this.label_File.TabIndex = 29;
			this.label_File.Text = "File:";
			this.label_File.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_File
			// 
			this.textBox_File.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_File.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_File.IPUseCustom = false;
			this.textBox_File.Location = new System.Drawing.Point(225, 254);
			this.textBox_File.Name = "textBox_File";
			this.textBox_File.Size = new System.Drawing.Size(398, 21);
			this.textBox_File.TabIndex = 4;
			// 
			// button_Browse
			// 
			this.button_Browse.BackColor = System.Drawing.Color.White;
			this.button_Browse.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Browse.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Browse.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Browse.Location = new System.Drawing.Point(628, 250);
			this.button_Browse.Name = "button_Browse";
			this.button_Browse.Size = new System.Drawing.Size(110, 28);
			this.button_Browse.TabIndex = 5;
			this.button_Browse.Text = "Browse...";
			this.button_Browse.UseVisualStyleBackColor = false;
			this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
			// 
			// Dlg1File
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Browse);
			this.Controls.Add(this.textBox_File);
			this.Controls.Add(this.label_File);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg1File";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg1File_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_File, 0);
			this.Controls.SetChildIndex(this.textBox_File, 0);
			this.Controls.SetChildIndex(this.button_Browse, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
