using System.Drawing;
using System.Reflection;

namespace Priveren.InstallUtils.Properties
{
	/// <summary>
	/// Status icons embedded in the assembly (src/Resources); the art is a blank placeholder.
	/// </summary>
	internal class Resources
	{
		internal static Bitmap I_Failed_20
		{
			get { return Helper_LoadBitmap("I_Failed_20"); }
		}

		internal static Bitmap I_SuccessGreen_20
		{
			get { return Helper_LoadBitmap("I_SuccessGreen_20"); }
		}

		internal static Bitmap I_CompletewErrors_20
		{
			get { return Helper_LoadBitmap("I_CompletewErrors_20"); }
		}

		private static Bitmap Helper_LoadBitmap(string strName)
		{
			return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Priveren.InstallUtils.Resources." + strName + ".png"));
		}
	}
}
