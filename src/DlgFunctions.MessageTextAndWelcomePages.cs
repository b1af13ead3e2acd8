/*
 * Shows the installer's modal dialogs and reports what the user chose through return codes and ref
 * parameters. IUCS_ShowMessageDialog builds a message box at run time: it measures the text and
 * button captions, derives pixel sizes for nested TableLayoutPanels, and returns the caption of
 * the clicked button. Each other entry point configures a prebuilt template dialog class instead.
 * It converts the config string, wraps the numeric parent handle as an owner, parses the config
 * into options, copies them into dialog fields, calls InitDialogInstance and shows the dialog.
 * Each template entry point then maps the DialogResult to an INSTALLSHIELD_* code and copies radio
 * or checkbox state back out. Every show step retries once without an owner when the owned attempt
 * fails with a specific error code.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.IO;


using System.Security.AccessControl;
using System.Security.Principal;

using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;

using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;


using System.Web.Management;



using System.Security.Cryptography.X509Certificates;

using Microsoft.Web.Administration ;

using System.ServiceModel ;

using  System.Diagnostics.Eventing.Reader ;

using System.DirectoryServices.Protocols ;

using Ionic.Zip;

using System.Data.SQLite ;

using System.ServiceProcess ;

using System.ServiceModel.Diagnostics ;

using System.ServiceModel.Channels ;

using System.ServiceModel.Configuration ;

#endregion

namespace Priveren.InstallUtils
{
	#region utility classes

    public partial class DlgFunctions
    {
        //
        // NOTE, ABOUT THIS METHOD:
        // Textpanel is sized from the measured text, at most 700X500.
        // Graphicspanel is never larger than 50X50.
        // Notes on panel setup : 
        //   -- When a graphic is present, the text panel uses two columns, one for the graphic, another for the text.
        //   -- When a graphic is not present, the text panel uses one column.
        //   -- Top panel contains two rows: text panel and button panel.
        //   -- Top panel is always at least as wide as button panel.

        #region IUCS_ShowMessageDialog
        public int IUCS_ShowMessageDialog(long iParentWnd, string strWindowTitle,
                                string strGraphicsFile, string strText,
                                string strButtonCaptions, ref string strClickedButtonCaption,
                                ref string strErrorMsg)
        {

            // Holds MeasureText's return for the message text; false sends the text panel to the
            // full 700 X 500 fallback instead of a measured size.
            bool bMeasureWasSuccessful;

            // All sizes here are plain pixel counts worked out before any control exists; the
            // table panels below are then given them as absolute column and row sizes, so they are
            // not re-measured later.
            int textpanel_width = 0;
            int textpanel_height = 0;

            // Size of the text table: the text panel plus a one or two pixel allowance, plus the
            // 50-pixel graphic column when a graphic loads. The width may later grow to fit the
            // buttons.
            int dialog_width = 0;
            int dialog_height = 0;

            // The width is the sum of the button widths plus their margins; the height is a fixed
            // band. Both feed the button table and, through it, the top table.
            int buttonpanel_width = 0;
            int buttonpanel_height = 0;



            // convert installshield strings
            string windowtitle = Helper_FixInstallShieldString(strWindowTitle);
            // If the file is missing, this is cleared below, so from there on an empty value means
            // no graphic.
            string graphicsfile = Helper_FixInstallShieldString(strGraphicsFile);
            string text = Helper_FixInstallShieldString(strText);
            string buttoncaptions = Helper_FixInstallShieldString(strButtonCaptions);

            // Declared before the buttons are built because each button's click handler captures
            // this variable. The handler reads it only when clicked, by which time the form has
            // been assigned below.
            Form m_dlg = null;

            // validation

            // must have at least one button 
            if (string.IsNullOrEmpty(buttoncaptions))
            {
                // Only an empty caption string after conversion is rejected. A string such as "|"
                // passes and yields two buttons with blank captions, because Split keeps empty
                // entries.
                strErrorMsg = "At least one button caption must be specified.";
                // Code 1: no window was created and strClickedButtonCaption keeps whatever the
                // caller passed in.
                return 1;
            }

            // clear graphics filename, if it is defined, but file does not exist
            if (!string.IsNullOrEmpty(graphicsfile))
                if (!File.Exists(graphicsfile))
                    graphicsfile = "";

            //
            // prepare parent window, so the new window gets an owner
            //
            Win32Window parent_win = null;

            // A handle of zero or less means the dialog has no owner and is shown with the plain
            // ShowDialog call below.
            if (iParentWnd > 0)
            {
                try
                {
                    // Any failure while wrapping the handle is swallowed and leaves the dialog
                    // unowned, rather than ending the call.
                    parent_win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    parent_win = null;
                }
            }

            // prepare the graphic panel image

            System.Drawing.Bitmap graphicsbitmap = null;

            // A file that exists but cannot be decoded as an image throws here. The bitmap stays
            // null, and every later step lays the window out as if no graphic had been given.
            if (!string.IsNullOrEmpty(graphicsfile))
                try
                {
                    graphicsbitmap = new Bitmap(graphicsfile);
                }
                catch
                {
                    graphicsbitmap = null;
                }

            // measure the text to size the text panel
            try
            {
                // Same face, size and style as the label's font set further down, so the measured
                // size matches what the label will draw. Changing one without the other mis-sizes
                // the panel.
                Font textfont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                int measured_text_width;
                int measured_text_maxwidth = 0;
                int measured_text_height = 0;
                int measured_text_maxheight = 0;

                // Empty text is measured as a one-line sample, so the panel keeps the height of
                // one line instead of collapsing; the label itself still shows the empty text.
                if (string.IsNullOrEmpty(text))
                    bMeasureWasSuccessful = MeasureText("Sample text.", textfont, 680, out measured_text_width, out measured_text_maxwidth, out measured_text_height, out measured_text_maxheight);
                else
                    bMeasureWasSuccessful = MeasureText(text, textfont, 680, out measured_text_width, out measured_text_maxwidth, out measured_text_height, out measured_text_maxheight);
                // This font is only used for measuring; the label gets its own font instance.
                textfont.Dispose();

                // A failed measurement gives the largest panel, 700 X 500, so long text is not cut
                // off by a guessed small size.
                if (!bMeasureWasSuccessful)
                {
                    textpanel_width = 700;
                    textpanel_height = 500;
                }
                else
                {
                    // The 20 pixels cover the label's 10-pixel padding on each side. Measured 300
                    // X 40 gives a 320 X 60 panel.
                    textpanel_width = measured_text_width + 20;
                    textpanel_height = measured_text_height + 20;
                    // Only the height is clamped here. The width comes straight from the
                    // measurement, which was given 680 as its third argument.
                    if (textpanel_height > 500)
                        textpanel_height = 500;
                }
            }
            catch
            {
                // An exception anywhere in measuring, including font creation, lands on the same
                // 700 X 500 fallback as a failed measurement.
                textpanel_width = 700;
                textpanel_height = 500;
            }

            // dialog size: text panel, plus graphic column if present
            if (graphicsbitmap == null)
            {
                // One spare pixel each way. A 320 X 60 panel becomes a 321 X 61 text table.
                dialog_width = textpanel_width + 1;
                dialog_height = textpanel_height + 1;
            }
            else
            {
                // The graphic adds a 50-pixel column to the width; beside the text it makes the
                // panel at least 50 high. A 320 X 60 text panel becomes 372 X 62; without a graphic
                // it would be 321 X 61.
                dialog_width = 50 + textpanel_width + 2;
                // A short text row is raised to the graphic's 50-pixel height. A 30-pixel text
                // panel gives 50 + 2 = 52, while a 60-pixel one gives 62.
                dialog_height = Math.Max(50, textpanel_height) + 2;
            }

            // prepare the button panel
            string[] str_buttons = buttoncaptions.Split(new char[] { '|' });
            // Buttons are kept in caption order; that order later fixes both their column
            // positions and their tab order.
            List<Button> m_buttons = new List<Button>();
            // Stays empty if the window is closed without a button, for example through the title
            // bar close box, so the caller then receives an empty caption with return code 0.
            string clickedcaption = "";

            // Counts from 1 and gives each button its name suffix and TabIndex. For
            // "Yes|No|Cancel" the buttons are button_1 to button_3, with tab indexes 1 to 3.
            int highestbutton = 1;
            // One button per split entry, so str_buttons.Length always equals the number of
            // buttons built; the button table's ColumnCount relies on that.
            foreach (string caption in str_buttons)
            {
                Size buttonsize;
                // Padding applied on every side, matching button.Padding below. A caption measured
                // at 40 X 13 starts at 46 X 19.
                int padpixels = 3;
                // A fresh font for each button; it is handed to button.Font, so it is not disposed
                // in this loop.
                Font buttonfont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                int measured_button_width;

                int measured_button_maxwidth = 0;
                int measured_button_height = 0;
                int measured_button_maxheight = 0;

                // When measuring fails, the button starts at an empty size and relies on
                // PreferredSize, read after layout below.
                if (MeasureText(caption, buttonfont, 680, out measured_button_width, out measured_button_maxwidth, out measured_button_height, out measured_button_maxheight))
                    buttonsize = new Size(measured_button_width + (padpixels * 2), measured_button_height + (padpixels * 2));
                else
                    buttonsize = new Size();

                Button button = new Button();
                button.Name = "button_" + highestbutton;
                button.Size = buttonsize;

                button.Dock = System.Windows.Forms.DockStyle.None;
                button.Anchor = System.Windows.Forms.AnchorStyles.Top;
                button.AutoSize = true;
                button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                button.MaximumSize = new System.Drawing.Size(700, 25);

                button.TabStop = true;
                button.TabIndex = highestbutton;
                // A 5-pixel margin on each side; this is the 10 pixels added per button when the
                // button panel width is summed.
                button.Margin = new Padding(5);     // spacing between buttons
                button.Padding = new Padding(padpixels);     // padding inside buttons
                button.FlatStyle = System.Windows.Forms.FlatStyle.System;
                button.Font = buttonfont;
                button.TextAlign = ContentAlignment.MiddleCenter;
                button.Text = caption;
                // A click records the caption, handed back once the window has closed, and closes it.
                button.Click += delegate { clickedcaption = caption; m_dlg.Close(); };
                // Layout runs before PreferredSize is read, so the size reflects the font, text
                // and padding just set.
                button.PerformLayout();
                // What AutoSize gives the button, set here as Mono does not size a button without a
                // parent; the columns below are sized from it.
                button.Size = button.PreferredSize;

                m_buttons.Add(button);
                highestbutton++;
            }

            // determine width of button panel
            buttonpanel_width = 0;

            // Each button counts its width plus both 5-pixel margins. Buttons 46 and 70 wide give
            // 56 + 80 = 136.
            foreach (Button ctrl in m_buttons)
                buttonpanel_width += ctrl.Width + 10;

            // Fixed band height; the button table is given one extra pixel, 34 in all.
            buttonpanel_height = 33;

            // These two steps leave dialog_width and buttonpanel_width equal to the larger of the
            // two. With a 321-wide text table and 136 of buttons, both become 321; with 400 of
            // buttons, both become 400.
            if (dialog_width < buttonpanel_width)
                dialog_width = buttonpanel_width;

            if (buttonpanel_width < dialog_width)
                buttonpanel_width = dialog_width;

           // Any exception from here until the form's size is pinned returns code 2 with the
           // exception text, and no window is shown.
           try
            {
                m_dlg = new Form();

                // add children
                m_dlg.SuspendLayout();

                m_dlg.Text = windowtitle;
                m_dlg.ShowInTaskbar = false;
                m_dlg.ShowIcon = false;
                m_dlg.MinimizeBox = false;
                m_dlg.MaximizeBox = false;
                // These bounds limit the form only while it is being laid out; both are replaced
                // by the computed size once layout has run.
                m_dlg.MinimumSize = new Size(200, 150);
                m_dlg.MaximumSize = new Size(750, 550);
                m_dlg.AutoSize = true;
                // With no automatic scaling, the pixel sizes worked out above are used as they
                // are, not rescaled for the system font or DPI.
                m_dlg.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                m_dlg.SizeGripStyle = SizeGripStyle.Hide;
                m_dlg.Padding = new System.Windows.Forms.Padding(0);
                // Centers the window on the owner passed to ShowDialog.
                m_dlg.StartPosition = FormStartPosition.CenterParent;
                m_dlg.BackColor = Color.White;

                Label m_dlg_label_Text = new Label();
                m_dlg_label_Text.Name = "label_Text";
                m_dlg_label_Text.BorderStyle = System.Windows.Forms.BorderStyle.None;
                // The fixed size is only a starting value; Dock Fill then makes the label take its
                // table cell, which is sized to the text panel.
                m_dlg_label_Text.Size = new Size(textpanel_width, textpanel_height);
                m_dlg_label_Text.AutoSize = false;
                m_dlg_label_Text.Dock = System.Windows.Forms.DockStyle.Fill;
                // This padding is the 10 pixels per side that were added to the measured text
                // size.
                m_dlg_label_Text.Padding = new Padding(10);
                m_dlg_label_Text.Margin = new Padding(0);
                m_dlg_label_Text.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold,
                                                        System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                m_dlg_label_Text.BackColor = Color.White;
                m_dlg_label_Text.Cursor = Cursors.Default;
                m_dlg_label_Text.TabStop = false;
                m_dlg_label_Text.TextAlign = ContentAlignment.MiddleLeft;
                m_dlg_label_Text.Text = text;

                // tablelayoutpanel with inner textpanel
                TableLayoutPanel tl_text = new TableLayoutPanel();

                tl_text.Padding = new Padding(0);
                tl_text.Margin = new Padding(0);

                // May be wider than its columns when the buttons forced dialog_width up; the extra
                // width is left beyond the last column.
                tl_text.Size = new Size(dialog_width, dialog_height); 

                
                // The graphic column exists only when the bitmap actually loaded, not merely when
                // a file name was given.
                if (graphicsbitmap == null)
                {
                    tl_text.ColumnCount = 1;
                    // Absolute sizes keep the cell exactly at the measured text panel size, rather
                    // than letting the table re-measure the label.
                    tl_text.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                        textpanel_width));
                    tl_text.RowCount = 1;

                    tl_text.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                        textpanel_height));
                    tl_text.Controls.Add(m_dlg_label_Text, 0, 0);
                }
                else
                {
                    tl_text.ColumnCount = 2;

                    tl_text.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                        50));
                    tl_text.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                        textpanel_width));
                    tl_text.RowCount = 1;

                    // The row takes the taller of the 50-pixel graphic and the text, matching
                    // dialog_height without its 2-pixel allowance.
                    tl_text.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                        Math.Max(50, textpanel_height)));
                    // graphic panel
                    PictureBox m_dlg_picture_Graphic = new PictureBox();
                    m_dlg_picture_Graphic.Name = "pictureBox_Graphic";
                    m_dlg_picture_Graphic.AutoSize = false;
                    // Matches the 50-pixel column and the minimum row height. With a centered
                    // background image, a larger picture shows only its middle 50 X 50 and is not
                    // scaled.
                    m_dlg_picture_Graphic.Size = new Size(50, 50);
                    m_dlg_picture_Graphic.Dock = DockStyle.Fill;
                    m_dlg_picture_Graphic.Anchor = AnchorStyles.Left;
                    m_dlg_picture_Graphic.Padding = new Padding(0);
                    m_dlg_picture_Graphic.Margin = new Padding(0);
                    m_dlg_picture_Graphic.TabIndex = 0;
                    m_dlg_picture_Graphic.TabStop = false;
                    m_dlg_picture_Graphic.BackgroundImageLayout = ImageLayout.Center;
                    m_dlg_picture_Graphic.BackgroundImage = graphicsbitmap;
                    // Graphic in column 0 and text in column 1, matching the order in which the
                    // column styles were added.
                    tl_text.Controls.Add(m_dlg_picture_Graphic, 0, 0);
                    tl_text.Controls.Add(m_dlg_label_Text, 1, 0);
                }

                // tablelayout with inner buttonpanel
                TableLayoutPanel tl_buttons = new TableLayoutPanel();
                // Takes the equalized width, so the grey band spans the whole window even when the
                // buttons are narrower than the text.
                tl_buttons.Size = new Size(buttonpanel_width, buttonpanel_height + 1);
                tl_buttons.Dock = DockStyle.Fill;
                tl_buttons.Padding = new Padding(0);
                tl_buttons.Margin = new Padding(0);
                tl_buttons.BackColor = Color.FromArgb(210, 210, 210);

                // buttons dont bother with autosize, they're set.
                tl_buttons.ColumnCount = str_buttons.Length;

                foreach (Button ctrl in m_buttons)
                    tl_buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ctrl.Width + 1));

                tl_buttons.RowCount = 1;

                tl_buttons.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                    buttonpanel_height));

                // Column index for the next button; button i goes into column i of the single row.
                int p_button = 0;

                foreach (Button ctrl in m_buttons)
                {
                    tl_buttons.Controls.Add(ctrl, p_button, 0);
                    p_button++;
                }

                // create top panel, initialize with known dims
                TableLayoutPanel tl_topcontents = new TableLayoutPanel();
                // One pixel larger than the larger child in each direction. A 321 X 61 text table
                // over a 321 X 34 button table gives 322 X 96.
                tl_topcontents.Size = new Size(Math.Max(tl_text.Width, tl_buttons.Width) + 1, tl_text.Height + tl_buttons.Height + 1);
                tl_topcontents.Margin = new Padding(0);
                tl_topcontents.Padding = new Padding(0);
                tl_topcontents.AutoSize = false;
                tl_topcontents.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                tl_topcontents.Dock = DockStyle.Fill;
                tl_topcontents.ColumnCount = 1;
                // A single column as wide as the text table. After equalization that width equals
                // the button table width too.
                tl_topcontents.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute,
                                                    tl_text.Width));
                                               
                tl_topcontents.RowCount = 2;
                // Two rows: the text table's height, then the button band.
                tl_topcontents.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                    tl_text.Height));
                                                   
                tl_topcontents.RowStyles.Add(new RowStyle(SizeType.Absolute,
                                                   tl_buttons.Height));

                tl_topcontents.Controls.Add(tl_text, 0, 0);
                tl_topcontents.Controls.Add(tl_buttons, 0, 1);
                // The form starts at the panels' size, as AutoSize does not grow a form under Mono.
                m_dlg.ClientSize = tl_topcontents.Size;

                // add our dialog panel to the base dialog,
                //   and initialize base dialog with final pixel size
                m_dlg.Controls.Add(tl_topcontents);
                // false defers the layout; the PerformLayout call on the next line then lays out
                // all the children at once with their final sizes.
                m_dlg.ResumeLayout(false);
                m_dlg.PerformLayout();
                // Pinning both limits to the laid-out outer size, frame included, stops the user
                // from resizing the window.
                m_dlg.MinimumSize = new Size(m_dlg.Width, m_dlg.Height);
                m_dlg.MaximumSize = new Size(m_dlg.Width, m_dlg.Height);
            }
            catch (Exception x)
            {
                // Code 2: building the window failed; the message carries the full exception text.
                strErrorMsg = "Exception occurred while initializing message window: " + x.ToString();
                return 2;
            }

            //
            // configured window, now present it to user
            //
            while (true)
            {
                // The window is shown at most twice: first with its owner, then without one if the
                // owned attempt fails with the code tested below. Any other exception, or any
                // failure while unowned, returns 3.
                try
                {

                    if (parent_win == null)
                        m_dlg.ShowDialog();
                    else
                        m_dlg.ShowDialog(parent_win);
                }
                catch (Exception x)
                {
                    // The test is on the full exception text, so the code is found whether it
                    // appears in the exception's own message or in an inner exception.
                    if ((parent_win != null) && (x.ToString().Contains("0x80004005")))
                    {
                        // Retry showing the dialog without parenting.
                        parent_win = null;
                        continue;
                    }
                    
                    strErrorMsg = "Exception occurred when attempting to show message window: " + x.ToString();
                    return 3;
                }   

                // Reached once ShowDialog returns normally, that is, after a button click or a
                // close has ended the modal loop.
                break;
            }

            // The image file stays locked until its bitmap is let go.
            if (graphicsbitmap != null)
                graphicsbitmap.Dispose();
            // The caption goes back to the caller only on this success path; codes 1 to 3 leave
            // the ref parameter as it was passed in.
            strClickedButtonCaption = clickedcaption;
            return 0;
        }

        #endregion
        #region DisplayProgressBar

        // Displays 1 progress bar dialog, to indicate progress of a single operation.
        public int IUCS_ShowDialog1ProgressBar(long iParentWnd, string strConfig, long lSynchronous, ref string strErrorMsg)
        {

            int nResult;
            // Filled through ref by Helper_ProcessDlgInitData with the number of repeated keys it
            // found in the config.
            int iDuplicateInits = 0;

            DialogResult dlgResult;

            // convert installshield string
            string strConfigData = Helper_FixInstallShieldString(strConfig);

            // Only 1 (modal on this thread) and 2 (separate thread) are accepted. Any other value
            // sets strErrorMsg but continues as 1, so a normal result can come back with a message
            // filled in.
            if ((lSynchronous != 1) && (lSynchronous != 2))
            {
                strErrorMsg = "Incorrect parameter. Assuming synchronous.";
                lSynchronous = 1;
            }

            if (lSynchronous == 2)
            {
                // show dialog in separate thread, return immediately
                Thread _childthread = new Thread(Helper_ShowDlgThread);
                // Forms need a single-threaded apartment, so the new thread is set to STA before
                // it starts.
                _childthread.SetApartmentState(System.Threading.ApartmentState.STA);
                // The handle becomes decimal text, because the worker thread receives only the
                // config string and has to get the parent from it.
                string parentid = System.Convert.ToString(iParentWnd);
                // The two keys go in front of the caller's entries. With parent 1234 and config
                // "A=1", the thread receives
                // "DialogToShow=1ProgressBar|ParentWindowHandle=1234|A=1".
                strConfigData = "DialogToShow=1ProgressBar|ParentWindowHandle=" + parentid + "|" + strConfigData;
 
                // The combined string is passed as the thread's start argument to
                // Helper_ShowDlgThread.
                _childthread.Start(strConfigData);
                // Returns 1 at once. The caller gets no dialog result, and no parsing or
                // initialization problem on the thread is reported back through strErrorMsg.
                return 1;
            }

            // instantiate a dialog object
            Dlg1ProgressBar dlg = null;

            try
            {
                // Creation and every later failure return -1, so the caller cannot tell from the
                // code alone which step failed; strErrorMsg tells them apart.
                dlg = new Dlg1ProgressBar();

                if (dlg == null)
                {
                    strErrorMsg = "Failed to create dialog object. Unknown error.";
                    return -1;

                }
            }
            catch (Exception x)
            {
                strErrorMsg = "Exception occurred when creating dialog object: " + x.ToString();
                return -1;
            }

            //
            // prepare parent window, so the new window gets an owner
            //
            Win32Window parent_win = null;

            // Owner resolution works as in the message dialog: a handle of zero or less, or any
            // wrapping failure, leaves the dialog unowned.
            if (iParentWnd > 0)
            {
                try
                {
                    parent_win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    parent_win = null;
                }
            }

            // process dialog config data string and call dialog's init function
            try
            {
                // Turns the converted config into a key-to-value lookup; repeated keys are counted
                // in iDuplicateInits.
                Dictionary<string, string> dlgInitOptions = Helper_ProcessDlgInitData(strConfigData, ref iDuplicateInits);

                // This note is written first. A later failure overwrites it, but on success it
                // remains, so a non-negative result can come with this message.
                if (iDuplicateInits > 0)
                    strErrorMsg = iDuplicateInits + " duplicate config value(s).";


                // The fields shared by all template dialogs are set first; the progress-bar fields
                // follow, and all are in place before InitDialogInstance runs.
                Helper_InitTemplateDlgVars(dlg, dlgInitOptions);

                string strValue;

                // Optional keys: a key missing from the config leaves the dialog field at whatever
                // value the dialog object already holds.
                if (dlgInitOptions.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                    dlg.m_strExplanation = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_STATIC_TEXT1, out strValue))
                    dlg.m_strStatus = strValue;


                // Runs after every field has been set. A nonzero result is reported as -1, with
                // the dialog's own m_strErrorMsg appended.
                nResult = dlg.InitDialogInstance();
                if (nResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }

            }
            catch (Exception x)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + x.ToString();
                return -1;
            }

            // show the dialog
            while (true)
            {
                try
                {
                    // Same two-attempt pattern as the message dialog: owned first, then unowned
                    // only for the matching error code.
                    if (parent_win == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(parent_win);
                }
                catch (Exception x)
                {
                    if ((parent_win != null) && (x.ToString().Contains("0x80004005")))
                    {
                        // Retry showing the dialog without parenting.
                        parent_win = null;
                        continue;
                    }

                    strErrorMsg = "Exception occurred when attempting to show dialog: " + x.ToString();
                    return -1;
                }

                break;
            }

            // NEXT is the fallback, so any DialogResult other than OK, Cancel or Ignore, such as
            // None, Abort, Yes or No, also reports NEXT.
            nResult = INSTALLSHIELD_NEXT;    // ok is pressed by default

            if (dlgResult == DialogResult.OK)
                nResult = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.Cancel)
                nResult = INSTALLSHIELD_CANCEL;

            // back key was pressed
            if (dlgResult == DialogResult.Ignore)
                nResult = INSTALLSHIELD_BACK;

            // One of the three INSTALLSHIELD_* codes; a failure before this point has already
            // returned -1.
            return nResult;

        }

        #endregion
        #region DisplayTextMessages
        // Displays the template Text Dialog, with a set of static text messages
        // strConfig - contains the dialog definition values
        // Messages are defined using key/value pairs in the following format:
        // WindowTitle=This is the window title|DialogTitle=Config Dialog Title (optional)|StaticText1=This is static text 1|StaticText2=This is static text 2 (optional)

        public int IUCS_ShowDialogTextOnly(long iParentWnd, string strConfig, ref string strErrorMsg)
        {

            int nResult;

            // Receives the repeated-key count from the config parser, reported in strErrorMsg when
            // it is above zero.
            int iDuplicateInits = 0;

            DialogResult dlgResult;

            // convert installshield string
            string strConfigData = Helper_FixInstallShieldString(strConfig);

            // instantiate a dialog object
            DlgTextOnly dlg = null;
            {
                try
                {
                    // This text dialog takes only the shared template fields and the explanation;
                    // it has no return data beyond the button result.
                    dlg = new DlgTextOnly();

                    if (dlg == null)
                    {
                        strErrorMsg = "Failed to create dialog object. Unknown error.";
                        return -1;

                    }
                }
                catch (Exception x)
                {
                    strErrorMsg = "Exception occurred when creating dialog object: " + x.ToString();
                    return -1;
                }

            }

            //
            // prepare parent window, so the new window gets an owner
            //
            Win32Window parent_win = null;

            // A handle of zero or less, or a handle that cannot be wrapped, shows the dialog
            // without an owner.
            if (iParentWnd > 0)
            {
                try
                {
                    parent_win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    parent_win = null;
                }
            }

            // process dialog config data string and call dialog's init function
            try
            {

                // Parsing errors that throw are caught below and returned as -1 with the exception
                // text.
                Dictionary<string, string> dlgInitOptions = Helper_ProcessDlgInitData(strConfigData, ref iDuplicateInits);

                if (iDuplicateInits > 0)
                    strErrorMsg = iDuplicateInits + " duplicate config value(s).";

                // The shared fields come first, then the explanation, and only then
                // InitDialogInstance.
                Helper_InitTemplateDlgVars(dlg, dlgInitOptions);

                string strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                    dlg.m_strExplanation = strValue;


                // A nonzero result aborts with -1 before the dialog is ever shown.
                nResult = dlg.InitDialogInstance();
                if (nResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }

            }
            catch (Exception x)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + x.ToString();
                return -1;
            }

            // show the dialog
            while (true)
            {
                try
                {

                    if (parent_win == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(parent_win);
                }
                catch (Exception x)
                {
                    // The owner is dropped only for this error code; after one unowned failure the
                    // next exception returns -1.
                    if ((parent_win != null) && (x.ToString().Contains("0x80004005")))
                    {
                        // Retry showing the dialog without parenting.
                        parent_win = null;
                        continue;
                    }
                    
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + x.ToString();
                    return -1;
                }

                break;
            }

            // The same DialogResult mapping as the other template dialogs: OK and every unmapped
            // result give NEXT, Cancel gives CANCEL and Ignore gives BACK.
            nResult = INSTALLSHIELD_NEXT;    // ok is pressed by default

            if (dlgResult == DialogResult.OK)
                nResult = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.Cancel)
                nResult = INSTALLSHIELD_CANCEL;

            // back key was pressed
            if (dlgResult == DialogResult.Ignore)
                nResult = INSTALLSHIELD_BACK;

            return nResult;

        }

        #endregion
        #region DlgUrlsOnly
        // Displays the template Text Dialog, with embedded hyperlink in text messages
        // strConfig - contains the dialog definition values
        // Messages are defined using key/value pairs in the following format:
        // WindowTitle=This is the window title|DialogTitle=Config Dialog Title (optional)|StaticText1=This is static text 1|StaticText2=This is static text 2 (optional)

        public int IUCS_ShowDialogTextWithHyperlinks(long iParentWnd, string strConfig, ref string strErrorMsg)
        {

            int nResult;

            // Receives the repeated-key count from the config parser.
            int iDuplicateInits = 0;

            DialogResult dlgResult;

            // convert installshield string
            string strConfigData = Helper_FixInstallShieldString(strConfig);

            // instantiate a dialog object
            Dlg1LinkText dlg = null;
            {
                try
                {
                    // The same create, configure, show sequence as the text-only dialog, with one
                    // extra step after the dialog closes.
                    dlg = new Dlg1LinkText();

                    if (dlg == null)
                    {
                        strErrorMsg = "Failed to create dialog object. Unknown error.";
                        return -1;

                    }
                }
                catch (Exception x)
                {
                    strErrorMsg = "Exception occurred when creating dialog object: " + x.ToString();
                    return -1;
                }

            }

            //
            // prepare parent window, so the new window gets an owner
            //
            Win32Window parent_win = null;

            // The owner is optional; without a usable handle the dialog is shown unowned.
            if (iParentWnd > 0)
            {
                try
                {
                    parent_win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    parent_win = null;
                }
            }

            // process dialog config data string and call dialog's init function
            try
            {

                // A parse or configuration exception returns -1 with the full exception text.
                Dictionary<string, string> dlgInitOptions = Helper_ProcessDlgInitData(strConfigData, ref iDuplicateInits);

                if (iDuplicateInits > 0)
                    strErrorMsg = iDuplicateInits + " duplicate config value(s).";

                // The shared template fields are set before the explanation and before
                // InitDialogInstance.
                Helper_InitTemplateDlgVars(dlg, dlgInitOptions);

                string strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                    dlg.m_strExplanation = strValue;


                // Nonzero means the dialog could not be prepared; its m_strErrorMsg is appended to
                // the caller's message.
                nResult = dlg.InitDialogInstance();
                if (nResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }

            }
            catch (Exception x)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + x.ToString();
                return -1;
            }

            // show the dialog
            while (true)
            {
                try
                {

                    if (parent_win == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(parent_win);
                }
                catch (Exception x)
                {
                    // Retries once without an owner for the matching code; any other failure ends
                    // the call with -1.
                    if ((parent_win != null) && (x.ToString().Contains("0x80004005")))
                    {
                        // Retry showing the dialog without parenting.
                        parent_win = null;
                        continue;
                    }
                    
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + x.ToString();
                    return -1;
                }

                break;
            }

            // The dialog's own message, when non-empty after it closes, replaces strErrorMsg,
            // including any duplicate-key note, while the button result is still returned
            // normally.
            if (!string.IsNullOrEmpty(dlg.m_strErrorMsg))
                strErrorMsg = dlg.m_strErrorMsg;

            // The mapping is unchanged: OK and unmapped results give NEXT, Cancel gives CANCEL and
            // Ignore gives BACK.
            nResult = INSTALLSHIELD_NEXT;    // ok is pressed by default

            if (dlgResult == DialogResult.OK)
                nResult = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.Cancel)
                nResult = INSTALLSHIELD_CANCEL;

            // backkey was pressed
            if (dlgResult == DialogResult.Ignore)
                nResult = INSTALLSHIELD_BACK;

            return nResult;

        }

        #endregion
        #region WelcomeOptions
        // Displays the template Welcome Dialog, with an embedded option control.
        // strConfig - contains the dialog definition values
        // Messages are defined using key/value pairs in the following format:
        // WindowTitle=This is the window title|DialogTitle=Config Dialog Title (optional)|StaticText1=This is static text 1|StaticText2=This is static text 2 (optional)
         public int IUCS_ShowDialogWelcome(long iParentWnd, string strConfig, ref long lOption1, ref string strErrorMsg)
        {

            int nResult;

            // Receives the repeated-key count from the config parser.
            int iDuplicateInits = 0;

            DialogResult dlgResult;

            // convert installshield string
            string strConfigData = Helper_FixInstallShieldString(strConfig);

            // instantiate a dialog object
            DlgWelcome dlg = null;
            {
                try
                {
                    // The welcome dialog adds a second heading, two hyperlink captions and one
                    // checkbox, which is read back after the dialog closes.
                    dlg = new DlgWelcome();

                    if (dlg == null)
                    {
                        strErrorMsg = "Failed to create dialog object. Unknown error.";
                        return -1;

                    }
                }
                catch (Exception x)
                {
                    strErrorMsg = "Exception occurred when creating dialog object: " + x.ToString();
                    return -1;
                }

            }

            //
            // prepare parent window, so the new window gets an owner
            //
            Win32Window parent_win = null;

            // A missing or unusable handle shows the dialog without an owner.
            if (iParentWnd > 0)
            {
                try
                {
                    parent_win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    parent_win = null;
                }
            }

            // process dialog config data string and call dialog's init function
            try
            {

                // The lookup supplies every optional field below; a key that is absent leaves the
                // dialog's field as it is.
                Dictionary<string, string> dlgInitOptions = Helper_ProcessDlgInitData(strConfigData, ref iDuplicateInits);

                if (iDuplicateInits > 0)
                    strErrorMsg = iDuplicateInits + " duplicate config value(s).";

                // The shared fields are set first, then the fields only this dialog has.
                Helper_InitTemplateDlgVars(dlg, dlgInitOptions);

                string strValue;

                // template dialog may have unique/special purpose controls

                if (dlgInitOptions.TryGetValue(INIT_OPTION_HEADING2, out strValue))
                    dlg.m_strHeading2 = strValue;


                if (dlgInitOptions.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                    dlg.m_strExplanation = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out strValue))
                    dlg.m_strHyperlink1Caption = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_HYPERLINK2_CAPTION, out strValue))
                    dlg.m_strHyperlink2Caption = strValue;

                // The checkbox caption and its comment come from the config, while its starting
                // state comes from lOption1. Any value other than RETURN_DATA_CHECKBOX_CHECKED
                // starts it unchecked.
                if (dlgInitOptions.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strValue))
                    dlg.m_strOption1Caption = strValue;

                // option value 1 makes the checkbox checked.
                if (lOption1 == RETURN_DATA_CHECKBOX_CHECKED)
                    dlg.m_bOption1 = true;
                else
                    dlg.m_bOption1 = false;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_CHECKBOX1_COMMENT, out strValue))
                    dlg.m_strOption1Description = strValue;


                // Called after the checkbox state and every caption are set; a nonzero result
                // returns -1 before anything is shown.
                nResult = dlg.InitDialogInstance();
                if (nResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }

            }
            catch (Exception x)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + x.ToString();
                return -1;
            }

            // show the dialog
            while (true)
            {
                try
                {
                    if (parent_win == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(parent_win);
                }
                catch (Exception x)
                {
                    // Retries once without an owner, only for the matching code.
                    if ((parent_win != null) && (x.ToString().Contains("0x80004005")))
                    {
                        // Retry showing the dialog without parenting.
                        parent_win = null;
                        continue;
                    }
                    
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + x.ToString();
                    return -1;
                }

                break;
            }


            // lOption1 is written back as exactly CHECKED or UNCHECKED whichever button closed the
            // dialog, Cancel included, so an unexpected input value comes back normalized.
            if (dlg.m_bOption1)
                lOption1 = RETURN_DATA_CHECKBOX_CHECKED;
            else
                lOption1 = RETURN_DATA_CHECKBOX_UNCHECKED;


            // OK and any unmapped result give NEXT, Cancel gives CANCEL and Ignore gives BACK.
            nResult = INSTALLSHIELD_NEXT;    // ok is pressed by default

            if (dlgResult == DialogResult.OK)
                nResult = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.Cancel)
                nResult = INSTALLSHIELD_CANCEL;

            // backkey was pressed
            if (dlgResult == DialogResult.Ignore)
                nResult = INSTALLSHIELD_BACK;

            return nResult;

        }

        #endregion
        #region WelcomeOptions2
        // Displays the template Welcome Dialog, with an embedded 2 option radio controls.
        // strConfig - contains the dialog definition values
        // Messages are defined using key/value pairs in the following format:
        // WindowTitle=This is the window title|DialogTitle=Config Dialog Title (optional)|StaticText1=This is static text 1|StaticText2=This is static text 2 (optional)
        public int IUCS_ShowDialogWelcome2(long iParentWnd, string strConfig, ref long lSelectedOption, ref string strErrorMsg)
        {

            int nResult;

            // Receives the repeated-key count from the config parser.
            int iDuplicateInits = 0;

            DialogResult dlgResult;

            // convert installshield string
            string strConfigData = Helper_FixInstallShieldString(strConfig);

            // instantiate a dialog object
            DlgWelcome2 dlg = null;
            {
                try
                {
                    // This variant has two radio options with a caption and description each;
                    // lSelectedOption carries the choice in and out.
                    dlg = new DlgWelcome2();

                    if (dlg == null)
                    {
                        strErrorMsg = "Failed to create dialog object. Unknown error.";
                        return -1;

                    }
                }
                catch (Exception x)
                {
                    strErrorMsg = "Exception occurred when creating dialog object: " + x.ToString();
                    return -1;
                }

            }

            //
            // prepare parent window, so the new window gets an owner
            //
            Win32Window parent_win = null;

            // Without a usable handle the dialog is shown unowned.
            if (iParentWnd > 0)
            {
                try
                {
                    parent_win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    parent_win = null;
                }
            }

            // process dialog config data string and call dialog's init function
            try
            {

                // The option captions and descriptions below are all optional lookups from this
                // dictionary.
                Dictionary<string, string> dlgInitOptions = Helper_ProcessDlgInitData(strConfigData, ref iDuplicateInits);

                if (iDuplicateInits > 0)
                    strErrorMsg = iDuplicateInits + " duplicate config value(s).";

                // The shared fields first, then the heading, the explanation and the radio texts.
                Helper_InitTemplateDlgVars(dlg, dlgInitOptions);

                string strValue;

                // template dialog may have unique/special purpose controls

                if (dlgInitOptions.TryGetValue(INIT_OPTION_HEADING2, out strValue))
                    dlg.m_strHeading2 = strValue;


                if (dlgInitOptions.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                    dlg.m_strExplanation = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                    dlg.m_strOption1Caption = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))
                    dlg.m_strOption1Description = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                    dlg.m_strOption2Caption = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out strValue))
                    dlg.m_strOption2Description = strValue;

                
                // Only RETURN_DATA_OPTION1 preselects the first option; every other input value,
                // zero or out-of-range values included, preselects Option2.
                if (lSelectedOption == RETURN_DATA_OPTION1)
                    dlg.m_eSelectedOption = DlgWelcome2.SelectedOption.Option1;
                else
                    dlg.m_eSelectedOption = DlgWelcome2.SelectedOption.Option2;


                // Runs once the selection and every text are set; a nonzero result returns -1.
                nResult = dlg.InitDialogInstance();
                if (nResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }

            }
            catch (Exception x)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + x.ToString();
                return -1;
            }

            // show the dialog
            while (true)
            {
                try
                {
                    if (parent_win == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(parent_win);
                }
                catch (Exception x)
                {
                    // Retries once without an owner for the matching code; otherwise -1.
                    if ((parent_win != null) && (x.ToString().Contains("0x80004005")))
                    {
                        // Retry showing the dialog without parenting.
                        parent_win = null;
                        continue;
                    }
                    
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + x.ToString();
                    return -1;
                }

                break;

            }

            // The selection is written back whichever button closed the dialog, so even after
            // Cancel the caller receives OPTION1 or OPTION2.
            if (dlg.m_eSelectedOption == DlgWelcome2.SelectedOption.Option1)
                lSelectedOption = RETURN_DATA_OPTION1;
            else
                lSelectedOption = RETURN_DATA_OPTION2;



            // OK and any unmapped result give NEXT, Cancel gives CANCEL and Ignore gives BACK.
            nResult = INSTALLSHIELD_NEXT;    // ok is pressed by default

            if (dlgResult == DialogResult.OK)
                nResult = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.Cancel)
                nResult = INSTALLSHIELD_CANCEL;

            // backkey was pressed
            if (dlgResult == DialogResult.Ignore)
                nResult = INSTALLSHIELD_BACK;

            return nResult;

        }

        #endregion
        #region WelcomeOptions3

        // Displays the template Welcome Dialog2, with an embedded 2 option radio controls.
        // Additional controls include an optional checkbox and 2 optional hyperlinks.
        // strConfig - contains the dialog definition values
        // Messages are defined using key/value pairs in the following format:
        // WindowTitle=This is the window title|DialogTitle=Config Dialog Title (optional)|StaticText1=This is static text 1|StaticText2=This is static text 2 (optional)
       public int IUCS_ShowDialogWelcome3(long iParentWnd, string strConfig, ref long lSelectedOption, ref long lOption3, ref string strErrorMsg)
        {

            int nResult;

            // Receives the repeated-key count from the config parser.
            int iDuplicateInits = 0;

            // Every path that reaches the mapping below first assigns this from ShowDialog, so the
            // initial value never decides the result.
            DialogResult dlgResult = DialogResult.Ignore;

            // convert installshield string
            string strConfigData = Helper_FixInstallShieldString(strConfig);

            // instantiate a dialog object
            DlgWelcome3 dlg = null;
            {
                try
                {
                    // The widest variant: two radio options under a group heading, an optional
                    // checkbox held in the Option3 fields, and two hyperlink captions. Both the
                    // radio choice and the checkbox state are read back.
                    dlg = new DlgWelcome3();

                    if (dlg == null)
                    {
                        strErrorMsg = "Failed to create dialog object. Unknown error.";
                        return -1;

                    }
                }
                catch (Exception x)
                {
                    strErrorMsg = "Exception occurred when creating dialog object: " + x.ToString();
                    return -1;
                }

            }

            //
            // prepare parent window, so the new window gets an owner
            //
            Win32Window parent_win = null;

            // A handle of zero or less, or a wrapping failure, leaves the dialog unowned.
            if (iParentWnd > 0)
            {
                try
                {
                    parent_win = new Win32Window(new IntPtr(iParentWnd));
                }
                catch
                {
                    parent_win = null;
                }
            }

            // process dialog config data string and call dialog's init function
            try
            {

                // Every dialog field below is set only when its key is present in this lookup.
                Dictionary<string, string> dlgInitOptions = Helper_ProcessDlgInitData(strConfigData, ref iDuplicateInits);

                if (iDuplicateInits > 0)
                    strErrorMsg = iDuplicateInits + " duplicate config value(s).";

                // The shared fields first, then this dialog's own texts and starting states.
                Helper_InitTemplateDlgVars(dlg, dlgInitOptions);

                string strValue;

                // template dialog may have unique/special purpose controls

                if (dlgInitOptions.TryGetValue(INIT_OPTION_HEADING2, out strValue))
                    dlg.m_strHeading2 = strValue;


                if (dlgInitOptions.TryGetValue(INIT_OPTION_EXPLANATION, out strValue))
                    dlg.m_strExplanation = strValue;

                // The group box caption key fills the heading above the two radio options.
                if (dlgInitOptions.TryGetValue(INIT_OPTION_GROUPBOX1_CAPTION, out strValue))
                    dlg.m_strOptionsHeading = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO1_CAPTION, out strValue))
                    dlg.m_strOption1Caption = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO1_DESCRIPTION, out strValue))
                    dlg.m_strOption1Description = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO2_CAPTION, out strValue))
                    dlg.m_strOption2Caption = strValue;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_RADIO2_DESCRIPTION, out strValue))
                    dlg.m_strOption2Description = strValue;

                // As in the two-option welcome dialog, only RETURN_DATA_OPTION1 selects the first
                // option; any other input selects Option2.
                if (lSelectedOption == RETURN_DATA_OPTION1)
                    dlg.m_eSelectedOption = DlgWelcome3.SelectedOption.Option1;
                else
                    dlg.m_eSelectedOption = DlgWelcome3.SelectedOption.Option2;

                // optional controls

                if (dlgInitOptions.TryGetValue(INIT_OPTION_HYPERLINK1_CAPTION, out strValue))
                    dlg.m_strHyperlink1Caption = strValue;

                // The checkbox caption key fills the third option's caption here, and lOption3
                // sets its starting state; any value other than CHECKED starts it unchecked.
                if (dlgInitOptions.TryGetValue(INIT_OPTION_CHECKBOX1_CAPTION, out strValue))
                    dlg.m_strOption3Caption = strValue;

                // option value 1 makes the checkbox checked.
                if (lOption3 == RETURN_DATA_CHECKBOX_CHECKED)
                    dlg.m_bOption3 = true;
                else
                    dlg.m_bOption3 = false;

                if (dlgInitOptions.TryGetValue(INIT_OPTION_HYPERLINK2_CAPTION, out strValue))
                    dlg.m_strHyperlink2Caption = strValue;

                // Called only after the radio choice, the checkbox state and every caption are
                // set; a nonzero result returns -1.
                nResult = dlg.InitDialogInstance();
                if (nResult != 0)
                {
                    strErrorMsg = "Dialog initialization failed: " + dlg.m_strErrorMsg;
                    return -1;
                }

            }
            catch (Exception x)
            {
                strErrorMsg = "Exception occurred when initializing dialog: " + x.ToString();
                return -1;
            }

            // show the dialog
            while (true)
            {
                try
                {


                    if (parent_win == null)
                        dlgResult = dlg.ShowDialog();
                    else
                        dlgResult = dlg.ShowDialog(parent_win);
                }
                catch (Exception x)
                {
                    // Retries once without an owner for the matching code; any other failure
                    // returns -1.
                    if ((parent_win != null) && (x.ToString().Contains("0x80004005")))
                    {
                        // Retry showing the dialog without parenting.
                        parent_win = null;
                        continue;
                    }
                    
                    strErrorMsg = "Exception occurred when attempting to show dialog: " + x.ToString();
                    return -1;
                }

                break;
            }

            // Both outputs are written back after every close, Cancel included, and normalized to
            // the RETURN_DATA constants.
            if (dlg.m_eSelectedOption == DlgWelcome3.SelectedOption.Option1)
                lSelectedOption = RETURN_DATA_OPTION1;
            else
                lSelectedOption = RETURN_DATA_OPTION2;

            if (dlg.m_bOption3)
                lOption3 = RETURN_DATA_CHECKBOX_CHECKED;
            else
                lOption3 = RETURN_DATA_CHECKBOX_UNCHECKED;


            // OK and any unmapped result give NEXT, Cancel gives CANCEL and Ignore gives BACK.
            nResult = INSTALLSHIELD_NEXT;    // ok is pressed by default

            if (dlgResult == DialogResult.OK)
                nResult = INSTALLSHIELD_NEXT;

            if (dlgResult == DialogResult.Cancel)
                nResult = INSTALLSHIELD_CANCEL;

            // backkey was pressed
            if (dlgResult == DialogResult.Ignore)
                nResult = INSTALLSHIELD_BACK;

            // The navigation code; the radio choice and checkbox state travel back separately
            // through lSelectedOption and lOption3.
            return nResult;

        }
        #endregion

    };

    #endregion
}
