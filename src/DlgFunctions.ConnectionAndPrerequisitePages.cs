/*
 * Shows modal Windows Forms pages for an InstallShield setup: a host/port/login page, a SQL Server
 * connection page, two central-site pages and a prerequisites page. The entered values come back
 * through ref parameters. Each config-driven method cleans its string inputs with
 * Helper_FixInstallShieldString and parses the config text into a key/value dictionary with
 * Helper_ProcessDlgInitData. It then applies shared template settings and page-specific captions
 * and flags to a new dialog object, and calls InitDialogInstance before showing it. Showing is
 * tried with the caller's window as owner and, on one specific exception, retried once without an
 * owner. The DialogResult is mapped to an INSTALLSHIELD_* code; -1 with strErrorMsg means the page
 * could not be built or shown.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        #region Host/port/login dialog

        /// <summary>
        /// Fills the host/port/login dialog from strConfig and the current ref values, shows it
        /// modally, and copies the dialog's hostname, localhost flag, port, user and password back
        /// into the ref parameters. Returns -1 with strErrorMsg set if creating, configuring,
        /// initializing or showing the dialog fails; in those cases the other ref parameters keep
        /// their input values. Otherwise it returns an INSTALLSHIELD_* code chosen from the
        /// DialogResult. The ref values are overwritten whatever button closed the dialog, Cancel
        /// included.
        /// </summary>
        public int IUCS_ShowDialogHostPortLogin(
            long iParentWnd,
            string strConfig,
            ref string strHostname,
            ref long lIsLocalhost,
            ref string strPort,
            ref string strUser,
            ref string strPassword,
            ref string strErrorMsg)
        {
            int iResult = 0;

            int iNumDuplicates = 0;
            // This starting value never reaches the mapping at the end. That code is only reached
            // after a ShowDialog call has returned, and every failed show either retries or
            // returns -1.
            DialogResult dlgResult = DialogResult.Ignore;

            // The dialog is filled only from these cleaned copies. The ref originals are replaced
            // only after the dialog closes.
            string strConfig2 = Helper_FixInstallShieldString(strConfig);
            string strHostname2 = Helper_FixInstallShieldString(strHostname);
            string strPort2 = Helper_FixInstallShieldString(strPort);
            string strUser2 = Helper_FixInstallShieldString(strUser);
            string strPassword2 = Helper_FixInstallShieldString(strPassword);

            DlgHostPortAndLogin dlg = null;
            try
            {
                // A failure to create the dialog returns -1 before any owner window or config text
                // is looked at.
                dlg = new DlgHostPortAndLogin();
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

            Win32Window iParentWindow = null;
            // A handle of zero or less means no owner window. If wrapping the handle throws, the
            // page is still shown without an owner rather than failing.
            if (iParentWnd > 0)
            {
                try
                {
                    iParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch { iParentWindow = null; }
            }

            try
            {
                // Duplicates in the config text are counted, not fatal. The count goes into
                // strErrorMsg and stays there even when the method later returns a normal
                // INSTALLSHIELD_* code, unless a later failure replaces it.
                Dictionary<string, string> dictInitData = Helper_ProcessDlgInitData(strConfig2, ref iNumDuplicates);
                if (iNumDuplicates > 0)
                {
                    strErrorMsg = iNumDuplicates + " duplicate config value(s).";
                    // FLOW THROUGH (non-fatal)
                }

                // Shared template settings are applied before the page-specific keys below, so
                // where both set the same dialog field, the later assignment wins.
                Helper_InitTemplateDlgVars(dlg, dictInitData);

                // This is the out target of every TryGetValue below. Each caption key is applied
                // whenever it is present, even with an empty value, so a config entry can blank a
                // label; absent keys leave the dialog's own value in place.
                string strTempValue;

                // handle other dialog-specific options
                if (dictInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strHostnameLabel = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strCheckboxCaption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strPortLabel = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strGroupboxTitle = strTempValue;
                }
                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTempValue))
                {
                    dlg.m_strLoginNameLabel = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out strTempValue))
                {
                    dlg.m_strPasswordLabel = strTempValue;
                }

                dlg.m_strHostname = strHostname2;
                // The localhost flag arrives as a long. Only an exact match with
                // RETURN_DATA_CHECKBOX_CHECKED ticks the box; any other number leaves it unticked.
                if (lIsLocalhost == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bLocalhost = true;
                }
                else
                {
                    dlg.m_bLocalhost = false;
                }
                // Initial values come from the cleaned copies, so the dialog opens with what the
                // installer passed in.
                dlg.m_strPort = strPort2;
                dlg.m_strLoginName = strUser2;

                dlg.m_strPassword = strPassword2;

                // The disable and hide flags can only turn a feature off. The value is compared to
                // "True" ignoring case, so "true" or "TRUE" take effect, while "1", "yes" or an
                // empty value leave the dialog's field untouched.
                if (dictInitData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX1, out strTempValue) &&
                    string.Compare(strTempValue, "True", true) == 0)
                {
                    dlg.m_bEnableLocalhostCheckbox = false;
                }
                if (dictInitData.TryGetValue(INIT_OPTION_HIDE_CHECKBOX1, out strTempValue) &&
                     string.Compare(strTempValue, "True", true) == 0)
                {
                    dlg.m_ShowLocalhostCheckbox = false;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX2, out strTempValue) &&
                    string.Compare(strTempValue, "True", true) == 0)
                {
                    dlg.m_bEnablePortTextbox = false;
                }
                if (dictInitData.TryGetValue(INIT_OPTION_HIDE_TEXTBOX2, out strTempValue) &&
                     string.Compare(strTempValue, "True", true) == 0)
                {
                    dlg.m_bShowPortTextbox = false;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_HIDE_GROUPBOX1, out strTempValue) &&
                     string.Compare(strTempValue, "True", true) == 0)
                {
                    dlg.m_bShowLoginGroupbox = false;
                }

                // Runs only after every field above is assigned. A non-zero result counts as
                // failure, and the dialog's own m_strErrorMsg is appended to the returned message.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing the config or filling the dialog, helpers included,
                // ends the call with -1 and the full exception text. This also replaces any
                // duplicate-config note.
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            // Loops at most twice. If showing with an owner throws and the exception text contains
            // that code, the owner is dropped and the loop repeats. A second failure then finds
            // iParentWindow null, so it takes the else branch and returns -1. Any other exception
            // returns -1 on the first try.
            while (true)
            {
                try
                {
                    if (iParentWindow == null)
                    {
                        dlgResult = dlg.ShowDialog();
                    }
                    else
                    {
                        dlgResult = dlg.ShowDialog(iParentWindow);
                    }
                }
                catch (Exception ex)
                {
                    if (iParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        // Try again, with no parent window
                        iParentWindow = null;
                        continue;
                    }
                    else
                    {
                        strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                        return -1;
                    }
                }
                // Reached only after ShowDialog returns normally, so the loop never repeats after
                // a successful show.
                break;
            }

            // Save the output and set the return value
            strHostname = dlg.m_strHostname;
            // Written back in the same encoding as the input, always one of the two checkbox
            // constants.
            if (dlg.m_bLocalhost)
            {
                lIsLocalhost = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lIsLocalhost = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            strPort = dlg.m_strPort;
            strUser = dlg.m_strLoginName;
            strPassword = dlg.m_strPassword;

            // Any DialogResult not listed, such as Abort or Retry, keeps the default
            // INSTALLSHIELD_NEXT. For example, a Cancel close gives INSTALLSHIELD_CANCEL, and an
            // Ignore close gives INSTALLSHIELD_BACK.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) { iResult = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iResult = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iResult = INSTALLSHIELD_BACK; }

            return iResult;
        }

        #endregion

        #region SQL Server Connection Info dialog

        /// <summary>
        /// Same flow as the host/port/login page, for a SQL Server connection. The server name,
        /// Windows-authentication flag, login and password go into the dialog and come back through
        /// the same ref parameters. lAllowedAuthModes is input only and selects the dialog's
        /// allowed-modes setting.
        /// </summary>
        public int IUCS_ShowDialogSQLServerCnxInfo(
            long iParentWnd,
            string strConfig,
            ref string strSQLServer,
            long lAllowedAuthModes,
            ref long lWinAuth,
            ref string strUser,
            ref string strPassword,
            ref string strErrorMsg)
        {
            int iResult = 0;

            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;

            string strConfig2 = Helper_FixInstallShieldString(strConfig);
            string strSQLServer2 = Helper_FixInstallShieldString(strSQLServer);
            string strUser2 = Helper_FixInstallShieldString(strUser);
            string strPassword2 = Helper_FixInstallShieldString(strPassword);

            DlgSQLServerCnx dlg = null;
            try
            {
                dlg = new DlgSQLServerCnx();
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

            // Same owner handling as the other pages: a handle that is not positive, or that
            // cannot be wrapped, means the page is shown unowned.
            Win32Window iParentWindow = null;
            if (iParentWnd > 0)
            {
                try
                {
                    iParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch { iParentWindow = null; }
            }

            try
            {
                // Duplicates are reported in strErrorMsg but do not stop the page.
                Dictionary<string, string> dictInitData = Helper_ProcessDlgInitData(strConfig2, ref iNumDuplicates);
                if (iNumDuplicates > 0)
                {
                    strErrorMsg = iNumDuplicates + " duplicate config value(s).";
                    // FLOW THROUGH (non-fatal)
                }

                Helper_InitTemplateDlgVars(dlg, dictInitData);

                string strTempValue;

                // handle other dialog-specific options
                if (dictInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                // Here the TEXTBOX1, CHECKBOX1, GROUPBOX1, TEXTBOX2 and TEXTBOX3 captions go into
                // numbered caption fields rather than the named label fields of the
                // host/port/login page. Empty values are applied too.
                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strCheckbox1Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strGroupbox1Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox3Caption = strTempValue;
                }

                // Only the two exact constants select a restricted mode. Any value that matches
                // neither, zero included, falls through to WindowsAndSQL. For example,
                // ALLOWED_SQL_SERVER_AUTH_MODES_SQL_ONLY gives SQLOnly.
                if (lAllowedAuthModes == ALLOWED_SQL_SERVER_AUTH_MODES_WINDOWS_ONLY)
                {
                    dlg.m_eAllowedAuthModes = DlgSQLServerCnx.AllowedAuthModes.WindowsOnly;
                }
                else if (lAllowedAuthModes == ALLOWED_SQL_SERVER_AUTH_MODES_SQL_ONLY)
                {
                    dlg.m_eAllowedAuthModes = DlgSQLServerCnx.AllowedAuthModes.SQLOnly;
                }
                else
                {
                    dlg.m_eAllowedAuthModes = DlgSQLServerCnx.AllowedAuthModes.WindowsAndSQL;
                }

                dlg.m_strSQLServer = strSQLServer2;
                // As with the localhost flag, only RETURN_DATA_CHECKBOX_CHECKED sets
                // m_bUseWinAuth; every other value clears it.
                if (lWinAuth == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bUseWinAuth = true;
                }
                else
                {
                    dlg.m_bUseWinAuth = false;
                }
                dlg.m_strSQLLoginName = strUser2;

                dlg.m_strPassword = strPassword2;

                // Called after the allowed modes and initial values are set; non-zero means
                // failure.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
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

            // The same single retry without an owner as the host/port/login page.
            while (true)
            {
                try
                {
                    if (iParentWindow == null)
                    {
                        dlgResult = dlg.ShowDialog();
                    }
                    else
                    {
                        dlgResult = dlg.ShowDialog(iParentWindow);
                    }
                }
                catch (Exception ex)
                {
                    if (iParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        // Try again, with no parent window
                        iParentWindow = null;
                        continue;
                    }
                    else
                    {
                        strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                        return -1;
                    }
                }
                break;
            }

            // Save the output and set the return value
            strSQLServer = dlg.m_strSQLServer;
            // lWinAuth is normalized to the checked or unchecked constant. The server name, login
            // and password are copied back from the dialog even when the user cancelled.
            if (dlg.m_bUseWinAuth)
            {
                lWinAuth = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lWinAuth = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            strUser = dlg.m_strSQLLoginName;
            strPassword = dlg.m_strPassword;

            // OK maps to NEXT, Cancel to CANCEL and Ignore to BACK; every other result stays NEXT.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) { iResult = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iResult = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iResult = INSTALLSHIELD_BACK; }

            return iResult;
        }

        #endregion

        #region Central Site Config Info dialog

        /// <summary>
        /// Shows the central-site configuration page. It takes only a port, user and password, with
        /// no address, and returns them through the ref parameters after the dialog closes. Two
        /// explanation texts and four textbox captions can be set from the config.
        /// </summary>
        public int IUCS_ShowDialogCentralSiteConfig(
            long iParentWnd,
            string strConfig,
            ref string strPort,
            ref string strUser,
            ref string strPassword,
            ref string strErrorMsg)
        {
            int iResult = 0;

            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;

            string strConfig2 = Helper_FixInstallShieldString(strConfig);
            string strPort2 = Helper_FixInstallShieldString(strPort);
            string strUser2 = Helper_FixInstallShieldString(strUser);
            string strPassword2 = Helper_FixInstallShieldString(strPassword);

            DlgCentralSiteConfig dlg = null;
            try
            {
                dlg = new DlgCentralSiteConfig();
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

            // A non-positive or unwrappable handle leaves the page unowned rather than failing it.
            Win32Window iParentWindow = null;
            if (iParentWnd > 0)
            {
                try
                {
                    iParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch { iParentWindow = null; }
            }

            try
            {
                // A duplicate count is noted in strErrorMsg and does not stop the page.
                Dictionary<string, string> dictInitData = Helper_ProcessDlgInitData(strConfig2, ref iNumDuplicates);
                if (iNumDuplicates > 0)
                {
                    strErrorMsg = iNumDuplicates + " duplicate config value(s).";
                    // FLOW THROUGH (non-fatal)
                }

                Helper_InitTemplateDlgVars(dlg, dictInitData);

                string strTempValue;

                // handle other dialog-specific options
                if (dictInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_EXPLANATION2, out strTempValue))
                {
                    dlg.m_strExplanation2 = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox3Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox4Caption = strTempValue;
                }

                // The initial port, user and password are the cleaned copies of the ref inputs.
                dlg.m_strPort = strPort2;

                dlg.m_strUser = strUser2;

                dlg.m_strPassword = strPassword2;

                // Unlike the caption keys, the mismatch message-box title and text are applied
                // only when non-empty. An empty config entry keeps the dialog's own text instead
                // of blanking it.
                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_TITLE1, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMismatchMsgBoxTitle = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG1, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMismatchErrMsg = strTempValue;
                }

                // Non-zero means initialization failed; the dialog's message is appended.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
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

            // Retries once without an owner when the owned show throws with that code.
            while (true)
            {
                try
                {
                    if (iParentWindow == null)
                    {
                        dlgResult = dlg.ShowDialog();
                    }
                    else
                    {
                        dlgResult = dlg.ShowDialog(iParentWindow);
                    }
                }
                catch (Exception ex)
                {
                    if (iParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        // Try again, with no parent window
                        iParentWindow = null;
                        continue;
                    }
                    else
                    {
                        strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                        return -1;
                    }
                }
                break;
            }

            // Save the output and set the return value
            strPort = dlg.m_strPort;

            // Port, user and password are copied back as the dialog holds them; this page has no
            // flag to normalize.
            strUser = dlg.m_strUser;

            strPassword = dlg.m_strPassword;

            // OK maps to NEXT, Cancel to CANCEL and Ignore to BACK; any other result stays NEXT.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) { iResult = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iResult = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iResult = INSTALLSHIELD_BACK; }

            return iResult;
        }

        #endregion

        #region Central Site Connection Info dialog

        /// <summary>
        /// Shows the central-site connection page. It adds an address and a button caption to the
        /// port, user and password of the configuration page. A message-box title and seven message
        /// texts can also be overridden from the config, each stored in a field whose name suggests
        /// the step it belongs to.
        /// </summary>
        public int IUCS_ShowDialogCentralSiteCnxInfo(
            long iParentWnd,
            string strConfig,
            ref string strAddress,
            ref string strPort,
            ref string strUser,
            ref string strPassword,
            ref string strErrorMsg)
        {
            int iResult = 0;

            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;

            string strConfig2 = Helper_FixInstallShieldString(strConfig);
            string strAddress2 = Helper_FixInstallShieldString(strAddress);
            string strPort2 = Helper_FixInstallShieldString(strPort);
            string strUser2 = Helper_FixInstallShieldString(strUser);
            string strPassword2 = Helper_FixInstallShieldString(strPassword);

            DlgCentralSiteCnx dlg = null;
            try
            {
                dlg = new DlgCentralSiteCnx();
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

            // Owner handling matches the other pages: no owner for a non-positive or unwrappable
            // handle.
            Win32Window iParentWindow = null;
            if (iParentWnd > 0)
            {
                try
                {
                    iParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch { iParentWindow = null; }
            }

            try
            {
                // Duplicate keys are reported but do not stop the page.
                Dictionary<string, string> dictInitData = Helper_ProcessDlgInitData(strConfig2, ref iNumDuplicates);
                if (iNumDuplicates > 0)
                {
                    strErrorMsg = iNumDuplicates + " duplicate config value(s).";
                    // FLOW THROUGH (non-fatal)
                }

                Helper_InitTemplateDlgVars(dlg, dictInitData);

                string strTempValue;

                // handle other dialog-specific options
                if (dictInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_EXPLANATION2, out strTempValue))
                {
                    dlg.m_strExplanation2 = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox3Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox4Caption = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_TEXTBOX5_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox5Caption = strTempValue;
                }

                // The BUTTON1 caption is applied whenever present, even if empty.
                if (dictInitData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strTempValue))
                {
                    dlg.m_strButton1Caption = strTempValue;
                }

                // The four initial values are the cleaned ref inputs. They are set before
                // InitDialogInstance, which runs last.
                dlg.m_strAddress = strAddress2;

                dlg.m_strPort = strPort2;

                dlg.m_strUser = strUser2;

                dlg.m_strPassword = strPassword2;

                // The title and MSG1 to MSG7 are each applied only when non-empty. For example, a
                // MSG4 key with an empty value leaves m_strMsgResolvingHostname at the dialog's
                // own value, while a non-empty MSG4 replaces it.
                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_TITLE1, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgBoxTitle = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG1, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgWaitForTest = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG2, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgEnterAddress = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG3, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgEnterPort = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG4, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgResolvingHostname = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG5, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgConnecting = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG6, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgCnxSuccess = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_MSG_BOX_MSG7, out strTempValue) &&
                    strTempValue.Length > 0)
                {
                    dlg.m_strMsgCnxFailed = strTempValue;
                }

                // Non-zero means initialization failed.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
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

            // A single retry without an owner, as in the other methods.
            while (true)
            {
                try
                {
                    if (iParentWindow == null)
                    {
                        dlgResult = dlg.ShowDialog();
                    }
                    else
                    {
                        dlgResult = dlg.ShowDialog(iParentWindow);
                    }
                }
                catch (Exception ex)
                {
                    if (iParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        // Try again, with no parent window
                        iParentWindow = null;
                        continue;
                    }
                    else
                    {
                        strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                        return -1;
                    }
                }
                break;
            }

            // Save the output and set the return value
            strAddress = dlg.m_strAddress;

            // Address, port, user and password are written back whichever button closed the
            // dialog. A -1 return leaves all four as they were passed in.
            strPort = dlg.m_strPort;

            strUser = dlg.m_strUser;

            strPassword = dlg.m_strPassword;

            // OK maps to NEXT, Cancel to CANCEL and Ignore to BACK; anything else stays NEXT.
            iResult = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) { iResult = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iResult = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iResult = INSTALLSHIELD_BACK; }

            return iResult;
        }

        #endregion

        #region Prerequisites dialog

        /// <summary>
        /// Shows the config-driven prerequisites page. Apart from strErrorMsg, it returns nothing
        /// through ref parameters. strPrereqInfo goes to the dialog after cleaning, and
        /// iOverallStatus picks the status enum. Unlike the connection pages, it can return
        /// INSTALLSHIELD_RETRY.
        /// </summary>
        public int IUCS_ShowDialogPrerequisites(
            long iParentWnd,
            string strConfig,
            string strPrereqInfo,
            int iOverallStatus,
            ref string strErrorMsg)
        {
            int iResult = 0;

            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;

            string strConfig2 = Helper_FixInstallShieldString(strConfig);
            string strPrereqInfo2 = Helper_FixInstallShieldString(strPrereqInfo);

            DlgPrerequisites dlg = null;
            try
            {
                dlg = new DlgPrerequisites();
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

            // No owner window for a non-positive or unwrappable handle.
            Win32Window iParentWindow = null;
            if (iParentWnd > 0)
            {
                try
                {
                    iParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch { iParentWindow = null; }
            }

            try
            {
                // Duplicate keys are noted but not fatal. This note can be replaced after the
                // dialog closes if the dialog sets its own message.
                Dictionary<string, string> dictInitData = Helper_ProcessDlgInitData(strConfig2, ref iNumDuplicates);
                if (iNumDuplicates > 0)
                {
                    strErrorMsg = iNumDuplicates + " duplicate config value(s).";
                    // FLOW THROUGH (non-fatal)
                }

                // Template settings come first, then the status and the page-specific keys.
                Helper_InitTemplateDlgVars(dlg, dictInitData);

                // Each PREREQ_STATUS_* constant maps to the matching enum member. Any value that
                // matches none of them is shown as Error, so an unexpected status never looks like
                // success.
                if (iOverallStatus == PREREQ_STATUS_SUCCESS)
                {
                    dlg.m_eOverallStatus = DlgPrerequisites.OverallStatus.Success;
                }
                else if (iOverallStatus == PREREQ_STATUS_INFO)
                {
                    dlg.m_eOverallStatus = DlgPrerequisites.OverallStatus.Info;
                }
                else if (iOverallStatus == PREREQ_STATUS_WARNING)
                {
                    dlg.m_eOverallStatus = DlgPrerequisites.OverallStatus.Warning;
                }
                else if (iOverallStatus == PREREQ_STATUS_ERROR)
                {
                    dlg.m_eOverallStatus = DlgPrerequisites.OverallStatus.Error;
                }
                else
                {
                    dlg.m_eOverallStatus = DlgPrerequisites.OverallStatus.Error;
                }

                string strTempValue;

                // handle other dialog-specific options
                if (dictInitData.TryGetValue(INIT_OPTION_HEADING2, out strTempValue))
                {
                    dlg.m_strHeading = strTempValue;
                }

                if (dictInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                // The prerequisite details are not parsed here; the cleaned text is handed to the
                // dialog as it is.
                dlg.m_strPrereqInfo = strPrereqInfo2;

                // BUTTON1 supplies the text stored in m_strRevalidateButtonCaption.
                if (dictInitData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strTempValue))
                {
                    dlg.m_strRevalidateButtonCaption = strTempValue;
                }

                // Non-zero means initialization failed; the dialog's message is appended.
                iResult = dlg.InitDialogInstance();
                if (iResult != 0)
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

            // A single retry without an owner, as in the other methods.
            while (true)
            {
                try
                {
                    if (iParentWindow == null)
                    {
                        dlgResult = dlg.ShowDialog();
                    }
                    else
                    {
                        dlgResult = dlg.ShowDialog(iParentWindow);
                    }
                }
                catch (Exception ex)
                {
                    if (iParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        // Try again, with no parent window
                        iParentWindow = null;
                        continue;
                    }
                    else
                    {
                        strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                        return -1;
                    }
                }
                break;
            }

            // Note that dlg.m_strErrorMsg may have been
            // set during the dialog, for example if any
            // errors occurred when fetching prerequisite status
            // at that time.  If that is the case, return
            // that information to InstallShield.
            if (!string.IsNullOrEmpty(dlg.m_strErrorMsg))
            {
                // A null or empty dialog message leaves strErrorMsg as it was, including any
                // duplicate-config note.
                strErrorMsg = dlg.m_strErrorMsg;
            }
            // At this point, the status provided during
            // initialization (which was used to color the
            // dialog image and message) is no longer used.

            iResult = INSTALLSHIELD_NEXT;
            // Retry maps to INSTALLSHIELD_RETRY, which the connection pages never return. Any
            // result other than OK, Cancel, Ignore or Retry still gives INSTALLSHIELD_NEXT.
            if (dlgResult == DialogResult.OK) { iResult = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iResult = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iResult = INSTALLSHIELD_BACK; }
            if (dlgResult == DialogResult.Retry) { iResult = INSTALLSHIELD_RETRY; }

            return iResult;
        }

        /// <summary>
        /// Prerequisites page that takes the window title, dialog title, header and explanation as
        /// separate arguments instead of a config string. No duplicate counting or template helper
        /// is involved. The overall status reaches DlgPrereq_Old as a lowercase string rather than
        /// an enum.
        /// </summary>
        public int IUCS_ShowDialogPrerequisites_Old(
            long iParentWnd,
            string strWndTitle, string strDlgTitle, int iOverallStatus,
            string strHeader, string strExplanation, string strPrereqInfo,
            ref string strErrorMsg)
        {
            int iResult = 0;

            DialogResult dlgResult = DialogResult.Ignore;

            // All five string inputs are cleaned before any is assigned to the dialog.
            string strWndTitle2 = Helper_FixInstallShieldString(strWndTitle);
            string strDlgTitle2 = Helper_FixInstallShieldString(strDlgTitle);
            string strHeader2 = Helper_FixInstallShieldString(strHeader);
            string strExplanation2 = Helper_FixInstallShieldString(strExplanation);
            string strPrereqInfo2 = Helper_FixInstallShieldString(strPrereqInfo);

            DlgPrereq_Old dlg = null;
            try
            {
                dlg = new DlgPrereq_Old();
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

            // A non-positive or unwrappable handle leaves the page unowned.
            Win32Window iParentWindow = null;
            if (iParentWnd > 0)
            {
                try
                {
                    iParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch { iParentWindow = null; }
            }

            // strDlgTitle2 goes into m_strDlgInstanceID, and the window title into
            // m_strWindowTitle.
            dlg.m_strWindowTitle = strWndTitle2;
            dlg.m_strDlgInstanceID = strDlgTitle2;

            // The status constants become "success", "info", "warning" or "error". Any value that
            // matches none of them becomes "error".
            if (iOverallStatus == PREREQ_STATUS_SUCCESS)
            {
                dlg.m_strOverallStatus = "success";
            }
            else if (iOverallStatus == PREREQ_STATUS_INFO)
            {
                dlg.m_strOverallStatus = "info";
            }
            else if (iOverallStatus == PREREQ_STATUS_WARNING)
            {
                dlg.m_strOverallStatus = "warning";
            }
            else if (iOverallStatus == PREREQ_STATUS_ERROR)
            {
                dlg.m_strOverallStatus = "error";
            }
            else
            {
                dlg.m_strOverallStatus = "error";
            }

            dlg.m_strHeader = strHeader2;
            dlg.m_strExplanation = strExplanation2;
            dlg.m_strPrereqInfo = strPrereqInfo2;

            // These assignments and InitDialogInstance run outside any try block, so an exception
            // here reaches the caller instead of becoming -1. On a non-zero result, the dialog's
            // message is returned without the prefix the other methods add.
            iResult = dlg.InitDialogInstance();
            if (iResult != 0)
            {
                strErrorMsg = dlg.m_strErrorMsg;
                return -1;
            }

            // A single retry without an owner when the owned show throws with that code.
            while (true)
            {
                try
                {
                    if (iParentWindow == null)
                    {
                        dlgResult = dlg.ShowDialog();
                    }
                    else
                    {
                        dlgResult = dlg.ShowDialog(iParentWindow);
                    }
                }
                catch (Exception ex)
                {
                    if (iParentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        // Try again, with no parent window
                        iParentWindow = null;
                        continue;
                    }
                    else
                    {
                        strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                        return -1;
                    }
                }
                break;
            }

            // Note that dlg.m_strErrorMsg may have been
            // set during the dialog, for example if any
            // errors occurred when fetching prerequisite status
            // at that time.  If that is the case, return
            // that information to InstallShield.
            if (!string.IsNullOrEmpty(dlg.m_strErrorMsg))
            {
                // A null or empty dialog message leaves strErrorMsg unchanged.
                strErrorMsg = dlg.m_strErrorMsg;
            }
            // At this point, the status provided during
            // initialization (which was used to color the
            // dialog image and message) is no longer used.

            iResult = INSTALLSHIELD_NEXT;
            // The same mapping as the config-driven prerequisites page, Retry included; any other
            // result stays NEXT.
            if (dlgResult == DialogResult.OK) { iResult = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iResult = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iResult = INSTALLSHIELD_BACK; }
            if (dlgResult == DialogResult.Retry) { iResult = INSTALLSHIELD_RETRY; }

            return iResult;
        }
        #endregion
    }
}
