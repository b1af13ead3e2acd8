using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Dlg2Textboxes with a third captioned text box. Dlg5Textboxes1Checkbox builds on it.
	/// </summary>
	public class Dlg3Textboxes : Dlg2Textboxes
	{
		public string m_strTextbox3Caption;
		public string m_strTextbox3MaxLength;
		public string m_strEdit3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Textbox3Caption;
		private IPTextBox textBox_Edit3;

		public Dlg3Textboxes()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strTextbox3Caption = "";
			this.m_strTextbox3MaxLength = "";
			this.m_strEdit3 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			label_Textbox3Caption.Text = m_strTextbox3Caption;
			Helper_SetMaxLength(textBox_Edit3, m_strTextbox3MaxLength);
			textBox_Edit3.Text = m_strEdit3;

			return iRet;
		}

		private void Dlg3Textboxes_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strEdit3 = textBox_Edit3.Text;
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
			this.label_Textbox3Caption = new IPLabel();
			this.textBox_Edit3 = new IPTextBox();
			this.SuspendLayout();
			// 
			// label_Textbox3Caption
			// 
			this.label_Textbox3Caption.CSSClass = "font12 colormain";
			this.label_Textbox3Caption.Location = new System.Drawing.Point(225, 260);
			this.label_Textbox3Caption.Name = "label_Textbox3Caption";
			this.label_Textbox3Caption.Size = new System.Drawing.Size(513, 15);
			this.label_Textbox3Caption.TabIndex = 31;
			this.label_Textbox3Caption.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Edit3
			// 
			this.textBox_Edit3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Edit3.IPUseCustom = false;
			this.textBox_Edit3.Location = new System.Drawing.Point(225, 277);
			this.textBox_Edit3.Name = "textBox_Edit3";
			this.textBox_Edit3.Size = new System.Drawing.Size(318, 21);
			this.textBox_Edit3.TabIndex = 6;
			// 
			// Dlg3Textboxes
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Edit3);
			this.Controls.Add(this.label_Textbox3Caption);
			this.Name = "Dlg3Textboxes";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg3Textboxes_FormClosing);
			this.Controls.SetChildIndex(this.label_Textbox3Caption, 0);
			this.Controls.SetChildIndex(this.textBox_Edit3, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
