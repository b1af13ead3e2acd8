using System;
using System.IO;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Printing;

	/// <summary>
	/// DlgFinish with the licence text read from m_strEULAFile, a Print button and a link caption.
	/// Next is enabled only while each check box marked required is checked.
	/// </summary>
	public class DlgLicenseAgreement : DlgFinish
	{
		public string m_strEULAFile;
		public string m_strPrintButtonCaption;
		public bool m_bRequireOption1ToContinue;
		public bool m_bRequireOption2ToContinue;
		public string m_strHyperlink1Caption;

		/// <summary>
		/// The part of the licence text not yet printed while a print job runs.
		/// </summary>
		private string m_strTextToPrint;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPTextBox textBox_EULA;
		private System.Windows.Forms.Button button_Print;
		private IPLabel linkLabel_Link1;
		private System.Drawing.Printing.PrintDocument printDocument_EULA;

		public DlgLicenseAgreement()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strEULAFile = "";
			this.m_strPrintButtonCaption = "";
			this.m_bRequireOption1ToContinue = false;
			this.m_bRequireOption2ToContinue = false;
			this.m_strHyperlink1Caption = "";
			this.m_strTextToPrint = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. A licence file that
		/// cannot be read throws, which the caller reports. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			base.InitDialogInstance();

			this.textBox_EULA.Text = File.ReadAllText(m_strEULAFile);
			if (m_strPrintButtonCaption.Length > 0)
				this.button_Print.Text = m_strPrintButtonCaption;
			this.linkLabel_Link1.Text = m_strHyperlink1Caption;
			this.checkBox_Option_CheckedChanged(this, EventArgs.Empty);

			return 0;
		}

		/// <summary>
		/// Next follows the required check boxes; the template's m_bDisableNextButton still wins.
		/// </summary>
		private void checkBox_Option_CheckedChanged(object sender, EventArgs e)
		{
			this.button_Next.Enabled = !m_bDisableNextButton &&
				(!m_bRequireOption1ToContinue || this.checkBox_Option1.Checked) &&
				(!m_bRequireOption2ToContinue || this.checkBox_Option2.Checked);
		}

		/// <summary>
		/// Prints the licence text on the default printer; a failure (no printer) is shown in a
		/// message box and the page stays open.
		/// </summary>
		private void button_Print_Click(object sender, EventArgs e)
		{
			m_strTextToPrint = this.textBox_EULA.Text;
			try
			{
				this.printDocument_EULA.Print();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.button_Print.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Fills one page with as much of the remaining text as fits inside the margins.
		/// </summary>
		private void printDocument_EULA_PrintPage(object sender, PrintPageEventArgs e)
		{
			int iChars;
			int iLines;
			e.Graphics.MeasureString(m_strTextToPrint, this.textBox_EULA.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out iChars, out iLines);
			e.Graphics.DrawString(m_strTextToPrint.Substring(0, iChars), this.textBox_EULA.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
			m_strTextToPrint = m_strTextToPrint.Substring(iChars);
			e.HasMorePages = (m_strTextToPrint.Length > 0);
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
			this.textBox_EULA = new IPTextBox();
			this.button_Print = new System.Windows.Forms.Button();
			this.linkLabel_Link1 = new IPLabel();
			this.printDocument_EULA = new System.Drawing.Printing.PrintDocument();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 405);
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option1.CheckedChanged += new System.EventHandler(this.checkBox_Option_CheckedChanged);
			// 
			// checkBox_Option2
			// 
			this.checkBox_Option2.Location = new System.Drawing.Point(225, 430);
			this.checkBox_Option2.Size = new System.Drawing.Size(513, 22);
			this.checkBox_Option2.CheckedChanged += new System.EventHandler(this.checkBox_Option_CheckedChanged);
			// 
			// textBox_EULA
			// 
			this.textBox_EULA.BackColor = System.Drawing.Color.White;
			this.textBox_EULA.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_EULA.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_EULA.IPUseCustom = false;
			this.textBox_EULA.Location = new System.Drawing.Point(225, 158);
			this.textBox_EULA.Multiline = true;
			this.textBox_EULA.Name = "textBox_EULA";
			this.textBox_EULA.ReadOnly = true;
			this.textBox_EULA.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_EULA.Size = new System.Drawing.Size(513, 210);
			this.textBox_EULA.TabIndex = 8;
			// 
			// button_Print
			// 
			this.button_Print.BackColor = System.Drawing.Color.White;
			this.button_Print.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Print.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Print.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Print.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Print.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Print.Location = new System.Drawing.Point(628, 373);
			this.button_Print.Name = "button_Print";
			this.button_Print.Size = new System.Drawing.Size(110, 28);
			this.button_Print.TabIndex = 6;
			this.button_Print.Text = "Print";
			this.button_Print.UseVisualStyleBackColor = false;
			this.button_Print.Click += new System.EventHandler(this.button_Print_Click);
			// 
			// linkLabel_Link1
			// 
			this.linkLabel_Link1.CSSClass = "font12 colormain";
			this.linkLabel_Link1.Location = new System.Drawing.Point(225, 458);
			this.linkLabel_Link1.Name = "linkLabel_Link1";
			this.linkLabel_Link1.Size = new System.Drawing.Size(513, 37);
			this.linkLabel_Link1.TabIndex = 7;
			// 
			// printDocument_EULA
			// 
			this.printDocument_EULA.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_EULA_PrintPage);
			// 
			// DlgLicenseAgreement
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.linkLabel_Link1);
			this.Controls.Add(this.button_Print);
			this.Controls.Add(this.textBox_EULA);
			this.Name = "DlgLicenseAgreement";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.textBox_EULA, 0);
			this.Controls.SetChildIndex(this.button_Print, 0);
			this.Controls.SetChildIndex(this.linkLabel_Link1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
