using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Dlg1Textbox with a footnote at the bottom of the page.
	/// </summary>
	public class Dlg1Textbox2 : Dlg1Textbox
	{
		public string m_strFootnote;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Footnote;

		public Dlg1Textbox2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strFootnote = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			label_Footnote.Text = m_strFootnote;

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
			this.label_Footnote = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Footnote
			// 
			this.label_Footnote.CSSClass = "font12 colormain";
			this.label_Footnote.Location = new System.Drawing.Point(225, 455);
			this.label_Footnote.Name = "label_Footnote";
			this.label_Footnote.Size = new System.Drawing.Size(513, 40);
			this.label_Footnote.TabIndex = 31;
			// 
			// Dlg1Textbox2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Footnote);
			this.Name = "Dlg1Textbox2";
			this.Controls.SetChildIndex(this.label_Footnote, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
