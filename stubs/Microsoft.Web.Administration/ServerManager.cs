// Stand-in for IIS's Microsoft.Web.Administration: IIS is not on this machine. (Filled in by the IIS7 issue.)
namespace Microsoft.Web.Administration
{
	public sealed class ServerManager
	{
	}
}
