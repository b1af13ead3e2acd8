/*
 * Shows a read-only, scrolling summary between two explanation labels on a wizard page built on
 * Dlg_Template. The caller fills the four public strings and then calls InitDialogInstance, which
 * copies them into the controls. The Save As handler writes the field m_strSummary rather than the
 * box's text, so the file matches the screen only while that field is left unchanged after
 * InitDialogInstance.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The install summary m_strSummary under two explanations, with a Save As button that writes the
	/// summary to the file the user picks.
	/// </summary>
	public class DlgSummaryWithButton : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strExplanation2;
		public string m_strSaveAsButtonCaption;
		public string m_strSummary;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPTextBox textBox_Summary;
		private System.Windows.Forms.Button button_SaveAs;
		private IPLabel label_Explanation2;

		public DlgSummaryWithButton()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strExplanation2 = "";
			this.m_strSaveAsButtonCaption = "";
			this.m_strSummary = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Explanation2.Text = m_strExplanation2;
			textBox_Summary.Text = m_strSummary;
			// An empty caption keeps the designer's "Save As..." text.
			if (m_strSaveAsButtonCaption.Length > 0)
				button_SaveAs.Text = m_strSaveAsButtonCaption;

			return 0;
		}

		/// <summary>
		/// A failed write is shown in a message box and the page stays open.
		/// </summary>
		private void button_SaveAs_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			// Cancelling the file picker returns without writing anything.
			if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				// WriteAllText replaces any existing file of that name.
				File.WriteAllText(saveFileDialog.FileName, m_strSummary);
			}
			catch (Exception ex)
			{
				// The button's current caption titles the error box, so a custom caption set in
				// InitDialogInstance shows here too.
				MessageBox.Show(this, ex.Message, button_SaveAs.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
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
			this.label_Explanation = new IPLabel();
			this.textBox_Summary = new IPTextBox();
			this.button_SaveAs = new System.Windows.Forms.Button();
			this.label_Explanation2 = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 115);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation.TabIndex = 1;
			// 
			// textBox_Summary
			// 
			this.textBox_Summary.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Summary.IPUseCustom = false;
			this.textBox_Summary.Multiline = true;
			this.textBox_Summary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_Summary.ReadOnly = true;
			this.textBox_Summary.BackColor = System.Drawing.Color.White;
			this.textBox_Summary.Location = new System.Drawing.Point(225, 160);
			this.textBox_Summary.Name = "textBox_Summary";
			this.textBox_Summary.Size = new System.Drawing.Size(513, 250);
			this.textBox_Summary.TabIndex = 2;
			// 
			// button_SaveAs
			// 
			this.button_SaveAs.BackColor = System.Drawing.Color.White;
			this.button_SaveAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_SaveAs.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_SaveAs.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_SaveAs.Text = "Save As...";
			this.button_SaveAs.Location = new System.Drawing.Point(225, 418);
			this.button_SaveAs.Name = "button_SaveAs";
			this.button_SaveAs.Size = new System.Drawing.Size(120, 26);
			this.button_SaveAs.TabIndex = 3;
			this.button_SaveAs.UseVisualStyleBackColor = true;
			this.button_SaveAs.Click += new System.EventHandler(this.button_SaveAs_Click);
			// 
			// label_Explanation2
			// 
			this.label_Explanation2.CSSClass = "font12 colormain";
			this.label_Explanation2.Location = new System.Drawing.Point(225, 452);
			this.label_Explanation2.Name = "label_Explanation2";
			this.label_Explanation2.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation2.TabIndex = 4;
			// 
			// DlgSummaryWithButton
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Explanation2);
			this.Controls.Add(this.button_SaveAs);
			this.Controls.Add(this.textBox_Summary);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgSummaryWithButton";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.textBox_Summary, 0);
			this.Controls.SetChildIndex(this.button_SaveAs, 0);
			this.Controls.SetChildIndex(this.label_Explanation2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
