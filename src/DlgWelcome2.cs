namespace Priveren.InstallUtils
{
	/// <summary>
	/// The welcome page with a second heading, an explanation and two options, under the name
	/// IUCS_ShowDialogWelcome2 uses; its caller sets and reads the same members as
	/// DlgMaintenanceOptions'.
	/// </summary>
	public class DlgWelcome2 : DlgMaintenanceOptions
	{
	}
}
