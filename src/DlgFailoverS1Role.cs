/*
 * Adds a description label under each of the two options of the failover page it extends. Callers
 * set the two public description strings, then call InitDialogInstance, which runs the base setup
 * before copying the strings into the labels.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The failover page with a description under each of its two options.
	/// </summary>
	public class DlgFailoverS1Role : DlgFailoverScenario
	{
		public string m_strOption1Description;
		public string m_strOption2Description;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Option1Description;
		private IPLabel label_Option2Description;

		public DlgFailoverS1Role()
		{
			InitializeComponent();

			// Both descriptions start empty, so a label left unset by the caller shows no text.
			this.m_strOption1Description = "";
			this.m_strOption2Description = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			// The base setup runs first and its return value is not used; this method returns 0
			// whatever the base reports.
			base.InitDialogInstance();

			label_Option1Description.Text = m_strOption1Description;
			label_Option2Description.Text = m_strOption2Description;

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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Option1Description = new IPLabel();
			this.label_Option2Description = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Option1Description
			// 
			this.label_Option1Description.CSSClass = "font12 colormain";
			this.label_Option1Description.Location = new System.Drawing.Point(240, 223);
			this.label_Option1Description.Name = "label_Option1Description";
			this.label_Option1Description.Size = new System.Drawing.Size(498, 45);
			this.label_Option1Description.TabIndex = 32;
			// 
			// label_Option2Description
			// 
			this.label_Option2Description.CSSClass = "font12 colormain";
			this.label_Option2Description.Location = new System.Drawing.Point(240, 298);
			this.label_Option2Description.Name = "label_Option2Description";
			this.label_Option2Description.Size = new System.Drawing.Size(498, 45);
			this.label_Option2Description.TabIndex = 33;
			// 
			// DlgFailoverS1Role
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Option2Description);
			this.Controls.Add(this.label_Option1Description);
			this.Name = "DlgFailoverS1Role";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Option1Description, 0);
			this.Controls.SetChildIndex(this.label_Option2Description, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
