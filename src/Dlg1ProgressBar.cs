/*
 * Shows a wait page whose two texts come from public fields that the caller sets before
 * InitDialogInstance copies them into labels. The marquee-style bar animates by itself, so nothing
 * here updates it after the layout is built.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// "Please wait" page: an explanation and a status line over a progress bar that runs until
	/// the page closes.
	/// </summary>
	public class Dlg1ProgressBar : Dlg_Template
	{
		/// <summary>
		/// Read only by InitDialogInstance, so a change made after that call does not reach the
		/// labels.
		/// </summary>
		public string m_strExplanation;
		public string m_strStatus;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Status;
		private System.Windows.Forms.ProgressBar progressBar_Wait;

		public Dlg1ProgressBar()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strStatus = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Status.Text = m_strStatus;

			return 0;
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
			this.label_Status = new IPLabel();
			this.progressBar_Wait = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 130);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 60);
			this.label_Explanation.TabIndex = 1;
			// 
			// label_Status
			// 
			this.label_Status.CSSClass = "font12 colormain";
			this.label_Status.Location = new System.Drawing.Point(225, 250);
			this.label_Status.Name = "label_Status";
			this.label_Status.Size = new System.Drawing.Size(513, 40);
			this.label_Status.TabIndex = 2;
			this.label_Status.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// progressBar_Wait
			// 
			this.progressBar_Wait.Location = new System.Drawing.Point(225, 295);
			this.progressBar_Wait.MarqueeAnimationSpeed = 50;
			this.progressBar_Wait.Name = "progressBar_Wait";
			this.progressBar_Wait.Size = new System.Drawing.Size(513, 20);
			this.progressBar_Wait.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.progressBar_Wait.TabIndex = 3;
			// 
			// Dlg1ProgressBar
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.progressBar_Wait);
			this.Controls.Add(this.label_Status);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg1ProgressBar";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Status, 0);
			this.Controls.SetChildIndex(this.progressBar_Wait, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
