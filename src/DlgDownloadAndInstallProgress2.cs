namespace Priveren.InstallUtils
{
	/// <summary>
	/// The second download-and-install page; its caller sets the same members, so it is the first
	/// page under its own name.
	/// </summary>
	public class DlgDownloadAndInstallProgress2 : DlgDownloadAndInstallProgress
	{
		public DlgDownloadAndInstallProgress2()
		{
			this.Name = "DlgDownloadAndInstallProgress2";
		}
	}
}
