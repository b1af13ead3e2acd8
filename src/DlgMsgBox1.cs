/*
 * Shows a small window of fixed size, centred on screen, with a bold first text, two more texts
 * below it and a pair of buttons. The caller fills the public fields, calls InitDialogInstance,
 * then shows the form and reads DialogResult to learn which button closed it. Enter acts as OK and
 * Esc acts as Cancel, because the form names these buttons as its accept and cancel buttons.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// A plain window, outside the wizard frame, with up to three texts and OK and Cancel
	/// buttons; empty button captions keep "OK" and "Cancel". OK closes with DialogResult.OK,
	/// Cancel and the close box with DialogResult.Cancel.
	/// </summary>
	public class DlgMsgBox1 : Form
	{
		public string m_strDlgInstanceID;
		public string m_strWindowTitle;
		public string m_strOKButtonCaption;
		public string m_strCancelButtonCaption;
		/// <summary>
		/// m_strText1 goes to the bold label at the top, and m_strText2 and m_strText3 go to the
		/// labels below it; each label is 460 by 55 pixels.
		/// </summary>
		public string m_strText1;
		public string m_strText2;
		public string m_strText3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Text1;
		private IPLabel label_Text2;
		private IPLabel label_Text3;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;

		public DlgMsgBox1()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strDlgInstanceID = "";
			this.m_strWindowTitle = "";
			this.m_strOKButtonCaption = "";
			this.m_strCancelButtonCaption = "";
			this.m_strText1 = "";
			this.m_strText2 = "";
			this.m_strText3 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the window. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			// The window title comes only from m_strWindowTitle, so leaving that field empty gives
			// a window with no title.
			this.Text = m_strWindowTitle;
			label_Text1.Text = m_strText1;
			label_Text2.Text = m_strText2;
			label_Text3.Text = m_strText3;

			if (m_strOKButtonCaption.Length > 0)
				button_OK.Text = m_strOKButtonCaption;
			if (m_strCancelButtonCaption.Length > 0)
				button_Cancel.Text = m_strCancelButtonCaption;

			return iRet;
		}

		/// <summary>
		/// Setting DialogResult on a form shown with ShowDialog closes the form, and ShowDialog
		/// then returns that value.
		/// </summary>
		private void button_OK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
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
			this.label_Text1 = new IPLabel();
			this.label_Text2 = new IPLabel();
			this.label_Text3 = new IPLabel();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Text1
			// 
			this.label_Text1.CSSClass = "font12 colormain bold";
			this.label_Text1.Location = new System.Drawing.Point(20, 20);
			this.label_Text1.Name = "label_Text1";
			this.label_Text1.Size = new System.Drawing.Size(460, 55);
			this.label_Text1.TabIndex = 10;
			// 
			// label_Text2
			// 
			this.label_Text2.CSSClass = "font12 colormain";
			this.label_Text2.Location = new System.Drawing.Point(20, 80);
			this.label_Text2.Name = "label_Text2";
			this.label_Text2.Size = new System.Drawing.Size(460, 55);
			this.label_Text2.TabIndex = 11;
			// 
			// label_Text3
			// 
			this.label_Text3.CSSClass = "font12 colormain";
			this.label_Text3.Location = new System.Drawing.Point(20, 140);
			this.label_Text3.Name = "label_Text3";
			this.label_Text3.Size = new System.Drawing.Size(460, 55);
			this.label_Text3.TabIndex = 12;
			// 
			// button_OK
			// 
			this.button_OK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.button_OK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(123)), ((System.Byte)(137)));
			this.button_OK.FlatAppearance.BorderSize = 0;
			this.button_OK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			this.button_OK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(156)), ((System.Byte)(165)));
			this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_OK.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_OK.ForeColor = System.Drawing.Color.White;
			this.button_OK.Location = new System.Drawing.Point(250, 210);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(110, 30);
			this.button_OK.TabIndex = 0;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = false;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.BackColor = System.Drawing.Color.White;
			this.button_Cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Cancel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Cancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Cancel.Location = new System.Drawing.Point(370, 210);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(110, 30);
			this.button_Cancel.TabIndex = 1;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = false;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// DlgMsgBox1
			// 
			this.AcceptButton = this.button_OK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(500, 255);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.label_Text3);
			this.Controls.Add(this.label_Text2);
			this.Controls.Add(this.label_Text1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgMsgBox1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
