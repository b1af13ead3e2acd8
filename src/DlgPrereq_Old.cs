using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The older prerequisites page: the same list, with the heading in m_strHeader and the
	/// overall status as text ("success", "info", "warning", anything else an error).
	/// </summary>
	public class DlgPrereq_Old : DlgPrerequisites
	{
		public string m_strHeader;
		public string m_strOverallStatus;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DlgPrereq_Old()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strHeader = "";
			this.m_strOverallStatus = "";
		}

		/// <summary>
		/// Turns the header and status text into the newer page's fields, then sets the page up as
		/// that one does. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			m_strHeading = m_strHeader;

			if (m_strOverallStatus == "success")
				m_eOverallStatus = OverallStatus.Success;
			else if (m_strOverallStatus == "info")
				m_eOverallStatus = OverallStatus.Info;
			else if (m_strOverallStatus == "warning")
				m_eOverallStatus = OverallStatus.Warning;
			else
				m_eOverallStatus = OverallStatus.Error;

			return base.InitDialogInstance();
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
			this.SuspendLayout();
			// 
			// DlgPrereq_Old
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Name = "DlgPrereq_Old";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
