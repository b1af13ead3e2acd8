/*
 * Shows a trial-registration form and moves data between the public fields and its controls in two
 * passes. InitDialogInstance copies captions, earlier entries and list contents into the controls,
 * and the FormClosing handler copies the controls back into the same user-input fields. Because
 * those fields are both input and output, a caller that shows the page again gets the user's
 * earlier entries filled in. The five drop-downs share one path: each option string is parsed by
 * DlgFunctions.Helper_ProcessDlgInitData and passed, with its selected ID, to Helper_FillComboBox.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page collecting the trial registration: a check box for having a serial number
	/// already, name, e-mail, phone and company boxes, and drop-downs for country, state,
	/// province, reseller type and number of devices. Each drop-down's items info is one option
	/// string of ID=Caption pairs ("US=United States|CA=Canada"), listed in that order; the
	/// m_strSelected*ID fields pick an item and receive the user's choice ("" for none).
	/// </summary>
	public class DlgEvalRegistration : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strInputFormHeading;
		public string m_strCaption_HaveSerial;
		public string m_strCaption_FirstName;
		public string m_strCaption_LastName;
		public string m_strCaption_Email;
		public string m_strCaption_Phone;
		public string m_strCaption_Company;
		public string m_strItemsInfo_Countries;
		public string m_strItemsInfo_States;
		public string m_strItemsInfo_Provinces;
		public string m_strItemsInfo_ResellerTypes;
		public string m_strItemsInfo_NumberOfDevices;

		// User input data
		public bool m_bHaveSerial;
		/// <summary>
		/// These fill the text boxes when the page opens and hold the typed text after it closes.
		/// </summary>
		public string m_strFirstName;
		public string m_strLastName;
		public string m_strEmail;
		public string m_strPhone;
		public string m_strCompany;
		public string m_strSelectedCountryID;
		public string m_strSelectedStateID;
		public string m_strSelectedProvinceID;
		public string m_strSelectedResellerTypeID;
		public string m_strSelectedNumberOfDevicesID;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_InputFormHeading;
		/// <summary>
		/// Tab order runs from the check box (4) through the text boxes (5 to 9) to the drop-downs
		/// (10 to 14), taking each row left then right before moving down.
		/// </summary>
		private IPCheckBox checkBox_HaveSerial;
		private IPLabel label_FirstName;
		/// <summary>
		/// The text boxes limit typing to 255 characters, so the entries returned through the
		/// fields stay within that length unless longer text was filled in beforehand.
		/// </summary>
		private IPTextBox textBox_FirstName;
		private IPLabel label_LastName;
		private IPTextBox textBox_LastName;
		private IPLabel label_Email;
		private IPTextBox textBox_Email;
		private IPLabel label_Phone;
		private IPTextBox textBox_Phone;
		private IPLabel label_Company;
		private IPTextBox textBox_Company;
		private IPLabel label_Country;
		/// <summary>
		/// Every drop-down uses the DropDownList style, so the user can only pick a listed item and
		/// cannot type one.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBox_Country;
		private IPLabel label_State;
		private System.Windows.Forms.ComboBox comboBox_State;
		private IPLabel label_Province;
		private System.Windows.Forms.ComboBox comboBox_Province;
		private IPLabel label_ResellerType;
		private System.Windows.Forms.ComboBox comboBox_ResellerType;
		private IPLabel label_NumberOfDevices;
		private System.Windows.Forms.ComboBox comboBox_NumberOfDevices;

		public DlgEvalRegistration()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strInputFormHeading = "";
			this.m_strCaption_HaveSerial = "";
			this.m_strCaption_FirstName = "";
			this.m_strCaption_LastName = "";
			this.m_strCaption_Email = "";
			this.m_strCaption_Phone = "";
			this.m_strCaption_Company = "";
			this.m_strItemsInfo_Countries = "";
			this.m_strItemsInfo_States = "";
			this.m_strItemsInfo_Provinces = "";
			this.m_strItemsInfo_ResellerTypes = "";
			this.m_strItemsInfo_NumberOfDevices = "";
			this.m_bHaveSerial = false;
			this.m_strFirstName = "";
			this.m_strLastName = "";
			this.m_strEmail = "";
			this.m_strPhone = "";
			this.m_strCompany = "";
			this.m_strSelectedCountryID = "";
			this.m_strSelectedStateID = "";
			this.m_strSelectedProvinceID = "";
			this.m_strSelectedResellerTypeID = "";
			this.m_strSelectedNumberOfDevicesID = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Empty captions keep
		/// the designer text. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			// These two labels are always overwritten, so an empty field blanks them; the captions
			// below are applied only when non-empty.
			label_Explanation.Text = m_strExplanation;
			label_InputFormHeading.Text = m_strInputFormHeading;

			if (m_strCaption_HaveSerial.Length > 0)
				checkBox_HaveSerial.Text = m_strCaption_HaveSerial;
			checkBox_HaveSerial.Checked = m_bHaveSerial;

			if (m_strCaption_FirstName.Length > 0)
				label_FirstName.Text = m_strCaption_FirstName;
			if (m_strCaption_LastName.Length > 0)
				label_LastName.Text = m_strCaption_LastName;
			if (m_strCaption_Email.Length > 0)
				label_Email.Text = m_strCaption_Email;
			if (m_strCaption_Phone.Length > 0)
				label_Phone.Text = m_strCaption_Phone;
			if (m_strCaption_Company.Length > 0)
				label_Company.Text = m_strCaption_Company;

			// Written unconditionally, so each box shows exactly the field's value, including an
			// empty one.
			textBox_FirstName.Text = m_strFirstName;
			textBox_LastName.Text = m_strLastName;
			textBox_Email.Text = m_strEmail;
			textBox_Phone.Text = m_strPhone;
			textBox_Company.Text = m_strCompany;

			// The five calls are independent; nothing here ties the state or province list to the
			// chosen country.
			Helper_FillList(comboBox_Country, m_strItemsInfo_Countries, m_strSelectedCountryID);
			Helper_FillList(comboBox_State, m_strItemsInfo_States, m_strSelectedStateID);
			Helper_FillList(comboBox_Province, m_strItemsInfo_Provinces, m_strSelectedProvinceID);
			Helper_FillList(comboBox_ResellerType, m_strItemsInfo_ResellerTypes, m_strSelectedResellerTypeID);
			Helper_FillList(comboBox_NumberOfDevices, m_strItemsInfo_NumberOfDevices, m_strSelectedNumberOfDevicesID);

			return iRet;
		}

		private static void Helper_FillList(ComboBox comboBox, string strItemsInfo, string strSelectedID)
		{
			int iNumDuplicate = 0;
			// The parser's duplicate count is not used; the parsed map goes straight to the
			// combo-box filler together with the ID to select.
			Helper_FillComboBox(comboBox, DlgFunctions.Helper_ProcessDlgInitData(strItemsInfo, ref iNumDuplicate), strSelectedID);
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel and Back hand back the entries too.
		/// </summary>
		private void DlgEvalRegistration_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Reads every control back whatever the DialogResult, with no checks, so empty or
			// partly filled entries are returned as they stand.
			m_bHaveSerial = checkBox_HaveSerial.Checked;
			m_strFirstName = textBox_FirstName.Text;
			m_strLastName = textBox_LastName.Text;
			m_strEmail = textBox_Email.Text;
			m_strPhone = textBox_Phone.Text;
			m_strCompany = textBox_Company.Text;
			m_strSelectedCountryID = Helper_GetSelectedID(comboBox_Country);
			m_strSelectedStateID = Helper_GetSelectedID(comboBox_State);
			m_strSelectedProvinceID = Helper_GetSelectedID(comboBox_Province);
			m_strSelectedResellerTypeID = Helper_GetSelectedID(comboBox_ResellerType);
			m_strSelectedNumberOfDevicesID = Helper_GetSelectedID(comboBox_NumberOfDevices);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.label_InputFormHeading = new IPLabel();
			this.checkBox_HaveSerial = new IPCheckBox();
			this.label_FirstName = new IPLabel();
			this.textBox_FirstName = new IPTextBox();
			this.label_LastName = new IPLabel();
			this.textBox_LastName = new IPTextBox();
			this.label_Email = new IPLabel();
			this.textBox_Email = new IPTextBox();
			this.label_Phone = new IPLabel();
			this.textBox_Phone = new IPTextBox();
			this.label_Company = new IPLabel();
			this.textBox_Company = new IPTextBox();
			this.label_Country = new IPLabel();
			this.comboBox_Country = new System.Windows.Forms.ComboBox();
			this.label_State = new IPLabel();
			this.comboBox_State = new System.Windows.Forms.ComboBox();
			this.label_Province = new IPLabel();
			this.comboBox_Province = new System.Windows.Forms.ComboBox();
			this.label_ResellerType = new IPLabel();
			this.comboBox_ResellerType = new System.Windows.Forms.ComboBox();
			this.label_NumberOfDevices = new IPLabel();
			this.comboBox_NumberOfDevices = new System.Windows.Forms.ComboBox();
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
			// label_InputFormHeading
			// 
			this.label_InputFormHeading.CSSClass = "font14 colormain";
			this.label_InputFormHeading.Location = new System.Drawing.Point(225, 150);
			this.label_InputFormHeading.Name = "label_InputFormHeading";
			this.label_InputFormHeading.Size = new System.Drawing.Size(513, 20);
			this.label_InputFormHeading.TabIndex = 29;
			// 
			// checkBox_HaveSerial
			// 
			this.checkBox_HaveSerial.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_HaveSerial.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_HaveSerial.IPUseCustom = false;
			this.checkBox_HaveSerial.Location = new System.Drawing.Point(225, 173);
			this.checkBox_HaveSerial.Name = "checkBox_HaveSerial";
			this.checkBox_HaveSerial.Size = new System.Drawing.Size(513, 22);
			this.checkBox_HaveSerial.TabIndex = 4;
			this.checkBox_HaveSerial.Text = "I already have a serial number";
			this.checkBox_HaveSerial.UseVisualStyleBackColor = true;
			// 
			// label_FirstName
			// 
			this.label_FirstName.CSSClass = "font12 colormain";
			this.label_FirstName.Location = new System.Drawing.Point(225, 200);
			this.label_FirstName.Name = "label_FirstName";
			this.label_FirstName.Size = new System.Drawing.Size(250, 15);
			this.label_FirstName.TabIndex = 30;
			this.label_FirstName.Text = "First name:";
			this.label_FirstName.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_FirstName
			// 
			this.textBox_FirstName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_FirstName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_FirstName.IPUseCustom = false;
			this.textBox_FirstName.Location = new System.Drawing.Point(225, 217);
			this.textBox_FirstName.MaxLength = 255;
			this.textBox_FirstName.Name = "textBox_FirstName";
			this.textBox_FirstName.Size = new System.Drawing.Size(250, 21);
			this.textBox_FirstName.TabIndex = 5;
			// 
			// label_LastName
			// 
			this.label_LastName.CSSClass = "font12 colormain";
			this.label_LastName.Location = new System.Drawing.Point(488, 200);
			this.label_LastName.Name = "label_LastName";
			this.label_LastName.Size = new System.Drawing.Size(250, 15);
			this.label_LastName.TabIndex = 31;
			this.label_LastName.Text = "Last name:";
			this.label_LastName.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_LastName
			// 
			this.textBox_LastName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_LastName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_LastName.IPUseCustom = false;
			this.textBox_LastName.Location = new System.Drawing.Point(488, 217);
			this.textBox_LastName.MaxLength = 255;
			this.textBox_LastName.Name = "textBox_LastName";
			this.textBox_LastName.Size = new System.Drawing.Size(250, 21);
			this.textBox_LastName.TabIndex = 6;
			// 
			// label_Email
			// 
			this.label_Email.CSSClass = "font12 colormain";
			this.label_Email.Location = new System.Drawing.Point(225, 248);
			this.label_Email.Name = "label_Email";
			this.label_Email.Size = new System.Drawing.Size(250, 15);
			this.label_Email.TabIndex = 32;
			this.label_Email.Text = "E-mail:";
			this.label_Email.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Email
			// 
			this.textBox_Email.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Email.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Email.IPUseCustom = false;
			this.textBox_Email.Location = new System.Drawing.Point(225, 265);
			this.textBox_Email.MaxLength = 255;
			this.textBox_Email.Name = "textBox_Email";
			this.textBox_Email.Size = new System.Drawing.Size(250, 21);
			this.textBox_Email.TabIndex = 7;
			// 
			// label_Phone
			// 
			this.label_Phone.CSSClass = "font12 colormain";
			this.label_Phone.Location = new System.Drawing.Point(488, 248);
			this.label_Phone.Name = "label_Phone";
			this.label_Phone.Size = new System.Drawing.Size(250, 15);
			this.label_Phone.TabIndex = 33;
			this.label_Phone.Text = "Phone:";
			this.label_Phone.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Phone
			// 
			this.textBox_Phone.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Phone.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Phone.IPUseCustom = false;
			this.textBox_Phone.Location = new System.Drawing.Point(488, 265);
			this.textBox_Phone.MaxLength = 255;
			this.textBox_Phone.Name = "textBox_Phone";
			this.textBox_Phone.Size = new System.Drawing.Size(250, 21);
			this.textBox_Phone.TabIndex = 8;
			// 
			// label_Company
			// 
			this.label_Company.CSSClass = "font12 colormain";
			this.label_Company.Location = new System.Drawing.Point(225, 296);
			this.label_Company.Name = "label_Company";
			this.label_Company.Size = new System.Drawing.Size(250, 15);
			this.label_Company.TabIndex = 34;
			this.label_Company.Text = "Company:";
			this.label_Company.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Company
			// 
			this.textBox_Company.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Company.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Company.IPUseCustom = false;
			this.textBox_Company.Location = new System.Drawing.Point(225, 313);
			this.textBox_Company.MaxLength = 255;
			this.textBox_Company.Name = "textBox_Company";
			this.textBox_Company.Size = new System.Drawing.Size(250, 21);
			this.textBox_Company.TabIndex = 9;
			// 
			// label_Country
			// 
			this.label_Country.CSSClass = "font12 colormain";
			this.label_Country.Location = new System.Drawing.Point(488, 296);
			this.label_Country.Name = "label_Country";
			this.label_Country.Size = new System.Drawing.Size(250, 15);
			this.label_Country.TabIndex = 35;
			this.label_Country.Text = "Country:";
			this.label_Country.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// comboBox_Country
			// 
			this.comboBox_Country.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Country.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_Country.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_Country.FormattingEnabled = true;
			this.comboBox_Country.Location = new System.Drawing.Point(488, 313);
			this.comboBox_Country.Name = "comboBox_Country";
			this.comboBox_Country.Size = new System.Drawing.Size(250, 21);
			this.comboBox_Country.TabIndex = 10;
			// 
			// label_State
			// 
			this.label_State.CSSClass = "font12 colormain";
			this.label_State.Location = new System.Drawing.Point(225, 344);
			this.label_State.Name = "label_State";
			this.label_State.Size = new System.Drawing.Size(250, 15);
			this.label_State.TabIndex = 36;
			this.label_State.Text = "State:";
			this.label_State.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// comboBox_State
			// 
			this.comboBox_State.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_State.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_State.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_State.FormattingEnabled = true;
			this.comboBox_State.Location = new System.Drawing.Point(225, 361);
			this.comboBox_State.Name = "comboBox_State";
			this.comboBox_State.Size = new System.Drawing.Size(250, 21);
			this.comboBox_State.TabIndex = 11;
			// 
			// label_Province
			// 
			this.label_Province.CSSClass = "font12 colormain";
			this.label_Province.Location = new System.Drawing.Point(488, 344);
			this.label_Province.Name = "label_Province";
			this.label_Province.Size = new System.Drawing.Size(250, 15);
			this.label_Province.TabIndex = 37;
			this.label_Province.Text = "Province:";
			this.label_Province.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// comboBox_Province
			// 
			this.comboBox_Province.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Province.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_Province.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_Province.FormattingEnabled = true;
			this.comboBox_Province.Location = new System.Drawing.Point(488, 361);
			this.comboBox_Province.Name = "comboBox_Province";
			this.comboBox_Province.Size = new System.Drawing.Size(250, 21);
			this.comboBox_Province.TabIndex = 12;
			// 
			// label_ResellerType
			// 
			this.label_ResellerType.CSSClass = "font12 colormain";
			this.label_ResellerType.Location = new System.Drawing.Point(225, 392);
			this.label_ResellerType.Name = "label_ResellerType";
			this.label_ResellerType.Size = new System.Drawing.Size(250, 15);
			this.label_ResellerType.TabIndex = 38;
			this.label_ResellerType.Text = "Reseller type:";
			this.label_ResellerType.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// comboBox_ResellerType
			// 
			this.comboBox_ResellerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_ResellerType.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_ResellerType.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_ResellerType.FormattingEnabled = true;
			this.comboBox_ResellerType.Location = new System.Drawing.Point(225, 409);
			this.comboBox_ResellerType.Name = "comboBox_ResellerType";
			this.comboBox_ResellerType.Size = new System.Drawing.Size(250, 21);
			this.comboBox_ResellerType.TabIndex = 13;
			// 
			// label_NumberOfDevices
			// 
			this.label_NumberOfDevices.CSSClass = "font12 colormain";
			this.label_NumberOfDevices.Location = new System.Drawing.Point(488, 392);
			this.label_NumberOfDevices.Name = "label_NumberOfDevices";
			this.label_NumberOfDevices.Size = new System.Drawing.Size(250, 15);
			this.label_NumberOfDevices.TabIndex = 39;
			this.label_NumberOfDevices.Text = "Number of devices:";
			this.label_NumberOfDevices.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// comboBox_NumberOfDevices
			// 
			this.comboBox_NumberOfDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_NumberOfDevices.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_NumberOfDevices.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_NumberOfDevices.FormattingEnabled = true;
			this.comboBox_NumberOfDevices.Location = new System.Drawing.Point(488, 409);
			this.comboBox_NumberOfDevices.Name = "comboBox_NumberOfDevices";
			this.comboBox_NumberOfDevices.Size = new System.Drawing.Size(250, 21);
			this.comboBox_NumberOfDevices.TabIndex = 14;
			// 
			// DlgEvalRegistration
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.comboBox_NumberOfDevices);
			this.Controls.Add(this.label_NumberOfDevices);
			this.Controls.Add(this.comboBox_ResellerType);
			this.Controls.Add(this.label_ResellerType);
			this.Controls.Add(this.comboBox_Province);
			this.Controls.Add(this.label_Province);
			this.Controls.Add(this.comboBox_State);
			this.Controls.Add(this.label_State);
			this.Controls.Add(this.comboBox_Country);
			this.Controls.Add(this.label_Country);
			this.Controls.Add(this.textBox_Company);
			this.Controls.Add(this.label_Company);
			this.Controls.Add(this.textBox_Phone);
			this.Controls.Add(this.label_Phone);
			this.Controls.Add(this.textBox_Email);
			this.Controls.Add(this.label_Email);
			this.Controls.Add(this.textBox_LastName);
			this.Controls.Add(this.label_LastName);
			this.Controls.Add(this.textBox_FirstName);
			this.Controls.Add(this.label_FirstName);
			this.Controls.Add(this.checkBox_HaveSerial);
			this.Controls.Add(this.label_InputFormHeading);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgEvalRegistration";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgEvalRegistration_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_InputFormHeading, 0);
			this.Controls.SetChildIndex(this.checkBox_HaveSerial, 0);
			this.Controls.SetChildIndex(this.label_FirstName, 0);
			this.Controls.SetChildIndex(this.textBox_FirstName, 0);
			this.Controls.SetChildIndex(this.label_LastName, 0);
			this.Controls.SetChildIndex(this.textBox_LastName, 0);
			this.Controls.SetChildIndex(this.label_Email, 0);
			this.Controls.SetChildIndex(this.textBox_Email, 0);
			this.Controls.SetChildIndex(this.label_Phone, 0);
			this.Controls.SetChildIndex(this.textBox_Phone, 0);
			this.Controls.SetChildIndex(this.label_Company, 0);
			this.Controls.SetChildIndex(this.textBox_Company, 0);
			this.Controls.SetChildIndex(this.label_Country, 0);
			this.Controls.SetChildIndex(this.comboBox_Country, 0);
			this.Controls.SetChildIndex(this.label_State, 0);
			this.Controls.SetChildIndex(this.comboBox_State, 0);
			this.Controls.SetChildIndex(this.label_Province, 0);
			this.Controls.SetChildIndex(this.comboBox_Province, 0);
			this.Controls.SetChildIndex(this.label_ResellerType, 0);
			this.Controls.SetChildIndex(this.comboBox_ResellerType, 0);
			this.Controls.SetChildIndex(this.label_NumberOfDevices, 0);
			this.Controls.SetChildIndex(this.comboBox_NumberOfDevices, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
