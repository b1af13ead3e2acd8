// Stand-in for IIS's configuration API (Microsoft.Web.Administration): IIS is not on this machine.
// Written from what IIS7Utils calls, over XML files (see ServerManager.cs); not Microsoft's code.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
	/// <summary>
	/// Site, application and virtual directory read their attributes from the XML elements that
	/// ServerManager.Sites hands out; each collection property builds a new fixed list on every
	/// read.
	/// </summary>
	public enum AuthenticationLogonMethod
	{
		Interactive,
		Batch,
		Network,
		ClearText
	}

	/// <summary>A &lt;site name id&gt; of system.applicationHost/sites.</summary>
	public sealed class Site : ConfigurationElement
	{
		internal Site(XElement element) : base(element)
		{
		}

		public long Id
		{
			get { return (long)own.Attribute("id"); }
		}

		public string Name
		{
			get { return Text("name"); }
		}

		public ApplicationCollection Applications
		{
			get { return new ApplicationCollection(own.Elements("application").Select(e => new Application(e)).ToList()); }
		}
	}

	/// <summary>An &lt;application path&gt; of a site.</summary>
	public sealed class Application : ConfigurationElement
	{
		internal Application(XElement element) : base(element)
		{
		}

		public string Path
		{
			get { return Text("path"); }
		}

		public VirtualDirectoryCollection VirtualDirectories
		{
			get { return new VirtualDirectoryCollection(own.Elements("virtualDirectory").Select(e => new VirtualDirectory(e)).ToList()); }
		}
	}

	/// <summary>A &lt;virtualDirectory path physicalPath&gt; of an application.</summary>
	public sealed class VirtualDirectory : ConfigurationElement
	{
		internal VirtualDirectory(XElement element) : base(element)
		{
		}

		public string Path
		{
			get { return Text("path"); }
		}

		public string PhysicalPath
		{
			get { return Text("physicalPath") ?? ""; }
			set { own.SetAttributeValue("physicalPath", value); }
		}

		/// <summary>ClearText where not given.</summary>
		public AuthenticationLogonMethod LogonMethod
		{
			get
			{
				object value = this["logonMethod"];
				return value is int ? (AuthenticationLogonMethod)(int)value : AuthenticationLogonMethod.ClearText;
			}
		}

		public string UserName
		{
			get { return Text("userName") ?? ""; }
		}
	}

	public sealed class SiteCollection : ReadOnlyCollection<Site>
	{
		internal SiteCollection(IList<Site> list) : base(list)
		{
		}
	}

	public sealed class ApplicationCollection : ReadOnlyCollection<Application>
	{
		internal ApplicationCollection(IList<Application> list) : base(list)
		{
		}
	}

	/// <summary>
	/// Unlike IIS, whose collections here also have Add, these stub collections cannot grow; only
	/// this Remove changes one, and it also deletes the XML element.
	/// </summary>
	public sealed class VirtualDirectoryCollection : ReadOnlyCollection<VirtualDirectory>
	{
		internal VirtualDirectoryCollection(IList<VirtualDirectory> list) : base(list)
		{
		}

		public void Remove(VirtualDirectory element)
		{
			element.own.Remove();
			Items.Remove(element);
		}
	}
}
