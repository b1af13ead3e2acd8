/*
 * Builds a dialog page that reports the outcome of a list of items, using text that a caller puts
 * into public fields. The caller fills the fields and then calls InitDialogInstance. That method
 * parses the summary text into a list of items and turns the list into rows of icon, name and link
 * or status text in the top table. It then fills the bottom table with a heading, up to two check
 * boxes and an explanation that may hold a link. Check box clicks write back into the two proxy
 * fields, and clicking an item link shows a message, opens a file or starts a URL. Parse and
 * layout errors are appended to m_strErrorMsg rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
namespace Priveren.InstallUtils
{
    public partial class DlgFinish4 : Dlg_Template
    {
        /// <summary>
        /// Status of one summary item, taken from its Status property. Unknown stays when the
        /// property is missing or its value matches none of the other names, and SetSummaryTable
        /// then shows the same failure icon it uses for Fail and Cancel.
        /// </summary>
        public enum ItemStatus
        {
            Unknown,
            Success,
            Warning,
            Error,
            Fail,
            Cancel
        };
        /// <summary>
        /// Decides how an item's link target is used on click: Message shows the target text in a
        /// message box, File opens the file if it exists, and both URL and Unknown are passed to
        /// Process.Start.
        /// </summary>
        public enum ItemLinkType
        {
            Unknown,
            Message,
            File,
            URL
        }
        /// <summary>
        /// One parsed summary item, which becomes one row of the top table. Because this is a
        /// struct, each Add into the list stores a copy, so ParseSummaryInfo can reset and reuse
        /// its working variable after storing it. iID is the item's position among stored items and
        /// is -1 while the item is being built.
        /// </summary>
        private struct structSummaryTableItem
        {
            public int iID;
            public string strName;
            public string strStatus;
            public ItemStatus enumStatus;
            public string strLinkCaption;
            public string strLinkTarget;
            public ItemLinkType enumLinkType;
        }
        /// <summary>
        /// Payload that SetSummaryTable boxes into LinkLabel.Link.LinkData and
        /// linkLabel_LinkClicked unboxes, so the click handler needs no lookup into the item list.
        /// </summary>
        private struct structItemLinkTarget
        {
            public ItemLinkType enumLinkType;
            public string strLinkTarget;
        }
        /// <summary>
        /// Property names recognised on a summary line of the form Name=Value. Matching ignores
        /// case but not spaces, so "Name = x" yields the key "Name " and is ignored, as are lines
        /// with any other key.
        /// </summary>
        private const string SUMMARY_DATA_ITEM_PROPERTY_NAME = "Name";
        private const string SUMMARY_DATA_ITEM_PROPERTY_STATUS = "Status";
        private const string SUMMARY_DATA_ITEM_PROPERTY_STATUS_CAPTION = "StatusCaption";
        private const string SUMMARY_DATA_ITEM_PROPERTY_LINK_CAPTION = "LinkCaption";
        private const string SUMMARY_DATA_ITEM_PROPERTY_LINK_TARGET = "LinkTarget";
        private const string SUMMARY_DATA_ITEM_PROPERTY_LINK_TYPE = "LinkType";
        /// <summary>
        /// Every occurrence of this marker in a value is replaced by CRLF, so a value that must fit
        /// on one line can still carry multi-line text, for example the text of a Message link.
        /// </summary>
        private const string SUMMARY_DATA_NEWLINE_ESCAPE = "@@Sd~~sD@@";
        /// <summary>
        /// Accepted Status values, compared ignoring case; any other value leaves the status
        /// Unknown.
        /// </summary>
        private const string SUMMARY_DATA_ITEM_STATUS_SUCCESS = "Success";
        private const string SUMMARY_DATA_ITEM_STATUS_WARNING = "Warning";
        private const string SUMMARY_DATA_ITEM_STATUS_ERROR = "Error";
        private const string SUMMARY_DATA_ITEM_STATUS_FAIL = "Fail";
        private const string SUMMARY_DATA_ITEM_STATUS_CANCEL = "Cancel";
        /// <summary>
        /// Accepted LinkType values, compared ignoring case; any other value leaves the link type
        /// Unknown.
        /// </summary>
        private const string SUMMARY_DATA_ITEM_LINK_TYPE_MSG = "Message";
        private const string SUMMARY_DATA_ITEM_LINK_TYPE_FILE = "File";
        private const string SUMMARY_DATA_ITEM_LINK_TYPE_URL = "URL";
        /// <summary>
        /// Pixel widths of the top table and its two fixed columns; 513 is also the designer width
        /// of both panels.
        /// </summary>
        private const int SUMMARY_TABLE_WIDTH = 513;
        private const int SUMMARY_TABLE_COLUMN1_WIDTH = 30;
        private const int SUMMARY_TABLE_COLUMN2_WIDTH = 300;
        /// <summary>
        /// Not a constant because it depends on the system scroll bar width, so the constructor
        /// computes it.
        /// </summary>
        private int SUMMARY_TABLE_COLUMN3_WIDTH;
        private const int BOTTOM_TABLE_WIDTH = 513;
        /// <summary>
        /// Items parsed from m_strSummaryInfo in input order; ParseSummaryInfo fills it and
        /// SetSummaryTable reads it.
        /// </summary>
        private List<structSummaryTableItem> m_listSummaryTableItems;
        /// <summary>
        /// Text the caller sets before InitDialogInstance; an empty string hides or skips the
        /// matching part of the page. m_strExplanation, m_strExplanation2 and
        /// m_strBottomExplanationLinkText are read through Length, so null values there throw.
        /// </summary>
        public string m_strHeading2;
        public string m_strExplanation;
        public string m_strExplanation2;
        public string m_strSummaryInfo;
        public string m_strBottomHeading;
        public string m_strCheckbox1Caption;
        /// <summary>
        /// Serves as both input and output: the initial value sets the check box state, and each
        /// click copies the check box's Checked state back here, so the caller can read the user's
        /// choice from this field.
        /// </summary>
        public bool m_bCheckbox1Proxy;
        public string m_strCheckbox2Caption;
        public bool m_bCheckbox2Proxy;
        public string m_strBottomExplanation;
        public string m_strBottomExplanationLinkText;
        public string m_strBottomExplanationLinkURL;
        /// <summary>
        /// Sizes are in pixels. These font objects are shared by every row built later rather than
        /// created per row.
        /// </summary>
        private Font fontItemName = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
        private Font fontItemStatus = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
        private Font fontItemLink = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
        private Font fontHeading = new Font("Arial", 16, FontStyle.Regular, GraphicsUnit.Pixel);
        public DlgFinish4()
        {
            this.InitializeComponent();
            // For example, with a 17-pixel vertical scroll bar, 513 - 30 - 300 - 17 - 2 leaves 164
            // pixels for the third column.
            SUMMARY_TABLE_COLUMN3_WIDTH = SUMMARY_TABLE_WIDTH - SUMMARY_TABLE_COLUMN1_WIDTH - SUMMARY_TABLE_COLUMN2_WIDTH - SystemInformation.VerticalScrollBarWidth - 2;
            // All text starts empty so the Length checks in InitDialogInstance and SetBottomTable
            // work even when the caller sets only some fields.
            this.m_listSummaryTableItems = new List<structSummaryTableItem>();
            this.m_strHeading2 = "";
            this.m_strExplanation = "";
            this.m_strExplanation2 = "";
            this.m_strSummaryInfo = "";
            this.m_strBottomHeading = "";
            this.m_strCheckbox1Caption = "";
            this.m_bCheckbox1Proxy = false;
            this.m_strCheckbox2Caption = "";
            this.m_bCheckbox2Proxy = false;
            this.m_strBottomExplanation = "";
            this.m_strBottomExplanationLinkText = "";
            this.m_strBottomExplanationLinkURL = "";
        }

        /// <summary>
        /// gets parameters from m_strSummaryInfo and puts them into m_listSummaryTableItems
        /// </summary>
        private bool ParseSummaryInfo()
        {
            // With no summary text nothing is added and false is returned; the list keeps whatever
            // it already held.
            if (String.IsNullOrEmpty(this.m_strSummaryInfo))
                return false;
            try
            {
                //split string into lines
                char[] splitchars = new char[2];
                splitchars[0] = '\r';
                splitchars[1] = '\n';
                // Splitting on both CR and LF and dropping empty entries means CRLF and LF endings
                // both work and blank lines are skipped.
                string[] lines = this.m_strSummaryInfo.Split(splitchars, StringSplitOptions.RemoveEmptyEntries);
                //the lines are in format: <option name>=<option value>                
                int index;
                string strProperty;
                string strValue;
                structSummaryTableItem sItem;
                // sItem collects the current item's properties and starts blank. Property lines
                // that come before any "[" line therefore form an item of their own, which is
                // stored at the first "[" line if it set a Name.
                sItem.iID = -1;
                sItem.strName = "";
                sItem.enumStatus = ItemStatus.Unknown;
                sItem.strStatus = "";
                sItem.strLinkCaption = "";
                sItem.strLinkTarget = "";
                sItem.enumLinkType = ItemLinkType.Unknown;
                int iItem = 0;
                // iItemFound counts the "[" lines seen so far, while iItem counts stored items and
                // supplies each stored item's iID.
                int iItemFound = 0;
                foreach (string line in lines)
                {
                    strProperty = "";
                    strValue = "";
                    // Any line starting with "[" closes the current item, and the rest of that
                    // line is not read. Example: "[a]", "Name=Setup", "Status=success", "[b]",
                    // "Status=Fail" stores Setup with status Success and iID 0 at "[b]". The last
                    // item lacks a Name, so it is dropped with a skip message after the loop.
                    if (line.StartsWith("[")) //new item
                    {
                        iItemFound++;
                        //store the current item if there is one
                        if (sItem.strName.Length == 0)
                        {
                            // At the first "[" line the pending item is normally only the blank
                            // start state, so the skip message is written only for later headers.
                            if (iItemFound > 1)
                                m_strErrorMsg += "Skipping an item (name not specified)\r\n";
                        }
                        else
                        {
                            sItem.iID = iItem;
                            // Stores a copy, so the reset below leaves the stored item unchanged.
                            m_listSummaryTableItems.Add(sItem);
                            iItem++;
                        }
                        //reset the current item, stored or skipped, and start loading the next one
                        sItem.iID = -1;
                        sItem.strName = "";
                        sItem.enumStatus = ItemStatus.Unknown;
                        sItem.strStatus = "";
                        sItem.strLinkCaption = "";
                        sItem.strLinkTarget = "";
                        sItem.enumLinkType = ItemLinkType.Unknown;
                        continue;
                    }
                    //look for first '=' char
                    index = line.IndexOf("=");
                    // A line with no "=" becomes a property with an empty value; for example, a
                    // bare "Name" line clears the current name.
                    if (index < 0)
                    {
                        strProperty = line;
                        strValue = "";
                    }
                    else
                    {
                        // Only the first "=" splits the line, so a value may itself contain "=":
                        // "LinkTarget=a=b" gives the key LinkTarget and the value "a=b". A leading
                        // "=" leaves the key empty, which matches no property.
                        if (index != 0)
                            strProperty = line.Substring(0, index);
                        if (line.Length > index + 1)
                            strValue = line.Substring(index + 1);
                        strValue = strValue.Replace(SUMMARY_DATA_NEWLINE_ESCAPE, "\r\n");
                    }
                    // A repeated property overwrites the earlier value within the same item.
                    if (String.Compare(strProperty, SUMMARY_DATA_ITEM_PROPERTY_NAME, true) == 0)
                        sItem.strName = strValue;
                    if (String.Compare(strProperty, SUMMARY_DATA_ITEM_PROPERTY_STATUS, true) == 0)
                    {
                        // Resetting first means a repeated Status line with an unrecognised value
                        // returns the item to Unknown instead of keeping the earlier status.
                        sItem.enumStatus = ItemStatus.Unknown;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_STATUS_SUCCESS, true) == 0)
                            sItem.enumStatus = ItemStatus.Success;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_STATUS_WARNING, true) == 0)
                            sItem.enumStatus = ItemStatus.Warning;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_STATUS_ERROR, true) == 0)
                            sItem.enumStatus = ItemStatus.Error;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_STATUS_FAIL, true) == 0)
                            sItem.enumStatus = ItemStatus.Fail;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_STATUS_CANCEL, true) == 0)
                            sItem.enumStatus = ItemStatus.Cancel;
                    }
                    if (String.Compare(strProperty, SUMMARY_DATA_ITEM_PROPERTY_STATUS_CAPTION, true) == 0)
                        sItem.strStatus = strValue;
                    if (String.Compare(strProperty, SUMMARY_DATA_ITEM_PROPERTY_LINK_CAPTION, true) == 0)
                        sItem.strLinkCaption = strValue;
                    if (String.Compare(strProperty, SUMMARY_DATA_ITEM_PROPERTY_LINK_TARGET, true) == 0)
                        sItem.strLinkTarget = strValue;
                    if (String.Compare(strProperty, SUMMARY_DATA_ITEM_PROPERTY_LINK_TYPE, true) == 0)
                    {
                        sItem.enumLinkType = ItemLinkType.Unknown;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_LINK_TYPE_MSG, true) == 0)
                            sItem.enumLinkType = ItemLinkType.Message;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_LINK_TYPE_FILE, true) == 0)
                            sItem.enumLinkType = ItemLinkType.File;
                        if (String.Compare(strValue, SUMMARY_DATA_ITEM_LINK_TYPE_URL, true) == 0)
                            sItem.enumLinkType = ItemLinkType.URL;
                    }
                }
                //process the last item
                if (sItem.strName.Length == 0)
                {
                    if (iItemFound > 0)
                        m_strErrorMsg += "Skipping an item (name not specified)\r\n";
                }
                else
                {
                    sItem.iID = iItem;
                    m_listSummaryTableItems.Add(sItem);
                }
            }
            catch (Exception ex)
            {
                // The message box shows all of m_strErrorMsg, including earlier skip messages.
                // Items stored before the exception stay in the list and SetSummaryTable still
                // shows them.
                m_strErrorMsg += "Exception occurred while reading summary data:\r\n" + ex.ToString() + "\r\n";
                MessageBox.Show(m_strErrorMsg);
                return false;
            }//end try-catch
            // This method never clears the list, so each call appends its items to those stored by
            // earlier calls.
            return true;
        }
        /// <summary>
        /// sets up table
        /// </summary>
        private void SetSummaryTable()
        {
            // Clearing comes before the empty checks, so a rebuild leaves no old rows behind and
            // an empty list leaves the table empty.
            tableLayoutPanel_Top.Controls.Clear();
            if (m_listSummaryTableItems == null)
                return;
            if (m_listSummaryTableItems.Count == 0)
                return;
            try
            {
                //set up formatting for display table
                tableLayoutPanel_Top.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth, 0);
                tableLayoutPanel_Top.BorderStyle = BorderStyle.FixedSingle;
                tableLayoutPanel_Top.AutoScroll = true;
                tableLayoutPanel_Top.VerticalScroll.Enabled = true;
                tableLayoutPanel_Top.VerticalScroll.Visible = true;
                tableLayoutPanel_Top.HorizontalScroll.Enabled = false;
                tableLayoutPanel_Top.HorizontalScroll.Visible = false;
                //columns styles
                tableLayoutPanel_Top.ColumnStyles.Clear();
                tableLayoutPanel_Top.ColumnCount = 3;
                ColumnStyle cs = new ColumnStyle(SizeType.Absolute, SUMMARY_TABLE_COLUMN1_WIDTH);
                tableLayoutPanel_Top.ColumnStyles.Add(cs);
                cs = new ColumnStyle(SizeType.Absolute, SUMMARY_TABLE_COLUMN2_WIDTH);
                tableLayoutPanel_Top.ColumnStyles.Add(cs);
                cs = new ColumnStyle(SizeType.AutoSize);
                tableLayoutPanel_Top.ColumnStyles.Add(cs);
                //rows styles
                tableLayoutPanel_Top.RowStyles.Clear();
                tableLayoutPanel_Top.RowCount = 0;
                int i = 0;
                RowStyle rs;
                Label label;
                // Links are the only tab stops in the table. They get tab indexes 4, 5, 6 and so
                // on in row order, and rows without a link take no index.
                int iTabIndex = 4;
                foreach (structSummaryTableItem sItem in m_listSummaryTableItems)
                {
                    tableLayoutPanel_Top.RowCount++;
                    rs = new RowStyle(SizeType.AutoSize);
                    tableLayoutPanel_Top.RowStyles.Add(rs);
                    // The failure icon is the default, so Unknown status also shows it; Warning
                    // and Error share one icon, and Fail and Cancel share the failure icon.
                    Image img = global::Priveren.InstallUtils.Properties.Resources.I_Failed_20;
                    if (sItem.enumStatus == ItemStatus.Success)
                        img = global::Priveren.InstallUtils.Properties.Resources.I_SuccessGreen_20;
                    if (sItem.enumStatus == ItemStatus.Warning)
                        img = global::Priveren.InstallUtils.Properties.Resources.I_CompletewErrors_20;
                    if (sItem.enumStatus == ItemStatus.Error)
                        img = global::Priveren.InstallUtils.Properties.Resources.I_CompletewErrors_20;
                    if (sItem.enumStatus == ItemStatus.Fail)
                        img = global::Priveren.InstallUtils.Properties.Resources.I_Failed_20;
                    if (sItem.enumStatus == ItemStatus.Cancel)
                        img = global::Priveren.InstallUtils.Properties.Resources.I_Failed_20;
                    PictureBox pb = new PictureBox();
                    pb.Name = "pictureBox_StatusIcon_" + i;
                    pb.AutoSize = false;
                    pb.Size = new System.Drawing.Size(20, 20);
                    pb.Dock = DockStyle.Fill;
                    pb.Margin = new Padding(0, 0, 0, 0);
                    pb.TabIndex = 0;
                    pb.TabStop = false;
                    //dont resize image
                    pb.BackgroundImageLayout = ImageLayout.Center;
                    pb.BackgroundImage = img;
                    tableLayoutPanel_Top.Controls.Add(pb, 0, i);
                    label = new Label();
                    label.Name = "label_ItemName_" + i.ToString();
                    label.AutoSize = true;
                    label.Dock = DockStyle.Fill;
                    label.Size = new Size(0, 0);
                    label.Margin = new Padding(0, 6, 5, 6);
                    label.Font = this.fontItemName;
                    label.Text = sItem.strName;
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    label.TabStop = false;
                    tableLayoutPanel_Top.Controls.Add(label, 1, i);
                    // The third column holds either a link or the status caption. A non-empty
                    // LinkCaption takes precedence and the StatusCaption is then not shown; with
                    // neither, the cell stays empty.
                    if (sItem.strLinkCaption.Length > 0)
                    {
                        //add a link
                        structItemLinkTarget sLinkTarget;
                        sLinkTarget.enumLinkType = sItem.enumLinkType;
                        sLinkTarget.strLinkTarget = sItem.strLinkTarget;
                        LinkLabel linkLabel = new LinkLabel();
                        if (sItem.enumLinkType == ItemLinkType.Message)
                            linkLabel.Name = "linkLabel_MoreInfoLink_Message_" + i;
                        else if (sItem.enumLinkType == ItemLinkType.File)
                            linkLabel.Name = "linkLabel_MoreInfoLink_File_" + i;
                        else if (sItem.enumLinkType == ItemLinkType.URL)
                            linkLabel.Name = "linkLabel_MoreInfoLink_URL_" + i;
                        else
                            linkLabel.Name = "linkLabel_MoreInfoLink_unknownType_" + i;
                        linkLabel.Size = new Size(0, 0);
                        linkLabel.AutoSize = true;
                        linkLabel.Margin = new Padding(0, 0, 2, 2);
                        linkLabel.Dock = DockStyle.Fill;
                        linkLabel.TabStop = true;
                        linkLabel.TabIndex = iTabIndex++;
                        linkLabel.Text = sItem.strLinkCaption;
                        linkLabel.TextAlign = ContentAlignment.MiddleLeft;
                        linkLabel.Font = this.fontItemLink;
                        linkLabel.LinkColor = Color.FromArgb(0, 123, 137);
                        // The link spans the whole caption, from 0 to its length, and carries a
                        // boxed copy of the type and target that linkLabel_LinkClicked reads back.
                        linkLabel.Links.Add(0, sItem.strLinkCaption.Length, sLinkTarget);
                        linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
                        tableLayoutPanel_Top.Controls.Add(linkLabel, 2, i);
                    }
                    else if (sItem.strStatus.Length > 0)
                    {
                        //add status txt
                        label = new Label();
                        label.Name = "label_StatusCaption_" + i;
                        label.AutoSize = true;
                        label.Dock = DockStyle.Fill;
                        label.Size = new Size(0, 0);
                        label.Margin = new Padding(0, 2, 0, 2);
                        label.TabStop = false;
                        label.Font = this.fontItemStatus;
                        label.TextAlign = ContentAlignment.MiddleLeft;
                        label.ForeColor = Color.Black;
                        label.Text = sItem.strStatus;
                        tableLayoutPanel_Top.Controls.Add(label, 2, i);
                    }
                    i++;
                }//end loop
                //add a dummy row so other rows can display correctly
                tableLayoutPanel_Top.RowCount += 1;
                rs = new RowStyle(SizeType.AutoSize);
                tableLayoutPanel_Top.RowStyles.Add(rs);
                // At this point i equals the item count, so this row sits directly below the last
                // item row.
                label = new Label();
                label.Name = "Row" + i + "_ProductName";
                label.AutoSize = true;
                label.Dock = DockStyle.Fill;
                label.Size = new Size(0, 0);
                label.Font = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel);
                label.Text = " ";
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.TabStop = false;
                tableLayoutPanel_Top.Controls.Add(label, 0, i);
                i++;
            }
            catch (Exception ex)
            {
                // Unlike ParseSummaryInfo, this shows no message box; rows added before the
                // failure stay in the table.
                m_strErrorMsg += "Exception occurred while loading data into product list table:\r\n" + ex.ToString() + "\r\n";
                return;
            }//end try
        }
        /// <summary>
        /// Builds the one-column bottom table from top to bottom: the heading always, then each
        /// check box whose caption is non-empty, then the explanation if it is non-empty. iRows
        /// advances only when a row is added, so skipped parts leave no gaps, and the designer's
        /// row styles are cleared first.
        /// </summary>
        private void SetBottomTable()
        {
            try
            {
                tableLayoutPanel_Bottom.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth, 0);
                tableLayoutPanel_Bottom.BorderStyle = BorderStyle.FixedSingle;
                tableLayoutPanel_Bottom.AutoScroll = true;
                tableLayoutPanel_Bottom.VerticalScroll.Enabled = true;
                tableLayoutPanel_Bottom.VerticalScroll.Visible = true;
                tableLayoutPanel_Bottom.HorizontalScroll.Enabled = false;
                tableLayoutPanel_Bottom.HorizontalScroll.Visible = false;
                //rows styles
                tableLayoutPanel_Bottom.RowStyles.Clear();
                tableLayoutPanel_Bottom.RowCount = 0;
                int iRows = 0;
                Label label;
                label = new Label();
                label.Name = "label_BottomHeading";
                label.AutoSize = true;
                label.Dock = DockStyle.Fill;
                label.Size = new Size(0, 0);
                label.Margin = new Padding(0, 2, 0, 2);
                label.Padding = new Padding(3, 3, 0, 0);
                label.TabStop = false;
                label.Font = this.fontHeading;
                label.TextAlign = ContentAlignment.TopLeft;
                label.ForeColor = Color.FromArgb(79, 80, 81);
                label.Text = m_strBottomHeading;
                // InitDialogInstance calls this method only when m_strBottomHeading is non-empty,
                // so this row has text on that path.
                tableLayoutPanel_Bottom.Controls.Add(label, 0, iRows++);
                if (!String.IsNullOrEmpty(m_strCheckbox1Caption))
                {
                    IPCheckBox checkbox_Option1;
                    checkbox_Option1 = new IPCheckBox();
                    checkbox_Option1.Name = "checkbox_Option1";
                    checkbox_Option1.AutoSize = false;
                    checkbox_Option1.Dock = DockStyle.Fill;
                    checkbox_Option1.Size = new Size(SUMMARY_TABLE_WIDTH, 20);
                    checkbox_Option1.Margin = new Padding(0, 2, 0, 2);
                    checkbox_Option1.Padding = new Padding(8, 0, 0, 0);
                    checkbox_Option1.TabStop = true;
                    checkbox_Option1.Font = this.fontItemStatus;
                    checkbox_Option1.ForeColor = Color.FromArgb(79, 80, 81);
                    checkbox_Option1.TextAlign = ContentAlignment.MiddleLeft;
                    checkbox_Option1.Text = m_strCheckbox1Caption;
                    if (m_bCheckbox1Proxy)
                        checkbox_Option1.Checked = true;
                    else
                        checkbox_Option1.Checked = false;
                    // The anonymous handler captures the local check box and copies its Checked
                    // state into the proxy field after each click.
                    checkbox_Option1.Click += delegate
                    {
                        if (checkbox_Option1.Checked)
                            m_bCheckbox1Proxy = true;
                        else
                            m_bCheckbox1Proxy = false;
                    };
                    tableLayoutPanel_Bottom.Controls.Add(checkbox_Option1, 0, iRows++);
                }
                if (!String.IsNullOrEmpty(m_strCheckbox2Caption))
                {
                    IPCheckBox checkbox_Option2;
                    checkbox_Option2 = new IPCheckBox();
                    checkbox_Option2.Name = "checkbox_Option2";
                    checkbox_Option2.AutoSize = false;
                    checkbox_Option2.Dock = DockStyle.Fill;
                    checkbox_Option2.Size = new Size(SUMMARY_TABLE_WIDTH, 20);
                    checkbox_Option2.Margin = new Padding(0, 2, 0, 2);
                    checkbox_Option2.Padding = new Padding(8, 0, 0, 0);
                    checkbox_Option2.TabStop = true;
                    checkbox_Option2.Font = this.fontItemStatus;
                    checkbox_Option2.ForeColor = Color.FromArgb(79, 80, 81);
                    checkbox_Option2.TextAlign = ContentAlignment.MiddleLeft;
                    checkbox_Option2.Text = m_strCheckbox2Caption;
                    if (m_bCheckbox2Proxy)
                        checkbox_Option2.Checked = true;
                    else
                        checkbox_Option2.Checked = false;
                    // Same write-back as the first check box, into m_bCheckbox2Proxy.
                    checkbox_Option2.Click += delegate
                    {
                        if (checkbox_Option2.Checked)
                            m_bCheckbox2Proxy = true;
                        else
                            m_bCheckbox2Proxy = false;
                    };
                    tableLayoutPanel_Bottom.Controls.Add(checkbox_Option2, 0, iRows++);
                }
                if (!String.IsNullOrEmpty(m_strBottomExplanation))
                {
                    LinkLabel linklabel;
                    linklabel = new LinkLabel();
                    linklabel.Name = "label_BottomFooting";
                    linklabel.AutoSize = true;
                    linklabel.Dock = DockStyle.Fill;
                    linklabel.Size = new Size(0, 0);
                    linklabel.Margin = new Padding(0, 2, 0, 2);
                    linklabel.Padding = new Padding(6, 3, 0, 3);
                    linklabel.TabStop = false;
                    linklabel.Font = this.fontItemStatus;
                    linklabel.TextAlign = ContentAlignment.TopLeft;
                    linklabel.ForeColor = Color.FromArgb(79, 80, 81);
                    linklabel.Text = m_strBottomExplanation;
                    // i and j are the link start and length, and they default to the whole
                    // explanation.
                    int i = 0;
                    int j = m_strBottomExplanation.Length;
                    linklabel.Links.Clear();
                    // Links was cleared above, so an empty link text leaves no clickable part.
                    // When the text is found, the link covers only that text: for "See the log for
                    // details" and "log" the start is 8 and the length 3. When it is not found,
                    // the start stays 0 and the length stays the full text, so the whole
                    // explanation becomes the link.
                    if (m_strBottomExplanationLinkText.Length > 0)
                    {
                        i = m_strBottomExplanation.IndexOf(m_strBottomExplanationLinkText);
                        if (i < 0)
                            i = 0;
                        else
                            j = m_strBottomExplanationLinkText.Length;
                        linklabel.Links.Add(i, j, m_strBottomExplanationLinkURL);
                    }
                    // The handler opens m_strBottomExplanationLinkURL whichever link was clicked;
                    // it does not read the link's data.
                    linklabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_BottomExplanation_LinkClicked);
                    tableLayoutPanel_Bottom.Controls.Add(linklabel, 0, iRows++);
                }
            }
            catch (Exception ex)
            {
                // The error is recorded without a message box, and controls added before the
                // failure remain in the table.
                m_strErrorMsg += "Exception occurred while loading data into product list table:\r\n" + ex.ToString() + "\r\n";
                return;
            }//end try
        }
        /// <summary>
        /// Call this after the public fields are set; it reads them once, so later changes to the
        /// fields do not update the page. It always returns 0 and ignores the parse result, so a
        /// failed parse just yields an empty or partial top table.
        /// </summary>
        public int InitDialogInstance()
        {
            int returnStatus = 0;
            InitTemplateDialogInstance();
            this.linkLabel_Explanation.Text = this.m_strExplanation;
            // An empty explanation hides its label. This Length read is outside any try block, so
            // a null m_strExplanation throws to the caller.
            if (this.m_strExplanation.Length == 0)
                this.linkLabel_Explanation.Visible = false;
            this.linkLabel_Explanation2.Text = this.m_strExplanation2;
            if (this.m_strExplanation2.Length == 0)
                this.linkLabel_Explanation2.Visible = false;
            ParseSummaryInfo();
            // Suspending layout while rows are added lets the table lay itself out once, at
            // ResumeLayout, rather than once per added control.
            this.tableLayoutPanel_Top.SuspendLayout();
            this.SetSummaryTable();
            this.tableLayoutPanel_Top.ResumeLayout();
            // The bottom heading governs the whole bottom table: when it is empty, the check boxes
            // and explanation are not shown even if their captions are set, and the proxy fields
            // keep their initial values.
            if (String.IsNullOrEmpty(m_strBottomHeading))
            {
                this.tableLayoutPanel_Bottom.Visible = false;
            }
            else
            {
                this.tableLayoutPanel_Bottom.SuspendLayout();
                this.SetBottomTable();
                this.tableLayoutPanel_Bottom.ResumeLayout();
            }
            this.PerformLayout();
            return returnStatus;
        }

        private void DlgFinish4_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// event called when the user clicks on a link in the table
        /// </summary>
        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Determine which link was clicked within the LinkLabel.
            LinkLabel.Link link = e.Link;
            /* Determine which link was clicked within the LinkLabel and launch the message, file, or URL, 
             * whichever is indicated in the LinkData property. */
            //store visited status to change text color
            link.Visited = true;
            // The defaults make the variable definitely assigned before the cast.
            structItemLinkTarget sLinkTarget;
            sLinkTarget.enumLinkType = ItemLinkType.Unknown;
            sLinkTarget.strLinkTarget = "";
            try
            {
                // Unboxing throws if LinkData is null or holds another type, for example on a link
                // not built by SetSummaryTable; the catch then reports the error and returns.
                sLinkTarget = (structItemLinkTarget)link.LinkData;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to open the link:\r\n" + ex.ToString());
                return;
            }
            // An empty target is rejected for every link type, including Message.
            if (String.IsNullOrEmpty(sLinkTarget.strLinkTarget))
            {
                MessageBox.Show("An error occurred while attempting to open the link.");
                return;
            }
            // A Message link shows its target text itself; newline markers in that text were
            // already turned into line breaks during parsing.
            if (sLinkTarget.enumLinkType == ItemLinkType.Message)
                MessageBox.Show(sLinkTarget.strLinkTarget);
            else if (sLinkTarget.enumLinkType == ItemLinkType.File)
            {
                try
                {
                    // The existence check comes first so a missing file gives a plain message;
                    // otherwise the path goes to Process.Start.
                    if (!System.IO.File.Exists(sLinkTarget.strLinkTarget))
                        MessageBox.Show("File '" + sLinkTarget.strLinkTarget + "' was not found.");
                    else
                        System.Diagnostics.Process.Start(sLinkTarget.strLinkTarget);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while attempting to open the file: " + ex.ToString());
                }
            }
            else
            {
                //LinkURL
                try
                {
                    // Both URL and Unknown link types reach this branch, and the target is passed
                    // to Process.Start as it is.
                    System.Diagnostics.Process.Start(sLinkTarget.strLinkTarget);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred while attempting to open the link: " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// event called when a link in the explanation is clicked
        /// </summary>
        private void linkLabel_BottomExplanation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception from Process.Start is shown together with the URL it tried to
                // open.
                System.Diagnostics.Process.Start(this.m_strBottomExplanationLinkURL);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to open '" + this.m_strBottomExplanationLinkURL + "':\r\n" + ex.ToString());
            }
        }
        /// <summary>
        /// required Dispose for InitializeComponents()
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the designer's container; base.Dispose then handles the form and its
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// These are the designer-created controls. At runtime SetSummaryTable and SetBottomTable
        /// replace the row and column styles that InitializeComponent gives the two panels.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel_Top;
        private IPLabel linkLabel_Explanation2;
        private IPLabel linkLabel_Explanation;
        private TableLayoutPanel tableLayoutPanel_Bottom;
        /// <summary>
        /// Places the two explanation labels and the two panels at fixed pixel positions in a 758
        /// by 560 client area, styles the Back and Next buttons, and hooks FormClosing.
        /// InitDialogInstance later overwrites the placeholder texts and the panel styles set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel_Top = new System.Windows.Forms.TableLayoutPanel();
            this.linkLabel_Explanation2 = new Priveren.InstallUtils.IPLabel();
            this.linkLabel_Explanation = new Priveren.InstallUtils.IPLabel();
            this.tableLayoutPanel_Bottom = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // button_Back
            // 
            this.button_Back.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(184)))), ((int)(((byte)(188)))));
            this.button_Back.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(231)))), ((int)(((byte)(232)))));
            this.button_Back.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(231)))), ((int)(((byte)(232)))));
            // 
            // button_Next
            // 
            this.button_Next.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(137)))));
            this.button_Next.FlatAppearance.BorderSize = 0;
            this.button_Next.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(156)))), ((int)(((byte)(165)))));
            this.button_Next.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(156)))), ((int)(((byte)(165)))));
            // 
            // tableLayoutPanel_Top
            // 
            this.tableLayoutPanel_Top.AutoScroll = true;
            this.tableLayoutPanel_Top.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel_Top.ColumnCount = 3;
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel_Top.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(80)))), ((int)(((byte)(81)))));
            this.tableLayoutPanel_Top.Location = new System.Drawing.Point(225, 164);
            this.tableLayoutPanel_Top.Name = "tableLayoutPanel_Top";
            this.tableLayoutPanel_Top.RowCount = 2;
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Top.Size = new System.Drawing.Size(513, 84);
            this.tableLayoutPanel_Top.TabIndex = 30;
            // 
            // linkLabel_Explanation2
            // 
            this.linkLabel_Explanation2.CSSClass = "font12 colormain";
            this.linkLabel_Explanation2.Location = new System.Drawing.Point(225, 444);
            this.linkLabel_Explanation2.Name = "linkLabel_Explanation2";
            this.linkLabel_Explanation2.Size = new System.Drawing.Size(513, 45);
            this.linkLabel_Explanation2.TabIndex = 32;
            this.linkLabel_Explanation2.TabStop = true;
            this.linkLabel_Explanation2.Text = "Explanation2";
            // 
            // linkLabel_Explanation
            // 
            this.linkLabel_Explanation.CSSClass = "font12 colormain";
            this.linkLabel_Explanation.Location = new System.Drawing.Point(225, 114);
            this.linkLabel_Explanation.Name = "linkLabel_Explanation";
            this.linkLabel_Explanation.Size = new System.Drawing.Size(513, 40);
            this.linkLabel_Explanation.TabIndex = 34;
            this.linkLabel_Explanation.TabStop = true;
            this.linkLabel_Explanation.Text = "Explanation";
            // 
            // tableLayoutPanel_Bottom
            // 
            this.tableLayoutPanel_Bottom.AutoScroll = true;
            this.tableLayoutPanel_Bottom.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel_Bottom.ColumnCount = 1;
            this.tableLayoutPanel_Bottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Bottom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(80)))), ((int)(((byte)(81)))));
            this.tableLayoutPanel_Bottom.Location = new System.Drawing.Point(225, 258);
            this.tableLayoutPanel_Bottom.Name = "tableLayoutPanel_Bottom";
            this.tableLayoutPanel_Bottom.RowCount = 4;
            this.tableLayoutPanel_Bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel_Bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Bottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Bottom.Size = new System.Drawing.Size(513, 176);
            this.tableLayoutPanel_Bottom.TabIndex = 35;
            // 
            // DlgFinish4
            // 
            this.ClientSize = new System.Drawing.Size(758, 560);
            this.Controls.Add(this.tableLayoutPanel_Bottom);
            this.Controls.Add(this.linkLabel_Explanation);
            this.Controls.Add(this.linkLabel_Explanation2);
            this.Controls.Add(this.tableLayoutPanel_Top);
            this.Name = "DlgFinish4";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgFinish4_FormClosing);
            this.Controls.SetChildIndex(this.tableLayoutPanel_Top, 0);
            this.Controls.SetChildIndex(this.button_Back, 0);
            this.Controls.SetChildIndex(this.button_Next, 0);
            this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
            this.Controls.SetChildIndex(this.linkLabel_Explanation2, 0);
            this.Controls.SetChildIndex(this.linkLabel_Explanation, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel_Bottom, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
