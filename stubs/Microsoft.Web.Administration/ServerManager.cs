// Stand-in for IIS's configuration API (Microsoft.Web.Administration): IIS is not on this machine.
// Written from what IIS7Utils calls; not Microsoft's code. The server's configuration is an
// applicationHost.config-shaped XML file named by the IIS_APPLICATIONHOST_CONFIG environment
// variable; each web.config sits in the physical folder of the virtual directory it belongs to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
	/// <summary>
	/// Reads the configuration file when created and holds no file open; CommitChanges is the only
	/// write, saving each file it handed out that changed.
	/// </summary>
	public sealed class ServerManager
	{
		internal const string ConfigFileVariable = "IIS_APPLICATIONHOST_CONFIG";

		readonly Configuration host;
		readonly List<Configuration> webConfigs = new List<Configuration>();

		public ServerManager()
		{
			string file = Environment.GetEnvironmentVariable(ConfigFileVariable);
			if (string.IsNullOrEmpty(file))
				throw new InvalidOperationException(ConfigFileVariable + " does not name an applicationHost.config file (IIS stand-in).");
			host = new Configuration(file, null, null, null);
		}

		/// <summary>The site elements of system.applicationHost/sites.</summary>
		public SiteCollection Sites
		{
			get
			{
				XElement sites = host.Document.Root.Element("system.applicationHost");
				sites = sites == null ? null : sites.Element("sites");
				return new SiteCollection(sites == null ? new List<Site>() : sites.Elements("site").Select(e => new Site(e)).ToList());
			}
		}

		public Configuration GetApplicationHostConfiguration()
		{
			return host;
		}

		public Configuration GetWebConfiguration(string siteName)
		{
			return GetWebConfiguration(siteName, "/");
		}

		/// <summary>The web.config of the site's virtual path, or null where that folder has none.</summary>
		public Configuration GetWebConfiguration(string siteName, string virtualPath)
		{
			Site site = Sites.FirstOrDefault(s => string.Equals(s.Name, siteName, StringComparison.OrdinalIgnoreCase));
			if (site == null)
				throw new ArgumentException("Web site '" + siteName + "' was not found.");
			string path = "/" + (virtualPath ?? "").Trim('/');
			string file = WebConfigFile(site, path);
			if (file == null || !File.Exists(file))
				return null;

			Configuration config = webConfigs.FirstOrDefault(c => c.FilePath == file);
			if (config == null)
			{
				// The web.config files of the paths above, shallow first, each folder once.
				List<string> seen = new List<string> { file };
				List<XElement> parents = new List<XElement>();
				string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < parts.Length; i++)
				{
					string above = WebConfigFile(site, "/" + string.Join("/", parts, 0, i));
					if (above != null && File.Exists(above) && !seen.Contains(above))
					{
						seen.Add(above);
						parents.Add(XDocument.Load(above).Root);
					}
				}
				config = new Configuration(file, host, site.Name + (path == "/" ? "" : path), parents);
				webConfigs.Add(config);
			}
			return config;
		}

		public void CommitChanges()
		{
			host.Save();
			foreach (Configuration config in webConfigs)
				config.Save();
		}

		// The web.config of a virtual path: in the physical folder of the virtual directory (of the
		// deepest application) the path falls in, below it by the rest of the path.
		static string WebConfigFile(Site site, string path)
		{
			Application app = site.Applications.Where(a => IsUnder(path, a.Path)).OrderByDescending(a => a.Path.Length).FirstOrDefault();
			if (app == null)
				return null;
			string rest = path.Substring(app.Path.TrimEnd('/').Length);
			VirtualDirectory vdir = app.VirtualDirectories.Where(v => IsUnder(rest.Length == 0 ? "/" : rest, v.Path)).OrderByDescending(v => v.Path.Length).FirstOrDefault();
			if (vdir == null)
				return null;
			string tail = rest.Substring(Math.Min(rest.Length, vdir.Path.TrimEnd('/').Length)).Trim('/');
			string folder = Environment.ExpandEnvironmentVariables(vdir.PhysicalPath);
			return Path.GetFullPath(Path.Combine(folder, tail.Replace('/', Path.DirectorySeparatorChar), "web.config"));
		}

		static bool IsUnder(string path, string parent)
		{
			string p = parent.TrimEnd('/');
			return p.Length == 0 || string.Equals(path, p, StringComparison.OrdinalIgnoreCase) || path.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase);
		}
	}
}
