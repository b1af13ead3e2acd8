using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// What several pages do with their controls alike: drop-downs of ID and caption items, a
	/// Browse button for a file box, and max lengths that the callers pass as strings.
	/// </summary>
	internal static class DlgControlHelper
	{
		/// <summary>
		/// Fills the drop-down with ID and caption pairs, showing the captions, and selects the
		/// item of strSelectedID; with no such item nothing is selected.
		/// </summary>
		public static void Helper_FillComboBox(ComboBox comboBox, IEnumerable<KeyValuePair<string, string>> items, string strSelectedID)
		{
			comboBox.DisplayMember = "Value";
			comboBox.Items.Clear();
			foreach (KeyValuePair<string, string> item in items)
			{
				int iIndex = comboBox.Items.Add(item);
				if ((item.Key == strSelectedID) && (comboBox.SelectedIndex < 0))
					comboBox.SelectedIndex = iIndex;
			}
		}

		/// <summary>
		/// The ID of the selected item, "" when nothing is selected.
		/// </summary>
		public static string Helper_GetSelectedID(ComboBox comboBox)
		{
			if (comboBox.SelectedItem == null)
				return "";
			return ((KeyValuePair<string, string>)comboBox.SelectedItem).Key;
		}

		/// <summary>
		/// Lets the user pick a file, starting at the box's file; the filter applies when given.
		/// </summary>
		public static void Helper_BrowseFile(IWin32Window owner, TextBox textBox, string strFilter)
		{
			using (OpenFileDialog dlgOpen = new OpenFileDialog())
			{
				if (strFilter.Length > 0)
					dlgOpen.Filter = strFilter;
				dlgOpen.FileName = textBox.Text;
				if (dlgOpen.ShowDialog(owner) == DialogResult.OK)
					textBox.Text = dlgOpen.FileName;
			}
		}

		/// <summary>
		/// Applies a max length given as a string when it is a positive number; otherwise the
		/// box keeps its own.
		/// </summary>
		public static void Helper_SetMaxLength(TextBox textBox, string strMaxLength)
		{
			int iMaxLength;
			if (Int32.TryParse(strMaxLength, out iMaxLength) && (iMaxLength > 0))
				textBox.MaxLength = iMaxLength;
		}
	}
}
