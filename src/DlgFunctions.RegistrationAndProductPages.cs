/*
 * Each public method either shows one modal WinForms page for an installer script or hands a
 * progress page off to a background thread. The modal flow always runs in the same order. Incoming
 * strings are cleaned by Helper_FixInstallShieldString, the dialog object is built, and an
 * optional owner window is wrapped from the numeric handle. The config text is then parsed into a
 * key/value dictionary whose known keys, along with the ref inputs, are copied into dialog fields
 * before InitDialogInstance runs. The dialog is shown modally, edited fields are written back
 * through the ref arguments, and the DialogResult becomes an INSTALLSHIELD_* navigation code, with
 * -1 and a message in strErrorMsg on failure. The two progress methods instead start an STA thread
 * with a prefixed config string and leave the products text in the shared field strDataBuffer1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Security.Principal;
using System.Management;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.ServiceModel;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Security.Cryptography;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {

        /// <summary>
        /// Shows the evaluation registration form. Contact fields, five dropdown selections and the
        /// have-serial checkbox are preloaded from the ref arguments, and the user's edits are
        /// written back into the same arguments after the dialog closes. Any failure to create, set
        /// up or show the dialog returns -1 with a message in strErrorMsg; otherwise the result is
        /// the navigation code derived from how the dialog was closed.
        /// </summary>
        public int IUCS_ShowDialogEvalRegistration(long iParentWnd, string strConfig, string strDropDownBoxesItems, 
            ref long lHaveSerial,
            ref string strFirstName, ref string strLastName, ref string strEmail, 
            ref string strPhone, ref string strCompany, 
            ref string strSelectedCountryID, ref string strSelectedStateID, 
            ref string strSelectedProvinceID, ref string strSelectedResellerTypeID, ref string strSelectedNumOfDevicesID, 
            ref string strErrorMsg)
        {
            int retval = 0; // The return value of this function
            // Counts duplicate keys reported by the config parser. A nonzero count only records a
            // message and never stops the dialog from being shown.
            int dupconfig = 0;
            DialogResult result;
            string strFixedConfig;
            string pstrFirstName;
            string pstrLastName, pstrEmail, pstrPhone, pstrCompany;
            string pstrSelectedCountryID;
            string pstrSelectedStateID, pstrSelectedProvinceID;
            string pstrSelectedResellerTypeID, pstrSelectedNumberOfDevicesID;

            // Every incoming string is cleaned before use, and the dialog receives the cleaned
            // pstr copies. The ref arguments themselves are not written until the dialog has
            // closed, so an early -1 return leaves them as the caller passed them, apart from
            // strErrorMsg.
            strFixedConfig = Helper_FixInstallShieldString(strConfig);

            // The dropdown items are cleaned of the installer's padding before they are split
            // below.
            strDropDownBoxesItems = Helper_FixInstallShieldString(strDropDownBoxesItems);

            // The previously entered contact values are cleaned the same way, so a field the
            // caller filled on an earlier pass through this page reappears in the form.
            pstrFirstName = Helper_FixInstallShieldString(strFirstName);
            pstrLastName = Helper_FixInstallShieldString(strLastName);
            pstrEmail = Helper_FixInstallShieldString(strEmail);
            pstrPhone = Helper_FixInstallShieldString(strPhone);
            pstrCompany = Helper_FixInstallShieldString(strCompany);

            // The selected IDs are cleaned here but assigned to the dialog only after the dropdown
            // item lists, just before initialization.
            pstrSelectedCountryID = Helper_FixInstallShieldString(strSelectedCountryID);
            pstrSelectedStateID = Helper_FixInstallShieldString(strSelectedStateID);
            pstrSelectedProvinceID = Helper_FixInstallShieldString(strSelectedProvinceID);
            pstrSelectedResellerTypeID = Helper_FixInstallShieldString(strSelectedResellerTypeID);
            pstrSelectedNumberOfDevicesID = Helper_FixInstallShieldString(strSelectedNumOfDevicesID);

            DlgEvalRegistration myDialog = null;
            try
            {
                // A failure to construct the dialog returns -1 before any parent-handle or config
                // work. The message holds the exception's full ToString text, including its stack
                // trace.
                myDialog = new DlgEvalRegistration();
                if (myDialog == null)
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

            Win32Window win = null;
            // Only a positive handle is wrapped as the owner window. A zero or negative value, or
            // a wrapper constructor that throws, leaves win null, and the dialog is then shown
            // without an owner.
            if (iParentWnd > 0)
            {
                try
                {
                    win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win = null;
                }
            }

            Dictionary<String, String> Configs;
            try
            {
                // The parsed dictionary maps option keys to their values. Each TryGetValue below
                // leaves the dialog's own default in place when its key is absent, so the config
                // only needs to name what it changes.
                Configs = Helper_ProcessDlgInitData(strFixedConfig, ref dupconfig);
                if (dupconfig > 0)
                {
                    // This message stays in strErrorMsg even when the method goes on to succeed. A
                    // caller can therefore get text such as "2 duplicate config value(s)."
                    // together with a normal navigation code, and a later failure replaces it.
                    strErrorMsg = dupconfig + " duplicate config value(s).";
                }
                // Initialize common variables
                Helper_InitTemplateDlgVars(myDialog, Configs);

                // Custom INIT Options
                // ****************************************
                // Section: General

                string pConfig;
                // On this page the first static-text key feeds the input form heading. The other
                // pages map the same key to other fields, so its meaning depends on which method
                // reads it.
                if (Configs.TryGetValue(INIT_OPTION_EXPLANATION, out pConfig))
                {
                    myDialog.m_strExplanation = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT1, out pConfig))
                {
                    myDialog.m_strInputFormHeading = pConfig;
                }

                // Only the exact RETURN_DATA_CHECKBOX_CHECKED value counts as checked, and any
                // other number preloads the box unchecked. On return the argument is rewritten to
                // one of the two constants, so an unexpected input value comes back normalized.
                if (lHaveSerial == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    myDialog.m_bHaveSerial = true;
                }
                else
                {
                    myDialog.m_bHaveSerial = false;
                }

                // The first checkbox caption key labels the have-serial checkbox, and the five
                // textbox caption keys that follow label the first name, last name, email, phone
                // and company fields in that order.
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out pConfig))
                {
                    myDialog.m_strCaption_HaveSerial = pConfig;
                }

                if (Configs.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out pConfig))
                {
                    myDialog.m_strCaption_FirstName = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out pConfig))
                {
                    myDialog.m_strCaption_LastName = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out pConfig))
                {
                    myDialog.m_strCaption_Email = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out pConfig))
                {
                    myDialog.m_strCaption_Phone = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_TEXTBOX5_CAPTION, out pConfig))
                {
                    myDialog.m_strCaption_Company = pConfig;
                }

                // ****************************************
                // Set the form's data fields if previously entered.
                myDialog.m_strFirstName = pstrFirstName;
                // These values are assigned unconditionally, so an empty cleaned string shows an
                // empty field rather than keeping any default the dialog class may hold.
                myDialog.m_strLastName = pstrLastName;
                myDialog.m_strEmail = pstrEmail;
                myDialog.m_strPhone = pstrPhone;
                myDialog.m_strCompany = pstrCompany;

                // ****************************************
                // Dropdownbox options.
                if (string.IsNullOrEmpty(strDropDownBoxesItems) == false)
                {
                    // A failure while splitting or assigning is swallowed. Any lists already
                    // assigned are kept, and setup continues without an error message.
                    try
                    {
                        // Splitting on both CR and LF with RemoveEmptyEntries accepts CRLF, LF or
                        // CR line ends, and blank lines don't take a slot. For example,
                        // "A\r\n\r\nB" yields ["A","B"], so B becomes the states list rather than
                        // the provinces list.
                        string[] DropDownLists = strDropDownBoxesItems.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                        if (DropDownLists.Length > 0)
                        {
                            myDialog.m_strItemsInfo_Countries = DropDownLists[0];
                        }
                        if (DropDownLists.Length > 1)
                        {
                            myDialog.m_strItemsInfo_States = DropDownLists[1];
                        }
                        if (DropDownLists.Length > 2)
                        {
                            myDialog.m_strItemsInfo_Provinces = DropDownLists[2];
                        }
                        if (DropDownLists.Length > 3)
                        {
                            myDialog.m_strItemsInfo_ResellerTypes = DropDownLists[3];
                        }
                        if (DropDownLists.Length > 4)
                        {
                            myDialog.m_strItemsInfo_NumberOfDevices = DropDownLists[4];
                        }
                    }
                    catch
                    { }
                }

                // The preselected IDs are set after the item lists, and both are in place before
                // InitDialogInstance runs on the populated object.
                myDialog.m_strSelectedCountryID = pstrSelectedCountryID;
                myDialog.m_strSelectedStateID = pstrSelectedStateID;
                myDialog.m_strSelectedProvinceID = pstrSelectedProvinceID;
                myDialog.m_strSelectedResellerTypeID = pstrSelectedResellerTypeID;
                myDialog.m_strSelectedNumberOfDevicesID = pstrSelectedNumberOfDevicesID;

                // A nonzero return from InitDialogInstance aborts with -1, and the dialog's own
                // m_strErrorMsg is appended to the message.
                retval = myDialog.InitDialogInstance();
                if (retval != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + myDialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                // Exceptions from parsing, the shared template helper, the option copies or
                // initialization all end here with -1 and the full exception text.
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // ****************************************
            // Show the dialog box until the user clicks the Cancel, Ignore or OK buttons
            while (true)
            {
                // The loop makes at most two attempts. If showing with an owner throws and the
                // exception text contains the code below, win is cleared and the dialog is shown
                // again without an owner. A second failure then finds win null and returns -1.
                try
                {
                    if (win == null)
                    {
                        result = myDialog.ShowDialog();
                    }
                    else
                    {
                        result = myDialog.ShowDialog(win);
                    }
                }
                catch (Exception e)
                {
                    // Attempt to fix the misbehaving dialog parent
                    if (win != null && e.ToString().Contains("0x80004005"))
                    {
                        // Dropping the owner and continuing retries ShowDialog on the same,
                        // already initialized dialog object; only the parent changes.
                        win = null;
                        continue;
                    }
                    // Any other show failure, or a failure when no owner was used, returns -1 and
                    // leaves every ref result argument unchanged.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

                // Reached only after ShowDialog returns, so result is always assigned when the
                // loop exits normally.
                break;
            }

            // The fields are copied back whatever button closed the dialog, so the caller receives
            // the edited values after Cancel or Back too, not only after OK.
            if (myDialog.m_bHaveSerial == true)
            {
                lHaveSerial = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lHaveSerial = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            strFirstName = myDialog.m_strFirstName;
            strLastName = myDialog.m_strLastName;
            strEmail = myDialog.m_strEmail;
            strPhone = myDialog.m_strPhone;
            strCompany = myDialog.m_strCompany;

            strSelectedCountryID = myDialog.m_strSelectedCountryID;
            strSelectedStateID = myDialog.m_strSelectedStateID;
            strSelectedProvinceID = myDialog.m_strSelectedProvinceID;
            strSelectedResellerTypeID = myDialog.m_strSelectedResellerTypeID;
            strSelectedNumOfDevicesID = myDialog.m_strSelectedNumberOfDevicesID;

            // ****************************************
            // Evaluate the dialog result
            retval = INSTALLSHIELD_NEXT;
            // retval starts as Next, so any DialogResult other than OK, Cancel or Ignore, such as
            // Abort or None, also reports Next. Ignore is the result this page maps to Back.
            if (result == DialogResult.OK)
            {
                retval = INSTALLSHIELD_NEXT;
            }
            if (result == DialogResult.Cancel)
            {
                retval = INSTALLSHIELD_CANCEL;
            }
            if (result == DialogResult.Ignore)
            {
                retval = INSTALLSHIELD_BACK;
            }

            // ****************************************
            return retval;
        }

        /// <summary>
        /// Shows the serial number page: a text field for the serial, up to three checkboxes whose
        /// states travel in and out through lOption1..lOption3, two link captions, an options
        /// header and a footer. It follows the same error and result conventions as the
        /// registration page and adds a separate code for the second link.
        /// </summary>
        public int IUCS_ShowDialogSerialNumber(long iParentWnd, string strConfig, 
            ref string strEdit1, ref long lOption1, ref long lOption2, ref long lOption3,
            ref string strErrorMsg)
        {

            // ****************************************
            // Initialization

            int retval = 0; // The return value of this function
            int dupconfig = 0;
            DialogResult result;

            // Convert the InstallShield codes to standard C#
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);
            // Only the serial text needs cleaning; the option arguments are numbers and are
            // compared directly with the checkbox constants.
            string pstrEdit1 = Helper_FixInstallShieldString(strEdit1);

            // Create the dialog
            DlgSerialNumber myDialog = null;
            try
            {
                myDialog = new DlgSerialNumber();
                if (myDialog == null)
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

            // ********************
            // The Windows API for modal dialogs needs a window handle, when and if called
            Win32Window win = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win = null;
                }
            }

            // ****************************************
            // Process the config string from InstallShield
            Dictionary<String, String> Configs;
            try
            {
                Configs = Helper_ProcessDlgInitData(strFixedConfig, ref dupconfig);
                if (dupconfig > 0)
                {
                    strErrorMsg = dupconfig + " duplicate config value(s).";
                }

                // ****************************************
                // Initialize common variables
                Helper_InitTemplateDlgVars(myDialog, Configs);

                // ********************
                // Custom INIT Options
                // Process the input options
                string pConfig;
                if (Configs.TryGetValue(INIT_OPTION_EXPLANATION, out pConfig))
                {
                    myDialog.m_strExplanation = pConfig;
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out pConfig))
                {
                    // The first textbox caption labels the serial field, and the disable key below
                    // can make that field read-only or disabled.
                    myDialog.m_strTextbox1Caption = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX1, out pConfig))
                {
                    // "True" is compared case-insensitively, so "true" or "TRUE" disables the
                    // field. Any other value, for example "False" or "1", leaves the dialog's
                    // default instead of forcing the field enabled.
                    if ((string.Compare(pConfig, "True", true) == 0))
                    {
                        myDialog.m_bDisableTextbox1 = true;
                    }
                }

                // Set the input object's data
                myDialog.m_strSerialNumber = pstrEdit1;

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_BUTTON1_CAPTION, out pConfig))
                {
                    // Caption for the page's extra button. The dialog result and the other fields
                    // decide what the caller receives, so this value changes only the label.
                    myDialog.m_strButton1Caption = pConfig;
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out pConfig))
                {
                    myDialog.m_strOption1Caption = pConfig;
                }
                // As with every checkbox here, only the exact CHECKED constant preloads a tick,
                // and any other value means unchecked.
                if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    myDialog.m_bOption1 = true;
                }
                else
                {
                    myDialog.m_bOption1 = false;
                }
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX1_EXCLUSIVE, out pConfig))
                {
                    // The exclusive flag is only ever switched on here; a value other than a
                    // case-insensitive "True" keeps the dialog's default.
                    if ((string.Compare(pConfig, "True", true) == 0))
                    {
                        myDialog.m_bOption1IsExclusive = true;
                    }
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out pConfig))
                {
                    myDialog.m_strHyperlink1Caption = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_HYPERLINK2_CAPTION, out pConfig))
                {
                    myDialog.m_strHyperlink2Caption = pConfig;
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT1, out pConfig))
                {
                    // On this page the first static text becomes the options header above the
                    // second and third checkboxes, and the second static text becomes the footer.
                    myDialog.m_strOptionsHeader = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out pConfig))
                {
                    myDialog.m_strOption2Caption = pConfig;
                }
                if (lOption2 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    myDialog.m_bOption2 = true;
                }
                else
                {
                    myDialog.m_bOption2 = false;
                }
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX3_CAPTION, out pConfig))
                {
                    myDialog.m_strOption3Caption = pConfig;
                }
                if (lOption3 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    myDialog.m_bOption3 = true;
                }
                else
                {
                    myDialog.m_bOption3 = false;
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT2, out pConfig))
                {
                    // The footer is the last option applied before initialization, so every field
                    // is set when InitDialogInstance runs.
                    myDialog.m_strFooter = pConfig;
                }

                // ****************************************
                // Finally perform the dialog initialization
                retval = myDialog.InitDialogInstance();
                if (retval != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + myDialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // ****************************************
            // Show the dialog box until the user clicks the Cancel, Ignore or OK buttons
            while (true)
            {
                try
                {
                    if (win == null)
                    {
                        result = myDialog.ShowDialog();
                    }
                    else
                    {
                        result = myDialog.ShowDialog(win);
                    }
                }
                catch (Exception e)
                {
                    // Attempt to fix the misbehaving dialog parent
                    if (win != null && e.ToString().Contains("0x80004005"))
                    {
                        win = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

                break;
            }

            // ****************************************
            // Write the results

            // Copy the results to the return value
            strEdit1 = myDialog.m_strSerialNumber;
            // Each checkbox result is written back as exactly CHECKED or UNCHECKED, whatever
            // number the caller passed in.
            if (myDialog.m_bOption1 == true)
            {
                lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            if (myDialog.m_bOption2 == true)
            {
                lOption2 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption2 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            if (myDialog.m_bOption3 == true)
            {
                lOption3 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption3 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }

            // ****************************************
            // Evaluate the dialog result
            retval = INSTALLSHIELD_NEXT;
            if (result == DialogResult.OK)
            {
                // On OK, a click on the second link combined with the clicks-next flag turns the
                // result into the HYPERLINK2 code, so the script can branch instead of advancing.
                // Here the flag is whatever the dialog object holds, because only the combobox
                // variant sets it from config.
                if (myDialog.m_Hyperlink2ClicksNext && myDialog.m_Hyperlink2Clicked)
                {
                    retval = INSTALLSHIELD_HYPERLINK2;
                }
                else
                {
                    retval = INSTALLSHIELD_NEXT;
                }
            }
            // Cancel and Ignore are tested after OK but can't both match, since DialogResult holds
            // one value; these two results never produce the link code.
            if (result == DialogResult.Cancel)
            {
                retval = INSTALLSHIELD_CANCEL;
            }
            if (result == DialogResult.Ignore)
            {
                retval = INSTALLSHIELD_BACK;
            }

            // ****************************************
            return retval;
        }

        /// <summary>
        /// The same serial number page with an added dropdown. strSelections supplies the choices
        /// as a pipe-separated list, and strSelection carries the chosen item in and out. This page
        /// has no extra-button caption, but it does read the clicks-next flag from config.
        /// </summary>
        public int IUCS_ShowDialogSerialNumber2(long iParentWnd, string strConfig, 
            ref string strEdit1, ref long lOption1, ref long lOption2, ref long lOption3,
            string strSelections, ref string strSelection, 
            ref string strErrorMsg)
        {

            // ****************************************
            // Initialization

            int retval = 0; // The return value of this function
            int dupconfig = 0;
            DialogResult result;

            // Convert the InstallShield codes to standard C#
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);
            string pstrEdit1 = Helper_FixInstallShieldString(strEdit1);
            // The choice list and the current selection are cleaned just like the serial text
            // before they reach the dialog.
            string pstrSelections = Helper_FixInstallShieldString(strSelections);
            string pstrSelection = Helper_FixInstallShieldString(strSelection);

            // Create the dialog
            DlgSerialNumber2 myDialog = null;
            try
            {
                myDialog = new DlgSerialNumber2();
                if (myDialog == null)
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

            // ********************
            // The Windows API for modal dialogs needs a window handle, when and if called
            Win32Window win = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win = null;
                }
            }

            // ****************************************
            // Process the config string from InstallShield
            Dictionary<String, String> Configs;
            try
            {
                Configs = Helper_ProcessDlgInitData(strFixedConfig, ref dupconfig);
                if (dupconfig > 0)
                {
                    strErrorMsg = dupconfig + " duplicate config value(s).";
                }

                // ****************************************
                // Initialize common variables
                Helper_InitTemplateDlgVars(myDialog, Configs);

                // ********************
                // Custom INIT Options
                // Process the input options
                string pConfig;
                if (Configs.TryGetValue(INIT_OPTION_EXPLANATION, out pConfig))
                {
                    myDialog.m_strExplanation = pConfig;
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out pConfig))
                {
                    myDialog.m_strTextbox1Caption = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_DISABLE_TEXTBOX1, out pConfig))
                {
                    if ((string.Compare(pConfig, "True", true) == 0))
                    {
                        myDialog.m_bDisableTextbox1 = true;
                    }
                }

                // Set the input object's data
                myDialog.m_strSerialNumber = pstrEdit1;

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out pConfig))
                {
                    myDialog.m_strOption1Caption = pConfig;
                }
                if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    myDialog.m_bOption1 = true;
                }
                else
                {
                    myDialog.m_bOption1 = false;
                }
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX1_EXCLUSIVE, out pConfig))
                {
                    if ((string.Compare(pConfig, "True", true) == 0))
                    {
                        myDialog.m_bOption1IsExclusive = true;
                    }
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out pConfig))
                {
                    myDialog.m_strHyperlink1Caption = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_HYPERLINK2_CAPTION, out pConfig))
                {
                    myDialog.m_strHyperlink2Caption = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_HYPERLINK2_CLICKS_NEXT, out pConfig))
                {
                    if ((string.Compare(pConfig, "True", true) == 0))
                    {
                        // Unlike the page above, this one takes the clicks-next flag from config,
                        // and only a case-insensitive "True" sets it. Without it, clicking the
                        // second link on OK still reports Next.
                        myDialog.m_Hyperlink2ClicksNext = true;
                    }
                }

                // ********************
                // Create the selections
                if (Configs.TryGetValue(INIT_OPTION_COMBOBOX1_CAPTION, out pConfig))
                {
                    // The combobox caption labels the dropdown; the items themselves come from
                    // strSelections, not from the config dictionary.
                    myDialog.m_strComboBox_DropdownCaption = pConfig;
                }

                // Worked example: "Basic||Pro|" splits into "Basic", "", "Pro" and "". The length
                // check drops the empty pieces, so Basic and Pro are added. Duplicate names are
                // kept as separate entries, and an empty list adds nothing.
                if (pstrSelections.Length > 0)
                {
                    foreach (string strItem in pstrSelections.Split(new[] { '|' }))
                    {
                        if (strItem.Length > 0)
                        {
                            // Items are appended to the dialog's existing list, so any entries the
                            // dialog object already held stay ahead of them.
                            myDialog.m_listCombobox.Add(strItem);
                        }
                    }
                }

                // Create the selected selection
                myDialog.m_strSelection = pstrSelection;

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT1, out pConfig))
                {
                    // As on the first serial page, the first and second static texts become the
                    // options header and the footer.
                    myDialog.m_strOptionsHeader = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out pConfig))
                {
                    myDialog.m_strOption2Caption = pConfig;
                }

                if (lOption2 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    myDialog.m_bOption2 = true;
                }
                else
                {
                    myDialog.m_bOption2 = false;
                }
                if (Configs.TryGetValue(INIT_OPTION_CHECKBOX3_CAPTION, out pConfig))
                {
                    myDialog.m_strOption3Caption = pConfig;
                }
                if (lOption3 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    myDialog.m_bOption3 = true;
                }
                else
                {
                    myDialog.m_bOption3 = false;
                }

                // ********************
                // Process the input options
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT2, out pConfig))
                {
                    myDialog.m_strFooter = pConfig;
                }

                // ****************************************
                // Finally perform the dialog initialization
                retval = myDialog.InitDialogInstance();
                if (retval != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + myDialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // ****************************************
            // Show the dialog box until the user clicks the Cancel, Ignore or OK buttons
            while (true)
            {
                try
                {
                    if (win == null)
                    {
                        result = myDialog.ShowDialog();
                    }
                    else
                    {
                        result = myDialog.ShowDialog(win);
                    }
                }
                catch (Exception e)
                {
                    // Attempt to fix the misbehaving dialog parent
                    if (win != null && e.ToString().Contains("0x80004005"))
                    {
                        win = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

                break;
            }

            // ****************************************
            // Write the results

            // Copy the results to the return value
            strEdit1 = myDialog.m_strSerialNumber;
            if (myDialog.m_bOption1 == true)
            {
                lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }

            if (myDialog.m_bOption2 == true)
            {
                lOption2 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption2 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            if (myDialog.m_bOption3 == true)
            {
                lOption3 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption3 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }

            // The selection is returned as the dialog holds it after closing, and this method does
            // not check it against the list of choices.
            strSelection = myDialog.m_strSelection;

            // ****************************************
            // Evaluate the dialog result
            retval = INSTALLSHIELD_NEXT;
            if (result == DialogResult.OK)
            {
                // The link code is returned only when OK, the config-enabled flag and an actual
                // click on the second link all coincide.
                if (myDialog.m_Hyperlink2ClicksNext && myDialog.m_Hyperlink2Clicked)
                {
                    retval = INSTALLSHIELD_HYPERLINK2;
                }
                else
                {
                    retval = INSTALLSHIELD_NEXT;
                }
            }
            if (result == DialogResult.Cancel)
            {
                retval = INSTALLSHIELD_CANCEL;
            }
            if (result == DialogResult.Ignore)
            {
                retval = INSTALLSHIELD_BACK;
            }

            // ****************************************
            return retval;
        }

        /// <summary>
        /// Shows the product picker. strProductsInfo describes the products, and
        /// strSelectedProducts holds the current selection as a pipe-delimited string, which is
        /// returned as edited. A Retry result, reported for the refresh button, gives the caller a
        /// code to reload product data and call again.
        /// </summary>
        public int IUCS_ShowDialogProductSelection(long iParentWnd, string strConfig, string strProductsInfo, 
            ref string strSelectedProducts,
            ref string strErrorMsg)
        {

            // ****************************************
            // Initialization

            int retval = 0;    // The return value of this function
            int dupconfig = 0;
            DialogResult result;

            // Convert the InstallShield codes to standard C#
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);
            // The products text is passed to the dialog exactly as cleaned; this method does not
            // parse its format.
            string pstrProductsInfo = Helper_FixInstallShieldString(strProductsInfo);
            string pstrSelectedProducts = Helper_FixInstallShieldString(strSelectedProducts);

            // Create the dialog
            DlgSelectProducts myDialog = null;
            try
            {
                myDialog = new DlgSelectProducts();
                if (myDialog == null)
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

            // ********************
            // The Windows API for modal dialogs needs a window handle, when and if called
            Win32Window win = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win = null;
                }
            }

            // Normalizes a nonempty selection so every entry is enclosed by pipes on both sides.
            // For example, "A|B" becomes "|A|B|", "|A" becomes "|A|", "|A|" is unchanged, and an
            // empty string stays empty without gaining pipes.
            if (pstrSelectedProducts.Length > 0)
            {
                if (pstrSelectedProducts[0] != '|')
                {
                    pstrSelectedProducts = "|" + pstrSelectedProducts;
                }
                if (pstrSelectedProducts.EndsWith("|") == false)
                {
                    pstrSelectedProducts = pstrSelectedProducts + "|";
                }
            }

            // ****************************************
            // Process the config string from InstallShield
            Dictionary<String, String> Configs;
            try
            {
                Configs = Helper_ProcessDlgInitData(strFixedConfig, ref dupconfig);
                if (dupconfig > 0)
                {
                    strErrorMsg = dupconfig + " duplicate config value(s).";
                }

                // ****************************************
                // Initialize common variables
                Helper_InitTemplateDlgVars(myDialog, Configs);

                // ********************
                // Custom INIT Options
                // Process the input options
                string pConfig;
                if (Configs.TryGetValue(INIT_OPTION_EXPLANATION, out pConfig))
                {
                    myDialog.m_strExplanation = pConfig;
                }

                // Input
                myDialog.m_strProductsInfo = pstrProductsInfo;
                myDialog.m_strSelectedProducts = pstrSelectedProducts;

                // The refresh button is hidden by default. When the key is present, any value
                // other than a case-insensitive "True" shows it, so both "False" and "no" reveal
                // the button.
                myDialog.m_bHideRefreshButton = true;
                if (Configs.TryGetValue(INIT_OPTION_HIDE_BUTTON1, out pConfig))
                {
                    if (string.Compare(pConfig, "True", true) == 0)
                    {
                        myDialog.m_bHideRefreshButton = true;
                    }
                    else
                    {
                        myDialog.m_bHideRefreshButton = false;
                    }
                }

                // ****************************************
                // Finally perform the dialog initialization
                retval = myDialog.InitDialogInstance();
                // Unlike the registration and serial pages, this picker applies only the
                // explanation key itself before initialization.
                if (retval != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + myDialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // ****************************************
            // Show the dialog box until the user clicks the Cancel, Ignore or OK buttons
            while (true)
            {
                try
                {
                    if (win == null)
                    {
                        result = myDialog.ShowDialog();
                    }
                    else
                    {
                        result = myDialog.ShowDialog(win);
                    }
                }
                catch (Exception e)
                {
                    // Attempt to fix the misbehaving dialog parent
                    if (win != null && e.ToString().Contains("0x80004005"))
                    {
                        win = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

                break;
            }

            // Copy error message and selected products
            if (string.IsNullOrEmpty(myDialog.m_strErrorMsg) == false)
            {
                // After the dialog closes, a nonempty dialog error replaces strErrorMsg, including
                // any duplicate-config message, but the navigation code is still returned
                // normally. This lets the dialog report a problem without turning the call into a
                // -1 failure.
                strErrorMsg = myDialog.m_strErrorMsg;
            }
            // The returned selection is the dialog's string as it stands; it is not re-wrapped
            // with pipes on the way out.
            strSelectedProducts = myDialog.m_strSelectedProducts;

            // ****************************************
            // Evaluate the dialog result
            retval = INSTALLSHIELD_NEXT;
            if (result == DialogResult.OK)
            {
                retval = INSTALLSHIELD_NEXT;
            }
            if (result == DialogResult.Cancel)
            {
                retval = INSTALLSHIELD_CANCEL;
            }
            if (result == DialogResult.Ignore)
            {
                retval = INSTALLSHIELD_BACK;
            }
            // Retry maps to RETRY. Each branch tests a distinct DialogResult value, so at most one
            // of them overrides the initial Next.
            if (result == DialogResult.Retry)      // Refresh ISS data button pressed
            {
                retval = INSTALLSHIELD_RETRY;
            }

            // ****************************************
            return retval;
        }

        /// <summary>
        /// Same flow as the picker above but on the second picker class, with an extra
        /// marketing-text option read before the explanation. The pipe normalization,
        /// refresh-button default, error copy-back and result mapping, including Retry, all match
        /// the first picker.
        /// </summary>
        public int IUCS_ShowDialogProductSelection2(long iParentWnd, string strConfig, string strProductsInfo, 
            ref string strSelectedProducts,
            ref string strErrorMsg)
        {

            // ****************************************
            // Initialization

            int retval = 0;    // The return value of this function
            int dupconfig = 0;
            DialogResult result;

            // Convert the InstallShield codes to standard C#
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);
            string pstrProductsInfo = Helper_FixInstallShieldString(strProductsInfo);
            string pstrSelectedProducts = Helper_FixInstallShieldString(strSelectedProducts);

            // Create the dialog
            DlgSelectProducts2 myDialog = null;
            try
            {
                myDialog = new DlgSelectProducts2();
                if (myDialog == null)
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

            // ********************
            // The Windows API for modal dialogs needs a window handle, when and if called
            Win32Window win = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win = null;
                }
            }

            // Input
            if (pstrSelectedProducts.Length > 0)
            {
                // Same pipe wrapping as the first picker: "X" becomes "|X|", and an empty
                // selection is left empty.
                if (pstrSelectedProducts[0] != '|')
                {
                    pstrSelectedProducts = "|" + pstrSelectedProducts;
                }
                if (pstrSelectedProducts.EndsWith("|") == false)
                {
                    pstrSelectedProducts = pstrSelectedProducts + "|";
                }
            }

            // ****************************************
            // Process the config string from InstallShield
            Dictionary<String, String> Configs;
            try
            {
                Configs = Helper_ProcessDlgInitData(strFixedConfig, ref dupconfig);
                if (dupconfig > 0)
                {
                    strErrorMsg = dupconfig + " duplicate config value(s).";
                }

                // ****************************************
                // Initialize common variables
                Helper_InitTemplateDlgVars(myDialog, Configs);

                // ********************
                // Custom INIT Options
                // Process the input options
                string pConfig;
                if (Configs.TryGetValue(INIT_OPTION_MARKETING_TEXT, out pConfig))
                {
                    // Marketing text is read only by this picker; the first picker ignores the
                    // key.
                    myDialog.m_strMarketingText = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_EXPLANATION, out pConfig))
                {
                    myDialog.m_strExplanation = pConfig;
                }

                // Input
                myDialog.m_strProductsInfo = pstrProductsInfo;
                myDialog.m_strSelectedProducts = pstrSelectedProducts;

                myDialog.m_bHideRefreshButton = true;
                if (Configs.TryGetValue(INIT_OPTION_HIDE_BUTTON1, out pConfig))
                {
                    if (string.Compare(pConfig, "True", true) == 0)
                    {
                        myDialog.m_bHideRefreshButton = true;
                    }
                    else
                    {
                        myDialog.m_bHideRefreshButton = false;
                    }
                }

                // ****************************************
                // Finally perform the dialog initialization
                retval = myDialog.InitDialogInstance();
                if (retval != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + myDialog.m_strErrorMsg;
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // ****************************************
            // Show the dialog box until the user clicks the Cancel, Ignore or OK buttons
            while (true)
            {
                try
                {
                    if (win == null)
                    {
                        result = myDialog.ShowDialog();
                    }
                    else
                    {
                        result = myDialog.ShowDialog(win);
                    }
                }
                catch (Exception e)
                {
                    // Attempt to fix the misbehaving dialog parent
                    if (win != null && e.ToString().Contains("0x80004005"))
                    {
                        win = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

                break;
            }

            // As in the first picker, a dialog-reported error is passed back without changing the
            // navigation code.
            if (string.IsNullOrEmpty(myDialog.m_strErrorMsg) == false)
            {
                strErrorMsg = myDialog.m_strErrorMsg;
            }
            strSelectedProducts = myDialog.m_strSelectedProducts;

            // ****************************************
            // Evaluate the dialog result
            retval = INSTALLSHIELD_NEXT;
            if (result == DialogResult.OK)
            {
                retval = INSTALLSHIELD_NEXT;
            }
            if (result == DialogResult.Cancel)
            {
                retval = INSTALLSHIELD_CANCEL;
            }
            if (result == DialogResult.Ignore)   // Back button pressed
            {
                retval = INSTALLSHIELD_BACK;
            }
            if (result == DialogResult.Retry)      // Refresh ISS data button pressed
            {
                retval = INSTALLSHIELD_RETRY;
            }

            // ****************************************
            return retval;
        }

        /// <summary>
        /// Starts the progress dialog on its own thread and returns 1 at once, without waiting for
        /// the dialog to appear or close. strErrorMsg is not written, so problems inside the thread
        /// are not reported to the caller through this call.
        /// </summary>
        public int IUCS_ShowDialogDownloadAndInstallProgress(long iParentWnd, string strConfig, string strProductsInfo, 
            ref string strErrorMsg)
        {
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);
            string pstrProductsInfo = Helper_FixInstallShieldString(strProductsInfo);

            // SetApartmentState has to be called before Start, and the STA setting is what lets
            // the thread host WinForms windows.
            Thread thread = new Thread(Helper_ShowDlgThread);
            thread.SetApartmentState(ApartmentState.STA);
            // Convert.ToString gives the decimal text of the handle, so 65852 becomes "65852" and
            // a zero handle is passed as "0". The thread routine gets the handle only through this
            // text.
            string strParam = System.Convert.ToString(iParentWnd);
            // The routing entries are placed in front of the caller's config. For a cleaned config
            // "<config>", the thread receives
            // "DialogToShow=DownloadAndInstallProgress|ParentWindowHandle=65852|<config>".
            strFixedConfig = "DialogToShow=DownloadAndInstallProgress|ParentWindowHandle=" + strParam + "|" + strFixedConfig;

            // Store products info text in data buffer
            strDataBuffer1 = pstrProductsInfo;

            // strDataBuffer1 is an instance field rather than a thread argument. It is assigned
            // before Start so the text is in place when the thread begins, and each call
            // overwrites what an earlier call stored.
            thread.Start(strFixedConfig);

            // The return value is fixed at 1 and does not depend on the dialog.
            return 1;
        }

        /// <summary>
        /// Identical to the method above except that the routing entry names the second progress
        /// dialog, so the thread routine picks the other form while the products text travels the
        /// same shared-field way.
        /// </summary>
        public int IUCS_ShowDialogDownloadAndInstallProgress2(long iParentWnd, string strConfig, string strProductsInfo, 
            ref string strErrorMsg)
        {
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);
            string pstrProductsInfo = Helper_FixInstallShieldString(strProductsInfo);

            Thread thread = new Thread(Helper_ShowDlgThread);
            thread.SetApartmentState(ApartmentState.STA);
            string strParam = System.Convert.ToString(iParentWnd);
            strFixedConfig = "DialogToShow=DownloadAndInstallProgress2|ParentWindowHandle=" + strParam + "|" + strFixedConfig;

            // Store products info text in data buffer
            strDataBuffer1 = pstrProductsInfo;

            thread.Start(strFixedConfig);

            return 1;
        }

        /// <summary>
        /// Shows the error details dialog, configured from its instance ID, window title, heading
        /// and two file settings. No result mapping is done: it returns 1 once the user closes the
        /// dialog, or -1 on failure.
        /// </summary>
        public int IUCS_ShowDialogErrorDetails(long iParentWnd, string strConfig, ref string strErrorMsg)
        {
            // ****************************************
            // Initialization

            int dupconfig = 0;

            // Convert the InstallShield codes to standard C#
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);

            DlgErrorDetails_NoTemplate myDialog = null;
            try
            {
                myDialog = new DlgErrorDetails_NoTemplate();
                if (myDialog == null)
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

            // ********************
            // The Windows API for modal dialogs needs a window handle, when and if called
            Win32Window win = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win = null;
                }
            }

            // ****************************************
            // Process the config string from InstallShield
            Dictionary<String, String> Configs;
            try
            {
                // This page does not call Helper_InitTemplateDlgVars; the instance ID, window
                // title and heading are read directly from the dictionary below.
                Configs = Helper_ProcessDlgInitData(strFixedConfig, ref dupconfig);
                if (dupconfig > 0)
                {
                    strErrorMsg = dupconfig + " duplicate config value(s).";
                }

                // ********************
                // Process the input options
                string pConfig;
                if (Configs.TryGetValue(INIT_OPTION_DLG_INSTANCE_ID, out pConfig))
                {
                    myDialog.m_strDlgInstanceID = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_WINDOW_TITLE, out pConfig))
                {
                    myDialog.m_strWindowTitle = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_HEADING, out pConfig))
                {
                    myDialog.m_strTitle = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_FILE1, out pConfig))
                {
                    // The first and second file keys go to the message source and the details
                    // source respectively.
                    myDialog.m_strSourceFile_Message = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_FILE2, out pConfig))
                {
                    myDialog.m_strSourceFile_Details = pConfig;
                }

                // ****************************************
                // Finally perform the dialog initialization
                if (myDialog.InitDialogInstance() != 0)
                {
                    // This initialization failure returns a fixed message that does not include
                    // the dialog's own error text.
                    strErrorMsg = "Dialog initialization failed. ";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // ****************************************
            // Show the dialog box until the user closes it
            while (true)
            {
                try
                {
                    if (win == null)
                    {
                        // The DialogResult is discarded, so any way of closing the dialog counts
                        // as success.
                        myDialog.ShowDialog();
                    }
                    else
                    {
                        myDialog.ShowDialog(win);
                    }
                }
                catch (Exception e)
                {
                    // Attempt to fix the misbehaving dialog parent
                    if (win != null && e.ToString().Contains("0x80004005"))
                    {
                        win = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

                break;
            }

            // ****************************************
            return 1;
        }

        /// <summary>
        /// Shows a two-button message box with up to three text blocks, a window title and
        /// configurable button captions. Returns Next or Cancel, or -1 with a message when
        /// creation, initialization or display fails.
        /// </summary>
        public int IUCS_ShowDialogMsgBox1(long iParentWnd, string strConfig, ref string strErrorMsg)
        {
            // ****************************************
            // Initialization
            int retval = 0;    // The return value of this function
            int dupconfig = 0;
            DialogResult result;

            // Convert the InstallShield codes to standard C#
            string strFixedConfig = Helper_FixInstallShieldString(strConfig);

            DlgMsgBox1 myDialog = null;
            try
            {
                myDialog = new DlgMsgBox1();
                if (myDialog == null)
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

            // ********************
            // The Windows API for modal dialogs needs a window handle, when and if called
            Win32Window win = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win = null;
                }
            }

            // ****************************************
            // Process the config string from InstallShield
            Dictionary<String, String> Configs;
            try
            {
                Configs = Helper_ProcessDlgInitData(strFixedConfig, ref dupconfig);
                if (dupconfig > 0)
                {
                    strErrorMsg = dupconfig + " duplicate config value(s).";
                }

                // ********************
                // Process the input options
                string pConfig;
                // Like the error details page, this box sets its instance ID and window title
                // itself instead of going through the shared template helper.
                if (Configs.TryGetValue(INIT_OPTION_DLG_INSTANCE_ID, out pConfig))
                {
                    myDialog.m_strDlgInstanceID = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_WINDOW_TITLE, out pConfig))
                {
                    myDialog.m_strWindowTitle = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_NEXT_BUTTON_CAPTION, out pConfig))
                {
                    // The next-button caption key labels the OK button, and the cancel caption key
                    // labels the Cancel button.
                    myDialog.m_strOKButtonCaption = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_CANCEL_BUTTON_CAPTION, out pConfig))
                {
                    myDialog.m_strCancelButtonCaption = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT1, out pConfig))
                {
                    myDialog.m_strText1 = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT2, out pConfig))
                {
                    myDialog.m_strText2 = pConfig;
                }
                if (Configs.TryGetValue(INIT_OPTION_STATIC_TEXT3, out pConfig))
                {
                    myDialog.m_strText3 = pConfig;
                }

                // ****************************************
                // Finally perform the dialog initialization
                retval = myDialog.InitDialogInstance();
                if (retval != 0)
                {
                    strErrorMsg = "Dialog initialization failed. ";
                    return -1;
                }
            }
            catch (Exception e)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + e.ToString();
                return -1;
            }

            // ****************************************
            // Show the dialog box until the user clicks the Cancel or Accept buttons
            while (true)
            {
                try
                {
                    if (win == null)
                    {
                        result = myDialog.ShowDialog();
                    }
                    else
                    {
                        result = myDialog.ShowDialog(win);
                    }
                }
                catch (Exception e)
                {
                    // Attempt to fix the misbehaving dialog parent
                    if (win != null && e.ToString().Contains("0x80004005"))
                    {
                        win = null;
                        continue;
                    }
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + e.ToString();
                    return -1;
                }

                break;
            }

            // ****************************************
            // Evaluate the dialog result
            retval = INSTALLSHIELD_NEXT;
            // Only OK and Cancel are mapped. Any other result, such as Ignore or None, keeps the
            // initial Next, so this box never reports Back.
            if (result == DialogResult.OK)
            {
                retval = INSTALLSHIELD_NEXT;
            }
            if (result == DialogResult.Cancel)
            {
                retval = INSTALLSHIELD_CANCEL;
            }

            // ****************************************
            return retval;
        }
    }
}
