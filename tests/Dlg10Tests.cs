/*
 * Each test drives one certificate, gateway or radio-button page through DlgFunctions, with the
 * page settings in strConfig as pipe-separated Name=Value pairs and the page's results in ref
 * arguments. DialogDriver.Run shows the page on the test thread while the lambda checks how the
 * settings shaped the controls, then changes them and presses Next, Back or Cancel. Once the page
 * closes, the test checks the return code (1 for Next, 12 for Back, 2 for a confirmed Cancel), the
 * option number written back and the strings handed back.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg10Tests
	{
		/// <summary>
		/// Three items split by '|'; each item's details are split by ';', and the first detail is
		/// the ID. The last item has only an ID, so the page has nothing else to show for it.
		/// </summary>
		private const string Certs = "AB12;CN=host1;2026-01-01|CD34;CN=host2|EF56";

		/// <summary>
		/// Returns the page's code and hands back file, password, interface and port, in that
		/// order, so tests can compare the whole array at once.
		/// </summary>
		private static int Gateway(string strConfig, ref long lOption, Action<DlgGatewayConfiguration> act, out string[] outputs)
		{
			// A lambda cannot capture a ref parameter, so the option goes through the local l and
			// is copied back after the page closes.
			long l = lOption;
			string file = "/tmp/old.pfx", pass = "", itf = "10.0.0.5", port = "8443", err = "";
			int r = DialogDriver.Run<DlgGatewayConfiguration, int>(() => new DlgFunctions().IUCS_ShowDialogGatewayConfiguration(0, strConfig, ref l, ref file, ref pass, "0.0.0.0|10.0.0.5", ref itf, ref port, ref err), act);
			lOption = l;
			outputs = new[] { file, pass, itf, port };
			return r;
		}

		[Fact]
		public void GatewayConfigurationNextHandsBackEntries()
		{
			// Option 2 is expected to start with the self-signed radio checked; choosing Existing
			// must write back 1.
			long l = 2;
			string[] o;
			// Radio1Caption relabels the Existing radio, as the assert in the lambda checks.
			int r = Gateway("Radio1Caption=Use file|Textbox2Caption=Port:", ref l, dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_SelfSigned").Checked);
				Assert.Equal("Use file", DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Existing").Text);
				Assert.Equal("10.0.0.5", DialogDriver.Get<ComboBox>(dlg, "comboBox_Interface").Text);
				DialogDriver.Click(dlg, "radioButton_Existing");
				DialogDriver.Get<IPTextBox>(dlg, "textBox_ExistingCertPassword").Text = "pw";
				DialogDriver.Get<ComboBox>(dlg, "comboBox_Interface").SelectedIndex = 0;
				DialogDriver.Get<IPTextBox>(dlg, "textBox_Port").Text = "443";
				DialogDriver.Click(dlg, "button_Next");
			}, out o);
			Assert.Equal(1, r);
			Assert.Equal(1, l);
			// The file keeps its starting value because the test never edits that box; password,
			// interface and port are what the test entered.
			Assert.Equal(new[] { "/tmp/old.pfx", "pw", "0.0.0.0", "443" }, o);
		}

		[Fact]
		public void GatewayConfigurationDefaultsAndMaxLengths()
		{
			// An option other than 1 or 2 preselects "no changes" (3); the max lengths arrive as
			// strings; Back gives 12.
			long l = 0;
			string[] o;
			int r = Gateway("Textbox1MaxLength=40|Textbox2MaxLength=5", ref l, dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_NoChanges").Checked);
				// Textbox1MaxLength reaches the existing-certificate file box and
				// Textbox2MaxLength the port box.
				Assert.Equal(40, DialogDriver.Get<IPTextBox>(dlg, "textBox_ExistingCertFile").MaxLength);
				Assert.Equal(5, DialogDriver.Get<IPTextBox>(dlg, "textBox_Port").MaxLength);
				DialogDriver.Click(dlg, "button_Back");
			}, out o);
			Assert.Equal(12, r);
			// Option 0 came in, and the preselected 3 is written back although the page was left
			// with Back.
			Assert.Equal(3, l);
		}

		private static int Certificate(string strConfig, string strSeparator, ref long lOption, Action<DlgCertificate> act, out string[] outputs)
		{
			long l = lOption;
			string id = "CD34", name = "host", file = "/tmp/a.pfx", err = "";
			// With ":" the list's ';' become ':', so the same items reach the page under the
			// caller's separator; with "" they keep ';'.
			int r = DialogDriver.Run<DlgCertificate, int>(() => new DlgFunctions().IUCS_ShowDialogCertificate(0, strConfig, ref l, strSeparator == ":" ? Certs.Replace(';', ':') : Certs, strSeparator, ref id, ref name, ref file, ref err), act);
			lOption = l;
			outputs = new[] { id, name, file };
			return r;
		}

		[Fact]
		public void CertificateNextHandsBackSelections()
		{
			long l = 1;
			string[] o;
			int r = Certificate("Radio2Caption=Existing|Button2Caption=View", "", ref l, dlg =>
			{
				Assert.True(DialogDriver.Get<Button>(dlg, "button_Option2").Visible);
				ComboBox combo = DialogDriver.Get<ComboBox>(dlg, "comboBox_Option2");
				// The starting ID CD34 selects the second item, which is shown by its caption
				// without the ID.
				Assert.Equal("CN=host2", combo.Text);
				DialogDriver.Click(dlg, "radioButton_Option2");
				combo.SelectedIndex = 0;
				DialogDriver.Get<IPTextBox>(dlg, "textBox_Option1").Text = "web01";
				DialogDriver.Click(dlg, "button_Next");
			}, out o);
			Assert.Equal(1, r);
			Assert.Equal(2, l);
			// The ID follows the combo's index 0 (AB12), the name is the first text box and the
			// file is unchanged.
			Assert.Equal(new[] { "AB12", "web01", "/tmp/a.pfx" }, o);
		}

		[Fact]
		public void CertificateItemsSeparatorAndHiddenBoxes()
		{
			// The caller's separator splits the details, the first is the ID, the others make
			// the caption, an item with only an ID shows it; hidden boxes; Cancel gives 2.
			long l = 3;
			string[] o;
			int r = Certificate("HideTextbox1=True|HideTextbox3=TRUE", ":", ref l, dlg =>
			{
				ComboBox combo = DialogDriver.Get<ComboBox>(dlg, "comboBox_Option2");
				// The non-ID details of the first item are joined with " - " to make its caption.
				Assert.Equal(new[] { "CN=host1 - 2026-01-01", "CN=host2", "EF56" }, new[] { combo.GetItemText(combo.Items[0]), combo.GetItemText(combo.Items[1]), combo.GetItemText(combo.Items[2]) });
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Option1").Visible);
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Option3").Visible);
				Assert.False(DialogDriver.Get<Button>(dlg, "button_Option2").Visible);
				combo.SelectedIndex = 2;
				// Must be armed before the Cancel click, because the confirmation box opens inside
				// that click and the timer then answers it Yes.
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			}, out o);
			// Cancel gives 2 and leaves the option at 3, yet the ID still reflects the item
			// selected before cancelling.
			Assert.Equal(2, r);
			Assert.Equal(3, l);
			Assert.Equal("EF56", o[0]);
		}

		[Fact]
		public void Certificate2ShowsTwoOptionsAndFooter()
		{
			long l = 1;
			string id = "", err = "";
			// Hyperlink1Caption is expected to become the footer text, and this page has no third
			// option.
			int r = DialogDriver.Run<DlgCertificate2, int>(() => new DlgFunctions().IUCS_ShowDialogCertificate2(0, "Hyperlink1Caption=Footer text", ref l, Certs, "", ref id, ref err), dlg =>
			{
				Assert.False(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option3").Visible);
				Assert.Equal("Footer text", DialogDriver.Get<IPLabel>(dlg, "label_Footer").Text);
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Checked);
				DialogDriver.Click(dlg, "radioButton_Option2");
				// Index 1 is the CD34 item, which the page must hand back as the ID.
				DialogDriver.Get<ComboBox>(dlg, "comboBox_Option2").SelectedIndex = 1;
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, l);
			Assert.Equal("CD34", id);
		}

		[Fact]
		public void Certificate3NextHandsBackFileAndPassword()
		{
			long l = 0;
			string name = "", file = "/tmp/a.pfx", pass = "", err = "";
			int r = DialogDriver.Run<DlgCertificate3, int>(() => new DlgFunctions().IUCS_ShowDialogCertificate3(0, "Textbox3Caption=File password:", ref l, ref name, ref file, ref pass, ref err), dlg =>
			{
				// No option given: option 1 stands.
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Checked);
				// Textbox3Caption labels the second box of option 2, not a box of a third option.
				Assert.Equal("File password:", DialogDriver.Get<IPLabel>(dlg, "label_Option2Textbox2").Text);
				DialogDriver.Click(dlg, "radioButton_Option2");
				DialogDriver.Get<IPTextBox>(dlg, "textBox_Option2Textbox2").Text = "pw";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, l);
			// The file keeps its starting value; only the password typed into option 2's second
			// box changes.
			Assert.Equal("/tmp/a.pfx", file);
			Assert.Equal("pw", pass);
		}

		[Fact]
		public void Certificate3HidesBoxes()
		{
			long l = 2;
			string name = "", file = "", pass = "", err = "";
			int r = DialogDriver.Run<DlgCertificate3, int>(() => new DlgFunctions().IUCS_ShowDialogCertificate3(0, "HideTextbox2=True|HideTextbox3=True", ref l, ref name, ref file, ref pass, ref err), dlg =>
			{
				// HideTextbox2 and HideTextbox3 hide option 2's two boxes while its button stays
				// visible.
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Option2").Visible);
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Option2Textbox2").Visible);
				Assert.True(DialogDriver.Get<Button>(dlg, "button_Option2").Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			// Back gives 12 and leaves option 2 as it was passed in.
			Assert.Equal(12, r);
			Assert.Equal(2, l);
		}

		[Fact]
		public void TwoRadioButtonsNextHandsBackTextboxes()
		{
			long l = 0;
			string t1 = "a", t2 = "b", err = "";
			int r = DialogDriver.Run<Dlg2RadioButtons2Textboxes, int>(() => new DlgFunctions().IUCS_ShowDialog2RadioButtons2Textboxes(0, "Textbox1Caption=Server:", ref l, ref t1, ref t2, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Checked);
				Assert.Equal("Server:", DialogDriver.Get<IPLabel>(dlg, "label_Textbox1").Text);
				DialogDriver.Click(dlg, "radioButton_Option2");
				DialogDriver.Get<IPTextBox>(dlg, "textBox_Textbox1").Text = "sql01";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(2, l);
			Assert.Equal("sql01", t1);
			// The second text box was never edited, so it keeps its starting "b".
			Assert.Equal("b", t2);
		}

		[Fact]
		public void ThreeRadioButtonsHideOptionsAndHandBackTextboxes()
		{
			long l = 0;
			string t1 = "proxy", t2 = "3128", err = "";
			int r = DialogDriver.Run<Dlg3RadioButtons2Textboxes, int>(() => new DlgFunctions().IUCS_ShowDialog3RadioButtons2Textboxes(0, "HideRadio2=True|Textbox2Caption=Port:", ref l, ref t1, ref t2, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option1").Checked);
				Assert.False(DialogDriver.Get<IPRadioButton>(dlg, "radioButton_Option2").Visible);
				// Textbox2Caption labels option 3's second box, so TextboxN here counts option 3's
				// boxes.
				Assert.Equal("Port:", DialogDriver.Get<IPLabel>(dlg, "label_Option3Textbox2").Text);
				DialogDriver.Click(dlg, "radioButton_Option3");
				DialogDriver.Get<IPTextBox>(dlg, "textBox_Option3Textbox2").Text = "8080";
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal(3, l);
			Assert.Equal(new[] { "proxy", "8080" }, new[] { t1, t2 });

			// Hiding option 3 hides its text boxes too.
			DialogDriver.Run<Dlg3RadioButtons2Textboxes, int>(() => new DlgFunctions().IUCS_ShowDialog3RadioButtons2Textboxes(0, "HideRadio3=True", ref l, ref t1, ref t2, ref err), dlg =>
			{
				// This second run reuses l, which is 3 after the first run; its return code is not
				// checked.
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_Option3Textbox1").Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
		}
	}
}
