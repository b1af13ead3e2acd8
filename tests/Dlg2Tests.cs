/*
 * Tests the message dialog, the progress bar, the text-only and hyperlink pages, and three welcome
 * pages through DlgFunctions. Most tests go through DialogDriver.Run. Layout checks map control
 * rectangles into the form's client coordinates and test containment. The progress bar tests cover
 * three mode values: 1 shows the page and waits for it; 2 returns at once and shows the form on
 * another thread, which writes its result into the File1 file; and 3 is reported in err and
 * handled synchronously. Welcome and option pages return a selected radio as its number, and a box
 * as 1 when checked or 2 when unchecked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg2Tests
	{
		[Fact]
		public void MessageDialogHandsBackClickedCaption()
		{
			// cap receives the caption of the clicked button.
			string cap = "", err = "";
			string text = "Setup found settings from an earlier installation. Do you want to keep them for this one, or start over?";
			// The three |-separated captions become button_1 to button_3 in order. The long text
			// tests that the label and buttons still fit.
			int r = DialogDriver.Run<Form, int>(() => new DlgFunctions().IUCS_ShowMessageDialog(0, "Question", "", text, "Keep settings|Discard settings|No", ref cap, ref err), dlg =>
			{
				Assert.Equal("Question", dlg.Text);
				Label label = DialogDriver.Get<Label>(dlg, "label_Text");
				// The label's client area goes to screen coordinates and back into the form's
				// client space, so both rectangles are compared in the same coordinates.
				Assert.True(dlg.ClientRectangle.Contains(dlg.RectangleToClient(label.RectangleToScreen(label.ClientRectangle))));
				// Every button lies inside the window and is wide enough for its whole caption.
				foreach (Button button in new[] { "button_1", "button_2", "button_3" }.Select(name => DialogDriver.Get<Button>(dlg, name)))
				{
					Assert.True(dlg.ClientRectangle.Contains(dlg.RectangleToClient(button.RectangleToScreen(button.ClientRectangle))), button.Text + " lies outside the window");
					// MeasureText gives the caption's rendered width in the button's font.
					Assert.True(button.Width >= TextRenderer.MeasureText(button.Text, button.Font).Width, button.Text + " is clipped");
				}
				DialogDriver.Click(dlg, "button_2");
			});
			// The return is 0 after a button click, so the choice is read from cap, not from the
			// return code.
			Assert.Equal(0, r);
			Assert.Equal("Discard settings", cap);
		}

		[Fact]
		public void MessageDialogCaptions()
		{
			string cap = "", err = "";
			// With no caption the call returns 1 and sets err without showing a form, so it is
			// called directly.
			Assert.Equal(1, new DlgFunctions().IUCS_ShowMessageDialog(0, "T", "", "Text", "", ref cap, ref err));
			Assert.Equal("At least one button caption must be specified.", err);
			// Empty entries are kept: "A||B" makes three buttons, the middle one blank.
			int r = DialogDriver.Run<Form, int>(() => new DlgFunctions().IUCS_ShowMessageDialog(0, "T", "", "Text", "A||B", ref cap, ref err), dlg =>
			{
				Assert.Equal("", DialogDriver.Get<Button>(dlg, "button_2").Text);
				// The third button maps to the third entry, "B", which shows that the blank entry
				// was kept.
				DialogDriver.Click(dlg, "button_3");
			});
			Assert.Equal("B", cap);
		}

		[Fact]
		public void ProgressBarWaitsForPage()
		{
			string err = "";
			// Mode 1 shows the page and waits for it to close; StaticText1 fills the status label.
			int r = DialogDriver.Run<Dlg1ProgressBar, int>(() => new DlgFunctions().IUCS_ShowDialog1ProgressBar(0, "Explanation=Preparing|StaticText1=Copying", 1, ref err), dlg =>
			{
				Assert.Equal("Copying", DialogDriver.Get<IPLabel>(dlg, "label_Status").Text);
				DialogDriver.Click(dlg, "button_Back");
			});
			// Back gives 12.
			Assert.Equal(12, r);
		}

		[Fact]
		public void ProgressBarOtherModeIsSynchronous()
		{
			string err = "";
			// Mode 3 still shows the page, as the synchronous case.
			int r = DialogDriver.Run<Dlg1ProgressBar, int>(() => new DlgFunctions().IUCS_ShowDialog1ProgressBar(0, "StaticText1=Copying", 3, ref err), dlg =>
			{
				// Cancel asks first; Yes confirms and the call returns 2.
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.Equal(2, r);
			// err explains the fallback taken for the unknown mode.
			Assert.Equal("Incorrect parameter. Assuming synchronous.", err);
		}

		[Fact]
		public void ProgressBarMode2ShowsOnItsOwnThread()
		{
			// The dialog thread writes its result into this file once the form closes.
			string strFile = Path.GetTempFileName();
			string err = "";
			// Mode 2 returns 1 at once while the form appears on another thread.
			Assert.Equal(1, new DlgFunctions().IUCS_ShowDialog1ProgressBar(0, "StaticText1=Installing|File1=" + strFile, 2, ref err));
			Dlg1ProgressBar dlg = null;
			Stopwatch sw = Stopwatch.StartNew();
			try
			{
				// Polls the open forms every 100 ms, for up to 20 seconds, until a visible
				// progress form exists.
				while (dlg == null && sw.Elapsed.TotalSeconds < 20)
				{
					Thread.Sleep(100);
					dlg = Application.OpenForms.OfType<Dlg1ProgressBar>().FirstOrDefault(f => f.Visible);
				}
				Assert.NotNull(dlg);
				// The form runs on its own thread, so the click is made on that thread through
				// Invoke.
				dlg.Invoke((MethodInvoker)delegate { DialogDriver.Click(dlg, "button_Next"); });
				// The file stays empty until the dialog thread has written its result, so this
				// polls within the same 20-second limit.
				while (File.ReadAllText(strFile).Length == 0 && sw.Elapsed.TotalSeconds < 20)
					Thread.Sleep(100);
				// Next on the threaded form gives DialogThreadResult=1.
				Assert.Equal("DialogThreadResult=1", File.ReadAllText(strFile).Trim());
			}
			finally
			{
				// A form still showing, for example after a failed assertion, is closed with Abort
				// on its own thread; BeginInvoke does not wait for it.
				if (dlg != null && dlg.IsHandleCreated && dlg.Visible)
					dlg.BeginInvoke((MethodInvoker)delegate { dlg.DialogResult = DialogResult.Abort; });
			}
		}

		[Fact]
		public void TextOnlyShowsExplanation()
		{
			string err = "";
			// The marker in Explanation becomes CRLF in the explanation label.
			int r = DialogDriver.Run<DlgTextOnly, int>(() => new DlgFunctions().IUCS_ShowDialogTextOnly(0, "Heading=Notes|Explanation=Line 1@@Nle~~nlE@@Line 2", ref err), dlg =>
			{
				Assert.Equal("Line 1\r\nLine 2", DialogDriver.Get<LinkLabel>(dlg, "linkLabel_Explanation").Text);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
		}

		[Fact]
		public void TextWithHyperlinksLinksItsAddresses()
		{
			string err = "";
			// Each http or https address in the text becomes a link, and trailing commas or
			// periods are left out of the link data.
			int r = DialogDriver.Run<Dlg1LinkText, int>(() => new DlgFunctions().IUCS_ShowDialogTextWithHyperlinks(0, "Explanation=See https://a.example/x, or http://b.example.", ref err), dlg =>
			{
				LinkLabel label = DialogDriver.Get<LinkLabel>(dlg, "linkLabel_Explanation");
				Assert.Equal(new object[] { "https://a.example/x", "http://b.example" }, label.Links.Cast<LinkLabel.Link>().Select(l => l.LinkData));
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("", err);
		}

		[Fact]
		public void LinkThatFailsToOpenGoesIntoErrorMsg()
		{
			string err = "";
			// Saved so that the finally block can restore the process-wide PATH for later tests.
			string strPath = Environment.GetEnvironmentVariable("PATH");
			int r = DialogDriver.Run<Dlg1LinkText, int>(() => new DlgFunctions().IUCS_ShowDialogTextWithHyperlinks(0, "Explanation=See https://a.example/x", ref err), dlg =>
			{
				LinkLabel label = DialogDriver.Get<LinkLabel>(dlg, "linkLabel_Explanation");
				// With no PATH, Mono finds no program to open the address with.
				Environment.SetEnvironmentVariable("PATH", "");
				try
				{
					// Calls the protected OnLinkClicked through reflection, which raises
					// LinkClicked for the first link as a click would.
					typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
				}
				finally
				{
					Environment.SetEnvironmentVariable("PATH", strPath);
				}
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			// The failed open is reported through err; the dialog stays open, and Back still
			// returns 12.
			Assert.StartsWith("Failed to open 'https://a.example/x'", err);
		}

		[Fact]
		public void WelcomeReadsBackOption()
		{
			long lOption1 = 1;
			string err = "";
			// A starting value of 1 shows the box checked. The Checkbox1 and Hyperlink1 captions
			// label the box and the first link.
			int r = DialogDriver.Run<DlgWelcome, int>(() => new DlgFunctions().IUCS_ShowDialogWelcome(0, "Heading2=Hello|Checkbox1Caption=Send data|Checkbox1Comment=Anonymous|Hyperlink1Caption=Privacy", ref lOption1, ref err), dlg =>
			{
				IPCheckBox box = DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option1");
				Assert.True(box.Checked);
				Assert.Equal("Send data", box.Text);
				Assert.Equal("Privacy", DialogDriver.Get<IPLabel>(dlg, "linkLabel_Link1").Text);
				// One click turns the box off, and it comes back as 2.
				DialogDriver.Click(box);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, lOption1);
		}

		[Fact]
		public void WelcomeOptionComesBackOnCancelAndLinksWithoutCaptionHide()
		{
			long lOption1 = 0;
			string err = "";
			int r = DialogDriver.Run<DlgWelcome, int>(() => new DlgFunctions().IUCS_ShowDialogWelcome(0, "Checkbox1Caption=Send data", ref lOption1, ref err), dlg =>
			{
				// Links given no caption are hidden.
				Assert.False(DialogDriver.Get<IPLabel>(dlg, "linkLabel_Link1").Visible);
				Assert.False(DialogDriver.Get<IPLabel>(dlg, "linkLabel_Link2").Visible);
				DialogDriver.Click(dlg, "checkBox_Option1");
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.Equal(2, r);
			// The box is written back even after Cancel: it started at 0, was clicked once, and
			// comes back as 1.
			Assert.Equal(1, lOption1);
		}

		[Fact]
		public void Welcome2ReadsBackSelection()
		{
			long lSelected = 1;
			string err = "";
			// 1 selects the first radio; Radio2Description fills the label under the second.
			int r = DialogDriver.Run<DlgWelcome2, int>(() => new DlgFunctions().IUCS_ShowDialogWelcome2(0, "Radio1Caption=Typical|Radio2Caption=Custom|Radio2Description=Pick features", ref lSelected, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Checked);
				Assert.Equal("Pick features", DialogDriver.Get<IPLabel>(dlg, "label_Option2Description").Text);
				DialogDriver.Click(dlg, "radioButton_Option2");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, lSelected);
		}

		[Fact]
		public void Welcome2AnyInputButOneSelectsOption2()
		{
			long lSelected = 0;
			string err = "";
			// Any value but 1 starts on option 2, and Back still writes 2 back.
			int r = DialogDriver.Run<DlgWelcome2, int>(() => new DlgFunctions().IUCS_ShowDialogWelcome2(0, "", ref lSelected, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Checked);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			Assert.Equal(2, lSelected);
		}

		[Fact]
		public void Welcome3ReadsBackSelectionAndOption3()
		{
			// lOption3 set to 1 starts checkBox_Option3 checked; clicking it makes it read back as
			// 2.
			long lSelected = 2, lOption3 = 1;
			string err = "";
			int r = DialogDriver.Run<DlgWelcome3, int>(() => new DlgFunctions().IUCS_ShowDialogWelcome3(0, "Radio1Caption=Typical|Checkbox1Caption=Shortcut", ref lSelected, ref lOption3, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option3").Checked);
				DialogDriver.Click(dlg, "radioButton_Option1");
				DialogDriver.Click(dlg, "checkBox_Option3");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(1, lSelected);
			Assert.Equal(2, lOption3);
		}
	}
}
