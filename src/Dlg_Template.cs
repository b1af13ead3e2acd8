using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The frame every wizard page sits in: the install steps on the left, the heading on top and
	/// Back, Next and Cancel at the bottom. Pages set their own controls between x 225 and 738 and
	/// y 110 and 495. Next closes with OK, Back with Ignore, Cancel and the close box with Cancel,
	/// after a Yes/No confirmation while m_bConfirmDlgClosing holds.
	/// </summary>
	public class Dlg_Template : Form
	{
		// Set by DlgFunctions.Helper_InitTemplateDlgVars, applied by InitTemplateDialogInstance
		public string m_strWindowTitle;
		public string m_strDlgInstanceID;
		public string m_strProductLogo;
		public string m_strInstallSteps;
		public string m_strHighlightedStep;
		public string m_strHeading;
		public string m_strNextButtonCaption;
		public string m_strBackButtonCaption;
		public string m_strCancelButtonCaption;
		public bool m_bDisableNextButton;
		public bool m_bDisableBackButton;
		public bool m_bDisableCancelButton;
		public bool m_bHideBackButton;
		public bool m_bHideCancelButton;
		public string m_strMsgBoxTitle_FormClosing;
		public string m_strMsg_FormClosing;
		public string m_strMsgBoxTitle_UsernameNonASCII;
		public string m_strMsg_UsernameNonASCII;
		public string m_strMsgBoxTitle_PasswordNonASCII;
		public string m_strMsg_PasswordNonASCII;
		public string m_strMsgBoxTitle_PasswordsDontMatch;
		public string m_strMsg_PasswordsDontMatch;

		// Read by the callers after an init failure
		public string m_strErrorMsg;
		public bool m_bConfirmDlgClosing;

		/// <summary>
		/// The install steps are '|'-separated ("InstallSteps=Welcome||License||Install" in an
		/// option string, since "||" is a literal pipe there).
		/// </summary>
		public const char cInstallStepsSeparator = '|';

		protected System.Windows.Forms.Button button_Back;
		protected System.Windows.Forms.Button button_Next;
		protected System.Windows.Forms.LinkLabel linkLabel_Cancel;
		private System.Windows.Forms.Panel panel_Top;
		private System.Windows.Forms.Panel panel_Steps;
		private System.Windows.Forms.PictureBox pictureBox_ProductLogo;
		private IPLabel label_Heading;

		public Dlg_Template()
		{
			// Mono's Form finalizer detaches the page from its owner and lays out the owner's
			// controls after their fonts were finalized, which ends the process; a page that its
			// caller never disposes is left out of finalization (Dispose still works in full).
			GC.SuppressFinalize(this);
			InitializeComponent();

			this.m_strWindowTitle = "";
			this.m_strDlgInstanceID = "";
			this.m_strProductLogo = "";
			this.m_strInstallSteps = "";
			this.m_strHighlightedStep = "";
			this.m_strHeading = "";
			this.m_strNextButtonCaption = "";
			this.m_strBackButtonCaption = "";
			this.m_strCancelButtonCaption = "";
			this.m_bDisableNextButton = false;
			this.m_bDisableBackButton = false;
			this.m_bDisableCancelButton = false;
			this.m_bHideBackButton = false;
			this.m_bHideCancelButton = false;
			this.m_strMsgBoxTitle_FormClosing = "Exit Setup";
			this.m_strMsg_FormClosing = "Are you sure you want to cancel the installation?";
			this.m_strMsgBoxTitle_UsernameNonASCII = "User Name";
			this.m_strMsg_UsernameNonASCII = "";
			this.m_strMsgBoxTitle_PasswordNonASCII = "Password";
			this.m_strMsg_PasswordNonASCII = "";
			this.m_strMsgBoxTitle_PasswordsDontMatch = "Password";
			this.m_strMsg_PasswordsDontMatch = "The passwords do not match.";
			this.m_strErrorMsg = "";
			this.m_bConfirmDlgClosing = true;
		}

		/// <summary>
		/// Applies the template fields: window title, heading, steps, logo, button captions where
		/// one is given, and the disable and hide flags.
		/// </summary>
		public void InitTemplateDialogInstance()
		{
			this.Text = m_strWindowTitle;
			label_Heading.Text = m_strHeading;

			// A blank placeholder stands where the product's logo goes.
			if (m_strProductLogo.Length > 0)
				pictureBox_ProductLogo.Image = new Bitmap(150, 60);

			panel_Steps.Controls.Clear();
			int iTop = 10;
			foreach (string strStep in m_strInstallSteps.Split(new char[] { cInstallStepsSeparator }, StringSplitOptions.RemoveEmptyEntries))
			{
				IPLabel label_Step = new IPLabel();
				label_Step.CSSClass = (strStep == m_strHighlightedStep) ? "font12 bold" : "font12 colormain";
				if (strStep == m_strHighlightedStep)
					label_Step.ForeColor = Color.FromArgb(0, 123, 137);
				label_Step.Location = new Point(15, iTop);
				label_Step.Size = new Size(190, 20);
				label_Step.Text = strStep;
				panel_Steps.Controls.Add(label_Step);
				iTop += 28;
			}

			if (m_strNextButtonCaption.Length > 0)
				button_Next.Text = m_strNextButtonCaption;
			if (m_strBackButtonCaption.Length > 0)
				button_Back.Text = m_strBackButtonCaption;
			if (m_strCancelButtonCaption.Length > 0)
				linkLabel_Cancel.Text = m_strCancelButtonCaption;

			button_Next.Enabled = !m_bDisableNextButton;
			button_Back.Enabled = !m_bDisableBackButton;
			linkLabel_Cancel.Enabled = !m_bDisableCancelButton;
			button_Back.Visible = !m_bHideBackButton;
			linkLabel_Cancel.Visible = !m_bHideCancelButton;
		}

		/// <summary>
		/// For the credential pages: shows the template's message and returns false when the user
		/// name or password holds a character outside ASCII (while that message is set) or the
		/// confirmation differs from the password. Pass null for what a page does not have.
		/// </summary>
		protected bool Helper_CheckCredentials(string strUsername, string strPassword, string strPasswordConfirm)
		{
			if ((strUsername != null) && (m_strMsg_UsernameNonASCII.Length > 0) && !Helper_IsASCII(strUsername))
			{
				MessageBox.Show(this, m_strMsg_UsernameNonASCII, m_strMsgBoxTitle_UsernameNonASCII, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if ((strPassword != null) && (m_strMsg_PasswordNonASCII.Length > 0) && !Helper_IsASCII(strPassword))
			{
				MessageBox.Show(this, m_strMsg_PasswordNonASCII, m_strMsgBoxTitle_PasswordNonASCII, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if ((strPasswordConfirm != null) && (strPasswordConfirm != strPassword))
			{
				MessageBox.Show(this, m_strMsg_PasswordsDontMatch, m_strMsgBoxTitle_PasswordsDontMatch, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sets a text box's maximum length from an option string when it holds a positive number;
		/// anything else leaves the box as it is.
		/// </summary>
		protected static void Helper_SetMaxLength(TextBox textBox, string strMaxLength)
		{
			int iMaxLength;
			if (Int32.TryParse(strMaxLength, out iMaxLength) && (iMaxLength > 0))
				textBox.MaxLength = iMaxLength;
		}

		/// <summary>
		/// Opens the folder chooser at the box's folder; OK puts the chosen folder in the box.
		/// </summary>
		protected static void Helper_BrowseFolder(IWin32Window owner, TextBox textBox)
		{
			using (FolderBrowserDialog dlgFolder = new FolderBrowserDialog())
			{
				dlgFolder.SelectedPath = textBox.Text;
				if (dlgFolder.ShowDialog(owner) == DialogResult.OK)
					textBox.Text = dlgFolder.SelectedPath;
			}
		}

		/// <summary>
		/// Lets the user pick a file, starting at the box's file; the filter applies when given.
		/// </summary>
		protected static void Helper_BrowseFile(IWin32Window owner, TextBox textBox, string strFilter)
		{
			using (OpenFileDialog dlgOpen = new OpenFileDialog())
			{
				if (strFilter.Length > 0)
					dlgOpen.Filter = strFilter;
				dlgOpen.FileName = textBox.Text;
				if (dlgOpen.ShowDialog(owner) == DialogResult.OK)
					textBox.Text = dlgOpen.FileName;
			}
		}

		/// <summary>
		/// Fills the drop-down with ID and caption pairs, showing the captions, and selects the
		/// item of strSelectedID; with no such item nothing is selected.
		/// </summary>
		protected static void Helper_FillComboBox(ComboBox comboBox, IEnumerable<KeyValuePair<string, string>> items, string strSelectedID)
		{
			comboBox.DisplayMember = "Value";
			comboBox.Items.Clear();
			foreach (KeyValuePair<string, string> item in items)
			{
				int iIndex = comboBox.Items.Add(item);
				if ((item.Key == strSelectedID) && (comboBox.SelectedIndex < 0))
					comboBox.SelectedIndex = iIndex;
			}
		}

		/// <summary>
		/// The ID of the selected item, "" when nothing is selected.
		/// </summary>
		protected static string Helper_GetSelectedID(ComboBox comboBox)
		{
			if (comboBox.SelectedItem == null)
				return "";
			return ((KeyValuePair<string, string>)comboBox.SelectedItem).Key;
		}

		/// <summary>
		/// Fills the panel with a check box for each (ID, caption) item, one under the other,
		/// checked where its ID stands in strSelectedIDs ("|id|id|").
		/// </summary>
		protected static void Helper_AddCheckBoxes(Panel panel, IEnumerable<KeyValuePair<string, string>> items, string strSelectedIDs)
		{
			panel.Controls.Clear();
			int iTop = 0;
			foreach (KeyValuePair<string, string> item in items)
			{
				IPCheckBox checkBox_Item = new IPCheckBox();
				checkBox_Item.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
				checkBox_Item.ForeColor = Color.FromArgb(79, 80, 81);
				checkBox_Item.Location = new Point(0, iTop);
				checkBox_Item.Size = new Size(490, 22);
				checkBox_Item.Name = "checkBox_" + item.Key;
				checkBox_Item.Tag = item.Key;
				checkBox_Item.Text = item.Value;
				checkBox_Item.Checked = strSelectedIDs.Contains("|" + item.Key + "|");
				panel.Controls.Add(checkBox_Item);
				iTop += 25;
			}
		}

		/// <summary>
		/// The (ID, name) items of a products-info string, for Helper_AddCheckBoxes.
		/// </summary>
		protected static IEnumerable<KeyValuePair<string, string>> Helper_ProductsInfoItems(string strProductsInfo)
		{
			foreach (Dictionary<string, string> dictProduct in DlgDownloadAndInstallConsts.Helper_ParseProductsInfo(strProductsInfo))
				yield return new KeyValuePair<string, string>(dictProduct[DlgDownloadAndInstallConsts.PRODUCT_INFO_ID], dictProduct[DlgDownloadAndInstallConsts.PRODUCT_INFO_NAME]);
		}

		/// <summary>
		/// The IDs of the panel's checked boxes as "|id|id|", "" when none is checked.
		/// </summary>
		protected static string Helper_GetCheckedIDs(Panel panel)
		{
			string strIDs = "";
			foreach (CheckBox checkBox_Item in panel.Controls)
			{
				if (checkBox_Item.Checked)
					strIDs += "|" + checkBox_Item.Tag;
			}
			return (strIDs.Length > 0) ? strIDs + "|" : "";
		}

		private static bool Helper_IsASCII(string strText)
		{
			foreach (char ch in strText)
			{
				if (ch > 127)
					return false;
			}
			return true;
		}

		//
		// Event handlers
		//

		private void button_Next_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void button_Back_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Ignore;
		}

		private void linkLabel_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Cancel and the close box ask first while m_bConfirmDlgClosing holds; "No" keeps the page
		/// open. The pages' own FormClosing handlers run after this. On .NET Framework a modal page
		/// closed by setting DialogResult gets CloseReason.None, so Cancel is told by its result.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (m_bConfirmDlgClosing && ((this.DialogResult == DialogResult.Cancel) ||
				((e.CloseReason == CloseReason.UserClosing) && (this.DialogResult == DialogResult.None))))
			{
				if (MessageBox.Show(this, m_strMsg_FormClosing, m_strMsgBoxTitle_FormClosing, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					e.Cancel = true;
					this.DialogResult = DialogResult.None;
				}
				else
				{
					this.DialogResult = DialogResult.Cancel;
				}
			}
			base.OnFormClosing(e);
		}

		/// <summary>
		/// Mono keeps the message boxes and file dialogs a page opened attached to it, and their
		/// finalizer lays out the page after its fonts were finalized, which ends the process; they
		/// are let go when the page closes.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (Form formOwned in this.OwnedForms)
				formOwned.Owner = null;
			base.OnFormClosed(e);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.button_Back = new System.Windows.Forms.Button();
			this.button_Next = new System.Windows.Forms.Button();
			this.linkLabel_Cancel = new System.Windows.Forms.LinkLabel();
			this.panel_Top = new System.Windows.Forms.Panel();
			this.panel_Steps = new System.Windows.Forms.Panel();
			this.pictureBox_ProductLogo = new System.Windows.Forms.PictureBox();
			this.label_Heading = new IPLabel();
			this.panel_Top.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Top
			// 
			this.panel_Top.BackColor = System.Drawing.Color.White;
			this.panel_Top.Controls.Add(this.label_Heading);
			this.panel_Top.Controls.Add(this.pictureBox_ProductLogo);
			this.panel_Top.Location = new System.Drawing.Point(0, 0);
			this.panel_Top.Name = "panel_Top";
			this.panel_Top.Size = new System.Drawing.Size(758, 110);
			this.panel_Top.TabIndex = 100;
			// 
			// pictureBox_ProductLogo
			// 
			this.pictureBox_ProductLogo.Location = new System.Drawing.Point(20, 25);
			this.pictureBox_ProductLogo.Name = "pictureBox_ProductLogo";
			this.pictureBox_ProductLogo.Size = new System.Drawing.Size(150, 60);
			this.pictureBox_ProductLogo.TabStop = false;
			// 
			// label_Heading
			// 
			this.label_Heading.CSSClass = "font14 colormain bold";
			this.label_Heading.Location = new System.Drawing.Point(225, 30);
			this.label_Heading.Name = "label_Heading";
			this.label_Heading.Size = new System.Drawing.Size(513, 60);
			this.label_Heading.VerticalTextAlign = IPLabel.TextAlign.middle;
			// 
			// panel_Steps
			// 
			this.panel_Steps.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.panel_Steps.Location = new System.Drawing.Point(0, 110);
			this.panel_Steps.Name = "panel_Steps";
			this.panel_Steps.Size = new System.Drawing.Size(210, 385);
			this.panel_Steps.TabIndex = 101;
			// 
			// button_Back
			// 
			this.button_Back.BackColor = System.Drawing.Color.White;
			this.button_Back.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Back.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Back.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Back.Location = new System.Drawing.Point(508, 513);
			this.button_Back.Name = "button_Back";
			this.button_Back.Size = new System.Drawing.Size(110, 30);
			this.button_Back.TabIndex = 90;
			this.button_Back.Text = "< Back";
			this.button_Back.UseVisualStyleBackColor = false;
			this.button_Back.Click += new System.EventHandler(this.button_Back_Click);
			// 
			// button_Next
			// 
			this.button_Next.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.button_Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Next.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Next.ForeColor = System.Drawing.Color.White;
			this.button_Next.Location = new System.Drawing.Point(628, 513);
			this.button_Next.Name = "button_Next";
			this.button_Next.Size = new System.Drawing.Size(110, 30);
			this.button_Next.TabIndex = 91;
			this.button_Next.Text = "Next >";
			this.button_Next.UseVisualStyleBackColor = false;
			this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
			// 
			// linkLabel_Cancel
			// 
			this.linkLabel_Cancel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.linkLabel_Cancel.LinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.linkLabel_Cancel.Location = new System.Drawing.Point(225, 520);
			this.linkLabel_Cancel.Name = "linkLabel_Cancel";
			this.linkLabel_Cancel.Size = new System.Drawing.Size(150, 20);
			this.linkLabel_Cancel.TabIndex = 92;
			this.linkLabel_Cancel.TabStop = true;
			this.linkLabel_Cancel.Text = "Cancel";
			this.linkLabel_Cancel.Click += new System.EventHandler(this.linkLabel_Cancel_Click);
			// 
			// Dlg_Template
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.linkLabel_Cancel);
			this.Controls.Add(this.button_Next);
			this.Controls.Add(this.button_Back);
			this.Controls.Add(this.panel_Steps);
			this.Controls.Add(this.panel_Top);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Dlg_Template";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.panel_Top.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
