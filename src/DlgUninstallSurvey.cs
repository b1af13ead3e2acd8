/*
 * Builds a check list of reasons from an XML survey file, plus a free comment box, and hands the
 * ticked IDs and the comment back through the public fields when the page closes.
 * InitDialogInstance must run after m_strSurveyXml and m_strSelectedReasonIDs are set. If the file
 * fails to load, it returns 1 with m_strErrorMsg set and adds no check boxes. The FormClosing
 * handler vets the comment only on an OK close; on every other close it copies the results back
 * without any check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// A check box for each reason of the survey file m_strSurveyXml, an XML file of
	/// &lt;Reason ID="..." Caption="..."/&gt; elements under one root, checked where its ID stands in
	/// m_strSelectedReasonIDs ("|id|id|", handed back in the same form), and a comment box. A comment
	/// with letters outside the Latin script shows m_strErrMsgNonLatinCharsInComment and keeps the page
	/// open.
	/// </summary>
	public class DlgUninstallSurvey : Dlg_Template
	{
		public string m_strSurveyXml;
		public string m_strSelectedReasonIDs;
		public string m_strGeneralComment;
		public string m_strMsgBoxTitle;
		public string m_strErrMsgNonLatinCharsInComment;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel_Reasons;
		private IPLabel label_Comment;
		private IPTextBox textBox_Comment;

		public DlgUninstallSurvey()
		{
			InitializeComponent();

			this.m_strSurveyXml = "";
			this.m_strSelectedReasonIDs = "";
			this.m_strGeneralComment = "";
			this.m_strMsgBoxTitle = "Uninstall Survey";
			this.m_strErrMsgNonLatinCharsInComment = "Please write the comment in Latin characters.";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			XmlDocument xmlSurvey = new XmlDocument();
			try
			{
				// Load reads the string as a path or URI, so m_strSurveyXml names a file, not
				// inline XML. A missing file or malformed XML lands in the catch.
				xmlSurvey.Load(m_strSurveyXml);
			}
			catch (Exception ex)
			{
				m_strErrorMsg = "Failed to load the survey file '" + m_strSurveyXml + "': " + ex.Message;
				return 1;
			}

			List<KeyValuePair<string, string>> listReasons = new List<KeyValuePair<string, string>>();
			// //Reason matches Reason elements at any depth. A missing ID or Caption gives an
			// empty string from GetAttribute, and duplicates are kept in document order.
			foreach (XmlElement xmlReason in xmlSurvey.SelectNodes("//Reason"))
				listReasons.Add(new KeyValuePair<string, string>(xmlReason.GetAttribute("ID"), xmlReason.GetAttribute("Caption")));
			Helper_AddCheckBoxes(panel_Reasons, listReasons, m_strSelectedReasonIDs);
			textBox_Comment.Text = m_strGeneralComment;

			return 0;
		}

		/// <summary>
		/// Only letters are tested, so digits, spaces and punctuation from any script pass, and an
		/// empty comment returns true. For example, 'é' (U+00E9) and 'ạ' (U+1EA1) pass, while 'д'
		/// (U+0434) is above U+024F and outside U+1E00–U+1EFF, so it fails.
		/// </summary>
		private static bool Helper_IsLatinScript(string strText)
		{
			foreach (char ch in strText)
			{
				// Basic Latin to Latin Extended-B, and Latin Extended Additional.
				if (char.IsLetter(ch) && (ch > '\u024F') && ((ch < '\u1E00') || (ch > '\u1EFF')))
					return false;
			}
			return true;
		}

		private void DlgUninstallSurvey_FormClosing(object sender, FormClosingEventArgs e)
		{
			if ((this.DialogResult == DialogResult.OK) && !Helper_IsLatinScript(textBox_Comment.Text))
			{
				MessageBox.Show(this, m_strErrMsgNonLatinCharsInComment, m_strMsgBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
				// Besides cancelling the close, DialogResult is reset so the form no longer
				// reports OK while it stays open.
				this.DialogResult = DialogResult.None;
				return;
			}
			// Reached on Back and Cancel as well, so the caller sees the latest ticks and comment
			// whichever way the page closes.
			m_strSelectedReasonIDs = Helper_GetCheckedIDs(panel_Reasons);
			m_strGeneralComment = textBox_Comment.Text;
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
			this.panel_Reasons = new System.Windows.Forms.Panel();
			this.label_Comment = new IPLabel();
			this.textBox_Comment = new IPTextBox();
			this.SuspendLayout();
			// 
			// panel_Reasons
			// 
			this.panel_Reasons.AutoScroll = true;
			this.panel_Reasons.Location = new System.Drawing.Point(225, 120);
			this.panel_Reasons.Name = "panel_Reasons";
			this.panel_Reasons.Size = new System.Drawing.Size(513, 220);
			this.panel_Reasons.TabIndex = 1;
			// 
			// label_Comment
			// 
			this.label_Comment.CSSClass = "font12 colormain";
			this.label_Comment.Text = "Comments:";
			this.label_Comment.Location = new System.Drawing.Point(225, 350);
			this.label_Comment.Name = "label_Comment";
			this.label_Comment.Size = new System.Drawing.Size(513, 20);
			this.label_Comment.TabIndex = 2;
			// 
			// textBox_Comment
			// 
			this.textBox_Comment.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Comment.IPUseCustom = false;
			this.textBox_Comment.Multiline = true;
			this.textBox_Comment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_Comment.Location = new System.Drawing.Point(225, 372);
			this.textBox_Comment.Name = "textBox_Comment";
			this.textBox_Comment.Size = new System.Drawing.Size(513, 118);
			this.textBox_Comment.TabIndex = 3;
			// 
			// DlgUninstallSurvey
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Comment);
			this.Controls.Add(this.label_Comment);
			this.Controls.Add(this.panel_Reasons);
			this.Name = "DlgUninstallSurvey";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgUninstallSurvey_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.panel_Reasons, 0);
			this.Controls.SetChildIndex(this.label_Comment, 0);
			this.Controls.SetChildIndex(this.textBox_Comment, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
