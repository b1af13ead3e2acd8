using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Check box of the wizard pages; IPUseCustom is kept for the designers, which always pass false.
	/// </summary>
	public class IPCheckBox : CheckBox
	{
		public bool IPUseCustom { get; set; }
	}
}
