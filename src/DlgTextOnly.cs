using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page that shows the explanation alone. The explanation sits in a link label without
	/// links, so Dlg1LinkText can turn its web addresses into links.
	/// </summary>
	public class DlgTextOnly : Dlg_Template
	{
		public string m_strExplanation;

		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.LinkLabel linkLabel_Explanation;

		public DlgTextOnly()
		{
			InitializeComponent();

			this.m_strExplanation = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			linkLabel_Explanation.Text = m_strExplanation;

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
			this.linkLabel_Explanation = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// linkLabel_Explanation
			// 
			this.linkLabel_Explanation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.linkLabel_Explanation.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.linkLabel_Explanation.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.linkLabel_Explanation.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.linkLabel_Explanation.Location = new System.Drawing.Point(225, 130);
			this.linkLabel_Explanation.Name = "linkLabel_Explanation";
			this.linkLabel_Explanation.Size = new System.Drawing.Size(513, 360);
			this.linkLabel_Explanation.TabIndex = 1;
			// 
			// DlgTextOnly
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.linkLabel_Explanation);
			this.Name = "DlgTextOnly";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.linkLabel_Explanation, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
