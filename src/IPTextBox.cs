using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Text box of the wizard pages; IPUseCustom is kept for the designers, which always pass false.
	/// </summary>
	public class IPTextBox : TextBox
	{
		public bool IPUseCustom { get; set; }
	}
}
