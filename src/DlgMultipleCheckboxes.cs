using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with one check box per entry of m_strCheckboxesInfo and a Refresh button that
	/// closes the page with DialogResult.Retry.
	/// </summary>
	public class DlgMultipleCheckboxes : Dlg_Template
	{
		public string m_strExplanation;
		/// <summary>
		/// One entry a line in the products-info format (DlgDownloadAndInstallConsts): "ID=..|Name=..",
		/// Name being the box's caption (the ID when it is missing).
		/// </summary>
		public string m_strCheckboxesInfo;
		/// <summary>
		/// The checked IDs as "|id|id|", in and out; "" when none is checked.
		/// </summary>
		public string m_strSelectedCheckboxes;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.Panel panel_Checkboxes;
		private System.Windows.Forms.Button button_Refresh;

		public DlgMultipleCheckboxes()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strCheckboxesInfo = "";
			this.m_strSelectedCheckboxes = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			Helper_AddCheckBoxes(panel_Checkboxes, Helper_ProductsInfoItems(m_strCheckboxesInfo), m_strSelectedCheckboxes);

			return iRet;
		}

		private void button_Refresh_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Retry;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel, Back and Refresh also hand back the selection.
		/// </summary>
		private void DlgMultipleCheckboxes_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strSelectedCheckboxes = Helper_GetCheckedIDs(panel_Checkboxes);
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
			this.panel_Checkboxes = new System.Windows.Forms.Panel();
			this.button_Refresh = new System.Windows.Forms.Button();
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
			// panel_Checkboxes
			// 
			this.panel_Checkboxes.AutoScroll = true;
			this.panel_Checkboxes.Location = new System.Drawing.Point(225, 160);
			this.panel_Checkboxes.Name = "panel_Checkboxes";
			this.panel_Checkboxes.Size = new System.Drawing.Size(513, 285);
			this.panel_Checkboxes.TabIndex = 4;
			// 
			// button_Refresh
			// 
			this.button_Refresh.BackColor = System.Drawing.Color.White;
			this.button_Refresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Refresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Refresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Refresh.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Refresh.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Refresh.Location = new System.Drawing.Point(225, 455);
			this.button_Refresh.Name = "button_Refresh";
			this.button_Refresh.Size = new System.Drawing.Size(110, 30);
			this.button_Refresh.TabIndex = 5;
			this.button_Refresh.Text = "Refresh";
			this.button_Refresh.UseVisualStyleBackColor = false;
			this.button_Refresh.Click += new System.EventHandler(this.button_Refresh_Click);
			// 
			// DlgMultipleCheckboxes
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Refresh);
			this.Controls.Add(this.panel_Checkboxes);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgMultipleCheckboxes";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMultipleCheckboxes_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.panel_Checkboxes, 0);
			this.Controls.SetChildIndex(this.button_Refresh, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
