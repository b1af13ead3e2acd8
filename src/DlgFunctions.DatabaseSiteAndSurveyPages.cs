/*
 * Wraps seven Windows Forms dialogs as int-returning entry points, each taking a parent window
 * handle, a config string and ref fields for the values being edited. Each method runs the same
 * sequence: it passes the incoming strings through Helper_FixInstallShieldString, constructs the
 * dialog, wraps the handle as an owner window, parses the config into a dictionary with
 * Helper_ProcessDlgInitData, copies options and current values onto the dialog's public fields,
 * calls InitDialogInstance, shows the dialog modally, then copies edited fields back into the ref
 * parameters. Any failure while creating, initializing or showing the dialog returns -1 with a
 * description in strErrorMsg, and no other ref parameter is written. On success the DialogResult
 * is mapped to INSTALLSHIELD_NEXT, INSTALLSHIELD_CANCEL or INSTALLSHIELD_BACK. The dialog fields
 * have to be set before InitDialogInstance, and results are read only after ShowDialog returns.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        /// <summary>
        /// Shows the MySQL database dialog, seeded with the six database strings and returning the
        /// edited values through the same ref parameters. It returns -1 on any creation,
        /// initialization or display error, and otherwise returns an INSTALLSHIELD_* code derived
        /// from the button the dialog closed with.
        /// </summary>
        public int IUCS_ShowDialogMySQL(long iParentWnd, string strConfig, ref string strDBName, ref string strDBFolder, ref string strDBAdmin, ref string strDBAdminPass, ref string strDBUser, ref string strDBUserPass, ref string strErrorMsg)
        {
            int result;
            // Filled by Helper_ProcessDlgInitData with the number of duplicate keys it found in
            // the config string; a nonzero count is reported but does not stop the dialog.
            int iDuplicateConfigCount = 0;
            System.Windows.Forms.DialogResult dr;
            // The dialog is seeded only from these processed copies; the caller's ref strings stay
            // untouched until the dialog has been shown successfully.
            string strConfigInternal = Helper_FixInstallShieldString(strConfig);
            string strDBNameInternal = Helper_FixInstallShieldString(strDBName);
            string strDBFolderInternal = Helper_FixInstallShieldString(strDBFolder);
            string strDBAdminInternal = Helper_FixInstallShieldString(strDBAdmin);
            string strDBAdminPassInternal = Helper_FixInstallShieldString(strDBAdminPass);
            string strDBUserInternal = Helper_FixInstallShieldString(strDBUser);
            string strDBUserPassInternal = Helper_FixInstallShieldString(strDBUserPass);

            DlgMySQL dlg = null;

            // Construction sits inside its own try so that an exception thrown by the dialog
            // constructor becomes a -1 return with the exception text, instead of escaping to the
            // caller.
            try
            {
                dlg = new DlgMySQL();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return -1;
            }

            Win32Window oParentWindow = null;
            // A handle of 0 or below means no owner, so the dialog is shown without one. Any
            // positive value is wrapped so ShowDialog can parent the modal window to the caller's
            // window.
            if (iParentWnd > 0)
            {
                // If wrapping the handle throws, the dialog falls back to being shown without an
                // owner instead of failing.
                try { oParentWindow = new Win32Window(new System.IntPtr(iParentWnd)); }
                catch { oParentWindow = null; }
            }

            try
            {
                Dictionary<string, string> config = Helper_ProcessDlgInitData(strConfigInternal, ref iDuplicateConfigCount);
                // The duplicate warning is written into strErrorMsg while the method continues. A
                // later failure replaces it with its own message, so a caller that gets a normal
                // return code can still find this text.
                if (iDuplicateConfigCount > 0) strErrorMsg = iDuplicateConfigCount + " duplicate config value(s).";

                // Receives the same parsed dictionary as the dialog-specific options that follow,
                // and runs before InitDialogInstance.
                Helper_InitTemplateDlgVars(dlg, config);

                string strTemp;
                // Each option is copied only when its key is present, so a missing key leaves the
                // dialog's own default for that field in place.
                if (config.TryGetValue(INIT_OPTION_EXPLANATION, out strTemp)) dlg.m_strExplanation = strTemp;
                // The comparison ignores case, so "true" or "TRUE" hide the first text box, while
                // "1", "yes" or an empty value leave it shown.
                if (config.TryGetValue(INIT_OPTION_HIDE_TEXTBOX1, out strTemp) && string.Compare(strTemp, "True", true) == 0) 
                    dlg.m_bHideEdit1 = true;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTemp)) dlg.m_strDBNameCaption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTemp)) dlg.m_strDBFolderCaption = strTemp;
                if (config.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strTemp)) dlg.m_strDBFolderButtonCaption = strTemp;
                if (config.TryGetValue(INIT_OPTION_STATIC_TEXT1, out strTemp)) dlg.m_strMYSQLSectionCaption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTemp)) dlg.m_strMYSQLAdminCaption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out strTemp)) dlg.m_strMYSQLUserCaption = strTemp;

                // The current values are copied in after the captions and must be set before
                // InitDialogInstance so the dialog can display them.
                dlg.m_strDBName = strDBNameInternal;
                dlg.m_strDBFolder = strDBFolderInternal;
                dlg.m_strMYSQLAdminUser = strDBAdminInternal;
                dlg.m_strMYSQLAdminPass = strDBAdminPassInternal;
                dlg.m_strMYSQLUser = strDBUserInternal;
                dlg.m_strMYSQLPass = strDBUserPassInternal;

                // A nonzero result from InitDialogInstance is treated as failure, and the dialog's
                // own m_strErrorMsg is passed back behind a prefix.
                result = dlg.InitDialogInstance();
                if (result != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            // Runs at most twice. The first attempt uses the owner window if there is one; if that
            // attempt throws an exception whose text contains 0x80004005, the owner is dropped and
            // the dialog is shown again without one. On the second pass oParentWindow is null, so
            // any exception ends the method with -1.
            while (true)
            {
                try
                {
                    if (oParentWindow == null) dr = dlg.ShowDialog();
                    else dr = dlg.ShowDialog(oParentWindow);
                    break;
                }
                catch (Exception ex)
                {
                    // The match is a plain substring test on the whole exception text, including
                    // inner exceptions and stack trace. Any exception thrown without an owner, or
                    // without that code in its text, is reported as a failure.
                    if (oParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        oParentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            }

            // The edited values are written back whatever button closed the dialog, so a Cancel or
            // Back still returns whatever the user typed.
            strDBName = dlg.m_strDBName;
            strDBFolder = dlg.m_strDBFolder;
            strDBAdmin = dlg.m_strMYSQLAdminUser;
            strDBAdminPass = dlg.m_strMYSQLAdminPass;
            strDBUser = dlg.m_strMYSQLUser;
            strDBUserPass = dlg.m_strMYSQLPass;

            // NEXT is the starting value, so any DialogResult other than OK, Cancel or Ignore also
            // maps to NEXT. For example, Cancel gives INSTALLSHIELD_CANCEL, Ignore gives
            // INSTALLSHIELD_BACK, and Abort gives INSTALLSHIELD_NEXT.
            result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.OK) result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.Cancel) result = INSTALLSHIELD_CANCEL;
            if (dr == System.Windows.Forms.DialogResult.Ignore) result = INSTALLSHIELD_BACK;

            return result;
        }

        /// <summary>
        /// Shows a summary dialog that has one extra button. It only displays configured text, so
        /// the only outputs are the return code and strErrorMsg.
        /// </summary>
        public int IUCS_ShowDialogSummaryWithButton(long iParentWnd, string strConfig, ref string strErrorMsg)
        {
            int result;
            int iDuplicateConfigCount = 0;
            System.Windows.Forms.DialogResult dr;
            string strConfigInternal = Helper_FixInstallShieldString(strConfig);

            DlgSummaryWithButton dlg = null;

            try
            {
                dlg = new DlgSummaryWithButton();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return -1;
            }

            Win32Window oParentWindow = null;
            if (iParentWnd > 0)
            {
                try { oParentWindow = new Win32Window(new System.IntPtr(iParentWnd)); }
                catch { oParentWindow = null; }
            }

            try
            {
                // As in the other methods, duplicate keys produce a warning in strErrorMsg but do
                // not stop the dialog.
                Dictionary<string, string> config = Helper_ProcessDlgInitData(strConfigInternal, ref iDuplicateConfigCount);
                if (iDuplicateConfigCount > 0) strErrorMsg = iDuplicateConfigCount + " duplicate config value(s).";

                Helper_InitTemplateDlgVars(dlg, config);

                string strTemp;
                // Two explanation texts, the caption of the extra button and the summary body are
                // all taken from the config. A key that is absent leaves the dialog's default for
                // that field.
                if (config.TryGetValue(INIT_OPTION_EXPLANATION, out strTemp)) dlg.m_strExplanation = strTemp;
                if (config.TryGetValue(INIT_OPTION_EXPLANATION2, out strTemp)) dlg.m_strExplanation2 = strTemp;
                if (config.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strTemp)) dlg.m_strSaveAsButtonCaption = strTemp;
                // The summary body comes from the STATIC_TEXT1 option, so the whole text shown has
                // to be packed into one config value.
                if (config.TryGetValue(INIT_OPTION_STATIC_TEXT1, out strTemp)) dlg.m_strSummary = strTemp;

                result = dlg.InitDialogInstance();
                if (result != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            // Uses the same owner fallback as IUCS_ShowDialogMySQL: one retry without an owner
            // when the owned attempt fails with 0x80004005 in the exception text.
            while (true)
            {
                try
                {
                    if (oParentWindow == null) dr = dlg.ShowDialog();
                    else dr = dlg.ShowDialog(oParentWindow);
                    break;
                }
                catch (Exception ex)
                {
                    if (oParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        oParentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            }

            // No field is read back from the dialog, so a click on the extra button affects the
            // caller only through the DialogResult it leaves behind.
            result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.OK) result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.Cancel) result = INSTALLSHIELD_CANCEL;
            if (dr == System.Windows.Forms.DialogResult.Ignore) result = INSTALLSHIELD_BACK;

            return result;
        }

        /// <summary>
        /// Shows the product selection tree. strProductData seeds the tree, and m_strReturnData
        /// from the dialog is passed back in strReturnData together with an INSTALLSHIELD_* code.
        /// </summary>
        public int IUCS_ShowDialogProductSelection3(long iParentWnd, string strConfig, string strProductData, ref string strReturnData, ref string strErrorMsg)
        {
            int result;
            int iDuplicateConfigCount = 0;
            // Of the seven methods, only this one gives dr a starting value (Ignore); the value is
            // replaced by whatever ShowDialog returns before it is read.
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.Ignore;
            string strConfigInternal = Helper_FixInstallShieldString(strConfig);
            string strProductDataInternal = Helper_FixInstallShieldString(strProductData);

            DlgSelectProducts3 dlg = null;

            try
            {
                dlg = new DlgSelectProducts3();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return -1;
            }

            Win32Window oParentWindow = null;
            if (iParentWnd > 0)
            {
                try { oParentWindow = new Win32Window(new System.IntPtr(iParentWnd)); }
                catch { oParentWindow = null; }
            }

            try
            {
                Dictionary<string, string> config = Helper_ProcessDlgInitData(strConfigInternal, ref iDuplicateConfigCount);
                if (iDuplicateConfigCount > 0) strErrorMsg = iDuplicateConfigCount + " duplicate config value(s).";

                Helper_InitTemplateDlgVars(dlg, config);
                // The product data goes onto the dialog before InitDialogInstance, so the tree is
                // built from it during initialization.
                dlg.m_strProductsInfo = strProductDataInternal;

                string strTemp;
                if (config.TryGetValue(INIT_OPTION_EXPLANATION, out strTemp)) dlg.m_strExplanation = strTemp;
                if (config.TryGetValue(INIT_OPTION_EXPLANATION2, out strTemp)) dlg.m_strExplanation2 = strTemp;
                // OPTIONSSTR is searched for substrings and not parsed as key/value pairs.
                // "SelectionType=1" is tested first, so "Foo=1;SelectionType=2" gives Type2, while
                // "SelectionType=12" matches the first test and gives Type1. If neither substring
                // is present, TreeSelectionType keeps the dialog's default.
                if (config.TryGetValue(INIT_OPTION_OPTIONSSTR, out strTemp))
                {
                    if (strTemp.Contains("SelectionType=1")) dlg.TreeSelectionType = DlgSelectProducts3.SelectionType.Type1;
                    else if (strTemp.Contains("SelectionType=2")) dlg.TreeSelectionType = DlgSelectProducts3.SelectionType.Type2;
                }

                result = dlg.InitDialogInstance();
                if (result != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            while (true)
            {
                try
                {
                    if (oParentWindow == null) dr = dlg.ShowDialog();
                    else dr = dlg.ShowDialog(oParentWindow);
                    break;
                }
                catch (Exception ex)
                {
                    if (oParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        oParentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            }

            // Copied back only when the dialog has been shown without error, whatever button
            // closed it; on a -1 return strReturnData keeps its incoming value.
            strReturnData = dlg.m_strReturnData;

            result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.OK) result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.Cancel) result = INSTALLSHIELD_CANCEL;
            if (dr == System.Windows.Forms.DialogResult.Ignore) result = INSTALLSHIELD_BACK;

            return result;
        }

        /// <summary>
        /// Shows the site identity form with six text fields and three check boxes. The strings and
        /// the three long flags are passed in and written back through the same ref parameters.
        /// </summary>
        public int IUCS_ShowDialogSiteIdentity(long iParentWnd, string strConfig, ref string strEdit1, ref string strEdit2, ref string strEdit3, ref string strEdit4, ref string strEdit5, ref string strEdit6, ref long lCheck1, ref long lCheck2, ref long lCheck3, ref string strErrorMsg)
        {
            int result;
            int iDuplicateConfigCount = 0;
            System.Windows.Forms.DialogResult dr;
            string strConfigInternal = Helper_FixInstallShieldString(strConfig);
            string strEdit1Internal = Helper_FixInstallShieldString(strEdit1);
            string strEdit2Internal = Helper_FixInstallShieldString(strEdit2);
            string strEdit3Internal = Helper_FixInstallShieldString(strEdit3);
            string strEdit4Internal = Helper_FixInstallShieldString(strEdit4);
            string strEdit5Internal = Helper_FixInstallShieldString(strEdit5);
            string strEdit6Internal = Helper_FixInstallShieldString(strEdit6);

            DlgSiteIdentity dlg = null;

            try
            {
                dlg = new DlgSiteIdentity();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return -1;
            }

            Win32Window oParentWindow = null;
            if (iParentWnd > 0)
            {
                try { oParentWindow = new Win32Window(new System.IntPtr(iParentWnd)); }
                catch { oParentWindow = null; }
            }

            try
            {
                Dictionary<string, string> config = Helper_ProcessDlgInitData(strConfigInternal, ref iDuplicateConfigCount);
                if (iDuplicateConfigCount > 0) strErrorMsg = iDuplicateConfigCount + " duplicate config value(s).";

                Helper_InitTemplateDlgVars(dlg, config);

                string strTemp;
                if (config.TryGetValue(INIT_OPTION_EXPLANATION, out strTemp)) dlg.m_strExplanation = strTemp;
                // The HEADING2 option goes to m_strHeading1 and HEADING3 goes to m_strHeading2;
                // keep this pairing in mind when adding another heading.
                if (config.TryGetValue(INIT_OPTION_HEADING2, out strTemp)) dlg.m_strHeading1 = strTemp;
                if (config.TryGetValue(INIT_OPTION_HEADING3, out strTemp)) dlg.m_strHeading2 = strTemp;
                if (config.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strTemp)) dlg.m_strCheckbox1Caption = strTemp;
                // A check box counts as checked only when the incoming long equals
                // RETURN_DATA_CHECKBOX_CHECKED exactly; any other value, including an unexpected
                // one, gives false.
                if (lCheck1 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bCheckbox1 = true;
                else dlg.m_bCheckbox1 = false;
                if (config.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out strTemp)) dlg.m_strCheckbox2Caption = strTemp;
                if (lCheck2 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bCheckbox2 = true;
                else dlg.m_bCheckbox2 = false;
                if (config.TryGetValue(INIT_OPTION_CHECKBOX3_CAPTION, out strTemp)) dlg.m_strCheckbox3Caption = strTemp;
                if (lCheck3 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bCheckbox3 = true;
                else dlg.m_bCheckbox3 = false;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTemp)) dlg.m_strTextbox1Caption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTemp)) dlg.m_strTextbox2Caption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTemp)) dlg.m_strTextbox3Caption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out strTemp)) dlg.m_strTextbox4Caption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX5_CAPTION, out strTemp)) dlg.m_strTextbox5Caption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX6_CAPTION, out strTemp)) dlg.m_strTextbox6Caption = strTemp;
                // The maximum lengths are handed over as the raw config strings; this method does
                // not parse or range-check them.
                if (config.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTemp)) dlg.m_strTextbox1MaxLength = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strTemp)) dlg.m_strTextbox2MaxLength = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX3_MAX_LENGTH, out strTemp)) dlg.m_strTextbox3MaxLength = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX4_MAX_LENGTH, out strTemp)) dlg.m_strTextbox4MaxLength = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX5_MAX_LENGTH, out strTemp)) dlg.m_strTextbox5MaxLength = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX6_MAX_LENGTH, out strTemp)) dlg.m_strTextbox6MaxLength = strTemp;

                // The six edit values are seeded from the processed copies after all captions and
                // limits are set, and before InitDialogInstance.
                dlg.m_strEdit1 = strEdit1Internal;
                dlg.m_strEdit2 = strEdit2Internal;
                dlg.m_strEdit3 = strEdit3Internal;
                dlg.m_strEdit4 = strEdit4Internal;
                dlg.m_strEdit5 = strEdit5Internal;
                dlg.m_strEdit6 = strEdit6Internal;
                // The check box flags are set again from the same incoming longs, so they hold the
                // same values as the assignments made next to the captions.
                if (lCheck1 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bCheckbox1 = true;
                else dlg.m_bCheckbox1 = false;
                if (lCheck2 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bCheckbox2 = true;
                else dlg.m_bCheckbox2 = false;
                if (lCheck3 == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bCheckbox3 = true;
                else dlg.m_bCheckbox3 = false;

                result = dlg.InitDialogInstance();
                if (result != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            while (true)
            {
                try
                {
                    if (oParentWindow == null) dr = dlg.ShowDialog();
                    else dr = dlg.ShowDialog(oParentWindow);
                    break;
                }
                catch (Exception ex)
                {
                    if (oParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        oParentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            }

            // The edited strings are written back whatever button closed the dialog, as in
            // IUCS_ShowDialogMySQL.
            strEdit1 = dlg.m_strEdit1;
            strEdit2 = dlg.m_strEdit2;
            strEdit3 = dlg.m_strEdit3;
            strEdit4 = dlg.m_strEdit4;
            strEdit5 = dlg.m_strEdit5;
            strEdit6 = dlg.m_strEdit6;
            // The flags are written back only as RETURN_DATA_CHECKBOX_CHECKED or
            // RETURN_DATA_CHECKBOX_UNCHECKED. An unexpected incoming value such as 7 therefore
            // comes back as UNCHECKED unless the user ticks the box.
            if (dlg.m_bCheckbox1) lCheck1 = RETURN_DATA_CHECKBOX_CHECKED;
            else lCheck1 = RETURN_DATA_CHECKBOX_UNCHECKED;
            if (dlg.m_bCheckbox2) lCheck2 = RETURN_DATA_CHECKBOX_CHECKED;
            else lCheck2 = RETURN_DATA_CHECKBOX_UNCHECKED;
            if (dlg.m_bCheckbox3) lCheck3 = RETURN_DATA_CHECKBOX_CHECKED;
            else lCheck3 = RETURN_DATA_CHECKBOX_UNCHECKED;

            result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.OK) result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.Cancel) result = INSTALLSHIELD_CANCEL;
            if (dr == System.Windows.Forms.DialogResult.Ignore) result = INSTALLSHIELD_BACK;

            return result;
        }

        /// <summary>
        /// Shows a user name and password dialog with one check box. The check box state travels in
        /// lWinAuth, and the two strings and the flag are written back after the dialog closes.
        /// </summary>
        public int IUCS_ShowDialogUserPasswordCheckbox(long iParentWnd, string strConfig, ref string strUser, ref string strPassword, ref long lWinAuth, ref string strErrorMsg)
        {
            int result;
            int iDuplicateConfigCount = 0;
            System.Windows.Forms.DialogResult dr;
            string strConfigInternal = Helper_FixInstallShieldString(strConfig);
            string strUserInternal = Helper_FixInstallShieldString(strUser);
            string strPasswordInternal = Helper_FixInstallShieldString(strPassword);

            DlgUserPasswordCheckbox dlg = null;

            try
            {
                dlg = new DlgUserPasswordCheckbox();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return -1;
            }

            Win32Window oParentWindow = null;
            if (iParentWnd > 0)
            {
                try { oParentWindow = new Win32Window(new System.IntPtr(iParentWnd)); }
                catch { oParentWindow = null; }
            }

            try
            {
                Dictionary<string, string> config = Helper_ProcessDlgInitData(strConfigInternal, ref iDuplicateConfigCount);
                if (iDuplicateConfigCount > 0) strErrorMsg = iDuplicateConfigCount + " duplicate config value(s).";

                Helper_InitTemplateDlgVars(dlg, config);

                string strTemp;
                if (config.TryGetValue(INIT_OPTION_EXPLANATION, out strTemp)) dlg.m_strExplanation = strTemp;
                if (config.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strTemp)) dlg.m_strCheckboxCaption = strTemp;
                // lWinAuth is read the same way as the site identity check boxes: only
                // RETURN_DATA_CHECKBOX_CHECKED turns m_bUseWinAuth on.
                if (lWinAuth == RETURN_DATA_CHECKBOX_CHECKED) dlg.m_bUseWinAuth = true;
                else dlg.m_bUseWinAuth = false;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTemp)) dlg.m_strTextbox1Caption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTemp)) dlg.m_strTextbox2Caption = strTemp;

                dlg.m_strUser = strUserInternal;
                dlg.m_strPassword = strPasswordInternal;
                // The first text box is made read-only only when the option equals "True" ignoring
                // case; any other value or a missing key leaves it editable.
                if (config.TryGetValue(INIT_OPTION_TEXTBOX1_READONLY, out strTemp) &&
                    string.Compare(strTemp, "True", true) == 0)
                {
                    dlg.m_bTextbox1ReadOnly = true;
                }

                result = dlg.InitDialogInstance();
                if (result != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            while (true)
            {
                try
                {
                    if (oParentWindow == null) dr = dlg.ShowDialog();
                    else dr = dlg.ShowDialog(oParentWindow);
                    break;
                }
                catch (Exception ex)
                {
                    if (oParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        oParentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            }

            // The flag is written back first and then the two strings; all three are written
            // whatever button was used.
            if (dlg.m_bUseWinAuth) lWinAuth = RETURN_DATA_CHECKBOX_CHECKED;
            else lWinAuth = RETURN_DATA_CHECKBOX_UNCHECKED;
            strUser = dlg.m_strUser;
            strPassword = dlg.m_strPassword;


            result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.OK) result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.Cancel) result = INSTALLSHIELD_CANCEL;
            if (dr == System.Windows.Forms.DialogResult.Ignore) result = INSTALLSHIELD_BACK;

            return result;
        }

        /// <summary>
        /// Shows an uninstall survey. The survey comes from the FILE1 config option, and the
        /// selected reason IDs and comment are passed in and returned through the ref strings.
        /// </summary>
        public int IUCS_ShowDialogUninstallSurvey(long iParentWnd, string strConfig, ref string strUninstReasonIDs, ref string strComment, ref string strErrorMsg)
        {
            int result;
            int iDuplicateConfigCount = 0;
            System.Windows.Forms.DialogResult dr;
            string strConfigInternal = Helper_FixInstallShieldString(strConfig);
            string strUninstReasonIDsInternal = Helper_FixInstallShieldString(strUninstReasonIDs);
            string strCommentInternal = Helper_FixInstallShieldString(strComment);

            DlgUninstallSurvey dlg = null;

            try
            {
                dlg = new DlgUninstallSurvey();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return -1;
            }

            Win32Window oParentWindow = null;
            if (iParentWnd > 0)
            {
                try { oParentWindow = new Win32Window(new System.IntPtr(iParentWnd)); }
                catch { oParentWindow = null; }
            }

            try
            {
                Dictionary<string, string> config = Helper_ProcessDlgInitData(strConfigInternal, ref iDuplicateConfigCount);
                if (iDuplicateConfigCount > 0) strErrorMsg = iDuplicateConfigCount + " duplicate config value(s).";

                Helper_InitTemplateDlgVars(dlg, config);

                string strTemp;
                // The FILE1 value is stored as m_strSurveyXml without being checked here;
                // InitDialogInstance processes it later.
                if (config.TryGetValue(INIT_OPTION_FILE1, out strTemp)) dlg.m_strSurveyXml = strTemp;
                // The previously selected reason IDs and comment are seeded so that a dialog shown
                // again can display the earlier answers.
                dlg.m_strSelectedReasonIDs = strUninstReasonIDsInternal;
                dlg.m_strGeneralComment = strCommentInternal;
                // Unlike most options, these two override the dialog only when the value is
                // non-empty, so an empty config value keeps the dialog's built-in title or
                // message.
                if (config.TryGetValue(INIT_OPTION_MSG_BOX_TITLE1, out strTemp) && strTemp.Length > 0) dlg.m_strMsgBoxTitle = strTemp;
                if (config.TryGetValue(INIT_OPTION_MSG_BOX_MSG1, out strTemp) && strTemp.Length > 0) dlg.m_strErrMsgNonLatinCharsInComment = strTemp;

                // On success this method also copies the dialog's m_strErrorMsg into strErrorMsg,
                // which replaces any duplicate-key warning set earlier. A caller can therefore get
                // a normal return code together with whatever note the dialog left there.
                result = dlg.InitDialogInstance();
                if (result != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
                else
                    strErrorMsg = dlg.m_strErrorMsg;
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            while (true)
            {
                try
                {
                    if (oParentWindow == null) dr = dlg.ShowDialog();
                    else dr = dlg.ShowDialog(oParentWindow);
                    break;
                }
                catch (Exception ex)
                {
                    if (oParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        oParentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            }

            // Reason IDs and comment are returned whatever button closed the dialog, including
            // Cancel and Back.
            strUninstReasonIDs = dlg.m_strSelectedReasonIDs;
            strComment = dlg.m_strGeneralComment;

            result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.OK) result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.Cancel) result = INSTALLSHIELD_CANCEL;
            if (dr == System.Windows.Forms.DialogResult.Ignore) result = INSTALLSHIELD_BACK;

            return result;
        }

        /// <summary>
        /// Shows a two-field credentials dialog. Hiding and disabling each field is controlled from
        /// the config, and the two values are returned through strEdit1 and strEdit2.
        /// </summary>
        public int IUCS_ShowDialogSimpleCreds(long iParentWnd, string strConfig, ref string strEdit1, ref string strEdit2, ref string strErrorMsg)
        {
            int result;
            int iDuplicateConfigCount = 0;
            System.Windows.Forms.DialogResult dr;
            string strConfigInternal = Helper_FixInstallShieldString(strConfig);
            string strEdit1Internal = Helper_FixInstallShieldString(strEdit1);
            string strEdit2Internal = Helper_FixInstallShieldString(strEdit2);

            DlgSimpleCreds dlg = null;

            try
            {
                dlg = new DlgSimpleCreds();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return -1;
            }

            Win32Window oParentWindow = null;
            if (iParentWnd > 0)
            {
                try { oParentWindow = new Win32Window(new System.IntPtr(iParentWnd)); }
                catch { oParentWindow = null; }
            }

            try
            {
                // This method does not call Helper_InitTemplateDlgVars; the explanation and the OK
                // and Cancel captions are set directly from the config keys below.
                Dictionary<string, string> config = Helper_ProcessDlgInitData(strConfigInternal, ref iDuplicateConfigCount);
                if (iDuplicateConfigCount > 0) strErrorMsg = iDuplicateConfigCount + " duplicate config value(s).";

                string strTemp;
                if (config.TryGetValue(INIT_OPTION_EXPLANATION, out strTemp)) dlg.m_strExplanation = strTemp;
                // The NEXT_BUTTON_CAPTION option becomes the caption of the dialog's OK button.
                if (config.TryGetValue(INIT_OPTION_NEXT_BUTTON_CAPTION, out strTemp)) dlg.m_strOKButtonCaption = strTemp;
                if (config.TryGetValue(INIT_OPTION_CANCEL_BUTTON_CAPTION, out strTemp)) dlg.m_strCancelButtonCaption = strTemp;

                if (config.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTemp)) dlg.m_strTextbox1Caption = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTemp)) dlg.m_strTextbox2Caption = strTemp;

                if (config.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTemp)) dlg.m_strTextbox1MaxLength = strTemp;
                if (config.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strTemp)) dlg.m_strTextbox2MaxLength = strTemp;

                // Each hide flag is set only for a case-insensitive "True". The flags are never
                // set back to false here, so a missing key leaves the dialog's default state.
                if (config.TryGetValue(INIT_OPTION_HIDE_TEXTBOX1, out strTemp) &&
                    string.Compare(strTemp, "True", true) == 0)
                {
                    dlg.m_bHideEdit1 = true;
                }
                if (config.TryGetValue(INIT_OPTION_HIDE_TEXTBOX2, out strTemp) &&
                    string.Compare(strTemp, "True", true) == 0)
                {
                    dlg.m_bHideEdit2 = true;
                }

                // Disable flags follow the same rule as the hide flags and are independent of
                // them, so a field can be hidden, disabled, both or neither.
                if (config.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX1, out strTemp) &&
                    string.Compare(strTemp, "True", true) == 0)
                {
                    dlg.m_bDisableEdit1 = true;
                }
                if (config.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX2, out strTemp) &&
                    string.Compare(strTemp, "True", true) == 0)
                {
                    dlg.m_bDisableEdit2 = true;
                }

                // The two values are seeded after every display option is set and just before
                // InitDialogInstance.
                dlg.m_strEdit1 = strEdit1Internal;
                dlg.m_strEdit2 = strEdit2Internal;
                result = dlg.InitDialogInstance();
                if (result != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            while (true)
            {
                try
                {
                    if (oParentWindow == null) dr = dlg.ShowDialog();
                    else dr = dlg.ShowDialog(oParentWindow);
                    break;
                }
                catch (Exception ex)
                {
                    if (oParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        oParentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            }

            // Both values are returned whatever button closed the dialog; on a -1 return the
            // caller's strings keep their incoming values.
            strEdit1 = dlg.m_strEdit1;
            strEdit2 = dlg.m_strEdit2;

            result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.OK) result = INSTALLSHIELD_NEXT;
            if (dr == System.Windows.Forms.DialogResult.Cancel) result = INSTALLSHIELD_CANCEL;
            if (dr == System.Windows.Forms.DialogResult.Ignore) result = INSTALLSHIELD_BACK;

            return result;
        }
    }
}
