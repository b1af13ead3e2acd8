/*
 * Runs IIS7Utils against a throwaway applicationHost.config that the constructor writes into a
 * fresh temp folder, along with the site folders and a web.config for the second site's root. The
 * file is found through the IIS_APPLICATIONHOST_CONFIG environment variable, which the constructor
 * sets and Dispose clears before it deletes the folder. xUnit builds a new instance for each test,
 * so every test starts from the same file text. Tests call the utility, check its return code and
 * the message in strErr, then reload the XML with Location and Files to see what was written.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	// Each test gets its own applicationHost.config (two sites, an application, virtual
	// directories) and folders in a temp dir, named by IIS_APPLICATIONHOST_CONFIG for the
	// Microsoft.Web.Administration stand-in.
	public class IIS7UtilsTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so each test instance gets its own
		/// folder.
		/// </summary>
		readonly string strDir = Path.Combine(Path.GetTempPath(), "iis7-" + Guid.NewGuid().ToString("N"));
		readonly string strHost;
		readonly IIS7Utils iis = new IIS7Utils();
		/// <summary>
		/// Every call in a test overwrites this, so each assertion reads the message of the call
		/// just before it.
		/// </summary>
		string strErr = "";

		public IIS7UtilsTests()
		{
			// Creates the physical folders that the virtual directories in the config point at.
			foreach (string strSub in new[] { "www1", "www1/images", "shop", "www2", "docs" })
				Directory.CreateDirectory(Path.Combine(strDir, strSub));
			strHost = Path.Combine(strDir, "applicationHost.config");
			// DIR is swapped for the temp folder path with Replace, not String.Format, so the {0}
			// and {1}-{2} braces stay literal text and test that values with braces survive the
			// output. The asp section is declared with overrideModeDefault='Deny', and the only
			// location element sets compilation for the shop application.
			File.WriteAllText(strHost, (@"<configuration>
  <configSections>
    <sectionGroup name='system.webServer'>
      <section name='asp' overrideModeDefault='Deny' />
      <section name='defaultDocument' />
      <section name='staticContent' />
    </sectionGroup>
    <sectionGroup name='system.web'>
      <section name='sessionState' />
      <section name='compilation' />
    </sectionGroup>
  </configSections>
  <system.applicationHost>
    <sites>
      <site name='Default Web Site' id='1'>
        <application path='/'>
          <virtualDirectory path='/' physicalPath='DIR/www1' />
          <virtualDirectory path='/images' physicalPath='DIR/www1/images' logonMethod='Network' userName='dom{0}user' password='secret' />
        </application>
        <application path='/shop'>
          <virtualDirectory path='/' physicalPath='DIR/shop' />
        </application>
      </site>
      <site name='Docs' id='2'>
        <application path='/'>
          <virtualDirectory path='/' physicalPath='DIR/www2' />
          <virtualDirectory path='/manuals' physicalPath='DIR/docs'>
            <add key='pages' value='{1}-{2}' />
          </virtualDirectory>
        </application>
      </site>
    </sites>
  </system.applicationHost>
  <system.webServer>
    <asp scriptErrorSentToBrowser='false' codePage='0'>
      <session timeout='00:20:00' />
    </asp>
    <defaultDocument enabled='true'>
      <files>
        <add value='Default.htm' />
        <add value='index.html' />
      </files>
    </defaultDocument>
    <staticContent>
      <mimeMap fileExtension='.css' mimeType='text/css' />
    </staticContent>
  </system.webServer>
  <system.web>
    <sessionState mode='Off' />
    <compilation defaultLanguage='c#' debug='false' />
  </system.web>
  <location path='Default Web Site/shop'>
    <system.web>
      <compilation defaultLanguage='vb' />
    </system.web>
  </location>
</configuration>").Replace("DIR", strDir));
			// Only the root of site 2 gets a web.config, which is why default-document changes
			// there land in it while those for site 1's images go to applicationHost.config.
			File.WriteAllText(Path.Combine(strDir, "www2", "web.config"),
				"<configuration><system.webServer><defaultDocument><files><add value='start.htm' /></files></defaultDocument></system.webServer></configuration>");
			Environment.SetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG", strHost);
		}

		public void Dispose()
		{
			// The variable is cleared before the folder goes, so nothing later in the process
			// looks up the deleted file.
			Environment.SetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG", null);
			Directory.Delete(strDir, true);
		}

		XElement Location(string strPath)
		{
			// Single throws unless exactly one location element has this path, so a duplicate
			// location also fails the test.
			return XDocument.Load(strHost).Root.Elements("location").Single(l => (string)l.Attribute("path") == strPath);
		}

		static string[] Files(XElement files)
		{
			// add elements map to their value and other children, such as clear and remove, to
			// their element name, keeping the list in file order.
			return files.Elements().Select(e => e.Name.LocalName == "add" ? (string)e.Attribute("value") : e.Name.LocalName).ToArray();
		}

		[Fact]
		public void EnumerateVirtualDirsListsEverySiteAppAndVdir()
		{
			string strDirs = "";
			Assert.Equal(0, iis.IIS7EnumerateVirtualDirs(ref strDirs, ref strErr));
			// Each entry is site id, application path and virtual directory path joined by @ and
			// followed by a pipe; the directory path is relative to its application, so /images
			// under / appears as 1@/@/images.
			Assert.Equal("1@/@/|1@/@/images|1@/shop@/|2@/@/|2@/@/manuals|", strDirs);
		}

		[Fact]
		public void VirtualDirRemoveWritesFileAndSecondCallFindsNothing()
		{
			// An empty application name means the root application, and the virtual directory is
			// named without its slash. A second remove finds nothing and gives 3; an empty name
			// gives 1.
			Assert.Equal(0, iis.IIS7VirtualDirRemove("2", "", "manuals", ref strErr));
			Assert.DoesNotContain("manuals", File.ReadAllText(strHost));
			Assert.Equal(3, iis.IIS7VirtualDirRemove("2", "", "manuals", ref strErr));
			Assert.Equal(1, iis.IIS7VirtualDirRemove("2", "", "", ref strErr));
		}

		[Fact]
		public void VirtualDirGetInfoListsAttributesWithBracesAndHidesPassword()
		{
			string strInfo = "";
			Assert.Equal(0, iis.IIS7VirtualDirGetInfo("1", "", "images", ref strInfo, ref strErr));
			Assert.Contains("\tLogon method: 'Network'\r\n", strInfo);
			Assert.Contains("\t\tuserName=dom{0}user (type: System.String)\r\n", strInfo);
			// The password is masked with ten asterisks, and the stored text never appears.
			Assert.Contains("\t\tpassword=********** (type: System.String)\r\n", strInfo);
			Assert.DoesNotContain("secret", strInfo);
			Assert.Contains("Configuration Child Elements (count: 0)", strInfo);
			Assert.Equal(0, iis.IIS7VirtualDirGetInfo("2", "", "manuals", ref strInfo, ref strErr));
			// The add child under manuals is printed one level deeper, with four tabs, and its
			// braces are kept verbatim.
			Assert.Contains("\t\t\t\tvalue={1}-{2} (type: System.String)\r\n", strInfo);
		}

		[Fact]
		public void GetPhysicalPathReturnsPathAndRefusesCleanedEmptyId()
		{
			string strPath = "";
			// Application "shop" with an empty virtual directory name gives the application's root
			// directory.
			Assert.Equal(0, iis.IIS7VirtualDirGetPhysicalPath("1", "shop", "", ref strPath, ref strErr));
			Assert.Equal(Path.Combine(strDir, "shop"), strPath);
			// The id is cut at the NUL, and the empty id that is left gives 1.
			Assert.Equal(1, iis.IIS7VirtualDirGetPhysicalPath("\0junk", "shop", "", ref strPath, ref strErr));
		}

		[Fact]
		public void SetPhysicalPathWritesFileAndSecondCallSeesIt()
		{
			Assert.Equal(0, iis.IIS7VirtualDirSetPhysicalPath("1", "", "images", "/srv/pictures", ref strErr));
			// The file is saved again after the change, which is why the attribute now appears
			// with double quotes although it was written with single ones.
			Assert.Contains("physicalPath=\"/srv/pictures\"", File.ReadAllText(strHost));
			string strPath = "";
			Assert.Equal(0, iis.IIS7VirtualDirGetPhysicalPath("1", "", "images", ref strPath, ref strErr));
			Assert.Equal("/srv/pictures", strPath);
		}

		[Fact]
		public void GetAttributeValueReadsLocationOverGlobal()
		{
			string strValue = "";
			// The shop location sets vb, which wins over the global c#.
			Assert.Equal(0, iis.IIS7VirtualDirGetAttributeValue("1", "shop", "", "system.web", "compilation", "defaultLanguage", ref strValue, ref strErr));
			Assert.Equal("vb", strValue);
			Assert.Equal(0, iis.IIS7VirtualDirGetAttributeValue("1", "shop", "", "system.web", "compilation", "debug", ref strValue, ref strErr));
			// debug is not set in the location, so it comes from the global section; the value and
			// its type are reported in strErr.
			Assert.Equal("'debug'='False' (System.Boolean)", strErr);
			// Only paths with a <location> of their own are read.
			Assert.Equal(3, iis.IIS7VirtualDirGetAttributeValue("1", "", "images", "system.web", "compilation", "debug", ref strValue, ref strErr));
		}

		[Fact]
		public void SetAttributeValueWritesTypedValueIntoLocation()
		{
			// "1:30:00" is parsed as a TimeSpan and stored as "01:30:00" in a new location for
			// Default Web Site/images; the element path asp/session reaches the child element of
			// the section.
			Assert.Equal(0, iis.IIS7VirtualDirSetAttributeValue("1", "", "images", "system.webServer", "asp/session", "timeout", "1:30:00", ref strErr));
			Assert.Equal("01:30:00", (string)Location("Default Web Site/images").Descendants("session").Single().Attribute("timeout"));
			string strValue = "";
			Assert.Equal(0, iis.IIS7VirtualDirGetAttributeValue("1", "", "images", "system.webServer", "asp/session", "timeout", ref strValue, ref strErr));
			Assert.Equal("'timeout'='01:30:00' (System.TimeSpan)", strErr);
		}

		[Fact]
		public void SetAttributeValueBadValueAndMissingCodes()
		{
			string strBefore = File.ReadAllText(strHost);
			// Both malformed timeouts, one with only two parts and one with 75 minutes, give 9.
			Assert.Equal(9, iis.IIS7VirtualDirSetAttributeValue("1", "", "", "system.webServer", "asp/session", "timeout", "1:30", ref strErr));
			Assert.Equal(9, iis.IIS7VirtualDirSetAttributeValue("1", "", "", "system.webServer", "asp/session", "timeout", "1:75:00", ref strErr));
			// In order: a non-number for codePage gives 2, an unknown attribute 5, an unknown
			// element 4, an unknown virtual directory 3 and an unknown site 3.
			Assert.Equal(2, iis.IIS7VirtualDirSetAttributeValue("1", "", "", "system.webServer", "asp", "codePage", "many", ref strErr));
			Assert.Equal(5, iis.IIS7VirtualDirSetAttributeValue("1", "", "", "system.webServer", "asp", "nope", "1", ref strErr));
			Assert.Equal(4, iis.IIS7VirtualDirSetAttributeValue("1", "", "", "system.webServer", "nope", "x", "1", ref strErr));
			Assert.Equal(3, iis.IIS7VirtualDirSetAttributeValue("1", "", "nope", "system.webServer", "asp", "codePage", "1", ref strErr));
			Assert.Equal(3, iis.IIS7VirtualDirSetAttributeValue("7", "", "", "system.webServer", "asp", "codePage", "1", ref strErr));
			// None of the failed calls changed the file.
			Assert.Equal(strBefore, File.ReadAllText(strHost));
		}

		[Fact]
		public void ModifyASPSettingWritesChildAndSectionAttributes()
		{
			Assert.Equal(0, iis.IIS7VirtualDirModifyASPSetting("1", "shop", "", "session", "timeout", "00:45:00", ref strErr));
			// An empty element name writes on the asp section itself; "True" is stored as "true".
			Assert.Equal(0, iis.IIS7VirtualDirModifyASPSetting("1", "shop", "", "", "scriptErrorSentToBrowser", "True", ref strErr));
			Assert.Equal(0, iis.IIS7VirtualDirModifyASPSetting("1", "shop", "", "", "codePage", "65001", ref strErr));
			XElement asp = Location("Default Web Site/shop").Descendants("asp").Single();
			Assert.Equal("00:45:00", (string)asp.Element("session").Attribute("timeout"));
			Assert.Equal("true", (string)asp.Attribute("scriptErrorSentToBrowser"));
			Assert.Equal("65001", (string)asp.Attribute("codePage"));
		}

		[Fact]
		public void ModifyASPSettingBadValueAndNotFoundCodes()
		{
			// A bare "45" is not a valid timeout, giving 9.
			Assert.Equal(9, iis.IIS7VirtualDirModifyASPSetting("1", "", "", "session", "timeout", "45", ref strErr));
			// In order: an unknown attribute and an unknown virtual directory give 5, an unknown
			// application 6, an unknown site 7 and an empty attribute name 1.
			Assert.Equal(5, iis.IIS7VirtualDirModifyASPSetting("1", "", "", "", "nope", "1", ref strErr));
			Assert.Equal(5, iis.IIS7VirtualDirModifyASPSetting("1", "", "nope", "", "codePage", "1", ref strErr));
			Assert.Equal(6, iis.IIS7VirtualDirModifyASPSetting("1", "nope", "", "", "codePage", "1", ref strErr));
			Assert.Equal(7, iis.IIS7VirtualDirModifyASPSetting("9", "", "", "", "codePage", "1", ref strErr));
			Assert.Equal(1, iis.IIS7VirtualDirModifyASPSetting("1", "", "", "", "", "1", ref strErr));
			// None of these failures created a location for the site.
			Assert.DoesNotContain("<location path=\"Default Web Site\"", File.ReadAllText(strHost));
		}

		[Fact]
		public void AddDefaultDocGoesFirstInWebConfig()
		{
			Assert.Equal(0, iis.IIS7VirtualDirAddDefaultDoc("2", "", "", "home.aspx", ref strErr));
			Assert.Contains("in web.config", strErr);
			XElement files = XDocument.Load(Path.Combine(strDir, "www2", "web.config")).Descendants("files").Single();
			// Trace: clear comes first so the list no longer inherits, then the new document, then
			// the inherited Default.htm and index.html copied down, then start.htm from the
			// web.config.
			Assert.Equal(new[] { "clear", "home.aspx", "Default.htm", "index.html", "start.htm" }, Files(files));
			// The duplicate check ignores case, so HOME.aspx matches home.aspx and the call still
			// returns 0 with a message.
			Assert.Equal(0, iis.IIS7VirtualDirAddDefaultDoc("2", "", "", "HOME.aspx", ref strErr));
			Assert.Contains("already in the list", strErr);
		}

		[Fact]
		public void RemoveDefaultDocTakesOutInheritedEntryInLocation()
		{
			// images has no web.config of its own, so the change goes into a location in
			// applicationHost.config.
			Assert.Equal(0, iis.IIS7VirtualDirRemoveDefaultDoc("1", "", "images", "index.html", ref strErr));
			Assert.Contains("applicationHost.config (web.config was not found)", strErr);
			XElement doc = Location("Default Web Site/images").Descendants("defaultDocument").Single();
			Assert.Equal("true", (string)doc.Attribute("enabled"));
			// The inherited entry is taken out with a remove element, and that is the only child
			// written.
			Assert.Equal("<remove value=\"index.html\" />", doc.Element("files").Elements().Single().ToString());
			Assert.Equal(0, iis.IIS7VirtualDirRemoveDefaultDoc("1", "", "images", "index.html", ref strErr));
			Assert.Contains("is not in the list", strErr);
		}

		[Fact]
		public void AddMimeMapAppendsInLocation()
		{
			Assert.Equal(0, iis.IIS7VirtualDirAddMimeMap("1", "shop", "", ".json", "application/json", ref strErr));
			XElement map = Location("Default Web Site/shop").Descendants("mimeMap").Single();
			Assert.Equal(".json", (string)map.Attribute("fileExtension"));
			Assert.Equal("application/json", (string)map.Attribute("mimeType"));
			Assert.Equal(0, iis.IIS7VirtualDirAddMimeMap("1", "shop", "", ".css", "text/plain", ref strErr));
			// .css is already mapped globally; the call returns 0 and reports the existing type
			// without replacing it.
			Assert.Contains("already registered (type is 'text/css')", strErr);
		}

		[Fact]
		public void AddMimeMapNotFoundCodes()
		{
			// Not-found codes here run the other way from the ASP setting: virtual directory 7,
			// application 8, site 9. An empty MIME type gives 1.
			Assert.Equal(7, iis.IIS7VirtualDirAddMimeMap("1", "", "nope", ".json", "application/json", ref strErr));
			Assert.Equal(8, iis.IIS7VirtualDirAddMimeMap("1", "nope", "", ".json", "application/json", ref strErr));
			Assert.Equal(9, iis.IIS7VirtualDirAddMimeMap("3", "", "", ".json", "application/json", ref strErr));
			Assert.Equal(1, iis.IIS7VirtualDirAddMimeMap("1", "", "", ".json", "", ref strErr));
		}

		[Fact]
		public void EnableSessionStateSetsInProcOnce()
		{
			Assert.Equal(0, iis.IIS7VirtualDirEnableSessionState("2", "", "manuals", ref strErr));
			// InProc is written in a location for Docs/manuals, which overrides the global mode
			// Off.
			Assert.Equal("InProc", (string)Location("Docs/manuals").Descendants("sessionState").Single().Attribute("mode"));
			Assert.Equal(0, iis.IIS7VirtualDirEnableSessionState("2", "", "manuals", ref strErr));
			Assert.Equal("Session state mode is already set to 'InProc'.", strErr);
		}

		[Fact]
		public void LockedSectionIsWrittenInApplicationHost()
		{
			string strLockedAt = "";
			// overrideModeDefault='Deny' on the asp declaration locks the section at the top
			// configuration path.
			Assert.Equal(1, iis.IIS7ConfigSectionIsLocked("system.webServer", "asp", ref strLockedAt));
			Assert.Equal("MACHINE/WEBROOT/APPHOST", strLockedAt);
			Assert.Equal(0, iis.IIS7ConfigSectionIsLocked("system.webServer", "defaultDocument", ref strLockedAt));

			XDocument host = XDocument.Load(strHost);
			// A location for Docs with overrideMode='Deny' locks defaultDocument for site 2, and
			// the lock is then reported at that site's path.
			host.Root.Add(XElement.Parse("<location path='Docs' overrideMode='Deny'><system.webServer><defaultDocument /></system.webServer></location>"));
			host.Save(strHost);
			Assert.Equal(1, iis.IIS7ConfigSectionIsLocked("system.webServer", "defaultDocument", ref strLockedAt));
			Assert.Equal("MACHINE/WEBROOT/APPHOST/Docs", strLockedAt);

			Assert.Equal(0, iis.IIS7VirtualDirAddDefaultDoc("2", "", "", "home.aspx", ref strErr));
			Assert.Contains("(section was locked)", strErr);
			// While the section is locked, the list goes into the Docs location in
			// applicationHost.config instead of the web.config, so start.htm from the web.config
			// is not copied in.
			Assert.Equal(new[] { "clear", "home.aspx", "Default.htm", "index.html" }, Files(Location("Docs").Descendants("files").Single()));
			Assert.DoesNotContain("home.aspx", File.ReadAllText(Path.Combine(strDir, "www2", "web.config")));
		}
	}
}
