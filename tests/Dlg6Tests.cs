/*
 * Covers the text-box installer pages, from one to five boxes, one of which also has a check box.
 * Box builds a control name from a box number. Each test sets captions, footers or length limits
 * through the settings string, types into the boxes and closes the page, then checks that Next,
 * Back or a confirmed Cancel all write the box text back to the ref strings.
 */
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg6Tests
	{
		/// <summary>
		/// Box names follow "textBox_Edit" plus the one-based box number, for example n = 3 gives
		/// "textBox_Edit3".
		/// </summary>
		private static IPTextBox Box(Form dlg, int n)
		{
			return DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit" + n);
		}

		[Fact]
		public void OneTextboxNextHandsBackTextWithMaxLength()
		{
			string strEdit = "old", err = "";
			int r = DialogDriver.Run<Dlg1Textbox, int>(() => new DlgFunctions().IUCS_ShowDialog1Textbox(0,
				"Explanation=Where?|Textbox1Caption=Folder:|Textbox1MaxLength=5", ref strEdit, ref err), dlg =>
			{
				Assert.Equal("Folder:", DialogDriver.Get<IPLabel>(dlg, "label_TextboxCaption").Text);
				Assert.Equal("old", Box(dlg, 1).Text);
				// Textbox1MaxLength=5 is applied to the box; the "/opt" entered next is 4
				// characters and fits.
				Assert.Equal(5, Box(dlg, 1).MaxLength);
				Box(dlg, 1).Text = "/opt";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("/opt", strEdit);
		}

		[Fact]
		public void OneTextbox2BackShowsFootnoteAndHandsBackText()
		{
			string strEdit = "", err = "";
			int r = DialogDriver.Run<Dlg1Textbox2, int>(() => new DlgFunctions().IUCS_ShowDialog1Textbox2(0,
				"Footer=Needs 200 MB", ref strEdit, ref err), dlg =>
			{
				Assert.Equal("Needs 200 MB", DialogDriver.Get<IPLabel>(dlg, "label_Footnote").Text);
				Box(dlg, 1).Text = "typed";
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			// Back yields 12 and still returns the typed text.
			Assert.Equal("typed", strEdit);
		}

		[Fact]
		public void TwoTextboxesNextAndMaxLengthOnlyFromNumbers()
		{
			string strEdit1 = "a", strEdit2 = "b", err = "";
			int r = DialogDriver.Run<Dlg2Textboxes, int>(() => new DlgFunctions().IUCS_ShowDialog2Textboxes(0,
				"Textbox1Caption=Host:|Textbox2Caption=Port:|Textbox1MaxLength=abc|Textbox2MaxLength=5", ref strEdit1, ref strEdit2, ref err), dlg =>
			{
				Assert.Equal("Port:", DialogDriver.Get<IPLabel>(dlg, "label_Textbox2Caption").Text);
				// The non-number "abc" leaves box 1 at the default TextBox MaxLength, while the
				// number 5 on box 2 is applied.
				Assert.Equal(new TextBox().MaxLength, Box(dlg, 1).MaxLength);
				Assert.Equal(5, Box(dlg, 2).MaxLength);
				Box(dlg, 1).Text = "proxy";
				Box(dlg, 2).Text = "8080";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("proxy", strEdit1);
			Assert.Equal("8080", strEdit2);
		}

		[Fact]
		public void TwoTextboxes_2CancelConfirmedReturns2()
		{
			string strEdit1 = "svc", strEdit2 = "", err = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int r = DialogDriver.Run<Dlg2Textboxes_2, int>(() => new DlgFunctions().IUCS_ShowDialog2Textboxes_2(0,
				"Explanation2=Leave empty for local", ref strEdit1, ref strEdit2, ref err), dlg =>
			{
				Assert.Equal("Leave empty for local", DialogDriver.Get<IPLabel>(dlg, "label_Explanation2").Text);
				Box(dlg, 2).Text = "CORP";
				answer = DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.True(answer.Shown);
			Assert.Equal(2, r);
			// After a confirmed Cancel both strings are written back, the unchanged "svc" and the
			// typed "CORP".
			Assert.Equal("svc", strEdit1);
			Assert.Equal("CORP", strEdit2);
		}

		[Fact]
		public void TwoTextboxes3NextHandsBackText()
		{
			string strEdit1 = "Default", strEdit2 = "/", err = "";
			int r = DialogDriver.Run<Dlg2Textboxes3, int>(() => new DlgFunctions().IUCS_ShowDialog2Textboxes3(0,
				"Textbox1Caption=Site:", ref strEdit1, ref strEdit2, ref err), dlg =>
			{
				Assert.Equal("Site:", DialogDriver.Get<IPLabel>(dlg, "label_Textbox1Caption").Text);
				Box(dlg, 2).Text = "/app";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// Box 1 was not edited, so its seed "Default" comes back as it was.
			Assert.Equal("Default", strEdit1);
			Assert.Equal("/app", strEdit2);
		}

		[Fact]
		public void ThreeTextboxesNextHandsBackText()
		{
			string strEdit1 = "", strEdit2 = "", strEdit3 = "555", err = "";
			int r = DialogDriver.Run<Dlg3Textboxes, int>(() => new DlgFunctions().IUCS_ShowDialog3Textboxes(0,
				"Textbox3Caption=Phone:|Textbox3MaxLength=4", ref strEdit1, ref strEdit2, ref strEdit3, ref err), dlg =>
			{
				Assert.Equal("Phone:", DialogDriver.Get<IPLabel>(dlg, "label_Textbox3Caption").Text);
				Assert.Equal(4, Box(dlg, 3).MaxLength);
				Box(dlg, 1).Text = "Ann";
				Box(dlg, 3).Text = "1234";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// The untouched box 2 returns "", and "1234" fits the four-character limit on box 3.
			Assert.Equal(new[] { "Ann", "", "1234" }, new[] { strEdit1, strEdit2, strEdit3 });
		}

		[Fact]
		public void FiveTextboxesCheckboxNextHandsBackAllAndDisables()
		{
			string s1 = "h", s2 = "25", s3 = "", s4 = "", s5 = "", err = "";
			long lOption1 = 1;
			// The ref order is s1, s2, s3, lOption1, s4, s5: the check box value sits between the
			// third and fourth strings.
			int r = DialogDriver.Run<Dlg5Textboxes1Checkbox, int>(() => new DlgFunctions().IUCS_ShowDialog5Textboxes1Checkbox(0,
				"Textbox5Caption=Password:|Textbox4MaxLength=3|Checkbox1Caption=Login|DisableCheckbox1=True", ref s1, ref s2, ref s3, ref lOption1, ref s4, ref s5, ref err), dlg =>
			{
				IPCheckBox checkBox = DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option1");
				Assert.Equal("Login", checkBox.Text);
				// lOption1 1 starts the box checked; DisableCheckbox1=True then disables it, so
				// its value stays 1.
				Assert.True(checkBox.Checked);
				Assert.False(checkBox.Enabled);
				Assert.Equal("Password:", DialogDriver.Get<IPLabel>(dlg, "label_Textbox5Caption").Text);
				Assert.Equal(3, Box(dlg, 4).MaxLength);
				for (int n = 1; n <= 5; n++)
					Box(dlg, n).Text = "v" + n;
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(new[] { "v1", "v2", "v3", "v4", "v5" }, new[] { s1, s2, s3, s4, s5 });
			Assert.Equal(1, lOption1);
		}
	}
}
