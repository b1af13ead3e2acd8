using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The text-only page with every web address (http:// or https:// up to the next blank, less
	/// trailing punctuation) in its explanation made a link that opens when clicked. A link that
	/// fails to open leaves the reason in m_strErrorMsg, which the caller reads after the page
	/// closes.
	/// </summary>
	public class Dlg1LinkText : DlgTextOnly
	{
		private static readonly Regex regexWebAddress = new Regex(@"https?://\S*[^\s.,;:!?)'""]");

		public Dlg1LinkText()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			foreach (Match match in regexWebAddress.Matches(m_strExplanation))
				linkLabel_Explanation.Links.Add(match.Index, match.Length, match.Value);

			return iRet;
		}

		private void linkLabel_Explanation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string strURL = (string)e.Link.LinkData;
			try
			{
				Process.Start(strURL);
			}
			catch (Exception x)
			{
				m_strErrorMsg = "Failed to open '" + strURL + "': " + x.Message;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// linkLabel_Explanation
			// 
			this.linkLabel_Explanation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Explanation_LinkClicked);
			// 
			// Dlg1LinkText
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Name = "Dlg1LinkText";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
