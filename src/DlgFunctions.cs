/*
 * Shows one of three modal progress dialogs on request and reports how it closed through a result
 * file. Helper_ShowDlgThread takes a single object, which fits a thread start delegate. It expects
 * a string of name=value pairs separated by '|'. Helper_ProcessDlgInitData turns that string into
 * a dictionary. Helper_InitTemplateDlgVars copies the keys shared by all dialogs onto the
 * Dlg_Template fields, and each branch then adds its own keys. After the modal loop ends, the
 * form's DialogResult is mapped to a small integer code and written as "DialogThreadResult=<code>"
 * into the file named by the File1 key. The static strDataBuffer1 is shared state: both download
 * dialogs read it when they are set up, so it must hold the products data before the call.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Forms;

using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing;
using System.DirectoryServices;

using Microsoft.Win32;
using System.IO;

namespace Priveren.InstallUtils
{
    public partial class DlgFunctions
    {
        /// <summary>
        /// Static and shared by every call. It is only read here: both download-and-install
        /// branches copy it as it stands, null included, into m_strProductsInfo just before
        /// InitDialogInstance.
        /// </summary>
        private static string strDataBuffer1;

        // constants for InstallShield dialog functions
        private const int INSTALLSHIELD_NEXT = 1;
        /// <summary>
        /// Helper_ShowDlgThread produces only three of these codes. OK becomes NEXT (1), Cancel
        /// becomes CANCEL (2) and Ignore becomes BACK (12).
        /// </summary>
        private const int INSTALLSHIELD_CANCEL = 2;
        private const int INSTALLSHIELD_BACK = 12;
        private const int INSTALLSHIELD_RETRY = 20;
        private const int INSTALLSHIELD_BUTTON1 = 21;
        private const int INSTALLSHIELD_BUTTON2 = 22;
        private const int INSTALLSHIELD_HYPERLINK1 = 31;
        private const int INSTALLSHIELD_HYPERLINK2 = 32;

        // return data codes for SdDisplayOptOutDlg()
        private const int RETURN_DATA_CHECKBOX_CHECKED = 1;
        private const int RETURN_DATA_CHECKBOX_UNCHECKED = 2;

        // return data codes for SdDisplayOption3Dlg()
        private const int RETURN_DATA_OPTION1 = 1;
        private const int RETURN_DATA_OPTION2 = 2;
        private const int RETURN_DATA_OPTION3 = 3;

        // strings for all initialization arrays passed to dialogs
        private const string RETURN_DATA_THREAD_RESULT      = "DialogThreadResult";
        /// <summary>
        /// Key names are looked up in a Dictionary&lt;String, String&gt; with the default comparer,
        /// so a name in the init string must match these constants exactly, case included. The
        /// parent window handle is read with Convert.ToInt64, so it must be a decimal integer
        /// string.
        /// </summary>
        private const string INIT_OPTION_PARENT_WINDOW_HANDLE = "ParentWindowHandle";
        /// <summary>
        /// The value of DialogToShow, unlike the key, is compared ignoring case against the three
        /// dialog names below. "1progressbar" therefore selects the same dialog as "1ProgressBar".
        /// </summary>
        private const string INIT_OPTION_DLG_ID               = "DialogToShow";
        private const string INIT_OPTION_VAL_DLG_1PROGRESS    = "1ProgressBar";
        private const string INIT_OPTION_VAL_DLG_DOWN_AND_INST_PROGRESS = "DownloadAndInstallProgress";
        private const string INIT_OPTION_VAL_DLG_DOWN_AND_INST_PROGRESS2 = "DownloadAndInstallProgress2";
        /// <summary>
        /// Helper_ProcessDlgInitData replaces every occurrence of this token inside a value with
        /// "\r\n". Names are not touched, so a multi-line value can travel inside the single-line
        /// init string.
        /// </summary>
        private const string INIT_OPTION_VAL_NEWLINE_ESCAPE = "@@Nle~~nlE@@";
        private const string INIT_OPTION_WINDOW_TITLE          = "WindowTitle";
        private const string INIT_OPTION_DLG_INSTANCE_ID       = "DlgInstanceID";
        private const string INIT_OPTION_PRODUCT_LOGO_ID      = "ProductLogoID";
        private const string INIT_OPTION_INSTALL_STEPS        = "InstallSteps";
        private const string INIT_OPTION_HIGHLIGHTED_STEP     = "HighlightedStep";
        private const string INIT_OPTION_NEXT_BUTTON_CAPTION  = "NextButtonCaption";
        private const string INIT_OPTION_BACK_BUTTON_CAPTION  = "BackButtonCaption";
        private const string INIT_OPTION_CANCEL_BUTTON_CAPTION = "CancelButtonCaption";
        /// <summary>
        /// For the Disable/Hide flags in Helper_InitTemplateDlgVars, only a value equal to "True"
        /// ignoring case has an effect. It sets the flag to true, and any other value, such as "1"
        /// or "false", leaves the field as it was.
        /// </summary>
        private const string INIT_OPTION_DISABLE_NEXT_BUTTON  = "DisableNextButton";
        private const string INIT_OPTION_DISABLE_BACK_BUTTON  = "DisableBackButton";
        private const string INIT_OPTION_DISABLE_CANCEL_BUTTON = "DisableCancelButton";
        private const string INIT_OPTION_HIDE_BACK_BUTTON     = "HideBackButton";
        private const string INIT_OPTION_HIDE_CANCEL_BUTTON   = "HideCancelButton";
        private const string INIT_OPTION_MSG_BOX_TITLE1       = "MsgBoxTitle1";
        private const string INIT_OPTION_MSG_BOX_MSG1         = "MsgBoxMsg1";
        private const string INIT_OPTION_MSG_BOX_MSG2         = "MsgBoxMsg2";
        private const string INIT_OPTION_MSG_BOX_MSG3         = "MsgBoxMsg3";
        private const string INIT_OPTION_MSG_BOX_MSG4         = "MsgBoxMsg4";
        private const string INIT_OPTION_MSG_BOX_MSG5         = "MsgBoxMsg5";
        private const string INIT_OPTION_MSG_BOX_MSG6         = "MsgBoxMsg6";
        private const string INIT_OPTION_MSG_BOX_MSG7         = "MsgBoxMsg7";
        private const string INIT_OPTION_HEADING              = "Heading";
        private const string INIT_OPTION_HEADING2             = "Heading2";
        private const string INIT_OPTION_HEADING3             = "Heading3";
        private const string INIT_OPTION_HEADING4             = "Heading4";
        private const string INIT_OPTION_EXPLANATION          = "Explanation";
        private const string INIT_OPTION_EXPLANATION_LINK_TEXT = "ExplanationLinkText";
        private const string INIT_OPTION_EXPLANATION_LINK_URL = "ExplanationLinkURL";
        private const string INIT_OPTION_EXPLANATION2         = "Explanation2";
        private const string INIT_OPTION_EXPLANATION2_LINK_TEXT = "Explanation2LinkText";
        private const string INIT_OPTION_EXPLANATION2_LINK_URL = "Explanation2LinkURL";
        private const string INIT_OPTION_FOOTER               = "Footer";
        private const string INIT_OPTION_STATIC_TEXT1         = "StaticText1";
        private const string INIT_OPTION_STATIC_TEXT2         = "StaticText2";
        private const string INIT_OPTION_STATIC_TEXT3         = "StaticText3";
        private const string INIT_OPTION_DISABLE_ALL_OPTIONS  = "DisableAllOptions";
        private const string INIT_OPTION_BUTTON1_CAPTION      = "Button1Caption";
        private const string INIT_OPTION_BUTTON2_CAPTION      = "Button2Caption";
        private const string INIT_OPTION_BUTTON3_CAPTION      = "Button3Caption";
        private const string INIT_OPTION_DISABLE_BUTTON1      = "DisableButton1";
        private const string INIT_OPTION_DISABLE_BUTTON2      = "DisableButton2";
        private const string INIT_OPTION_HIDE_BUTTON1         = "HideButton1";
        private const string INIT_OPTION_HIDE_BUTTON2         = "HideButton2";
        private const string INIT_OPTION_TEXTBOX1_CAPTION     = "Textbox1Caption";
        private const string INIT_OPTION_TEXTBOX2_CAPTION     = "Textbox2Caption";
        private const string INIT_OPTION_TEXTBOX3_CAPTION     = "Textbox3Caption";
        private const string INIT_OPTION_TEXTBOX4_CAPTION     = "Textbox4Caption";
        private const string INIT_OPTION_TEXTBOX5_CAPTION     = "Textbox5Caption";
        private const string INIT_OPTION_TEXTBOX6_CAPTION     = "Textbox6Caption";
        private const string INIT_OPTION_TEXTBOX7_CAPTION     = "Textbox7Caption";
        private const string INIT_OPTION_TEXTBOX1_MAX_LENGTH  = "Textbox1MaxLength";
        private const string INIT_OPTION_TEXTBOX2_MAX_LENGTH  = "Textbox2MaxLength";
        private const string INIT_OPTION_TEXTBOX3_MAX_LENGTH  = "Textbox3MaxLength";
        private const string INIT_OPTION_TEXTBOX4_MAX_LENGTH  = "Textbox4MaxLength";
        private const string INIT_OPTION_TEXTBOX5_MAX_LENGTH  = "Textbox5MaxLength";
        private const string INIT_OPTION_TEXTBOX6_MAX_LENGTH  = "Textbox6MaxLength";
        private const string INIT_OPTION_TEXTBOX7_MAX_LENGTH  = "Textbox7MaxLength";
        private const string INIT_OPTION_DISABLE_TEXTBOX1     = "DisableTextbox1";
        private const string INIT_OPTION_DISABLE_TEXTBOX2     = "DisableTextbox2";
        private const string INIT_OPTION_DISABLE_TEXTBOX3     = "DisableTextbox3";
        private const string INIT_OPTION_DISABLE_TEXTBOX4     = "DisableTextbox4";
        private const string INIT_OPTION_DISABLE_TEXTBOX5     = "DisableTextbox5";
        private const string INIT_OPTION_DISABLE_TEXTBOX6     = "DisableTextbox6";
        private const string INIT_OPTION_HIDE_TEXTBOX1        = "HideTextbox1";
        private const string INIT_OPTION_HIDE_TEXTBOX2        = "HideTextbox2";
        private const string INIT_OPTION_HIDE_TEXTBOX3        = "HideTextbox3";
        private const string INIT_OPTION_HIDE_TEXTBOX4        = "HideTextbox4";
        private const string INIT_OPTION_HIDE_TEXTBOX5        = "HideTextbox5";
        private const string INIT_OPTION_HIDE_TEXTBOX6        = "HideTextbox6";
        private const string INIT_OPTION_TEXTBOX1_READONLY    = "Textbox1ReadOnly";
        private const string INIT_OPTION_TEXTBOX2_READONLY    = "Textbox2ReadOnly";
        private const string INIT_OPTION_TEXTBOX3_READONLY    = "Textbox3ReadOnly";
        private const string INIT_OPTION_TEXTBOX4_READONLY    = "Textbox4ReadOnly";
        private const string INIT_OPTION_TEXTBOX5_READONLY    = "Textbox5ReadOnly";
        private const string INIT_OPTION_TEXTBOX6_READONLY    = "Textbox6ReadOnly";
        private const string INIT_OPTION_CHECKBOX1_CAPTION    = "Checkbox1Caption";
        private const string INIT_OPTION_CHECKBOX2_CAPTION    = "Checkbox2Caption";
        private const string INIT_OPTION_CHECKBOX3_CAPTION    = "Checkbox3Caption";
        private const string INIT_OPTION_CHECKBOX4_CAPTION    = "Checkbox4Caption";
        private const string INIT_OPTION_CHECKBOX5_CAPTION    = "Checkbox5Caption";
        private const string INIT_OPTION_CHECKBOX1_COMMENT    = "Checkbox1Comment";
        private const string INIT_OPTION_CHECKBOX2_COMMENT    = "Checkbox2Comment";
        private const string INIT_OPTION_CHECKBOX3_COMMENT    = "Checkbox3Comment";
        private const string INIT_OPTION_CHECKBOX4_COMMENT    = "Checkbox4Comment";
        private const string INIT_OPTION_CHECKBOX5_COMMENT    = "Checkbox5Comment";
        private const string INIT_OPTION_CHECKBOX1_REQ_TO_CONTINUE = "Checkbox1RequiredToContinue";
        private const string INIT_OPTION_CHECKBOX2_REQ_TO_CONTINUE = "Checkbox2RequiredToContinue";
        private const string INIT_OPTION_CHECKBOX1_EXCLUSIVE  = "Checkbox1IsExclusive";
        private const string INIT_OPTION_DISABLE_CHECKBOX1    = "DisableCheckbox1";
        private const string INIT_OPTION_DISABLE_CHECKBOX2    = "DisableCheckbox2";
        private const string INIT_OPTION_DISABLE_CHECKBOX3    = "DisableCheckbox3";
        private const string INIT_OPTION_DISABLE_CHECKBOX4    = "DisableCheckbox4";
        private const string INIT_OPTION_DISABLE_CHECKBOX5    = "DisableCheckbox5";
        private const string INIT_OPTION_HIDE_CHECKBOX1       = "HideCheckbox1";
        private const string INIT_OPTION_RADIO1_CAPTION       = "Radio1Caption";
        private const string INIT_OPTION_RADIO2_CAPTION       = "Radio2Caption";
        private const string INIT_OPTION_RADIO3_CAPTION       = "Radio3Caption";
        private const string INIT_OPTION_RADIO1_DESCRIPTION   = "Radio1Description";
        private const string INIT_OPTION_RADIO2_DESCRIPTION   = "Radio2Description";
        private const string INIT_OPTION_RADIO3_DESCRIPTION   = "Radio3Description";
        private const string INIT_OPTION_DISABLE_RADIO1       = "DisableRadio1";
        private const string INIT_OPTION_DISABLE_RADIO2       = "DisableRadio2";
        private const string INIT_OPTION_DISABLE_RADIO3       = "DisableRadio3";
        private const string INIT_OPTION_HIDE_RADIO1          = "HideRadio1";
        private const string INIT_OPTION_HIDE_RADIO2          = "HideRadio2";
        private const string INIT_OPTION_HIDE_RADIO3          = "HideRadio3";
        private const string INIT_OPTION_GROUPBOX1_CAPTION    = "Groupbox1Caption";
        private const string INIT_OPTION_GROUPBOX2_CAPTION    = "Groupbox2Caption";
        private const string INIT_OPTION_GROUPBOX1_DESCRIPTION = "Groupbox1Description";
        private const string INIT_OPTION_GROUPBOX2_DESCRIPTION = "Groupbox2Description";
        private const string INIT_OPTION_HIDE_GROUPBOX1       = "HideGroupbox1";
        private const string INIT_OPTION_HIDE_GROUPBOX2       = "HideGroupbox2";
        private const string INIT_OPTION_HYPERLINK1_CAPTION   = "Hyperlink1Caption";
        private const string INIT_OPTION_HYPERLINK2_CAPTION   = "Hyperlink2Caption";
        private const string INIT_OPTION_HYPERLINK3_CAPTION   = "Hyperlink3Caption";
        private const string INIT_OPTION_HYPERLINK4_CAPTION   = "Hyperlink4Caption";
        private const string INIT_OPTION_HYPERLINK5_CAPTION   = "Hyperlink5Caption";
        private const string INIT_OPTION_HYPERLINK1_TYPE      = "Hyperlink1Type";
        private const string INIT_OPTION_HYPERLINK2_TYPE      = "Hyperlink2Type";
        private const string INIT_OPTION_HYPERLINK3_TYPE      = "Hyperlink3Type";
        private const string INIT_OPTION_HYPERLINK4_TYPE      = "Hyperlink4Type";
        private const string INIT_OPTION_HYPERLINK5_TYPE      = "Hyperlink5Type";
        private const string INIT_OPTION_HYPERLINK1_LINK_SUBSTR    = "Hyperlink1LinkSubstring";
        private const string INIT_OPTION_HYPERLINK2_LINK_SUBSTR    = "Hyperlink2LinkSubstring";
        private const string INIT_OPTION_HYPERLINK1_URL       = "Hyperlink1URL";
        private const string INIT_OPTION_HYPERLINK2_URL       = "Hyperlink2URL";
        private const string INIT_OPTION_HYPERLINK3_URL       = "Hyperlink3URL";
        private const string INIT_OPTION_HYPERLINK4_URL       = "Hyperlink4URL";
        private const string INIT_OPTION_HYPERLINK5_URL       = "Hyperlink5URL";
        private const string INIT_OPTION_HYPERLINK1_CLICKS_NEXT    = "Hyperlink1ClicksNext";
        private const string INIT_OPTION_HYPERLINK2_CLICKS_NEXT    = "Hyperlink2ClicksNext";
        private const string INIT_OPTION_EMAIL_ADDRESS1       = "EmailAddress1";
        private const string INIT_OPTION_EMAIL_ADDRESS2       = "EmailAddress2";
        /// <summary>
        /// File1 names the file that receives the completion code. File2 is passed to the download
        /// dialogs as their cancel-notify file, so the two must not be confused when building the
        /// init string.
        /// </summary>
        private const string INIT_OPTION_FILE1                = "File1";
        private const string INIT_OPTION_FILE2                = "File2";
        private const string INIT_OPTION_FILE_BROWSE_FILTER1  = "FileBrowseFilter1";
        private const string INIT_OPTION_FILE_BROWSE_FILTER2  = "FileBrowseFilter2";
        private const string INIT_OPTION_FILE_BROWSE_FILTER3  = "FileBrowseFilter3";
        private const string INIT_OPTION_MARKETING_TEXT       = "MarketingText";
        private const string INIT_OPTION_MARKETING_LINKTEXT   = "MarketingLinkText";
        private const string INIT_OPTION_MARKETING_LINK       = "MarketingLink";
        private const string INIT_OPTION_GRAPHIC1             = "Graphic1";
        private const string INIT_OPTION_GRAPHIC1_CAPTION     = "Graphic1Caption";
        private const string INIT_OPTION_COMBOBOX1_CAPTION    = "ComboBox1Caption";
        /// <summary>
        /// These four status strings, together with Explanation and File2, are the only
        /// dialog-specific keys read by both download-and-install branches.
        /// </summary>
        private const string INIT_OPTION_TEXT_QUEUED          = "TextQueued";
        private const string INIT_OPTION_TEXT_DOWNLOADING     = "TextDownloading";
        private const string INIT_OPTION_TEXT_INSTALLING      = "TextInstalling";
        private const string INIT_OPTION_TEXT_CANCELLED       = "TextCancelled";
        private const string INIT_OPTION_OPTIONSSTR           = "OptionsStr";
        /// <summary>
        /// The window-closing, non-ASCII and password-mismatch title/message pairs are all handled
        /// by Helper_InitTemplateDlgVars, so every dialog shown here can receive them.
        /// </summary>
        private const string INIT_OPTION_TITLE_WIN_CLOSING    = "Title_WindowClosing";
        private const string INIT_OPTION_MSG_WIN_CLOSING      = "Msg_WindowClosing";
        private const string INIT_OPTION_TITLE_USERNAME_NON_ASCII = "Title_UsernameNonASCII";
        private const string INIT_OPTION_MSG_USERNAME_NON_ASCII   = "Msg_UsernameNonASCII";
        private const string INIT_OPTION_TITLE_PASSWORD_NON_ASCII = "Title_PasswordNonASCII";
        private const string INIT_OPTION_MSG_PASSWORD_NON_ASCII   = "Msg_PasswordNonASCII";
        private const string INIT_OPTION_TITLE_PASSWORDS_DONT_MATCH = "Title_PasswordsDontMatch";
        private const string INIT_OPTION_MSG_PASSWORDS_DONT_MATCH = "Msg_PasswordsDontMatch";

        // constants for selection modes to choose products to download and install
        private const int SELECTION_MODE_NONE = 1;              // no selection for installed products
        private const int SELECTION_MODE_SINGLE = 2;            // single selection (radio button) for installed products
        private const int SELECTION_MODE_MULTIPLE = 3;          // multi-select (checkbox) for installed products

        // constants for allowed auth modes when connecting to SQL Server
        private const int ALLOWED_SQL_SERVER_AUTH_MODES_WINDOWS_ONLY        = 1;
        private const int ALLOWED_SQL_SERVER_AUTH_MODES_SQL_ONLY            = 2;
        private const int ALLOWED_SQL_SERVER_AUTH_MODES_WINDOWS_AND_SQL     = 3;

        // constants to use for the 4-char prerequisite evaluation status code
        private const int PREREQ_STATUS_SUCCESS = 1;
        private const int PREREQ_STATUS_INFO = 2;
        private const int PREREQ_STATUS_WARNING = 3;
        private const int PREREQ_STATUS_ERROR = 4;

        //
        // == Internal helper routines ==
        //

        // InstallShield Basic includes extra blank strings at the end of some of its string variables;
        // this routine truncates those results and simply converts those strings to their true ending
        private static String Helper_FixInstallShieldString(String strInstallShieldString)
        {
            // Null, empty, and a string whose first character is NUL all give "". For example
            // "\0abc" returns "" and does not reach the loop.
            if (strInstallShieldString == null)
            {
                return "";
            }
            if (strInstallShieldString == "")
            {
                return "";
            }
            if (strInstallShieldString[0] == '\0')
            {
                return "";
            }
            // Copies characters up to, but not including, the first NUL. For example "abc\0\0  "
            // becomes "abc", and a string with no NUL is returned unchanged.
            StringBuilder sbFixedString = new StringBuilder();

            // iterate through each char and break if we hit a null char
            foreach (char ch in strInstallShieldString)
            {
                if (ch == '\0')
                {
                    break;
                }
                sbFixedString.AppendFormat("{0}", ch);
            }

            return sbFixedString.ToString();
        }

        // examines the data entries of an exception for an error number key; returns -1 if the
        // exception or its data is missing, otherwise 0
        private static int Helper_GetErrorNumberFromException(Exception exc)
        {
            // A null exception or a null Data collection gives -1 before any entries are examined.
            if (exc == null)
            {
                return -1;
            }
            if (exc.Data == null)
            {
                return -1;
            }
            // Each key is turned into a string and compared ignoring case with five spellings.
            // "errnum" and "ERROR NUMBER" both match, but "Error_Number" does not.
            foreach (DictionaryEntry entry in exc.Data)
            {
                if ((String.Compare(entry.Key.ToString(), "ErrNum", true) == 0) ||
                    (String.Compare(entry.Key.ToString(), "ErrorNum", true) == 0) ||
                    (String.Compare(entry.Key.ToString(), "ErrNumber", true) == 0) ||
                    (String.Compare(entry.Key.ToString(), "ErrorNumber", true) == 0) ||
                    (String.Compare(entry.Key.ToString(), "Error Number", true) == 0))
                {
                    String strErrorNumber = entry.Value.ToString();
                }
            }

            return 0;
        }

        // takes in a string and a font; using Graphics.MeasureString() within the given maximum width,
        // determines the width in pixels of the string, the height of one line of the string, the total
        // height of the string, and the number of lines that would be required to display the entire string
        private bool MeasureText(
            string strText,
            Font fFont,
            int iMaxWidth,
            out int iWidth,
            out int iOneLineHeight,
            out int iTotalHeight,
            out int iNumLines
        )
        {
            // The out values are preset, so on a false return the caller still has defined values:
            // zero sizes and one line, or whatever was assigned before the failure.
            iWidth = 0;
            iOneLineHeight = 0;
            iTotalHeight = 0;
            iNumLines = 1;

            try
            {
                // LineLimit lays out only whole lines within the layout area. Because iMaxWidth is
                // passed as the layout width, long text wraps and the measured width stays within
                // that limit.
                StringFormat sfLimitToLinesDisplayed = new StringFormat(StringFormatFlags.LineLimit);
                // A 1x1 bitmap supplies a Graphics object for measuring, without needing a visible
                // window.
                Graphics gFromImage = Graphics.FromImage(new Bitmap(1, 1));
                iWidth = (int)gFromImage.MeasureString(strText, fFont, iMaxWidth, sfLimitToLinesDisplayed).Width;
                iTotalHeight = (int)gFromImage.MeasureString(strText, fFont, iMaxWidth, sfLimitToLinesDisplayed).Height;
                // The height of the single character "Z" in the same font serves as the height of
                // one line.
                iOneLineHeight = (int)gFromImage.MeasureString("Z", fFont, iMaxWidth, sfLimitToLinesDisplayed).Height;
                // Integer division after adding one absorbs rounding down in the measured height.
                // For example, a total of 47 with a 16-pixel line gives 48/16 = 3 lines, and a
                // total of 31 gives 32/16 = 2.
                iNumLines = (iTotalHeight + 1) / iOneLineHeight;  // add one to avoid truncation result and make it a bit higher
            }
            catch
            {
                // Any exception while measuring, including division by zero when the one-line
                // height is 0, gives false. Width and heights already assigned are kept.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses "Name=Value|Name=Value" into a dictionary, with "||" standing for a literal '|'.
        /// Null or empty input gives an empty dictionary, and iNumDuplicate is reset to 0 on every
        /// call.
        /// </summary>
        public static Dictionary<String, String> Helper_ProcessDlgInitData(String strData, ref int iNumDuplicate)
        {
            Dictionary<String, String> dataDict = new Dictionary<String, String>();
            iNumDuplicate = 0;
            if (string.IsNullOrEmpty(strData))
            {
                return dataDict;
            }

            // Doubled pipes are swapped for a placeholder before splitting, so the split sees only
            // real separators. For "Heading=A||B|File1=x", the Heading value comes back as "A|B".
            String strDoublePipeToken = "@@W~~xH@@";
            // Replace scans left to right without overlap, so "a=x|||b=y" becomes "a=x" +
            // placeholder + "|b=y". That splits into a = "x|" and b = "y".
            strData = strData.Replace("||", strDoublePipeToken);
            String[] arrData = strData.Split('|');

            int iEqualPos;
            foreach (string strOneNameValue in arrData)
            {
                String strOneNameValueFixed = strOneNameValue.Replace(strDoublePipeToken, "|");
                // Only the first '=' separates name from value, so values may contain '='. For
                // example "Url=a=b" gives the name "Url" and the value "a=b".
                iEqualPos = strOneNameValueFixed.IndexOf("=");
                // A position greater than zero requires a non-empty name. Pieces with no '=' or
                // starting with '=' are dropped silently and are not counted as duplicates. Names
                // are not trimmed, so " Heading" is a different key from "Heading".
                if (iEqualPos > 0)
                {
                    String strOneNameName = strOneNameValueFixed.Substring(0, iEqualPos);
                    String strOneNameVal = strOneNameValueFixed.Substring(iEqualPos + 1);
                    strOneNameVal = strOneNameVal.Replace(INIT_OPTION_VAL_NEWLINE_ESCAPE, "\r\n");
                    // The first occurrence of a name wins. Later ones are counted in iNumDuplicate
                    // and discarded.
                    if (dataDict.ContainsKey(strOneNameName))
                    {
                        iNumDuplicate++;
                    }
                    else
                    {
                        dataDict.Add(strOneNameName, strOneNameVal);
                    }
                }
            }

            return dataDict;
        }

        /// <summary>
        /// Applies the keys common to every dialog onto a Dlg_Template. An absent key leaves the
        /// matching field as it was, with two exceptions: the username and password non-ASCII
        /// messages are always reset first.
        /// </summary>
        private static void Helper_InitTemplateDlgVars(
            Dlg_Template dDlg,
            Dictionary<String, String> dConfigData
        )
        {
            String strTempVal;

            if (dConfigData.TryGetValue(INIT_OPTION_WINDOW_TITLE, out strTempVal))
            {
                dDlg.m_strWindowTitle = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_DLG_INSTANCE_ID, out strTempVal))
            {
                dDlg.m_strDlgInstanceID = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_PRODUCT_LOGO_ID, out strTempVal))
            {
                dDlg.m_strProductLogo = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_INSTALL_STEPS, out strTempVal))
            {
                dDlg.m_strInstallSteps = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_HIGHLIGHTED_STEP, out strTempVal))
            {
                dDlg.m_strHighlightedStep = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_NEXT_BUTTON_CAPTION, out strTempVal))
            {
                dDlg.m_strNextButtonCaption = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_BACK_BUTTON_CAPTION, out strTempVal))
            {
                dDlg.m_strBackButtonCaption = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_CANCEL_BUTTON_CAPTION, out strTempVal))
            {
                dDlg.m_strCancelButtonCaption = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_DISABLE_NEXT_BUTTON, out strTempVal))
            {
                // The flag is only ever switched on here. A value other than "True" ignoring case,
                // or a missing key, never clears a flag that is already set.
                if (String.Compare(strTempVal, "True", true) == 0)
                {
                    dDlg.m_bDisableNextButton = true;
                }
            }

            if (dConfigData.TryGetValue(INIT_OPTION_DISABLE_BACK_BUTTON, out strTempVal))
            {
                if (String.Compare(strTempVal, "True", true) == 0)
                {
                    dDlg.m_bDisableBackButton = true;
                }
            }

            if (dConfigData.TryGetValue(INIT_OPTION_DISABLE_CANCEL_BUTTON, out strTempVal))
            {
                if (String.Compare(strTempVal, "True", true) == 0)
                {
                    dDlg.m_bDisableCancelButton = true;
                }
            }

            if (dConfigData.TryGetValue(INIT_OPTION_HIDE_BACK_BUTTON, out strTempVal))
            {
                if (String.Compare(strTempVal, "True", true) == 0)
                {
                    dDlg.m_bHideBackButton = true;
                }
            }

            if (dConfigData.TryGetValue(INIT_OPTION_HIDE_CANCEL_BUTTON, out strTempVal))
            {
                if (String.Compare(strTempVal, "True", true) == 0)
                {
                    dDlg.m_bHideCancelButton = true;
                }
            }

            if (dConfigData.TryGetValue(INIT_OPTION_HEADING, out strTempVal))
            {
                dDlg.m_strHeading = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_TITLE_WIN_CLOSING, out strTempVal))
            {
                dDlg.m_strMsgBoxTitle_FormClosing = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_MSG_WIN_CLOSING, out strTempVal))
            {
                dDlg.m_strMsg_FormClosing = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_TITLE_USERNAME_NON_ASCII, out strTempVal))
            {
                dDlg.m_strMsgBoxTitle_UsernameNonASCII = strTempVal;
            }
            // Cleared before the lookup, so a missing MsgUsernameNonASCII key leaves "" instead of
            // any earlier value. The password message below is handled the same way, unlike the
            // titles, which keep earlier values when their key is absent.
            dDlg.m_strMsg_UsernameNonASCII = "";
            if (dConfigData.TryGetValue(INIT_OPTION_MSG_USERNAME_NON_ASCII, out strTempVal))
            {
                dDlg.m_strMsg_UsernameNonASCII = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_TITLE_PASSWORD_NON_ASCII, out strTempVal))
            {
                dDlg.m_strMsgBoxTitle_PasswordNonASCII = strTempVal;
            }
            dDlg.m_strMsg_PasswordNonASCII = "";
            if (dConfigData.TryGetValue(INIT_OPTION_MSG_PASSWORD_NON_ASCII, out strTempVal))
            {
                dDlg.m_strMsg_PasswordNonASCII = strTempVal;
            }

            if (dConfigData.TryGetValue(INIT_OPTION_TITLE_PASSWORDS_DONT_MATCH, out strTempVal))
            {
                dDlg.m_strMsgBoxTitle_PasswordsDontMatch = strTempVal;
            }
            if (dConfigData.TryGetValue(INIT_OPTION_MSG_PASSWORDS_DONT_MATCH, out strTempVal))
            {
                dDlg.m_strMsg_PasswordsDontMatch = strTempVal;
            }
        }

        //
        // == Public helper routines ==
        //

        public static void Helper_ShowDlgThread(Object oInput)
        {
            // Input: oInput     A String of '|'-separated name=value pairs that contains the following inputs:
            //                   * "ParentWindowHandle" - the handle to the parent window to use
            //                   * "DialogToShow"    - a value that indicates what dialog to display
            //                   * "File1"           - the name of a file on disk where the result is to be written
            //                   * "StaticText1"     - the string value to be used for the "StaticText1" dialog text element

            int iNumDuplicate = 0;
            // -1 is the code written when no dialog finished. This happens when DialogToShow is
            // missing or matches none of the three names, or when an exception occurs before a
            // result is set, such as a non-numeric ParentWindowHandle.
            int DlgResult = -1;
            String strDlgToShow = "";
            String szTemp = "";
            String szReturnDataFile = "";
            // Stays null until parsing succeeds. The result-file step checks for null, because
            // File1 can only be read from the parsed data.
            Dictionary<String, String> dataDict = null;

            try
            {
                // With non-string input there is no way to find File1, so the method returns
                // without writing any result file.
                if (!(oInput is String))
                {
                    return;
                }
                else
                {
                    // The duplicate count is filled in but has no effect on which dialog is shown.
                    // Each key keeps its first value.
                    dataDict = DlgFunctions.Helper_ProcessDlgInitData((String)oInput, ref iNumDuplicate);

                    strDlgToShow = "";
                    // The three dialog checks that follow are separate ifs, not else-ifs. The
                    // names differ even ignoring case, so at most one branch runs.
                    if (dataDict.TryGetValue(INIT_OPTION_DLG_ID, out strDlgToShow))
                    {
                        if (String.Compare(strDlgToShow, INIT_OPTION_VAL_DLG_1PROGRESS, true) == 0)
                        {
                            // configure and display the "Please Wait" dialog box
                            Dlg1ProgressBar dlg1ProgressBar = new Dlg1ProgressBar();

                            // instantiate parent window object to use on the call to ShowDialog()
                            Win32Window iwin32Window = null;
                            if (dataDict.TryGetValue(INIT_OPTION_PARENT_WINDOW_HANDLE, out szTemp))
                            {
                                // The handle is parsed as a decimal 64-bit integer and wrapped for
                                // use as the dialog owner. Bad text throws, which skips the dialog
                                // and reaches the outer catch, so -1 is written to File1.
                                Int64 iValue = Convert.ToInt64(szTemp);
                                iwin32Window = new Win32Window(new IntPtr(iValue));
                            }

                            // set template-specific values first
                            Helper_InitTemplateDlgVars(dlg1ProgressBar, dataDict);

                            // Dialog-specific values are applied after the template fields.
                            // StaticText1 becomes the status line of the single progress bar
                            // dialog.
                            if (dataDict.TryGetValue(INIT_OPTION_EXPLANATION, out szTemp))
                            {
                                dlg1ProgressBar.m_strExplanation = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_STATIC_TEXT1, out szTemp))
                            {
                                dlg1ProgressBar.m_strStatus = szTemp;
                            }
                            // A non-zero return from InitDialogInstance stops here, before the
                            // dialog is shown, and no result file is written. A caller waiting on
                            // File1 must allow for this.
                            if (dlg1ProgressBar.InitDialogInstance() != 0)
                            {
                                return;
                            }
                            // Without a ParentWindowHandle the dialog is shown with no explicit
                            // owner. Otherwise the wrapped handle is passed to ShowDialog as the
                            // owner.
                            if (iwin32Window == null)
                            {
                                DlgResult = (int)dlg1ProgressBar.ShowDialog();
                            }
                            else
                            {
                                DlgResult = (int)dlg1ProgressBar.ShowDialog(iwin32Window);
                            }

                            // cache the result since we cannot clean up this instance until after we use it
                            DlgResult = INSTALLSHIELD_NEXT;
                            // The code comes from the form's DialogResult after the modal loop
                            // ends, starting from NEXT. OK gives 1, Cancel gives 2 and Ignore
                            // gives 12, and any other result such as Abort or Yes stays at 1.
                            if (dlg1ProgressBar.DialogResult == DialogResult.OK)
                            {
                                DlgResult = INSTALLSHIELD_NEXT;
                            }
                            if (dlg1ProgressBar.DialogResult == DialogResult.Cancel)
                            {
                                DlgResult = INSTALLSHIELD_CANCEL;
                            }
                            if (dlg1ProgressBar.DialogResult == DialogResult.Ignore)
                            {
                                DlgResult = INSTALLSHIELD_BACK;
                            }
                        }

                        // Same steps as the single progress bar branch: parse the owner handle,
                        // apply template values, then dialog-specific values, initialize, show,
                        // and map the result.
                        if (String.Compare(strDlgToShow, INIT_OPTION_VAL_DLG_DOWN_AND_INST_PROGRESS, true) == 0)
                        {
                            // configure and display the dialog box that downloads and installs selected products
                            DlgDownloadAndInstallProgress dlgDownloadAndInstallProgress = new DlgDownloadAndInstallProgress();

                            // instantiate parent window object to use on the call to ShowDialog()
                            Win32Window iwin32Window = null;
                            if (dataDict.TryGetValue(INIT_OPTION_PARENT_WINDOW_HANDLE, out szTemp))
                            {
                                Int64 iValue = Convert.ToInt64(szTemp);
                                iwin32Window = new Win32Window(new IntPtr(iValue));
                            }

                            // set template-specific values first
                            Helper_InitTemplateDlgVars(dlgDownloadAndInstallProgress, dataDict);

                            // set dlg-specific values next
                            if (dataDict.TryGetValue(INIT_OPTION_EXPLANATION, out szTemp))
                            {
                                dlgDownloadAndInstallProgress.m_strExplanation = szTemp;
                            }
                            // File2 goes to the dialog as its cancel-notify file. File1 is kept
                            // for the completion code written at the end of this method.
                            if (dataDict.TryGetValue(INIT_OPTION_FILE2, out szTemp))
                            {
                                dlgDownloadAndInstallProgress.m_strCancelNotifyFile = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_QUEUED, out szTemp))
                            {
                                dlgDownloadAndInstallProgress.m_strQueued = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_DOWNLOADING, out szTemp))
                            {
                                dlgDownloadAndInstallProgress.m_strDownloading = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_INSTALLING, out szTemp))
                            {
                                dlgDownloadAndInstallProgress.m_strInstalling = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_CANCELLED, out szTemp))
                            {
                                dlgDownloadAndInstallProgress.m_strCancelled = szTemp;
                            }
                            // Reads the shared static buffer at this moment. A later change to
                            // strDataBuffer1 does not affect a dialog that has already been set
                            // up.
                            dlgDownloadAndInstallProgress.m_strProductsInfo = DlgFunctions.strDataBuffer1;
                            // As in the first branch, a failed initialization returns without
                            // showing the dialog and without writing the result file.
                            if (dlgDownloadAndInstallProgress.InitDialogInstance() != 0)
                            {
                                return;
                            }
                            if (iwin32Window == null)
                            {
                                DlgResult = (int)dlgDownloadAndInstallProgress.ShowDialog();
                            }
                            else
                            {
                                DlgResult = (int)dlgDownloadAndInstallProgress.ShowDialog(iwin32Window);
                            }

                            // cache the result since we cannot clean up this instance until after we use it
                            DlgResult = INSTALLSHIELD_NEXT;
                            if (dlgDownloadAndInstallProgress.DialogResult == DialogResult.OK)
                            {
                                DlgResult = INSTALLSHIELD_NEXT;
                            }
                            if (dlgDownloadAndInstallProgress.DialogResult == DialogResult.Cancel)
                            {
                                DlgResult = INSTALLSHIELD_CANCEL;
                            }
                            if (dlgDownloadAndInstallProgress.DialogResult == DialogResult.Ignore)
                            {
                                DlgResult = INSTALLSHIELD_BACK;
                            }
                        }

                        // Same setup and keys as the previous branch, applied to
                        // DlgDownloadAndInstallProgress2, including the shared products buffer and
                        // the cancel-notify file from File2.
                        if (String.Compare(strDlgToShow, INIT_OPTION_VAL_DLG_DOWN_AND_INST_PROGRESS2, true) == 0)
                        {
                            // configure and display the dialog box that downloads and installs selected products
                            DlgDownloadAndInstallProgress2 dlgDownloadAndInstallProgress2 = new DlgDownloadAndInstallProgress2();

                            // instantiate parent window object to use on the call to ShowDialog()
                            Win32Window iwin32Window = null;
                            // Parsed the same way as the other branches. A non-numeric handle ends
                            // the branch through the outer catch, and -1 is written.
                            if (dataDict.TryGetValue(INIT_OPTION_PARENT_WINDOW_HANDLE, out szTemp))
                            {
                                Int64 iValue = Convert.ToInt64(szTemp);
                                iwin32Window = new Win32Window(new IntPtr(iValue));
                            }

                            // set template-specific values first
                            Helper_InitTemplateDlgVars(dlgDownloadAndInstallProgress2, dataDict);

                            // set dlg-specific values next
                            if (dataDict.TryGetValue(INIT_OPTION_EXPLANATION, out szTemp))
                            {
                                dlgDownloadAndInstallProgress2.m_strExplanation = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_FILE2, out szTemp))
                            {
                                dlgDownloadAndInstallProgress2.m_strCancelNotifyFile = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_QUEUED, out szTemp))
                            {
                                dlgDownloadAndInstallProgress2.m_strQueued = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_DOWNLOADING, out szTemp))
                            {
                                dlgDownloadAndInstallProgress2.m_strDownloading = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_INSTALLING, out szTemp))
                            {
                                dlgDownloadAndInstallProgress2.m_strInstalling = szTemp;
                            }
                            if (dataDict.TryGetValue(INIT_OPTION_TEXT_CANCELLED, out szTemp))
                            {
                                dlgDownloadAndInstallProgress2.m_strCancelled = szTemp;
                            }
                            dlgDownloadAndInstallProgress2.m_strProductsInfo = DlgFunctions.strDataBuffer1;
                            // A non-zero return stops before the dialog is shown, with no result
                            // file written.
                            if (dlgDownloadAndInstallProgress2.InitDialogInstance() != 0)
                            {
                                return;
                            }

                            if (iwin32Window == null)
                            {
                                DlgResult = (int)dlgDownloadAndInstallProgress2.ShowDialog();
                            }
                            else
                            {
                                DlgResult = (int)dlgDownloadAndInstallProgress2.ShowDialog(iwin32Window);
                            }

                            // cache the result since we cannot clean up this instance until after we use it
                            DlgResult = INSTALLSHIELD_NEXT;
                            // Same mapping as the other branches: OK gives 1, Cancel gives 2,
                            // Ignore gives 12, and anything else gives 1.
                            if (dlgDownloadAndInstallProgress2.DialogResult == DialogResult.OK)
                            {
                                DlgResult = INSTALLSHIELD_NEXT;
                            }
                            if (dlgDownloadAndInstallProgress2.DialogResult == DialogResult.Cancel)
                            {
                                DlgResult = INSTALLSHIELD_CANCEL;
                            }
                            if (dlgDownloadAndInstallProgress2.DialogResult == DialogResult.Ignore)
                            {
                                DlgResult = INSTALLSHIELD_BACK;
                            }
                        }
                    }
                }
            }
            catch (Exception excMain)
            {
                // Any exception from parsing, setup or display ends the dialog work here. Control
                // then falls through, so the result file is still written with whatever DlgResult
                // held, -1 unless a dialog had closed.
                String strMainError = excMain.ToString();
            }

            // write completion code to the return data file
            szTemp = "";
            // File1 is looked up after the try/catch, so failures that happen after parsing are
            // still reported to the caller as -1.
            szReturnDataFile = "";
            if (dataDict != null)
            {
                if (dataDict.TryGetValue(INIT_OPTION_FILE1, out szTemp))
                {
                    szReturnDataFile = szTemp;
                }
            }

            try
            {
                if (!String.IsNullOrEmpty(szReturnDataFile))
                {
                    // StreamWriter replaces any existing file and writes a single line. For
                    // example, after the user cancels the file contains "DialogThreadResult=2".
                    StreamWriter swReturnData = new StreamWriter(szReturnDataFile);
                    swReturnData.WriteLine(RETURN_DATA_THREAD_RESULT + "=" + DlgResult);
                    swReturnData.Close();
                }
            }
            catch (Exception excWriteFile)
            {
                // A failure to create or write the file ends the method quietly. A caller waiting
                // for File1 then gets no file and no other sign of the outcome.
                String strWriteError = excWriteFile.ToString();
            }

            // Nothing is returned to the caller; the File1 contents are the only output of the
            // call.
            return;
        }
    }
}
