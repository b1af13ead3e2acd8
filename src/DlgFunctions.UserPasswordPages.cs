namespace Priveren.InstallUtils
{
    #region Public Exported Installation Functions

    /// <summary>
    /// This class exports functions that show installer dialogs in which to enter information.
    /// </summary>
    public partial class DlgFunctions
    {
        #region Function IUCS_ShowDialog6Textboxes

        /// <summary>
        /// This function will be exported and IScript can call
        /// if it declares:
        /// prototype IUCS_ShowDialog6Textboxes(long, string, BYREF string, BYREF string, BYREF string, BYREF string, BYREF string, BYREF string, BYREF string)
        /// </summary>
        public int IUCS_ShowDialog6Textboxes(long iParentWnd, string strConfig, ref string strEdit1, ref string strEdit2, ref string strEdit3, ref string strEdit4, ref string strEdit5, ref string strEdit6, ref string strErrorMsg)
        {
            // The return codes are -1 for any failure before or while showing the dialog, with the
            // reason in strErrorMsg, and otherwise 1 for OK, 2 for Cancel and INSTALLSHIELD_BACK
            // for Ignore. iRetVal first holds the initialization result and is then reused for the
            // final code.
            int
                iRetVal = 0,
                iDuplicateConfigValues = 0;
            System.Windows.Forms.DialogResult DlgRes;
            // Every string from the script is passed through Helper_FixInstallShieldString before
            // use. The values written back through ref are the dialog's raw field values and are
            // not converted again.
            string
                strReplConfig = Helper_FixInstallShieldString(strConfig),
                strReplEdit1 = Helper_FixInstallShieldString(strEdit1),
                strReplEdit2 = Helper_FixInstallShieldString(strEdit2),
                strReplEdit3 = Helper_FixInstallShieldString(strEdit3),
                strReplEdit4 = Helper_FixInstallShieldString(strEdit4),
                strReplEdit5 = Helper_FixInstallShieldString(strEdit5),
                strReplEdit6 = Helper_FixInstallShieldString(strEdit6);

            // Create the dialog object
            Dlg6Textboxes dlg6Textboxes;
            try
            {
                dlg6Textboxes = new Dlg6Textboxes();
                if (dlg6Textboxes == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " +
                    ex.ToString();

                return -1;
            }

            // Configure the parent window.
            //
            // This is not a major problem. The dialog will still display, but it
            // will take ownership of the installer window. Ideally, the dialog
            // would be a child of the installer window and display in front of
            // it.
            Win32Window wndInstaller = null;
            // A handle of 0 or below means no owner window, and the dialog is shown without one.
            // The long is converted to IntPtr. If building the wrapper throws, the dialog also
            // falls back to no owner rather than failing the call.
            if (iParentWnd > 0)
            {
                try
                {
                    wndInstaller = new Win32Window(new System.IntPtr(iParentWnd));
                }
                catch
                {
                    wndInstaller = null;
                }
            }

            // Init dialog object
            try
            {
                // Process the config values. It is an error for the same value to be specified multiple times.
                System.Collections.Generic.Dictionary<string, string> Parms = Helper_ProcessDlgInitData(strReplConfig, ref iDuplicateConfigValues);
                // Duplicate config values do not stop the dialog. The message is left in
                // strErrorMsg and initialization carries on, so strErrorMsg can be non-empty even
                // when the call returns 1, 2 or Back. Any later failure message replaces it.
                if (iDuplicateConfigValues > 0)
                {
                    strErrorMsg = iDuplicateConfigValues + " duplicate config value(s).";
                }

                // Init dialog with any config values processed
                Helper_InitTemplateDlgVars(dlg6Textboxes, Parms);

                // Init any available Textbox or general dialog data
                string sParmValue;
                if (Parms.TryGetValue(INIT_OPTION_EXPLANATION, out sParmValue))
                {
                    dlg6Textboxes.m_strExplanation = sParmValue;
                }
                // A missing key leaves the dialog's own default for that field in place. The
                // config only ever overrides defaults and never clears them.
                if (Parms.TryGetValue(INIT_OPTION_FOOTER, out sParmValue))
                {
                    dlg6Textboxes.m_strFooter = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox1Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox2Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox3Caption = sParmValue;
                }
                // Maximum lengths are passed on as raw strings. Parsing them, and handling text
                // that is not a number, is up to the dialog.
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox1MaxLength = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox2MaxLength = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX3_MAX_LENGTH, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox3MaxLength = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX4_MAX_LENGTH, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox4MaxLength = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX5_MAX_LENGTH, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox5MaxLength = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX6_MAX_LENGTH, out sParmValue))
                {
                    dlg6Textboxes.m_strTextbox6MaxLength = sParmValue;
                }
                // A hide flag is only switched on when the value equals "True", compared without
                // regard to case. Values such as "1" or "yes", or a missing key, leave the field
                // visible. None of these checks can switch a flag back off.
                if (Parms.TryGetValue(INIT_OPTION_HIDE_TEXTBOX1, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bHideEdit1 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_HIDE_TEXTBOX2, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bHideEdit2 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_HIDE_TEXTBOX3, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bHideEdit3 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_HIDE_TEXTBOX4, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bHideEdit4 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_HIDE_TEXTBOX5, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bHideEdit5 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_HIDE_TEXTBOX6, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bHideEdit6 = true;
                }
                // Disable flags follow the same rule as the hide flags: only a case-insensitive
                // "True" sets them.
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX1, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bDisableEdit1 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX2, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bDisableEdit2 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX3, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bDisableEdit3 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX4, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bDisableEdit4 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX5, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bDisableEdit5 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX6, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlg6Textboxes.m_bDisableEdit6 = true;
                }

                // The caller's starting values are always assigned, whether or not any config was
                // given, so an empty input string shows an empty field.
                dlg6Textboxes.m_strEdit1 = strReplEdit1;
                dlg6Textboxes.m_strEdit2 = strReplEdit2;
                dlg6Textboxes.m_strEdit3 = strReplEdit3;
                dlg6Textboxes.m_strEdit4 = strReplEdit4;
                dlg6Textboxes.m_strEdit5 = strReplEdit5;
                dlg6Textboxes.m_strEdit6 = strReplEdit6;

                // Do the rest of the dialog initialization
                iRetVal = dlg6Textboxes.InitDialogInstance();
                if (iRetVal != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg6Textboxes.m_strErrorMsg;

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();

                return -1;
            }

            // Show the dialog.
            while (true)
            {
                try
                {
                    if (wndInstaller == null)
                    {
                        DlgRes = dlg6Textboxes.ShowDialog();
                    }
                    else
                    {
                        DlgRes = dlg6Textboxes.ShowDialog(wndInstaller);
                    }
                }
                catch (System.Exception ex)
                {
                    // If the installer window is specified, and the error is that access is denied,
                    // retry with no parent window.
                    if (wndInstaller != null && ex.ToString().Contains("0x80004005"))
                    {
                        wndInstaller = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " +
                        ex.ToString();

                    return -1;
                }

                // This point is reached only after a show attempt that did not throw, which
                // guarantees DlgRes is assigned below.
                break;
            }

            // Process results
            strEdit1 = dlg6Textboxes.m_strEdit1;
            strEdit2 = dlg6Textboxes.m_strEdit2;
            strEdit3 = dlg6Textboxes.m_strEdit3;
            strEdit4 = dlg6Textboxes.m_strEdit4;
            strEdit5 = dlg6Textboxes.m_strEdit5;
            strEdit6 = dlg6Textboxes.m_strEdit6;

            // Determine return code
            iRetVal = INSTALLSHIELD_NEXT;
            if (DlgRes == System.Windows.Forms.DialogResult.OK)
            {
                iRetVal = INSTALLSHIELD_NEXT; // IDOK
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Cancel)
            {
                iRetVal = INSTALLSHIELD_CANCEL; // IDCANCEL
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Ignore)
            {
                iRetVal = INSTALLSHIELD_BACK; // IDIGNORE
            }

            return iRetVal;
        }
        #endregion

        #region Function IUCS_ShowDialog1HTML

        /// <summary>
        /// This function will be exported and IScript can call
        /// if it declares:
        /// prototype IUCS_ShowDialog1HTML(long, string, long, BYREF string)
        /// </summary>
        public int IUCS_ShowDialog1HTML(long iParentWnd, string strConfig, long lShowDlgIfHtmlLoadFails, ref string strErrorMsg)
        {
            // This function follows the same return-code rules as the other dialogs and adds
            // INSTALLSHIELD_RETRY for a Retry result. It has no text outputs besides strErrorMsg.
            int
                iRetVal = 0,
                iDuplicateConfigValues = 0;
            System.Windows.Forms.DialogResult DlgRes;
            // The config string is the only input here that goes through conversion. The HTML file
            // name comes from the config, not from a separate parameter.
            string strReplConfig = Helper_FixInstallShieldString(strConfig);
            bool bShowDlgIfHtmlLoadFails = false;
            // Only the exact value 1 turns on showing the dialog when the HTML fails to load. 0, 2
            // or any other number leaves it off.
            if (lShowDlgIfHtmlLoadFails == 1)
            {
                bShowDlgIfHtmlLoadFails = true;
            }

            // Create the dialog object
            Dlg1HTML dlg1HTML;
            try
            {
                dlg1HTML = new Dlg1HTML();
                if (dlg1HTML == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " +
                    ex.ToString();

                return -1;
            }

            // Configure the parent window.
            //
            // This is not a major problem. The dialog will still display, but it
            // will take ownership of the installer window. Ideally, the dialog
            // would be a child of the installer window and display in front of
            // it.
            Win32Window wndInstaller = null;
            if (iParentWnd > 0)
            {
                try
                {
                    wndInstaller = new Win32Window(new System.IntPtr(iParentWnd));
                }
                catch
                {
                    wndInstaller = null;
                }
            }
            
            // Init dialog object
            try
            {
                // Process the config values. It is an error for the same value to be specified multiple times.
                System.Collections.Generic.Dictionary<string, string> Parms = Helper_ProcessDlgInitData(strReplConfig, ref iDuplicateConfigValues);
                if (iDuplicateConfigValues > 0)
                {
                    strErrorMsg = iDuplicateConfigValues + " duplicate config value(s).";
                }

                // Init dialog with any config values processed
                Helper_InitTemplateDlgVars(dlg1HTML, Parms);

                // Init any available Textbox or general dialog data
                string sParmValue;
                if (Parms.TryGetValue(INIT_OPTION_FILE1, out sParmValue))
                {
                    dlg1HTML.m_strHTMLFile = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out sParmValue))
                {
                    dlg1HTML.m_strRevalidateButtonCaption = sParmValue;
                }

                // Do the rest of the dialog initialization
                iRetVal = dlg1HTML.InitDialogInstance();

                // Check result
                if (iRetVal != 0)
                {
                    // If the result is 1 (HTML document not available), the dialog
                    // is still shown when our argument asks for it; otherwise
                    // initialization fails.
                    if ((iRetVal != 1) || !bShowDlgIfHtmlLoadFails)
                    {
                        strErrorMsg = "Dialog initialization failed: " + dlg1HTML.m_strErrorMsg;
                        return -1;
                    }
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();

                return -1;
            }

            // Show the dialog.
            while (true)
            {
                try
                {
                    if (wndInstaller == null)
                    {
                        DlgRes = dlg1HTML.ShowDialog();
                    }
                    else
                    {
                        DlgRes = dlg1HTML.ShowDialog(wndInstaller);
                    }
                }
                catch (System.Exception ex)
                {
                    // If the installer window is specified, and the error is that access is denied,
                    // retry with no parent window.
                    if (wndInstaller != null && ex.ToString().Contains("0x80004005"))
                    {
                        wndInstaller = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " +
                        ex.ToString();

                    return -1;
                }

                // Leaving the loop means the dialog was shown and DlgRes holds its result. Every
                // failure path has already returned.
                break;
            }

            // Determine return code
            iRetVal = INSTALLSHIELD_NEXT;
            if (DlgRes == System.Windows.Forms.DialogResult.OK)
            {
                iRetVal = INSTALLSHIELD_NEXT; // IDOK
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Cancel)
            {
                iRetVal = INSTALLSHIELD_CANCEL; // IDCANCEL
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Ignore)
            {
                iRetVal = INSTALLSHIELD_BACK; // IDIGNORE
            }
            // Only the HTML dialog maps a Retry result to INSTALLSHIELD_RETRY. The other dialogs
            // in this class report Retry as 1, the same as OK.
            if (DlgRes == System.Windows.Forms.DialogResult.Retry)
            {
                iRetVal = INSTALLSHIELD_RETRY; // IDRETRY
            }

            return iRetVal;
        }
        #endregion

        #region IUCS_ShowDialogPasswordConfirm
        /// <summary>
        /// This function will be exported and IScript can call
        /// if it declares:
        /// prototype IUCS_ShowDialogPasswordConfirm(long, string, BYREF string, BYREF long, BYREF string)
        /// </summary>
        public int IUCS_ShowDialogPasswordConfirm(long iParentWnd, string strConfig, ref string strPassword, ref long lOption1, ref string strErrorMsg)
        {
            // This function returns the password through strPassword and the option choice through
            // lOption1, written as 1 or 2. The return codes are -1, 1, 2 or INSTALLSHIELD_BACK.
            int
                iRetVal = 0,
                iDuplicateConfigValues = 0;
            System.Windows.Forms.DialogResult DlgRes;
            string
                strReplConfig = Helper_FixInstallShieldString(strConfig),
                strReplPassword = Helper_FixInstallShieldString(strPassword);

            // Create the dialog object
            DlgPasswordConfirm dlgPasswordConfirm;
            try
            {
                dlgPasswordConfirm = new DlgPasswordConfirm();
                if (dlgPasswordConfirm == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " +
                    ex.ToString();

                return -1;
            }

            // Configure the parent window.
            //
            // This is not a major problem. The dialog will still display, but it
            // will take ownership of the installer window. Ideally, the dialog
            // would be a child of the installer window and display in front of
            // it.
            Win32Window wndInstaller = null;
            if (iParentWnd > 0)
            {
                try
                {
                    wndInstaller = new Win32Window(new System.IntPtr(iParentWnd));
                }
                catch
                {
                    wndInstaller = null;
                }
            }

            // Init dialog object
            try
            {
                // Process the config values. It is an error for the same value to be specified multiple times.
                System.Collections.Generic.Dictionary<string, string> Parms = Helper_ProcessDlgInitData(strReplConfig, ref iDuplicateConfigValues);
                if (iDuplicateConfigValues > 0)
                {
                    strErrorMsg = iDuplicateConfigValues + " duplicate config value(s).";
                }

                // Init dialog with any config values processed
                Helper_InitTemplateDlgVars(dlgPasswordConfirm, Parms);

                // Init any available Textbox or general dialog data
                string sParmValue;
                if (Parms.TryGetValue(INIT_OPTION_EXPLANATION, out sParmValue))
                {
                    dlgPasswordConfirm.m_strExplanation = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out sParmValue))
                {
                    dlgPasswordConfirm.m_strTextbox1Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out sParmValue))
                {
                    dlgPasswordConfirm.m_strTextbox2Caption = sParmValue;
                }
                // The starting password comes from the caller and is set directly, independent of
                // any config key.
                dlgPasswordConfirm.m_strPassword = strReplPassword;

                if (Parms.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out sParmValue))
                {
                    dlgPasswordConfirm.m_strOption1Caption = sParmValue;
                }
                // The incoming option only counts as selected for the exact value 1. Any other
                // value, including 0 or 2, starts with the option cleared.
                if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlgPasswordConfirm.m_bOption1 = true;
                }
                else
                {
                    dlgPasswordConfirm.m_bOption1 = false;
                }

                if (Parms.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out sParmValue))
                {
                    dlgPasswordConfirm.m_strOption1Description = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out sParmValue))
                {
                    dlgPasswordConfirm.m_strOption2Caption = sParmValue;
                }

                iRetVal = dlgPasswordConfirm.InitDialogInstance();
                if (iRetVal != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlgPasswordConfirm.m_strErrorMsg;

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();

                return -1;
            }

            // Show the dialog.
            while (true)
            {
                try
                {
                    if (wndInstaller == null)
                    {
                        DlgRes = dlgPasswordConfirm.ShowDialog();
                    }
                    else
                    {
                        DlgRes = dlgPasswordConfirm.ShowDialog(wndInstaller);
                    }
                }
                catch (System.Exception ex)
                {
                    // If the installer window is specified, and the error is that access is denied,
                    // retry with no parent window.
                    if (wndInstaller != null && ex.ToString().Contains("0x80004005"))
                    {
                        wndInstaller = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " +
                        ex.ToString();

                    return -1;
                }

                break;
            }

            // Process results
            strPassword = dlgPasswordConfirm.m_strPassword;
            // On the way out the option is always written as 1 or 2, never 0. A caller that passed
            // 0 in gets 2 back when the option is not chosen.
            if (dlgPasswordConfirm.m_bOption1)
            {
                lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }

            // Determine return code
            iRetVal = INSTALLSHIELD_NEXT;
            // The checks are independent rather than chained. Each DialogResult matches at most
            // one of them, so the order does not change the result.
            if (DlgRes == System.Windows.Forms.DialogResult.OK)
            {
                iRetVal = INSTALLSHIELD_NEXT; // IDOK
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Cancel)
            {
                iRetVal = INSTALLSHIELD_CANCEL; // IDCANCEL
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Ignore)
            {
                iRetVal = INSTALLSHIELD_BACK; // IDIGNORE
            }

            return iRetVal;
        }
        #endregion

        #region IUCS_ShowDialogUserPassword
        /// <summary>
        /// This function will be exported and IScript can call
        /// if it declares:
        /// prototype BOOL IUCS_ShowDialogUserPassword(long, string, BYREF string, BYREF string, BYREF string)
        /// </summary>
        public int IUCS_ShowDialogUserPassword(long iParentWnd, string strConfig, ref string strUser, ref string strPassword, ref string strErrorMsg)
        {
            // The script prototype declares BOOL, but the function returns -1, 1, 2 or
            // INSTALLSHIELD_BACK. The script must compare the exact value rather than test it for
            // true.
            int
                iRetVal = 0,
                iDuplicateConfigValues = 0;
            System.Windows.Forms.DialogResult DlgRes;
            string
                strReplConfig = Helper_FixInstallShieldString(strConfig),
                strReplUser = Helper_FixInstallShieldString(strUser),
                strReplPassword = Helper_FixInstallShieldString(strPassword);

            // Create the dialog object
            DlgUserPassword dlgUserPassword;
            try
            {
                dlgUserPassword = new DlgUserPassword();
                if (dlgUserPassword == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " +
                    ex.ToString();

                return -1;
            }

            // Configure the parent window.
            //
            // This is not a major problem. The dialog will still display, but it
            // will take ownership of the installer window. Ideally, the dialog
            // would be a child of the installer window and display in front of
            // it.
            Win32Window wndInstaller = null;
            if (iParentWnd > 0)
            {
                try
                {
                    wndInstaller = new Win32Window(new System.IntPtr(iParentWnd));
                }
                catch
                {
                    wndInstaller = null;
                }
            }

            // Init dialog object
            try
            {
                // Process the config values. It is an error for the same value to be specified multiple times.
                System.Collections.Generic.Dictionary<string, string> Parms = Helper_ProcessDlgInitData(strReplConfig, ref iDuplicateConfigValues);
                if (iDuplicateConfigValues > 0)
                {
                    strErrorMsg = iDuplicateConfigValues + " duplicate config value(s).";
                }

                // Init dialog with any config values processed
                Helper_InitTemplateDlgVars(dlgUserPassword, Parms);

                // Init any available Textbox or general dialog data
                string sParmValue;
                if (Parms.TryGetValue(INIT_OPTION_EXPLANATION, out sParmValue))
                {
                    dlgUserPassword.m_strExplanation = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out sParmValue))
                {
                    dlgUserPassword.m_strTextbox1Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out sParmValue))
                {
                    dlgUserPassword.m_strTextbox2Caption = sParmValue;
                }
                // The caller's user name and password are set after the config captions, whether
                // or not any config was given. An empty input leaves the box empty.
                dlgUserPassword.m_strUser = strReplUser;
                dlgUserPassword.m_strPassword = strReplPassword;
                // The read-only flag for the first box is separate from hiding or disabling it,
                // and only a case-insensitive "True" sets it.
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_READONLY, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPassword.m_bTextbox1ReadOnly = true;
                }

                // Do the rest of the dialog initialization
                iRetVal = dlgUserPassword.InitDialogInstance();
                if (iRetVal != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlgUserPassword.m_strErrorMsg;

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();

                return -1;
            }

            // Show the dialog.
            while (true)
            {
                try
                {
                    if (wndInstaller == null)
                    {
                        DlgRes = dlgUserPassword.ShowDialog();
                    }
                    else
                    {
                        DlgRes = dlgUserPassword.ShowDialog(wndInstaller);
                    }
                }
                catch (System.Exception ex)
                {
                    // If the installer window is specified, and the error is that access is denied,
                    // retry with no parent window.
                    if (wndInstaller != null && ex.ToString().Contains("0x80004005"))
                    {
                        wndInstaller = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " +
                        ex.ToString();

                    return -1;
                }

                break;
            }

            // Process results
            strUser = dlgUserPassword.m_strUser;
            strPassword = dlgUserPassword.m_strPassword;

            // Determine return code
            iRetVal = INSTALLSHIELD_NEXT;
            if (DlgRes == System.Windows.Forms.DialogResult.OK)
            {
                iRetVal = INSTALLSHIELD_NEXT; // IDOK
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Cancel)
            {
                iRetVal = INSTALLSHIELD_CANCEL; // IDCANCEL
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Ignore)
            {
                iRetVal = INSTALLSHIELD_BACK; // IDIGNORE
            }

            return iRetVal;
        }
        #endregion

        #region IUCS_ShowDialogUserPasswordConfirm
        /// <summary>
        /// This function will be exported and IScript can call
        /// if it declares:
        /// prototype BOOL IUCS_ShowDialogUserPasswordConfirm(long, string, BYREF string, BYREF string, BYREF string)
        /// </summary>
        public int IUCS_ShowDialogUserPasswordConfirm(long iParentWnd, string strConfig, ref string strUser, ref string strPassword, ref string strErrorMsg)
        {
            // This function has the same return values and BOOL prototype note as
            // IUCS_ShowDialogUserPassword, with a third caption and a footer added.
            int
                iRetVal = 0,
                iDuplicateConfigValues = 0;
            System.Windows.Forms.DialogResult DlgRes;
            string
                strReplConfig = Helper_FixInstallShieldString(strConfig),
                strReplUser = Helper_FixInstallShieldString(strUser),
                strReplPassword = Helper_FixInstallShieldString(strPassword);

            // Create the dialog object
            DlgUserPasswordConfirm dlgUserPasswordConfirm;
            try
            {
                dlgUserPasswordConfirm = new DlgUserPasswordConfirm();
                if (dlgUserPasswordConfirm == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " +
                    ex.ToString();

                return -1;
            }

            // Configure the parent window.
            //
            // This is not a major problem. The dialog will still display, but it
            // will take ownership of the installer window. Ideally, the dialog
            // would be a child of the installer window and display in front of
            // it.
            Win32Window wndInstaller = null;
            if (iParentWnd > 0)
            {
                try
                {
                    wndInstaller = new Win32Window(new System.IntPtr(iParentWnd));
                }
                catch
                {
                    wndInstaller = null;
                }
            }

            // Init dialog object
            try
            {
                // Process the config values. It is an error for the same value to be specified multiple times.
                System.Collections.Generic.Dictionary<string, string> Parms = Helper_ProcessDlgInitData(strReplConfig, ref iDuplicateConfigValues);
                if (iDuplicateConfigValues > 0)
                {
                    strErrorMsg = iDuplicateConfigValues + " duplicate config value(s).";
                }

                // Init dialog with any config values processed
                Helper_InitTemplateDlgVars(dlgUserPasswordConfirm, Parms);

                // Init any available Textbox or general dialog data
                string sParmValue;
                if (Parms.TryGetValue(INIT_OPTION_EXPLANATION, out sParmValue))
                {
                    dlgUserPasswordConfirm.m_strExplanation = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirm.m_strTextbox1Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirm.m_strTextbox2Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirm.m_strTextbox3Caption = sParmValue;
                }
                // The starting user and password are always taken from the caller, independent of
                // the config string.
                dlgUserPasswordConfirm.m_strUser = strReplUser;
                dlgUserPasswordConfirm.m_strPassword = strReplPassword;
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_READONLY, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirm.m_bTextbox1ReadOnly = true;
                }
                // The footer config key feeds the m_strFootnote field in this dialog.
                if (Parms.TryGetValue(INIT_OPTION_FOOTER, out sParmValue))
                {
                    dlgUserPasswordConfirm.m_strFootnote = sParmValue;
                }

                // Do the rest of the dialog initialization
                iRetVal = dlgUserPasswordConfirm.InitDialogInstance();
                if (iRetVal != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlgUserPasswordConfirm.m_strErrorMsg;

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();

                return -1;
            }

            // Show the dialog.
            while (true)
            {
                try
                {
                    if (wndInstaller == null)
                    {
                        DlgRes = dlgUserPasswordConfirm.ShowDialog();
                    }
                    else
                    {
                        DlgRes = dlgUserPasswordConfirm.ShowDialog(wndInstaller);
                    }
                }
                catch (System.Exception ex)
                {
                    // If the installer window is specified, and the error is that access is denied,
                    // retry with no parent window.
                    if (wndInstaller != null && ex.ToString().Contains("0x80004005"))
                    {
                        wndInstaller = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " +
                        ex.ToString();

                    return -1;
                }

                break;
            }

            // Process results
            strUser = dlgUserPasswordConfirm.m_strUser;
            strPassword = dlgUserPasswordConfirm.m_strPassword;

            // Determine return code
            iRetVal = INSTALLSHIELD_NEXT;
            if (DlgRes == System.Windows.Forms.DialogResult.OK)
            {
                iRetVal = INSTALLSHIELD_NEXT; // IDOK
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Cancel)
            {
                iRetVal = INSTALLSHIELD_CANCEL; // IDCANCEL
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Ignore)
            {
                iRetVal = INSTALLSHIELD_BACK; // IDIGNORE
            }

            return iRetVal;
        }
        #endregion

        #region IUCS_ShowDialogUserPasswordConfirmX2
        /// <summary>
        /// This function will be exported and IScript can call
        /// if it declares:
        /// prototype IUCS_ShowDialogUserPasswordConfirmX2(long, string, BYREF string, BYREF string, BYREF string, BYREF string, BYREF string)
        /// </summary>
        public int IUCS_ShowDialogUserPasswordConfirmX2(long iParentWnd, string strConfig, ref string strUser1, ref string strPassword1, ref string strUser2, ref string strPassword2, ref string strErrorMsg)
        {
            // This function returns two user and password pairs through ref, in the order user1,
            // password1, user2, password2. The return codes are the same as the other dialogs.
            int
                iRetVal = 0,
                iDuplicateConfigValues = 0;
            System.Windows.Forms.DialogResult DlgRes;
            string
                strReplConfig = Helper_FixInstallShieldString(strConfig),
                strReplUser1 = Helper_FixInstallShieldString(strUser1),
                strReplPassword1 = Helper_FixInstallShieldString(strPassword1),
                strReplUser2 = Helper_FixInstallShieldString(strUser2),
                strReplPassword2 = Helper_FixInstallShieldString(strPassword2);

            // Create the dialog object
            DlgUserPasswordConfirmX2 dlgUserPasswordConfirmX2;
            try
            {
                dlgUserPasswordConfirmX2 = new DlgUserPasswordConfirmX2();
                if (dlgUserPasswordConfirmX2 == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " +
                    ex.ToString();

                return -1;
            }

            // Configure the parent window.
            //
            // This is not a major problem. The dialog will still display, but it
            // will take ownership of the installer window. Ideally, the dialog
            // would be a child of the installer window and display in front of
            // it.
            Win32Window wndInstaller = null;
            if (iParentWnd > 0)
            {
                try
                {
                    wndInstaller = new Win32Window(new System.IntPtr(iParentWnd));
                }
                catch
                {
                    // This is the same fallback as in the other dialogs: an unusable handle means
                    // no owner window.
                    wndInstaller = null;
                }
            }

            // Init dialog object
            try
            {
                // Process the config values. It is an error for the same value to be specified multiple times.
                System.Collections.Generic.Dictionary<string, string> Parms = Helper_ProcessDlgInitData(strReplConfig, ref iDuplicateConfigValues);
                if (iDuplicateConfigValues > 0)
                {
                    strErrorMsg = iDuplicateConfigValues + " duplicate config value(s).";
                }

                // Init dialog with any config values processed
                Helper_InitTemplateDlgVars(dlgUserPasswordConfirmX2, Parms);

                // Init any available Textbox or general dialog data
                string sParmValue;
                if (Parms.TryGetValue(INIT_OPTION_EXPLANATION, out sParmValue))
                {
                    dlgUserPasswordConfirmX2.m_strExplanation = sParmValue;
                }
                // Textbox captions 1 to 6 map in order to username 1, password 1, confirmation 1,
                // username 2, password 2 and confirmation 2.
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirmX2.m_strUsername1Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirmX2.m_strPassword1Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirmX2.m_strConfirm1Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirmX2.m_strUsername2Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX5_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirmX2.m_strPassword2Caption = sParmValue;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX6_CAPTION, out sParmValue))
                {
                    dlgUserPasswordConfirmX2.m_strConfirm2Caption = sParmValue;
                }

                // All four starting values are always assigned, so an empty input string shows an
                // empty box.
                dlgUserPasswordConfirmX2.m_strUsername1 = strReplUser1;
                dlgUserPasswordConfirmX2.m_strPassword1 = strReplPassword1;
                dlgUserPasswordConfirmX2.m_strUsername2 = strReplUser2;
                dlgUserPasswordConfirmX2.m_strPassword2 = strReplPassword2;

                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX1, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bDisableUsername1 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX2, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bDisablePassword1 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX3, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bDisablePassword1 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX4, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bDisableUsername2 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX5, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bDisablePassword2 = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX6, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bDisablePassword2 = true;
                }
                // Read-only applies only to the two user name boxes, through textbox keys 1 and 4,
                // and is set independently of the disable flags above.
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX1_READONLY, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bUsername1ReadOnly = true;
                }
                if (Parms.TryGetValue(INIT_OPTION_TEXTBOX4_READONLY, out sParmValue) &&
                    System.String.Compare(sParmValue, "True", true) == 0)
                {
                    dlgUserPasswordConfirmX2.m_bUsername2ReadOnly = true;
                }

                // Do the rest of the dialog initialization
                iRetVal = dlgUserPasswordConfirmX2.InitDialogInstance();
                if (iRetVal != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlgUserPasswordConfirmX2.m_strErrorMsg;

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();

                return -1;
            }

            // Show the dialog.
            while (true)
            {
                try
                {
                    if (wndInstaller == null)
                    {
                        DlgRes = dlgUserPasswordConfirmX2.ShowDialog();
                    }
                    else
                    {
                        DlgRes = dlgUserPasswordConfirmX2.ShowDialog(wndInstaller);
                    }
                }
                catch (System.Exception ex)
                {
                    // If the installer window is specified, and the error is that access is denied,
                    // retry with no parent window.
                    if (wndInstaller != null && ex.ToString().Contains("0x80004005"))
                    {
                        wndInstaller = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " +
                        ex.ToString();

                    return -1;
                }

                break;
            }

            // Process results
            strUser1 = dlgUserPasswordConfirmX2.m_strUsername1;
            strPassword1 = dlgUserPasswordConfirmX2.m_strPassword1;
            strUser2 = dlgUserPasswordConfirmX2.m_strUsername2;
            strPassword2 = dlgUserPasswordConfirmX2.m_strPassword2;

            // Determine return code
            iRetVal = INSTALLSHIELD_NEXT;
            if (DlgRes == System.Windows.Forms.DialogResult.OK)
            {
                iRetVal = INSTALLSHIELD_NEXT; // IDOK
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Cancel)
            {
                iRetVal = INSTALLSHIELD_CANCEL; // IDCANCEL
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Ignore)
            {
                iRetVal = INSTALLSHIELD_BACK; // IDIGNORE
            }

            return iRetVal;
        }
        #endregion

        #region IUCS_ShowDialog1Listbox
        /// <summary>
        /// This function will be exported and IScript can call
        /// if it declares:
        /// prototype IUCS_ShowDialog1Listbox(long, string, long, string, BYREF string, BYREF string)
        /// </summary>
        public int IUCS_ShowDialog1Listbox(long iParentWnd, string strConfig, long lSelectionMode, string strItems, ref string strSelectedItems, ref string strErrorMsg)
        {
            // The return codes are -1, 1, 2 or INSTALLSHIELD_BACK. Selections come back in
            // strSelectedItems as a '|'-joined string, or as an empty string in the no-selection
            // mode.
            int
                iRetVal = 0,
                iDuplicateConfigValues = 0;
            System.Windows.Forms.DialogResult DlgRes;
            // Items and selections are converted like the config string before being split, so the
            // '|' splitting works on the converted text.
            string
                strReplConfig = Helper_FixInstallShieldString(strConfig),
                strReplItems = Helper_FixInstallShieldString(strItems),
                strReplSelectedItems = Helper_FixInstallShieldString(strSelectedItems);

            // Create the dialog object
            Dlg1Listbox dlg1Listbox;
            try
            {
                dlg1Listbox = new Dlg1Listbox();
                if (dlg1Listbox == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " +
                    ex.ToString();

                return -1;
            }

            // Configure the parent window.
            //
            // This is not a major problem. The dialog will still display, but it
            // will take ownership of the installer window. Ideally, the dialog
            // would be a child of the installer window and display in front of
            // it.
            Win32Window wndInstaller = null;
            if (iParentWnd > 0)
            {
                try
                {
                    wndInstaller = new Win32Window(new System.IntPtr(iParentWnd));
                }
                catch
                {
                    // A handle the wrapper cannot accept is not an error for the call. The dialog
                    // simply opens without an owner.
                    wndInstaller = null;
                }
            }

            // Init dialog object
            try
            {
                // Process the config values. It is an error for the same value to be specified multiple times.
                System.Collections.Generic.Dictionary<string, string> Parms = Helper_ProcessDlgInitData(strReplConfig, ref iDuplicateConfigValues);
                if (iDuplicateConfigValues > 0)
                {
                    strErrorMsg = iDuplicateConfigValues + " duplicate config value(s).";
                }

                // Init dialog with any config values processed
                Helper_InitTemplateDlgVars(dlg1Listbox, Parms);

                // Init any available Textbox or general dialog data
                string sParmValue;
                // The explanation is the only text option read for the list. Items and selections
                // come from their own parameters, not from the config.
                if (Parms.TryGetValue(INIT_OPTION_EXPLANATION, out sParmValue))
                {
                    dlg1Listbox.m_strExplanation = sParmValue;
                }

                // Only 1 and 2 are recognised selection modes. Any other value, including 0, 3 or
                // a negative number, gives a multiple-selection list.
                if (lSelectionMode == 1)
                {
                    dlg1Listbox.m_eSelectionMode = Dlg1Listbox.SelectionModes.None;
                }
                else if (lSelectionMode == 2)
                {
                    dlg1Listbox.m_eSelectionMode = Dlg1Listbox.SelectionModes.Single;
                }
                else
                {
                    dlg1Listbox.m_eSelectionMode = Dlg1Listbox.SelectionModes.Multiple;
                }

                // The item list is a '|'-separated string and empty segments are dropped. For
                // example "a||b|" yields the items a and b. An item can therefore never contain
                // '|' or be empty.
                if (strReplItems.Length > 0)
                {
                    // Split keeps the segments in order, so items are added in the order the
                    // script listed them.
                    foreach (string strItem in strReplItems.Split('|'))
                    {
                        if (strItem.Length > 0)
                        {
                            dlg1Listbox.m_listItems.Add(strItem);
                        }
                    }
                }

                // Preselected items use the same '|' format and the same dropping of empty
                // segments as the item list. They are passed on as text, so any matching against
                // the items happens inside the dialog.
                if (strReplSelectedItems.Length > 0)
                {
                    foreach (string strSelectedItem in strReplSelectedItems.Split('|'))
                    {
                        if (strSelectedItem.Length > 0)
                        {
                            dlg1Listbox.m_listSelections.Add(strSelectedItem);
                        }
                    }
                }

                // Do the rest of the dialog initialization
                iRetVal = dlg1Listbox.InitDialogInstance();
                if (iRetVal != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg1Listbox.m_strErrorMsg;

                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();

                return -1;
            }

            // Show the dialog.
            while (true)
            {
                try
                {
                    if (wndInstaller == null)
                    {
                        DlgRes = dlg1Listbox.ShowDialog();
                    }
                    else
                    {
                        DlgRes = dlg1Listbox.ShowDialog(wndInstaller);
                    }
                }
                catch (System.Exception ex)
                {
                    // If the installer window is specified, and the error is that access is denied,
                    // retry with no parent window.
                    if (wndInstaller != null && ex.ToString().Contains("0x80004005"))
                    {
                        wndInstaller = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " +
                        ex.ToString();

                    return -1;
                }

                break;
            }

            // Process results
            if (dlg1Listbox.m_eSelectionMode == Dlg1Listbox.SelectionModes.None)
            {
                // In the no-selection mode the caller always gets an empty string back, even if it
                // passed preselected items in.
                strSelectedItems = "";
            }
            else
            {
                // The returned string uses the same '|' format the caller used for
                // strSelectedItems on input, so it can be passed straight back in on a later call.
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder("");
                foreach (string strSelectedItem in dlg1Listbox.m_listSelections)
                {
                    // The separator goes before every item except the first, so the result has no
                    // leading or trailing '|'. For example the selections a, b and c are returned
                    // as "a|b|c", and a single selection x comes back as "x".
                    if (strBuilder.Length == 0)
                    {
                        strBuilder.Append(strSelectedItem);
                    }
                    else
                    {
                        strBuilder.Append("|" + strSelectedItem);
                    }
                }
                // The selections are written back for every dialog result, including Cancel and
                // Back.
                strSelectedItems = strBuilder.ToString();
            }

            // Determine return code
            iRetVal = INSTALLSHIELD_NEXT;
            if (DlgRes == System.Windows.Forms.DialogResult.OK)
            {
                iRetVal = INSTALLSHIELD_NEXT; // IDOK
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Cancel)
            {
                iRetVal = INSTALLSHIELD_CANCEL; // IDCANCEL
            }
            if (DlgRes == System.Windows.Forms.DialogResult.Ignore)
            {
                iRetVal = INSTALLSHIELD_BACK; // IDIGNORE
            }

            return iRetVal;
        }
        #endregion
        
    }

    #endregion
}
