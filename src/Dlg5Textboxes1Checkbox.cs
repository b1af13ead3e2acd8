/*
 * Extends the three-text-box page with a check box and text boxes 4 and 5 below it.
 * InitDialogInstance lets the base chain fill boxes 1 to 3 first, then sets the captions, length
 * limits, texts and the check box. On closing, this class's handler copies boxes 4 and 5 and the
 * check state back, while the Dlg3Textboxes handler copies box 3.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Dlg3Textboxes with a check box, which can be disabled, and two more captioned text boxes
	/// under it, in the order of the caller's parameters.
	/// </summary>
	public class Dlg5Textboxes1Checkbox : Dlg3Textboxes
	{
		public string m_strTextbox4Caption;
		public string m_strTextbox5Caption;
		public string m_strTextbox4MaxLength;
		public string m_strTextbox5MaxLength;
		public string m_strEdit4;
		public string m_strEdit5;
		/// <summary>
		/// Check box caption; if left empty, the box shows the designer text "Option 1".
		/// </summary>
		public string m_strCheckbox1Caption;
		public bool m_bOption1;
		public bool m_bDisableOption1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPCheckBox checkBox_Option1;
		private IPLabel label_Textbox4Caption;
		private IPTextBox textBox_Edit4;
		private IPLabel label_Textbox5Caption;
		private IPTextBox textBox_Edit5;

		public Dlg5Textboxes1Checkbox()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strTextbox4Caption = "";
			this.m_strTextbox5Caption = "";
			this.m_strTextbox4MaxLength = "";
			this.m_strTextbox5MaxLength = "";
			this.m_strEdit4 = "";
			this.m_strEdit5 = "";
			this.m_strCheckbox1Caption = "";
			this.m_bOption1 = false;
			this.m_bDisableOption1 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			// The base runs first, so the template and boxes 1 to 3 are ready, and its return
			// value is passed through unchanged.
			int iRet = base.InitDialogInstance();

			label_Textbox4Caption.Text = m_strTextbox4Caption;
			label_Textbox5Caption.Text = m_strTextbox5Caption;
			Helper_SetMaxLength(textBox_Edit4, m_strTextbox4MaxLength);
			Helper_SetMaxLength(textBox_Edit5, m_strTextbox5MaxLength);
			textBox_Edit4.Text = m_strEdit4;
			textBox_Edit5.Text = m_strEdit5;

			// An empty caption keeps the designer text.
			if (m_strCheckbox1Caption.Length > 0)
				checkBox_Option1.Text = m_strCheckbox1Caption;
			// Set even when the box is disabled, so a disabled box hands back the caller's value
			// unchanged on close.
			checkBox_Option1.Checked = m_bOption1;
			checkBox_Option1.Enabled = !m_bDisableOption1;

			return iRet;
		}

		private void Dlg5Textboxes1Checkbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Overwrites the edit fields whatever closed the page, Cancel and Back included.
			m_strEdit4 = textBox_Edit4.Text;
			m_strEdit5 = textBox_Edit5.Text;
			m_bOption1 = checkBox_Option1.Checked;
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
			this.checkBox_Option1 = new IPCheckBox();
			this.label_Textbox4Caption = new IPLabel();
			this.textBox_Edit4 = new IPTextBox();
			this.label_Textbox5Caption = new IPLabel();
			this.textBox_Edit5 = new IPTextBox();
			this.SuspendLayout();
			// 
			// checkBox_Option1
			// 
			this.checkBox_Option1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.checkBox_Option1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.checkBox_Option1.IPUseCustom = false;
			this.checkBox_Option1.Location = new System.Drawing.Point(225, 308);
			this.checkBox_Option1.Name = "checkBox_Option1";
			this.checkBox_Option1.Size = new System.Drawing.Size(513, 24);
			this.checkBox_Option1.TabIndex = 7;
			this.checkBox_Option1.Text = "Option 1";
			this.checkBox_Option1.UseVisualStyleBackColor = true;
			// 
			// label_Textbox4Caption
			// 
			this.label_Textbox4Caption.CSSClass = "font12 colormain";
			this.label_Textbox4Caption.Location = new System.Drawing.Point(225, 345);
			this.label_Textbox4Caption.Name = "label_Textbox4Caption";
			this.label_Textbox4Caption.Size = new System.Drawing.Size(513, 15);
			this.label_Textbox4Caption.TabIndex = 32;
			this.label_Textbox4Caption.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Edit4
			// 
			this.textBox_Edit4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Edit4.IPUseCustom = false;
			this.textBox_Edit4.Location = new System.Drawing.Point(225, 362);
			this.textBox_Edit4.Name = "textBox_Edit4";
			this.textBox_Edit4.Size = new System.Drawing.Size(318, 21);
			this.textBox_Edit4.TabIndex = 8;
			// 
			// label_Textbox5Caption
			// 
			this.label_Textbox5Caption.CSSClass = "font12 colormain";
			this.label_Textbox5Caption.Location = new System.Drawing.Point(225, 395);
			this.label_Textbox5Caption.Name = "label_Textbox5Caption";
			this.label_Textbox5Caption.Size = new System.Drawing.Size(513, 15);
			this.label_Textbox5Caption.TabIndex = 33;
			this.label_Textbox5Caption.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// textBox_Edit5
			// 
			this.textBox_Edit5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.textBox_Edit5.IPUseCustom = false;
			this.textBox_Edit5.Location = new System.Drawing.Point(225, 412);
			this.textBox_Edit5.Name = "textBox_Edit5";
			this.textBox_Edit5.Size = new System.Drawing.Size(318, 21);
			this.textBox_Edit5.TabIndex = 9;
			// 
			// Dlg5Textboxes1Checkbox
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Edit5);
			this.Controls.Add(this.label_Textbox5Caption);
			this.Controls.Add(this.textBox_Edit4);
			this.Controls.Add(this.label_Textbox4Caption);
			this.Controls.Add(this.checkBox_Option1);
			this.Name = "Dlg5Textboxes1Checkbox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg5Textboxes1Checkbox_FormClosing);
			this.Controls.SetChildIndex(this.checkBox_Option1, 0);
			this.Controls.SetChildIndex(this.label_Textbox4Caption, 0);
			this.Controls.SetChildIndex(this.textBox_Edit4, 0);
			this.Controls.SetChildIndex(this.label_Textbox5Caption, 0);
			this.Controls.SetChildIndex(this.textBox_Edit5, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
