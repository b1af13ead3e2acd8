using Xunit;

namespace Priveren.InstallUtils.Tests
{
	// IIS 6 needs the ADSI metabase of a Windows host: only the checks that return before any
	// DirectoryEntry is made are tested here.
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
	}
}
