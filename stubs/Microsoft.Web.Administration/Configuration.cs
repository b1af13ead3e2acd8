// Stand-in for IIS's configuration API (Microsoft.Web.Administration): IIS is not on this machine.
// Written from what IIS7Utils calls, over XML files (see ServerManager.cs); not Microsoft's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
	public enum OverrideMode
	{
		Inherit,
		Allow,
		Deny
	}

	/// <summary>
	/// One configuration file: the applicationHost.config file, or a web.config that sits at a
	/// location path ("Site/app") and reads through applicationHost.config and the web.config
	/// files above it. Loaded once; saved by ServerManager.CommitChanges when it changed.
	/// </summary>
	public sealed class Configuration
	{
		internal readonly XDocument Document;
		internal readonly string FilePath;
		readonly Configuration host;
		readonly string webPath;
		readonly List<XElement> parentRoots;
		bool changed;

		internal Configuration(string file, Configuration host, string webPath, List<XElement> parentRoots)
		{
			FilePath = file;
			this.host = host;
			this.webPath = webPath;
			this.parentRoots = parentRoots;
			Document = XDocument.Load(file);
			Document.Changed += (sender, e) => changed = true;
		}

		internal void Save()
		{
			if (changed)
			{
				using (StreamWriter writer = new StreamWriter(FilePath, false, new UTF8Encoding(false)))
				{
					Document.Save(writer);
					writer.WriteLine();
				}
			}
			changed = false;
		}

		public SectionGroup RootSectionGroup
		{
			get { return new SectionGroup((host ?? this).Document.Root.Element("configSections") ?? new XElement("configSections")); }
		}

		public ConfigurationSection GetSection(string sectionPath)
		{
			return GetSection(sectionPath, null);
		}

		/// <summary>
		/// The section as seen at the location path (global where it is empty): read over the global
		/// level and the locations above, written into the &lt;location path&gt;, which is created when
		/// missing. A web.config takes no location path. Null for a section not declared in configSections.
		/// </summary>
		public ConfigurationSection GetSection(string sectionPath, string locationPath)
		{
			string[] names = sectionPath.Split('/');
			SectionGroup group = RootSectionGroup;
			for (int i = 0; i < names.Length - 1 && group != null; i++)
				group = group.SectionGroups[names[i]];
			if (group == null || group.Sections[names[names.Length - 1]] == null)
				return null;

			XElement root = Document.Root;
			if (host != null)
			{
				List<XElement> levels = host.Levels(names, webPath, true);
				levels.AddRange(parentRoots.Select(r => Find(r, names)).Where(e => e != null));
				return new ConfigurationSection(names.Last(), Find(root, names), levels, () => Make(root, names));
			}

			string location = Normalize(locationPath);
			if (location.Length == 0)
			{
				List<XElement> global = Levels(names, "", false);
				XElement mine = global.FirstOrDefault();
				global.Remove(mine);
				return new ConfigurationSection(names.Last(), mine, global, () => Make(root, names));
			}
			XElement at = Locations(location).FirstOrDefault(l => Find(l, names) != null);
			return new ConfigurationSection(names.Last(), at == null ? null : Find(at, names), Levels(names, location, false),
				() => Make(Locations(location).FirstOrDefault(l => l.Attribute("overrideMode") == null) ?? NewLocation(location), names));
		}

		public string[] GetLocationPaths()
		{
			return Document.Root.Elements("location").Select(PathOf).Distinct().ToArray();
		}

		// The section's levels: the global one (bare, then in locations without a path), then those
		// in the locations above the path, shallow first, and with exact the path's own.
		List<XElement> Levels(string[] names, string location, bool exact)
		{
			List<XElement> holders = new List<XElement> { Document.Root };
			holders.AddRange(Document.Root.Elements("location").Where(l => IsAbove(PathOf(l), location, exact))
				.OrderBy(l => PathOf(l).Length == 0 ? 0 : PathOf(l).Split('/').Length));
			return holders.Select(h => Find(h, names)).Where(e => e != null).ToList();
		}

		static bool IsAbove(string path, string location, bool exact)
		{
			if (path.Length == 0)
				return true;
			if (string.Equals(path, location, StringComparison.OrdinalIgnoreCase))
				return exact;
			return location.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase);
		}

		IEnumerable<XElement> Locations(string location)
		{
			return Document.Root.Elements("location").Where(l => string.Equals(PathOf(l), location, StringComparison.OrdinalIgnoreCase));
		}

		XElement NewLocation(string location)
		{
			XElement element = new XElement("location", new XAttribute("path", location));
			Document.Root.Add(element);
			return element;
		}

		static string PathOf(XElement location)
		{
			return Normalize((string)location.Attribute("path"));
		}

		static string Normalize(string path)
		{
			return path == null || path == "." ? "" : path.Trim('/');
		}

		static XElement Find(XElement root, string[] names)
		{
			XElement e = root;
			for (int i = 0; i < names.Length && e != null; i++)
				e = e.Element(names[i]);
			return e;
		}

		static XElement Make(XElement root, string[] names)
		{
			XElement e = root;
			foreach (string name in names)
			{
				XElement child = e.Element(name);
				if (child == null)
				{
					child = new XElement(name);
					e.Add(child);
				}
				e = child;
			}
			return e;
		}
	}

	/// <summary>A &lt;sectionGroup&gt; of configSections (the root one is configSections itself).</summary>
	public sealed class SectionGroup
	{
		readonly XElement element;

		internal SectionGroup(XElement element)
		{
			this.element = element;
		}

		public SectionGroupCollection SectionGroups
		{
			get { return new SectionGroupCollection(element); }
		}

		public SectionDefinitionCollection Sections
		{
			get { return new SectionDefinitionCollection(element); }
		}
	}

	public sealed class SectionGroupCollection
	{
		readonly XElement element;

		internal SectionGroupCollection(XElement element)
		{
			this.element = element;
		}

		/// <summary>The group of that name, or null.</summary>
		public SectionGroup this[string name]
		{
			get
			{
				XElement e = element.Elements("sectionGroup").FirstOrDefault(g => (string)g.Attribute("name") == name);
				return e == null ? null : new SectionGroup(e);
			}
		}
	}

	public sealed class SectionDefinitionCollection
	{
		readonly XElement element;

		internal SectionDefinitionCollection(XElement element)
		{
			this.element = element;
		}

		/// <summary>The section declaration of that name, or null.</summary>
		public SectionDefinition this[string name]
		{
			get
			{
				XElement e = element.Elements("section").FirstOrDefault(s => (string)s.Attribute("name") == name);
				return e == null ? null : new SectionDefinition(e);
			}
		}
	}

	/// <summary>A &lt;section&gt; declaration.</summary>
	public sealed class SectionDefinition
	{
		readonly XElement element;

		internal SectionDefinition(XElement element)
		{
			this.element = element;
		}

		/// <summary>"Allow" or "Deny": whether web.config files may hold the section; "Allow" when not given.</summary>
		public string OverrideModeDefault
		{
			get { return (string)element.Attribute("overrideModeDefault") ?? "Allow"; }
		}
	}
}
