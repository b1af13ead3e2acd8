/*
 * Shows a family of modal WinForms option pages for an InstallShield caller: five checkboxes, a
 * caller-defined checkbox list, and several two- or three-radio-button layouts, some with a
 * checkbox, combo box or text box. Every entry point runs the same sequence. It creates the
 * dialog, wraps the caller's window handle as an owner, and parses the fixed-up config string into
 * a key/value dictionary. It then applies shared template settings followed by page-specific
 * captions, initial states and disable flags, and calls InitDialogInstance. Finally it shows the
 * dialog modally, copies the final state back into the ref parameters, and maps the DialogResult
 * to an InstallShield navigation code. If creating, initializing or showing the dialog fails, the
 * method returns -1 and strErrorMsg names the stage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        /// <summary>
        /// Shows the five-checkbox page. Each lOptionN carries an initial state in and the user's
        /// final state out, encoded as RETURN_DATA_CHECKBOX_CHECKED or
        /// RETURN_DATA_CHECKBOX_UNCHECKED. Returns an InstallShield navigation code, or -1 with
        /// strErrorMsg set when the dialog could not be created, initialized or shown.
        /// </summary>
        public Int32 IUCS_ShowDialog5Checkboxes(
            Int64 iParentWnd,
            String strConfig, 
            ref Int64 lOption1, 
            ref Int64 lOption2, 
            ref Int64 lOption3, 
            ref Int64 lOption4, 
            ref Int64 lOption5, 
            ref String strErrorMsg)
        {
            Int32 iRet                  = 0;
            // Receives the number of repeated keys found by the config parser; it is only used to
            // build the note placed in strErrorMsg.
            Int32 iDuplicateKeys        = 0;
            DialogResult result;
            
            // The raw config passes through Helper_FixInstallShieldString before parsing; every
            // entry point in this class normalizes its incoming strings this way before handing
            // them to a dialog.
            String strFixedConfig       = Helper_FixInstallShieldString(strConfig);
            Dlg5Checkboxes dlg          = null;
            // Stays null when no usable owner handle was supplied, which makes the show step use
            // the parameterless ShowDialog overload.
            Win32Window parentWindow    = null;
                        
            try
            {
                // Construction is wrapped so that a constructor exception becomes a -1 return with
                // the full exception text, instead of propagating into the calling installer.
                dlg = new Dlg5Checkboxes();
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

            // Only a positive handle is wrapped. Zero or a negative value leaves parentWindow null
            // so the dialog is shown without an owner, and a failure while wrapping is swallowed
            // the same way.
            if(iParentWnd > 0)
            {
                try 
                { 
                    parentWindow = new Win32Window(new IntPtr(iParentWnd)); 
                }
                catch 
                { 
                    parentWindow = null; 
                }
            }

            try
            {
                // Builds the key/value dictionary from the config text. Duplicates are not fatal:
                // the note set below survives into a successful return unless a later error
                // message overwrites it.
                Dictionary<string, string> kvInitData = Helper_ProcessDlgInitData(strFixedConfig, ref iDuplicateKeys);
                if (iDuplicateKeys > 0)
                {
                    strErrorMsg = iDuplicateKeys + " duplicate config value(s).";
                }

                // Applies the settings shared by every page before the page-specific keys are
                // read. A key missing from the dictionary leaves the matching dialog field at
                // whatever value the dialog object already holds.
                Helper_InitTemplateDlgVars(dlg, kvInitData);

                String strValue;
		        if (kvInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
		        }
                // Only RETURN_DATA_CHECKBOX_CHECKED starts the box checked; 0,
                // RETURN_DATA_CHECKBOX_UNCHECKED or any unknown number all start it unchecked.
                if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bOption1 = true;
                }
                else
                {
                    dlg.m_bOption1 = false;
                }
                // The flag is set only when the value equals "True" ignoring case, so "TRUE" or
                // "true" disable the box while "1" or "yes" do not. The flag is never cleared
                // here, so an absent or different value keeps the dialog object's own setting.
                if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX1, out strValue) &&
                    String.Compare(strValue, "True", true) == 0)
                {
					dlg.m_bDisableOption1 = true;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX1_COMMENT, out strValue))
                {
                    dlg.m_strOption1Comment = strValue;
		        }

                // The second to fifth boxes repeat the same four steps as the first (caption,
                // initial state, disable flag, comment), each reading its own numbered keys.
                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
		        }
                if (lOption2 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bOption2 = true;
                }
                else
                {
                    dlg.m_bOption2 = false;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX2, out strValue) &&
                    String.Compare(strValue, "True", true) == 0)
                {
					dlg.m_bDisableOption2 = true;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX2_COMMENT, out strValue))
                {
                    dlg.m_strOption2Comment = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX3_CAPTION, out strValue))
                {
                    dlg.m_strOption3Caption = strValue;
		        }
                if (lOption3 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bOption3 = true;
                }
                else
                {
                    dlg.m_bOption3 = false;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX3, out strValue) &&
                    String.Compare(strValue, "True", true) == 0)
                {
					dlg.m_bDisableOption3 = true;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX3_COMMENT, out strValue))
                {
                    dlg.m_strOption3Comment = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX4_CAPTION, out strValue))
                {
                    dlg.m_strOption4Caption = strValue;
		        }
                if (lOption4 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bOption4 = true;
                }
                else
                {
                    dlg.m_bOption4 = false;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX4, out strValue) &&
                    String.Compare(strValue, "True", true) == 0)
                {
					dlg.m_bDisableOption4 = true;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX4_COMMENT, out strValue))
                {
                    dlg.m_strOption4Comment = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX5_CAPTION, out strValue))
                {
                    dlg.m_strOption5Caption = strValue;
		        }
                if (lOption5 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bOption5 = true;
                }
                else
                {
                    dlg.m_bOption5 = false;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_CHECKBOX5, out strValue) &&
                    String.Compare(strValue, "True", true) == 0)
                {
					dlg.m_bDisableOption5 = true;
                }
                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX5_COMMENT, out strValue))
                {
                    dlg.m_strOption5Comment = strValue;
		        }

                // Called only after every field above has been assigned. A non-zero result aborts
                // with -1, and the dialog's own m_strErrorMsg is appended to the message.
                iRet = dlg.InitDialogInstance();
                if (iRet != 0)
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


            //show the dialog using the parent window if one was provided
            while(true)
            {
                // The loop runs at most twice. The catch clears parentWindow before continuing, so
                // a second failure reaches the error return because the retry condition then
                // requires a non-null owner.
                try
                {
                    if (parentWindow == null)
                    {
                        result = dlg.ShowDialog();
                    }
                    else
                    {
                        result = dlg.ShowDialog(parentWindow);
                    }
                }
                catch (Exception ex)
                {
                    //if the parent window doesn't exist (rude InstallShield client), switch to null (desktop), and try again once
                    if (parentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        // Only an exception whose text contains this code, and only while an owner
                        // is in use, leads to the ownerless retry. Every other exception is
                        // reported as -1 with its full text.
                        parentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }

                break;
            }

            // The outputs are written whichever button closed the dialog, so on Cancel or Back the
            // caller still receives the states the user left on screen.
            if(dlg.m_bOption1)
            {
                lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            
            if(dlg.m_bOption2)
            {
                lOption2 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption2 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            
            if(dlg.m_bOption3)
            {
                lOption3 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption3 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            
            if(dlg.m_bOption4)
            {
                lOption4 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption4 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            
            if(dlg.m_bOption5)
            {
                lOption5 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption5 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            
            // Starts from NEXT, so any result not matched below, such as Abort or Yes, is also
            // reported as NEXT. Trace: OK gives NEXT, Cancel gives CANCEL, Ignore gives BACK.
            iRet = INSTALLSHIELD_NEXT; //OK
            if(result == DialogResult.OK)
            {
                iRet = INSTALLSHIELD_NEXT;
            }
            if(result == DialogResult.Cancel)
            {
                iRet = INSTALLSHIELD_CANCEL;
            }
            if(result == DialogResult.Ignore)
            {
                iRet = INSTALLSHIELD_BACK;
            }
            
            return iRet;
        }
        
        /// <summary>
        /// Shows a page whose checkboxes are defined by the caller. strCheckboxesInfo describes the
        /// boxes and is read only. strSelected carries the selected entries in as a pipe-separated
        /// list and receives the dialog's selection on return.
        /// </summary>
        public Int32 IUCS_ShowDialogCheckboxList(
                Int64 iParentWnd,
                String strConfig, 
                String strCheckboxesInfo, 
                ref String strSelected, 
                ref String strErrorMsg)
        {
            Int32 iRet                          = 0;
            Int32 iDuplicateKeys                = 0;
            DialogResult result;
            
            String strFixedConfig               = Helper_FixInstallShieldString(strConfig);
            String strFixedCheckboxesInfo       = Helper_FixInstallShieldString(strCheckboxesInfo);
            // The incoming selection is normalized like the other strings before the pipe wrapping
            // below is applied to it.
            String strFixedSelected             = Helper_FixInstallShieldString(strSelected);
            DlgMultipleCheckboxes dlg           = null;
            Win32Window parentWindow            = null;
                        
            try
            {
                dlg = new DlgMultipleCheckboxes();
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

            // Same owner handling as the other pages: a positive handle is wrapped, anything else
            // or a wrapping failure means no owner.
            if(iParentWnd > 0)
            {
                try 
                { 
                    parentWindow = new Win32Window(new IntPtr(iParentWnd)); 
                }
                catch 
                { 
                    parentWindow = null; 
                }
            }

            // An empty selection is passed on unchanged, and a non-empty one is wrapped so it
            // starts and ends with a pipe. Example: "a|b" becomes "|a|b|", "|a" becomes "|a|", and
            // "|a|" stays as is, so every entry, including the first and last, sits between two
            // pipes.
            if(strFixedSelected.Length > 0)
            {
                if(strFixedSelected[0] != '|') 
                {
                    strFixedSelected = '|' + strFixedSelected;
                }
                if(! strFixedSelected.EndsWith("|"))
                {
                    strFixedSelected = strFixedSelected + "|";
                }
            }
            
            try
            {
                // The duplicate-key note written here can later be replaced by a message the
                // dialog records while it is open.
                Dictionary<string, string> kvInitData = Helper_ProcessDlgInitData(strFixedConfig, ref iDuplicateKeys);
                if (iDuplicateKeys > 0)
                {
                    strErrorMsg = iDuplicateKeys + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, kvInitData);

                String strValue;
		        if (kvInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
		        }
                
                // The list description and the normalized selection are handed over before
                // InitDialogInstance, which is the next call made on the dialog.
                dlg.m_strCheckboxesInfo = strFixedCheckboxesInfo;
                dlg.m_strSelectedCheckboxes = strFixedSelected;

                iRet = dlg.InitDialogInstance();
                if (iRet != 0)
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

            //show the dialog using the parent window if one was provided
            while(true)
            {
                try
                {
                    if (parentWindow == null)
                    {
                        result = dlg.ShowDialog();
                    }
                    else
                    {
                        result = dlg.ShowDialog(parentWindow);
                    }
                }
                catch (Exception ex)
                {
                    //if the parent window doesn't exist (rude InstallShield client), switch to null (desktop), and try again once
                    if (parentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        parentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }

                break;
            }

            // A message recorded by the dialog replaces strErrorMsg, including an earlier
            // duplicate-key note, while the return value remains a navigation code rather than -1.
            if (!String.IsNullOrEmpty(dlg.m_strErrorMsg))
            {
                strErrorMsg = dlg.m_strErrorMsg;
            }
            // The selection is returned as the dialog holds it; the pipe wrapping added on input
            // is not removed here.
            strSelected = dlg.m_strSelectedCheckboxes;

            iRet = INSTALLSHIELD_NEXT; //OK
            if(result == DialogResult.OK)
            {
                iRet = INSTALLSHIELD_NEXT;
            }
            if(result == DialogResult.Cancel)
            {
                iRet = INSTALLSHIELD_CANCEL;
            }
            if(result == DialogResult.Ignore)
            {
                iRet = INSTALLSHIELD_BACK;
            }
            // Unlike the other pages in this class, this one also maps Retry, to
            // INSTALLSHIELD_RETRY; all other unmatched results stay NEXT.
            if(result == DialogResult.Retry)
            {
                iRet = INSTALLSHIELD_RETRY;
            }

            return iRet;
        }
            
        /// <summary>
        /// Shows two radio buttons, where the second option is paired with a combo box of items,
        /// plus one text box. lSelectedOption, strSelectedItemID and strEdit1 carry initial values
        /// in and final values out; strItems and strItemDetailsSeparator are input only.
        /// </summary>
        public Int32 IUCS_ShowDialog2Radio1Combo1Textbox(
            Int64 iParentWnd,
            String strConfig, 
            ref Int64 lSelectedOption, 
            String strItems,
            String strItemDetailsSeparator,
            ref String strSelectedItemID,
            ref String strEdit1, 
            ref String strErrorMsg)
        {
            Int32 iRet                          = 0;
            Int32 iDuplicateKeys                = 0;
            // This initial value is overwritten before it is read, because the show loop exits
            // only by break after an assignment or by return.
            DialogResult result                 = DialogResult.Ignore;
            
            String strFixedConfig               = Helper_FixInstallShieldString(strConfig);
            String strFixedItems                = Helper_FixInstallShieldString(strItems);
            String strFixedItemDetailsSeparator = Helper_FixInstallShieldString(strItemDetailsSeparator);
            String strFixedSelectedItemID       = Helper_FixInstallShieldString(strSelectedItemID);
            String strFixedEdit1                = Helper_FixInstallShieldString(strEdit1);
            Dlg2Radio1Combo1Textbox dlg         = null;
            Win32Window parentWindow            = null;
                        
            try
            {
                dlg = new Dlg2Radio1Combo1Textbox();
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

            if(iParentWnd > 0)
            {
                try 
                { 
                    parentWindow = new Win32Window(new IntPtr(iParentWnd)); 
                }
                catch 
                { 
                    parentWindow = null; 
                }
            }

            try
            {
                // The config is parsed only for captions here; the item list, selection and text
                // box contents arrive as separate parameters.
                Dictionary<string, string> kvInitData = Helper_ProcessDlgInitData(strFixedConfig, ref iDuplicateKeys);
                if (iDuplicateKeys > 0)
                {
                    strErrorMsg = iDuplicateKeys + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, kvInitData);

                String strValue;
		        if (kvInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
		        }
                if (kvInitData.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))
                {
                    dlg.m_strOptionsHeading = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
		        }
			    // Items and the initial selected item ID are passed unconditionally, even when
			    // empty, unlike the caption keys, which apply only when present.
			    dlg.m_strOption2Items = strFixedItems;
			    dlg.m_strOption2SelectedItem = strFixedSelectedItemID;
			    // Only the first character of the separator is used, so "::" yields ':'. A null or
			    // empty separator keeps the dialog's own default.
			    if(!String.IsNullOrEmpty(strFixedItemDetailsSeparator))
			    {
				    dlg.cComboBoxItemsSeparator = strFixedItemDetailsSeparator[0];
			    }
			    // Any value other than RETURN_DATA_OPTION1, including an unknown number,
			    // preselects the second option.
			    if(lSelectedOption == RETURN_DATA_OPTION1)
			    {
				    dlg.m_eSelectedOption = Dlg2Radio1Combo1Textbox.SelectedOption.Option1;
			    }
			    else
			    {
				    dlg.m_eSelectedOption = Dlg2Radio1Combo1Textbox.SelectedOption.Option2;
			    }
			    if (kvInitData.TryGetValue(INIT_OPTION_TEXTBOX1_CAPTION, out strValue))
                {
				    dlg.m_strEdit1Caption = strValue;
		        }
			    // The text box receives the normalized input string even when it is empty, so the
			    // box starts out cleared rather than keeping a default.
			    dlg.m_strEdit1 = strFixedEdit1;

                iRet = dlg.InitDialogInstance();
                if (iRet != 0)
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

            //show the dialog using the parent window if one was provided
            while(true)
            {
                try
                {
                    if (parentWindow == null)
                    {
                        result = dlg.ShowDialog();
                    }
                    else
                    {
                        result = dlg.ShowDialog(parentWindow);
                    }
                }
                catch (Exception ex)
                {
                    //if the parent window doesn't exist (rude InstallShield client), switch to null (desktop), and try again once
                    if (parentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        parentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }

                break;
            }

            // The returned choice is always one of the two option constants, whatever value came
            // in.
            if(dlg.m_eSelectedOption == Dlg2Radio1Combo1Textbox.SelectedOption.Option1)
            {
                lSelectedOption = RETURN_DATA_OPTION1;
            }
            else
            {
                lSelectedOption = RETURN_DATA_OPTION2;
            }
            // Item ID and text box contents come straight from the dialog fields, without the
            // fix-up that was applied to the inputs.
            strSelectedItemID = dlg.m_strOption2SelectedItem;
            strEdit1 = dlg.m_strEdit1;

            // OK and any unmatched result give NEXT, Cancel gives CANCEL, Ignore gives BACK; Retry
            // is not distinguished on this page.
            iRet = INSTALLSHIELD_NEXT; //OK
            if(result == DialogResult.OK)
            {
                iRet = INSTALLSHIELD_NEXT;
            }
            if(result == DialogResult.Cancel)
            {
                iRet = INSTALLSHIELD_CANCEL;
            }
            if(result == DialogResult.Ignore)
            {
                iRet = INSTALLSHIELD_BACK;
            }
            
            return iRet;
        }
        
        /// <summary>
        /// Shows two radio buttons inside a captioned group box with an optional description.
        /// lSelectedOption carries the initial choice in and the final choice out, as
        /// RETURN_DATA_OPTION1 or RETURN_DATA_OPTION2.
        /// </summary>
        public Int32 IUCS_ShowDialog2RadioButtons(
            Int64 iParentWnd,
            String strConfig, 
            ref Int64 lSelectedOption, 
            ref String strErrorMsg)
        {
            Int32 iRet                  = 0;
            Int32 iDuplicateKeys        = 0;
            DialogResult result;
            
            String strFixedConfig       = Helper_FixInstallShieldString(strConfig);
            Dlg2RadioButtons dlg        = null;
            Win32Window parentWindow    = null;

            try
            {
                dlg = new Dlg2RadioButtons();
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

            // An owner is used only for a positive handle; if wrapping throws, the page silently
            // falls back to an ownerless dialog.
            if(iParentWnd > 0)
            {
                try 
                { 
                    parentWindow = new Win32Window(new IntPtr(iParentWnd)); 
                }
                catch 
                { 
                    parentWindow = null; 
                }
            }

            try
            {
                // A duplicate key is reported through strErrorMsg but does not stop the page from
                // being shown.
                Dictionary<string, string> kvInitData = Helper_ProcessDlgInitData(strFixedConfig, ref iDuplicateKeys);
                if (iDuplicateKeys > 0)
                {
                    strErrorMsg = iDuplicateKeys + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, kvInitData);

                String strValue;
		        if (kvInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
		        }
                if (kvInitData.TryGetValue(INIT_OPTION_GROUPBOX1_DESCRIPTION, out strValue))
                {
                    dlg.m_strGroupboxDescription = strValue;
		        }
                if (kvInitData.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))
                {
                    dlg.m_strGroupboxCaption = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
		        }
				// Any value other than RETURN_DATA_OPTION1 preselects the second button.
				if(lSelectedOption == RETURN_DATA_OPTION1)
				{
					dlg.m_eSelectedOption = Dlg2RadioButtons.SelectedOption.Option1;
				}
				else
				{
					dlg.m_eSelectedOption = Dlg2RadioButtons.SelectedOption.Option2;
				}

                // Every caption and the initial choice are in place before this call; a non-zero
                // result ends the method with -1 before anything is shown.
                iRet = dlg.InitDialogInstance();
                if (iRet != 0)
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

            //show the dialog using the parent window if one was provided
            while(true)
            {
                // Same bounded retry as the other pages: the first failure with an owner and the
                // matching code retries without an owner, and any other failure returns -1.
                try
                {
                    if (parentWindow == null)
                    {
                        result = dlg.ShowDialog();
                    }
                    else
                    {
                        result = dlg.ShowDialog(parentWindow);
                    }
                }
                catch (Exception ex)
                {
                    //if the parent window doesn't exist (rude InstallShield client), switch to null (desktop), and try again once
                    if (parentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        parentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }

                break;
            }

			// Written back regardless of which button closed the dialog, so a cancelled page still
			// reports the last choice made.
			if(dlg.m_eSelectedOption == Dlg2RadioButtons.SelectedOption.Option1)
			{
				lSelectedOption = RETURN_DATA_OPTION1;
			}
			else
			{
				lSelectedOption = RETURN_DATA_OPTION2;
			}

            // OK and any unmatched result give NEXT, Cancel gives CANCEL, Ignore gives BACK.
            iRet = INSTALLSHIELD_NEXT; //OK
            if(result == DialogResult.OK)
            {
                iRet = INSTALLSHIELD_NEXT;
            }
            if(result == DialogResult.Cancel)
            {
                iRet = INSTALLSHIELD_CANCEL;
            }
            if(result == DialogResult.Ignore)
            {
                iRet = INSTALLSHIELD_BACK;
            }
            
            return iRet;
        }
        
        /// <summary>
        /// Shows two radio buttons plus one checkbox. The radio choice travels in lSelectedOption
        /// and the checkbox state in lOption3, each in both directions.
        /// </summary>
        public Int32 IUCS_ShowDialog2RadioButtons1Checkbox(
            Int64 iParentWnd,
            String strConfig, 
            ref Int64 lSelectedOption, 
            ref Int64 lOption3, 
            ref String strErrorMsg)
        {
            Int32 iRet                  = 0;
            Int32 iDuplicateKeys        = 0;
            DialogResult result;
            
            String strFixedConfig       = Helper_FixInstallShieldString(strConfig);
            Dlg2RadioButtons1Checkbox dlg= null;
            Win32Window parentWindow    = null;
            
            try
            {
                dlg = new Dlg2RadioButtons1Checkbox();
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

            if(iParentWnd > 0)
            {
                try 
                { 
                    parentWindow = new Win32Window(new IntPtr(iParentWnd)); 
                }
                catch 
                { 
                    parentWindow = null; 
                }
            }

            try
            {
                // Parses the config; the keys read below cover the group box, both radio captions
                // and the single checkbox caption.
                Dictionary<string, string> kvInitData = Helper_ProcessDlgInitData(strFixedConfig, ref iDuplicateKeys);
                if (iDuplicateKeys > 0)
                {
                    strErrorMsg = iDuplicateKeys + " duplicate config value(s).";
                }

                Helper_InitTemplateDlgVars(dlg, kvInitData);

                String strValue;
		        if (kvInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                {
                    dlg.m_strExplanation = strValue;
		        }
                if (kvInitData.TryGetValue(INIT_OPTION_GROUPBOX1_DESCRIPTION, out strValue))
                {
                    dlg.m_strGroupboxDescription = strValue;
		        }
                if (kvInitData.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))
                {
                    dlg.m_strGroupboxCaption = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                {
                    dlg.m_strOption1Caption = strValue;
		        }

                if (kvInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                {
                    dlg.m_strOption2Caption = strValue;
		        }

				// Anything other than RETURN_DATA_OPTION1 preselects the second radio button.
				if(lSelectedOption == RETURN_DATA_OPTION1)
				{
					dlg.m_eSelectedOption = Dlg2RadioButtons1Checkbox.SelectedOption.Option1;
				}
				else
				{
					dlg.m_eSelectedOption = Dlg2RadioButtons1Checkbox.SelectedOption.Option2;
				}

                // The CHECKBOX1 caption key feeds the dialog's Option3 caption, because the two
                // radio buttons occupy options 1 and 2.
                if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strValue))
                {
                    dlg.m_strOption3Caption = strValue;
		        }
                // Only RETURN_DATA_CHECKBOX_CHECKED starts the box checked; every other incoming
                // number starts it unchecked.
                if(lOption3 == RETURN_DATA_CHECKBOX_CHECKED)
                {
                    dlg.m_bOption3 = true;
                }
                else
                {
                    dlg.m_bOption3 = false;
                }

                // Runs after all fields, including the checkbox state, have been assigned; a
                // non-zero result returns -1 with the dialog's message appended.
                iRet = dlg.InitDialogInstance();
                if (iRet != 0)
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

            //show the dialog using the parent window if one was provided
            while(true)
            {
                try
                {
                    if (parentWindow == null)
                    {
                        result = dlg.ShowDialog();
                    }
                    else
                    {
                        result = dlg.ShowDialog(parentWindow);
                    }
                }
                catch (Exception ex)
                {
                    //if the parent window doesn't exist (rude InstallShield client), switch to null (desktop), and try again once
                    if (parentWindow != null && ex.ToString().Contains("0x80004005"))
                    {
                        parentWindow = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
                    return -1;
                }

                break;
            }

			if(dlg.m_eSelectedOption == Dlg2RadioButtons1Checkbox.SelectedOption.Option1)
			{
				lSelectedOption = RETURN_DATA_OPTION1;
			}
			else
			{
				lSelectedOption = RETURN_DATA_OPTION2;
			}
			// Both outputs are encoded with the constants, so the caller only ever receives one of
			// the two option values and one of the two checkbox values.
			if(dlg.m_bOption3)
            {
                lOption3 = RETURN_DATA_CHECKBOX_CHECKED;
            }
            else
            {
                lOption3 = RETURN_DATA_CHECKBOX_UNCHECKED;
            }
            
            iRet = INSTALLSHIELD_NEXT; //OK
            if(result == DialogResult.OK)
            {
                iRet = INSTALLSHIELD_NEXT;
            }
            if(result == DialogResult.Cancel)
            {
                iRet = INSTALLSHIELD_CANCEL;
            }
            if(result == DialogResult.Ignore)
            {
                iRet = INSTALLSHIELD_BACK;
            }
            
            return iRet;
        }

		#region DlgFunctions methods
		
		/// <summary>
		/// Variant of the two-radio-plus-checkbox page. It also reads a dialog instance identifier,
		/// a description under each radio button and a disable flag per button, and it reads no
		/// group box keys.
		/// </summary>
		public Int32 IUCS_ShowDialog2RadioButtons1Checkbox2(
			Int64 iParentWnd,
			String strConfig, 
			ref Int64 lSelectedOption, 
			ref Int64 lOption3, 
			ref String strErrorMsg)
		{
			Int32 iRet                  = 0;
			Int32 iDuplicateKeys        = 0;
			DialogResult result;
            
			String strFixedConfig       = Helper_FixInstallShieldString(strConfig);
			Dlg2RadioButtons1Checkbox2 dlg= null;
			Win32Window parentWindow    = null;
            
			try
			{
				dlg = new Dlg2RadioButtons1Checkbox2();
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

			// Owner wrapping follows the same rule as the other pages: positive handles only, with
			// failures falling back to no owner.
			if(iParentWnd > 0)
			{
				try 
				{ 
					parentWindow = new Win32Window(new IntPtr(iParentWnd)); 
				}
				catch 
				{ 
					parentWindow = null; 
				}
			}

			try
			{
				Dictionary<string, string> kvInitData = Helper_ProcessDlgInitData(strFixedConfig, ref iDuplicateKeys);
				if (iDuplicateKeys > 0)
				{
					strErrorMsg = iDuplicateKeys + " duplicate config value(s).";
				}

				Helper_InitTemplateDlgVars(dlg, kvInitData);

				String strValue;
				// The instance identifier is applied only when its key is present; otherwise the
				// dialog keeps its existing value.
				if (kvInitData.TryGetValue(INIT_OPTION_DLG_INSTANCE_ID, out strValue))
				{
					dlg.m_strDialogInstance = strValue;
				}

				if (kvInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
				{
					dlg.m_strExplanation = strValue;
				}

				if (kvInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
				{
					dlg.m_strOption1Caption = strValue;
				}
				// Cleared explicitly before the key check, so the button stays enabled unless the
				// value equals "True" ignoring case. "false", "1" or a missing key all leave it
				// enabled.
				dlg.m_bDisableOption1 = false;
                if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_RADIO1, out strValue) &&
                    String.Compare(strValue, "True", true) == 0)
                {
					dlg.m_bDisableOption1 = true;
                }
				if (kvInitData.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))
				{
					dlg.m_strOption1Description = strValue;
				}

				if (kvInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
				{
					dlg.m_strOption2Caption = strValue;
				}
				// Same rule for the second button: cleared first, then set only for a
				// case-insensitive "True".
				dlg.m_bDisableOption2 = false;
				if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_RADIO2, out strValue) &&
					String.Compare(strValue, "True", true) == 0)
				{
					dlg.m_bDisableOption2 = true;
				}
				if (kvInitData.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out strValue))
				{
					dlg.m_strOption2Description = strValue;
				}

				// Anything other than RETURN_DATA_OPTION1 preselects the second button, even if
				// that button was just disabled by its flag.
				if(lSelectedOption == RETURN_DATA_OPTION1)
				{
					dlg.m_eSelectedOption = Dlg2RadioButtons1Checkbox2.SelectedOption.Option1;
				}
				else
				{
					dlg.m_eSelectedOption = Dlg2RadioButtons1Checkbox2.SelectedOption.Option2;
				}

				if (kvInitData.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strValue))
				{
					dlg.m_strOption3Caption = strValue;
				}
				// Only the CHECKED constant starts the checkbox ticked; any other value starts it
				// clear.
				if(lOption3 == RETURN_DATA_CHECKBOX_CHECKED)
				{
					dlg.m_bOption3 = true;
				}
				else
				{
					dlg.m_bOption3 = false;
				}

				// Descriptions, disable flags and the initial choice must all be assigned before
				// this call, since nothing is set on the dialog after it.
				iRet = dlg.InitDialogInstance();
				if (iRet != 0)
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

			//show the dialog using the parent window if one was provided
			while(true)
			{
				// At most two attempts are made: with the owner, then once without it if the
				// owner-based call failed with the matching code.
				try
				{
					if (parentWindow == null)
					{
						result = dlg.ShowDialog();
					}
					else
					{
						result = dlg.ShowDialog(parentWindow);
					}
				}
				catch (Exception ex)
				{
					//if the parent window doesn't exist (rude InstallShield client), switch to null (desktop), and try again once
					if (parentWindow != null && ex.ToString().Contains("0x80004005"))
					{
						parentWindow = null;
						continue;
					}

					strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
					return -1;
				}

				break;
			}

			if(dlg.m_eSelectedOption == Dlg2RadioButtons1Checkbox2.SelectedOption.Option1)
			{
				lSelectedOption = RETURN_DATA_OPTION1;
			}
			else
			{
				lSelectedOption = RETURN_DATA_OPTION2;
			}
			// Like the radio choice above, the checkbox state is returned even when the user
			// cancelled or went back.
			if(dlg.m_bOption3)
			{
				lOption3 = RETURN_DATA_CHECKBOX_CHECKED;
			}
			else
			{
				lOption3 = RETURN_DATA_CHECKBOX_UNCHECKED;
			}
            
			// OK and unmatched results give NEXT, Cancel gives CANCEL, Ignore gives BACK.
			iRet = INSTALLSHIELD_NEXT; //OK
			if(result == DialogResult.OK)
			{
				iRet = INSTALLSHIELD_NEXT;
			}
			if(result == DialogResult.Cancel)
			{
				iRet = INSTALLSHIELD_CANCEL;
			}
			if(result == DialogResult.Ignore)
			{
				iRet = INSTALLSHIELD_BACK;
			}
            
			return iRet;
		}
        
		#endregion
        
		#region DlgFunctions methods
		
		/// <summary>
		/// Shows three radio buttons in a group box, each with its own disable flag.
		/// lSelectedOption carries the initial and final choice as RETURN_DATA_OPTION1,
		/// RETURN_DATA_OPTION2 or RETURN_DATA_OPTION3.
		/// </summary>
		public Int32 IUCS_ShowDialog3RadioButtons(
			Int64 iParentWnd,
			String strConfig, 
			ref Int64 lSelectedOption, 
			ref String strErrorMsg)
		{
			Int32 iRet                  = 0;
			Int32 iDuplicateKeys        = 0;
			DialogResult result;
            
			String strFixedConfig       = Helper_FixInstallShieldString(strConfig);
			Dlg3RadioButtons dlg        = null;
			Win32Window parentWindow    = null;

			try
			{
				dlg = new Dlg3RadioButtons();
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

			if(iParentWnd > 0)
			{
				try 
				{ 
					parentWindow = new Win32Window(new IntPtr(iParentWnd)); 
				}
				catch 
				{ 
					parentWindow = null; 
				}
			}

			try
			{
				// A count above zero adds a note to strErrorMsg, and the page is still shown.
				Dictionary<string, string> kvInitData = Helper_ProcessDlgInitData(strFixedConfig, ref iDuplicateKeys);
				if (iDuplicateKeys > 0)
				{
					strErrorMsg = iDuplicateKeys + " duplicate config value(s).";
				}

				Helper_InitTemplateDlgVars(dlg, kvInitData);

				String strValue;
				if (kvInitData.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
				{
					dlg.m_strExplanation = strValue;
				}
				if (kvInitData.TryGetValue(INIT_OPTION_GROUPBOX1_DESCRIPTION, out strValue))
				{
					dlg.m_strGroupboxDescription = strValue;
				}
				if (kvInitData.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))
				{
					dlg.m_strGroupboxCaption = strValue;
				}

				if (kvInitData.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
				{
					dlg.m_strOption1Caption = strValue;
				}
				// Each of the three flags is reset to false first and set only when its value
				// equals "True" ignoring case, so a missing or other value leaves the button
				// enabled.
				dlg.m_bOption1Disabled = false;
                if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_RADIO1, out strValue) &&
                    String.Compare(strValue, "True", true) == 0)
                {
					dlg.m_bOption1Disabled = true;
                }

				if (kvInitData.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
				{
					dlg.m_strOption2Caption = strValue;
				}
				dlg.m_bOption2Disabled = false;
				if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_RADIO2, out strValue) &&
					String.Compare(strValue, "True", true) == 0)
				{
					dlg.m_bOption2Disabled = true;
				}

				if (kvInitData.TryGetValue(INIT_OPTION_RADIO3_CAPTION, out strValue))
				{
					dlg.m_strOption3Caption = strValue;
				}
				dlg.m_bOption3Disabled = false;
				if (kvInitData.TryGetValue(INIT_OPTION_DISABLE_RADIO3, out strValue) &&
					String.Compare(strValue, "True", true) == 0)
				{
					dlg.m_bOption3Disabled = true;
				}

				// Values other than OPTION1 and OPTION2 preselect the third button, so an unknown
				// value such as 0 or 7 lands on Option3.
				if(lSelectedOption == RETURN_DATA_OPTION1)
				{
					dlg.m_eSelectedOption = Dlg3RadioButtons.SelectedOption.Option1;
				}
				else if (lSelectedOption == RETURN_DATA_OPTION2)
				{
					dlg.m_eSelectedOption = Dlg3RadioButtons.SelectedOption.Option2;
				}
				else
				{
					dlg.m_eSelectedOption = Dlg3RadioButtons.SelectedOption.Option3;
				}

				// Called after all three captions, flags and the initial choice are assigned; a
				// non-zero result ends the method with -1.
				iRet = dlg.InitDialogInstance();
				if (iRet != 0)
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

			//show the dialog using the parent window if one was provided
			while(true)
			{
				try
				{
					if (parentWindow == null)
					{
						result = dlg.ShowDialog();
					}
					else
					{
						result = dlg.ShowDialog(parentWindow);
					}
				}
				catch (Exception ex)
				{
					//if the parent window doesn't exist (rude InstallShield client), switch to null (desktop), and try again once
					if (parentWindow != null && ex.ToString().Contains("0x80004005"))
					{
						parentWindow = null;
						continue;
					}

					strErrorMsg = "Exception occurred when attempting to show dialog: " + ex.ToString();
					return -1;
				}

				break;
			}

			// Mirrors the input mapping. Option1 and Option2 are tested first, so any other enum
			// value is reported as RETURN_DATA_OPTION3.
			if(dlg.m_eSelectedOption == Dlg3RadioButtons.SelectedOption.Option1)
			{
				lSelectedOption = RETURN_DATA_OPTION1;
			}
			else if (dlg.m_eSelectedOption == Dlg3RadioButtons.SelectedOption.Option2)
			{
				lSelectedOption = RETURN_DATA_OPTION2;
			}
			else
			{
				lSelectedOption = RETURN_DATA_OPTION3;
			}

			// OK and any unmatched result give NEXT, Cancel gives CANCEL, Ignore gives BACK.
			iRet = INSTALLSHIELD_NEXT; //OK
			if(result == DialogResult.OK)
			{
				iRet = INSTALLSHIELD_NEXT;
			}
			if(result == DialogResult.Cancel)
			{
				iRet = INSTALLSHIELD_CANCEL;
			}
			if(result == DialogResult.Ignore)
			{
				iRet = INSTALLSHIELD_BACK;
			}
            
            return iRet;
		}
		
		#endregion
	}
}
