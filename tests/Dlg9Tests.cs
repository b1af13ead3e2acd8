/*
 * Covers the registration, serial-number, product-selection, progress, error-details and
 * message-box pages. Small helpers wrap each dialog function so that a test passes only the config
 * and its actions on the form, with the ref results copied back out for checking. The list and
 * product fixtures are CRLF-separated lines of pipe-separated Key=Value pairs. Most pages run
 * modally through DialogDriver.Run. The progress pages show on a thread of their own, so the test
 * polls Application.OpenForms for them, runs its checks and the Next click on that thread through
 * Invoke, and then reads the result file the page writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg9Tests
	{
		/// <summary>
		/// The lists are read by position: the first fills the country box, the second fills
		/// comboBox_State, so index 1 there is TX, and the last fills comboBox_NumberOfDevices,
		/// where D2 shows as 11-100.
		/// </summary>
		private const string Lists = "US=United States|CA=Canada\r\nNY=New York|TX=Texas\r\nON=Ontario\r\nR1=Retail|R2=Online\r\nD1=1-10|D2=11-100";
		/// <summary>
		/// Each line is one product; its ID names the check box as checkBox_&lt;ID&gt; and its Name
		/// becomes the check box text.
		/// </summary>
		private const string Products = "ID=p1|Name=Product One\r\nID=p2|Name=Product Two\r\nID=p3|Name=Product Three";

		/// <summary>
		/// Country "CA" and devices "D2" go in preselected. The outputs are, in order, the
		/// have-serial flag as text, first name, last name, country, state and devices.
		/// </summary>
		private static int EvalRegistration(string strItems, Action<DlgEvalRegistration> act, out string[] outputs)
		{
			long lHaveSerial = 0;
			string first = "Ann", last = "", email = "", phone = "", company = "", country = "CA", state = "", province = "", reseller = "", devices = "D2", err = "";
			int r = DialogDriver.Run<DlgEvalRegistration, int>(() => new DlgFunctions().IUCS_ShowDialogEvalRegistration(0, "Heading=Register|Textbox1Caption=Given name:", strItems,
				ref lHaveSerial, ref first, ref last, ref email, ref phone, ref company, ref country, ref state, ref province, ref reseller, ref devices, ref err), act);
			outputs = new[] { lHaveSerial.ToString(), first, last, country, state, devices };
			return r;
		}

		[Fact]
		public void EvalRegistrationNextHandsBackEntries()
		{
			string[] o;
			int r = EvalRegistration(Lists, dlg =>
			{
				Assert.Equal("Given name:", DialogDriver.Get<IPLabel>(dlg, "label_FirstName").Text);
				// Country is matched by its key "CA" and shown by its value "Canada".
				Assert.Equal("Canada", DialogDriver.Get<ComboBox>(dlg, "comboBox_Country").Text);
				DialogDriver.Get<IPTextBox>(dlg, "textBox_LastName").Text = "Lee";
				DialogDriver.Get<IPCheckBox>(dlg, "checkBox_HaveSerial").Checked = true;
				DialogDriver.Get<ComboBox>(dlg, "comboBox_State").SelectedIndex = 1;
				DialogDriver.Click(dlg, "button_Next");
			}, out o);
			Assert.Equal(1, r);
			// Trace: "1" comes from the checked serial box, "Ann" is unchanged, "Lee" was typed,
			// "CA" is kept, "TX" is index 1 of the state list and "D2" is kept.
			Assert.Equal(new[] { "1", "Ann", "Lee", "CA", "TX", "D2" }, o);
		}

		[Fact]
		public void EvalRegistrationPaddedItemsAndCancel()
		{
			// The installer's padding after the last list must not reach its captions; Cancel
			// still hands the entries back, and unchecked comes back as 2.
			string[] o;
			string strCaption = null;
			int r = EvalRegistration(Lists + "\0    ", dlg =>
			{
				strCaption = DialogDriver.Get<ComboBox>(dlg, "comboBox_NumberOfDevices").Text;
				DialogDriver.Get<IPTextBox>(dlg, "textBox_LastName").Text = "Lee";
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			}, out o);
			Assert.Equal("11-100", strCaption);
			Assert.Equal(2, r);
			// No state was chosen, so state comes back empty, and the preselected country and
			// devices are kept even on cancel.
			Assert.Equal(new[] { "2", "Ann", "Lee", "CA", "", "D2" }, o);
		}

		/// <summary>
		/// The ref parameters are copied into locals because C# does not allow a lambda to capture
		/// a ref parameter; the results are copied back after Run.
		/// </summary>
		private static int SerialNumber(string strConfig, Action<DlgSerialNumber> act, ref string strSerial, ref long l1, ref long l2, ref long l3)
		{
			string err = "";
			long a = l1, b = l2, c = l3;
			string s = strSerial;
			int r = DialogDriver.Run<DlgSerialNumber, int>(() => new DlgFunctions().IUCS_ShowDialogSerialNumber(0, strConfig, ref s, ref a, ref b, ref c, ref err), act);
			strSerial = s; l1 = a; l2 = b; l3 = c;
			return r;
		}

		[Fact]
		public void SerialNumberNextHandsBackSerialAndOptions()
		{
			string s = "ABC";
			long l1 = 1, l2 = 0, l3 = 0;
			int r = SerialNumber("Textbox1Caption=Serial:|Checkbox1Caption=A|Checkbox2Caption=B|Checkbox3Caption=C|Button1Caption=Paste", dlg =>
			{
				Assert.Equal("Paste", DialogDriver.Get<Button>(dlg, "button_Button1").Text);
				DialogDriver.Get<IPTextBox>(dlg, "textBox_SerialNumber").Text = "ABC-123";
				// Option 2 goes in as 0, so it starts unchecked and this click checks it.
				DialogDriver.Click(dlg, "checkBox_Option2");
				DialogDriver.Click(dlg, "button_Next");
			}, ref s, ref l1, ref l2, ref l3);
			Assert.Equal(1, r);
			Assert.Equal("ABC-123", s);
			// Trace: option 1 went in as 1 and stays checked, giving 1; option 2 was clicked on,
			// giving 1; option 3 went in as 0 and was left alone, giving the unchecked 2.
			Assert.Equal(new long[] { 1, 1, 2 }, new[] { l1, l2, l3 });
		}

		[Fact]
		public void SerialNumberExclusiveOption1()
		{
			string s = "";
			long l1 = 0, l2 = 1, l3 = 1;
			int r = SerialNumber("Checkbox1Caption=A|Checkbox2Caption=B|Checkbox3Caption=C|Checkbox1IsExclusive=True", dlg =>
			{
				// With Checkbox1IsExclusive set, checking option 1 clears options 2 and 3, though
				// both went in as 1.
				DialogDriver.Click(dlg, "checkBox_Option1");
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option2").Checked);
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_Option3").Checked);
				DialogDriver.Click(dlg, "checkBox_Option3");
				DialogDriver.Click(dlg, "button_Back");
			}, ref s, ref l1, ref l2, ref l3);
			Assert.Equal(12, r);
			// Checking option 3 afterwards cleared option 1 again, so exclusivity works both ways:
			// 2, 2, 1. Back still writes the flags.
			Assert.Equal(new long[] { 2, 2, 1 }, new[] { l1, l2, l3 });

			// Not exclusive: the options are independent.
			l1 = 0; l2 = 1; l3 = 1;
			SerialNumber("Checkbox1Caption=A|Checkbox2Caption=B|Checkbox3Caption=C", dlg =>
			{
				DialogDriver.Click(dlg, "checkBox_Option1");
				DialogDriver.Click(dlg, "button_Next");
			}, ref s, ref l1, ref l2, ref l3);
			// Without the exclusive key, checking option 1 leaves options 2 and 3 at 1.
			Assert.Equal(new long[] { 1, 1, 1 }, new[] { l1, l2, l3 });
		}

		private static int SerialNumber2(string strConfig, Action<DlgSerialNumber2> act, ref string strSelection)
		{
			string s = "XYZ", err = "";
			long l1 = 0, l2 = 0, l3 = 0;
			string sel = strSelection;
			// The list "Std||Pro|Ent" has an empty entry between the double pipes; it is dropped,
			// which leaves three items with Ent at index 2.
			int r = DialogDriver.Run<DlgSerialNumber2, int>(() => new DlgFunctions().IUCS_ShowDialogSerialNumber2(0, strConfig, ref s, ref l1, ref l2, ref l3, "Std||Pro|Ent", ref sel, ref err), act);
			strSelection = sel;
			return r;
		}

		[Fact]
		public void SerialNumber2NextHandsBackSelection()
		{
			string sel = "Pro";
			int r = SerialNumber2("ComboBox1Caption=Edition:|DisableTextbox1=True", dlg =>
			{
				// DisableTextbox1=True disables the serial box; with this config Button1 is also
				// hidden.
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_SerialNumber").Enabled);
				Assert.False(DialogDriver.Get<Button>(dlg, "button_Button1").Visible);
				Assert.Equal("Edition:", DialogDriver.Get<IPLabel>(dlg, "label_ComboBox").Text);
				ComboBox combo = DialogDriver.Get<ComboBox>(dlg, "comboBox_Selection");
				Assert.Equal(3, combo.Items.Count);
				// The selection passed in, "Pro", picks the matching item.
				Assert.Equal("Pro", combo.Text);
				combo.SelectedIndex = 2;
				DialogDriver.Click(dlg, "button_Next");
			}, ref sel);
			Assert.Equal(1, r);
			Assert.Equal("Ent", sel);
		}

		[Fact]
		public void Hyperlink2ClosesAsNextOnlyWhenConfigured()
		{
			string sel = "";
			int r = SerialNumber2("Hyperlink2Caption=Trial|Hyperlink2ClicksNext=True", dlg => DialogDriver.Click(dlg, "linkLabel_Hyperlink2"), ref sel);
			// Hyperlink2ClicksNext=True makes the link close the page with 32.
			Assert.Equal(32, r);

			// The first serial page's caller never turns ClicksNext on: the link leaves the page
			// open and Next gives 1.
			string s = "";
			long l1 = 0, l2 = 0, l3 = 0;
			r = SerialNumber("Hyperlink2Caption=Trial", dlg =>
			{
				DialogDriver.Click(dlg, "linkLabel_Hyperlink2");
				Assert.True(dlg.Visible);
				// m_Hyperlink2Clicked records the click on the form, so the caller can read it
				// after the page closes.
				Assert.True(dlg.m_Hyperlink2Clicked);
				DialogDriver.Click(dlg, "button_Next");
			}, ref s, ref l1, ref l2, ref l3);
			Assert.Equal(1, r);
		}

		[Fact]
		public void ProductSelectionNextHandsBackCheckedIDs()
		{
			string sel = "p2", err = "";
			// A selection of "p2" without surrounding pipes still preselects p2.
			int r = DialogDriver.Run<DlgSelectProducts, int>(() => new DlgFunctions().IUCS_ShowDialogProductSelection(0, "Explanation=Pick", Products, ref sel, ref err), dlg =>
			{
				Assert.Equal("Product Three", DialogDriver.Get<IPCheckBox>(dlg, "checkBox_p3").Text);
				Assert.True(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_p2").Checked);
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_p1").Checked);
				// On this page the refresh button is hidden with this config.
				Assert.False(DialogDriver.Get<Button>(dlg, "button_Refresh").Visible);
				DialogDriver.Click(dlg, "checkBox_p3");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// The checked IDs come back with a pipe before and after each one, so p2 and p3 give
			// "|p2|p3|".
			Assert.Equal("|p2|p3|", sel);
		}

		[Fact]
		public void ProductSelection2RefreshAndEmptySelection()
		{
			// The refresh button shows only when HideButton1 is other than True, and gives 20;
			// no product checked hands back "".
			string sel = "|p1|", err = "";
			int r = DialogDriver.Run<DlgSelectProducts2, int>(() => new DlgFunctions().IUCS_ShowDialogProductSelection2(0, "MarketingText=Sale|HideButton1=False", Products, ref sel, ref err), dlg =>
			{
				// MarketingText fills label_MarketingText.
				Assert.Equal("Sale", DialogDriver.Get<IPLabel>(dlg, "label_MarketingText").Text);
				DialogDriver.Click(dlg, "checkBox_p1");
				DialogDriver.Click(dlg, "button_Refresh");
			});
			// p1 started checked from "|p1|" and the click cleared it; Refresh still hands the
			// empty selection back.
			Assert.Equal(20, r);
			Assert.Equal("", sel);
		}

		/// <summary>
		/// The progress functions show their page on a thread of their own: wait for it there,
		/// look at it and click Next on its thread, then read the result file.
		/// </summary>
		private static void CheckProgressPage<T>(Func<string, string, int> start) where T : Form
		{
			// GetTempFileName creates the file, so it is deleted here to let the later File.Exists
			// poll see only the page's own write.
			string strFile = Path.GetTempFileName();
			File.Delete(strFile);
			// The function returns 1 straight away, while the page is still opening on its own
			// thread.
			Assert.Equal(1, start("Heading=Installing|File1=" + strFile, Products));
			T form = null;
			// Polls for up to 300 × 50 ms, 15 seconds, until a visible form of type T appears.
			for (int i = 0; (i < 300) && (form == null); i++)
			{
				Thread.Sleep(50);
				form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
			}
			Assert.NotNull(form);
			// Controls may only be read on the thread that created them; Invoke runs the lambda on
			// that thread and returns its list of texts.
			List<string> names = (List<string>)form.Invoke((Func<List<string>>)(() =>
				DialogDriver.Get<Panel>(form, "panel_Products").Controls.Cast<Control>().Select(c => c.Text).ToList()));
			Assert.Contains("Product One", names);
			Assert.Contains("Product Three", names);
			form.Invoke((Action)(() => DialogDriver.Click(form, "button_Next")));
			// Waits up to 100 × 50 ms for the file; the 200 ms pause after that gives the writer
			// time to finish before the file is read.
			for (int i = 0; (i < 100) && !File.Exists(strFile); i++)
				Thread.Sleep(50);
			Thread.Sleep(200);
			// Trim drops any line break after the single Key=Value line.
			Assert.Equal("DialogThreadResult=1", File.ReadAllText(strFile).Trim());
		}

		[Fact]
		public void DownloadAndInstallProgressShowsProductsAndWritesResult()
		{
			string err = "";
			// err is a local here, because the lambda could not capture a ref parameter.
			CheckProgressPage<DlgDownloadAndInstallProgress>((c, p) => new DlgFunctions().IUCS_ShowDialogDownloadAndInstallProgress(0, c, p, ref err));
		}

		[Fact]
		public void DownloadAndInstallProgress2ShowsProductsAndWritesResult()
		{
			string err = "";
			CheckProgressPage<DlgDownloadAndInstallProgress2>((c, p) => new DlgFunctions().IUCS_ShowDialogDownloadAndInstallProgress2(0, c, p, ref err));
		}

		[Fact]
		public void ErrorDetailsShowsFileTexts()
		{
			string strMessage = Path.GetTempFileName(), strDetails = Path.GetTempFileName(), err = "";
			File.WriteAllText(strMessage, "Setup failed.");
			File.WriteAllText(strDetails, "at Service.Start()");
			// File1 names the file whose text becomes the message and File2 the one shown in the
			// details box; the contents are shown, not the names.
			int r = DialogDriver.Run<DlgErrorDetails_NoTemplate, int>(() => new DlgFunctions().IUCS_ShowDialogErrorDetails(0, "WindowTitle=Error|Heading=Failed|File1=" + strMessage + "|File2=" + strDetails, ref err), dlg =>
			{
				Assert.Equal("Error", dlg.Text);
				Assert.Equal("Failed", DialogDriver.Get<IPLabel>(dlg, "label_Title").Text);
				Assert.Equal("Setup failed.", DialogDriver.Get<IPLabel>(dlg, "label_Message").Text);
				Assert.Equal("at Service.Start()", DialogDriver.Get<IPTextBox>(dlg, "textBox_Details").Text);
				DialogDriver.Click(dlg, "button_Close");
			});
			Assert.Equal(1, r);

			// A message file that cannot be read fails the call.
			Assert.Equal(-1, new DlgFunctions().IUCS_ShowDialogErrorDetails(0, "File1=" + strMessage + ".missing", ref err));
			Assert.StartsWith("Exception occurred when initializing dialog", err);
		}

		[Fact]
		public void MsgBox1OKAndCancel()
		{
			string err = "";
			// NextButtonCaption sets the OK button; the Cancel button keeps its default text;
			// StaticText1 and StaticText3 fill text labels 1 and 3.
			int r = DialogDriver.Run<DlgMsgBox1, int>(() => new DlgFunctions().IUCS_ShowDialogMsgBox1(0, "WindowTitle=Q|NextButtonCaption=Go|StaticText1=One|StaticText3=Three", ref err), dlg =>
			{
				Assert.Equal("Q", dlg.Text);
				Assert.Equal("Go", DialogDriver.Get<Button>(dlg, "button_OK").Text);
				Assert.Equal("Cancel", DialogDriver.Get<Button>(dlg, "button_Cancel").Text);
				Assert.Equal("Three", DialogDriver.Get<IPLabel>(dlg, "label_Text3").Text);
				DialogDriver.Click(dlg, "button_OK");
			});
			Assert.Equal(1, r);
			r = DialogDriver.Run<DlgMsgBox1, int>(() => new DlgFunctions().IUCS_ShowDialogMsgBox1(0, "CancelButtonCaption=Stop", ref err),
				dlg => DialogDriver.Click(dlg, "button_Cancel"));
			// The Cancel button gives 2 without any message box to answer, unlike the cancel link
			// on the wizard pages.
			Assert.Equal(2, r);
		}
	}
}
