/*
 * Drives the folder, file, failover-role, extra-button and two-checkbox installer pages through
 * DlgFunctions and checks what each one hands back. Each test seeds ref variables, calls an
 * IUCS_ShowDialog method inside DialogDriver.Run, and uses the second lambda to read and operate
 * the open page. The settings string is a list of Key=Value pairs split by "|". After the page
 * closes, each test checks the int result and the ref values written back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg4Tests
	{
		[Fact]
		public void Folder1BrowsePutsChoiceInBox()
		{
			// strErr is passed by ref to every call but never asserted on; only strFolder carries
			// the page's answer.
			string strFolder = "/tmp", strErr = "";
			// This is the path the chooser should produce when its "Personal" node is picked, so
			// it serves as the expected folder.
			string strHome = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// The settings set the folder label, a 40-character limit on the box and the browse
			// button caption; the seeded "/tmp" must appear in the box before the user changes
			// anything.
			int r = DialogDriver.Run<Dlg1Folder, int>(() => new DlgFunctions().IUCS_ShowDialog1Folder(0, "Textbox1Caption=Data:|Textbox1MaxLength=40|Button1Caption=Pick", ref strFolder, ref strErr), dlg =>
			{
				IPTextBox box = DialogDriver.Get<IPTextBox>(dlg, "textBox_Folder");
				Assert.Equal("/tmp", box.Text);
				Assert.Equal(40, box.MaxLength);
				Assert.Equal("Pick", DialogDriver.Get<Button>(dlg, "button_Browse").Text);
				// The chooser handler is registered before the browse click because the chooser
				// opens as a result of that click and must already know how to answer.
				DialogDriver.OnChooser(chooser =>
				{
					TreeView tree = chooser.Controls.OfType<TreeView>().First();
					// The "Personal" node is looked for among the children of the first root node,
					// not among the roots themselves.
					tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Personal");
					DialogDriver.ClickButton(chooser, "OK");
				});
				// Browse must be clicked before Next; the chosen folder reaches strFolder only
				// through the text box that Browse fills.
				DialogDriver.Click(dlg, "button_Browse");
				DialogDriver.Click(dlg, "button_Next");
			});
			// Next yields 1 here and in every other Next test in these files.
			Assert.Equal(1, r);
			Assert.Equal(strHome, strFolder);
		}

		[Fact]
		public void Folders2BackReturnsBothBoxes()
		{
			// strFolder2 starts empty, so whatever ends up in it can only come from the second
			// box.
			string strFolder1 = "/opt/a", strFolder2 = "", strErr = "";
			// "abc" is not a number, so Textbox2MaxLength is expected to leave the box at its
			// default length.
			int r = DialogDriver.Run<Dlg2Folders, int>(() => new DlgFunctions().IUCS_ShowDialog2Folders(0, "Textbox2Caption=Data:|Textbox2MaxLength=abc", ref strFolder1, ref strFolder2, ref strErr), dlg =>
			{
				Assert.Equal("Data:", DialogDriver.Get<IPLabel>(dlg, "label_Folder2").Text);
				// 32767 is the default MaxLength of a WinForms TextBox, which confirms that the
				// bad value was ignored.
				Assert.Equal(32767, DialogDriver.Get<IPTextBox>(dlg, "textBox_Folder2").MaxLength);
				DialogDriver.Get<IPTextBox>(dlg, "textBox_Folder2").Text = "/var/b";
				DialogDriver.Click(dlg, "button_Back");
			});
			// Back yields 12, and both boxes are still written back, so text typed before Back is
			// kept.
			Assert.Equal(12, r);
			Assert.Equal("/opt/a", strFolder1);
			Assert.Equal("/var/b", strFolder2);
		}

		[Fact]
		public void File1BrowseUsesFilterAndPutsChoiceInBox()
		{
			// A real temporary file is created so the file chooser has an existing path to accept.
			string strPick = Path.GetTempFileName();
			string strFile = "", strErr = "";
			string[] filters = null;
			// Within one setting, "||" separates a filter's display text from its pattern, because
			// a single "|" already separates settings; here that gives two description and pattern
			// pairs.
			int r = DialogDriver.Run<Dlg1File, int>(() => new DlgFunctions().IUCS_ShowDialog1File(0, "FileBrowseFilter1=Text files (*.txt)||*.txt||All files||*.*", ref strFile, ref strErr), dlg =>
			{
				DialogDriver.OnChooser(chooser =>
				{
					// Only controls whose exact type is ComboBox are kept, which skips any
					// subclasses in the chooser.
					ComboBox[] combos = chooser.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
					// The drop-down-list combo holds the filters; the test expects it to show only
					// the description halves, "Text files (*.txt)" and "All files".
					filters = combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDownList).Items.Cast<object>().Select(o => o.ToString()).ToArray();
					// The editable combo is the file name entry, so putting the temp path there
					// selects that file.
					combos.First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = strPick;
					DialogDriver.ClickButton(chooser, "Open");
				});
				DialogDriver.Click(dlg, "button_Browse");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(strPick, strFile);
			Assert.Equal(new[] { "Text files (*.txt)", "All files" }, filters);
		}

		[Fact]
		public void FailoverScenarioCancelReturnsChoice()
		{
			// A starting value of 0 is expected to check the second radio button.
			long lSelected = 0;
			string strErr = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int r = DialogDriver.Run<DlgFailoverScenario, int>(() => new DlgFunctions().IUCS_ShowDialogFailoverScenario(0, "Radio1Caption=Single|Radio2Caption=Cluster", ref lSelected, ref strErr), dlg =>
			{
				// 0 preselects the second option.
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Checked);
				Assert.Equal("Single", DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Text);
				DialogDriver.Click(dlg, "radioButton_Option1");
				// The answer is armed before Cancel because Cancel opens a confirmation box; "Yes"
				// confirms it and lets the page close.
				answer = DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.True(answer.Shown);
			// A confirmed Cancel yields 2, yet lSelected still becomes 1 from the radio button
			// clicked earlier.
			Assert.Equal(2, r);
			Assert.Equal(1, lSelected);
		}

		[Fact]
		public void FailoverScenario1RoleShowsDescriptionsBackKeepsChoice()
		{
			// 2 selects the second option and, after Back, is expected unchanged.
			long lSelected = 2;
			string strErr = "";
			int r = DialogDriver.Run<DlgFailoverS1Role, int>(() => new DlgFunctions().IUCS_ShowDialogFailoverScenario1Role(0, "Radio1Description=Serves|Radio2Description=Waits", ref lSelected, ref strErr), dlg =>
			{
				Assert.Equal("Serves", DialogDriver.Get<IPLabel>(dlg, "label_Option1Description").Text);
				Assert.Equal("Waits", DialogDriver.Get<IPLabel>(dlg, "label_Option2Description").Text);
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Checked);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			Assert.Equal(2, lSelected);
		}

		[Fact]
		public void FailoverScenario2RoleDisablesOnlyTrueOptionsAndReturnsThird()
		{
			long lSelected = 1;
			string strErr = "";
			// DisableRadio1=1 is expected to leave option 1 enabled and DisableRadio2=true to
			// disable option 2, so only the text true disables.
			int r = DialogDriver.Run<DlgFailoverS2Role, int>(() => new DlgFunctions().IUCS_ShowDialogFailoverScenario2Role(0, "Radio3Caption=Witness|Radio3Description=Votes|DisableRadio1=1|DisableRadio2=true", ref lSelected, ref strErr), dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Enabled);
				Assert.False(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Enabled);
				Assert.Equal("Witness", DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option3").Text);
				Assert.Equal("Votes", DialogDriver.Get<IPLabel>(dlg, "label_Option3Description").Text);
				DialogDriver.Click(dlg, "radioButton_Option3");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// Picking the third radio button returns 3, so the ref value is the one-based number
			// of the option.
			Assert.Equal(3, lSelected);
		}

		[Fact]
		public void Button1ExtraButtonReturns21()
		{
			string strErr = "";
			// The Explanation text is not asserted here; the test checks only the button caption
			// and the result.
			int r = DialogDriver.Run<Dlg1Button, int>(() => new DlgFunctions().IUCS_ShowDialog1Button(0, "Explanation=Test first|Button1Caption=Test", ref strErr), dlg =>
			{
				Assert.Equal("Test", DialogDriver.Get<Button>(dlg, "button_Button1").Text);
				DialogDriver.Click(dlg, "button_Button1");
			});
			// The first extra button yields 21.
			Assert.Equal(21, r);
		}

		[Fact]
		public void Buttons2SecondButtonReturns22()
		{
			string strErr = "";
			int r = DialogDriver.Run<Dlg2Buttons, int>(() => new DlgFunctions().IUCS_ShowDialog2Buttons(0, "Button1Caption=New|Button2Caption=Existing", ref strErr), dlg =>
			{
				Assert.Equal("New", DialogDriver.Get<Button>(dlg, "button_Button1").Text);
				Assert.Equal("Existing", DialogDriver.Get<Button>(dlg, "button_Button2").Text);
				DialogDriver.Click(dlg, "button_Button2");
			});
			// The second extra button yields 22, one above the first button.
			Assert.Equal(22, r);
		}

		[Fact]
		public void Checkboxes2DisabledBoxKeepsStateUncheckedComesBackAs2()
		{
			// 1 is expected to start a box checked and 0 unchecked.
			long lOption1 = 1, lOption2 = 0;
			string strErr = "";
			// DisableCheckbox1=1 leaves box 1 enabled, while DisableCheckbox2=TRUE disables box 2,
			// so the true check ignores letter case.
			int r = DialogDriver.Run<Dlg2Checkboxes, int>(() => new DlgFunctions().IUCS_ShowDialog2Checkboxes(0, "Checkbox1Caption=Shortcut|Checkbox2Comment=Starts it|DisableCheckbox1=1|DisableCheckbox2=TRUE", ref lOption1, ref lOption2, ref strErr), dlg =>
			{
				IPCheckBox box1 = DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option1");
				Assert.Equal("Shortcut", box1.Text);
				Assert.Equal("Starts it", DialogDriver.Get<IPLabel>(dlg, "label_Option2Description").Text);
				Assert.True(box1.Enabled && box1.Checked);
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option2").Enabled);
				// The click unchecks box 1, which started checked.
				DialogDriver.Click(box1);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// An unchecked box comes back as 2, not 0: box 1 was cleared by the click and box 2
			// stayed unchecked, and both return 2.
			Assert.Equal(2, lOption1);
			Assert.Equal(2, lOption2);
		}
	}
}
