/*
 * Shows one row per product from the products info and updates those rows as progress messages
 * arrive from another window. InitDialogInstance builds the rows and fills two ID-keyed maps.
 * WndProc takes each WM_COPYDATA, and Helper_ProcessStatusMsg parses its text and finds the row
 * through those maps. The maps and the one detail label are the only state the two paths share, so
 * a message that arrives before InitDialogInstance finds no product and changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Lists the products of m_strProductsInfo, each with its status (m_strQueued at first) and a
	/// progress bar. The download code reports progress with WM_COPYDATA (dwData 25) carrying
	/// "StatusType=DownloadProgress|ProductID=..|DownloadProgress=percent|ProductDetailMsg=.." or
	/// "StatusType=DownloadCancel|ProductID=..|..". Cancel writes m_strCancelNotifyFile, which the
	/// download code polls.
	/// </summary>
	public class DlgDownloadAndInstallProgress : Dlg_Template
	{
		/// <summary>
		/// WndProc parses only messages whose dwData equals this; any other WM_COPYDATA is still
		/// answered with 1 and never reaches the base class.
		/// </summary>
		private const int COPYDATA_ID_STATUS = 25;
		private const string STATUS_TYPE = "StatusType";
		/// <summary>
		/// Holds the same text as STATUS_PROGRESS, but this one is matched against the StatusType
		/// value and that one names the field that holds the percent.
		/// </summary>
		private const string STATUS_TYPE_PROGRESS = "DownloadProgress";
		private const string STATUS_TYPE_CANCEL = "DownloadCancel";
		private const string STATUS_PRODUCT_ID = "ProductID";
		private const string STATUS_PROGRESS = "DownloadProgress";
		private const string STATUS_DETAIL_MSG = "ProductDetailMsg";

		public string m_strExplanation;
		public string m_strCancelNotifyFile;
		public string m_strQueued;
		public string m_strDownloading;
		public string m_strInstalling;
		public string m_strCancelled;
		public string m_strProductsInfo;

		/// <summary>
		/// Both maps are filled together with the same keys, so Helper_ProcessStatusMsg checks only
		/// the labels map before indexing the progress bars.
		/// </summary>
		private Dictionary<string, IPLabel> m_dictStatusLabels;
		private Dictionary<string, ProgressBar> m_dictProgressBars;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.Panel panel_Products;
		private IPLabel label_Detail;

		public DlgDownloadAndInstallProgress()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strCancelNotifyFile = "";
			this.m_strQueued = "Queued";
			this.m_strDownloading = "Downloading";
			this.m_strInstalling = "Installing";
			this.m_strCancelled = "Cancelled";
			this.m_strProductsInfo = "";
			this.m_dictStatusLabels = new Dictionary<string, IPLabel>();
			this.m_dictProgressBars = new Dictionary<string, ProgressBar>();
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// Clearing first lets a repeat call rebuild the list instead of stacking new rows
			// below the old ones.
			panel_Products.Controls.Clear();
			m_dictStatusLabels.Clear();
			m_dictProgressBars.Clear();
			int iTop = 0;
			foreach (Dictionary<string, string> dictProduct in DlgDownloadAndInstallConsts.Helper_ParseProductsInfo(m_strProductsInfo))
			{
				string strID = dictProduct[DlgDownloadAndInstallConsts.PRODUCT_INFO_ID];
				// A repeated ID keeps its first row; later lines with that ID are skipped.
				if (m_dictStatusLabels.ContainsKey(strID))
					continue;

				IPLabel label_Name = new IPLabel();
				label_Name.CSSClass = "font12 colormain bold";
				label_Name.Location = new Point(0, iTop);
				label_Name.Size = new Size(250, 20);
				label_Name.Text = dictProduct[DlgDownloadAndInstallConsts.PRODUCT_INFO_NAME];

				IPLabel label_Status = new IPLabel();
				label_Status.CSSClass = "font12 colormain";
				label_Status.Location = new Point(255, iTop);
				label_Status.Size = new Size(235, 20);
				label_Status.Text = m_strQueued;

				ProgressBar progressBar_Product = new ProgressBar();
				progressBar_Product.Location = new Point(0, iTop + 22);
				progressBar_Product.Size = new Size(490, 12);

				panel_Products.Controls.Add(label_Name);
				panel_Products.Controls.Add(label_Status);
				panel_Products.Controls.Add(progressBar_Product);
				m_dictStatusLabels.Add(strID, label_Status);
				m_dictProgressBars.Add(strID, progressBar_Product);
				// Each row takes 45 pixels: the name and status labels sit at iTop and a 12-pixel
				// bar starts at iTop+22. So the third product starts at 90, and six rows fill the
				// 270-pixel panel before it scrolls.
				iTop += 45;
			}

			return 0;
		}

		/// <summary>
		/// Updates one product's line from a status message; messages of another type or for an
		/// unknown product change nothing.
		/// </summary>
		private void Helper_ProcessStatusMsg(string strMsg)
		{
			int iNumDuplicate = 0;
			Dictionary<string, string> dictStatus = DlgFunctions.Helper_ProcessDlgInitData(strMsg, ref iNumDuplicate);
			string strType, strID, strValue;
			if (!dictStatus.TryGetValue(STATUS_TYPE, out strType) || !dictStatus.TryGetValue(STATUS_PRODUCT_ID, out strID))
				return;
			if (!m_dictStatusLabels.ContainsKey(strID))
				return;

			if (strType == STATUS_TYPE_PROGRESS)
			{
				int iPercent;
				if (dictStatus.TryGetValue(STATUS_PROGRESS, out strValue) && Int32.TryParse(strValue, out iPercent))
				{
					// Out-of-range values are clamped, so 150 shows a full bar and -5 an empty
					// one; text that fails to parse leaves the bar and the status as they were.
					iPercent = Math.Max(0, Math.Min(100, iPercent));
					m_dictProgressBars[strID].Value = iPercent;
					m_dictStatusLabels[strID].Text = (iPercent < 100) ? m_strDownloading : m_strInstalling;
				}
			}
			else if (strType == STATUS_TYPE_CANCEL)
			{
				m_dictStatusLabels[strID].Text = m_strCancelled;
			}
			else
			{
				return;
			}

			// Reached for both known types even when the percent was missing, and the single
			// detail label shows whichever product reported last.
			if (dictStatus.TryGetValue(STATUS_DETAIL_MSG, out strValue))
				label_Detail.Text = strValue;
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == DlgDownloadAndInstallConsts.WM_COPYDATA)
			{
				// For WM_COPYDATA, LParam points at the sender's COPYDATASTRUCT; lpData is read as
				// a null-terminated UTF-16 string, and cbData is not consulted.
				DlgDownloadAndInstallConsts.CopyDataStruct cds = (DlgDownloadAndInstallConsts.CopyDataStruct)Marshal.PtrToStructure(m.LParam, typeof(DlgDownloadAndInstallConsts.CopyDataStruct));
				if (cds.dwData.ToInt32() == COPYDATA_ID_STATUS)
					Helper_ProcessStatusMsg(Marshal.PtrToStringUni(cds.lpData));
				// Returning 1 tells the sender that the message was handled.
				m.Result = new IntPtr(1);
				return;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// A confirmed Cancel writes the cancel-notify file before the page closes.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The base call runs first so that FormClosing handlers can set e.Cancel; the file is
			// written only when the close goes ahead.
			base.OnFormClosing(e);
			if (!e.Cancel && (this.DialogResult == DialogResult.Cancel) && (m_strCancelNotifyFile.Length > 0))
			{
				try
				{
					File.WriteAllText(m_strCancelNotifyFile, "Cancel");
				}
				catch (Exception ex)
				{
					// The close proceeds anyway; the failure is only appended to the inherited
					// error text.
					m_strErrorMsg += "Failed to write the cancel-notify file: " + ex.Message + "\r\n";
				}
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
			this.panel_Products = new System.Windows.Forms.Panel();
			this.label_Detail = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 120);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation.TabIndex = 1;
			// 
			// panel_Products
			// 
			this.panel_Products.AutoScroll = true;
			this.panel_Products.Location = new System.Drawing.Point(225, 165);
			this.panel_Products.Name = "panel_Products";
			this.panel_Products.Size = new System.Drawing.Size(513, 270);
			this.panel_Products.TabIndex = 2;
			// 
			// label_Detail
			// 
			this.label_Detail.CSSClass = "font12 colormain";
			this.label_Detail.Location = new System.Drawing.Point(225, 445);
			this.label_Detail.Name = "label_Detail";
			this.label_Detail.Size = new System.Drawing.Size(513, 45);
			this.label_Detail.TabIndex = 3;
			// 
			// DlgDownloadAndInstallProgress
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Detail);
			this.Controls.Add(this.panel_Products);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgDownloadAndInstallProgress";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.panel_Products, 0);
			this.Controls.SetChildIndex(this.label_Detail, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
