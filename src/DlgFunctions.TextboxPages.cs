/*
 * These methods show modal Windows Forms dialogs that hold one, two, three or five text boxes (the
 * last also has a checkbox), and hand the edited values back through ref parameters along with a
 * navigation code. Every method runs the same stages in order: it passes the incoming strings
 * through Helper_FixInstallShieldString, creates the form, wraps the optional parent handle, and
 * parses the config string into a key/value dictionary while counting duplicate keys. It then
 * applies the shared template settings and the dialog-specific keys, calls InitDialogInstance,
 * shows the form modally, and copies the fields back to the caller. A failure at any stage returns
 * -1 and puts a stage-specific message in strErrorMsg. Otherwise DialogResult.OK, Cancel and
 * Ignore map to INSTALLSHIELD_NEXT, INSTALLSHIELD_CANCEL and INSTALLSHIELD_BACK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        //===================================================================

        public int IUCS_ShowDialog1Textbox(long iParentWnd,
                            string strConfig,
                            ref string strEdit1,
                            ref string strErrorMsg)
        {
            // iRet first holds the status returned by InitDialogInstance, and is then reused for
            // the navigation code returned at the end, so its early value never reaches the
            // caller.
            int iRet = 0;
            // Helper_ProcessDlgInitData fills iDuplicates with the number of repeated config keys;
            // it stays 0 when every key appears once.
            int iDuplicates = 0;
            // dlgResult is assigned only inside the show loop, and that loop is left by break only
            // after ShowDialog has returned, so the value is always set by the time the mapping
            // below reads it.
            DialogResult dlgResult;
            // The config text and the starting text both go through Helper_FixInstallShieldString,
            // so the dialog works on the converted copies; the caller's strEdit1 itself is not
            // touched until the edited text is written back at the end.
            string strFinalConfig = Helper_FixInstallShieldString(strConfig);
            string strFinalEdit1 = Helper_FixInstallShieldString(strEdit1);

            Dlg1Textbox dlg = null;
            try
            {
                // Creating the form in its own try block gives constructor exceptions their own
                // message and returns before any parent handle is wrapped.
                dlg = new Dlg1Textbox();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the exception type, message and stack trace into strErrorMsg,
                // so the caller gets the full text rather than only the Message property.
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return (-1);
            }

            Win32Window win32Wnd = null;
            // A handle of zero or a negative value means no owner, and the dialog is later shown
            // without one.
            if (iParentWnd > 0)
            {
                try
                {
                    // The raw handle value is wrapped so it can be passed to
                    // ShowDialog(IWin32Window) as the owner window.
                    win32Wnd = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    // A failure while wrapping the handle is not reported; the method falls back
                    // to an unowned dialog instead of aborting.
                    win32Wnd = null;
                }
            }

            try
            {
                //
                // Prepare, initialize, and configure the dialog
                //
                Dictionary<string, string> DlgInitData = Helper_ProcessDlgInitData(strFinalConfig, ref iDuplicates);
                if (iDuplicates > 0)
                {
                    // Duplicate keys produce only a warning and do not stop the method. If nothing
                    // later fails, this text is left in strErrorMsg while a normal navigation code
                    // is returned. When there are no duplicates and no failure, strErrorMsg keeps
                    // whatever value the caller passed in.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }

                // The template helper runs before the dialog-specific keys are copied, so any
                // field it also sets is overwritten by the assignments that follow.
                Helper_InitTemplateDlgVars(dlg, DlgInitData);

                string strTempValue;

                // Each TryGetValue copies a value only when its key is present; an absent key
                // leaves the dialog field as the constructor left it.
                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextboxCaption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTempValue))
                {
                    // The maximum length is handed over as raw text; this method neither parses
                    // nor range-checks it.
                    dlg.m_strTextboxMaxLength = strTempValue;
                }

                // Unlike the config-driven fields, the starting text is always assigned, so the
                // box opens with the converted caller value even when the config is empty.
                dlg.m_strEdit1 = strFinalEdit1;

                // There is nothing special to add to this dialog
                //

                if ((iRet = dlg.InitDialogInstance()) != 0)
                {
                    // A non-zero status from InitDialogInstance aborts before the form is shown.
                    // The dialog's own m_strErrorMsg is appended so its reason reaches the caller,
                    // and this message replaces any duplicate-key warning set above.
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                // This catch covers every setup step after creation: parsing, the template helper,
                // the field assignments and InitDialogInstance.
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return (-1);
            }

            // The loop runs at most twice. The first pass uses the owner when one was wrapped; if
            // that attempt fails with the recognised code, the owner is dropped and the second
            // pass shows the form unowned.
            while (true)
            {
                try
                {
                    // ShowDialog blocks until the form closes, and the owner overload is used only
                    // while the wrapper is non-null.
                    if (win32Wnd == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(win32Wnd);
                }
                catch (Exception ex)
                {
                    // A retry happens only when an owner was used and the exception text contains
                    // that code. Setting win32Wnd to null means a second failure skips this branch
                    // and returns -1, so the loop cannot repeat forever.
                    if (win32Wnd != null && ex.ToString().Contains("0x80004005"))
                    {
                        win32Wnd = null;
                        continue;
                    }

                    // Any other show failure, or a second failure after the retry, ends the method
                    // with -1.
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                // This break is reached only after ShowDialog has returned a result.
                break;
            }

            // The text is copied back whichever button closed the dialog, so even a cancelled
            // dialog overwrites the caller's strEdit1 with the form's current field value.
            strEdit1 = dlg.m_strEdit1;

            // Starting from INSTALLSHIELD_NEXT means any result other than the three checked
            // below, such as Yes, No, Retry or Abort, is also reported as next.
            iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
            // The back action is carried as DialogResult.Ignore; only this result produces
            // INSTALLSHIELD_BACK.
            if (dlgResult == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

            // The caller receives -1 on any failure above, and otherwise exactly one of the three
            // navigation constants.
            return (iRet);
        }

        //===================================================================

        public int IUCS_ShowDialog1Textbox2(long iParentWnd,
                        string strConfig,
                        ref string strEdit1,
                        ref string strErrorMsg)
        {
            // Runs the same stages with the same return codes as IUCS_ShowDialog1Textbox. The
            // differences are the Dlg1Textbox2 form and the footer key applied below.
            int iRet = 0;
            int iDuplicates = 0;
            DialogResult dlgResult;
            string strFinalConfig = Helper_FixInstallShieldString(strConfig);
            // Only the config string and the single starting text are converted; strErrorMsg is
            // used purely as an output.
            string strFinalEdit1 = Helper_FixInstallShieldString(strEdit1);

            Dlg1Textbox2 dlg = null;
            try
            {
                dlg = new Dlg1Textbox2();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return (-1);
            }

            Win32Window win32Wnd = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win32Wnd = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win32Wnd = null;
                }
            }

            try
            {
                //
                // Prepare, initialize, and configure the dialog
                //
                Dictionary<string, string> DlgInitData = Helper_ProcessDlgInitData(strFinalConfig, ref iDuplicates);
                // As in the single-textbox method, a duplicate-key count here is only a warning
                // and can survive into a successful return.
                if (iDuplicates > 0)
                {
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }

                // Shared template settings are applied first, so the explanation, caption, length
                // and footer values below override any field the helper also sets.
                Helper_InitTemplateDlgVars(dlg, DlgInitData);

                string strTempValue;

                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextboxCaption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextboxMaxLength = strTempValue;
                }

                dlg.m_strEdit1 = strFinalEdit1;

                // INIT_OPTION_FOOTER fills m_strFootnote. It is the only key this method reads
                // that IUCS_ShowDialog1Textbox does not, and without it the footnote keeps its
                // constructed value.
                if (DlgInitData.TryGetValue(INIT_OPTION_FOOTER, out strTempValue))
                {
                    dlg.m_strFootnote = strTempValue;
                }

                if ((iRet = dlg.InitDialogInstance()) != 0)
                {
                    // Initialization failure returns -1 before the form appears, so strEdit1 keeps
                    // the caller's original value in this case.
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return (-1);
            }

            // Same two-attempt show loop: when the owner attempt fails with the recognised code,
            // the second attempt runs without an owner, and any other exception returns -1.
            while (true)
            {
                try
                {
                    if (win32Wnd == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(win32Wnd);
                }
                catch (Exception ex)
                {
                    if (win32Wnd != null && ex.ToString().Contains("0x80004005"))
                    {
                        win32Wnd = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            // The edited text is written back even after Cancel or Ignore, because the copy does
            // not depend on dlgResult.
            strEdit1 = dlg.m_strEdit1;

            // Results other than OK, Cancel and Ignore fall through to INSTALLSHIELD_NEXT here as
            // well.
            iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

            return (iRet);
        }

        //===================================================================

        public int IUCS_ShowDialog2Textboxes(long iParentWnd,
                                                        string strConfig,
                                                        ref string strEdit1,
                                                        ref string strEdit2,
                                                        ref string strErrorMsg)
        {
            // Two-textbox version of the same flow; each caption and length key is numbered to
            // match its box and its ref parameter.
            int iRet = 0;
            int iDuplicates = 0;
            DialogResult dlgResult;
            string strFinalConfig = Helper_FixInstallShieldString(strConfig);
            string strFinalEdit1 = Helper_FixInstallShieldString(strEdit1);
            // The second starting value is converted separately, so strEdit1 and strEdit2 are
            // handled independently and the text of one never affects the other.
            string strFinalEdit2 = Helper_FixInstallShieldString(strEdit2);

            Dlg2Textboxes dlg = null;
            try
            {
                dlg = new Dlg2Textboxes();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return (-1);
            }

            Win32Window win32Wnd = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win32Wnd = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win32Wnd = null;
                }
            }

            try
            {
                //
                // Prepare, initialize, and configure the dialog
                //
                Dictionary<string, string> DlgInitData = Helper_ProcessDlgInitData(strFinalConfig, ref iDuplicates);
                if (iDuplicates > 0)
                {
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, DlgInitData);

                string strTempValue;

                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                // TEXTBOX1 keys go to the Textbox1 fields and TEXTBOX2 keys to the Textbox2
                // fields; giving only one of the pair leaves the other box at its constructed
                // caption or length.
                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox1MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strTempValue))
                {
                    // Both length values stay strings here, so a non-numeric value only matters
                    // when the dialog itself reads it.
                    dlg.m_strTextbox2MaxLength = strTempValue;
                }

                // Both starting texts are assigned after the config keys, and they come only from
                // the ref parameters, never from the config dictionary.
                dlg.m_strEdit1 = strFinalEdit1;
                dlg.m_strEdit2 = strFinalEdit2;

                // There is nothing special to add to this dialog
                //

                if ((iRet = dlg.InitDialogInstance()) != 0)
                {
                    // When InitDialogInstance fails, neither strEdit1 nor strEdit2 is changed,
                    // because the write-back below is never reached.
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return (-1);
            }

            // Show loop with at most one unowned retry, matching the other methods.
            while (true)
            {
                try
                {
                    if (win32Wnd == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(win32Wnd);
                }
                catch (Exception ex)
                {
                    if (win32Wnd != null && ex.ToString().Contains("0x80004005"))
                    {
                        win32Wnd = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            // Both values are copied back together after any close result, including Cancel.
            strEdit1 = dlg.m_strEdit1;
            strEdit2 = dlg.m_strEdit2;

            // Navigation mapping: OK gives next, Cancel gives cancel, Ignore gives back, and
            // anything else gives next.
            iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

            return (iRet);
        }

        //===================================================================

        public int IUCS_ShowDialog2Textboxes_2(long iParentWnd,
                                                string strConfig,
                                                ref string strEdit1,
                                                ref string strEdit2,
                                                ref string strErrorMsg)
        {
            // Same two-textbox flow for Dlg2Textboxes_2, which also reads a second explanation
            // key.
            int iRet = 0;
            int iDuplicates = 0;
            DialogResult dlgResult;
            string strFinalConfig = Helper_FixInstallShieldString(strConfig);
            string strFinalEdit1 = Helper_FixInstallShieldString(strEdit1);
            // The two starting texts are converted before the form exists, so a failure while
            // creating the form still leaves the caller's values unchanged.
            string strFinalEdit2 = Helper_FixInstallShieldString(strEdit2);

            Dlg2Textboxes_2 dlg = null;
            try
            {
                dlg = new Dlg2Textboxes_2();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return (-1);
            }

            Win32Window win32Wnd = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win32Wnd = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win32Wnd = null;
                }
            }

            try
            {
                //
                // Prepare, initialize, and configure the dialog
                //
                Dictionary<string, string> DlgInitData = Helper_ProcessDlgInitData(strFinalConfig, ref iDuplicates);
                if (iDuplicates > 0)
                {
                    // A duplicate-key warning written here is replaced if a later stage fails, and
                    // kept otherwise.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, DlgInitData);

                string strTempValue;

                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                // INIT_OPTION_EXPLANATION2 fills m_strExplanation2 independently of the first
                // explanation, so either one can be set without the other.
                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION2, out strTempValue))
                {
                    dlg.m_strExplanation2 = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox1MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox2MaxLength = strTempValue;
                }

                // The starting values are assigned after all text settings and before
                // InitDialogInstance, so they are already on the form object when that call runs.
                dlg.m_strEdit1 = strFinalEdit1;
                dlg.m_strEdit2 = strFinalEdit2;

                // There is nothing special to add to this dialog
                //

                if ((iRet = dlg.InitDialogInstance()) != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return (-1);
            }

            // Two-attempt show loop; win32Wnd is cleared only on the recognised failure.
            while (true)
            {
                try
                {
                    if (win32Wnd == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(win32Wnd);
                }
                catch (Exception ex)
                {
                    if (win32Wnd != null && ex.ToString().Contains("0x80004005"))
                    {
                        win32Wnd = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            // Write-back happens for every close result, so callers must use the returned code,
            // not the text, to tell whether the user cancelled.
            strEdit1 = dlg.m_strEdit1;
            strEdit2 = dlg.m_strEdit2;

            iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
            // Ignore maps to back; this mapping is the same in every method here.
            if (dlgResult == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

            return (iRet);
        }

        //===================================================================

        public int IUCS_ShowDialog2Textboxes3(long iParentWnd,
                                                string strConfig,
                                                ref string strEdit1,
                                                ref string strEdit2,
                                                ref string strErrorMsg)
        {
            // Reads exactly the same keys as IUCS_ShowDialog2Textboxes and fills the same field
            // names; only the form class, Dlg2Textboxes3, differs.
            int iRet = 0;
            int iDuplicates = 0;
            DialogResult dlgResult;
            string strFinalConfig = Helper_FixInstallShieldString(strConfig);
            string strFinalEdit1 = Helper_FixInstallShieldString(strEdit1);
            string strFinalEdit2 = Helper_FixInstallShieldString(strEdit2);

            Dlg2Textboxes3 dlg = null;
            try
            {
                dlg = new Dlg2Textboxes3();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return (-1);
            }

            Win32Window win32Wnd = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win32Wnd = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win32Wnd = null;
                }
            }

            try
            {
                //
                // Prepare, initialize, and configure the dialog
                //
                Dictionary<string, string> DlgInitData = Helper_ProcessDlgInitData(strFinalConfig, ref iDuplicates);
                if (iDuplicates > 0)
                {
                    // The duplicate count reports repeated keys, but which of the repeated values
                    // the dictionary keeps is decided by Helper_ProcessDlgInitData.
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, DlgInitData);

                string strTempValue;

                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox1MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox2MaxLength = strTempValue;
                }

                // Starting texts are always set from the ref parameters, even when the config
                // string yields no keys at all.
                dlg.m_strEdit1 = strFinalEdit1;
                dlg.m_strEdit2 = strFinalEdit2;

                // There is nothing special to add to this dialog
                //

                if ((iRet = dlg.InitDialogInstance()) != 0)
                {
                    // Initialization failure reports the dialog's own error text after the fixed
                    // prefix.
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return (-1);
            }

            // Same retry rule: at most one retry, and only when an owner window was in use.
            while (true)
            {
                try
                {
                    if (win32Wnd == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(win32Wnd);
                }
                catch (Exception ex)
                {
                    if (win32Wnd != null && ex.ToString().Contains("0x80004005"))
                    {
                        win32Wnd = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            // Both edited values are returned whatever the dialog result was.
            strEdit1 = dlg.m_strEdit1;
            strEdit2 = dlg.m_strEdit2;

            iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

            return (iRet);
        }
        //===================================================================

        public int IUCS_ShowDialog3Textboxes(long iParentWnd,
                                            string strConfig,
                                            ref string strEdit1,
                                            ref string strEdit2,
                                            ref string strEdit3,
                                            ref string strErrorMsg)
        {
            // Three-textbox version; captions, lengths and starting texts are matched by number to
            // the third box as well.
            int iRet = 0;
            int iDuplicates = 0;
            DialogResult dlgResult;
            string strFinalConfig = Helper_FixInstallShieldString(strConfig);
            string strFinalEdit1 = Helper_FixInstallShieldString(strEdit1);
            string strFinalEdit2 = Helper_FixInstallShieldString(strEdit2);
            // Each of the three starting texts is converted on its own before the form is created.
            string strFinalEdit3 = Helper_FixInstallShieldString(strEdit3);

            Dlg3Textboxes dlg = null;
            try
            {
                dlg = new Dlg3Textboxes();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return (-1);
            }

            Win32Window win32Wnd = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win32Wnd = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win32Wnd = null;
                }
            }

            try
            {
                //
                // Prepare, initialize, and configure the dialog
                //
                Dictionary<string, string> DlgInitData = Helper_ProcessDlgInitData(strFinalConfig, ref iDuplicates);
                if (iDuplicates > 0)
                {
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, DlgInitData);

                string strTempValue;

                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                // TEXTBOX3_CAPTION is read only by the three- and five-textbox methods, so the
                // one- and two-textbox methods ignore it if it appears in their config.
                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox3Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox1MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox2MaxLength = strTempValue;
                }

                // The third maximum length is handed over as text, as with the first two.
                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX3_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox3MaxLength = strTempValue;
                }

                // All three starting texts are assigned before InitDialogInstance, so any setup
                // that reads them sees the caller's values.
                dlg.m_strEdit1 = strFinalEdit1;
                dlg.m_strEdit2 = strFinalEdit2;
                dlg.m_strEdit3 = strFinalEdit3;

                // There is nothing special to add to this dialog
                //

                if ((iRet = dlg.InitDialogInstance()) != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return (-1);
            }

            // The owner handle is tried first, with one unowned retry on the recognised failure.
            while (true)
            {
                try
                {
                    if (win32Wnd == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(win32Wnd);
                }
                catch (Exception ex)
                {
                    if (win32Wnd != null && ex.ToString().Contains("0x80004005"))
                    {
                        win32Wnd = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            // All three values are copied back on every close, including Cancel.
            strEdit1 = dlg.m_strEdit1;
            strEdit2 = dlg.m_strEdit2;
            strEdit3 = dlg.m_strEdit3;

            iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
            // Ignore gives INSTALLSHIELD_BACK, Cancel gives INSTALLSHIELD_CANCEL, and OK or any
            // other result gives INSTALLSHIELD_NEXT.
            if (dlgResult == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

            return (iRet);
        }

        //===================================================================

        public int IUCS_ShowDialog5Textboxes1Checkbox(long iParentWnd,
                                            string strConfig,
                                            ref string strEdit1,
                                            ref string strEdit2,
                                            ref string strEdit3,
                                            ref long lOption1,
                                            ref string strEdit4,
                                            ref string strEdit5,
                                            ref string strErrorMsg)
        {
            // Five-textbox version with one checkbox. Note that lOption1 sits between the third
            // and fourth text values in the parameter list, so positional callers must keep that
            // order.
            int iRet = 0;
            int iDuplicates = 0;
            DialogResult dlgResult;
            string strFinalConfig = Helper_FixInstallShieldString(strConfig);
            string strFinalEdit1 = Helper_FixInstallShieldString(strEdit1);
            string strFinalEdit2 = Helper_FixInstallShieldString(strEdit2);
            string strFinalEdit3 = Helper_FixInstallShieldString(strEdit3);
            string strFinalEdit4 = Helper_FixInstallShieldString(strEdit4);
            // All five starting texts are converted up front; lOption1 is numeric and is not
            // converted.
            string strFinalEdit5 = Helper_FixInstallShieldString(strEdit5);
            
            Dlg5Textboxes1Checkbox dlg = null;
            try
            {
                dlg = new Dlg5Textboxes1Checkbox();
                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + ex.ToString();
                return (-1);
            }

            Win32Window win32Wnd = null;
            if (iParentWnd > 0)
            {
                try
                {
                    win32Wnd = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    win32Wnd = null;
                }
            }

            try
            {
                //
                // Prepare, initialize, and configure the dialog
                //
                Dictionary<string, string> DlgInitData = Helper_ProcessDlgInitData(strFinalConfig, ref iDuplicates);
                // The duplicate-key warning behaves as in the other methods: it is replaced by a
                // later failure message or left in place on success.
                if (iDuplicates > 0)
                {
                    strErrorMsg = iDuplicates + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, DlgInitData);

                string strTempValue;

                if (DlgInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strTempValue))
                {
                    dlg.m_strExplanation = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox1Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox2Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX3_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox3Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX4_CAPTION, out strTempValue))
                {
                    dlg.m_strTextbox4Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX5_CAPTION, out strTempValue))
                {
                    // Captions are read for all five boxes; a missing key leaves that box's
                    // caption as the form was built.
                    dlg.m_strTextbox5Caption = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX1_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox1MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX2_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox2MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX3_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox3MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX4_MAX_LENGTH, out strTempValue))
                {
                    dlg.m_strTextbox4MaxLength = strTempValue;
                }

                if (DlgInitData.TryGetValue(INIT_OPTION_TEXTBOX5_MAX_LENGTH, out strTempValue))
                {
                    // All five maximum lengths are handed over as raw text, one key per box.
                    dlg.m_strTextbox5MaxLength = strTempValue;
                }

                dlg.m_strEdit1 = strFinalEdit1;
                dlg.m_strEdit2 = strFinalEdit2;
                dlg.m_strEdit3 = strFinalEdit3;
                dlg.m_strEdit4 = strFinalEdit4;
                // The five starting texts come only from the ref parameters, never from the
                // config.
                dlg.m_strEdit5 = strFinalEdit5;

                if (DlgInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strTempValue))
                {
                    // The checkbox caption comes from config; without
                    // INIT_OPTION_CHECKBOX1_CAPTION the form keeps its constructed caption.
                    dlg.m_strCheckbox1Caption = strTempValue;
                }

                // Resulting setting will be in lOption1
                if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    // Only an exact match with RETURN_DATA_CHECKBOX_CHECKED starts the box ticked.
                    // Any other incoming value, including RETURN_DATA_CHECKBOX_UNCHECKED or an
                    // unrelated number, starts it clear.
                    dlg.m_bOption1 = true;
                }
                else
                {
                    dlg.m_bOption1 = false;
                }

                // Setting the flag to false before the lookup means a missing key, or any value
                // other than "True", leaves the checkbox enabled.
                dlg.m_bDisableOption1 = false;
                if (DlgInitData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX1, out strTempValue))
                {
                    // The comparison ignores case, so "true" and "TRUE" disable the box, while
                    // "1", "yes" or "True " with a trailing space do not.
                    if (String.Compare(strTempValue, "True", true) == 0)
                    {
                        dlg.m_bDisableOption1 = true;
                    }
                }
                
                if ((iRet = dlg.InitDialogInstance()) != 0)
                {
                    // Initialization failure returns before the form is shown, so lOption1 and all
                    // five texts keep the caller's original values.
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return (-1);
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + ex.ToString();
                return (-1);
            }

            // The show loop is the same as in the other methods: an owned attempt, then at most
            // one unowned retry.
            while (true)
            {
                try
                {
                    if (win32Wnd == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(win32Wnd);
                }
                catch (Exception ex)
                {
                    if (win32Wnd != null && ex.ToString().Contains("0x80004005"))
                    {
                        win32Wnd = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }
                break;
            }

            // All five texts are copied back for every close result.
            strEdit1 = dlg.m_strEdit1;
            strEdit2 = dlg.m_strEdit2;
            strEdit3 = dlg.m_strEdit3;
            strEdit4 = dlg.m_strEdit4;
            strEdit5 = dlg.m_strEdit5;

            // lOption1 is rewritten to one of the two checkbox constants even after Cancel. For
            // example, an incoming 7 comes back as RETURN_DATA_CHECKBOX_UNCHECKED if the user
            // never ticks the box.
            if (dlg.m_bOption1)
            {
                lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }

            // The navigation code is mapped the same way as in the other methods, and it is
            // independent of the checkbox state.
            iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.OK) iRet = INSTALLSHIELD_NEXT;
            if (dlgResult == DialogResult.Cancel) iRet = INSTALLSHIELD_CANCEL;
            if (dlgResult == DialogResult.Ignore) iRet = INSTALLSHIELD_BACK;

            return (iRet);
        }
    }
}
