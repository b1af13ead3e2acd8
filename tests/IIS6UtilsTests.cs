using System.IO;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	// IIS 6 needs the ADSI metabase of a Windows host: only the checks that return before any
	// DirectoryEntry is made, and the failures of reading one, are tested here.
	public class IIS6UtilsTests
	{
		[Fact]
		public void ReportJobsCheckOutputFile()
		{
			IIS6Utils iis = new IIS6Utils();
			string strErr = "";
			Assert.Equal(1, iis.IIS6GetSchema("", ref strErr));
			Assert.Equal(1, iis.IIS6GetSchema("/nonexistent/dir/x.txt", ref strErr));
			Assert.Equal(1, iis.IIS6GetServerInfo("", ref strErr));
			Assert.Equal(2, iis.IIS6GetServerInfo("/nonexistent/dir/x.txt", ref strErr));
			Assert.Equal(1, iis.IIS6GetServerObjects("", ref strErr));
			Assert.Equal(2, iis.IIS6GetServerObjects("/nonexistent/dir/x.txt", ref strErr));
			Assert.StartsWith("Exception occurred while opening output file", strErr);

			// A NUL-padded name from the script opens the file it names; the IIS walk then fails.
			string strFile = Path.GetTempFileName() + "\0junk";
			Assert.Equal(2, iis.IIS6GetSchema(strFile, ref strErr));
			Assert.Equal(3, iis.IIS6GetServerInfo(strFile, ref strErr));
			Assert.Equal(3, iis.IIS6GetServerObjects(strFile, ref strErr));
		}

		[Fact]
		public void ObjectJobsCheckPathAndArguments()
		{
			IIS6Utils iis = new IIS6Utils();
			string strOut = "keep", strErr = "";
			Assert.Equal(-1, iis.IIS6ObjectExists("\0", ref strErr));
			Assert.Equal(-1, iis.IIS6ObjectExists("LDAP://localhost/w3svc", ref strErr));
			Assert.Equal("The specified active directory path is invalid.", strErr);
			Assert.Equal(1, iis.IIS6ObjectGetInfo("", ref strOut, ref strErr));
			Assert.Equal(2, iis.IIS6ObjectGetInfo("w3svc/1", ref strOut, ref strErr));
			Assert.Equal(-1, iis.IIS6ObjectPropertyExists("w3svc/1", "Path", ref strOut, ref strErr));
			Assert.Equal(1, iis.IIS6ObjectGetProperty("", "Path", ref strOut, ref strErr));
			Assert.Equal(2, iis.IIS6ObjectGetProperty("w3svc/1", "Path", ref strOut, ref strErr));
			Assert.Equal("keep", strOut);
			Assert.Equal(1, iis.IIS6ObjectSetProperty("w3svc/1", "Path", "v", 1, "string", ref strErr));
			Assert.Equal(1, iis.IIS6ObjectSetProperty("IIS://localhost/w3svc/1", "Path", "v", 1, "date", ref strErr));
			Assert.StartsWith("Unsupported value type 'date'.", strErr);
			Assert.Equal(1, iis.IIS6ObjectSetProperty("IIS://localhost/w3svc/1", "Path", "v", 4, "string", ref strErr));
			Assert.Equal("Unsupported flag.", strErr);
		}

		// Mono's DirectoryEntry cannot read an IIS:// path, so the walk fails: the enumerations
		// report it and keep the caller's list.
		[Fact]
		public void EnumerationFailureIsReported()
		{
			IIS6Utils iis = new IIS6Utils();
			string strList = "keep", strErr = "";
			Assert.Equal(2, iis.IIS6EnumerateVirtualDirs(ref strList, ref strErr));
			Assert.Equal("Failed to enumerate the virtual directories.", strErr);
			Assert.Equal(2, iis.IIS6EnumerateAppPools(ref strList, ref strErr));
			Assert.Equal("keep", strList);
		}
	}
}
