/*
 * Each public method here shows one modal dialog on behalf of an installer script and passes the
 * user's choices back through ref parameters. Every method follows the same order: it runs the
 * incoming strings through Helper_FixInstallShieldString, creates the dialog, and wraps the
 * optional parent handle as an owner window. It then parses the config string into a key/value
 * dictionary, copies captions and current values into the dialog's fields, and calls
 * InitDialogInstance before ShowDialog. After the dialog closes, the dialog's fields are copied
 * back and the DialogResult is mapped to a navigation code. Any failure returns -1 with a text in
 * strErrorMsg.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        /// <summary>
        /// Shows the gateway dialog, which offers three certificate choices plus an interface and
        /// port. The choices are an existing certificate file with its password, a self-signed
        /// certificate, or no change. Returns a navigation code, or -1 with strErrorMsg set. On any
        /// -1 return, the other ref parameters are left exactly as the caller passed them, because
        /// they are only written after the dialog closes.
        /// </summary>
        public int IUCS_ShowDialogGatewayConfiguration(
            long        iParentWnd, 
            string      strConfig,
            ref long    lSelectedOption,
            ref string  strExistingCertFile,
            ref string  strExistingCertPassword,
            string      strInterfaces,
            ref string  strInterface,
            ref string  strPort,
            ref string  strErrorMsg
            )
        {
            // iRet serves two purposes in turn: first it holds the status from InitDialogInstance,
            // then the navigation code that is returned.
            int iRet = 0;
            // Filled through ref by Helper_ProcessDlgInitData with the number of repeated keys it
            // met while parsing strConfig.
            int iNumDuplicates = 0;
            // This initial value never reaches the result mapping below, because the show loop is
            // left only by break after an assignment or by return.
            DialogResult dlgResult = DialogResult.Ignore;
            
            // Every incoming string is converted once, up front. The dialog only ever sees these
            // converted copies, and the caller's ref strings stay untouched until the write-back
            // after ShowDialog.
            string                              strConfigConverted                  = Helper_FixInstallShieldString(strConfig);
            string                              strExistingCertFileConverted        = Helper_FixInstallShieldString(strExistingCertFile);
            string                              strExistingCertPasswordConverted    = Helper_FixInstallShieldString(strExistingCertPassword);
            string                              strInterfacesConverted              = Helper_FixInstallShieldString(strInterfaces);
            string                              strInterfaceConverted               = Helper_FixInstallShieldString(strInterface);
            string                              strPortConverted                    = Helper_FixInstallShieldString(strPort);
            DlgGatewayConfiguration             dlgGatewayConfiguration             = null;
	        Win32Window                         dlgParentWindow                     = null;

            try
            {
                // Construction has its own try, so an exception thrown by the dialog constructor
                // is reported with a message distinct from initialization or display failures.
                dlgGatewayConfiguration = new DlgGatewayConfiguration();
                if (dlgGatewayConfiguration == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;
                }
            }
            catch (Exception e)
            {
                // e.ToString() includes the exception type, message and stack trace, so the caller
                // receives the full text rather than just the message.
                strErrorMsg = "Exception occurred when creating dialog object: " + e.ToString();
                return -1;
            }

            dlgParentWindow = null;
            // Only a positive handle is wrapped. A value of 0 or a negative value means the dialog
            // is shown without an owner.
            if (iParentWnd > 0)
            {
                try
                {
                    // Win32Window wraps the raw handle so it can be passed to the
                    // ShowDialog(IWin32Window) overload as the owner.
                    dlgParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    // Failing to wrap the handle is not fatal. The dialog simply falls back to
                    // being shown without an owner.
                    dlgParentWindow = null;
                }
            }

            try
            {
                // strConfig becomes a dictionary of option keys to values. Each TryGetValue below
                // reads one key from it.
                Dictionary<string, string>      dictConfig = Helper_ProcessDlgInitData(strConfigConverted, ref iNumDuplicates);
                string                          strValue;

                // Duplicates are only a warning. The message is set but the method continues, and
                // it can still return a normal navigation code. Callers therefore have to inspect
                // strErrorMsg even on success; for example, 2 repeats yield "2 duplicate config
                // value(s).".
                if (iNumDuplicates > 0) { strErrorMsg = iNumDuplicates + " duplicate config value(s)."; }
                
                // The settings shared by all template dialogs are applied first. The
                // dialog-specific keys are read afterwards.
                Helper_InitTemplateDlgVars(dlgGatewayConfiguration, dictConfig);

                // ---------------- custom dialog config ---------------- 

                if (dictConfig.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))                  { dlgGatewayConfiguration.m_strExplanation = strValue; }
                // Each optional key is copied only when it is present. An absent key leaves
                // whatever default the dialog class already holds.
                if (dictConfig.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))            { dlgGatewayConfiguration.m_strCertOptionsCaption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))               { dlgGatewayConfiguration.m_strExistingCertOptionCaption = strValue; }
                // The maximum length is forwarded as the raw string from the config. It is not
                // parsed or range-checked here.
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strValue))          { dlgGatewayConfiguration.m_strExistingCertTextboxMaxLength = strValue; }
                // Current values, unlike captions, are assigned unconditionally. An empty string
                // from the caller therefore replaces any preset in the dialog.
                dlgGatewayConfiguration.m_strExistingCertFile = strExistingCertFileConverted;
                if (dictConfig.TryGetValue(INIT_OPTION_FILE_BROWSE_FILTER1, out strValue))          { dlgGatewayConfiguration.m_strExistingCertBrowseFilter = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out strValue))              { dlgGatewayConfiguration.m_strBrowseButtonCaption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))             { dlgGatewayConfiguration.m_strExistingCertPasswordCaption = strValue; }
                dlgGatewayConfiguration.m_strExistingCertPassword = strExistingCertPasswordConverted;
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))               { dlgGatewayConfiguration.m_strSelfSignedCertOptionCaption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out strValue))           { dlgGatewayConfiguration.m_strSelfSignedCertOptionDescription = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO3_CAPTION, out strValue))               { dlgGatewayConfiguration.m_strNoChangesOptionCaption = strValue; }
                // Maps the caller's numeric option to the dialog enum. RETURN_DATA_OPTION1 selects
                // Existing and RETURN_DATA_OPTION2 selects SelfSigned. Every other value,
                // including RETURN_DATA_OPTION3 or any unexpected number, selects NoChanges.
                if (lSelectedOption == RETURN_DATA_OPTION1)                                         { dlgGatewayConfiguration.m_eSelectedOption = DlgGatewayConfiguration.SelectedOption.Existing; }
                else if (lSelectedOption == RETURN_DATA_OPTION2)                                    { dlgGatewayConfiguration.m_eSelectedOption = DlgGatewayConfiguration.SelectedOption.SelfSigned; }
                else                                                                                { dlgGatewayConfiguration.m_eSelectedOption = DlgGatewayConfiguration.SelectedOption.NoChanges; }
                // The interface group's captions are read the same way as the certificate captions
                // above.
                if (dictConfig.TryGetValue(INIT_OPTION_GROUPBOX2_CAPTION, out strValue))            { dlgGatewayConfiguration.m_strInterfaceOptionsCaption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_COMBOBOX1_CAPTION, out strValue))            { dlgGatewayConfiguration.m_strInterfaceCaption = strValue; }
                // The interface list arrives as one '|'-separated string. For example,
                // "eth0||eth1|" splits into "eth0", "", "eth1" and "", and only the two non-empty
                // names are appended. An empty input skips the loop and adds nothing.
                if (strInterfacesConverted.Length > 0) 
                { 
                    foreach (string currItem in strInterfacesConverted.Split('|'))
                    {
                        if (currItem.Length > 0) { dlgGatewayConfiguration.m_listInterfaces.Add(currItem); }
                    }
                }
                // The preselected interface is passed through as given. It is not checked against
                // the list built above.
                dlgGatewayConfiguration.m_strInterface = strInterfaceConverted;
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strValue))             { dlgGatewayConfiguration.m_strPortCaption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strValue))          { dlgGatewayConfiguration.m_strPortMaxLength = strValue; }
                // The port stays a string here. Any numeric check belongs to the dialog.
                dlgGatewayConfiguration.m_strPort = strPortConverted;

                // ---------------- end custom dialog config ---------------- 
                
                iRet = dlgGatewayConfiguration.InitDialogInstance();
                // InitDialogInstance has to run after all fields are set and before ShowDialog. A
                // nonzero status forwards the dialog's own m_strErrorMsg, which replaces any
                // duplicate-key warning set earlier.
                if (iRet != 0) 
                {
                    strErrorMsg = "Dialog initialization failed: " + dlgGatewayConfiguration.m_strErrorMsg; 
                    return -1; 
                }
            }
            catch (Exception e)
            {
                // A single catch covers parsing, the shared template helper, the field copies and
                // InitDialogInstance.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }
            
            // The loop runs at most twice. The first attempt uses the owner window. If that
            // attempt throws an exception whose text contains "0x80004005", the owner is dropped
            // and the dialog is shown again without one. With the owner now null, a second failure
            // falls through to the error return.
            while (true)
            {
                try
                {
                    // ShowDialog blocks until the user closes the dialog, and its result drives
                    // the navigation code below.
                    if (dlgParentWindow == null) { dlgResult = dlgGatewayConfiguration.ShowDialog(); }
                    else { dlgResult = dlgGatewayConfiguration.ShowDialog(dlgParentWindow); }
                    break;
                }
                catch (Exception e)
                {
                    // The match is made against e.ToString(), which also includes the text of
                    // inner exceptions, so the code is found wherever it appears in the chain.
                    if ((dlgParentWindow != null) && (e.ToString().Contains("0x80004005")))
                    {
                        dlgParentWindow = null;
                        continue;
                    }
                    // Any other exception, or any failure while no owner is set, ends the call
                    // with -1.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }
            }

            // Reverse mapping: Existing gives OPTION1, SelfSigned gives OPTION2, and anything else
            // gives OPTION3. These outputs are written whichever button closed the dialog, so the
            // caller also receives edited values after Cancel or Back.
            if (dlgGatewayConfiguration.m_eSelectedOption == DlgGatewayConfiguration.SelectedOption.Existing) { lSelectedOption = RETURN_DATA_OPTION1; }
            else if (dlgGatewayConfiguration.m_eSelectedOption == DlgGatewayConfiguration.SelectedOption.SelfSigned) { lSelectedOption = RETURN_DATA_OPTION2; }
            else { lSelectedOption = RETURN_DATA_OPTION3; }
            // Values are copied straight from the dialog fields. They are not passed back through
            // Helper_FixInstallShieldString.
            strExistingCertFile = dlgGatewayConfiguration.m_strExistingCertFile;
            strExistingCertPassword = dlgGatewayConfiguration.m_strExistingCertPassword;
            strInterface = dlgGatewayConfiguration.m_strInterface;
            strPort = dlgGatewayConfiguration.m_strPort;

            // this corresponds to the values in Items array of the "Feature_Function" list box found in setup.rul and used as return value of Cust_GetDlgStatus
            iRet = INSTALLSHIELD_NEXT;
            // The preset NEXT also covers any DialogResult not listed, such as Abort or None.
            // Traced: OK gives NEXT, Cancel gives CANCEL, and Ignore gives BACK.
            if (dlgResult == DialogResult.OK) { iRet = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iRet = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iRet = INSTALLSHIELD_BACK; }

            // A non-negative navigation code here means the dialog was shown and closed.
            // strErrorMsg may still carry the duplicate-key warning.
            return iRet;
        }

        /// <summary>
        /// Shows a three-option certificate dialog. Option 1 carries a new certificate name, option
        /// 2 a selection from a supplied list of existing certificates, and option 3 a certificate
        /// file path. Returns a navigation code, or -1 with strErrorMsg set. On -1, none of the
        /// other ref parameters are written.
        /// </summary>
        public int IUCS_ShowDialogCertificate(
            long        iParentWnd, 
            string      strConfig,
            ref long    lSelectedOption,
            string      strExistingCerts,
            string      strItemDetailsSeparator,
	        ref string	strSelectedCertID,
	        ref string	strNewCertName,
            ref string	strCertFile,
	        ref string	strErrorMsg
            )
        {
            // As in the gateway method, iRet first holds the init status and then the navigation
            // code.
            int iRet = 0;
            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;
           
            string              strConfigConverted                  = Helper_FixInstallShieldString(strConfig);
            // The list of existing certificates is converted but otherwise handed to the dialog as
            // one string. Splitting it is left to the dialog.
            string              strExistingCertsConverted           = Helper_FixInstallShieldString(strExistingCerts);
            // Only the first character of this converted separator is used further down.
            string              strItemDetailsSeparatorConverted    = Helper_FixInstallShieldString(strItemDetailsSeparator);
            string              strSelectedCertIDConverted          = Helper_FixInstallShieldString(strSelectedCertID);
            string              strNewCertNameConverted             = Helper_FixInstallShieldString(strNewCertName);
            string              strCertFileConverted                = Helper_FixInstallShieldString(strCertFile);
            DlgCertificate      dlgCertificate                      = null;
	        Win32Window         dlgParentWindow                     = null;

            try
            {
                // Construction failures are reported separately from initialization and display
                // failures.
                dlgCertificate = new DlgCertificate();
                if (dlgCertificate == null)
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

            dlgParentWindow = null;
            // A zero or negative handle means no owner window is used.
            if (iParentWnd > 0)
            {
                try
                {
                    // The wrapped handle is used only as the owner passed to ShowDialog.
                    dlgParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    dlgParentWindow = null;
                }
            }
    
            try
            {
                // Parses the config string into a dictionary; repeated keys are counted into
                // iNumDuplicates.
                Dictionary<string, string>      dictConfig = Helper_ProcessDlgInitData(strConfigConverted, ref iNumDuplicates);
                string                          strValue;

                // This is a non-fatal warning that survives to a successful return unless
                // InitDialogInstance fails and overwrites it.
                if (iNumDuplicates > 0) { strErrorMsg = iNumDuplicates + " duplicate config value(s)."; }

                // The shared template settings go in before the certificate-specific keys below.
                Helper_InitTemplateDlgVars(dlgCertificate, dictConfig);

                // ---------------- custom dialog config ---------------- 

                if (dictConfig.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))                  { dlgCertificate.m_strExplanation = strValue; }
                // Optional keys are copied only when present; otherwise the dialog keeps its own
                // defaults.
                if (dictConfig.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))            { dlgCertificate.m_strOptionsHeading = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))               { dlgCertificate.m_strOption1Caption = strValue; }
                // The hide flag is set only when the value equals "True" ignoring case. "TRUE" or
                // "true" hides the textbox, while "1", "yes" or "False" leave the field untouched.
                // This code never sets the flag back to false.
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_TEXTBOX1, out strValue))                { if (String.Compare(strValue, "True", true) == 0) dlgCertificate.m_bHideOption1Textbox = true; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))           { dlgCertificate.m_strOption1Description = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))             { dlgCertificate.m_strOption1TextboxCaption = strValue; }
                // The new certificate name becomes option 1's current text, assigned even when
                // empty.
                dlgCertificate.m_strOption1Selection = strNewCertNameConverted;
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))               { dlgCertificate.m_strOption2Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_BUTTON2_CAPTION, out strValue))              { dlgCertificate.m_strOption2ButtonCaption = strValue; }
                // The existing-certificate string and the preselected ID are both assigned
                // unconditionally. Matching the ID against the items happens inside the dialog.
                dlgCertificate.m_strOption2Items = strExistingCertsConverted;
                dlgCertificate.m_strOption2SelectedItem = strSelectedCertIDConverted;
                // The dialog takes a single char, so only the first character is kept. For
                // example, "|;" yields '|'. A null or empty separator leaves the dialog's default
                // separator in place.
                if (!String.IsNullOrEmpty(strItemDetailsSeparatorConverted))                        { dlgCertificate.cComboBoxItemDetailsSeparator = strItemDetailsSeparatorConverted[0]; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO3_CAPTION, out strValue))               { dlgCertificate.m_strOption3Caption = strValue; }
                // Same case-insensitive "True" test as for textbox 1, here applied to option 3's
                // textbox.
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_TEXTBOX3, out strValue))                { if (String.Compare(strValue, "True", true) == 0) dlgCertificate.m_bHideOption3Textbox = true; }
                // The maximum length is forwarded as the unparsed config string.
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX3_MAX_LENGTH, out strValue))          { dlgCertificate.m_strOption3MaxLength = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_BUTTON3_CAPTION, out strValue))              { dlgCertificate.m_strOption3ButtonCaption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_FILE_BROWSE_FILTER3, out strValue))          { dlgCertificate.m_strOption3FileFilter = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO3_DESCRIPTION, out strValue))           { dlgCertificate.m_strOption3Description = strValue; }
                // The certificate file path becomes option 3's current value.
                dlgCertificate.m_strOption3Selection = strCertFileConverted;
                // OPTION1 maps to Option1 and OPTION2 to Option2. Every other incoming value maps
                // to Option3.
                if (lSelectedOption == RETURN_DATA_OPTION1)                                         { dlgCertificate.m_eSelectedOption = DlgCertificate.SelectedOption.Option1; }
                else if (lSelectedOption == RETURN_DATA_OPTION2)                                    { dlgCertificate.m_eSelectedOption = DlgCertificate.SelectedOption.Option2; }
                else                                                                                { dlgCertificate.m_eSelectedOption = DlgCertificate.SelectedOption.Option3; }

                // ---------------- end custom dialog config ---------------- 

                iRet = dlgCertificate.InitDialogInstance();
                // InitDialogInstance validates the fields just set. A nonzero status returns -1
                // with the dialog's own error text.
                if (iRet != 0) { strErrorMsg = "Dialog initialization failed: " + dlgCertificate.m_strErrorMsg;  return -1; }
            }
            catch (Exception e)
            {
                // Catches exceptions from parsing, the shared helper, the assignments and
                // InitDialogInstance.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // The try statement is the whole loop body. As above, there is at most one retry
            // without an owner when the exception text contains "0x80004005".
            while (true)
                try
                {
                    // Without an owner, ShowDialog is called with no arguments.
                    if (dlgParentWindow == null) { dlgResult = dlgCertificate.ShowDialog(); }
                    else { dlgResult = dlgCertificate.ShowDialog(dlgParentWindow); }
                    break;
                }
                catch (Exception e)
                {
                    // This retry applies only while an owner is still set. Once it is null, the
                    // next failure reaches the error return.
                    if ((dlgParentWindow != null) && (e.ToString().Contains("0x80004005")))
                    {
                        dlgParentWindow = null;
                        continue;
                    }
                    // The full exception text is reported and the method returns -1 before any ref
                    // output is written.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

            // All three values are written back regardless of which option is selected. The caller
            // has to use lSelectedOption to decide which one applies.
            strNewCertName = dlgCertificate.m_strOption1Selection;
            strSelectedCertID = dlgCertificate.m_strOption2SelectedItem;
            strCertFile = dlgCertificate.m_strOption3Selection;
            // Option1 gives OPTION1, Option2 gives OPTION2, and anything else gives OPTION3.
            if (dlgCertificate.m_eSelectedOption == DlgCertificate.SelectedOption.Option1) { lSelectedOption = RETURN_DATA_OPTION1; }
            else if (dlgCertificate.m_eSelectedOption == DlgCertificate.SelectedOption.Option2) { lSelectedOption = RETURN_DATA_OPTION2; }
            else { lSelectedOption = RETURN_DATA_OPTION3; }

            // this corresponds to the values in Items array of the "Feature_Function" list box found in setup.rul and used as return value of Cust_GetDlgStatus
            iRet = INSTALLSHIELD_NEXT;
            // The default NEXT covers any result other than OK, Cancel and Ignore. For example,
            // Cancel gives CANCEL.
            if (dlgResult == DialogResult.OK) { iRet = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iRet = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iRet = INSTALLSHIELD_BACK; }
            
            return iRet;
        }

        /// <summary>
        /// Shows a two-option certificate dialog. Option 2 picks from a supplied list of existing
        /// certificates; option 1 has no value field of its own. Only the selected ID and the
        /// option number are returned. Returns -1 with strErrorMsg set on failure.
        /// </summary>
        public int IUCS_ShowDialogCertificate2(
            long        iParentWnd, 
            string      strConfig,
            ref long    lSelectedOption,
            string      strExistingCerts,
            string      strItemDetailsSeparator,
	        ref string	strSelectedCertID,
	        ref string	strErrorMsg
            )
        {
            // Same two-stage use of iRet as in the other methods.
            int iRet = 0;
            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;
           
            string              strConfigConverted                  = Helper_FixInstallShieldString(strConfig);
            // Existing certificates and the preselected ID are converted here and later assigned
            // without further checks.
            string              strExistingCertsConverted           = Helper_FixInstallShieldString(strExistingCerts);
            string              strItemDetailsSeparatorConverted    = Helper_FixInstallShieldString(strItemDetailsSeparator);
            string              strSelectedCertIDConverted          = Helper_FixInstallShieldString(strSelectedCertID);
            DlgCertificate2     dlgCertificate2                     = null;
	        Win32Window         dlgParentWindow                     = null;

            try
            {
                // Construction is wrapped separately, so constructor exceptions get their own
                // message.
                dlgCertificate2 = new DlgCertificate2();
                if (dlgCertificate2 == null)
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
            
            dlgParentWindow = null;
            // Only a positive parent handle is wrapped as the owner.
            if (iParentWnd > 0)
            {
                try
                {
                    dlgParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    dlgParentWindow = null;
                }
            }

            try
            {
                // Config parsing; duplicates are counted but do not stop the call.
                Dictionary<string, string>      dictConfig = Helper_ProcessDlgInitData(strConfigConverted, ref iNumDuplicates);
                string                          strValue;

                // The warning can remain in strErrorMsg after a successful return.
                if (iNumDuplicates > 0) { strErrorMsg = iNumDuplicates + " duplicate config value(s)."; }
                
                // Shared template settings are applied before the keys below.
                Helper_InitTemplateDlgVars(dlgCertificate2, dictConfig);

                // ---------------- custom dialog config ---------------- 

                if (dictConfig.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))                  { dlgCertificate2.m_strExplanation = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))               { dlgCertificate2.m_strOption1Caption = strValue; }
                // Same case-insensitive "True" rule as in the three-option dialog; any other value
                // leaves the flag as it is.
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_TEXTBOX1, out strValue))                { if (String.Compare(strValue, "True", true) == 0) dlgCertificate2.m_bHideOption1Textbox = true; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))           { dlgCertificate2.m_strOption1Description = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))               { dlgCertificate2.m_strOption2Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_BUTTON2_CAPTION, out strValue))              { dlgCertificate2.m_strOption2ButtonCaption = strValue; }
                // The item string goes to the dialog undivided. The dialog also resolves the
                // preselected ID against it.
                dlgCertificate2.m_strOption2Items = strExistingCertsConverted;
                dlgCertificate2.m_strOption2SelectedItem = strSelectedCertIDConverted;
                // Only the separator's first character is used; null or empty keeps the dialog's
                // default.
                if (!String.IsNullOrEmpty(strItemDetailsSeparatorConverted))                        { dlgCertificate2.cComboBoxItemDetailsSeparator = strItemDetailsSeparatorConverted[0]; }
                // Only OPTION1 selects Option1. Any other value, including OPTION3, selects
                // Option2.
                if (lSelectedOption == RETURN_DATA_OPTION1)                                         { dlgCertificate2.m_eSelectedOption = DlgCertificate2.SelectedOption.Option1; }
                else                                                                                { dlgCertificate2.m_eSelectedOption = DlgCertificate2.SelectedOption.Option2; }
                // The hyperlink caption key supplies the dialog's m_strFooter text.
                if (dictConfig.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out strValue))            { dlgCertificate2.m_strFooter = strValue; }

                // ---------------- end custom dialog config ---------------- 

                iRet = dlgCertificate2.InitDialogInstance();
                // A nonzero init status forwards the dialog's m_strErrorMsg and returns -1.
                if (iRet != 0) { strErrorMsg = "Dialog initialization failed: " + dlgCertificate2.m_strErrorMsg;  return -1; }
            }
            catch (Exception e)
            {
                // Covers exceptions thrown anywhere in configuration or InitDialogInstance.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // At most two show attempts; the second runs without an owner and only after the
            // "0x80004005" match.
            while (true)
                try
                {
                    if (dlgParentWindow == null) { dlgResult = dlgCertificate2.ShowDialog(); }
                    else { dlgResult = dlgCertificate2.ShowDialog(dlgParentWindow); }
                    break;
                }
                catch (Exception e)
                {
                    // The retry requires both an owner still being set and the code appearing in
                    // the full exception text.
                    if ((dlgParentWindow != null) && (e.ToString().Contains("0x80004005")))
                    {
                        dlgParentWindow = null;
                        continue;
                    }
                    // On this path the ref outputs are not written.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

            // The selected ID is written back even when option 1 is chosen, so it may hold a stale
            // or preselected value.
            strSelectedCertID = dlgCertificate2.m_strOption2SelectedItem;
            // Two-way reverse mapping: Option1 gives OPTION1, and everything else gives OPTION2.
            if (dlgCertificate2.m_eSelectedOption == DlgCertificate2.SelectedOption.Option1) { lSelectedOption = RETURN_DATA_OPTION1; }
            else { lSelectedOption = RETURN_DATA_OPTION2; }

            // this corresponds to the values in Items array of the "Feature_Function" list box found in setup.rul and used as return value of Cust_GetDlgStatus
            iRet = INSTALLSHIELD_NEXT;
            // Results other than OK, Cancel and Ignore keep the preset NEXT.
            if (dlgResult == DialogResult.OK) { iRet = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iRet = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iRet = INSTALLSHIELD_BACK; }
            
            return iRet;
        }

        /// <summary>
        /// Shows a two-option certificate dialog in which option 2 holds a certificate file and a
        /// second value, supplied from strCertPass. strNewCertName is converted but not passed to
        /// the dialog or written back. Returns a navigation code, or -1 with strErrorMsg set.
        /// </summary>
        public int IUCS_ShowDialogCertificate3(
            long        iParentWnd, 
            string      strConfig,
            ref long    lSelectedOption,
            ref string	strNewCertName,
            ref string	strCertFile,
	        ref string	strCertPass,
	        ref string	strErrorMsg
            )
        {
            // Same two-stage use of iRet as in the other methods.
            int iRet = 0;
            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;
           
            string              strConfigConverted      = Helper_FixInstallShieldString(strConfig);
            // The password is converted like the other strings and later becomes option 2's second
            // value.
            string              strCertPassConverted    = Helper_FixInstallShieldString(strCertPass);
            string              strNewCertNameConverted = Helper_FixInstallShieldString(strNewCertName);
            string              strCertFileConverted    = Helper_FixInstallShieldString(strCertFile);
            DlgCertificate3     dlgCertificate3         = null;
	        Win32Window         dlgParentWindow         = null;

            try
            {
                // Construction is isolated so constructor exceptions get their own message.
                dlgCertificate3 = new DlgCertificate3();
                if (dlgCertificate3 == null)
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

            dlgParentWindow = null;
            // A zero or negative handle means the dialog is shown without an owner.
            if (iParentWnd > 0)
            {
                try
                {
                    dlgParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    dlgParentWindow = null;
                }
            }
    
            try
            {
                // Config parsing with duplicate counting, as in the other dialogs.
                Dictionary<string, string>      dictConfig = Helper_ProcessDlgInitData(strConfigConverted, ref iNumDuplicates);
                string                          strValue;

                // This is a warning only; processing continues.
                if (iNumDuplicates > 0) { strErrorMsg = iNumDuplicates + " duplicate config value(s)."; }
                
                // Shared template settings first, then the dialog-specific keys.
                Helper_InitTemplateDlgVars(dlgCertificate3, dictConfig);

                // ---------------- custom dialog config ---------------- 

                if (dictConfig.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))                  { dlgCertificate3.m_strExplanation = strValue; }
                // Each key is copied only when present; absent keys keep the dialog's defaults.
                if (dictConfig.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))            { dlgCertificate3.m_strOptionsHeading = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))               { dlgCertificate3.m_strOption1Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))           { dlgCertificate3.m_strOption1Description = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))               { dlgCertificate3.m_strOption2Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_BUTTON2_CAPTION, out strValue))              { dlgCertificate3.m_strOption2ButtonCaption = strValue; }
                // A case-insensitive "True" hides option 2's first textbox. Other values are
                // ignored.
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_TEXTBOX2, out strValue))                { if (String.Compare(strValue, "True", true) == 0) dlgCertificate3.m_bHideOption2Textbox = true; }
                // The maximum length is forwarded as the raw config string.
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strValue))          { dlgCertificate3.m_strOption2MaxLength = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_FILE_BROWSE_FILTER2, out strValue))          { dlgCertificate3.m_strOption2FileFilter = strValue; }
                // The textbox-3 keys drive option 2's second textbox: its hide flag here and its
                // caption on the next line.
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_TEXTBOX3, out strValue))                { if (String.Compare(strValue, "True", true) == 0) dlgCertificate3.m_bHideOption2Textbox2 = true; }
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strValue))             { dlgCertificate3.m_strOption2Textbox2Caption = strValue; }
                // The file path and password are assigned unconditionally, so empty inputs clear
                // any dialog preset.
                dlgCertificate3.m_strOption2Selection = strCertFileConverted;
                dlgCertificate3.m_strOption2Selection2 = strCertPassConverted;
                // Only OPTION1 and OPTION2 are recognised. Any other value leaves
                // m_eSelectedOption at whatever the dialog set initially.
                if (lSelectedOption == RETURN_DATA_OPTION1)                                         { dlgCertificate3.m_eSelectedOption = DlgCertificate3.SelectedOption.Option1; }
                else if (lSelectedOption == RETURN_DATA_OPTION2)                                    { dlgCertificate3.m_eSelectedOption = DlgCertificate3.SelectedOption.Option2; }
 
                // ---------------- end custom dialog config ---------------- 

                iRet = dlgCertificate3.InitDialogInstance();
                // InitDialogInstance runs after every field is set. A nonzero status returns -1
                // with the dialog's message.
                if (iRet != 0) { strErrorMsg = "Dialog initialization failed: " + dlgCertificate3.m_strErrorMsg;  return -1; }
            }
            catch (Exception e)
            {
                // Catches exceptions from parsing, the helpers and InitDialogInstance.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // One retry without an owner is possible, triggered only by the "0x80004005" text
            // match.
            while (true)
                try
                {
                    if (dlgParentWindow == null) { dlgResult = dlgCertificate3.ShowDialog(); }
                    else { dlgResult = dlgCertificate3.ShowDialog(dlgParentWindow); }
                    break;
                }
                catch (Exception e)
                {
                    // The retry check is identical to the one in the other methods.
                    if ((dlgParentWindow != null) && (e.ToString().Contains("0x80004005")))
                    {
                        dlgParentWindow = null;
                        continue;
                    }
                    // The method ends with -1 before anything is written back.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

            // The file and password are written back regardless of the selected option.
            strCertFile = dlgCertificate3.m_strOption2Selection;
            strCertPass = dlgCertificate3.m_strOption2Selection2;
            // If the enum is neither Option1 nor Option2, lSelectedOption keeps the value the
            // caller passed in.
            if (dlgCertificate3.m_eSelectedOption == DlgCertificate3.SelectedOption.Option1) { lSelectedOption = RETURN_DATA_OPTION1; }
            else if (dlgCertificate3.m_eSelectedOption == DlgCertificate3.SelectedOption.Option2) { lSelectedOption = RETURN_DATA_OPTION2; }

            // this corresponds to the values in Items array of the "Feature_Function" list box found in setup.rul and used as return value of Cust_GetDlgStatus
            iRet = INSTALLSHIELD_NEXT;
            // Results other than OK, Cancel and Ignore stay NEXT.
            if (dlgResult == DialogResult.OK) { iRet = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iRet = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iRet = INSTALLSHIELD_BACK; }
            
            return iRet;
        }

        /// <summary>
        /// Shows a generic dialog with two radio options and two textboxes. The textbox values are
        /// returned only when option 2 is selected. Returns a navigation code, or -1 with
        /// strErrorMsg set.
        /// </summary>
        public int IUCS_ShowDialog2RadioButtons2Textboxes(
	        long        iParentWnd, 
	        string      strConfig,
	        ref long    lOption,
	        ref string	strTextbox1,
	        ref string	strTextbox2,
	        ref string	strErrorMsg
	        )
        {
            // iRet first holds the init status, then the navigation code.
            int iRet = 0;
            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;
           
            string                      strConfigConverted                  = Helper_FixInstallShieldString(strConfig);
            // Both textbox inputs are converted once and seeded into the dialog regardless of the
            // preselected option.
            string                      strTextbox1Converted                = Helper_FixInstallShieldString(strTextbox1);
            string                      strTextbox2Converted                = Helper_FixInstallShieldString(strTextbox2);
            Dlg2RadioButtons2Textboxes  dlg2RadioButtons2Textboxes          = null;
	        Win32Window                 dlgParentWindow                     = null;

            try
            {
                // Construction is wrapped on its own for a distinct error message.
                dlg2RadioButtons2Textboxes = new Dlg2RadioButtons2Textboxes();
                if (dlg2RadioButtons2Textboxes == null)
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

            dlgParentWindow = null;
            // Only a positive parent handle produces an owner window.
            if (iParentWnd > 0)
            {
                try
                {
                    dlgParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    dlgParentWindow = null;
                }
            }
    
            try
            {
                // The parsed config supplies the captions; duplicate keys are counted.
                Dictionary<string, string>      dictConfig = Helper_ProcessDlgInitData(strConfigConverted, ref iNumDuplicates);
                string                          strValue;

                // This warning can persist to a successful return.
                if (iNumDuplicates > 0) { strErrorMsg = iNumDuplicates + " duplicate config value(s)."; }

                // Shared template settings are applied before the captions below.
                Helper_InitTemplateDlgVars(dlg2RadioButtons2Textboxes, dictConfig);

                // ---------------- custom dialog config ---------------- 

                if (dictConfig.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))                  { dlg2RadioButtons2Textboxes.m_strExplanation = strValue; }
                // The captions are optional; when a key is missing, the dialog's own text is kept.
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))             { dlg2RadioButtons2Textboxes.m_strTextbox1Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strValue))             { dlg2RadioButtons2Textboxes.m_strTextbox2Caption = strValue; }
                // The current textbox values are assigned unconditionally.
                dlg2RadioButtons2Textboxes.m_strTextbox1 = strTextbox1Converted;
                dlg2RadioButtons2Textboxes.m_strTextbox2 = strTextbox2Converted;
                // These are two independent checks. An lOption matching neither constant leaves
                // the dialog's default selection.
                if (lOption == RETURN_DATA_OPTION1)                                                 { dlg2RadioButtons2Textboxes.m_eSelectedOption = Dlg2RadioButtons2Textboxes.SelectedOption.Option1; }
                if (lOption == RETURN_DATA_OPTION2)                                                 { dlg2RadioButtons2Textboxes.m_eSelectedOption = Dlg2RadioButtons2Textboxes.SelectedOption.Option2; }
                // Radio captions are read after the preselection; the order between them does not
                // affect either.
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))               { dlg2RadioButtons2Textboxes.m_strOption1Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))           { dlg2RadioButtons2Textboxes.m_strOption1Description = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))               { dlg2RadioButtons2Textboxes.m_strOption2Caption = strValue; }

                // ---------------- end custom dialog config ---------------- 

                iRet = dlg2RadioButtons2Textboxes.InitDialogInstance();
                // A nonzero init status forwards the dialog's m_strErrorMsg and returns -1.
                if (iRet != 0) { strErrorMsg = "Dialog initialization failed: " + dlg2RadioButtons2Textboxes.m_strErrorMsg;  return -1; }
            }
            catch (Exception e)
            {
                // Covers exceptions during config parsing, field setup and InitDialogInstance.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // At most two show attempts, the second without an owner, following the "0x80004005"
            // match.
            while (true)
                try
                {
                    if (dlgParentWindow == null) { dlgResult = dlg2RadioButtons2Textboxes.ShowDialog(); }
                    else { dlgResult = dlg2RadioButtons2Textboxes.ShowDialog(dlgParentWindow); }
                    break;
                }
                catch (Exception e)
                {
                    // The owner is dropped only when one was set and the code appears in the
                    // exception text.
                    if ((dlgParentWindow != null) && (e.ToString().Contains("0x80004005")))
                    {
                        dlgParentWindow = null;
                        continue;
                    }
                    // Any other failure returns -1 with no outputs written.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

            // With Option1, only lOption is written and strTextbox1/strTextbox2 keep the caller's
            // original unconverted strings. For example, inputs "a"/"b" come back as "a"/"b" even
            // if the user edited the boxes.
            if (dlg2RadioButtons2Textboxes.m_eSelectedOption == Dlg2RadioButtons2Textboxes.SelectedOption.Option1) { lOption = RETURN_DATA_OPTION1; }
            // Only Option2 copies both textbox values back, alongside OPTION2.
            if (dlg2RadioButtons2Textboxes.m_eSelectedOption == Dlg2RadioButtons2Textboxes.SelectedOption.Option2) { lOption = RETURN_DATA_OPTION2; strTextbox1 = dlg2RadioButtons2Textboxes.m_strTextbox1; strTextbox2 = dlg2RadioButtons2Textboxes.m_strTextbox2; }

            // this corresponds to the values in Items array of the "Feature_Function" list box found in setup.rul and used as return value of Cust_GetDlgStatus
            iRet = INSTALLSHIELD_NEXT;
            // The preset NEXT also covers any result other than OK, Cancel and Ignore.
            if (dlgResult == DialogResult.OK) { iRet = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iRet = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iRet = INSTALLSHIELD_BACK; }
     
           // Returns the navigation code; strErrorMsg may still hold the duplicate warning.
           return iRet;
        }

        /// <summary>
        /// Shows a generic dialog with three radio options, each of which can be hidden, and two
        /// textboxes belonging to option 3. The textbox values are always returned. Returns a
        /// navigation code, or -1 with strErrorMsg set.
        /// </summary>
        public int IUCS_ShowDialog3RadioButtons2Textboxes(
	        long        iParentWnd, 
	        string      strConfig,
	        ref long    lOption,
	        ref string	strTextbox1,
	        ref string	strTextbox2,
	        ref string	strErrorMsg
	        )
        {
            // Same two-stage use of iRet as in the other methods.
            int iRet = 0;
            int iNumDuplicates = 0;
            DialogResult dlgResult = DialogResult.Ignore;
            
            string                      strConfigConverted                  = Helper_FixInstallShieldString(strConfig);
            // The textbox inputs are converted and later become option 3's two textbox values.
            string                      strTextbox1Converted                = Helper_FixInstallShieldString(strTextbox1);
            string                      strTextbox2Converted                = Helper_FixInstallShieldString(strTextbox2);
            Dlg3RadioButtons2Textboxes  dlg3RadioButtons2Textboxes          = null;
	        Win32Window                 dlgParentWindow                     = null;

            try
            {
                // Construction is wrapped separately from initialization and display.
                dlg3RadioButtons2Textboxes = new Dlg3RadioButtons2Textboxes();
                if (dlg3RadioButtons2Textboxes == null)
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

            dlgParentWindow = null;
            // Only a positive handle is wrapped as the owner.
            if (iParentWnd > 0)
            {
                try
                {
                    dlgParentWindow = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    dlgParentWindow = null;
                }
            }
    
            try
            {
                // Parses the config and counts duplicate keys.
                Dictionary<string, string>      dictConfig = Helper_ProcessDlgInitData(strConfigConverted, ref iNumDuplicates);
                string                          strValue;

                // This is a non-fatal warning.
                if (iNumDuplicates > 0) { strErrorMsg = iNumDuplicates + " duplicate config value(s)."; }

                // Shared template settings are applied first.
                Helper_InitTemplateDlgVars(dlg3RadioButtons2Textboxes, dictConfig);

                // ---------------- custom dialog config ---------------- 

                if (dictConfig.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))                  { dlg3RadioButtons2Textboxes.m_strExplanation = strValue; }
                // Each radio caption is copied only when its key is present.
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))               { dlg3RadioButtons2Textboxes.m_strOption1Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))               { dlg3RadioButtons2Textboxes.m_strOption2Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_RADIO3_CAPTION, out strValue))               { dlg3RadioButtons2Textboxes.m_strOption3Caption = strValue; }
                // Three independent checks. An lOption matching none of them keeps the dialog's
                // default selection.
                if (lOption == RETURN_DATA_OPTION1)                                                 { dlg3RadioButtons2Textboxes.m_eSelectedOption = Dlg3RadioButtons2Textboxes.SelectedOption.Option1; }
                if (lOption == RETURN_DATA_OPTION2)                                                 { dlg3RadioButtons2Textboxes.m_eSelectedOption = Dlg3RadioButtons2Textboxes.SelectedOption.Option2; }
                if (lOption == RETURN_DATA_OPTION3)                                                 { dlg3RadioButtons2Textboxes.m_eSelectedOption = Dlg3RadioButtons2Textboxes.SelectedOption.Option3; }
                // Each hide flag is set only by a case-insensitive "True". The flags are
                // independent of the preselection above, so the chosen option can itself be one
                // that is hidden.
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_RADIO1, out strValue))                  { if (String.Compare(strValue, "True", true) == 0) dlg3RadioButtons2Textboxes.m_bHideOption1 = true; }
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_RADIO2, out strValue))                  { if (String.Compare(strValue, "True", true) == 0) dlg3RadioButtons2Textboxes.m_bHideOption2 = true; }
                if (dictConfig.TryGetValue(INIT_OPTION_HIDE_RADIO3, out strValue))                  { if (String.Compare(strValue, "True", true) == 0) dlg3RadioButtons2Textboxes.m_bHideOption3 = true; }
                // These captions label the two textboxes attached to option 3.
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))             { dlg3RadioButtons2Textboxes.m_strOption3Textbox1Caption = strValue; }
                if (dictConfig.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strValue))             { dlg3RadioButtons2Textboxes.m_strOption3Textbox2Caption = strValue; }
                // The textbox values are assigned unconditionally, so empty inputs clear any
                // preset.
                dlg3RadioButtons2Textboxes.m_strOption3Textbox1 = strTextbox1Converted;
                dlg3RadioButtons2Textboxes.m_strOption3Textbox2 = strTextbox2Converted;

                // ---------------- end custom dialog config ---------------- 
                
                iRet = dlg3RadioButtons2Textboxes.InitDialogInstance();
                // InitDialogInstance runs after all fields are set. A nonzero status returns -1
                // with the dialog's message.
                if (iRet != 0) { strErrorMsg = "Dialog initialization failed: " + dlg3RadioButtons2Textboxes.m_strErrorMsg; return -1; }
            }
            catch (Exception e)
            {
                // Catches exceptions from parsing, the helpers and InitDialogInstance.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }
            
            // Same owner fallback: at most one retry without an owner after the "0x80004005"
            // match.
            while (true)
                try
                {
                    if (dlgParentWindow == null) { dlgResult = dlg3RadioButtons2Textboxes.ShowDialog(); }
                    else { dlgResult = dlg3RadioButtons2Textboxes.ShowDialog(dlgParentWindow); }
                    break;
                }
                catch (Exception e)
                {
                    // The retry needs both an owner still set and the code in the exception text.
                    if ((dlgParentWindow != null) && (e.ToString().Contains("0x80004005")))
                    {
                        dlgParentWindow = null;
                        continue;
                    }
                    // Any other failure returns -1 before outputs are written.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

            // Independent reverse checks. If none matches, lOption keeps the caller's value.
            if (dlg3RadioButtons2Textboxes.m_eSelectedOption == Dlg3RadioButtons2Textboxes.SelectedOption.Option1) { lOption = RETURN_DATA_OPTION1; }
            if (dlg3RadioButtons2Textboxes.m_eSelectedOption == Dlg3RadioButtons2Textboxes.SelectedOption.Option2) { lOption = RETURN_DATA_OPTION2; }
            if (dlg3RadioButtons2Textboxes.m_eSelectedOption == Dlg3RadioButtons2Textboxes.SelectedOption.Option3) { lOption = RETURN_DATA_OPTION3; }
            // Unlike the two-option variant, both textboxes are returned whichever option is
            // selected.
            strTextbox1 = dlg3RadioButtons2Textboxes.m_strOption3Textbox1;
            strTextbox2 = dlg3RadioButtons2Textboxes.m_strOption3Textbox2;

            // this corresponds to the values in Items array of the "Feature_Function" list box found in setup.rul and used as return value of Cust_GetDlgStatus
            iRet = INSTALLSHIELD_NEXT;
            // OK gives NEXT, Cancel gives CANCEL, Ignore gives BACK; any other result stays NEXT.
            if (dlgResult == DialogResult.OK) { iRet = INSTALLSHIELD_NEXT; }
            if (dlgResult == DialogResult.Cancel) { iRet = INSTALLSHIELD_CANCEL; }
            if (dlgResult == DialogResult.Ignore) { iRet = INSTALLSHIELD_BACK; }

            // The navigation code is returned, and strErrorMsg may still carry the duplicate-key
            // warning.
            return iRet;
      }
    }
}
