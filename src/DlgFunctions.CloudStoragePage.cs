using System;
using System.Collections.Generic;				// needed for Dictionary
using System.Windows.Forms;
/*
 * DlgFunctions.cs owns the IUCS_ prefixed functions that are in this namespace
 *
 */
namespace Priveren.InstallUtils
{
	public partial class DlgFunctions
	{
		#region IUCS_ API function

		//
		// IUCS_ShowDialogMOVEitCloudStorage
		//
		// Params:
		//      [in]long (iParentWnd) - The HWND of the parent of the dialog window
		//		it is safe to pass 0.
		//      [in]string (strConfig) - dialog init data (captions, explanation, options)
		//      [in/out]int (Index) - selected option index
		//		[in/out]string (strEdit1) - Text of Edit box #1
		//		[in/out]string (strEdit2) - Text of Edit box #2
		//		[in/out]string (strEdit3) - Text of Edit box #3
		//		[in/out]long (lOption1) - 0 not initialized, 1 checked, 2 unchecked
		//		[out]string (strErrorMsg) - string representing error message
		//
		// returns: int -
		//		1 = OK, 2 = Cancel, INSTALLSHIELD_BACK = Back
		//		-1 = failure
		//
		public int IUCS_ShowDialogMOVEitCloudStorage( long iParentWnd, string strConfig
			, ref int Index, ref string strEdit1, ref string strEdit2, ref string strEdit3
			, ref long lOption1, ref string strErrorMsg)
		{
			int iRet;

			int iDuplicates = 0;
			DialogResult dlgRes;

			// Config and all three edit strings go through Helper_FixInstallShieldString before
			// use. The values later written back to the ref parameters come from the dialog's
			// fields, not from these copies.
			string strConfigNew = Helper_FixInstallShieldString(strConfig);
			string strEdit1New = Helper_FixInstallShieldString(strEdit1);
			string strEdit2New = Helper_FixInstallShieldString(strEdit2);
			string strEdit3New = Helper_FixInstallShieldString(strEdit3);

			DlgMOVEitCloudStorage dlg = null;

			try
			{
				dlg = new DlgMOVEitCloudStorage();

				if (dlg == null) {
					strErrorMsg = "Failed to create dialog object. Unknown error.";
					return -1;
				}
			}
			catch (Exception ex)
			{
				strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
				return -1;
			}

			// Wrap passed in parent window handle (hopefully, the HWND of the setup window)
			Win32Window dlgParentWin32Window = null;
			// A zero or negative handle leaves the dialog without an owner. A handle that fails to
			// wrap also falls back to no owner instead of failing the call.
			if (iParentWnd > 0)
			{
				try
				{
					dlgParentWin32Window = new Win32Window((IntPtr)iParentWnd);		// size_t == pointer
				}
				catch
				{
					dlgParentWin32Window = null;
				}
			}

			// Parse init data
			try
			{
				Dictionary<string, string> dicOptions = Helper_ProcessDlgInitData(strConfigNew, ref iDuplicates);

				// A nonzero duplicate count only sets strErrorMsg. The call carries on and can
				// still return 1 with this message left set.
				if (iDuplicates > 0) {
					strErrorMsg = iDuplicates + " duplicate config value(s).";
					// Continue anyway.
				}

				// This runs before the per-key assignments below, so those keys are applied last.
				Helper_InitTemplateDlgVars(dlg, dicOptions);

				// available options
				//
				// 0 NextButtonCaption
				// 1 CancelButtonCaption
				// 2 Explanation
				// 3 StaticText1   'static text above textbox1
				// 4 Textbox1Caption
				// 5 Textbox2Caption
				// 6 Textbox3Caption
				// 7 Textbox1MaxLength
				// 8 Textbox2MaxLength
				// 9 Textbox3MaxLength
				// 10 Checkbox1Caption
				// 11 ComboBox1Caption
				// 12 OptionsStr

				string sParsedVar;

				// [string] NextButtonCaption
				if (dicOptions.TryGetValue(INIT_OPTION_NEXT_BUTTON_CAPTION, out sParsedVar)) {
					dlg.m_strNextButtonCaption = sParsedVar;
				}

				// [string] CancelButtonCaption
				if (dicOptions.TryGetValue(INIT_OPTION_CANCEL_BUTTON_CAPTION, out sParsedVar)) {
					dlg.m_strCancelButtonCaption = sParsedVar;
				}

				// [string] Explanation
				if (dicOptions.TryGetValue(INIT_OPTION_EXPLANATION, out sParsedVar)) {
					dlg.m_strExplanation = sParsedVar;
				}

				// [string] StaticText1
				if (dicOptions.TryGetValue(INIT_OPTION_STATIC_TEXT1, out sParsedVar)) {
					dlg.m_strOption0Text = sParsedVar;
				}

				// [string] Textbox1Caption
				if (dicOptions.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out sParsedVar)) {
					dlg.m_strTextbox1Caption = sParsedVar;
				}

				// [string] Textbox2Caption
				if (dicOptions.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out sParsedVar)) {
					dlg.m_strTextbox2Caption = sParsedVar;
				}

				// [string] Textbox3Caption
				if (dicOptions.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out sParsedVar)) {
					dlg.m_strTextbox3Caption = sParsedVar;
				}

				// [string] Textbox1MaxLength
				if (dicOptions.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out sParsedVar)) {
					dlg.m_strTextbox1MaxLength = sParsedVar;
				}

				// [string] Textbox2MaxLength
				if (dicOptions.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out sParsedVar)) {
					dlg.m_strTextbox2MaxLength = sParsedVar;
				}

				// [string] Textbox3MaxLength
				if (dicOptions.TryGetValue(INIT_OPTION_TEXTBOX3_MAX_LENGTH, out sParsedVar)) {
					dlg.m_strTextbox3MaxLength = sParsedVar;
				}

				// [string] Checkbox1Caption
				if (dicOptions.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out sParsedVar)) {
					dlg.m_strCheckbox1Caption = sParsedVar;
				}

				// [bool] Checkbox1 gets complicated. May have been passed as lOption1.
				//
				// For CheckBox 0 = not initialized, 1 = checked, 2 = unchecked
				if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED) {
					// Only 1 starts the box checked. 0, 2 and any other value start it unchecked.
					dlg.m_bCheckBox1 = true;
				}
				else {
					dlg.m_bCheckBox1 = false;
				}
			

				// [string] ComboBox1Caption
				if (dicOptions.TryGetValue(INIT_OPTION_COMBOBOX1_CAPTION, out sParsedVar))
				{
					dlg.m_strListBox1Caption = sParsedVar;
				}

				// [string-delimited by '#'] OptionsStr
				string strComboVals = "";					// default is empty string

				// If the key is missing, strComboVals stays empty and no options are added.
				if (dicOptions.TryGetValue(INIT_OPTION_OPTIONSSTR, out sParsedVar))
				{
					strComboVals = sParsedVar;
				}

				if (strComboVals.Length > 0)
				{
					foreach (string strOption in strComboVals.Split('#'))
					{
						// Split keeps empty pieces, so "a##b#" gives "a", "", "b", "". This check
						// drops the empties, leaving "a" and "b".
						if (strOption.Length > 0)
						{
							dlg.m_listOptions.Add(strOption);
						}
					}
				}

				// User input text

				// Do not filter string. User configured.
				dlg.m_strEdit1 = strEdit1New;
				dlg.m_strEdit2 = strEdit2New;
				dlg.m_strEdit3 = strEdit3New;

				// Do not filter program data
				dlg.m_Index = Index;

				// A nonzero result ends the call with -1 before anything is shown, and the
				// dialog's own message is appended.
				iRet = dlg.InitDialogInstance();

				if (iRet != 0) {
					strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
					return -1;
				}

			}
			catch (Exception ex)
			{
				strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
				return -1;
			}


			// This loop runs at most twice. The retry clears the parent, and without a parent the
			// retry branch cannot be taken again.
			while (true)
			{
				try {
					if (dlgParentWin32Window == null) {
						dlgRes = dlg.ShowDialog();
					}
					else {
						dlgRes = dlg.ShowDialog(dlgParentWin32Window);
					}
				}
				catch (Exception ex)
				{
					// A retry happens only when a parent is set and this code appears anywhere in
					// the exception text. Any other failure returns -1.
					if ((dlgParentWin32Window != null) && (ex.ToString().Contains("0x80004005"))) {
						// Try again without the parent window
						dlgParentWin32Window = null;
						continue;
					}

					strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
					return -1;
				}
				// Once ShowDialog returns, the ref outputs below are written back for every
				// result, Cancel and Back included.
				break;
			}

			// Ideally, dlg now has user-modified strings

			strEdit1 = dlg.m_strEdit1;
			strEdit2 = dlg.m_strEdit2;
			strEdit3 = dlg.m_strEdit3;

			Index = dlg.m_Index;

			if (dlg.m_bCheckBox1) {
				// lOption1 always comes back as 1 or 2, never 0, even if it was passed in as 0.
				lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
			} else {
				lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;
			}


			// Map the button pressed to the return value

			iRet = INSTALLSHIELD_NEXT;

			// Any result other than these three keeps the default of 1 and is reported as OK.
			if (dlgRes == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
			if (dlgRes == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
			if (dlgRes == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

			return iRet;
		}
		#endregion
	}
}
