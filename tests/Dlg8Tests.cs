/*
 * Drives each installer page through DialogDriver.Run, which opens the page from the first lambda
 * and acts on the open form in the second; the returned int and the ref arguments are checked
 * afterwards. Pages take captions and message texts from a pipe-separated Key=Value config string,
 * so each test pairs a config key with the control or message box it should reach. In these tests
 * Next gives 1, confirmed cancel through the link gives 2, Back gives 12 and Revalidate gives 20.
 * A message box is answered by calling AnswerMessageBox before the click that raises it, and the
 * returned record is read once Run has come back.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class Dlg8Tests
	{
		/// <summary>
		/// Finds the text box by its control name on the open page and sets its Text, which the
		/// page reads when a button is clicked.
		/// </summary>
		private static void Type(Form dlg, string strBox, string strText)
		{
			DialogDriver.Get<IPTextBox>(dlg, strBox).Text = strText;
		}

		[Fact]
		public void HostPortLoginReturnsEntries()
		{
			// The four strings go in empty, so everything compared afterwards was written by the
			// page.
			string host = "", port = "", user = "", pw = "", err = "";
			long local = 0;
			int r = DialogDriver.Run<DlgHostPortAndLogin, int>(() => new DlgFunctions().IUCS_ShowDialogHostPortLogin(0, "Textbox1Caption=Server:", ref host, ref local, ref port, ref user, ref pw, ref err), dlg =>
			{
				// Textbox1Caption replaces the text of the host-name label, not of the box itself.
				Assert.Equal("Server:", DialogDriver.Get<IPLabel>(dlg, "label_Hostname").Text);
				Type(dlg, "textBox_Hostname", "db1");
				Type(dlg, "textBox_Port", "1433");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("db1:1433", host + ":" + port);
			// local goes in as 0 and no check box is touched, yet it comes back 2: the page writes
			// its unchecked state as 2, the same 1/2 convention the SQL tests show for their check
			// box.
			Assert.Equal(2, local);
		}

		[Fact]
		public void SQLServerCnxReturnsSqlLogin()
		{
			string server = "sql1", user = "", pw = "", err = "";
			long winAuth = 1;
			// The 3 is the authentication mode; with it the check box is left to the user and
			// starts from winAuth, here 1, so it starts checked.
			int r = DialogDriver.Run<DlgSQLServerCnx, int>(() => new DlgFunctions().IUCS_ShowDialogSQLServerCnxInfo(0, "Groupbox1Caption=Sign in", ref server, 3, ref winAuth, ref user, ref pw, ref err), dlg =>
			{
				IPCheckBox winBox = DialogDriver.Get<IPCheckBox>(dlg, "checkBox_WinAuth");
				Assert.True(winBox.Checked);
				// While Windows authentication is checked the login fields are disabled, and
				// unchecking it enables them again.
				Assert.False(DialogDriver.Get<IPTextBox>(dlg, "textBox_LoginName").Enabled);
				winBox.Checked = false;
				Assert.True(DialogDriver.Get<IPTextBox>(dlg, "textBox_LoginName").Enabled);
				Type(dlg, "textBox_LoginName", "sa");
				Type(dlg, "textBox_Password", "pw");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// Trace: server "sql1" is unchanged, the unchecked box writes 2, and the typed "sa"
			// and "pw" follow.
			Assert.Equal("sql1 2 sa pw", server + " " + winAuth + " " + user + " " + pw);
		}

		[Fact]
		public void SQLServerAuthModes()
		{
			string server = "", user = "", pw = "", err = "";
			long winAuth = 2;
			// Mode 1 overrides the winAuth of 2 passed in: the box is checked and locked, and
			// winAuth comes back 1.
			int r = DialogDriver.Run<DlgSQLServerCnx, int>(() => new DlgFunctions().IUCS_ShowDialogSQLServerCnxInfo(0, "", ref server, 1, ref winAuth, ref user, ref pw, ref err), dlg =>
			{
				Assert.True(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_WinAuth").Checked);
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_WinAuth").Enabled);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, winAuth);

			// Mode 2 forces the box unchecked and locked. winAuth goes in as 1 from the run above
			// and comes back 2, so the page writes it back even when the user leaves with Back.
			r = DialogDriver.Run<DlgSQLServerCnx, int>(() => new DlgFunctions().IUCS_ShowDialogSQLServerCnxInfo(0, "", ref server, 2, ref winAuth, ref user, ref pw, ref err), dlg =>
			{
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_WinAuth").Checked);
				Assert.False(DialogDriver.Get<IPCheckBox>(dlg, "checkBox_WinAuth").Enabled);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal(12, r);
			Assert.Equal(2, winAuth);
		}

		[Fact]
		public void CentralSiteConfigReturnsEntries()
		{
			// port goes in as "8080" and no port control is touched, so it comes back unchanged.
			string port = "8080", user = "", pw = "", err = "";
			int r = DialogDriver.Run<DlgCentralSiteConfig, int>(() => new DlgFunctions().IUCS_ShowDialogCentralSiteConfig(0, "Explanation2=Second|Textbox4Caption=Repeat:", ref port, ref user, ref pw, ref err), dlg =>
			{
				// Textbox4Caption labels the confirm field.
				Assert.Equal("Repeat:", DialogDriver.Get<IPLabel>(dlg, "label_Confirm").Text);
				Type(dlg, "textBox_User", "central");
				Type(dlg, "textBox_Password", "pw");
				Type(dlg, "textBox_Confirm", "pw");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("8080 central pw", port + " " + user + " " + pw);
		}

		[Fact]
		public void CentralSiteConfigMismatchKeepsPageOpen()
		{
			string port = "", user = "", pw = "", err = "";
			DialogDriver.MessageBoxAnswer own = null, fallback = null;
			int r = DialogDriver.Run<DlgCentralSiteConfig, int>(() => new DlgFunctions().IUCS_ShowDialogCentralSiteConfig(0, "MsgBoxTitle1=Site|MsgBoxMsg1=Type it twice", ref port, ref user, ref pw, ref err), dlg =>
			{
				// Password "a" against an empty confirm field is a mismatch, so Next raises the
				// message box whose title and text come from MsgBoxTitle1 and MsgBoxMsg1, and the
				// page stays open.
				Type(dlg, "textBox_Password", "a");
				own = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				Assert.True(dlg.Visible);
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal("Site", own.Title);
			Assert.Equal("Type it twice", own.Text);
			Assert.Equal(12, r);

			// "MsgBoxTitle1=" has an empty value, and the box shows the built-in title "Password"
			// instead of an empty one.
			r = DialogDriver.Run<DlgCentralSiteConfig, int>(() => new DlgFunctions().IUCS_ShowDialogCentralSiteConfig(0, "MsgBoxTitle1=", ref port, ref user, ref pw, ref err), dlg =>
			{
				Type(dlg, "textBox_Confirm", "b");
				fallback = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Next");
				Assert.True(dlg.Visible);
				// Answering Yes before the cancel link confirms the cancel, which gives 2.
				DialogDriver.AnswerMessageBox("Yes");
				DialogDriver.Click(dlg, "linkLabel_Cancel");
			});
			Assert.Equal("Password", fallback.Title);
			Assert.Equal(2, r);
		}

		[Fact]
		public void CentralSiteCnxReturnsEntries()
		{
			// address and port are passed in filled and no control for them is touched, so both
			// come back unchanged.
			string address = "site", port = "443", user = "", pw = "", err = "";
			int r = DialogDriver.Run<DlgCentralSiteCnx, int>(() => new DlgFunctions().IUCS_ShowDialogCentralSiteCnxInfo(0, "Button1Caption=Try it", ref address, ref port, ref user, ref pw, ref err), dlg =>
			{
				// Button1Caption sets the text of the Test button.
				Assert.Equal("Try it", DialogDriver.Get<Button>(dlg, "button_Test").Text);
				Type(dlg, "textBox_User", "u");
				Type(dlg, "textBox_Password", "p");
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			Assert.Equal("site 443 u p", address + " " + port + " " + user + " " + pw);
		}

		[Fact]
		public void CentralSiteCnxTestReportsSuccessAndFailure()
		{
			// Port 0 lets the system pick a free loopback port; the actual port is read back from
			// LocalEndpoint and passed to the page as a string.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string address = "", port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString(), user = "", pw = "", err = "";
			DialogDriver.MessageBoxAnswer noAddress = null, success = null, failure = null;
			bool bAccepted = false;
			DialogDriver.Run<DlgCentralSiteCnx, int>(() => new DlgFunctions().IUCS_ShowDialogCentralSiteCnxInfo(0, "MsgBoxTitle1=Test|MsgBoxMsg7=", ref address, ref port, ref user, ref pw, ref err), dlg =>
			{
				// With the address box empty, Test reports the missing address; MsgBoxTitle1
				// supplies its title.
				noAddress = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Test");
				Type(dlg, "textBox_Address", "127.0.0.1");
				success = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Test");
				// Pending is true only if the Test click opened a TCP connection that is waiting
				// on the listener; it is never accepted.
				bAccepted = listener.Pending();
				// Stopping the listener closes the port, so the third Test click cannot connect
				// and reports failure.
				listener.Stop();
				failure = DialogDriver.AnswerMessageBox("OK");
				DialogDriver.Click(dlg, "button_Test");
				DialogDriver.Click(dlg, "button_Back");
			});
			Assert.Equal("Test", noAddress.Title);
			Assert.Equal("Please enter the address of the central site.", noAddress.Text);
			Assert.True(bAccepted);
			Assert.Equal("The connection to the central site succeeded.", success.Text);
			Assert.Equal("The connection to the central site failed.", failure.Text);
		}

		[Fact]
		public void PrerequisitesRevalidateReturnsRetry()
		{
			string err = "";
			// Each prerequisite line is a four-digit status code followed by its text. The second
			// line "0003 Disk space low" lands in label_Prereq2 without the code and the following
			// space. Both codes are known, so err stays empty.
			int r = DialogDriver.Run<DlgPrerequisites, int>(() => new DlgFunctions().IUCS_ShowDialogPrerequisites(0, "Heading2=Checks|Button1Caption=Again", "0001.NET Framework\r\n0003 Disk space low", 3, ref err), dlg =>
			{
				Assert.Equal("Again", DialogDriver.Get<Button>(dlg, "button_Revalidate").Text);
				Assert.Equal("Disk space low", DialogDriver.Get<IPLabel>(dlg, "label_Prereq2").Text);
				DialogDriver.Click(dlg, "button_Revalidate");
			});
			Assert.Equal(20, r);
			Assert.Equal("", err);
		}

		[Fact]
		public void PrerequisitesParsingAndStatusColours()
		{
			string err = "";
			// Trace of the list: the empty line is skipped, so the labels hold Ready, Note, Low,
			// "bad line" and, from "0004" with no text, an empty string. The panel holds two
			// controls for each of the five entries.
			int r = DialogDriver.Run<DlgPrerequisites, int>(() => new DlgFunctions().IUCS_ShowDialogPrerequisites(0, "Explanation=Fine", "0001 Ready\n0002 Note\n\n0003 Low\nbad line\n0004", 1, ref err), dlg =>
			{
				Assert.Equal("Note", DialogDriver.Get<IPLabel>(dlg, "label_Prereq2").Text);
				Assert.Equal("bad line", DialogDriver.Get<IPLabel>(dlg, "label_Prereq4").Text);
				Assert.Equal("", DialogDriver.Get<IPLabel>(dlg, "label_Prereq5").Text);
				Assert.Equal(10, DialogDriver.Get<Panel>(dlg, "panel_Prereqs").Controls.Count);
				// Each status has its own text colour; a line without a known code is an error.
				System.Drawing.Color[] colours = Enumerable.Range(1, 5).Select(i => DialogDriver.Get<IPLabel>(dlg, "label_Prereq" + i).ForeColor).ToArray();
				// Labels 1 to 4 stand for 0001, 0002, 0003 and the line without a code, and they
				// give four different colours; label 5, from 0004, takes the colour of the line
				// without a code.
				Assert.Equal(4, colours.Take(4).Distinct().Count());
				Assert.Equal(colours[3], colours[4]);
				// The overall status 1 colours the explanation label green.
				Assert.Equal(System.Drawing.Color.FromArgb(0, 128, 0), DialogDriver.Get<IPLabel>(dlg, "label_Explanation").ForeColor);
				DialogDriver.Click(dlg, "button_Next");
			});
			Assert.Equal(1, r);
			// err names only the line with no code at all; the 0004 line is coloured like it but
			// adds no message.
			Assert.Equal("Unknown prerequisite status code: bad line", err);
		}

		[Fact]
		public void PrerequisitesOldUsesHeaderAndStatusText()
		{
			string err = "";
			// The older function takes the window title, an id, the status, header and explanation
			// as separate arguments instead of a config string; status 3 colours the explanation
			// orange.
			int r = DialogDriver.Run<DlgPrereq_Old, int>(() => new DlgFunctions().IUCS_ShowDialogPrerequisites_Old(0, "Setup", "id", 3, "Header", "Careful", "0003 Old OS", ref err), dlg =>
			{
				Assert.Equal("Setup", dlg.Text);
				Assert.Equal(System.Drawing.Color.FromArgb(204, 122, 0), DialogDriver.Get<IPLabel>(dlg, "label_Explanation").ForeColor);
				Assert.Equal("Old OS", DialogDriver.Get<IPLabel>(dlg, "label_Prereq1").Text);
				DialogDriver.Click(dlg, "button_Revalidate");
			});
			Assert.Equal(20, r);
		}
	}
}
