using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Label styled by space-separated class names: "fontNN" sets Arial at NN pixels, "bold" makes
	/// it bold and "colormain" gives the main text colour. VerticalTextAlign places the text at the
	/// top, middle or bottom of the label.
	/// </summary>
	public class IPLabel : Label
	{
		public new enum TextAlign
		{
			top,
			middle,
			bottom,
		}

		private string m_strCSSClass;
		private TextAlign m_eVerticalTextAlign;

		public IPLabel()
		{
			this.m_strCSSClass = "";
			this.m_eVerticalTextAlign = TextAlign.top;
			this.BackColor = Color.Transparent;
		}

		public string CSSClass
		{
			get { return m_strCSSClass; }
			set
			{
				m_strCSSClass = (value == null) ? "" : value;
				float fSize = 12F;
				FontStyle eStyle = FontStyle.Regular;
				foreach (string strClass in m_strCSSClass.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					float fParsed;
					if (strClass.StartsWith("font") && float.TryParse(strClass.Substring(4), out fParsed))
						fSize = fParsed;
					else if (strClass == "bold")
						eStyle = FontStyle.Bold;
					else if (strClass == "colormain")
						this.ForeColor = Color.FromArgb(79, 80, 81);
				}
				this.Font = new Font("Arial", fSize, eStyle, GraphicsUnit.Pixel);
			}
		}

		public TextAlign VerticalTextAlign
		{
			get { return m_eVerticalTextAlign; }
			set
			{
				m_eVerticalTextAlign = value;
				if (value == TextAlign.bottom)
					base.TextAlign = ContentAlignment.BottomLeft;
				else if (value == TextAlign.middle)
					base.TextAlign = ContentAlignment.MiddleLeft;
				else
					base.TextAlign = ContentAlignment.TopLeft;
			}
		}
	}
}
