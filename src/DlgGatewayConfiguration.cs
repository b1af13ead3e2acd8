/*
 * Collects the gateway's certificate and network settings on one wizard page. The caller fills the
 * public caption and data fields, then calls InitDialogInstance, which copies them into the
 * controls. The user edits the page, and the FormClosing handler copies the controls back into the
 * user input fields, which the caller reads once the page has closed. Browse fills the certificate
 * path box through a template helper, using the filter field. The public fields are the only state
 * shared between caller and page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page for the gateway: a certificate group with three options (an existing
	/// certificate file with Browse and its password, a self-signed certificate, no changes) and
	/// an interface group with a drop-down of m_listInterfaces and a port box. m_strInterface
	/// picks an item and receives the user's choice ("" for none).
	/// </summary>
	public class DlgGatewayConfiguration : Dlg_Template
	{
		/// <summary>
		/// Names the three certificate radio buttons; each value maps to one button, both when the
		/// page opens and when it closes.
		/// </summary>
		public enum SelectedOption
		{
			Existing,
			SelfSigned,
			NoChanges,
		}

		public string m_strExplanation;
		public string m_strCertOptionsCaption;
		public string m_strExistingCertOptionCaption;
		/// <summary>
		/// Kept as text and handed to Helper_SetMaxLength with the path box; m_strPortMaxLength
		/// goes to the same helper with the port box.
		/// </summary>
		public string m_strExistingCertTextboxMaxLength;
		public string m_strExistingCertBrowseFilter;
		public string m_strBrowseButtonCaption;
		public string m_strExistingCertPasswordCaption;
		public string m_strSelfSignedCertOptionCaption;
		public string m_strSelfSignedCertOptionDescription;
		public string m_strNoChangesOptionCaption;
		public string m_strInterfaceOptionsCaption;
		public string m_strInterfaceCaption;
		/// <summary>
		/// Shown in the interface drop-down in list order; m_strInterface must match one entry
		/// exactly for that entry to be preselected.
		/// </summary>
		public List<string> m_listInterfaces;
		public string m_strPortCaption;
		public string m_strPortMaxLength;

		// User input data
		public SelectedOption m_eSelectedOption;
		/// <summary>
		/// Set these before InitDialogInstance to prefill the controls, and read them after the
		/// page closes to get the user's entries.
		/// </summary>
		public string m_strExistingCertFile;
		public string m_strExistingCertPassword;
		public string m_strInterface;
		public string m_strPort;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.GroupBox groupBox_CertOptions;
		private IPRadioButton radioButton_Existing;
		private IPTextBox textBox_ExistingCertFile;
		private System.Windows.Forms.Button button_Browse;
		private IPLabel label_ExistingCertPassword;
		private IPTextBox textBox_ExistingCertPassword;
		private IPRadioButton radioButton_SelfSigned;
		private IPLabel label_SelfSignedDescription;
		private IPRadioButton radioButton_NoChanges;
		private System.Windows.Forms.GroupBox groupBox_Interface;
		private IPLabel label_Interface;
		private System.Windows.Forms.ComboBox comboBox_Interface;
		private IPLabel label_Port;
		private IPTextBox textBox_Port;

		/// <summary>
		/// The controls are built first so InitDialogInstance can fill them. Every string starts
		/// empty, so captions left unset keep the designer text and values left unset leave the
		/// boxes blank; the option starts at NoChanges.
		/// </summary>
		public DlgGatewayConfiguration()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strCertOptionsCaption = "";
			this.m_strExistingCertOptionCaption = "";
			this.m_strExistingCertTextboxMaxLength = "";
			this.m_strExistingCertBrowseFilter = "";
			this.m_strBrowseButtonCaption = "";
			this.m_strExistingCertPasswordCaption = "";
			this.m_strSelfSignedCertOptionCaption = "";
			this.m_strSelfSignedCertOptionDescription = "";
			this.m_strNoChangesOptionCaption = "";
			this.m_strInterfaceOptionsCaption = "";
			this.m_strInterfaceCaption = "";
			this.m_listInterfaces = new List<string>();
			this.m_strPortCaption = "";
			this.m_strPortMaxLength = "";
			this.m_eSelectedOption = SelectedOption.NoChanges;
			this.m_strExistingCertFile = "";
			this.m_strExistingCertPassword = "";
			this.m_strInterface = "";
			this.m_strPort = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Empty captions keep
		/// the designer text. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			// The template's setup runs before this page's own controls are filled.
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			// Each caption check below keeps the designer text when its field is empty; the
			// explanation and the self-signed description are assigned whatever they hold, so they
			// are blank unless set.
			if (m_strCertOptionsCaption.Length > 0)
				groupBox_CertOptions.Text = m_strCertOptionsCaption;
			if (m_strExistingCertOptionCaption.Length > 0)
				radioButton_Existing.Text = m_strExistingCertOptionCaption;
			Helper_SetMaxLength(textBox_ExistingCertFile, m_strExistingCertTextboxMaxLength);
			textBox_ExistingCertFile.Text = m_strExistingCertFile;
			if (m_strBrowseButtonCaption.Length > 0)
				button_Browse.Text = m_strBrowseButtonCaption;
			if (m_strExistingCertPasswordCaption.Length > 0)
				label_ExistingCertPassword.Text = m_strExistingCertPasswordCaption;
			textBox_ExistingCertPassword.Text = m_strExistingCertPassword;
			if (m_strSelfSignedCertOptionCaption.Length > 0)
				radioButton_SelfSigned.Text = m_strSelfSignedCertOptionCaption;
			label_SelfSignedDescription.Text = m_strSelfSignedCertOptionDescription;
			if (m_strNoChangesOptionCaption.Length > 0)
				radioButton_NoChanges.Text = m_strNoChangesOptionCaption;

			// For each of the three enum values exactly one of these comparisons is true, so
			// exactly one button starts checked.
			radioButton_Existing.Checked = (m_eSelectedOption == SelectedOption.Existing);
			radioButton_SelfSigned.Checked = (m_eSelectedOption == SelectedOption.SelfSigned);
			radioButton_NoChanges.Checked = (m_eSelectedOption == SelectedOption.NoChanges);

			if (m_strInterfaceOptionsCaption.Length > 0)
				groupBox_Interface.Text = m_strInterfaceOptionsCaption;
			if (m_strInterfaceCaption.Length > 0)
				label_Interface.Text = m_strInterfaceCaption;
			// Clearing first stops a repeated call from adding the items twice.
			comboBox_Interface.Items.Clear();
			comboBox_Interface.Items.AddRange(m_listInterfaces.ToArray());
			// IndexOf is an exact, case-sensitive match. With the list {"A","B"} and
			// m_strInterface "B" the index is 1; with "" or "b" it is -1, which leaves nothing
			// selected.
			comboBox_Interface.SelectedIndex = m_listInterfaces.IndexOf(m_strInterface);

			if (m_strPortCaption.Length > 0)
				label_Port.Text = m_strPortCaption;
			Helper_SetMaxLength(textBox_Port, m_strPortMaxLength);
			textBox_Port.Text = m_strPort;

			return iRet;
		}

		private void button_Browse_Click(object sender, EventArgs e)
		{
			// The page is passed as owner, together with the path box to fill and the filter
			// string.
			Helper_BrowseFile(this, textBox_ExistingCertFile, m_strExistingCertBrowseFilter);
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back hand back the entries too.
		/// </summary>
		private void DlgGatewayConfiguration_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Existing is tested first, then SelfSigned; any other state, including no checked
			// button, becomes NoChanges.
			if (radioButton_Existing.Checked)
				m_eSelectedOption = SelectedOption.Existing;
			else if (radioButton_SelfSigned.Checked)
				m_eSelectedOption = SelectedOption.SelfSigned;
			else
				m_eSelectedOption = SelectedOption.NoChanges;
			m_strExistingCertFile = textBox_ExistingCertFile.Text;
			m_strExistingCertPassword = textBox_ExistingCertPassword.Text;
			// With nothing selected, SelectedItem is null and Convert.ToString returns "", so
			// m_strInterface becomes "" rather than null.
			m_strInterface = Convert.ToString(comboBox_Interface.SelectedItem);
			m_strPort = textBox_Port.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only when disposing is true and the container exists; the
			// base disposal runs in every case.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.groupBox_CertOptions = new System.Windows.Forms.GroupBox();
			this.radioButton_Existing = new IPRadioButton();
			this.textBox_ExistingCertFile = new IPTextBox();
			this.button_Browse = new System.Windows.Forms.Button();
			this.label_ExistingCertPassword = new IPLabel();
			this.textBox_ExistingCertPassword = new IPTextBox();
			this.radioButton_SelfSigned = new IPRadioButton();
			this.label_SelfSignedDescription = new IPLabel();
			this.radioButton_NoChanges = new IPRadioButton();
			this.groupBox_Interface = new System.Windows.Forms.GroupBox();
			this.label_Interface = new IPLabel();
			this.comboBox_Interface = new System.Windows.Forms.ComboBox();
			this.label_Port = new IPLabel();
			this.textBox_Port = new IPTextBox();
			this.groupBox_CertOptions.SuspendLayout();
			this.groupBox_Interface.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_Back
			// 
			this.button_Back.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Back.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Back.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			// 
			// button_Next
			// 
			this.button_Next.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.button_Next.FlatAppearance.BorderSize = 0;
			this.button_Next.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			this.button_Next.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 113);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 35);
			this.label_Explanation.TabIndex = 28;
			// 
			// groupBox_CertOptions
			// 
			this.groupBox_CertOptions.Controls.Add(this.radioButton_NoChanges);
			this.groupBox_CertOptions.Controls.Add(this.label_SelfSignedDescription);
			this.groupBox_CertOptions.Controls.Add(this.radioButton_SelfSigned);
			this.groupBox_CertOptions.Controls.Add(this.textBox_ExistingCertPassword);
			this.groupBox_CertOptions.Controls.Add(this.label_ExistingCertPassword);
			this.groupBox_CertOptions.Controls.Add(this.button_Browse);
			this.groupBox_CertOptions.Controls.Add(this.textBox_ExistingCertFile);
			this.groupBox_CertOptions.Controls.Add(this.radioButton_Existing);
			this.groupBox_CertOptions.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.groupBox_CertOptions.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.groupBox_CertOptions.Location = new System.Drawing.Point(225, 150);
			this.groupBox_CertOptions.Name = "groupBox_CertOptions";
			this.groupBox_CertOptions.Size = new System.Drawing.Size(513, 225);
			this.groupBox_CertOptions.TabIndex = 4;
			this.groupBox_CertOptions.TabStop = false;
			this.groupBox_CertOptions.Text = "Certificate";
			// 
			// radioButton_Existing
			// 
			this.radioButton_Existing.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_Existing.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Existing.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Existing.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Existing.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Existing.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Existing.IPUseCustom = false;
			this.radioButton_Existing.Location = new System.Drawing.Point(15, 22);
			this.radioButton_Existing.Name = "radioButton_Existing";
			this.radioButton_Existing.Size = new System.Drawing.Size(480, 20);
			this.radioButton_Existing.TabIndex = 0;
			this.radioButton_Existing.TabStop = true;
			this.radioButton_Existing.Text = "Use an existing certificate";
			this.radioButton_Existing.UseVisualStyleBackColor = true;
			// 
			// textBox_ExistingCertFile
			// 
			this.textBox_ExistingCertFile.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_ExistingCertFile.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_ExistingCertFile.IPUseCustom = false;
			this.textBox_ExistingCertFile.Location = new System.Drawing.Point(35, 47);
			this.textBox_ExistingCertFile.MaxLength = 255;
			this.textBox_ExistingCertFile.Name = "textBox_ExistingCertFile";
			this.textBox_ExistingCertFile.Size = new System.Drawing.Size(340, 21);
			this.textBox_ExistingCertFile.TabIndex = 1;
			// 
			// button_Browse
			// 
			this.button_Browse.BackColor = System.Drawing.Color.White;
			this.button_Browse.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Browse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Browse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Browse.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Browse.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Browse.Location = new System.Drawing.Point(385, 45);
			this.button_Browse.Name = "button_Browse";
			this.button_Browse.Size = new System.Drawing.Size(110, 25);
			this.button_Browse.TabIndex = 2;
			this.button_Browse.Text = "Browse...";
			this.button_Browse.UseVisualStyleBackColor = false;
			this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
			// 
			// label_ExistingCertPassword
			// 
			this.label_ExistingCertPassword.CSSClass = "font12 colormain";
			this.label_ExistingCertPassword.Location = new System.Drawing.Point(35, 74);
			this.label_ExistingCertPassword.Name = "label_ExistingCertPassword";
			this.label_ExistingCertPassword.Size = new System.Drawing.Size(340, 15);
			this.label_ExistingCertPassword.TabIndex = 10;
			this.label_ExistingCertPassword.Text = "Password:";
			this.label_ExistingCertPassword.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_ExistingCertPassword
			// 
			this.textBox_ExistingCertPassword.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_ExistingCertPassword.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_ExistingCertPassword.IPUseCustom = false;
			this.textBox_ExistingCertPassword.Location = new System.Drawing.Point(35, 91);
			this.textBox_ExistingCertPassword.MaxLength = 255;
			this.textBox_ExistingCertPassword.Name = "textBox_ExistingCertPassword";
			this.textBox_ExistingCertPassword.PasswordChar = '*';
			this.textBox_ExistingCertPassword.Size = new System.Drawing.Size(340, 21);
			this.textBox_ExistingCertPassword.TabIndex = 3;
			// 
			// radioButton_SelfSigned
			// 
			this.radioButton_SelfSigned.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_SelfSigned.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_SelfSigned.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_SelfSigned.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_SelfSigned.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_SelfSigned.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_SelfSigned.IPUseCustom = false;
			this.radioButton_SelfSigned.Location = new System.Drawing.Point(15, 122);
			this.radioButton_SelfSigned.Name = "radioButton_SelfSigned";
			this.radioButton_SelfSigned.Size = new System.Drawing.Size(480, 20);
			this.radioButton_SelfSigned.TabIndex = 4;
			this.radioButton_SelfSigned.TabStop = true;
			this.radioButton_SelfSigned.Text = "Create a self-signed certificate";
			this.radioButton_SelfSigned.UseVisualStyleBackColor = true;
			// 
			// label_SelfSignedDescription
			// 
			this.label_SelfSignedDescription.CSSClass = "font12 colormain";
			this.label_SelfSignedDescription.Location = new System.Drawing.Point(35, 145);
			this.label_SelfSignedDescription.Name = "label_SelfSignedDescription";
			this.label_SelfSignedDescription.Size = new System.Drawing.Size(460, 35);
			this.label_SelfSignedDescription.TabIndex = 11;
			// 
			// radioButton_NoChanges
			// 
			this.radioButton_NoChanges.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_NoChanges.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_NoChanges.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_NoChanges.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_NoChanges.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_NoChanges.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_NoChanges.IPUseCustom = false;
			this.radioButton_NoChanges.Location = new System.Drawing.Point(15, 190);
			this.radioButton_NoChanges.Name = "radioButton_NoChanges";
			this.radioButton_NoChanges.Size = new System.Drawing.Size(480, 20);
			this.radioButton_NoChanges.TabIndex = 5;
			this.radioButton_NoChanges.TabStop = true;
			this.radioButton_NoChanges.Text = "Make no changes";
			this.radioButton_NoChanges.UseVisualStyleBackColor = true;
			// 
			// groupBox_Interface
			// 
			this.groupBox_Interface.Controls.Add(this.textBox_Port);
			this.groupBox_Interface.Controls.Add(this.label_Port);
			this.groupBox_Interface.Controls.Add(this.comboBox_Interface);
			this.groupBox_Interface.Controls.Add(this.label_Interface);
			this.groupBox_Interface.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.groupBox_Interface.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.groupBox_Interface.Location = new System.Drawing.Point(225, 385);
			this.groupBox_Interface.Name = "groupBox_Interface";
			this.groupBox_Interface.Size = new System.Drawing.Size(513, 75);
			this.groupBox_Interface.TabIndex = 5;
			this.groupBox_Interface.TabStop = false;
			this.groupBox_Interface.Text = "Interface";
			// 
			// label_Interface
			// 
			this.label_Interface.CSSClass = "font12 colormain";
			this.label_Interface.Location = new System.Drawing.Point(15, 22);
			this.label_Interface.Name = "label_Interface";
			this.label_Interface.Size = new System.Drawing.Size(300, 15);
			this.label_Interface.TabIndex = 10;
			this.label_Interface.Text = "Interface:";
			this.label_Interface.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// comboBox_Interface
			// 
			this.comboBox_Interface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Interface.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_Interface.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_Interface.FormattingEnabled = true;
			this.comboBox_Interface.Location = new System.Drawing.Point(15, 39);
			this.comboBox_Interface.Name = "comboBox_Interface";
			this.comboBox_Interface.Size = new System.Drawing.Size(300, 21);
			this.comboBox_Interface.TabIndex = 0;
			// 
			// label_Port
			// 
			this.label_Port.CSSClass = "font12 colormain";
			this.label_Port.Location = new System.Drawing.Point(335, 22);
			this.label_Port.Name = "label_Port";
			this.label_Port.Size = new System.Drawing.Size(100, 15);
			this.label_Port.TabIndex = 11;
			this.label_Port.Text = "Port:";
			this.label_Port.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Port
			// 
			this.textBox_Port.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Port.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Port.IPUseCustom = false;
			this.textBox_Port.Location = new System.Drawing.Point(335, 39);
			this.textBox_Port.MaxLength = 5;
			this.textBox_Port.Name = "textBox_Port";
			this.textBox_Port.Size = new System.Drawing.Size(80, 21);
			this.textBox_Port.TabIndex = 1;
			// 
			// DlgGatewayConfiguration
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.groupBox_Interface);
			this.Controls.Add(this.groupBox_CertOptions);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgGatewayConfiguration";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgGatewayConfiguration_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.groupBox_CertOptions, 0);
			this.Controls.SetChildIndex(this.groupBox_Interface, 0);
			this.groupBox_CertOptions.ResumeLayout(false);
			this.groupBox_CertOptions.PerformLayout();
			this.groupBox_Interface.ResumeLayout(false);
			this.groupBox_Interface.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
