using System;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// XML path helpers for the update agent's transaction file.
	/// </summary>
	public class XMLUtils
	{
		/// <summary>
		/// Puts the prefix in front of every step of the path and joins the steps with the
		/// separator, dropping empty steps: "/Root/Item" with '/' and "ns:" gives "ns:Root/ns:Item".
		/// </summary>
		public static string Helper_AddPrefixToTokens(string text, char separator, string prefix)
		{
			string[] arrTokens = text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < arrTokens.Length; i++)
				arrTokens[i] = prefix + arrTokens[i];
			return String.Join(separator.ToString(), arrTokens);
		}
	}
}
