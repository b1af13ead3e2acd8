/*
 * Covers the six-textbox, HTML, password, user-and-password and list box installer pages. Type
 * sets a named box's Text directly. Several tests arm message box answers before pressing Next, to
 * check that a failed password, confirmation or non-ASCII check shows a message, keeps the page
 * open, and lets a later correct entry or Back finish it. The HTML tests also call the dialog
 * method directly, with no DialogDriver, to see how a missing file is reported.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg7Tests
	{
		/// <summary>
		/// Text is set directly, which also works on read-only boxes because ReadOnly blocks only
		/// user editing.
		/// </summary>
		private static void Type(Form dlg, string strBox, string strText)
		{
			DialogDriver.Get<IPTextBox>(dlg, strBox).Text = strText;
		}

		[Fact]
		public void SixTextboxesNextReturnsEdits()
		{
			string e1 = "one", e2 = "", e3 = "", e4 = "", e5 = "", e6 = "six", err = "";
			int r = DialogDriver.Run<Dlg6Textboxes, int>(() => new DlgFunctions().IUCS_ShowDialog6Textboxes(0, "Heading=H|Textbox1Caption=First", ref e1, ref e2, ref e3, ref e4, ref e5, ref e6, ref err), dlg =>
			{
				// On the six-box page the captions are in labels named "label_Edit" plus the box
				// number.
				Assert.Equal("First", DialogDriver.Get<IPLabel>(dlg, "label_Edit1").Text);
				Assert.Equal("one", DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit1").Text);
				Type(dlg, "textBox_Edit2", "typed");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// Box 1 keeps its seed, box 2 returns the typed text and box 6 keeps "six".
			Assert.Equal("one|typed|six", e1 + "|" + e2 + "|" + e6);
		}

		[Fact]
		public void SixTextboxesFlagsAndBack()
		{
			string e = "", err = "";
			// The same variable e is passed for all six refs, so they all alias one string and
			// only the result code is checked.
			int r = DialogDriver.Run<Dlg6Textboxes, int>(() => new DlgFunctions().IUCS_ShowDialog6Textboxes(0, "Textbox2MaxLength=3|Textbox3MaxLength=x|HideTextbox4=TRUE|DisableTextbox5=true|HideTextbox6=1", ref e, ref e, ref e, ref e, ref e, ref e, ref err), dlg =>
			{
				Assert.Equal(3, DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit2").MaxLength);
				// "x" is not a number, and the test expects 511 on this page, not the TextBox
				// default.
				Assert.Equal(511, DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit3").MaxLength);
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit4").Visible);
				// Hiding a box also hides its label.
				Assert.False(DialogDriver.Get<IPLabel>(dlg, "label_Edit4").Visible);
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit5").Enabled);
				// HideTextbox6=1 does not hide box 6; only true values act.
				Assert.True(DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit6").Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
		}

		[Fact]
		public void HtmlRevalidateReturnsRetry()
		{
			string strFile = Path.GetTempFileName();
			File.WriteAllText(strFile, "<html><body>Report</body></html>");
			string err = "";
			// Mono's WebBrowser now and then throws inside Navigate, so the page is asked to show
			// even when the file does not load.
			int r = DialogDriver.Run<Dlg1HTML, int>(() => new DlgFunctions().IUCS_ShowDialog1HTML(0, "File1=" + strFile + "|Button1Caption=Check again", 1, ref err), dlg =>
			{
				Assert.Equal("Check again", DialogDriver.Get<Button>(dlg, "button_Revalidate").Text);
				// The revalidate button's caption comes from Button1Caption and clicking it yields
				// 20.
				DialogDriver.Click(dlg, "button_Revalidate");
			});
			Assert.Equal(20, r);
		}

		[Fact]
		public void HtmlMissingFileFailsUnlessAsked()
		{
			string err = "";
			// With the fourth argument 0 and a missing file, the call is expected to return -1
			// right away, with the path named in err.
			Assert.Equal(-1, new DlgFunctions().IUCS_ShowDialog1HTML(0, "File1=/nonexistent/x.html", 0, ref err));
			Assert.Contains("/nonexistent/x.html", err);

			DialogDriver.MessageBoxAnswer answer = null;
			// With 1 in the same place, the page still opens for the missing file and can be
			// cancelled, which yields 2.
			int r = DialogDriver.Run<Dlg1HTML, int>(() => new DlgFunctions().IUCS_ShowDialog1HTML(0, "File1=/nonexistent/x.html", 1, ref err), dlg =>
			{
				answer = DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.True(answer.Shown);
			Assert.Equal(2, r);
		}

		[Fact]
		public void PasswordConfirmReturnsPasswordAndOption()
		{
			string pw = "", err = "";
			long opt = 1;
			int r = DialogDriver.Run<DlgPasswordConfirm, int>(() => new DlgFunctions().IUCS_ShowDialogPasswordConfirm(0, "Radio2Caption=Later", ref pw, ref opt, ref err), dlg =>
			{
				// opt 1 checks option 1.
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Checked);
				Type(dlg, "textBox_Password", "s3cret");
				Type(dlg, "textBox_Confirm", "s3cret");
				DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Checked = true;
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("s3cret", pw);
			Assert.Equal(2, opt);
		}

		[Fact]
		public void PasswordMismatchAndNonAsciiKeepPageOpen()
		{
			string pw = "old", err = "";
			long opt = 0;
			DialogDriver.MessageBoxAnswer mismatch = null, nonAscii = null;
			// Only the mismatch title is customized, so the mismatch text stays at its built-in
			// wording; the non-ASCII text is customized.
			int r = DialogDriver.Run<DlgPasswordConfirm, int>(() => new DlgFunctions().IUCS_ShowDialogPasswordConfirm(0, "Title_PasswordsDontMatch=Mismatch|Msg_PasswordNonASCII=ASCII only", ref pw, ref opt, ref err), dlg =>
			{
				// Only the confirmation is filled in, so the password box and the confirmation
				// differ.
				Type(dlg, "textBox_Confirm", "other");
				mismatch = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				// A failed check leaves the page visible so the user can correct the entry.
				Assert.True(dlg.Visible);
				// Both boxes match here, but "pässword" has a non-ASCII character, which brings up
				// the second message.
				Type(dlg, "textBox_Password", "pässword");
				Type(dlg, "textBox_Confirm", "pässword");
				nonAscii = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				Assert.True(dlg.Visible);
				Type(dlg, "textBox_Password", "new");
				Type(dlg, "textBox_Confirm", "new");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal("Mismatch", mismatch.Title);
			Assert.Equal("The passwords do not match.", mismatch.Text);
			Assert.Equal("ASCII only", nonAscii.Text);
			Assert.Equal(1, r);
			Assert.Equal("new", pw);
			// opt started at 0 and no radio button was touched, yet the result is 2.
			Assert.Equal(2, opt);
		}

		[Fact]
		public void UserPasswordReturnsEntries()
		{
			string user = "admin", pw = "", err = "";
			int r = DialogDriver.Run<DlgUserPassword, int>(() => new DlgFunctions().IUCS_ShowDialogUserPassword(0, "Textbox1Caption=Login:|Textbox1ReadOnly=True", ref user, ref pw, ref err), dlg =>
			{
				Assert.Equal("Login:", DialogDriver.Get<IPLabel>(dlg, "label_User").Text);
				// Textbox1ReadOnly=True makes the user box read-only, so "admin" comes back
				// unchanged.
				Assert.True(DialogDriver.Get<IPTextBox>(dlg, "textBox_User").ReadOnly);
				Type(dlg, "textBox_Password", "pw");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("admin", user);
			Assert.Equal("pw", pw);
		}

		[Fact]
		public void NonAsciiUserNameOnlyCheckedWithMessage()
		{
			string user = "jörg", pw = "", err = "";
			DialogDriver.MessageBoxAnswer answer = null;
			// A non-ASCII user name is rejected only when the username message keys are supplied.
			int r = DialogDriver.Run<DlgUserPassword, int>(() => new DlgFunctions().IUCS_ShowDialogUserPassword(0, "Title_UsernameNonASCII=Name|Msg_UsernameNonASCII=Plain letters", ref user, ref pw, ref err), dlg =>
			{
				answer = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				Assert.True(dlg.Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal("Name", answer.Title);
			Assert.Equal("Plain letters", answer.Text);
			Assert.Equal(12, r);

			// With empty settings the same "jörg" passes Next and comes back unchanged.
			r = DialogDriver.Run<DlgUserPassword, int>(() => new DlgFunctions().IUCS_ShowDialogUserPassword(0, "", ref user, ref pw, ref err), dlg => DialogDriver.Click(dlg, "button_Next"));
			Assert.Equal(1, r);
			Assert.Equal("jörg", user);
		}

		[Fact]
		public void UserPasswordConfirmChecksConfirmation()
		{
			string user = "", pw = "", err = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int r = DialogDriver.Run<DlgUserPasswordConfirm, int>(() => new DlgFunctions().IUCS_ShowDialogUserPasswordConfirm(0, "Textbox3Caption=Again:|Footer=Note", ref user, ref pw, ref err), dlg =>
			{
				Assert.Equal("Again:", DialogDriver.Get<IPLabel>(dlg, "label_Confirm").Text);
				Assert.Equal("Note", DialogDriver.Get<IPLabel>(dlg, "label_Footnote").Text);
				// Typed as a user would: the cursor starts in the user box, Tab goes to the password, then the confirmation.
				DialogDriver.TypeWithTabs(dlg, "alice", "pw3", "pw4");
				// The Tab-typed confirmation "pw4" differs from "pw3", so Next shows a message and
				// the page stays open.
				answer = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				Assert.True(dlg.Visible);
				// Fixing only the confirmation is enough; the user name and password typed earlier
				// are kept.
				Type(dlg, "textBox_Confirm", "pw3");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.True(answer.Shown);
			Assert.Equal(1, r);
			Assert.Equal("alice", user);
			Assert.Equal("pw3", pw);
		}

		[Fact]
		public void UserPasswordConfirmX2ReturnsBothSets()
		{
			string u1 = "u1", p1 = "p1", u2 = "", p2 = "", err = "";
			// DisableTextbox3 is expected to disable both the first password box and its
			// confirmation, and Textbox4ReadOnly makes the second user name box read-only.
			int r = DialogDriver.Run<DlgUserPasswordConfirmX2, int>(() => new DlgFunctions().IUCS_ShowDialogUserPasswordConfirmX2(0, "DisableTextbox3=True|Textbox4ReadOnly=True", ref u1, ref p1, ref u2, ref p2, ref err), dlg =>
			{
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Password1").Enabled);
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Confirm1").Enabled);
				Assert.True(DialogDriver.Get<IPTextBox>(dlg, "textBox_Username2").ReadOnly);
				// Type writes the read-only box directly, so "u2" still comes back.
				Type(dlg, "textBox_Username2", "u2");
				Type(dlg, "textBox_Password2", "p2");
				Type(dlg, "textBox_Confirm2", "p2");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// The first set, whose boxes are disabled, comes back as seeded.
			Assert.Equal("u1 p1 u2 p2", u1 + " " + p1 + " " + u2 + " " + p2);
		}

		[Fact]
		public void X2SecondSetMismatchKeepsPageOpen()
		{
			string u1 = "", p1 = "", u2 = "", p2 = "", err = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int r = DialogDriver.Run<DlgUserPasswordConfirmX2, int>(() => new DlgFunctions().IUCS_ShowDialogUserPasswordConfirmX2(0, "", ref u1, ref p1, ref u2, ref p2, ref err), dlg =>
			{
				// The second confirmation is left empty, so "x" fails the match check for the
				// second set.
				Type(dlg, "textBox_Password2", "x");
				answer = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				Assert.True(dlg.Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.True(answer.Shown);
			Assert.Equal(12, r);
			// Back still hands back the unconfirmed second password.
			Assert.Equal("x", p2);
		}

		[Fact]
		public void ListboxMultipleReturnsPickedItems()
		{
			string sel = "b|zz", err = "";
			// Mode 3 gives MultiSimple. Splitting "a|b||c" drops the empty entry and leaves 3
			// items. The seed "b|zz" selects b, and the unknown zz is ignored.
			int r = DialogDriver.Run<Dlg1Listbox, int>(() => new DlgFunctions().IUCS_ShowDialog1Listbox(0, "Explanation=Pick", 3, "a|b||c", ref sel, ref err), dlg =>
			{
				ListBox list = DialogDriver.Get<ListBox>(dlg, "listBox_Items");
				Assert.Equal(3, list.Items.Count);
				Assert.Equal(SelectionMode.MultiSimple, list.SelectionMode);
				list.SetSelected(2, true);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// Selected items come back in list order joined by "|", with no framing bars: b and c
			// give "b|c".
			Assert.Equal("b|c", sel);
		}

		[Fact]
		public void ListboxSingleAndNoneModes()
		{
			string sel = "a", err = "";
			int r = DialogDriver.Run<Dlg1Listbox, int>(() => new DlgFunctions().IUCS_ShowDialog1Listbox(0, "", 2, "a|b", ref sel, ref err), dlg =>
			{
				ListBox list = DialogDriver.Get<ListBox>(dlg, "listBox_Items");
				// Mode 2 gives single selection, so selecting b replaces the seeded a.
				Assert.Equal(SelectionMode.One, list.SelectionMode);
				list.SetSelected(1, true);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal("b", sel);

			sel = "a";
			DialogDriver.MessageBoxAnswer answer = null;
			r = DialogDriver.Run<Dlg1Listbox, int>(() => new DlgFunctions().IUCS_ShowDialog1Listbox(0, "", 1, "a|b", ref sel, ref err), dlg =>
			{
				ListBox list = DialogDriver.Get<ListBox>(dlg, "listBox_Items");
				// Mode 1 allows no selection, so the seed "a" selects nothing.
				Assert.Equal(SelectionMode.None, list.SelectionMode);
				Assert.Empty(list.SelectedItems);
				answer = DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.Equal(2, r);
			// Even after a confirmed Cancel with result 2, the selection is written back empty.
			Assert.Equal("", sel);
		}
	}
}
