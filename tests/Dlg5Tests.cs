/*
 * Covers the five-checkbox, checkbox-list, radio-plus-combo, and two- and three-radio installer
 * pages. Check sets a check box or radio button state directly on the page, and each test then
 * presses Next, Back, Refresh or Cancel and compares the result code and the ref values written
 * back. The tests pin down how the pages parse their inputs: newline-separated item lists with ID
 * and Name keys, "|"-framed selection strings, custom or default item separators, and which
 * Disable values really disable a control.
 */
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg5Tests
	{
		/// <summary>
		/// Sets Checked directly instead of clicking, so a radio button can be set true without
		/// going through a mouse click. The cast to RadioButton assumes any control that is not a
		/// CheckBox is a radio button.
		/// </summary>
		private static void Check<T>(Form dlg, string strName, bool bChecked) where T : ButtonBase
		{
			Control c = DialogDriver.Get<T>(dlg, strName);
			if (c is CheckBox) ((CheckBox)c).Checked = bChecked; else ((RadioButton)c).Checked = bChecked;
		}

		[Fact]
		public void FiveCheckboxesNextHandsBackStates()
		{
			// l4 starts checked and its box is disabled, so it shows whether a disabled box keeps
			// its starting state.
			long l1 = 1, l2 = 0, l3 = 0, l4 = 1, l5 = 0; string err = "";
			int r = DialogDriver.Run<Dlg5Checkboxes, int>(() => new DlgFunctions().IUCS_ShowDialog5Checkboxes(0,
				"Checkbox1Caption=Server|Checkbox1Comment=Main|Checkbox2Caption=Console|Checkbox3Caption=Docs|Checkbox4Caption=Samples|DisableCheckbox4=True|Checkbox5Caption=Tools",
				ref l1, ref l2, ref l3, ref l4, ref l5, ref err), dlg =>
			{
				Assert.Equal("Main", DialogDriver.Get<IPLabel>(dlg, "label_Option1Comment").Text);
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option4").Enabled);
				Check<IPCheckBox>(dlg, "checkBox_Option1", false);
				Check<IPCheckBox>(dlg, "checkBox_Option3", true);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// Traced: l1 1 is unchecked and gives 2; l2 0 stays unchecked and gives 2; l3 is
			// checked and gives 1; l4 is disabled and keeps 1; l5 gives 2.
			Assert.Equal(new long[] { 2, 2, 1, 1, 2 }, new[] { l1, l2, l3, l4, l5 });
		}

		[Fact]
		public void FiveCheckboxesOnlyTrueDisablesAndNoCaptionHides()
		{
			long l1 = 0, l2 = 0, l3 = 1, l4 = 0, l5 = 0; string err = "";
			int r = DialogDriver.Run<Dlg5Checkboxes, int>(() => new DlgFunctions().IUCS_ShowDialog5Checkboxes(0,
				"Checkbox1Caption=A|DisableCheckbox1=1|Checkbox2Caption=B|DisableCheckbox2=true", ref l1, ref l2, ref l3, ref l4, ref l5, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option1").Enabled);
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option2").Enabled);
				// Box 3 has no caption and is hidden even though l3 starts checked.
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option3").Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			// Back leaves the hidden box's value at 1.
			Assert.Equal(1, l3);
		}

		[Fact]
		public void CheckboxListNextHandsBackSelection()
		{
			string strSelected = "b", err = "";
			int r = DialogDriver.Run<DlgMultipleCheckboxes, int>(() => new DlgFunctions().IUCS_ShowDialogCheckboxList(0, "Explanation=Pick",
				"ID=a|Name=Alpha\nID=b|Name=Beta\nID=c\nName=No ID", ref strSelected, ref err), dlg =>
			{
				// Each box is named "checkBox_" plus its item ID.
				Assert.Equal("Alpha", DialogDriver.Get<IPCheckBox>(dlg, "checkBox_a").Text);
				Assert.Equal("c", DialogDriver.Get<IPCheckBox>(dlg, "checkBox_c").Text);
				Assert.Equal(3, DialogDriver.Get<Panel>(dlg, "panel_Checkboxes").Controls.Count);
				Assert.True(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_b").Checked);
				Check<IPCheckBox>(dlg, "checkBox_c", true);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// The selection is sent back framed by "|" on both sides and between IDs: b and c give
			// "|b|c|".
			Assert.Equal("|b|c|", strSelected);
		}

		[Fact]
		public void CheckboxListRefreshReturns20AndEmptySelection()
		{
			string strSelected = "|a|", err = "";
			int r = DialogDriver.Run<DlgMultipleCheckboxes, int>(() => new DlgFunctions().IUCS_ShowDialogCheckboxList(0, "",
				"ID=a|Name=Alpha\r\nID=ab|Name=AB", ref strSelected, ref err), dlg =>
			{
				// The seed "|a|" checks a but not ab, because the "|" framing stops "a" from
				// matching inside "ab".
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_ab").Checked);
				Check<IPCheckBox>(dlg, "checkBox_a", false);
				DialogDriver.Click(dlg, "button_Refresh");
			});
			Assert.Equal(20, r);
			// Refresh yields 20, and with nothing checked the selection becomes an empty string,
			// not "||".
			Assert.Equal("", strSelected);
		}

		[Fact]
		public void ComboPageNextHandsBackOptionItemAndText()
		{
			long lSel = 1; string strID = "b", strEdit = "old", err = "";
			int r = DialogDriver.Run<Dlg2Radio1Combo1Textbox, int>(() => new DlgFunctions().IUCS_ShowDialog2Radio1Combo1Textbox(0,
				"Groupbox1Caption=Server|Radio2Caption=Existing|Textbox1Caption=Name:", ref lSel, "a;b;c", ";", ref strID, ref strEdit, ref err), dlg =>
			{
				ComboBox combo = DialogDriver.Get<ComboBox>(dlg, "comboBox_Option2Items");
				Assert.Equal("b", combo.Text);
				// With lSel 1, option 1 is checked and the combo that belongs to option 2 starts
				// disabled.
				Assert.False(combo.Enabled);
				Check<IPRadioButton>(dlg, "radioButton_Option2", true);
				// Checking option 2 is expected to enable its combo right away.
				Assert.True(combo.Enabled);
				combo.SelectedIndex = 2;
				DialogDriver.Get<IPTextBox>(dlg, "textBox_Edit1").Text = "db1";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, lSel);
			// strID returns the item at the chosen index: index 2 of a;b;c is "c".
			Assert.Equal("c", strID);
			Assert.Equal("db1", strEdit);
		}

		[Fact]
		public void ComboPageDefaultSeparatorAndUnknownID()
		{
			long lSel = 2; string strID = "x", strEdit = "", err = "";
			int r = DialogDriver.Run<Dlg2Radio1Combo1Textbox, int>(() => new DlgFunctions().IUCS_ShowDialog2Radio1Combo1Textbox(0,
				"", ref lSel, "a|b", "", ref strID, ref strEdit, ref err), dlg =>
			{
				Assert.Equal(2, DialogDriver.Get<ComboBox>(dlg, "comboBox_Option2Items").Items.Count);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// "x" matches no item, so nothing is selected and strID comes back empty even though
			// option 2 is checked.
			Assert.Equal("", strID);
		}

		[Fact]
		public void TwoRadioButtonsBackHandsBackChoice()
		{
			long lSel = 1; string err = "";
			int r = DialogDriver.Run<Dlg2RadioButtons, int>(() => new DlgFunctions().IUCS_ShowDialog2RadioButtons(0,
				"Groupbox1Caption=Mode|Groupbox1Description=Pick one|Radio1Caption=Express", ref lSel, ref err), dlg =>
			{
				Assert.Equal("Mode", DialogDriver.Get<GroupBox>(dlg, "groupBox_Options").Text);
				Assert.Equal("Express", DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Text);
				Check<IPRadioButton>(dlg, "radioButton_Option2", true);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			// Back still hands back the radio choice made just before it, 2.
			Assert.Equal(2, lSel);
		}

		[Fact]
		public void TwoRadioButtonsCheckboxNextHandsBackBoth()
		{
			long lSel = 2, l3 = 0; string err = "";
			int r = DialogDriver.Run<Dlg2RadioButtons1Checkbox, int>(() => new DlgFunctions().IUCS_ShowDialog2RadioButtons1Checkbox(0,
				"Groupbox1Caption=Account|Checkbox1Caption=Start now", ref lSel, ref l3, ref err), dlg =>
			{
				// lSel 2 preselects option 2 on this page.
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Checked);
				Check<IPRadioButton>(dlg, "radioButton_Option1", true);
				Check<IPCheckBox>(dlg, "checkBox_Option3", true);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(1, lSel);
			// The check box's value comes back as 1 when it is checked.
			Assert.Equal(1, l3);
		}

		[Fact]
		public void TwoRadioButtonsCheckbox2CancelConfirmedReturns2()
		{
			long lSel = 1, l3 = 1; string err = "";
			DialogDriver.MessageBoxAnswer answer = null;
			int r = DialogDriver.Run<Dlg2RadioButtons1Checkbox2, int>(() => new DlgFunctions().IUCS_ShowDialog2RadioButtons1Checkbox2(0,
				"Radio1Description=Keeps data|Radio2Caption=Clean|DisableRadio2=TRUE|Checkbox1Caption=Back up", ref lSel, ref l3, ref err), dlg =>
			{
				Assert.Equal("Keeps data", DialogDriver.Get<IPLabel>(dlg, "label_Option1Description").Text);
				Assert.False(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Enabled);
				Check<IPCheckBox>(dlg, "checkBox_Option3", false);
				answer = DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.True(answer.Shown);
			Assert.Equal(2, r);
			Assert.Equal(1, lSel);
			// Cancel yields 2 and still writes the values back: the cleared check box comes back
			// as 2.
			Assert.Equal(2, l3);
		}

		[Fact]
		public void ThreeRadioButtonsNextHandsBackThirdAndDisables()
		{
			// On the three-option page, a starting value of 0 checks option 3.
			long lSel = 0; string err = "";
			int r = DialogDriver.Run<Dlg3RadioButtons, int>(() => new DlgFunctions().IUCS_ShowDialog3RadioButtons(0,
				"Radio3Caption=Custom|DisableRadio1=true|DisableRadio2=yes", ref lSel, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option3").Checked);
				Assert.False(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Enabled);
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Enabled);
				Check<IPRadioButton>(dlg, "radioButton_Option2", true);
				// Option 2 is checked first and then option 3; the last radio button checked sets
				// the result, which is 3.
				Check<IPRadioButton>(dlg, "radioButton_Option3", true);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(3, lSel);
		}
	}
}
