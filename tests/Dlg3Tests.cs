/*
 * Tests the welcome-4, maintenance, finish, reboot and licence pages. Each test opens a page with
 * DialogDriver.Run, reads or changes controls by name, and closes it with Next, Back or Cancel. It
 * then checks the return code (Next 1, Back 12, Cancel 2, failed initialisation -1) and the ref
 * values. A selected radio comes back as its option number, and a captioned box as 1 when checked
 * or 2 when unchecked. TempFile writes the licence text files used as File1.
 * FailingPrintController is put on the licence page's print document so that printing throws.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg3Tests
	{
		/// <summary>
		/// Writes the text into a new temp file and returns its path.
		/// </summary>
		private static string TempFile(string strText)
		{
			string strFile = Path.GetTempFileName();
			File.WriteAllText(strFile, strText);
			return strFile;
		}

		[Fact]
		public void Welcome4NextReturnsClickedOption()
		{
			// An 8x8 PNG gives Graphic1 a real image file, which the first assertion expects to be
			// loaded.
			string strGraphic = Path.GetTempFileName();
			using (Bitmap bmp = new Bitmap(8, 8))
				bmp.Save(strGraphic, ImageFormat.Png);
			// A starting value of 2 preselects the second radio.
			long lSel = 2;
			string strErr = "";
			int r = DialogDriver.Run<DlgWelcome4, int>(() => new DlgFunctions().IUCS_ShowDialogWelcome4(0, "Explanation2=Pick one|Graphic1=" + strGraphic + "|Graphic1Caption=Logo|Radio1Caption=Typical|Radio2Caption=Custom|Hyperlink1Caption=See site", ref lSel, ref strErr), dlg =>
			{
				Assert.NotNull(DialogDriver.Get<PictureBox>(dlg, "pictureBox_Graphic1").Image);
				Assert.Equal("Pick one", DialogDriver.Get<IPLabel>(dlg, "label_Explanation2").Text);
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Checked);
				DialogDriver.Click(dlg, "radioButton_Option1");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(1, lSel);
		}

		[Fact]
		public void Welcome4DisableAllOptionsAndBack()
		{
			long lSel = 1;
			string strErr = "";
			// With DisableAllOptions set (written TRUE here) both radios are disabled.
			int r = DialogDriver.Run<DlgWelcome4, int>(() => new DlgFunctions().IUCS_ShowDialogWelcome4(0, "DisableAllOptions=TRUE", ref lSel, ref strErr), dlg =>
			{
				Assert.False(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Enabled);
				Assert.False(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Enabled);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			// Back leaves lSel at its starting 1.
			Assert.Equal(1, lSel);
		}

		[Fact]
		public void MaintOptionsNextReturnsOption2()
		{
			long lSel = 1;
			string strErr = "";
			// Heading2 and Radio2Description fill their labels, and the second radio returns 2.
			int r = DialogDriver.Run<DlgMaintenanceOptions, int>(() => new DlgFunctions().IUCS_ShowDialogMaintOptions(0, "Heading2=Installed|Radio2Caption=Remove|Radio2Description=Removes it", ref lSel, ref strErr), dlg =>
			{
				Assert.Equal("Installed", DialogDriver.Get<IPLabel>(dlg, "label_Heading2").Text);
				Assert.Equal("Removes it", DialogDriver.Get<IPLabel>(dlg, "label_Option2Description").Text);
				DialogDriver.Click(dlg, "radioButton_Option2");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, lSel);
		}

		[Fact]
		public void MaintOptions2NextReturnsOption3()
		{
			long lSel = 1;
			string strErr = "";
			// Radio3Caption names the third radio, and choosing it returns 3.
			int r = DialogDriver.Run<DlgMaintenanceOptions2, int>(() => new DlgFunctions().IUCS_ShowDialogMaintOptions2(0, "Radio3Caption=Remove|Radio3Description=Removes it", ref lSel, ref strErr), dlg =>
			{
				Assert.Equal("Remove", DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option3").Text);
				DialogDriver.Click(dlg, "radioButton_Option3");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(3, lSel);
		}

		/// <summary>
		/// Any value but 1 and 2 starts on the third option; leaving it for the second must
		/// return 2, also on Cancel.
		/// </summary>
		[Fact]
		public void MaintOptions2StartsOnOption3AndCancelReturnsChoice()
		{
			long lSel = 0;
			string strErr = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int r = DialogDriver.Run<DlgMaintenanceOptions2, int>(() => new DlgFunctions().IUCS_ShowDialogMaintOptions2(0, "", ref lSel, ref strErr), dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option3").Checked);
				DialogDriver.Click(dlg, "radioButton_Option2");
				// The Yes answer is queued before Cancel; answer.Shown confirms that the
				// confirmation appeared.
				answer = DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.True(answer.Shown);
			Assert.Equal(2, r);
			Assert.Equal(2, lSel);
		}

		[Fact]
		public void FinishNextReturnsBoxes()
		{
			long lOpt1 = 0, lOpt2 = 1;
			string strErr = "";
			// Box 1 starts at 0 and box 2 at 1; one click each swaps them to checked and
			// unchecked.
			int r = DialogDriver.Run<DlgFinish, int>(() => new DlgFunctions().IUCS_ShowDialogFinish(0, "Checkbox1Caption=Launch|Checkbox2Caption=Readme", ref lOpt1, ref lOpt2, ref strErr), dlg =>
			{
				Assert.Equal("Launch", DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option1").Text);
				DialogDriver.Click(dlg, "checkBox_Option1");
				DialogDriver.Click(dlg, "checkBox_Option2");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(1, lOpt1);
			Assert.Equal(2, lOpt2);
		}

		[Fact]
		public void Finish2ShowsSummaryItems()
		{
			string strErr = "";
			// The summary is an INI-like block: a [section] header starts each item, with Name,
			// Status and StatusCaption keys. The item's controls are numbered from 0.
			int r = DialogDriver.Run<DlgFinish2, int>(() => new DlgFunctions().IUCS_ShowDialogFinish2(0, "Heading2=Summary", "[1]\r\nName=Server\r\nStatus=Success\r\nStatusCaption=Installed\r\n", ref strErr), dlg =>
			{
				Assert.Equal("Server", DialogDriver.Get<Label>(dlg, "label_ItemName_0").Text);
				Assert.Equal("Installed", DialogDriver.Get<Label>(dlg, "labelItemStatus_0").Text);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
		}

		/// <summary>
		/// A nameless item is skipped, a link caption wins over the status caption, and the escape
		/// marker becomes a line break.
		/// </summary>
		[Fact]
		public void Finish2ParsesItemsLinksAndEscapedBreaks()
		{
			string strErr = "";
			// Item a has a message-type link, item b has no Name, and item c's Name holds the
			// escape marker.
			string strSummary = "[a]\nName=Agent\nStatusCaption=Done\nLinkCaption=Details\nLinkTarget=x\nLinkType=message\n[b]\nStatus=Fail\n[c]\nName=Tools@@Sd~~sD@@v2\nStatusCaption=Failed\n";
			DialogDriver.Run<DlgFinish2, int>(() => new DlgFunctions().IUCS_ShowDialogFinish2(0, "", strSummary, ref strErr), dlg =>
			{
				// The link control's name carries the link type and the item's index.
				Assert.Equal("Details", DialogDriver.Get<LinkLabel>(dlg, "linkLabel_MoreInfoLink_Message_0").Text);
				// Item 0 shows the link, so it has no status label.
				Assert.Empty(dlg.Controls.Find("labelItemStatus_0", true));
				Assert.Equal("Tools\r\nv2", DialogDriver.Get<Label>(dlg, "label_ItemName_1").Text);
				// Only two items get controls: b was skipped, so c took index 1.
				Assert.Empty(dlg.Controls.Find("label_ItemName_2", true));
				DialogDriver.Click(dlg, "button_Next");
			});
		}

		[Fact]
		public void Finish3ShowsBody()
		{
			string strErr = "";
			// Explanation2 fills label_Body.
			int r = DialogDriver.Run<DlgFinish3, int>(() => new DlgFunctions().IUCS_ShowDialogFinish3(0, "Explanation=Done|Explanation2=Body text", ref strErr), dlg =>
			{
				Assert.Equal("Body text", DialogDriver.Get<IPLabel>(dlg, "label_Body").Text);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
		}

		/// <summary>
		/// A box without caption returns the caller's value untouched; summary keys with no header
		/// still form one item.
		/// </summary>
		[Fact]
		public void Finish4NextReturnsCaptionedBoxOnly()
		{
			long lOpt1 = 0, lOpt2 = 0;
			string strErr = "";
			// Box 2 has no caption, so it is never created and lOpt2 keeps its 0.
			int r = DialogDriver.Run<DlgFinish4, int>(() => new DlgFunctions().IUCS_ShowDialogFinish4(0, "StaticText1=Next steps|Checkbox1Caption=Open console", "Name=Server\nStatusCaption=Installed", ref lOpt1, ref lOpt2, ref strErr), dlg =>
			{
				Assert.Equal("Installed", DialogDriver.Get<Label>(dlg, "label_StatusCaption_0").Text);
				// This page names its boxes checkbox_ in lower case.
				Assert.Empty(dlg.Controls.Find("checkbox_Option2", true));
				DialogDriver.Click(dlg, "checkbox_Option1");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(1, lOpt1);
			Assert.Equal(0, lOpt2);
		}

		/// <summary>
		/// The reboot page closes on Cancel without asking.
		/// </summary>
		[Fact]
		public void FinishRebootNextAndCancelWithoutConfirmation()
		{
			long lSel = 1;
			string strErr = "";
			int r = DialogDriver.Run<DlgFinishReboot, int>(() => new DlgFunctions().IUCS_ShowDialogFinishReboot(0, "Radio1Caption=Now|Radio2Caption=Later", ref lSel, ref strErr), dlg =>
			{
				Assert.Equal("Later", DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Text);
				DialogDriver.Click(dlg, "radioButton_Option2");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, lSel);

			// Cancel on this page returns 2 without a queued message-box answer.
			r = DialogDriver.Run<DlgFinishReboot, int>(() => new DlgFunctions().IUCS_ShowDialogFinishReboot(0, "", ref lSel, ref strErr), dlg => DialogDriver.Click(dlg, "linkLabel_Cancel"));
			Assert.Equal(2, r);
		}

		[Fact]
		public void LicenseNextAfterAcceptingRequiredBox()
		{
			string strEula = TempFile("Licence terms");
			long lOpt1 = 0, lOpt2 = 0;
			string strErr = "";
			// Checkbox1RequiredToContinue keeps Next disabled until box 1 is checked.
			// Button1Caption relabels the print button.
			int r = DialogDriver.Run<DlgLicenseAgreement, int>(() => new DlgFunctions().IUCS_ShowDialogLicenseAgreement(0, "File1=" + strEula + "|Button1Caption=Print it|Checkbox1Caption=I accept|Checkbox1RequiredToContinue=true|Checkbox2Caption=Send data", ref lOpt1, ref lOpt2, ref strErr), dlg =>
			{
				Assert.Equal("Licence terms", DialogDriver.Get<IPTextBox>(dlg, "textBox_EULA").Text);
				Assert.Equal("Print it", DialogDriver.Get<Button>(dlg, "button_Print").Text);
				Assert.False(DialogDriver.Get<Button>(dlg, "button_Next").Enabled);
				DialogDriver.Click(dlg, "checkBox_Option1");
				Assert.True(DialogDriver.Get<Button>(dlg, "button_Next").Enabled);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(1, lOpt1);
			// Box 2 was never clicked and comes back as 2, since its starting 0 shows unchecked.
			Assert.Equal(2, lOpt2);
		}

		/// <summary>
		/// Next needs every required box checked, and DisableNextButton keeps it off regardless.
		/// </summary>
		[Fact]
		public void LicenseNextFollowsEveryRequiredBox()
		{
			string strEula = TempFile("");
			// Box A starts checked and box B unchecked, so Next starts disabled.
			long lOpt1 = 1, lOpt2 = 0;
			string strErr = "";
			string strConfig = "File1=" + strEula + "|Checkbox1Caption=A|Checkbox1RequiredToContinue=True|Checkbox2Caption=B|Checkbox2RequiredToContinue=True";
			DialogDriver.Run<DlgLicenseAgreement, int>(() => new DlgFunctions().IUCS_ShowDialogLicenseAgreement(0, strConfig, ref lOpt1, ref lOpt2, ref strErr), dlg =>
			{
				Button next = DialogDriver.Get<Button>(dlg, "button_Next");
				Assert.False(next.Enabled);
				// Checking B completes both required boxes and enables Next; unchecking A disables
				// it again.
				DialogDriver.Click(dlg, "checkBox_Option2");
				Assert.True(next.Enabled);
				DialogDriver.Click(dlg, "checkBox_Option1");
				Assert.False(next.Enabled);
				DialogDriver.Click(dlg, "button_Back");
			});
			// Back still writes the boxes back: A unchecked gives 2, and B checked gives 1.
			Assert.Equal(2, lOpt1);
			Assert.Equal(1, lOpt2);

			// With both boxes starting checked every requirement is met, so a disabled Next comes
			// only from DisableNextButton.
			lOpt1 = 1;
			DialogDriver.Run<DlgLicenseAgreement, int>(() => new DlgFunctions().IUCS_ShowDialogLicenseAgreement(0, strConfig + "|DisableNextButton=True", ref lOpt1, ref lOpt2, ref strErr), dlg =>
			{
				Assert.False(DialogDriver.Get<Button>(dlg, "button_Next").Enabled);
				DialogDriver.Click(dlg, "button_Back");
			});
		}

		/// <summary>
		/// Fails as a missing printer does, without reaching a real printer.
		/// </summary>
		private class FailingPrintController : StandardPrintController
		{
			public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
			{
				// Thrown as printing starts, before any page is rendered.
				throw new System.InvalidOperationException("printer offline");
			}
		}

		/// <summary>
		/// A print that fails shows its message and leaves the page open.
		/// </summary>
		[Fact]
		public void LicensePrintFailureShowsMessage()
		{
			string strEula = TempFile("Licence terms");
			long lOpt1 = 0, lOpt2 = 0;
			string strErr = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int r = DialogDriver.Run<DlgLicenseAgreement, int>(() => new DlgFunctions().IUCS_ShowDialogLicenseAgreement(0, "File1=" + strEula, ref lOpt1, ref lOpt2, ref strErr), dlg =>
			{
				// Reads the page's private printDocument_EULA field by name and swaps in the
				// failing controller, so Print fails at once.
				PrintDocument doc = (PrintDocument)typeof(DlgLicenseAgreement).GetField("printDocument_EULA", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				doc.PrintController = new FailingPrintController();
				// OK is queued to dismiss the error message that the failed print shows.
				answer = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Print");
				Assert.True(dlg.Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.True(answer.Shown);
			// The error message carries the title "Print".
			Assert.Equal("Print", answer.Title);
			Assert.Equal(12, r);
		}

		[Fact]
		public void LicenseMissingFileFailsInit()
		{
			long lOpt1 = 0, lOpt2 = 0;
			string strErr = "";
			// The file named by File1 does not exist; the test expects -1 and that path in strErr.
			int r = DialogDriver.Run<DlgLicenseAgreement, int>(() => new DlgFunctions().IUCS_ShowDialogLicenseAgreement(0, "File1=/nonexistent/eula.txt", ref lOpt1, ref lOpt2, ref strErr), dlg => DialogDriver.Click(dlg, "button_Next"));
			Assert.Equal(-1, r);
			Assert.Contains("/nonexistent/eula.txt", strErr);
		}
	}
}
