/*
 * Shows the template dialogs through DialogDriver.Run, which runs the show call and hands the
 * opened form to an action that clicks, answers message boxes and inspects controls.
 * Helper_ShowDlgThread writes its outcome as "DialogThreadResult=n" to the file passed in File1,
 * and ShowThread reads that file back. Options arrive as a '|'-separated Name=Value string, and
 * its parsing rules are pinned directly. The download page test instead sends WM_COPYDATA status
 * messages straight into WndProc and checks the rows those messages build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class TemplateTests
	{
		/// <summary>
		/// Adds a fresh temp file as File1, runs the dialog, then returns the trimmed text of that
		/// file and deletes it; the action must close the dialog for Run to return.
		/// </summary>
		private static string ShowThread(string strOptions, Action<Dlg_Template> act)
		{
			string strFile = Path.GetTempFileName();
			DialogDriver.Run<Dlg_Template, int>(() =>
			{
				DlgFunctions.Helper_ShowDlgThread(strOptions + "|File1=" + strFile);
				return 0;
			}, act);
			string strResult = File.ReadAllText(strFile).Trim();
			File.Delete(strFile);
			return strResult;
		}

		[Fact]
		public void OptionStringRules()
		{
			int iNumDuplicate = 5;
			// Trace: A=2 repeats A, so the first value is kept and counted as a duplicate; "||"
			// stands for a literal bar, giving "x|y"; C splits on the first '='; "@@Nle~~nlE@@"
			// becomes CRLF; "junk" and "=z" are dropped; B=3 is the second duplicate. The counter,
			// seeded with 5, ends at 2, so it is reset rather than added to.
			Dictionary<string, string> dict = DlgFunctions.Helper_ProcessDlgInitData(
				"A=1|B=x||y|A=2|C=a=b|D=l1@@Nle~~nlE@@l2|junk|=z|B=3", ref iNumDuplicate);
			Assert.Equal(2, iNumDuplicate);
			Assert.Equal("1", dict["A"]);
			Assert.Equal("x|y", dict["B"]);
			Assert.Equal("a=b", dict["C"]);
			Assert.Equal("l1\r\nl2", dict["D"]);
			Assert.Equal(4, dict.Count);
		}

		[Fact]
		public void ResultCodesOfEachButton()
		{
			// Next gives 1, Back gives 12, and a confirmed Cancel gives 2; the page name matches
			// regardless of case.
			Assert.Equal("DialogThreadResult=1", ShowThread("DialogToShow=1progressbar", dlg => DialogDriver.Click(dlg, "button_Next")));
			Assert.Equal("DialogThreadResult=12", ShowThread("DialogToShow=1ProgressBar", dlg => DialogDriver.Click(dlg, "button_Back")));
			Assert.Equal("DialogThreadResult=2", ShowThread("DialogToShow=1ProgressBar", dlg =>
			{
				// The answer is set up before the click that raises the confirmation box.
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			}));
		}

		[Fact]
		public void UnknownDialogWritesMinusOne()
		{
			string strFile = Path.GetTempFileName();
			// An unknown page shows nothing but still writes -1, so it runs without DialogDriver.
			DlgFunctions.Helper_ShowDlgThread("DialogToShow=NoSuchPage|File1=" + strFile);
			Assert.Equal("DialogThreadResult=-1", File.ReadAllText(strFile).Trim());
		}

		[Fact]
		public void CancelNoKeepsPageOpen()
		{
			DialogDriver.MessageBoxAnswer answer = null;
			bool bStillOpen = false;
			string strResult = ShowThread("DialogToShow=1ProgressBar|Title_WindowClosing=Quit?|Msg_WindowClosing=Really?", dlg =>
			{
				// Answering No must keep the page visible; Back then closes it with 12.
				answer = DialogDriver.AnswerMessageBox("No");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
				bStillOpen = dlg.Visible;
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.True(answer.Shown);
			// Title_WindowClosing and Msg_WindowClosing set the prompt's caption and text.
			Assert.Equal("Quit?", answer.Title);
			Assert.Contains("Really?", answer.Text);
			Assert.True(bStillOpen);
			Assert.Equal("DialogThreadResult=12", strResult);
		}

		[Fact]
		public void FrameOptionsApplyCaptionsAndFlags()
		{
			// Flag values match regardless of case; "||" splits InstallSteps into one label per
			// step, and HighlightedStep makes the matching label bold.
			ShowThread("DialogToShow=1ProgressBar|WindowTitle=Setup|Heading=Copying|NextButtonCaption=Go|CancelButtonCaption=Stop|" +
				"DisableNextButton=TRUE|HideBackButton=true|DisableCancelButton=False|InstallSteps=One||Two|HighlightedStep=Two", dlg =>
			{
				Button next = DialogDriver.Get<Button>(dlg, "button_Next");
				Assert.Equal("Setup", dlg.Text);
				Assert.Equal("Copying", DialogDriver.Get<Label>(dlg, "label_Heading").Text);
				Assert.Equal("Go", next.Text);
				Assert.False(next.Enabled);
				Assert.False(DialogDriver.Get<Button>(dlg, "button_Back").Visible);
				Assert.True(DialogDriver.Get<Control>(dlg, "linkLabel_Cancel").Enabled);
				Assert.Equal("Stop", DialogDriver.Get<Control>(dlg, "linkLabel_Cancel").Text);
				Label step = DialogDriver.Get<Panel>(dlg, "panel_Steps").Controls.OfType<Label>().Single(l => l.Text == "Two");
				Assert.True(step.Font.Bold);
				// Setting DialogResult closes the form so that ShowThread can return.
				dlg.DialogResult = DialogResult.OK;
			});
		}

		/// <summary>
		/// Builds the copy-data struct with dwData 25 and the message as UTF-16 plus a terminator,
		/// so 10 characters give a cbData of 22, then calls the protected Form.WndProc through
		/// reflection.
		/// </summary>
		private static void SendStatus(Form dlg, string strMsg)
		{
			DlgDownloadAndInstallConsts.CopyDataStruct cds = new DlgDownloadAndInstallConsts.CopyDataStruct();
			cds.dwData = (IntPtr)25;
			cds.cbData = (strMsg.Length * 2) + 2;
			cds.lpData = Marshal.StringToHGlobalUni(strMsg);
			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
			Marshal.StructureToPtr(cds, ptr, false);
			object[] args = new object[] { Message.Create(dlg.Handle, DlgDownloadAndInstallConsts.WM_COPYDATA, IntPtr.Zero, ptr) };
			typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, args);
			// Both unmanaged blocks are freed only after WndProc returns, since the form reads
			// them during that call.
			Marshal.FreeHGlobal(cds.lpData);
			Marshal.FreeHGlobal(ptr);
		}

		[Fact]
		public void DownloadPageFollowsProgressAndCancelWritesNotifyFile()
		{
			string strCancelFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			DlgDownloadAndInstallProgress2 page = new DlgDownloadAndInstallProgress2();
			// The middle product line has no ID, so the page is expected to skip it.
			page.m_strProductsInfo = "ID=a|Name=Alpha\r\nName=NoID\r\nID=b|Name=Beta";
			page.m_strCancelNotifyFile = strCancelFile;
			page.m_strQueued = "Waiting";
			Assert.Equal(0, page.InitDialogInstance());
			List<string> listLines = null;
			DialogResult result = DialogDriver.Run<DlgDownloadAndInstallProgress2, DialogResult>(() => page.ShowDialog(), dlg =>
			{
				// Progress for b sets its bar to 40, the cancel for a sets its status and the
				// detail label, and the unknown id zz is ignored.
				SendStatus(dlg, "StatusType=DownloadProgress|ProductID=b|DownloadProgress=40|ProductDetailMsg=40% complete\nTime remaining: 1 min|");
				SendStatus(dlg, "StatusType=DownloadCancel|ProductID=a|ProductDetailMsg=Cancelling|");
				SendStatus(dlg, "StatusType=DownloadProgress|ProductID=zz|DownloadProgress=100|ProductDetailMsg=ignored|");
				// The label texts are captured here, while the form is still open.
				listLines = DialogDriver.Get<Panel>(dlg, "panel_Products").Controls.OfType<Label>().Select(l => l.Text).ToList();
				Assert.Equal(40, DialogDriver.Get<Panel>(dlg, "panel_Products").Controls.OfType<ProgressBar>().Last().Value);
				Assert.Equal("Cancelling", DialogDriver.Get<Label>(dlg, "label_Detail").Text);
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			// Each product with an ID gives a name row and a status row; Beta's queued text is
			// replaced by Downloading.
			Assert.Equal(new[] { "Alpha", "Cancelled", "Beta", "Downloading" }, listLines);
			Assert.Equal(DialogResult.Cancel, result);
			// Confirming Cancel creates the notify file and closes the page with
			// DialogResult.Cancel.
			Assert.True(File.Exists(strCancelFile));
			File.Delete(strCancelFile);
		}
	}
}
