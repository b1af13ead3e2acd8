using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        #region Publicly accessible functions   

        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Welcome 4 template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="lSelectedOption">Returns which radio button option was selected</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogWelcome4(long iParentWnd, string strConfig, ref long lSelectedOption, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult   = DialogResult.Ignore;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            DlgWelcome4             dialog      = null;
            Priveren.InstallUtils.Win32Window    wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialog = new DlgWelcome4();
                if (dialog == null)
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

            //create a Window object of our parent
            wintemp = null;
            // Zero or negative handles are never wrapped, so the dialog is shown unowned.
            if (iParentWnd > 0)
            {
                try
                {
                    // An owner handle that cannot be wrapped is not treated as an error. The
                    // dialog is shown without an owner instead. On a 32-bit process a handle value
                    // too large for IntPtr throws here and takes this same path.
                    wintemp = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys are counted, not fatal. The count only sets strErrorMsg, and the
                // dialog is still shown. On a normal return the caller can get a success code
                // together with a non-empty error message. Callers must therefore judge success by
                // the return value, not by the message.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if (iDuplicates > 0)
                { // Assuming we'd want to continue even if there was an error.
                    // This message can be replaced by a later failure message before returning -1.
                    // The caller sees only the last one.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                // The shared template fields are applied first and the Welcome4-specific keys
                // after, so these assignments see a dialog that already holds the common values.
                Helper_InitTemplateDlgVars(dialog, rgDlgInitData);

                //this data is unique to Welcome4
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialog.m_strExplanation = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION2, out stringTemp))
                { dialog.m_strExplanation2 = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_GRAPHIC1, out stringTemp))
                { dialog.m_strGraphic1File = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_GRAPHIC1_CAPTION, out stringTemp))
                { dialog.m_strGraphic1Caption = stringTemp; }
                // Only a case-insensitive "True" disables the options. Any other value, or a
                // missing key, leaves m_bOptionsEnabled as the dialog class set it.
                if (rgDlgInitData.TryGetValue(INIT_OPTION_DISABLE_ALL_OPTIONS, out stringTemp) && String.Compare(stringTemp, "True", true) == 0)
                { dialog.m_bOptionsEnabled = false; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out stringTemp))
                { dialog.m_strOptionsHeading = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out stringTemp))
                { dialog.m_strOption1Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out stringTemp))
                { dialog.m_strOption1Description = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out stringTemp))
                { dialog.m_strOption2Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out stringTemp))
                { dialog.m_strOption2Description = stringTemp; }

                //if initialized with lSelectedOption of 1, make sure that option 1 is selected
                if (RETURN_DATA_OPTION1 == lSelectedOption)
                { dialog.m_eSelectedOption = DlgWelcome4.SelectedOption.Option1; }
                else
                { dialog.m_eSelectedOption = DlgWelcome4.SelectedOption.Option2; }
                     
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out stringTemp))
                { dialog.m_strHyperlink1Caption = stringTemp; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialog.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            {
                // This loop only repeats through the continue in the catch block below. A normal
                // return from ShowDialog always reaches the break.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if (wintemp == null)
                        dlgResult = dialog.ShowDialog();
                    else
                        dlgResult = dialog.ShowDialog(wintemp);
                }
                catch (Exception ex)
                {
                    // A failed show with an owner window is retried once without the owner. The
                    // exception text is searched for this code because no narrower type or
                    // property is tested. Clearing wintemp before continue means the next pass
                    // calls the ownerless ShowDialog(), and a second failure there falls through
                    // to the -1 return, so the loop runs at most twice.
                    if ((wintemp != null) && (ex.ToString().Contains("0x80004005")))
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }

                // Reached only after ShowDialog returned, so dlgResult is assigned here.
                break;
            }

            //Set the return variable to indicate which radio button was selected
            if (DlgWelcome4.SelectedOption.Option1 == dialog.m_eSelectedOption)
            { lSelectedOption = RETURN_DATA_OPTION1; }
            else
            { lSelectedOption = RETURN_DATA_OPTION2; }

            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            // The three tests are independent and at most one can match, so their order does not
            // matter.
            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel)
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            // The dialogs close with Ignore to mean Back. dlgResult starts as Ignore here, but
            // every path that reaches this point assigned it from ShowDialog first.
            if (dlgResult == DialogResult.Ignore)
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            // Returns -1 for any failure before or during showing, otherwise 1 (Next), 2 (Cancel)
            // or INSTALLSHIELD_BACK.
            return iToReturn;
        }

        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Maintenance Options template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="lSelectedOption">Returns which radio button option was selected</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogMaintOptions(long iParentWnd, string strConfig, ref long lSelectedOption, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            DlgMaintenanceOptions   dialogMaint = null;
            Priveren.InstallUtils.Win32Window    wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialogMaint = new DlgMaintenanceOptions();
                if (dialogMaint == null)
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

            //create a Window object of our parent
            wintemp = null;
            // Zero or negative handles mean no owner window.
            if ( iParentWnd > 0 )
            {
                try
                {
                    // A handle that cannot be wrapped falls back to an unowned dialog rather than
                    // failing.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate config keys only set strErrorMsg. Processing continues, so a normal
                // return can carry both a success code and this message.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming that we'll want to continue even if there's an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                // Common template values go in before the Maintenance Options keys.
                Helper_InitTemplateDlgVars(dialogMaint, rgDlgInitData);

                //this data is unique to maint options
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HEADING2, out stringTemp))
                { dialogMaint.m_strHeading2 = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialogMaint.m_strExplanation = stringTemp; }

                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out stringTemp))
                { dialogMaint.m_strOption1Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out stringTemp))
                { dialogMaint.m_strOption1Description = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out stringTemp))
                { dialogMaint.m_strOption2Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out stringTemp))
                { dialogMaint.m_strOption2Description = stringTemp; }

                //if initialized with lSelectedOption of 1, make sure that option 1 is selected
                if (RETURN_DATA_OPTION1 == lSelectedOption)
                { dialogMaint.m_eSelectedOption = DlgMaintenanceOptions.SelectedOption.Option1; }
                else
                { dialogMaint.m_eSelectedOption = DlgMaintenanceOptions.SelectedOption.Option2; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialogMaint.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialogMaint.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            { 
                // The loop repeats only through the continue below.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialogMaint.ShowDialog();
                    else
                        dlgResult = dialogMaint.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Same single retry without an owner window as in the Welcome4 dialog.
                    // Clearing wintemp stops this branch from matching twice.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
            
                break;
            }

            //Set the return variable to indicate which radio button was selected
            if ( DlgMaintenanceOptions.SelectedOption.Option1 == dialogMaint.m_eSelectedOption )
            { lSelectedOption = RETURN_DATA_OPTION1; }
            else
            { lSelectedOption = RETURN_DATA_OPTION2; }
            
            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel ) 
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            // Ignore is how the dialog reports Back.
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }

        //---------------------------------------------------------------------------
        // Maintenance Options 2
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Maintenance Options template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="lSelectedOption">Returns which radio button option was selected</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogMaintOptions2(long iParentWnd, string strConfig, ref long lSelectedOption, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            DlgMaintenanceOptions2   dialogMaint = null;
            Priveren.InstallUtils.Win32Window    wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialogMaint = new DlgMaintenanceOptions2();
                if (dialogMaint == null)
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

            //create a Window object of our parent
            wintemp = null;
            if ( iParentWnd > 0 )
            {
                try
                {
                    // Wrapping failures fall back to showing the dialog without an owner.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys are reported in strErrorMsg but do not stop the dialog.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming that we'll want to continue even if there's an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                // Common template values are applied before the three-option keys.
                Helper_InitTemplateDlgVars(dialogMaint, rgDlgInitData);

                //this data is unique to maint options 2
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialogMaint.m_strExplanation = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out stringTemp))
                { dialogMaint.m_strOption1Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out stringTemp))
                { dialogMaint.m_strOption1Description = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out stringTemp))
                { dialogMaint.m_strOption2Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out stringTemp))
                { dialogMaint.m_strOption2Description = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO3_CAPTION, out stringTemp))
                { dialogMaint.m_strOption3Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO3_DESCRIPTION, out stringTemp))
                { dialogMaint.m_strOption3Description = stringTemp; }

                //select the option that matches the lSelectedOption passed in
                if (RETURN_DATA_OPTION1 == lSelectedOption)
                { dialogMaint.m_eSelectedOption = DlgMaintenanceOptions2.SelectedOption.Option1; }
                else if (RETURN_DATA_OPTION2 == lSelectedOption)
                { dialogMaint.m_eSelectedOption = DlgMaintenanceOptions2.SelectedOption.Option2; }
                else
                { dialogMaint.m_eSelectedOption = DlgMaintenanceOptions2.SelectedOption.Option3; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialogMaint.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialogMaint.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while(true)
            {
                // Repeats only through the continue in the catch block.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialogMaint.ShowDialog();
                    else
                        dlgResult = dialogMaint.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Single retry without the owner window when the show fails with this code in
                    // the exception text. A second failure returns -1.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            //Set the return variable to indicate which radio button was selected
            if (DlgMaintenanceOptions2.SelectedOption.Option1 == dialogMaint.m_eSelectedOption)
            { lSelectedOption = RETURN_DATA_OPTION1; }
            else if (DlgMaintenanceOptions2.SelectedOption.Option2 == dialogMaint.m_eSelectedOption)
            { lSelectedOption = RETURN_DATA_OPTION2; }
            else
            { lSelectedOption = RETURN_DATA_OPTION3; }

            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel ) 
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            // Ignore is the dialog's Back result.
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }

        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Smart Setup Finish template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="lOption1">Returns whether the first checkbox option was selected</param>
        /// <param name="lOption2">Returns whether the second checkbox option was selected</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogFinish(long iParentWnd, string strConfig, ref long lOption1, ref long lOption2, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            DlgFinish               dialog      = null;
            Priveren.InstallUtils.Win32Window       wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialog = new DlgFinish();
                if (dialog == null)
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

            //create a Window object of our parent
            wintemp = null;
            if ( iParentWnd > 0 )
            {
                try
                {
                    // A handle that cannot be wrapped leaves the dialog unowned.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys set strErrorMsg but the dialog is still shown.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming that we'd want to continue even if there was an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                // Common template values are applied before the finish-specific keys.
                Helper_InitTemplateDlgVars(dialog, rgDlgInitData);

                //this data is unique to the finish dialog
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialog.m_strExplanation = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out stringTemp))
                { dialog.m_strOption1Caption = stringTemp; }
                // A checkbox starts checked only for exactly 1. 0, 2 and any other value leave it
                // unchecked.
                if (RETURN_DATA_CHECKBOX_CHECKED == lOption1)
                { dialog.m_bOption1 = true; }
                else
                { dialog.m_bOption1 = false; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out stringTemp))
                { dialog.m_strOption2Caption = stringTemp; }
                if (RETURN_DATA_CHECKBOX_CHECKED == lOption2)
                { dialog.m_bOption2 = true; }
                else
                { dialog.m_bOption2 = false; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialog.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            {
                // Repeats only through the continue in the catch block.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialog.ShowDialog();
                    else
                        dlgResult = dialog.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Single retry without the owner window. Clearing wintemp keeps the second
                    // failure from looping.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            //Set the return variables to indicate which checkboxes were selected
            if (dialog.m_bOption1)
            { lOption1 = RETURN_DATA_CHECKBOX_CHECKED; }
            else
            { lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED; }
            if (dialog.m_bOption2)
            { lOption2 = RETURN_DATA_CHECKBOX_CHECKED; }
            else
            { lOption2 = RETURN_DATA_CHECKBOX_UNCHECKED; }

            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel )
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            // Ignore is the dialog's Back result.
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }

        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Smart Setup Finish 2 template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="strSummaryInfo">Contains lines that will be displayed in the Summary information section of the dailog</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogFinish2(long iParentWnd, string strConfig, string strSummaryInfo, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            // The summary text passes through the same string fix-up as the config string before
            // it reaches the dialog.
            string                  strSummary  = Helper_FixInstallShieldString(strSummaryInfo); 
            DlgFinish2              dialog      = null;
            Priveren.InstallUtils.Win32Window       wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialog = new DlgFinish2();
                if (dialog == null)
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

            //create a Window object of our parent
            wintemp = null;
            if ( iParentWnd > 0 )
            {
                try
                {
                    // A handle that cannot be wrapped falls back to an unowned dialog.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys only set strErrorMsg. The dialog is still shown.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming that we'd want to continue even if there was an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                Helper_InitTemplateDlgVars(dialog, rgDlgInitData);

                //this data is unique to the finish 2 dialog
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HEADING2, out stringTemp))
                { dialog.m_strHeading2 = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialog.m_strExplanation = stringTemp; }
                // Assigned unconditionally, unlike the keyed values. It always replaces whatever
                // the dialog held.
                dialog.m_strSummaryInfo = strSummary;

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialog.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            {
                // Repeats only through the continue in the catch block.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialog.ShowDialog();
                    else
                        dlgResult = dialog.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Single retry without the owner window. A second failure returns -1.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel )
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }

        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Smart Setup Finish 3 template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogFinish3(long iParentWnd, string strConfig, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            DlgFinish3              dialog      = null;
            Priveren.InstallUtils.Win32Window       wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialog = new DlgFinish3();
                if (dialog == null)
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

            //create a Window object of our parent
            wintemp = null;
            if ( iParentWnd > 0 )
            {
                try
                {
                    // A handle that cannot be wrapped falls back to an unowned dialog.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys only set strErrorMsg. The dialog is still shown.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming that we'd want to continue even if there was an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                Helper_InitTemplateDlgVars(dialog, rgDlgInitData);

                //this data is unique to the finish 3 dialog
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialog.m_strExplanation = stringTemp; }
                // The second explanation key feeds m_strBody in this dialog.
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION2, out stringTemp))
                { dialog.m_strBody = stringTemp; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialog.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            {
                // Repeats only through the continue in the catch block.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialog.ShowDialog();
                    else
                        dlgResult = dialog.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Single retry without the owner window. A second failure returns -1.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel )
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }
        
        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Smart Setup Finish 4 template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="strSummaryInfo">Contains lines that will be displayed in the Summary information section of the dailog</param>
        /// <param name="lOption1">Returns whether the first checkbox was selected</param>
        /// <param name="lOption2">Returns whether the second checkbox was selected</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogFinish4(long iParentWnd, string strConfig, string strSummaryInfo, ref long lOption1,ref long lOption2, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            string                  strSummary  = Helper_FixInstallShieldString(strSummaryInfo); 
            DlgFinish4              dialog      = null;
            Priveren.InstallUtils.Win32Window       wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialog = new DlgFinish4();
                if (dialog == null)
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

            //create a Window object of our parent
            wintemp = null;
            if ( iParentWnd > 0 )
            {
                try
                {
                    // A handle that cannot be wrapped falls back to an unowned dialog.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys only set strErrorMsg. The dialog is still shown.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming that we'd want to continue even if there was an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                Helper_InitTemplateDlgVars(dialog, rgDlgInitData);

                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialog.m_strExplanation = stringTemp; }
                // Always overwrites the summary, whether or not the caller passed text.
                dialog.m_strSummaryInfo = strSummary;
                if (rgDlgInitData.TryGetValue(INIT_OPTION_STATIC_TEXT1, out stringTemp))
                { dialog.m_strBottomHeading = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out stringTemp))
                { dialog.m_strCheckbox1Caption = stringTemp; }
                // The initial checkbox state is set even when the checkbox has no caption. Only
                // exactly 1 starts it checked.
                if (RETURN_DATA_CHECKBOX_CHECKED == lOption1)
                { dialog.m_bCheckbox1Proxy = true; }
                else
                { dialog.m_bCheckbox1Proxy = false; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out stringTemp))
                { dialog.m_strCheckbox2Caption = stringTemp; }
                if (RETURN_DATA_CHECKBOX_CHECKED == lOption2)
                { dialog.m_bCheckbox2Proxy = true; }
                else
                { dialog.m_bCheckbox2Proxy = false; }
                // The hyperlink keys feed the bottom explanation. HYPERLINK1_LINK_SUBSTR holds the
                // part of that text that becomes the link, and HYPERLINK1_URL holds its target.
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out stringTemp))
                { dialog.m_strBottomExplanation = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HYPERLINK1_LINK_SUBSTR, out stringTemp))
                { dialog.m_strBottomExplanationLinkText = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HYPERLINK1_URL, out stringTemp))
                { dialog.m_strBottomExplanationLinkURL = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION2, out stringTemp))
                { dialog.m_strExplanation2 = stringTemp; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialog.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            {
                // Repeats only through the continue in the catch block.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialog.ShowDialog();
                    else
                        dlgResult = dialog.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Single retry without the owner window. A second failure returns -1.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            // A checkbox result is written back only when that checkbox has a caption. With no
            // caption the caller's value comes back exactly as passed in. For example, passing 0
            // with no CHECKBOX2 caption returns 0, not 2.
            if (false == String.IsNullOrEmpty(dialog.m_strCheckbox1Caption))
            {
                // Checked maps to 1 and unchecked to 2, matching the other finish dialogs.
                if (dialog.m_bCheckbox1Proxy)
                { lOption1 = RETURN_DATA_CHECKBOX_CHECKED; }
                else
                { lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED; }
            }
            if (false == String.IsNullOrEmpty(dialog.m_strCheckbox2Caption))
            {
                if (dialog.m_bCheckbox2Proxy)
                { lOption2 = RETURN_DATA_CHECKBOX_CHECKED; }
                else
                { lOption2 = RETURN_DATA_CHECKBOX_UNCHECKED; }
            }
            
            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel )
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }

        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Smart Setup Finish Reboot template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="lSelectedOption">Returns which radio button option was selected</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogFinishReboot(long iParentWnd, string strConfig, ref long lSelectedOption, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            DlgFinishReboot         dialog      = null;
            Priveren.InstallUtils.Win32Window       wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialog = new DlgFinishReboot();
                if (dialog == null)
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

            //create a Window object of our parent
            wintemp = null;
            if ( iParentWnd > 0 )
            {
                try
                {
                    // A handle that cannot be wrapped falls back to an unowned dialog.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys only set strErrorMsg. The dialog is still shown.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming that we'd want to continue even if there was an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                // Common template values are applied before the reboot-specific keys.
                Helper_InitTemplateDlgVars(dialog, rgDlgInitData);

                //this data is unique to the finish reboot dialog
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HEADING2, out stringTemp))
                { dialog.m_strHeading2 = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialog.m_strExplanation = stringTemp; }

                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out stringTemp))
                { dialog.m_strOption1Caption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out stringTemp))
                { dialog.m_strOption2Caption = stringTemp; }

                //if initialized with lSelectedOption of 1, make sure that option 1 is selected
                if (RETURN_DATA_OPTION1 == lSelectedOption)
                { dialog.m_eSelectedOption = DlgFinishReboot.SelectedOption.Option1; }
                else
                { dialog.m_eSelectedOption = DlgFinishReboot.SelectedOption.Option2; }

                if (rgDlgInitData.TryGetValue(INIT_OPTION_FOOTER, out stringTemp))
                { dialog.m_strFooter = stringTemp; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialog.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            {
                // Repeats only through the continue in the catch block.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialog.ShowDialog();
                    else
                        dlgResult = dialog.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Single retry without the owner window. A second failure returns -1.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            //Set the return variable to indicate which radio button was selected
            if (DlgFinishReboot.SelectedOption.Option1 == dialog.m_eSelectedOption)
            { lSelectedOption = RETURN_DATA_OPTION1; }
            else
            { lSelectedOption = RETURN_DATA_OPTION2; }

            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel )
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }

        //---------------------------------------------------------------------------
        // Public Function that shows installation wizard dialogs
        //---------------------------------------------------------------------------
        /// <summary>
        /// Shows the Smart Setup License Agreement template dialog.
        /// </summary>
        /// <param name="iParentWnd">The handle of this dialog's parent window</param>
        /// <param name="strConfig">Contains all of the configuration information for the dialog</param>
        /// <param name="lOption1">Returns whether the first checkbox was selected</param>
        /// <param name="lOption2">Returns whether the second checkbox was selected</param>
        /// <param name="strErrorMsg">Contains an error message being returned to the caller if one occurred</param>
        /// <returns>Values returned are to match the values returned by an InstallWizard dialog</returns>
        public int IUCS_ShowDialogLicenseAgreement(long iParentWnd, string strConfig, ref long lOption1, ref long lOption2, ref string strErrorMsg)
        {
            int                     iToReturn   = 0;
            int                     iDuplicates = 0;
            DialogResult            dlgResult;
            string                  strTemp     = Helper_FixInstallShieldString(strConfig);
            DlgLicenseAgreement     dialog      = null;
            Priveren.InstallUtils.Win32Window       wintemp     = null;
            string                  stringTemp;

            //Create the dialog instance
            try
            {
                dialog = new DlgLicenseAgreement();
                if (dialog == null)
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

            //create a Window object of our parent
            wintemp = null;
            if ( iParentWnd > 0 )
            {
                try
                {
                    // A handle that cannot be wrapped falls back to an unowned dialog.
                    wintemp = new Win32Window( new IntPtr( iParentWnd ) );
                }
                catch
                {
                    wintemp = null;
                }
            }

            //Initialize the dlg instance variable from the config. string given to us
            try
            {
                // Duplicate keys only set strErrorMsg. The dialog is still shown.
                Dictionary<string, string> rgDlgInitData = Helper_ProcessDlgInitData(strTemp, ref iDuplicates);
                if ( iDuplicates > 0 )
                { // Assuming we'd want to continue even if there was an error.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }
                // Common template values are applied before the licence-specific keys.
                Helper_InitTemplateDlgVars(dialog, rgDlgInitData);

                //this data is unique to the license agreement dialog
                if (rgDlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out stringTemp))
                { dialog.m_strExplanation = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_FILE1, out stringTemp))
                { dialog.m_strEULAFile = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out stringTemp))
                { dialog.m_strPrintButtonCaption = stringTemp; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out stringTemp))
                { dialog.m_strOption1Caption = stringTemp; }
                // Only exactly 1 starts the checkbox checked.
                if (RETURN_DATA_CHECKBOX_CHECKED == lOption1)
                { dialog.m_bOption1 = true; }
                else
                { dialog.m_bOption1 = false; }
                // Only a case-insensitive "True" makes checkbox 1 required. Other values leave the
                // dialog's default, because this line can set the flag but never clears it.
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX1_REQ_TO_CONTINUE, out stringTemp) && String.Compare(stringTemp, "True", true) == 0 )
                { dialog.m_bRequireOption1ToContinue = true; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out stringTemp))
                { dialog.m_strOption2Caption = stringTemp; }
                if (RETURN_DATA_CHECKBOX_CHECKED == lOption2)
                { dialog.m_bOption2 = true; }
                else
                { dialog.m_bOption2 = false; }
                // Same rule for checkbox 2: only "True", ignoring case, sets the requirement.
                if (rgDlgInitData.TryGetValue(INIT_OPTION_CHECKBOX2_REQ_TO_CONTINUE, out stringTemp) && String.Compare(stringTemp, "True", true) == 0 )
                { dialog.m_bRequireOption2ToContinue = true; }
                if (rgDlgInitData.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out stringTemp))
                { dialog.m_strHyperlink1Caption = stringTemp; }

                //This function initializes the instance of the dialog class and must ALWAYS be called after the dlgvariables are set
                iToReturn = dialog.InitDialogInstance();
                if (0 != iToReturn)
                {
                    strErrorMsg = "Dialog initialization failed: " + dialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return -1;
            }

            //Display the dialog, making sure that it is exclusive with the parent
            while (true)
            {
                // Repeats only through the continue in the catch block.
                try
                {
                    // Consoles have null handles, so when the handle is closed we need to
                    // clear it.
                    if ( wintemp == null )
                        dlgResult = dialog.ShowDialog();
                    else
                        dlgResult = dialog.ShowDialog(wintemp);
                }
                catch ( Exception ex )
                {
                    // Single retry without the owner window. A second failure returns -1.
                    if ( ( wintemp != null ) && ( ex.ToString().Contains( "0x80004005" ) ) )
                    {
                        wintemp = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            //Set the return variables to indicate which checkboxes were selected
            if (dialog.m_bOption1)
            { lOption1 = RETURN_DATA_CHECKBOX_CHECKED; }
            else
            { lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED; }
            if (dialog.m_bOption2)
            { lOption2 = RETURN_DATA_CHECKBOX_CHECKED; }
            else
            { lOption2 = RETURN_DATA_CHECKBOX_UNCHECKED; }

            //format the return value to match the values returned by an installshield dialog
            iToReturn = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.OK)
            { iToReturn = INSTALLSHIELD_NEXT; } //Next button was clicked
            if (dlgResult == DialogResult.Cancel )
            { iToReturn = INSTALLSHIELD_CANCEL; } //Cancel button was clicked
            // Ignore is the dialog's Back result.
            if (dlgResult == DialogResult.Ignore )
            { iToReturn = INSTALLSHIELD_BACK; } //The Back button was clicked

            return iToReturn;
        }

        #endregion

    }
}
