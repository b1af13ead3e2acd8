/*
 * Drives each installer dialog through the IUCS_ShowDialog* methods of DlgFunctions. Most tests go
 * through DialogDriver.Run, which takes the call that opens the dialog and a callback that works
 * on the open form. The callback finds controls by name, reads or sets them, and ends by clicking
 * the control that closes the dialog. Afterwards the test checks the return code and the values
 * written back through the ref parameters. The config strings are pipe-separated Key=Value
 * settings.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg11Tests
	{
		/// <summary>
		/// xUnit builds a new test-class instance for each test, so every instance test gets its
		/// own DlgFunctions; the static ProductTree helper creates one of its own.
		/// </summary>
		private readonly DlgFunctions m_dlgFunctions = new DlgFunctions();

		[Fact]
		public void MySQLHandsBackWhatWasTyped()
		{
			// strName carries a NUL and trailing spaces, and the final assertion expects plain
			// "db" back. The two password values start empty and are filled only through the
			// dialog's boxes.
			string strName = "db\0  ", strFolder = "/var/db", strAdmin = "root", strAdminPass = "", strUser = "app", strUserPass = "", strErr = "";
			// Captured inside the callback, while the form is open, and asserted after Run
			// returns.
			bool bNameVisible = true;
			// HideTextbox1=true is expected to hide the database-name box even though
			// Textbox1Caption is also given.
			int iRet = DialogDriver.Run<DlgMySQL, int>(() => m_dlgFunctions.IUCS_ShowDialogMySQL(0, "HideTextbox1=true|Textbox1Caption=Name",
				ref strName, ref strFolder, ref strAdmin, ref strAdminPass, ref strUser, ref strUserPass, ref strErr), dlg =>
			{
				bNameVisible = DialogDriver.Get<TextBox>(dlg, "textBox_DBName").Visible;
				DialogDriver.Get<TextBox>(dlg, "textBox_AdminPass").Text = "secret";
				DialogDriver.Get<TextBox>(dlg, "textBox_UserPass").Text = "pw";
				// Next closes the dialog; the values typed before it must be what the ref
				// parameters hold afterwards.
				DialogDriver.Click(dlg, "button_Next");
			});
			// In these tests Next gives 1, Back gives 12, Cancel gives 2 and a failed
			// initialisation gives -1.
			Assert.Equal(1, iRet);
			Assert.False(bNameVisible);
			Assert.Equal(new[] { "db", "/var/db", "root", "secret", "app", "pw" }, new[] { strName, strFolder, strAdmin, strAdminPass, strUser, strUserPass });
		}

		[Fact]
		public void SummarySaveAsWritesTheSummary()
		{
			// A GUID in the name gives a path no earlier run has used.
			string strFile = Path.Combine(Path.GetTempPath(), "summary-" + System.Guid.NewGuid() + ".txt");
			string strErr = "";
			// StaticText1 holds two lines joined by the line-break marker, and Button1Caption
			// renames the save button, as the first assertion in the callback checks.
			int iRet = DialogDriver.Run<DlgSummaryWithButton, int>(() => m_dlgFunctions.IUCS_ShowDialogSummaryWithButton(0,
				"StaticText1=Server: web01@@Nle~~nlE@@Port: 443|Button1Caption=Save...", ref strErr), dlg =>
			{
				Assert.Equal("Save...", DialogDriver.Get<Button>(dlg, "button_SaveAs").Text);
				// Set up before clicking the save button, which opens the file chooser that this
				// handler fills in and confirms.
				DialogDriver.OnChooser(chooser =>
				{
					// The file-name box is the ComboBox whose exact type is ComboBox (not a
					// subclass) and whose style is the editable DropDown; the target path is typed
					// into it.
					chooser.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strFile;
					DialogDriver.ClickButton(chooser, "Save");
				});
				DialogDriver.Click(dlg, "button_SaveAs");
				// The dialog stays open after saving, so Back is still needed to close it; Back
				// gives 12.
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, iRet);
			// The saved text has the marker turned into CRLF.
			Assert.Equal("Server: web01\r\nPort: 443", File.ReadAllText(strFile));
			File.Delete(strFile);
		}

		/// <summary>
		/// Shows the product selection dialog with three fixed products: srv under suite, and tools
		/// at top level. It checks the given IDs, clicks Next and returns whatever the dialog wrote
		/// into strReturn. strReturn starts as "old", so a result of "" shows that the dialog
		/// overwrote it.
		/// </summary>
		private static string ProductTree(string strOptions, params string[] checkIDs)
		{
			string strReturn = "old", strErr = "";
			// One product per CRLF-separated line, each made of |-separated ID, Name and an
			// optional Parent.
			DialogDriver.Run<DlgSelectProducts3, int>(() => new DlgFunctions().IUCS_ShowDialogProductSelection3(0, strOptions,
				"ID=suite|Name=Suite\r\nID=srv|Name=Server|Parent=suite\r\nID=tools|Name=Tools", ref strReturn, ref strErr), dlg =>
			{
				TreeView tree = DialogDriver.Get<TreeView>(dlg, "treeView_Products");
				// Nodes are keyed by product ID, so this lookup also proves that srv was nested
				// under suite.
				Assert.Equal("Server", tree.Nodes["suite"].Nodes["srv"].Text);
				foreach (string strID in checkIDs)
					tree.Nodes.Find(strID, true)[0].Checked = true;
				DialogDriver.Click(dlg, "button_Next");
			});
			return strReturn;
		}

		[Fact]
		public void ProductTreeChecksOneOrSeveral()
		{
			// Checked in the order srv, suite, yet returned as "|suite|srv|", wrapped in bars.
			Assert.Equal("|suite|srv|", ProductTree("OptionsStr=x", "srv", "suite"));
			// With SelectionType=1 inside OptionsStr, only "|suite|" comes back although both
			// boxes were set.
			Assert.Equal("|suite|", ProductTree("OptionsStr=SelectionType=1", "srv", "suite"));
			// With no options and nothing checked the result is "", replacing "old".
			Assert.Equal("", ProductTree(""));
		}

		[Fact]
		public void SiteIdentityCheckBoxesAndBoxes()
		{
			// e1 starts as "a" and is not touched in the callback, so it must come back unchanged.
			string e1 = "a", e2 = "", e3 = "", e4 = "", e5 = "", e6 = "", strErr = "";
			// l1 and l3 start at 1 and 2 and l2 at 0; the final assertion shows how the boxes map
			// back to these numbers.
			long l1 = 1, l2 = 0, l3 = 2;
			// Textbox6MaxLength sets the limit asserted on textBox_Edit6, and Textbox6Caption its
			// label.
			int iRet = DialogDriver.Run<DlgSiteIdentity, int>(() => m_dlgFunctions.IUCS_ShowDialogSiteIdentity(0, "Textbox6MaxLength=3|Textbox6Caption=Port",
				ref e1, ref e2, ref e3, ref e4, ref e5, ref e6, ref l1, ref l2, ref l3, ref strErr), dlg =>
			{
				Assert.Equal(3, DialogDriver.Get<TextBox>(dlg, "textBox_Edit6").MaxLength);
				DialogDriver.Get<TextBox>(dlg, "textBox_Edit6").Text = "443";
				// Option2 is turned on and Option1 off. The expected results are l1 = 2 and l2 =
				// 1, so an unchecked box reads back as 2 and a checked one as 1.
				DialogDriver.Get<CheckBox>(dlg, "checkBox_Option2").Checked = true;
				DialogDriver.Get<CheckBox>(dlg, "checkBox_Option1").Checked = false;
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, iRet);
			// l3 is expected back as its starting 2.
			Assert.Equal(new object[] { "a", "443", 2L, 1L, 2L }, new object[] { e1, e6, l1, l2, l3 });
		}

		[Fact]
		public void WindowsSignInDisablesTheBoxes()
		{
			string strUser = "sa", strPassword = "", strErr = "";
			// A starting value of 1 means Windows sign-in is on, and the callback sees the user
			// box disabled.
			long lWinAuth = 1;
			int iRet = DialogDriver.Run<DlgUserPasswordCheckbox, int>(() => m_dlgFunctions.IUCS_ShowDialogUserPasswordCheckbox(0, "Textbox1ReadOnly=True",
				ref strUser, ref strPassword, ref lWinAuth, ref strErr), dlg =>
			{
				TextBox user = DialogDriver.Get<TextBox>(dlg, "textBox_User");
				Assert.False(user.Enabled);
				// Textbox1ReadOnly=True makes the box read-only, separately from its enabled
				// state.
				Assert.True(user.ReadOnly);
				// Unchecking Windows sign-in re-enables the user box, while it stays read-only.
				DialogDriver.Get<CheckBox>(dlg, "checkBox_UseWinAuth").Checked = false;
				Assert.True(user.Enabled);
				DialogDriver.Get<TextBox>(dlg, "textBox_Password").Text = "pw";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, iRet);
			// Unchecked comes back as 2.
			Assert.Equal(2, lWinAuth);
			Assert.Equal("pw", strPassword);
		}

		[Fact]
		public void UninstallSurveyReasonsAndLatinComment()
		{
			string strXml = Path.GetTempFileName();
			// Two Reason elements; the dialog builds one check box per reason, in file order,
			// inside panel_Reasons.
			File.WriteAllText(strXml, "<Survey><Reason ID=\"slow\" Caption=\"Too slow\"/><Reason ID=\"price\" Caption=\"Price\"/></Survey>");
			// Starts with price selected, wrapped in bars and padded with NULs. The first
			// assertion in the callback expects only the second box checked.
			string strIDs = "|price|\0\0", strComment = "", strErr = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int iRet = DialogDriver.Run<DlgUninstallSurvey, int>(() => m_dlgFunctions.IUCS_ShowDialogUninstallSurvey(0,
				"File1=" + strXml + "|MsgBoxTitle1=Survey|MsgBoxMsg1=Latin please", ref strIDs, ref strComment, ref strErr), dlg =>
			{
				Panel reasons = DialogDriver.Get<Panel>(dlg, "panel_Reasons");
				Assert.Equal(new[] { false, true }, reasons.Controls.OfType<CheckBox>().Select(c => c.Checked));
				reasons.Controls.OfType<CheckBox>().First().Checked = true;
				// The first comment is in Cyrillic. The OK answer is queued before Next, and that
				// Next shows the message from MsgBoxTitle1 and MsgBoxMsg1 instead of closing the
				// dialog.
				DialogDriver.Get<TextBox>(dlg, "textBox_Comment").Text = "слишком медленно";
				answer = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				// Accented Latin text passes, so the second Next closes the dialog.
				DialogDriver.Get<TextBox>(dlg, "textBox_Comment").Text = "trop lent, ça coûte";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, iRet);
			Assert.Equal("Survey", answer.Title);
			Assert.Equal("Latin please", answer.Text);
			// Both checked reasons come back, bar-wrapped, in panel order.
			Assert.Equal("|slow|price|", strIDs);
			Assert.Equal("trop lent, ça coûte", strComment);
			File.Delete(strXml);
		}

		[Fact]
		public void UninstallSurveyWithoutItsFileFails()
		{
			string strIDs = "", strComment = "", strErr = "";
			// Fails before any form is shown, so no DialogDriver is needed; the return is -1 and
			// strErr carries the load failure.
			Assert.Equal(-1, m_dlgFunctions.IUCS_ShowDialogUninstallSurvey(0, "File1=/nonexistent/survey.xml", ref strIDs, ref strComment, ref strErr));
			Assert.StartsWith("Dialog initialization failed: Failed to load the survey file", strErr);
		}

		[Fact]
		public void SimpleCredsFlagsAndCaptions()
		{
			string strEdit1 = "admin", strEdit2 = "", strErr = "";
			// NextButtonCaption relabels Next and Textbox2MaxLength limits box 2; DisableTextbox1
			// turns box 1 off.
			int iRet = DialogDriver.Run<DlgSimpleCreds, int>(() => m_dlgFunctions.IUCS_ShowDialogSimpleCreds(0,
				"NextButtonCaption=OK|DisableTextbox1=True|HideTextbox2=false|Textbox2MaxLength=4", ref strEdit1, ref strEdit2, ref strErr), dlg =>
			{
				Assert.Equal("OK", DialogDriver.Get<Button>(dlg, "button_Next").Text);
				Assert.False(DialogDriver.Get<TextBox>(dlg, "textBox_Edit1").Enabled);
				Assert.Equal(4, DialogDriver.Get<TextBox>(dlg, "textBox_Edit2").MaxLength);
				DialogDriver.Get<TextBox>(dlg, "textBox_Edit2").Text = "pw";
				// Cancel asks for confirmation first; the Yes answer is queued before the click.
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			// Cancel returns 2, yet both box values are still written back.
			Assert.Equal(2, iRet);
			Assert.Equal("admin", strEdit1);
			Assert.Equal("pw", strEdit2);
		}

		[Fact]
		public void CloudStorageListIndexAndBoxes()
		{
			// A starting index of 1 preselects the second list entry.
			int iIndex = 1;
			string e1 = "", e2 = "", e3 = "", strErr = "";
			long lOption1 = 0;
			// OptionsStr items are #-separated. The empty entry between ## and the trailing empty
			// entry are dropped, leaving three items.
			int iRet = DialogDriver.Run<DlgMOVEitCloudStorage, int>(() => m_dlgFunctions.IUCS_ShowDialogMOVEitCloudStorage(0,
				"OptionsStr=East##West#North#|ComboBox1Caption=Region|Textbox1MaxLength=8", ref iIndex, ref e1, ref e2, ref e3, ref lOption1, ref strErr), dlg =>
			{
				ListBox list = DialogDriver.Get<ListBox>(dlg, "listBox_Options");
				Assert.Equal(new[] { "East", "West", "North" }, list.Items.Cast<string>());
				Assert.Equal(1, list.SelectedIndex);
				// Moving the selection to the third entry should come back as iIndex 2.
				list.SelectedIndex = 2;
				DialogDriver.Get<TextBox>(dlg, "textBox_Edit1").Text = "bucket";
				DialogDriver.Get<CheckBox>(dlg, "checkBox_Option1").Checked = true;
				DialogDriver.Click(dlg, "button_Back");
			});
			// Back returns 12, and the index, text and box are still written back; the checked box
			// gives 1.
			Assert.Equal(12, iRet);
			Assert.Equal(2, iIndex);
			Assert.Equal("bucket", e1);
			Assert.Equal(1, lOption1);
		}
	}
}
