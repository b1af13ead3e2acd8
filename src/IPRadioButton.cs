using System.Drawing;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Radio button of the wizard pages; the custom-drawing settings are kept for the designers,
	/// which always pass false and Color.Empty.
	/// </summary>
	public class IPRadioButton : RadioButton
	{
		public bool IPUseCustom { get; set; }
		public Color IPOnColor { get; set; }
		public Color IPOffColor { get; set; }
		public Color IPBorderColor { get; set; }
	}
}
