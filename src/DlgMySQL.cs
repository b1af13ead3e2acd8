/*
 * A wizard page that gathers a database name and folder plus administrator and user names and
 * passwords, all through public fields. The caller sets the fields, calls InitDialogInstance to
 * copy captions and values into the controls, shows the page, then reads the fields back. The
 * FormClosing handler copies every text box into its field on every kind of close. The Browse
 * button hands the folder text box to Helper_BrowseFolder.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The database's name (can be hidden) and folder, with a Browse button that picks the folder, and a
	/// section with the administrator's and the user's name and password.
	/// </summary>
	public class DlgMySQL : Dlg_Template
	{
		public string m_strExplanation;
		/// <summary>
		/// When true, the name label and text box are hidden. The hidden box still holds
		/// m_strDBName, so closing the page copies that same value back.
		/// </summary>
		public bool m_bHideEdit1;
		public string m_strDBNameCaption;
		public string m_strDBFolderCaption;
		public string m_strDBFolderButtonCaption;
		public string m_strMYSQLSectionCaption;
		public string m_strMYSQLAdminCaption;
		public string m_strMYSQLUserCaption;
		public string m_strDBName;
		public string m_strDBFolder;
		public string m_strMYSQLAdminUser;
		public string m_strMYSQLAdminPass;
		public string m_strMYSQLUser;
		public string m_strMYSQLPass;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_DBName;
		private IPTextBox textBox_DBName;
		private IPLabel label_DBFolder;
		private IPTextBox textBox_DBFolder;
		private System.Windows.Forms.Button button_Browse;
		private IPLabel label_Section;
		private IPLabel label_Admin;
		private IPTextBox textBox_AdminUser;
		private IPTextBox textBox_AdminPass;
		private IPLabel label_User;
		private IPTextBox textBox_User;
		private IPTextBox textBox_UserPass;

		public DlgMySQL()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_bHideEdit1 = false;
			this.m_strDBNameCaption = "";
			this.m_strDBFolderCaption = "";
			this.m_strDBFolderButtonCaption = "";
			this.m_strMYSQLSectionCaption = "";
			this.m_strMYSQLAdminCaption = "";
			this.m_strMYSQLUserCaption = "";
			this.m_strDBName = "";
			this.m_strDBFolder = "";
			this.m_strMYSQLAdminUser = "";
			this.m_strMYSQLAdminPass = "";
			this.m_strMYSQLUser = "";
			this.m_strMYSQLPass = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_DBName.Text = m_strDBNameCaption;
			label_DBFolder.Text = m_strDBFolderCaption;
			// An empty caption keeps the designer's "Browse..." text. The labels above and below
			// take their caption even when it is empty.
			if (m_strDBFolderButtonCaption.Length > 0)
				button_Browse.Text = m_strDBFolderButtonCaption;
			label_Section.Text = m_strMYSQLSectionCaption;
			label_Admin.Text = m_strMYSQLAdminCaption;
			label_User.Text = m_strMYSQLUserCaption;

			// Each text box starts from its field. Fields read back from an earlier closing
			// therefore show the earlier entries again.
			textBox_DBName.Text = m_strDBName;
			textBox_DBFolder.Text = m_strDBFolder;
			textBox_AdminUser.Text = m_strMYSQLAdminUser;
			textBox_AdminPass.Text = m_strMYSQLAdminPass;
			textBox_User.Text = m_strMYSQLUser;
			textBox_UserPass.Text = m_strMYSQLPass;

			label_DBName.Visible = !m_bHideEdit1;
			textBox_DBName.Visible = !m_bHideEdit1;

			// Always 0; nothing here checks the values.
			return 0;
		}

		private void button_Browse_Click(object sender, EventArgs e)
		{
			// The folder box is passed as a control, so whatever the helper writes to it reaches
			// m_strDBFolder only when the page closes.
			Helper_BrowseFolder(this, textBox_DBFolder);
		}

		/// <summary>
		/// Runs on every close, Back and Cancel included, and never cancels it. Values are stored
		/// exactly as typed, without trimming or checks.
		/// </summary>
		private void DlgMySQL_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strDBName = textBox_DBName.Text;
			m_strDBFolder = textBox_DBFolder.Text;
			m_strMYSQLAdminUser = textBox_AdminUser.Text;
			m_strMYSQLAdminPass = textBox_AdminPass.Text;
			m_strMYSQLUser = textBox_User.Text;
			m_strMYSQLPass = textBox_UserPass.Text;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.label_DBName = new IPLabel();
			this.textBox_DBName = new IPTextBox();
			this.label_DBFolder = new IPLabel();
			this.textBox_DBFolder = new IPTextBox();
			this.button_Browse = new System.Windows.Forms.Button();
			this.label_Section = new IPLabel();
			this.label_Admin = new IPLabel();
			this.textBox_AdminUser = new IPTextBox();
			this.textBox_AdminPass = new IPTextBox();
			this.label_User = new IPLabel();
			this.textBox_User = new IPTextBox();
			this.textBox_UserPass = new IPTextBox();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 115);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation.TabIndex = 1;
			// 
			// label_DBName
			// 
			this.label_DBName.CSSClass = "font12 colormain";
			this.label_DBName.Location = new System.Drawing.Point(225, 160);
			this.label_DBName.Name = "label_DBName";
			this.label_DBName.Size = new System.Drawing.Size(513, 18);
			this.label_DBName.TabIndex = 2;
			// 
			// textBox_DBName
			// 
			this.textBox_DBName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_DBName.IPUseCustom = false;
			this.textBox_DBName.Location = new System.Drawing.Point(225, 180);
			this.textBox_DBName.Name = "textBox_DBName";
			this.textBox_DBName.Size = new System.Drawing.Size(300, 22);
			this.textBox_DBName.TabIndex = 3;
			// 
			// label_DBFolder
			// 
			this.label_DBFolder.CSSClass = "font12 colormain";
			this.label_DBFolder.Location = new System.Drawing.Point(225, 210);
			this.label_DBFolder.Name = "label_DBFolder";
			this.label_DBFolder.Size = new System.Drawing.Size(513, 18);
			this.label_DBFolder.TabIndex = 4;
			// 
			// textBox_DBFolder
			// 
			this.textBox_DBFolder.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_DBFolder.IPUseCustom = false;
			this.textBox_DBFolder.Location = new System.Drawing.Point(225, 230);
			this.textBox_DBFolder.Name = "textBox_DBFolder";
			this.textBox_DBFolder.Size = new System.Drawing.Size(400, 22);
			this.textBox_DBFolder.TabIndex = 5;
			// 
			// button_Browse
			// 
			this.button_Browse.BackColor = System.Drawing.Color.White;
			this.button_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Browse.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Browse.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Browse.Text = "Browse...";
			this.button_Browse.Location = new System.Drawing.Point(638, 228);
			this.button_Browse.Name = "button_Browse";
			this.button_Browse.Size = new System.Drawing.Size(100, 26);
			this.button_Browse.TabIndex = 6;
			this.button_Browse.UseVisualStyleBackColor = true;
			this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
			// 
			// label_Section
			// 
			this.label_Section.CSSClass = "font12 colormain bold";
			this.label_Section.Location = new System.Drawing.Point(225, 270);
			this.label_Section.Name = "label_Section";
			this.label_Section.Size = new System.Drawing.Size(513, 20);
			this.label_Section.TabIndex = 7;
			// 
			// label_Admin
			// 
			this.label_Admin.CSSClass = "font12 colormain";
			this.label_Admin.Location = new System.Drawing.Point(225, 295);
			this.label_Admin.Name = "label_Admin";
			this.label_Admin.Size = new System.Drawing.Size(513, 18);
			this.label_Admin.TabIndex = 8;
			// 
			// textBox_AdminUser
			// 
			this.textBox_AdminUser.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_AdminUser.IPUseCustom = false;
			this.textBox_AdminUser.Location = new System.Drawing.Point(225, 315);
			this.textBox_AdminUser.Name = "textBox_AdminUser";
			this.textBox_AdminUser.Size = new System.Drawing.Size(250, 22);
			this.textBox_AdminUser.TabIndex = 9;
			// 
			// textBox_AdminPass
			// 
			this.textBox_AdminPass.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_AdminPass.IPUseCustom = false;
			this.textBox_AdminPass.UseSystemPasswordChar = true;
			this.textBox_AdminPass.Location = new System.Drawing.Point(488, 315);
			this.textBox_AdminPass.Name = "textBox_AdminPass";
			this.textBox_AdminPass.Size = new System.Drawing.Size(250, 22);
			this.textBox_AdminPass.TabIndex = 10;
			// 
			// label_User
			// 
			this.label_User.CSSClass = "font12 colormain";
			this.label_User.Location = new System.Drawing.Point(225, 350);
			this.label_User.Name = "label_User";
			this.label_User.Size = new System.Drawing.Size(513, 18);
			this.label_User.TabIndex = 11;
			// 
			// textBox_User
			// 
			this.textBox_User.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_User.IPUseCustom = false;
			this.textBox_User.Location = new System.Drawing.Point(225, 370);
			this.textBox_User.Name = "textBox_User";
			this.textBox_User.Size = new System.Drawing.Size(250, 22);
			this.textBox_User.TabIndex = 12;
			// 
			// textBox_UserPass
			// 
			this.textBox_UserPass.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_UserPass.IPUseCustom = false;
			this.textBox_UserPass.UseSystemPasswordChar = true;
			this.textBox_UserPass.Location = new System.Drawing.Point(488, 370);
			this.textBox_UserPass.Name = "textBox_UserPass";
			this.textBox_UserPass.Size = new System.Drawing.Size(250, 22);
			this.textBox_UserPass.TabIndex = 13;
			// 
			// DlgMySQL
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_UserPass);
			this.Controls.Add(this.textBox_User);
			this.Controls.Add(this.label_User);
			this.Controls.Add(this.textBox_AdminPass);
			this.Controls.Add(this.textBox_AdminUser);
			this.Controls.Add(this.label_Admin);
			this.Controls.Add(this.label_Section);
			this.Controls.Add(this.button_Browse);
			this.Controls.Add(this.textBox_DBFolder);
			this.Controls.Add(this.label_DBFolder);
			this.Controls.Add(this.textBox_DBName);
			this.Controls.Add(this.label_DBName);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgMySQL";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMySQL_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_DBName, 0);
			this.Controls.SetChildIndex(this.textBox_DBName, 0);
			this.Controls.SetChildIndex(this.label_DBFolder, 0);
			this.Controls.SetChildIndex(this.textBox_DBFolder, 0);
			this.Controls.SetChildIndex(this.button_Browse, 0);
			this.Controls.SetChildIndex(this.label_Section, 0);
			this.Controls.SetChildIndex(this.label_Admin, 0);
			this.Controls.SetChildIndex(this.textBox_AdminUser, 0);
			this.Controls.SetChildIndex(this.textBox_AdminPass, 0);
			this.Controls.SetChildIndex(this.label_User, 0);
			this.Controls.SetChildIndex(this.textBox_User, 0);
			this.Controls.SetChildIndex(this.textBox_UserPass, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
