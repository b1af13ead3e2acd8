/*
 * Turns a caller-filled overall status, explanation and multi-line status string into a static
 * result page. The caller sets the public fields and then calls InitDialogInstance, which maps
 * each status through Helper_GetStatusImage and Helper_GetStatusColor and adds one icon and label
 * row per line to the scrolling panel. The page runs no checks of its own: Revalidate only ends it
 * with Retry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page listing the prerequisites and their status under an overall status image and
	/// message, with a revalidate button that closes the page with Retry.
	/// </summary>
	public class DlgPrerequisites : Dlg_Template
	{
		/// <summary>
		/// The values are the 4-character status codes of m_strPrereqInfo (0001 to 0004).
		/// </summary>
		public enum OverallStatus
		{
			/// <summary>
			/// Values must stay 1 to 4 with Success lowest and Error highest, since
			/// InitDialogInstance accepts a parsed code only between those two.
			/// </summary>
			Success = 1,
			Info = 2,
			Warning = 3,
			Error = 4,
		}

		/// <summary>
		/// Sets the top image and the explanation color; it starts as Error until the caller sets
		/// it.
		/// </summary>
		public OverallStatus m_eOverallStatus;
		public string m_strExplanation;
		public string m_strPrereqInfo;
		public string m_strRevalidateButtonCaption;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBox_OverallStatus;
		private IPLabel label_Explanation;
		private System.Windows.Forms.Panel panel_Prereqs;
		private System.Windows.Forms.Button button_Revalidate;

		public DlgPrerequisites()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_eOverallStatus = OverallStatus.Error;
			// Empty defaults let InitDialogInstance run with nothing set: the label is blank, the
			// button keeps its caption and no rows are added.
			this.m_strExplanation = "";
			this.m_strPrereqInfo = "";
			this.m_strRevalidateButtonCaption = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. m_strPrereqInfo holds
		/// one prerequisite a line, its 4-character status code (0001 success, 0002 info, 0003
		/// warning, 0004 error) followed by its text, e.g. "0001.NET Framework 4.8". A line
		/// without a known code is listed as an error and named in m_strErrorMsg. Always
		/// returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			pictureBox_OverallStatus.Image = Helper_GetStatusImage(m_eOverallStatus);
			label_Explanation.Text = m_strExplanation;
			label_Explanation.ForeColor = Helper_GetStatusColor(m_eOverallStatus);

			// An empty caption keeps the designer's "Revalidate".
			if (m_strRevalidateButtonCaption.Length > 0)
				button_Revalidate.Text = m_strRevalidateButtonCaption;

			int iEntry = 0;
			// Splitting on both CR and LF and dropping empty entries treats CRLF, LF and blank
			// lines alike. A line of only spaces survives and fails the code check.
			foreach (string strLine in m_strPrereqInfo.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int iStatus;
				string strText;
				// For example, "0003Disk space low" parses to 3 and shows "Disk space low" with
				// the warning image and color. "abc" is too short and becomes an error row with
				// the whole line as its text.
				if (strLine.Length >= 4 && int.TryParse(strLine.Substring(0, 4), out iStatus) &&
					iStatus >= (int)OverallStatus.Success && iStatus <= (int)OverallStatus.Error)
				{
					strText = strLine.Substring(4).Trim();
				}
				else
				{
					// Each unknown line overwrites the message, so only the last such line stays
					// named.
					m_strErrorMsg = "Unknown prerequisite status code: " + strLine;
					iStatus = (int)OverallStatus.Error;
					strText = strLine;
				}

				iEntry++;
				// Rows step 26 pixels, a 20-pixel icon plus a 6-pixel gap, so the third row starts
				// at 52. The 275-pixel panel scrolls from the eleventh row on, whose bottom is
				// 280.
				int iTop = (iEntry - 1) * 26;
				PictureBox pictureBox_Prereq = new PictureBox();
				pictureBox_Prereq.Image = Helper_GetStatusImage((OverallStatus)iStatus);
				pictureBox_Prereq.Location = new Point(0, iTop);
				pictureBox_Prereq.Name = "pictureBox_Prereq" + iEntry;
				pictureBox_Prereq.Size = new Size(20, 20);
				IPLabel label_Prereq = new IPLabel();
				label_Prereq.CSSClass = "font12 colormain";
				label_Prereq.Location = new Point(28, iTop);
				label_Prereq.Name = "label_Prereq" + iEntry;
				label_Prereq.Size = new Size(465, 20);
				label_Prereq.Text = strText;
				label_Prereq.ForeColor = Helper_GetStatusColor((OverallStatus)iStatus);
				label_Prereq.VerticalTextAlign = IPLabel.TextAlign.middle;
				// Rows are added without clearing the panel, so each call appends another full
				// set.
				panel_Prereqs.Controls.Add(pictureBox_Prereq);
				panel_Prereqs.Controls.Add(label_Prereq);
			}

			return iRet;
		}

		/// <summary>
		/// The status art is a blank placeholder; info shares the success image.
		/// </summary>
		private static Bitmap Helper_GetStatusImage(OverallStatus eStatus)
		{
			if (eStatus == OverallStatus.Warning)
				return Properties.Resources.I_CompletewErrors_20;
			if (eStatus == OverallStatus.Error)
				return Properties.Resources.I_Failed_20;
			return Properties.Resources.I_SuccessGreen_20;
		}

		private static Color Helper_GetStatusColor(OverallStatus eStatus)
		{
			// Anything other than Success, Info or Warning falls through to the last color, so
			// Error and any other value share it. Info uses the same color as the Next button's
			// border.
			if (eStatus == OverallStatus.Success)
				return Color.FromArgb(0, 128, 0);
			if (eStatus == OverallStatus.Info)
				return Color.FromArgb(0, 123, 137);
			if (eStatus == OverallStatus.Warning)
				return Color.FromArgb(204, 122, 0);
			return Color.FromArgb(192, 0, 0);
		}

		private void button_Revalidate_Click(object sender, EventArgs e)
		{
			// Setting DialogResult ends a modal ShowDialog, which then returns Retry to its
			// caller.
			this.DialogResult = DialogResult.Retry;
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
		private void InitializeComponent()
		{
			this.pictureBox_OverallStatus = new System.Windows.Forms.PictureBox();
			this.label_Explanation = new IPLabel();
			this.panel_Prereqs = new System.Windows.Forms.Panel();
			this.button_Revalidate = new System.Windows.Forms.Button();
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
			// pictureBox_OverallStatus
			// 
			this.pictureBox_OverallStatus.TabStop = false;
			this.pictureBox_OverallStatus.Location = new System.Drawing.Point(225, 113);
			this.pictureBox_OverallStatus.Name = "pictureBox_OverallStatus";
			this.pictureBox_OverallStatus.Size = new System.Drawing.Size(20, 20);
			this.pictureBox_OverallStatus.TabIndex = 1;
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(253, 113);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(485, 50);
			this.label_Explanation.TabIndex = 2;
			// 
			// panel_Prereqs
			// 
			this.panel_Prereqs.AutoScroll = true;
			this.panel_Prereqs.Location = new System.Drawing.Point(225, 175);
			this.panel_Prereqs.Name = "panel_Prereqs";
			this.panel_Prereqs.Size = new System.Drawing.Size(513, 275);
			this.panel_Prereqs.TabIndex = 3;
			// 
			// button_Revalidate
			// 
			this.button_Revalidate.BackColor = System.Drawing.Color.White;
			this.button_Revalidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Revalidate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Revalidate.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Revalidate.Text = "Revalidate";
			this.button_Revalidate.Location = new System.Drawing.Point(225, 460);
			this.button_Revalidate.Name = "button_Revalidate";
			this.button_Revalidate.Size = new System.Drawing.Size(150, 30);
			this.button_Revalidate.TabIndex = 4;
			this.button_Revalidate.UseVisualStyleBackColor = true;
			this.button_Revalidate.Click += new System.EventHandler(this.button_Revalidate_Click);
			// 
			// DlgPrerequisites
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Revalidate);
			this.Controls.Add(this.panel_Prereqs);
			this.Controls.Add(this.label_Explanation);
			this.Controls.Add(this.pictureBox_OverallStatus);
			this.Name = "DlgPrerequisites";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.pictureBox_OverallStatus, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.panel_Prereqs, 0);
			this.Controls.SetChildIndex(this.button_Revalidate, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
