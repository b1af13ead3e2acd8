/*
 * Shows one of several modal WinForms dialogs for an installer script and turns the user's answer
 * into the installer's navigation codes. Each public method runs the same steps in order. It
 * normalises the incoming strings with Helper_FixInstallShieldString and creates the dialog. It
 * wraps the optional parent window handle, parses the config string into a key/value dictionary
 * with Helper_ProcessDlgInitData, and copies the recognised keys onto the dialog's fields. It then
 * calls InitDialogInstance, shows the dialog, and writes the user's choices back through ref
 * parameters. Failures return -1 with a description in strErrorMsg; otherwise the DialogResult
 * becomes INSTALLSHIELD_NEXT, CANCEL, BACK or a button code. Each call builds its own dialog
 * object, so no dialog state carries from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        /// <summary>
        /// Asks the user for one folder path. On any failure it returns -1, sets strErrorMsg and
        /// leaves strFolder untouched. Otherwise strFolder receives the dialog's folder and the
        /// return value is one of the INSTALLSHIELD navigation codes. strErrorMsg can still be
        /// non-empty on a normal return, because the duplicate-key warning below does not stop the
        /// call.
        /// </summary>
        public int IUCS_ShowDialog1Folder(Int64 iParentWnd, string strConfig, ref string strFolder, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            // Only the incoming config and starting folder go through the helper. The folder
            // written back at the end is the dialog's own value, unprocessed.
            string fixedConfig = Helper_FixInstallShieldString(strConfig);
            string fixedFolder = Helper_FixInstallShieldString(strFolder);

            Dlg1Folder dlg = null;
            // Construction has its own try block, so a failure while building the form is reported
            // with its own message before any parent-window or config work starts.
            try
            {
                 dlg = new Dlg1Folder();
                 if (dlg == null)
                 {
                     strErrorMsg = "Failed to create dialog object. Unknown error.";
                     return -1;
                 }
            }
            catch (Exception e)
            {
                // The full exception text, including its stack trace, is passed to the caller,
                // because the error string is the only diagnostic channel this method has.
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            // Only a positive handle is wrapped. Zero or a negative value means the dialog is
            // shown without an owner window.
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    // A failure to wrap the handle is not fatal. The dialog simply opens unowned
                    // instead of failing the whole call.
                    winParent = null;
                }
            }

            try 
	        {
                // iDupCount starts at 0 and receives the duplicate count the helper reports
                // through the ref parameter. If the helper reports 2, the caller gets the message
                // "2 duplicate config value(s)." below.
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    // This is only a warning: execution continues. The text survives to the caller
                    // unless a later failure overwrites strErrorMsg.
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                // The shared template settings go onto the dialog first. The dialog-specific
                // assignments below follow and set their fields directly.
                Helper_InitTemplateDlgVars(dlg, dictData);

                // strValue is reused as the out slot for every lookup. Each optional key is copied
                // only when present, so a missing key leaves the dialog's own default for that
                // field.
                string strValue;
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))
                {
                    dlg.m_strTextboxCaption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strValue))
                {
                    // The maximum length stays text here. Any conversion to a number is left to
                    // the dialog's initialisation.
                    dlg.m_strTextboxMaxLength = strValue;
                }
                // Unlike the optional captions, the starting folder is always assigned, even when
                // the caller passed an empty string.
                dlg.m_strFolder = fixedFolder;
                if (dictData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strValue))
                {
                    dlg.m_strBrowseButtonCaption = strValue;
                }

                // This must run after every field above has been set and before ShowDialog. A
                // non-zero result aborts the call and appends the dialog's own m_strErrorMsg to
                // the message.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
	        }
	        catch (Exception e)
	        {
                // Any exception from config parsing, template setup or initialisation lands here.
                // It replaces any duplicate-key warning set earlier.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
	        }  
            
            // The loop runs at most twice. If an owned ShowDialog throws an exception whose text
            // contains the code tested below, the call is retried once without an owner. On the
            // retry winParent is already null, so the retry test can no longer match and a second
            // failure returns -1.
            while(true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    // The test is a plain substring search over ToString(), which also includes
                    // the text of inner exceptions. Any other exception, or any failure while
                    // already unowned, is reported and ends the call.
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // The folder is copied back whatever button closed the dialog, so after Cancel or Back
            // the caller still receives the dialog's current value.
            strFolder = dlg.m_strFolder;

            // The result starts as Next, so any DialogResult not tested below counts as Next. For
            // example, a dialog closed with Abort or None fails all three tests and returns
            // INSTALLSHIELD_NEXT.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            return iResult;
        }

        /// <summary>
        /// Same flow as the one-folder method, with two independent folder paths. Both ref folders
        /// are written only after the dialog closes, and both stay unchanged on any -1 return.
        /// </summary>
        public int IUCS_ShowDialog2Folders(Int64 iParentWnd, string strConfig, ref string strFolder1, ref string strFolder2, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            string fixedConfig = Helper_FixInstallShieldString(strConfig);
            string fixedFolder1 = Helper_FixInstallShieldString(strFolder1);
            // Each incoming path is normalised separately. The config and both paths are processed
            // before the dialog is even created.
            string fixedFolder2 = Helper_FixInstallShieldString(strFolder2);

            Dlg2Folders dlg = null;
            try
            {
                 dlg = new Dlg2Folders();
                 if (dlg == null)
                 {
                     strErrorMsg = "Failed to create dialog object. Unknown error.";
                     return -1;
                 }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try 
	        {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    // Same non-fatal duplicate warning as in the other methods. It can reach the
                    // caller alongside a normal navigation result.
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                // Template settings first, then the fields for the two folder groups.
                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }
                // The TEXTBOX1 and BUTTON1 keys configure the first folder row.
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))
                {
                    dlg.m_strTextbox1Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strValue))
                {
                    dlg.m_strTextbox1MaxLength = strValue;
                }
                // The first starting folder is always assigned. Its caption, maximum length and
                // browse caption come from config only when their keys exist.
                dlg.m_strFolder1 = fixedFolder1;
                if (dictData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strValue))
                {
                    dlg.m_strBrowseButton1Caption = strValue;
                }

                // The TEXTBOX2 and BUTTON2 keys configure the second row in the same way. Neither
                // row depends on the other's keys being present.
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strValue))
                {
                    dlg.m_strTextbox2Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strValue))
                {
                    dlg.m_strTextbox2MaxLength = strValue;
                }
                // The second starting folder is also assigned unconditionally.
                dlg.m_strFolder2 = fixedFolder2;
                if (dictData.TryGetValue(INIT_OPTION_BUTTON2_CAPTION, out strValue))
                {
                    dlg.m_strBrowseButton2Caption = strValue;
                }

                // Must follow all field assignments. A non-zero return reports the dialog's own
                // error text.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
	        }
	        catch (Exception e)
	        {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
	        }  
            
            // The same fallback: at most one unowned retry when the owned show fails with the
            // matched code.
            while(true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // Both folders are copied back regardless of which button closed the dialog.
            strFolder1 = dlg.m_strFolder1;
            strFolder2 = dlg.m_strFolder2;

            // Same mapping: OK is Next, Cancel is Cancel, Ignore is Back, and anything else
            // defaults to Next.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            return iResult;
        }

        /// <summary>
        /// Same flow for a single file path. Besides the textbox settings, it reads a browse filter
        /// from config.
        /// </summary>
        public int IUCS_ShowDialog1File(Int64 iParentWnd, string strConfig, ref string strFile, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            string fixedConfig = Helper_FixInstallShieldString(strConfig);
            // The starting file path is normalised like the config before it reaches the dialog.
            string fixedFile = Helper_FixInstallShieldString(strFile);

            Dlg1File dlg = null;
            try
            {
                 dlg = new Dlg1File();
                 if (dlg == null)
                 {
                     strErrorMsg = "Failed to create dialog object. Unknown error.";
                     return -1;
                 }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try 
	        {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))
                {
                    dlg.m_strTextboxCaption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strValue))
                {
                    dlg.m_strTextboxMaxLength = strValue;
                }
                // The starting file is always assigned. The filter and browse caption below are
                // optional.
                dlg.m_strFile = fixedFile;
                // Only the first filter key is read. Its text is stored as given, and how it is
                // applied is up to the dialog.
                if (dictData.TryGetValue(INIT_OPTION_FILE_BROWSE_FILTER1, out strValue))
                {
                    dlg.m_strFileBrowseFilter = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strValue))
                {
                    dlg.m_strBrowseButtonCaption = strValue;
                }
                
                // Must run after all fields are set. A non-zero result aborts with the dialog's
                // error text.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
	        }
	        catch (Exception e)
	        {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
	        }  
            
            // The same single retry without an owner when the owned show fails with the matched
            // code.
            while(true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // The file path is copied back even after Cancel or Back.
            strFile = dlg.m_strFile;

            // Unlisted results such as Abort fall through to Next.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            return iResult;
        }

        /// <summary>
        /// Shows a two-option radio choice. lSelectedOption is both input, meaning the preselected
        /// option, and output, meaning the option selected when the dialog closed. On a -1 return
        /// it is left unchanged.
        /// </summary>
        public int IUCS_ShowDialogFailoverScenario(Int64 iParentWnd, string strConfig, ref Int64 lSelectedOption, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            // Only the config string needs normalising here. The selection arrives as a number.
            string fixedConfig = Helper_FixInstallShieldString(strConfig);

            DlgFailoverScenario dlg = null;
            try
            {
                dlg = new DlgFailoverScenario();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try
            {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }

                // Each radio caption is optional. A missing key keeps the dialog's default
                // caption.
                if (dictData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
                }

                if (dictData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
                }

                // Only an exact match with RETURN_DATA_OPTION1 preselects Option1. Any other
                // incoming value, including RETURN_DATA_OPTION2 or an unexpected number,
                // preselects Option2.
                if (lSelectedOption == RETURN_DATA_OPTION1)
                {
                    dlg.m_eSelectedOption = DlgFailoverScenario.SelectedOption.Option1;
                }
                else
                {
                    dlg.m_eSelectedOption = DlgFailoverScenario.SelectedOption.Option2;
                }

                // Called after the preselection so the dialog initialises with the chosen option.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // The same fallback loop: one owned attempt, then at most one unowned retry.
            while (true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // The output is always one of two constants. For example, if the caller passed
            // RETURN_DATA_OPTION3 and the dialog left its preselection in place, the caller gets
            // back RETURN_DATA_OPTION2. It is written even when the dialog was cancelled.
            if (dlg.m_eSelectedOption == DlgFailoverScenario.SelectedOption.Option1)
                lSelectedOption = RETURN_DATA_OPTION1;
            else
                lSelectedOption = RETURN_DATA_OPTION2;

            // The navigation result is computed separately from the selection. A Cancel still
            // writes back the selected option above.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            return iResult;
        }

        /// <summary>
        /// Same two-option flow as the plain failover dialog, but each radio option can also carry
        /// a description from config.
        /// </summary>
        public int IUCS_ShowDialogFailoverScenario1Role(Int64 iParentWnd, string strConfig, ref Int64 lSelectedOption, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            string fixedConfig = Helper_FixInstallShieldString(strConfig);

            DlgFailoverS1Role dlg = null;
            try
            {
                dlg = new DlgFailoverS1Role();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try
            {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                // Every key is optional. An absent caption or description keeps the dialog's
                // default text.
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }

                if (dictData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))
                {
                    dlg.m_strOption1Description = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out strValue))
                {
                    dlg.m_strOption2Description = strValue;
                }

                // Same preselection rule: an exact RETURN_DATA_OPTION1 gives Option1, and any
                // other value gives Option2.
                if (lSelectedOption == RETURN_DATA_OPTION1)
                {
                    dlg.m_eSelectedOption = DlgFailoverS1Role.SelectedOption.Option1;
                }
                else
                {
                    dlg.m_eSelectedOption = DlgFailoverS1Role.SelectedOption.Option2;
                }

                // Must run after captions, descriptions and the preselection are set.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // The same fallback loop: at most one unowned retry after a matched owned failure.
            while (true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // The output is always RETURN_DATA_OPTION1 or RETURN_DATA_OPTION2, written regardless
            // of the closing button.
            if (dlg.m_eSelectedOption == DlgFailoverS1Role.SelectedOption.Option1)
                lSelectedOption = RETURN_DATA_OPTION1;
            else
                lSelectedOption = RETURN_DATA_OPTION2;

            // Abort, None or any other unlisted result becomes Next.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            return iResult;
        }

        /// <summary>
        /// Three-option radio choice. Each option has a caption, a description and an optional
        /// disable flag. lSelectedOption works as both input and output, as in the two-option
        /// versions.
        /// </summary>
        public int IUCS_ShowDialogFailoverScenario2Role(Int64 iParentWnd, string strConfig, ref Int64 lSelectedOption, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            string fixedConfig = Helper_FixInstallShieldString(strConfig);

            DlgFailoverS2Role dlg = null;
            try
            {
                dlg = new DlgFailoverS2Role();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try
            {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }

                if (dictData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))
                {
                    dlg.m_strOption1Description = strValue;
                }
                // The option is disabled only when the value equals "True" ignoring case. For
                // example, "TRUE" or "true" disables it, but "1", "yes" or an empty value does
                // not. This code only ever sets the flag to true, so without the key the dialog's
                // starting value stays.
                if (dictData.TryGetValue(INIT_OPTION_DISABLE_RADIO1, out strValue) && string.Compare(strValue, "True", true) == 0)
                {
                    dlg.m_bDisableOption1 = true;
                }

                if (dictData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out strValue))
                {
                    dlg.m_strOption2Description = strValue;
                }
                // Same rule for the second option. The value "True" must be exact apart from
                // letter case; surrounding spaces make it fail the test.
                if (dictData.TryGetValue(INIT_OPTION_DISABLE_RADIO2, out strValue) && string.Compare(strValue, "True", true) == 0)
                {
                    dlg.m_bDisableOption2 = true;
                }

                if (dictData.TryGetValue(INIT_OPTION_RADIO3_CAPTION, out strValue))
                {
                    dlg.m_strOption3Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_RADIO3_DESCRIPTION, out strValue))
                {
                    dlg.m_strOption3Description = strValue;
                }
                // Same rule for the third option.
                if (dictData.TryGetValue(INIT_OPTION_DISABLE_RADIO3, out strValue) && string.Compare(strValue, "True", true) == 0)
                {
                    dlg.m_bDisableOption3 = true;
                }

                // RETURN_DATA_OPTION1 selects Option1 and RETURN_DATA_OPTION2 selects Option2.
                // Everything else, including RETURN_DATA_OPTION3 or any unknown number, selects
                // Option3.
                if (lSelectedOption == RETURN_DATA_OPTION1)
                {
                    dlg.m_eSelectedOption = DlgFailoverS2Role.SelectedOption.Option1;
                }
                else if (lSelectedOption == RETURN_DATA_OPTION2)
                {
                    dlg.m_eSelectedOption = DlgFailoverS2Role.SelectedOption.Option2;
                }
                else
                {
                    dlg.m_eSelectedOption = DlgFailoverS2Role.SelectedOption.Option3;
                }

                // Initialisation sees the final disable flags and preselection together.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // The same single fallback to an unowned show.
            while (true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // Mirrors the input mapping. Any enum value other than Option1 or Option2 is reported
            // as RETURN_DATA_OPTION3, and the value is written even after Cancel.
            if (dlg.m_eSelectedOption == DlgFailoverS2Role.SelectedOption.Option1)
                lSelectedOption = RETURN_DATA_OPTION1;
            else if (dlg.m_eSelectedOption == DlgFailoverS2Role.SelectedOption.Option2)
                lSelectedOption = RETURN_DATA_OPTION2;
            else
                lSelectedOption = RETURN_DATA_OPTION3;

            // The navigation result is independent of the chosen option.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            return iResult;
        }

        /// <summary>
        /// A page with one extra action button. There is no ref data except the error message, so a
        /// press of that button is reported only through the return value.
        /// </summary>
        public int IUCS_ShowDialog1Button(Int64 iParentWnd, string strConfig, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            string fixedConfig = Helper_FixInstallShieldString(strConfig);

            Dlg1Button dlg = null;
            try
            {
                dlg = new Dlg1Button();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try
            {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                // Both the explanation and the button caption are optional. Only the caption comes
                // from config; the code the button returns is fixed below.
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strValue))
                {
                    dlg.m_strButton1Caption = strValue;
                }

                // Must run after the caption is set. A non-zero return aborts with the dialog's
                // error text.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // The same fallback loop as the other dialogs.
            while (true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // Yes is one more independent test after the navigation codes, so a dialog closed with
            // DialogResult.Yes returns INSTALLSHIELD_BUTTON1. Abort or None still default to Next.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            if (dlgResult == DialogResult.Yes) iResult = INSTALLSHIELD_BUTTON1;
            return iResult;
        }

        /// <summary>
        /// A page with two extra action buttons, each reported through its own return code. There
        /// is no other output.
        /// </summary>
        public int IUCS_ShowDialog2Buttons(Int64 iParentWnd, string strConfig, ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            string fixedConfig = Helper_FixInstallShieldString(strConfig);

            Dlg2Buttons dlg = null;
            try
            {
                dlg = new Dlg2Buttons();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try
            {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }
                // Each button caption is optional and independent. A missing key keeps that
                // button's default text.
                if (dictData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strValue))
                {
                    dlg.m_strButton1Caption = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_BUTTON2_CAPTION, out strValue))
                {
                    dlg.m_strButton2Caption = strValue;
                }

                // Called once both captions are in place.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // The same fallback: one owned attempt, then at most one unowned retry.
            while (true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // All the tests compare one value, so at most one matches and their order does not
            // change the result. For example, No gives INSTALLSHIELD_BUTTON2, Yes gives
            // INSTALLSHIELD_BUTTON1, and an unlisted value such as Abort stays Next.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            if (dlgResult == DialogResult.Yes) iResult = INSTALLSHIELD_BUTTON1;
            if (dlgResult == DialogResult.No) iResult = INSTALLSHIELD_BUTTON2;
            return iResult;
        }

        /// <summary>
        /// Two checkboxes, each passed in and out as an Int64 state. Each box can be disabled or
        /// given a description from config, and the page can receive an instance id. On a -1 return
        /// both ref options stay unchanged.
        /// </summary>
        public int IUCS_ShowDialog2Checkboxes(Int64 iParentWnd, string strConfig,
                                              ref Int64 lOption1, ref Int64 lOption2,
                                              ref string strErrorMsg)
        {
            int iResult;
            int iDupCount = 0;
            DialogResult dlgResult;

            string fixedConfig = Helper_FixInstallShieldString(strConfig);

            Dlg2Checkboxes dlg = null;
            try
            {
                dlg = new Dlg2Checkboxes();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            Win32Window winParent = null;
            if (iParentWnd > 0)
            {
                try
                {
                    winParent = new Win32Window((IntPtr)iParentWnd);
                }
                catch
                {
                    winParent = null;
                }
            }

            try
            {
                Dictionary<string, string> dictData = Helper_ProcessDlgInitData(fixedConfig, ref iDupCount);
                if (iDupCount > 0)
                {
                    strErrorMsg = iDupCount + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, dictData);

                string strValue;
                // The instance id is handed to the dialog as plain text. This is the only method
                // here that reads it.
                if (dictData.TryGetValue(INIT_OPTION_DLG_INSTANCE_ID, out strValue))
                {
                    dlg.m_strDialogInstance = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
                }
                // Unlike the radio methods, the checked and disabled states are first reset to
                // false explicitly. Only RETURN_DATA_CHECKBOX_CHECKED starts the box checked;
                // RETURN_DATA_CHECKBOX_UNCHECKED or any unexpected number leaves it unchecked.
                dlg.m_bOption1 = false;
                if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bOption1 = true;
                dlg.m_bDisableOption1 = false;
                // The disable flag uses the same case-insensitive "True" test as the radio
                // options. Any other text leaves the box enabled because of the reset above.
                if (dictData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX1, out strValue) && string.Compare(strValue, "True", true) == 0)
                {
                    dlg.m_bDisableOption1 = true;
                }
                // The comment key feeds the box's description field.
                if (dictData.TryGetValue(INIT_OPTION_CHECKBOX1_COMMENT, out strValue))
                {
                    dlg.m_strOption1Description = strValue;
                }
                if (dictData.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
                }
                // The second box follows exactly the same reset-then-apply rules, independent of
                // the first.
                dlg.m_bOption2 = false;
                if (lOption2 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bOption2 = true;
                dlg.m_bDisableOption2 = false;
                if (dictData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX2, out strValue) && string.Compare(strValue, "True", true) == 0)
                {
                    dlg.m_bDisableOption2 = true;
                }
                if (dictData.TryGetValue(INIT_OPTION_CHECKBOX2_COMMENT, out strValue))
                {
                    dlg.m_strOption2Description = strValue;
                }

                // Must run after both boxes' states and texts are set.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // The same fallback loop as the other dialogs.
            while (true)
            {
                try
                {
                    if (winParent == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(winParent);
                }
                catch (Exception e)
                {
                    if (winParent != null && e.ToString().Contains("0x80004005"))
                    {
                        winParent = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
                break;
            }

            // Each output is normalised to exactly CHECKED or UNCHECKED, so an odd incoming number
            // never comes back unchanged. Both are written even when the dialog was cancelled.
            if (dlg.m_bOption1)
                lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
            else
                lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;
            if (dlg.m_bOption2)
                lOption2 = RETURN_DATA_CHECKBOX_CHECKED;
            else
                lOption2 = RETURN_DATA_CHECKBOX_UNCHECKED;

            // This page has no button codes. A Yes or No result, like any unlisted value, counts
            // as Next.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iResult = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iResult = INSTALLSHIELD_BACK;
            return iResult;
        }
    }
}
