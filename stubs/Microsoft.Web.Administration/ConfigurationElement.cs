// Stand-in for IIS's configuration API (Microsoft.Web.Administration): IIS is not on this machine.
// Written from what IIS7Utils calls, over XML files (see ServerManager.cs); not Microsoft's code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
	/// <summary>
	/// One configuration element, read through the levels it inherits from: an attribute's value
	/// comes from the deepest level that sets it. Writes go into the element's own level, which is
	/// created in its file (with the elements above it) on the first write.
	/// </summary>
	public class ConfigurationElement
	{
		readonly string tag;
		readonly List<XElement> inherited;
		readonly ConfigurationElement parent;
		readonly Func<XElement> create;
		internal XElement own;

		internal ConfigurationElement(XElement own) : this(own.Name.LocalName, own, new List<XElement>(), null, null)
		{
		}

		internal ConfigurationElement(string tag, XElement own, List<XElement> inherited, ConfigurationElement parent, Func<XElement> create)
		{
			this.tag = tag;
			this.own = own;
			this.inherited = inherited;
			this.parent = parent;
			this.create = create;
		}

		// Entries of a collection; <remove> and <clear/> change the entries of the levels above.
		internal static bool IsEntry(XElement e)
		{
			return e.Name.LocalName == "add" || e.Name.LocalName == "mimeMap";
		}

		internal static bool IsEntryOrDirective(XElement e)
		{
			return IsEntry(e) || e.Name.LocalName == "remove" || e.Name.LocalName == "clear";
		}

		internal IEnumerable<XElement> Levels
		{
			get { return own == null ? inherited : inherited.Concat(new[] { own }); }
		}

		internal XElement Own()
		{
			if (own == null)
			{
				if (parent != null)
				{
					own = new XElement(tag);
					parent.Own().Add(own);
				}
				else
				{
					own = create();
				}
			}
			return own;
		}

		internal string Text(string name)
		{
			string text = null;
			foreach (XElement level in Levels)
			{
				XAttribute attribute = level.Attribute(name);
				if (attribute != null)
					text = attribute.Value;
			}
			return text;
		}

		public string ElementTagName
		{
			get { return tag; }
		}

		/// <summary>The attribute's typed value (see ConfigurationAttribute.Value), null where no level sets it.</summary>
		public object this[string attributeName]
		{
			get
			{
				string text = Text(attributeName);
				return text == null ? null : ConfigurationAttribute.ToValue(tag, attributeName, text);
			}
			set { Own().SetAttributeValue(attributeName, ConfigurationAttribute.ToText(tag, attributeName, value)); }
		}

		/// <summary>The attribute, or null where no level sets it (there is no schema to know it otherwise).</summary>
		public ConfigurationAttribute GetAttribute(string attributeName)
		{
			return Text(attributeName) == null ? null : new ConfigurationAttribute(this, attributeName);
		}

		public ConfigurationAttributeCollection Attributes
		{
			get
			{
				return new ConfigurationAttributeCollection(Levels.SelectMany(l => l.Attributes()).Where(a => !a.IsNamespaceDeclaration)
					.Select(a => a.Name.LocalName).Distinct().Select(n => new ConfigurationAttribute(this, n)).ToList());
			}
		}

		/// <summary>Always empty: the files hold no methods.</summary>
		public ConfigurationMethodCollection Methods
		{
			get { return new ConfigurationMethodCollection(new List<ConfigurationMethod>()); }
		}

		/// <summary>The child element of that name, or null where no level has it.</summary>
		public ConfigurationElement GetChildElement(string elementName)
		{
			List<XElement> levels = inherited.Select(l => l.Element(elementName)).Where(e => e != null).ToList();
			XElement mine = own == null ? null : own.Element(elementName);
			if (levels.Count == 0 && mine == null)
				return null;
			return new ConfigurationElement(elementName, mine, levels, this, null);
		}

		public ConfigurationChildElementCollection ChildElements
		{
			get
			{
				return new ConfigurationChildElementCollection(Levels.SelectMany(l => l.Elements()).Where(e => !IsEntryOrDirective(e))
					.Select(e => e.Name.LocalName).Distinct().Select(GetChildElement).ToList());
			}
		}

		/// <summary>The element's own entries (add, mimeMap); null for an element, other than a section, that has none.</summary>
		public ConfigurationElementCollection GetCollection()
		{
			if (!(this is ConfigurationSection) && !Levels.SelectMany(l => l.Elements()).Any(IsEntryOrDirective))
				return null;
			return new ConfigurationElementCollection(this);
		}

		/// <summary>The entries of the child element of that name, or null where no level has it.</summary>
		public ConfigurationElementCollection GetCollection(string collectionName)
		{
			ConfigurationElement holder = GetChildElement(collectionName);
			return holder == null ? null : new ConfigurationElementCollection(holder);
		}
	}

	/// <summary>A section as read at one level (global, a location path or a web.config).</summary>
	public sealed class ConfigurationSection : ConfigurationElement
	{
		internal ConfigurationSection(string tag, XElement own, List<XElement> inherited, Func<XElement> create)
			: base(tag, own, inherited, null, create)
		{
		}

		/// <summary>The overrideMode of the &lt;location&gt; that holds this level of the section; Inherit elsewhere.</summary>
		public OverrideMode OverrideMode
		{
			get
			{
				XElement location = own == null ? null : own.Ancestors("location").FirstOrDefault();
				string mode = location == null ? null : (string)location.Attribute("overrideMode");
				return mode == null ? OverrideMode.Inherit : (OverrideMode)Enum.Parse(typeof(OverrideMode), mode, true);
			}
		}
	}

	public sealed class ConfigurationAttribute
	{
		// Attributes whose value is one of a list of names: read as the name's index, as IIS's schema does.
		static readonly Dictionary<string, string[]> Enums = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "sessionState/mode", new[] { "Off", "InProc", "StateServer", "SQLServer", "Custom" } },
			{ "virtualDirectory/logonMethod", new[] { "Interactive", "Batch", "Network", "ClearText" } },
		};

		static readonly Regex TimeSpanText = new Regex(@"^(\d+\.)?\d+:\d\d:\d\d(\.\d+)?$");

		readonly ConfigurationElement element;

		internal ConfigurationAttribute(ConfigurationElement element, string name)
		{
			this.element = element;
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>
		/// Typed as IIS types it: true/false as bool, whole numbers as int (long past int), h:m:s as
		/// TimeSpan, a listed enum attribute as its int value, anything else as string. Setting an
		/// enum stores its name; a bool stores true/false.
		/// </summary>
		public object Value
		{
			get { return element[Name]; }
			set { element[Name] = value; }
		}

		internal static object ToValue(string tag, string name, string text)
		{
			string[] names;
			if (Enums.TryGetValue(tag + "/" + name, out names))
			{
				int index = Array.FindIndex(names, n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase));
				if (index >= 0)
					return index;
			}
			bool b;
			int i;
			long l;
			TimeSpan t;
			if (bool.TryParse(text, out b))
				return b;
			if (int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out i))
				return i;
			if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
				return l;
			if (TimeSpanText.IsMatch(text) && TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out t))
				return t;
			return text;
		}

		internal static string ToText(string tag, string name, object value)
		{
			string[] names;
			if (value is int && Enums.TryGetValue(tag + "/" + name, out names) && (int)value >= 0 && (int)value < names.Length)
				return names[(int)value];
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is TimeSpan)
				return ((TimeSpan)value).ToString();
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The entries in effect at one level: each level's entries follow those of the levels above,
	/// &lt;remove&gt; takes out the entries whose attributes match its own, &lt;clear/&gt; empties the list.
	/// </summary>
	public sealed class ConfigurationElementCollection : IEnumerable<ConfigurationElement>
	{
		readonly ConfigurationElement holder;

		internal ConfigurationElementCollection(ConfigurationElement holder)
		{
			this.holder = holder;
		}

		List<XElement> Entries()
		{
			List<XElement> entries = new List<XElement>();
			foreach (XElement level in holder.Levels)
			{
				foreach (XElement e in level.Elements())
				{
					if (e.Name.LocalName == "clear")
						entries.Clear();
					else if (e.Name.LocalName == "remove")
						entries.RemoveAll(x => e.Attributes().All(a => string.Equals((string)x.Attribute(a.Name), a.Value, StringComparison.OrdinalIgnoreCase)));
					else if (ConfigurationElement.IsEntry(e))
						entries.Add(e);
				}
			}
			return entries;
		}

		public int Count
		{
			get { return Entries().Count; }
		}

		public ConfigurationElement CreateElement(string elementTagName)
		{
			return new ConfigurationElement(new XElement(elementTagName));
		}

		public ConfigurationElement Add(ConfigurationElement element)
		{
			holder.Own().Add(element.own);
			return element;
		}

		/// <summary>Inserts at that place; in front of an inherited entry the level clears the list and lists every entry itself.</summary>
		public ConfigurationElement AddAt(int index, ConfigurationElement element)
		{
			List<XElement> entries = Entries();
			XElement level = holder.Own();
			if (index >= entries.Count)
			{
				level.Add(element.own);
			}
			else if (entries[index].Parent == level)
			{
				entries[index].AddBeforeSelf(element.own);
			}
			else
			{
				entries.Insert(index, element.own);
				level.Elements().Where(ConfigurationElement.IsEntryOrDirective).Remove();
				level.Add(new XElement("clear"));
				foreach (XElement e in entries)
					level.Add(e.Parent == null ? e : new XElement(e));
			}
			return element;
		}

		/// <summary>Deletes an entry of this level; an inherited one is taken out by a &lt;remove&gt; keyed on its first attribute.</summary>
		public void Remove(ConfigurationElement element)
		{
			XElement level = holder.Own();
			if (element.own.Parent == level)
			{
				element.own.Remove();
			}
			else
			{
				XAttribute key = element.own.Attributes().FirstOrDefault();
				level.Add(new XElement("remove", key == null ? null : new XAttribute(key)));
			}
		}

		public IEnumerator<ConfigurationElement> GetEnumerator()
		{
			return Entries().Select(e => new ConfigurationElement(e)).ToList().GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public sealed class ConfigurationAttributeCollection : ReadOnlyCollection<ConfigurationAttribute>
	{
		internal ConfigurationAttributeCollection(IList<ConfigurationAttribute> list) : base(list)
		{
		}
	}

	public sealed class ConfigurationChildElementCollection : ReadOnlyCollection<ConfigurationElement>
	{
		internal ConfigurationChildElementCollection(IList<ConfigurationElement> list) : base(list)
		{
		}
	}

	public sealed class ConfigurationMethodCollection : ReadOnlyCollection<ConfigurationMethod>
	{
		internal ConfigurationMethodCollection(IList<ConfigurationMethod> list) : base(list)
		{
		}
	}

	public sealed class ConfigurationMethod
	{
		internal ConfigurationMethod()
		{
		}

		public string Name { get; private set; }

		public object Schema { get; private set; }
	}
}
