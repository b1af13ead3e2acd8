namespace Priveren.InstallUtils
{
	/// <summary>
	/// The two-text-box page under the name IUCS_ShowDialog2Textboxes3 uses; its caller sets and
	/// reads the same members as Dlg2Textboxes'.
	/// </summary>
	public class Dlg2Textboxes3 : Dlg2Textboxes
	{
	}
}
