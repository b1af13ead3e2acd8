/*
 * Shows a fixed-size window with a title, a message read from one file, and a scrollable read-only
 * box holding the text of another file. The caller sets the public fields, calls
 * InitDialogInstance, then shows the form. Both files are read during that call, so later changes
 * to the files are not shown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// A plain window, outside the wizard frame, showing a title, the text of the message file
	/// and, scrollable below it, the text of the details file. Close ends it.
	/// </summary>
	public class DlgErrorDetails_NoTemplate : Form
	{
		public string m_strDlgInstanceID;
		public string m_strWindowTitle;
		public string m_strTitle;
		public string m_strSourceFile_Message;
		public string m_strSourceFile_Details;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Title;
		private IPLabel label_Message;
		private IPTextBox textBox_Details;
		private System.Windows.Forms.Button button_Close;

		public DlgErrorDetails_NoTemplate()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strDlgInstanceID = "";
			this.m_strWindowTitle = "";
			this.m_strTitle = "";
			this.m_strSourceFile_Message = "";
			this.m_strSourceFile_Details = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the window; reads the files
		/// that are named, so a file that cannot be read throws. Otherwise returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			this.Text = m_strWindowTitle;
			label_Title.Text = m_strTitle;

			// An empty path leaves that control's designer text, which is empty for both controls.
			if (m_strSourceFile_Message.Length > 0)
				label_Message.Text = File.ReadAllText(m_strSourceFile_Message);
			if (m_strSourceFile_Details.Length > 0)
				textBox_Details.Text = File.ReadAllText(m_strSourceFile_Details);

			return iRet;
		}

		private void button_Close_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the form when it is shown modally; Enter and Esc reach
			// this handler too, because the button is both the accept button and the cancel
			// button.
			this.DialogResult = DialogResult.OK;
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
			this.label_Title = new IPLabel();
			this.label_Message = new IPLabel();
			this.textBox_Details = new IPTextBox();
			this.button_Close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Title
			// 
			this.label_Title.CSSClass = "font14 colormain bold";
			this.label_Title.Location = new System.Drawing.Point(20, 15);
			this.label_Title.Name = "label_Title";
			this.label_Title.Size = new System.Drawing.Size(560, 30);
			this.label_Title.TabIndex = 10;
			// 
			// label_Message
			// 
			this.label_Message.CSSClass = "font12 colormain";
			this.label_Message.Location = new System.Drawing.Point(20, 55);
			this.label_Message.Name = "label_Message";
			this.label_Message.Size = new System.Drawing.Size(560, 80);
			this.label_Message.TabIndex = 11;
			// 
			// textBox_Details
			// 
			this.textBox_Details.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Details.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Details.IPUseCustom = false;
			this.textBox_Details.Location = new System.Drawing.Point(20, 145);
			this.textBox_Details.MaxLength = 0;
			this.textBox_Details.Multiline = true;
			this.textBox_Details.Name = "textBox_Details";
			this.textBox_Details.ReadOnly = true;
			this.textBox_Details.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_Details.Size = new System.Drawing.Size(560, 240);
			this.textBox_Details.TabIndex = 1;
			// 
			// button_Close
			// 
			this.button_Close.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.button_Close.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.button_Close.FlatAppearance.BorderSize = 0;
			this.button_Close.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			this.button_Close.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			this.button_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Close.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Close.ForeColor = System.Drawing.Color.White;
			this.button_Close.Location = new System.Drawing.Point(470, 400);
			this.button_Close.Name = "button_Close";
			this.button_Close.Size = new System.Drawing.Size(110, 30);
			this.button_Close.TabIndex = 0;
			this.button_Close.Text = "Close";
			this.button_Close.UseVisualStyleBackColor = false;
			this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
			// 
			// DlgErrorDetails_NoTemplate
			// 
			this.AcceptButton = this.button_Close;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(600, 445);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.textBox_Details);
			this.Controls.Add(this.label_Message);
			this.Controls.Add(this.label_Title);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgErrorDetails_NoTemplate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
