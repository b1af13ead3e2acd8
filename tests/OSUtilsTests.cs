/*
 * Runs OSUtils jobs on a Unix-like host. Process jobs are driven against copies of /bin/sleep that
 * carry a per-run name, while the WMI, Restart Manager and Task Scheduler jobs are checked only
 * for their argument handling and failure codes. The jobs pass text back through ref strings and
 * signal the outcome with an integer code, and the asserts pin both. Sleepers are started inside
 * each test and stopped in finally blocks, so a failing assert does not leave one running. The
 * ports test prepends a directory holding a netstat.exe script to PATH and restores PATH
 * afterwards, so that test changes process-wide state while it runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class OSUtilsTests
	{
		// A copy of sleep under a name no other process has, so the jobs that match by name or
		// kill only ever see processes these tests started.
		static readonly string s_strName = "osu" + Process.GetCurrentProcess().Id;
		/// <summary>
		/// The copy is made at most once per run, on the first StartSleeper call, and is reused by
		/// every later sleeper in any test.
		/// </summary>
		static readonly string s_strExe = Path.Combine(Path.GetTempPath(), s_strName);

		/// <summary>
		/// Starts the copy directly rather than through a shell, so the returned Process is the
		/// sleeper itself and its process name is s_strName; the 60-second argument bounds how long
		/// a leftover sleeper lives.
		/// </summary>
		static Process StartSleeper()
		{
			if (!File.Exists(s_strExe))
				File.Copy("/bin/sleep", s_strExe);
			return Process.Start(new ProcessStartInfo(s_strExe, "60") { UseShellExecute = false });
		}

		/// <summary>
		/// Kills only a sleeper that is still running, because a test may already have killed it
		/// through OSUtils.
		/// </summary>
		static void Stop(Process p)
		{
			if (!p.HasExited)
				p.Kill();
		}

		[Fact]
		public void VersionInfoAppendsNameValueLines()
		{
			// Seeding a line shows that the job appends to strInfo rather than overwriting it.
			string strInfo = "Caller=1\r\n", strErr = "";
			Assert.Equal(0, new OSUtils().OSGetVersionInfo(ref strInfo, ref strErr));
			// Expected format is Name=Value pairs, each ended by CRLF, with Version placed
			// directly after the seeded text.
			Assert.StartsWith("Caller=1\r\nVersion=" + Environment.OSVersion.Version + "\r\n", strInfo);
			Assert.Contains("Version.Major=" + Environment.OSVersion.Version.Major + "\r\n", strInfo);
		}

		[Fact]
		public void TimeZoneInfoIsReturned()
		{
			string strName = "", strOffset = "", strDst = "", strErr = "";
			Assert.Equal(0, new OSUtils().OSGetTimeZoneInfo(ref strName, ref strOffset, ref strDst, ref strErr));
			// Compares against the TimeZone.CurrentTimeZone API; the offset is in hours as
			// Convert.ToString prints a double, for example 5.5 for an offset of +05:30.
			Assert.Equal(TimeZone.CurrentTimeZone.StandardName, strName);
			Assert.Equal(Convert.ToString(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours), strOffset);
			// Only the form of the DST flag is checked, since its value depends on the host zone
			// and the time of year.
			Assert.Contains(strDst, new[] { "Yes", "No" });
		}

		[Fact]
		public void ProcessIdsFoundByPaddedName()
		{
			Process p = StartSleeper();
			try
			{
				string strIDs = "", strErr = "";
				// The name is padded with a NUL and trailing text; the job is expected to cut at
				// the first NUL, so it still matches the sleeper and returns its single id.
				Assert.Equal(0, new OSUtils().OSGetProcessIds(s_strName + "\0junk", ref strIDs, ref strErr));
				Assert.Equal(p.Id.ToString(), strIDs);

				// Seeding "old" shows that a name with no match clears strIDs and still returns 0
				// rather than an error.
				strIDs = "old";
				Assert.Equal(0, new OSUtils().OSGetProcessIds(s_strName + "x", ref strIDs, ref strErr));
				Assert.Equal("", strIDs);
				// A name that is empty once cut at the NUL is rejected with code 1.
				Assert.Equal(1, new OSUtils().OSGetProcessIds("\0", ref strIDs, ref strErr));
			}
			finally { Stop(p); }
		}

		[Fact]
		public void AllProcessesInfoWritesCleanedFile()
		{
			string strFile = Path.GetTempFileName(), strErr = "";
			// Two trailing NULs are appended, so the job must strip them to write to the real temp
			// file.
			Assert.Equal(0, new OSUtils().OSGetAllProcessesInfo(strFile + "\0\0", ref strErr));
			string strText = File.ReadAllText(strFile);
			// CR is removed before matching, so the check holds whether the job ends its lines
			// with CRLF or LF.
			Assert.Contains("Process.ID: " + Process.GetCurrentProcess().Id + "\n", strText.Replace("\r", ""));
			// TrimEnd drops the trailing line break so that EndsWith sees the closing marker line.
			Assert.EndsWith("--- End -------------------------------------------------", strText.TrimEnd());

			// Code 1 means an empty file name; code 3 means a file that cannot be created inside a
			// missing directory.
			Assert.Equal(1, new OSUtils().OSGetAllProcessesInfo("", ref strErr));
			Assert.Equal(3, new OSUtils().OSGetAllProcessesInfo("/nonexistent/dir/x.txt", ref strErr));
		}

		[Fact]
		public void ProcessesUsingModuleAreListed()
		{
			Process p = StartSleeper();
			try
			{
				string strInfo = "", strErr = "";
				// The sleeper's own executable counts as a loaded module, so searching by the
				// unique name finds it as entry [1], with its FileName listed.
				Assert.Equal(0, new OSUtils().OSFindProcessesUsingDLL(s_strName, ref strInfo, ref strErr));
				Assert.StartsWith("[1]\r\n", strInfo);
				Assert.Contains("FileName=" + s_strExe + "\r\n", strInfo);
				// On success strErr carries a summary beginning "Found ", not an error.
				Assert.StartsWith("Found ", strErr);

				Assert.Equal(1, new OSUtils().OSFindProcessesUsingDLL("", ref strInfo, ref strErr));
			}
			finally { Stop(p); }
		}

		[Fact]
		public void KillProcessByIdAndCompanyCheck()
		{
			Process p = StartSleeper();
			try
			{
				string strErr = "";
				// The copy has no version info to check the company against: killed, not verified.
				Assert.Equal(0, new OSUtils().OSKillProcess(p.Id, "Contoso", ref strErr));
				// The message names the killed id and says the company check was skipped.
				Assert.Equal("Successfully terminated process " + p.Id + ". (Company name was not verified)", strErr);
				// Waiting for the exit lets the next call see the process as gone.
				Assert.True(p.WaitForExit(5000));

				// Killing an id that no longer runs is not an error: the job returns code 0 with
				// an explanatory message.
				Assert.Equal(0, new OSUtils().OSKillProcess(p.Id, "", ref strErr));
				Assert.Equal("Process " + p.Id + " is not running.", strErr);
				// Id 0 is rejected as an argument with code 1.
				Assert.Equal(1, new OSUtils().OSKillProcess(0, "", ref strErr));
			}
			finally { Stop(p); }
		}

		[Fact]
		public void KillAppKillsEveryInstance()
		{
			// Two sleepers share one name, so a kill by name must reach both.
			Process p1 = StartSleeper(), p2 = StartSleeper();
			try
			{
				string strErr = "";
				Assert.Equal(0, new OSUtils().OSKillApp(s_strName, "", ref strErr));
				// Expects one line per killed process, joined by CRLF with no trailing separator,
				// so the split yields two parts.
				Assert.Equal(2, strErr.Split(new[] { "\r\n" }, StringSplitOptions.None).Length);
				Assert.True(p1.WaitForExit(5000) && p2.WaitForExit(5000));

				// A second call finds nothing, still returns 0, and reports this in strErr.
				Assert.Equal(0, new OSUtils().OSKillApp(s_strName, "", ref strErr));
				Assert.Equal("Did not find '" + s_strName + "' process.", strErr);
				Assert.Equal(1, new OSUtils().OSKillApp("", "", ref strErr));
			}
			finally { Stop(p1); Stop(p2); }
		}

		// Under Mono System.Management throws NotImplementedException, so every WMI job takes its
		// exception path; the argument checks return before any WMI call.
		[Fact]
		public void WmiJobsCheckArgumentsAndReportFailures()
		{
			OSUtils os = new OSUtils();
			// strVal starts as "keep" so the test can show that a failed query leaves the output
			// untouched.
			string strVal = "keep", strErr = "", s2 = "", s3 = "", s4 = "", s5 = "";
			Assert.Equal(1, os.OSGetWMIClassPropertyValue(1, "", "Win32_OperatingSystem", "Caption", ref strVal, ref strErr));
			// A class name containing characters such as ';' or a space is rejected before any
			// query, with its own message.
			Assert.Equal(1, os.OSGetWMIClassPropertyValue(1, "\\\\localhost\\root\\cimv2", "Win32_OS; x", "Caption", ref strVal, ref strErr));
			Assert.Equal("The WMI class name is invalid.", strErr);
			Assert.Equal(1, os.OSGetWMIClassPropertyValue(2, "\\\\localhost\\root\\cimv2", "Win32_OperatingSystem", "", ref strVal, ref strErr));
			// With valid arguments the query itself fails on this host, which gives code 2; an
			// empty property name instead gives code 1.
			Assert.Equal(2, os.OSGetWMIClassPropertyValue(2, "\\\\localhost\\root\\cimv2", "Win32_OperatingSystem", "Caption", ref strVal, ref strErr));
			Assert.Equal(1, os.OSGetProperty("", ref strVal, ref strErr));
			Assert.Equal(2, os.OSGetProperty("Caption", ref strVal, ref strErr));
			Assert.Equal("keep", strVal);
			// The processor jobs report their query failure as code 1, not 2, so failure codes
			// differ from job to job.
			Assert.Equal(1, os.OSGetNumProcessors(ref s2, ref s3, ref strErr));
			Assert.Equal(1, os.OSGetProcessorInfo(ref s2, ref s3, ref s4, ref s5, ref strVal, ref strErr));
			Assert.Equal(1, os.OSFindInstalledFeatures("", "", "", ref strVal, ref strErr));
			Assert.Equal(1, os.OSGetInstalledSubfeatures("1", ref strVal, ref strErr));
			// OSFeatureIsInstalled returns -1 for an empty name and 3 when the query fails.
			Assert.Equal(-1, os.OSFeatureIsInstalled("", ref strErr));
			Assert.Equal(3, os.OSFeatureIsInstalled("1", ref strErr));
			// Seeding 7 shows that a failed lookup leaves iState unchanged.
			int iState = 7;
			Assert.Equal(1, os.OSGetFeatureInstallState("", ref iState, ref strErr));
			Assert.Equal(2, os.OSGetFeatureInstallState("IIS-WebServer", ref iState, ref strErr));
			Assert.Equal(7, iState);
			// The group check returns -1 both for an empty name and for a failed query, so the
			// code alone cannot tell these cases apart.
			Assert.Equal(-1, os.OSAccountGroupIsRestricted("", ref strVal, ref strErr));
			Assert.Equal(-1, os.OSAccountGroupIsRestricted("Administrators", ref strVal, ref strErr));
		}

		// The four report jobs open the cleaned file name (a NUL-padded name from the script used
		// to fail) and keep the header when the query fails.
		[Fact]
		public void WmiReportsOpenCleanedFileAndKeepHeader()
		{
			OSUtils os = new OSUtils();
			// Each lambda takes strErr by value, so the jobs' error text is discarded; only the
			// return codes and the written file are checked.
			var jobs = new Func<string, string, int>[] {
				(f, e) => os.OSGetInfo(f, ref e), (f, e) => os.OSGetFeatureInfo(f, ref e),
				(f, e) => os.OSGetSoftwareFeatureInfo(f, ref e), (f, e) => os.OSGetWinInstallerProductInfo(f, ref e) };
			foreach (var job in jobs)
			{
				string strFile = Path.GetTempFileName();
				// With a NUL-padded name the file is still opened and its header written, and the
				// failing query then gives code 3.
				Assert.Equal(3, job(strFile + "\0junk", ""));
				// One report's header begins with "Windows Installer" and the others' with "OS";
				// the Replace folds both into one prefix check.
				Assert.StartsWith("OS", File.ReadAllText(strFile).Replace("Windows Installer", "OS"));
				// Code 1 means a name that is empty after the cut at the NUL; code 2 means a file
				// that cannot be created.
				Assert.Equal(1, job("\0", ""));
				Assert.Equal(2, job("/nonexistent/dir/x.txt", ""));
			}
		}

		[Fact]
		public void LockingFileChecksArgumentsAndNeedsRestartManager()
		{
			string strInfo = "", strErr = "";
			// An empty path is rejected with code 1 before the Restart Manager is touched.
			Assert.Equal(1, new OSUtils().OSGetProcessesLockingFile("", ref strInfo, ref strErr));
			// Restart Manager exists on Windows only: no rstrtmgr.dll here (code 3), or an OS
			// version below 6 (code 1).
			int r = new OSUtils().OSGetProcessesLockingFile("/etc/hostname", ref strInfo, ref strErr);
			Assert.Equal(Environment.OSVersion.Version.Major < 6 ? 1 : 3, r);
		}

		// A netstat.exe stand-in on PATH prints Windows-style lines; the one owned by PID 99999
		// (above Int16) must be reported, with an empty process name.
		[Fact]
		public void PortsInfoParsesNetstatLines()
		{
			// The bin directory is named after this run, so concurrent runs do not share the
			// script.
			string strDir = Path.Combine(Path.GetTempPath(), s_strName + "-bin");
			Directory.CreateDirectory(strDir);
			string strScript = Path.Combine(strDir, "netstat.exe");
			// The script prints a blank line and a header, then a TCP IPv4 row owned by this test
			// process and a UDP IPv6 row with no state column.
			File.WriteAllText(strScript, "#!/bin/sh\nprintf '\\n  Proto  Local Address  Foreign Address  State  PID\\n" +
				"  TCP    0.0.0.0:135    0.0.0.0:0    LISTENING    " + Process.GetCurrentProcess().Id + "\\n" +
				"  UDP    [::]:500    *:*    99999\\n'\n");
			// The execute bit lets the script be started by name.
			Process.Start("chmod", "+x " + strScript).WaitForExit();
			string strPath = Environment.GetEnvironmentVariable("PATH");
			// Prepending this directory puts it ahead of any other netstat on PATH; the finally
			// block restores the old value.
			Environment.SetEnvironmentVariable("PATH", strDir + ":" + strPath);
			try
			{
				string strPorts = "", strErr = "";
				Assert.Equal(0, new OSUtils().OSGetPortsInfo(ref strPorts, ref strErr));
				Assert.Equal("", strErr);
				Assert.Equal("Protocol=TCP|IPversion=IPv4|PortNumber=135|State=LISTENING|Process=" +
					Process.GetCurrentProcess().ProcessName + "\r\n" +
					"Protocol=UDP|IPversion=IPv6|PortNumber=500|State=N/A|Process=\r\n", strPorts);
			}
			finally { Environment.SetEnvironmentVariable("PATH", strPath); }
		}

		[Fact]
		public void PortsInfoReportsMissingNetstat()
		{
			string strPorts = "x", strErr = "";
			// Without the PATH entry no netstat.exe is found, so the job returns 1 with the
			// exception text, and strErr is expected to begin with that prefix.
			Assert.Equal(1, new OSUtils().OSGetPortsInfo(ref strPorts, ref strErr));
			Assert.StartsWith("Exception occurred while getting ports info", strErr);
		}

		// Only the argument checks: each returns before Task Scheduler's TaskService is created.
		[Fact]
		public void ScheduledTaskJobsCheckArguments()
		{
			OSUtils os = new OSUtils();
			string strInfo = "i", strXml = "x", strErr = "";
			// A task name that is empty once cut at the NUL gives code 1 and leaves strInfo
			// unchanged.
			Assert.Equal(1, os.OSScheduledTaskGetInfo("Sub", "\0", ref strInfo, ref strXml, ref strErr));
			Assert.Equal("i", strInfo);
			Assert.Equal(-1, os.OSScheduledTaskExists("Sub", "", ref strErr));
			// Creating from XML gives code 1 for empty XML, for an empty task name, and for a user
			// given with no password.
			Assert.Equal(1, os.OSScheduledTaskCreateFromXML("", "T", "", "", "", 0, ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreateFromXML("", "", "<Task/>", "", "", 0, ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreateFromXML("", "T", "<Task/>", "bob", "", 0, ref strErr));
			Assert.Equal("Password must be specified for user 'bob'.", strErr);
			// Each call gives code 1 for one bad input: no program path, a non-numeric interval,
			// an unparsable final value, a month of 13, or an hour of 25.
			Assert.Equal(1, os.OSScheduledTaskCreate("", "T", "", "", "", "", "", "", 0, "DAILY", "1", "", "", "", ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreate("", "T", "", "a.exe", "", "", "", "", 0, "DAILY", "often", "", "", "", ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreate("", "T", "", "a.exe", "", "", "", "", 0, "DAILY", "1", "", "", "soon", ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreate("", "T", "", "a.exe", "", "", "", "", 0, "DAILY", "1", "2024-13", "", "", ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreate("", "T", "", "a.exe", "", "", "", "", 0, "DAILY", "1", "", "25:00", "", ref strErr));
			// Create2 gives code 1 for an empty task name, for an empty program, and for a user
			// given with no password.
			Assert.Equal(1, os.OSScheduledTaskCreate2("", "", "", "a.exe", "", "", "", "", 0, 0, 0, 0, ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreate2("", "T", "", "", "", "", "", "", 0, 0, 0, 0, ref strErr));
			Assert.Equal(1, os.OSScheduledTaskCreate2("", "T", "", "a.exe", "", "", "bob", "", 0, 0, 0, 0, ref strErr));
		}
	}
}
