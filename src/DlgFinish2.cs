/*
 * Shows the closing page of an installer wizard: two caption labels and a scrollable table listing
 * each item with a status icon, its name and either a clickable link or a status caption. The
 * caller sets m_strHeading2, m_strExplanation and m_strSummaryInfo, then calls InitDialogInstance.
 * That copies the captions into the labels, runs ParseSummaryInfo to turn the text block into
 * entries in m_listSummaryTableItems, and runs SetSummaryTable to build one table row per entry.
 * Each link carries its own target data, which linkLabel_LinkClicked reads back to show a message,
 * open a file or start a URL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace Priveren.InstallUtils {
    public partial class DlgFinish2 : Dlg_Template {
        /// <summary>
        /// Text for the second heading, copied into label_Heading2 by InitDialogInstance, so it
        /// must be set before that call.
        /// </summary>
        public string m_strHeading2;
        public string m_strExplanation;
        /// <summary>
        /// Summary text parsed by ParseSummaryInfo. Lines split on CR or LF; a line starting with
        /// '[' closes the current item and opens the next, and other lines are Key=Value pairs. For
        /// example "[A]\nName=Setup\nStatus=Success" yields one item named Setup with status
        /// Success. Null or empty text yields no rows.
        /// </summary>
        public string m_strSummaryInfo;

        /******************************************************/
        /***** constants ***************************************/
        private const string SUMMARY_DATA_ITEM_PROPERTY_NAME = "Name";
        /// <summary>
        /// Keys, including Name above, are compared to the text before the first '='
        /// case-insensitively and without trimming, so 'status=ok' matches this key while 'Status
        /// =ok' matches no key.
        /// </summary>
        private const string SUMMARY_DATA_ITEM_PROPERTY_STATUS = "Status";
        private const string SUMMARY_DATA_ITEM_PROPERTY_STATUS_CAPTION = "StatusCaption";
        private const string SUMMARY_DATA_ITEM_PROPERTY_LINK_CAPTION = "LinkCaption";
        private const string SUMMARY_DATA_ITEM_PROPERTY_LINK_TARGET = "LinkTarget";
        private const string SUMMARY_DATA_ITEM_PROPERTY_LINK_TYPE = "LinkType";

        /// <summary>
        /// ParseSummaryInfo replaces this marker with CR LF inside each value, so one line can
        /// carry a multi-line caption or message; a raw line break would instead split the entry.
        /// </summary>
        private const string SUMMARY_DATA_NEWLINE_ESCAPE = "@@Sd~~sD@@";

        /// <summary>
        /// Status values are matched case-insensitively. Any other value leaves the item at
        /// ItemStatus.Unknown, which SetSummaryTable draws with the failure icon.
        /// </summary>
        private const string SUMMARY_DATA_ITEM_STATUS_SUCCESS = "Success";
        private const string SUMMARY_DATA_ITEM_STATUS_WARNING = "Warning";
        private const string SUMMARY_DATA_ITEM_STATUS_ERROR = "Error";
        private const string SUMMARY_DATA_ITEM_STATUS_FAIL = "Fail";
        private const string SUMMARY_DATA_ITEM_STATUS_CANCEL = "Cancel";

        /// <summary>
        /// Link type values are matched case-insensitively. Anything else gives
        /// ItemLinkType.Unknown, which the click handler passes to Process.Start like a URL.
        /// </summary>
        private const string SUMMARY_DATA_ITEM_LINK_TYPE_MSG = "Message";
        private const string SUMMARY_DATA_ITEM_LINK_TYPE_FILE = "File";
        private const string SUMMARY_DATA_ITEM_LINK_TYPE_URL = "URL";


        private const int SUMMARY_TABLE_WIDTH = 513;
        /// <summary>
        /// Absolute widths that SetSummaryTable gives the icon and name columns, replacing the
        /// designer's 230 and 180.
        /// </summary>
        private const int SUMMARY_TABLE_COLUMN1_WIDTH = 30;
        private const int SUMMARY_TABLE_COLUMN2_WIDTH = 320;
        private int SUMMARY_TABLE_COLUMN3_WIDTH;


        /******************************************************/
        /***** type definitions *******************************/
        public enum ItemStatus {
            /// <summary>
            /// Both the default and the result of an unrecognised Status value.
            /// </summary>
            Unknown,
            Success,
            Warning,
            Error,
            Fail,
            Cancel
        }

        public enum ItemLinkType {
            Unknown,
            Message,
            File,
            URL
        }

        /// <summary>
        /// One parsed summary entry. iID is its zero-based position among accepted items and -1
        /// while the entry is still being filled. strStatus holds the StatusCaption text, which is
        /// shown only when no link caption is given.
        /// </summary>
        private struct structSummaryTableItem {
            public int iID;

            public string strName;
            public string strStatus;
            public ItemStatus enumStatus;

            public string strLinkCaption;
            public string strLinkTarget;
            public ItemLinkType enumLinkType;
        }

        /// <summary>
        /// Stored as the LinkData of each LinkLabel.Link and cast back in linkLabel_LinkClicked, so
        /// the handler needs no lookup into the item list.
        /// </summary>
        private struct structItemLinkTarget {
            public ItemLinkType enumLinkType;
            public string strLinkTarget;
        }


        /******************************************************/
        /***** member variables *******************************/
        private Color colorProgressBar = Color.DarkSeaGreen;
        /// <summary>
        /// Pixel-unit fonts assigned to the generated name, status and link controls.
        /// </summary>
        private Font fontItemName = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);
        private Font fontItemStatus = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        private Font fontItemLink = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        /// <summary>
        /// Filled by ParseSummaryInfo and read by SetSummaryTable.
        /// </summary>
        private List<structSummaryTableItem> m_listSummaryTableItems;


        /******************************************************/
        /***** class constructor ******************************/
        public DlgFinish2() 
            : base() {

            // Runs first so the designer controls exist before anything else touches them.
            InitializeComponent();

            // Example with a 17 pixel scroll bar: 513 - 30 - 320 - 17 - 2 = 144. SUMMARY_TABLE_WIDTH
            // matches the panel width set in the designer, so the two must change together.
            SUMMARY_TABLE_COLUMN3_WIDTH = SUMMARY_TABLE_WIDTH - SUMMARY_TABLE_COLUMN1_WIDTH - SUMMARY_TABLE_COLUMN2_WIDTH - SystemInformation.VerticalScrollBarWidth - 2;
            m_listSummaryTableItems = new List<structSummaryTableItem>();

            m_strHeading2 = "";
            m_strExplanation = "";
            m_strSummaryInfo = "";
        }

        /******************************************************/
        /***** member functions *******************************/
        private bool ParseSummaryInfo() {
            // Empty input returns false without touching the list, so SetSummaryTable then builds
            // no rows.
            if (String.IsNullOrEmpty(this.m_strSummaryInfo)) {
                return false;
            }

            try {
                // Splitting on either character with RemoveEmptyEntries accepts both CRLF and bare
                // LF endings and drops blank lines, so a blank line never ends an item.
                char[] arrToken = { '\r', '\n' };
                string[] arrTokens = this.m_strSummaryInfo.Split(arrToken, StringSplitOptions.RemoveEmptyEntries);

                // A single working item collects properties until the next '[' line, or the end of
                // input, decides whether to keep it.
                structSummaryTableItem item = new structSummaryTableItem();
                item.iID = -1;
                item.strName = "";
                item.enumStatus = ItemStatus.Unknown;
                item.strStatus = "";
                item.strLinkCaption = "";
                item.strLinkTarget = "";
                item.enumLinkType = ItemLinkType.Unknown;

                int index;
                int iCountItem = 0;
                int iCountHeader = 0;
                string token = "";
                string val = "";

                foreach (string line in arrTokens) {
                    token = "";
                    val = "";

                    // Header lines only mark boundaries; their text after '[' is never read.
                    // Properties that come before the first header still form an item if they
                    // include a Name.
                    if (line.StartsWith("[")) {
                        ++iCountHeader;
                        // An unnamed block is dropped. The skip message is written only from the
                        // second header on, because the lines before the first header need not
                        // form an item. For example "[A]\nStatus=Fail\n[B]\nName=X" logs one skip
                        // for A and keeps X with iID 0.
                        if (item.strName.Length == 0) {
                            if (iCountHeader > 1) {
                                this.m_strErrorMsg += "Skipping an item (name not specified)\r\n";
                            }
                        } else {
                            item.iID = iCountItem;
                            this.m_listSummaryTableItems.Add(item);
                            ++iCountItem;
                        }

                        // The struct was copied into the list, so resetting the fields here does
                        // not change the stored entry; a skipped item's fields are cleared too.
                        item.iID = -1;
                        item.strName = "";
                        item.enumStatus = ItemStatus.Unknown;
                        item.strStatus = "";
                        item.strLinkCaption = "";
                        item.strLinkTarget = "";
                        item.enumLinkType = ItemLinkType.Unknown;
                        continue;
                    }

                    // Splits on the first '=', so a value may contain further '=' characters. A
                    // line without '=' becomes a key with an empty value, and a line starting with
                    // '=' leaves token empty and matches no key.
                    index = line.IndexOf("=");
                    if (index < 0) {
                        token = line;
                        val = "";
                    } else if (index != 0) {
                        token = line.Substring(0, index);
                        // A value is taken only when characters follow the '='. So 'Name=' sets an
                        // empty name, and the item is later skipped.
                        if (line.Length > index + 1) {
                            val = line.Substring(index + 1);
                        }

                        val = val.Replace(SUMMARY_DATA_NEWLINE_ESCAPE, "\r\n");
                    }

                    // Keys are tested one after another without else. A repeated key overwrites
                    // the earlier value, and unrecognised keys are ignored.
                    if (String.Compare(token, SUMMARY_DATA_ITEM_PROPERTY_NAME, true) == 0) {
                        item.strName = val;
                    }
                    if (String.Compare(token, SUMMARY_DATA_ITEM_PROPERTY_STATUS, true) == 0) {
                        // Reset first, so an unrecognised value such as 'Status=Done' yields
                        // Unknown instead of keeping an earlier status.
                        item.enumStatus = ItemStatus.Unknown;
                        if (String.Compare(val, SUMMARY_DATA_ITEM_STATUS_SUCCESS, true) == 0) {
                            item.enumStatus = ItemStatus.Success;
                        }
                        if (String.Compare(val, SUMMARY_DATA_ITEM_STATUS_WARNING, true) == 0) {
                            item.enumStatus = ItemStatus.Warning;
                        }
                        if (String.Compare(val, SUMMARY_DATA_ITEM_STATUS_ERROR, true) == 0) {
                            item.enumStatus = ItemStatus.Error;
                        }
                        if (String.Compare(val, SUMMARY_DATA_ITEM_STATUS_FAIL, true) == 0) {
                            item.enumStatus = ItemStatus.Fail;
                        }
                        if (String.Compare(val, SUMMARY_DATA_ITEM_STATUS_CANCEL, true) == 0) {
                            item.enumStatus = ItemStatus.Cancel;
                        }
                    }
                    if (String.Compare(token, SUMMARY_DATA_ITEM_PROPERTY_STATUS_CAPTION, true) == 0) {
                        item.strStatus = val;
                    }
                    if (String.Compare(token, SUMMARY_DATA_ITEM_PROPERTY_LINK_CAPTION, true) == 0) {
                        item.strLinkCaption = val;
                    }
                    if (String.Compare(token, SUMMARY_DATA_ITEM_PROPERTY_LINK_TARGET, true) == 0) {
                        item.strLinkTarget = val;
                    }
                    if (String.Compare(token, SUMMARY_DATA_ITEM_PROPERTY_LINK_TYPE, true) == 0) {
                        // Same reset-then-match pattern as Status, so an unknown type clears any
                        // earlier one.
                        item.enumLinkType = ItemLinkType.Unknown;
                        if (String.Compare(val, SUMMARY_DATA_ITEM_LINK_TYPE_MSG, true) == 0) {
                            item.enumLinkType = ItemLinkType.Message;
                        }
                        if (String.Compare(val, SUMMARY_DATA_ITEM_LINK_TYPE_FILE, true) == 0) {
                            item.enumLinkType = ItemLinkType.File;
                        }
                        if (String.Compare(val, SUMMARY_DATA_ITEM_LINK_TYPE_URL, true) == 0) {
                            item.enumLinkType = ItemLinkType.URL;
                        }
                    }
                }

                // The last block has no closing header, so it is committed here. The skip message
                // needs at least one header, so text with no '[' line and no Name adds nothing and
                // reports nothing.
                if (item.strName.Length == 0) {
                    if (iCountHeader > 0) {
                        this.m_strErrorMsg += "Skipping an item (name not specified)\r\n";
                    }
                } else {
                    item.iID = iCountItem;
                    this.m_listSummaryTableItems.Add(item);
                }

            } catch (Exception e) {
                // Any exception appends its details, shows the whole accumulated error text
                // (earlier skip messages included) and returns false. Items added before the
                // failure stay in the list.
                this.m_strErrorMsg += "Exception occurred while reading summary data:\r\n" +
                    e.ToString() + "\r\n";

                MessageBox.Show(this.m_strErrorMsg);

                return false;
            }

            // True even when items were skipped, or when non-empty text produced no items.
            return true;
        }

        private void SetSummaryTable() {
            // Clearing first means old rows disappear even when the list is empty and the method
            // returns early.
            this.tableLayoutPanel_Summary.Controls.Clear();

            if (this.m_listSummaryTableItems == null) {
                return;
            }
            if (this.m_listSummaryTableItems.Count == 0) {
                return;
            }

            try {
                // Right padding of one scroll-bar width keeps the cells clear of the vertical bar,
                // which is forced visible. Horizontal scrolling is turned off.
                this.tableLayoutPanel_Summary.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth, 0);

                this.tableLayoutPanel_Summary.AutoScroll = true;
                this.tableLayoutPanel_Summary.VerticalScroll.Enabled = true;
                this.tableLayoutPanel_Summary.VerticalScroll.Visible = true;
                this.tableLayoutPanel_Summary.HorizontalScroll.Enabled = false;
                this.tableLayoutPanel_Summary.HorizontalScroll.Visible = false;

                // Replaces the designer's column and row styles: two fixed columns of 30 and 320
                // pixels and a third that sizes to its content.
                this.tableLayoutPanel_Summary.ColumnStyles.Clear();
                this.tableLayoutPanel_Summary.ColumnCount = 3;
                ColumnStyle column0Style = new ColumnStyle(SizeType.Absolute, SUMMARY_TABLE_COLUMN1_WIDTH);
                this.tableLayoutPanel_Summary.ColumnStyles.Add(column0Style);
                ColumnStyle column1Style = new ColumnStyle(SizeType.Absolute, SUMMARY_TABLE_COLUMN2_WIDTH);
                this.tableLayoutPanel_Summary.ColumnStyles.Add(column1Style);
                ColumnStyle column2Style = new ColumnStyle(SizeType.AutoSize);
                this.tableLayoutPanel_Summary.ColumnStyles.Add(column2Style);

                this.tableLayoutPanel_Summary.RowStyles.Clear();
                this.tableLayoutPanel_Summary.RowCount = 0;
                int iRow = 0;
                // Only link controls take tab stops, numbered upward from 4 in row order. For
                // example, links in rows 0 and 2 get tab indexes 4 and 5.
                int iLinkTabIndex = 4;

                foreach (structSummaryTableItem oSummaryItem in this.m_listSummaryTableItems) {
                    // for each item, add a row to the table
                    this.tableLayoutPanel_Summary.RowCount += 1;
                    // AutoSize rows grow to fit names or captions made multi-line by the newline
                    // escape.
                    this.tableLayoutPanel_Summary.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                    // pick status icon
                    Bitmap statusIcon = Priveren.InstallUtils.Properties.Resources.I_Failed_20;
                    // The failure icon set above covers Unknown. Warning and Error share one icon,
                    // and Fail and Cancel both use the failure icon.
                    if (oSummaryItem.enumStatus == ItemStatus.Success) {
                        statusIcon = Priveren.InstallUtils.Properties.Resources.I_SuccessGreen_20;
                    }
                    if (oSummaryItem.enumStatus == ItemStatus.Warning) {
                        statusIcon = Priveren.InstallUtils.Properties.Resources.I_CompletewErrors_20;
                    }
                    if (oSummaryItem.enumStatus == ItemStatus.Error) {
                        statusIcon = Priveren.InstallUtils.Properties.Resources.I_CompletewErrors_20;
                    }
                    if (oSummaryItem.enumStatus == ItemStatus.Fail) {
                        statusIcon = Priveren.InstallUtils.Properties.Resources.I_Failed_20;
                    }
                    if (oSummaryItem.enumStatus == ItemStatus.Cancel) {
                        statusIcon = Priveren.InstallUtils.Properties.Resources.I_Failed_20;
                    }

                    /**********/
                    // column 0, cell 0
                    // status icon
                    PictureBox picbox_StatusIcon = new PictureBox();
                    // Each control name carries the row index, so generated controls get distinct
                    // names.
                    picbox_StatusIcon.Name = "pictureBox_StatusIcon_" + iRow;
                    picbox_StatusIcon.AutoSize = false;
                    picbox_StatusIcon.Size = new Size(24, 24);
                    picbox_StatusIcon.Dock = DockStyle.Fill;
                    picbox_StatusIcon.Margin = new Padding(0, 0, 0, 0);
                    picbox_StatusIcon.TabIndex = 0;
                    picbox_StatusIcon.TabStop = false;
                    picbox_StatusIcon.BackgroundImageLayout = ImageLayout.Center;
                    // Drawn as a centred background image, so the icon sits in the middle of the
                    // docked 30-pixel cell.
                    picbox_StatusIcon.BackgroundImage = statusIcon;
                    this.tableLayoutPanel_Summary.Controls.Add(picbox_StatusIcon, 0, iRow);

                    /**********/
                    // column 1, cell 0
                    Label label_ItemName = new Label();
                    label_ItemName.Name = "label_ItemName_" + iRow;
                    label_ItemName.AutoSize = true;
                    label_ItemName.Dock = DockStyle.Fill;
                    label_ItemName.Size = new Size();
                    label_ItemName.Margin = new Padding(0, 6, 5, 6);
                    label_ItemName.Font = this.fontItemName;
                    label_ItemName.Text = oSummaryItem.strName;
                    label_ItemName.TextAlign = ContentAlignment.MiddleLeft;
                    label_ItemName.TabStop = false;
                    this.tableLayoutPanel_Summary.Controls.Add(label_ItemName, 1, iRow);

                    /**********/
                    // column 2, cell 0
                    if (oSummaryItem.strLinkCaption.Length > 0) {
                        // add a link
                        structItemLinkTarget oItemLinkTarget;
                        // A link caption wins over a status caption; with neither, the third cell
                        // stays empty. The link type and target are packed here and attached below
                        // as the link's data.
                        oItemLinkTarget.enumLinkType = oSummaryItem.enumLinkType;
                        oItemLinkTarget.strLinkTarget = oSummaryItem.strLinkTarget;

                        LinkLabel linkLabel_MoreLink = new LinkLabel();
                        // The type affects only the control name; what a click does is decided by
                        // the link data.
                        if (oSummaryItem.enumLinkType == ItemLinkType.Message) {
                            linkLabel_MoreLink.Name = "linkLabel_MoreInfoLink_Message_" + iRow;
                        } else if (oSummaryItem.enumLinkType == ItemLinkType.File) {
                            linkLabel_MoreLink.Name = "linkLabel_MoreInfoLink_File_" + iRow;
                        } else if (oSummaryItem.enumLinkType == ItemLinkType.URL) {
                            linkLabel_MoreLink.Name = "linkLabel_MoreInfoLink_URL_" + iRow;
                        } else {
                            linkLabel_MoreLink.Name = "linkLabel_MoreInfoLink_unknownType_" + iRow;
                        }

                        linkLabel_MoreLink.Size = new Size();
                        linkLabel_MoreLink.AutoSize = true;
                        linkLabel_MoreLink.Margin = new Padding(0, 0, 2, 2);
                        linkLabel_MoreLink.Dock = DockStyle.Fill;
                        linkLabel_MoreLink.TabStop = true;
                        linkLabel_MoreLink.TabIndex = iLinkTabIndex++;
                        linkLabel_MoreLink.Text = oSummaryItem.strLinkCaption;
                        linkLabel_MoreLink.TextAlign = ContentAlignment.MiddleRight;
                        linkLabel_MoreLink.Font = this.fontItemLink;
                        // The link spans the whole caption, so a click anywhere on the text raises
                        // LinkClicked with this data.
                        linkLabel_MoreLink.Links.Add(0, oSummaryItem.strLinkCaption.Length, oItemLinkTarget);
                        linkLabel_MoreLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
                        this.tableLayoutPanel_Summary.Controls.Add(linkLabel_MoreLink, 2, iRow);

                    } else if (oSummaryItem.strStatus.Length > 0) {
                        // add a status caption
                        Label label_Status = new Label();
                        label_Status.Name = "labelItemStatus_" + iRow;
                        label_Status.Size = new Size();
                        label_Status.AutoSize = true;
                        label_Status.Margin = new Padding(0, 0, 2, 2);
                        label_Status.Dock = DockStyle.Fill;
                        label_Status.TabStop = false;
                        label_Status.Text = oSummaryItem.strStatus;
                        label_Status.TextAlign = ContentAlignment.MiddleRight;
                        label_Status.Font = this.fontItemStatus;
                        this.tableLayoutPanel_Summary.Controls.Add(label_Status, 2, iRow);
                    }

                    ++iRow;
                }

                // add one more row at the bottom of the table for printing the product name
                // name the last label row_productname
                this.tableLayoutPanel_Summary.RowCount += 1;
                // A trailing row holding a single space in a small font follows the items. Its
                // label is named after the final row index, e.g. 'Row3_ProductName' after three
                // items.
                this.tableLayoutPanel_Summary.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                Label label_Row_ProductName = new Label();
                label_Row_ProductName.Name = "Row" + iRow + "_ProductName";
                label_Row_ProductName.AutoSize = true;
                label_Row_ProductName.Dock = DockStyle.Fill;
                label_Row_ProductName.Size = new Size();
                label_Row_ProductName.Font = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 0);
                label_Row_ProductName.Text = " ";
                label_Row_ProductName.TextAlign = ContentAlignment.MiddleLeft;
                label_Row_ProductName.TabStop = false;
                this.tableLayoutPanel_Summary.Controls.Add(label_Row_ProductName, 0, iRow);
                ++iRow;
            } catch (Exception e) {
                // Failures here are only appended to the error text, not shown. Any rows already
                // added stay in the table.
                this.m_strErrorMsg += "Exception occurred while loading data into product list table:\r\n" +
                    e.ToString() + "\r\n";
            }
        }


        /// <summary>
        /// Call this after the public fields are set and before the dialog is shown. It always
        /// returns 0, and the parse result is not checked, so a failed parse leaves only the items
        /// read before the failure.
        /// </summary>
        public int InitDialogInstance() {
            int iRetVal = 0;

            // Runs the base template setup before this page's own controls are filled.
            InitTemplateDialogInstance();

            // set labels from member variables
            this.label_Heading2.Text = this.m_strHeading2;
            this.label_Explanation.Text = this.m_strExplanation;

            this.ParseSummaryInfo();

            // Layout is suspended while rows are added, so the table is laid out once when
            // ResumeLayout runs.
            this.tableLayoutPanel_Summary.SuspendLayout();
            this.SetSummaryTable();
            this.tableLayoutPanel_Summary.ResumeLayout();

            this.PerformLayout();

            return iRetVal;
        }

        /// <summary>
        /// Attached to FormClosing by the designer. It leaves e.Cancel untouched, so closing goes
        /// ahead unless something else cancels it.
        /// </summary>
        private void DlgFinish2_FormClosing(object sender, FormClosingEventArgs e) {
            //do nothing at this time

            return;
        }

        #region event handlers
        /******************************************************/
        /***** event handlers *********************************/
        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            LinkLabel.Link link = e.Link;
            // Marks the clicked link as visited so it is drawn in the visited colour.
            link.Visited = true;

            structItemLinkTarget linkTarget;
            linkTarget.enumLinkType = ItemLinkType.Unknown;
            linkTarget.strLinkTarget = "";

            try {
                // The cast throws if the link data is not a structItemLinkTarget; that is reported
                // and ends the click.
                linkTarget = (structItemLinkTarget)link.LinkData;
            } catch (Exception except) {
                MessageBox.Show("An error occurred while attempting to open the link:\r\n" +
                        except.ToString());
                return;
            }

            // An empty target is rejected before its type is acted on.
            if (String.IsNullOrEmpty(linkTarget.strLinkTarget)) {
                MessageBox.Show("An error occurred while attempting to open the link.");
                return;
            }

            // Message links show the target text itself, which can hold a multi-line note through
            // the newline escape.
            if (linkTarget.enumLinkType == ItemLinkType.Message) {
                MessageBox.Show(linkTarget.strLinkTarget);
            } else if (linkTarget.enumLinkType == ItemLinkType.File) {
                try {
                    // The existence check gives a readable message for a missing file before the
                    // path is handed to Process.Start.
                    if (File.Exists(linkTarget.strLinkTarget) == false) {
                        MessageBox.Show("File '" + linkTarget.strLinkTarget + "' was not found.");
                    } else {
                        Process.Start(linkTarget.strLinkTarget);
                    }
                } catch (Exception execpt) {
                    MessageBox.Show("An error occurred while attempting to open the file: " +
                        execpt.ToString());
                }
            } else { // assume URL type
                // Unknown link types also reach this branch and are passed to Process.Start
                // unchanged.
                try {
                    Process.Start(linkTarget.strLinkTarget);
                } catch (Exception execpt) {
                    MessageBox.Show("An error occurred while attempting to open the link: " +
                        execpt.ToString());
                }
            }

            return;
        }
        #endregion event handlers
    }   // public partial class DlgFinish2 : Dlg_Template
}   // namespace Priveren.InstallUtils
