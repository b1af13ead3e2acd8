using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Dlg2Textboxes with a second explanation under the text boxes.
	/// </summary>
	public class Dlg2Textboxes_2 : Dlg2Textboxes
	{
		public string m_strExplanation2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation2;

		public Dlg2Textboxes_2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation2 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			label_Explanation2.Text = m_strExplanation2;

			return iRet;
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
			this.label_Explanation2 = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Explanation2
			// 
			this.label_Explanation2.CSSClass = "font12 colormain";
			this.label_Explanation2.Location = new System.Drawing.Point(225, 265);
			this.label_Explanation2.Name = "label_Explanation2";
			this.label_Explanation2.Size = new System.Drawing.Size(513, 60);
			this.label_Explanation2.TabIndex = 31;
			// 
			// Dlg2Textboxes_2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Explanation2);
			this.Name = "Dlg2Textboxes_2";
			this.Controls.SetChildIndex(this.label_Explanation2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
