using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Two captioned boxes, a name and a password, with max lengths and hide and disable flags; Next
	/// carries m_strOKButtonCaption. Its caller sets no template options, so the frame keeps its defaults.
	/// </summary>
	public class DlgSimpleCreds : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strOKButtonCaption;
		public string m_strTextbox1Caption;
		public string m_strTextbox2Caption;
		public string m_strTextbox1MaxLength;
		public string m_strTextbox2MaxLength;
		public bool m_bHideEdit1;
		public bool m_bHideEdit2;
		public bool m_bDisableEdit1;
		public bool m_bDisableEdit2;
		public string m_strEdit1;
		public string m_strEdit2;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private IPLabel label_Textbox1;
		private IPTextBox textBox_Edit1;
		private IPLabel label_Textbox2;
		private IPTextBox textBox_Edit2;

		public DlgSimpleCreds()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strOKButtonCaption = "";
			this.m_strTextbox1Caption = "";
			this.m_strTextbox2Caption = "";
			this.m_strTextbox1MaxLength = "";
			this.m_strTextbox2MaxLength = "";
			this.m_bHideEdit1 = false;
			this.m_bHideEdit2 = false;
			this.m_bDisableEdit1 = false;
			this.m_bDisableEdit2 = false;
			this.m_strEdit1 = "";
			this.m_strEdit2 = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			if (m_strOKButtonCaption.Length > 0)
				m_strNextButtonCaption = m_strOKButtonCaption;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Textbox1.Text = m_strTextbox1Caption;
			label_Textbox2.Text = m_strTextbox2Caption;
			Helper_SetMaxLength(textBox_Edit1, m_strTextbox1MaxLength);
			Helper_SetMaxLength(textBox_Edit2, m_strTextbox2MaxLength);
			textBox_Edit1.Text = m_strEdit1;
			textBox_Edit2.Text = m_strEdit2;

			label_Textbox1.Visible = !m_bHideEdit1;
			textBox_Edit1.Visible = !m_bHideEdit1;
			label_Textbox2.Visible = !m_bHideEdit2;
			textBox_Edit2.Visible = !m_bHideEdit2;
			textBox_Edit1.Enabled = !m_bDisableEdit1;
			textBox_Edit2.Enabled = !m_bDisableEdit2;

			return 0;
		}

		/// <summary>
		/// Next stays on the page while the template's credential check fails.
		/// </summary>
		private void DlgSimpleCreds_FormClosing(object sender, FormClosingEventArgs e)
		{
			if ((this.DialogResult == DialogResult.OK) && !Helper_CheckCredentials(textBox_Edit1.Text, textBox_Edit2.Text, null))
			{
				e.Cancel = true;
				this.DialogResult = DialogResult.None;
				return;
			}
			m_strEdit1 = textBox_Edit1.Text;
			m_strEdit2 = textBox_Edit2.Text;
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
			this.label_Textbox1 = new IPLabel();
			this.textBox_Edit1 = new IPTextBox();
			this.label_Textbox2 = new IPLabel();
			this.textBox_Edit2 = new IPTextBox();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 130);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 60);
			this.label_Explanation.TabIndex = 1;
			// 
			// label_Textbox1
			// 
			this.label_Textbox1.CSSClass = "font12 colormain";
			this.label_Textbox1.Location = new System.Drawing.Point(225, 210);
			this.label_Textbox1.Name = "label_Textbox1";
			this.label_Textbox1.Size = new System.Drawing.Size(513, 20);
			this.label_Textbox1.TabIndex = 2;
			// 
			// textBox_Edit1
			// 
			this.textBox_Edit1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit1.IPUseCustom = false;
			this.textBox_Edit1.Location = new System.Drawing.Point(225, 232);
			this.textBox_Edit1.Name = "textBox_Edit1";
			this.textBox_Edit1.Size = new System.Drawing.Size(300, 22);
			this.textBox_Edit1.TabIndex = 3;
			// 
			// label_Textbox2
			// 
			this.label_Textbox2.CSSClass = "font12 colormain";
			this.label_Textbox2.Location = new System.Drawing.Point(225, 270);
			this.label_Textbox2.Name = "label_Textbox2";
			this.label_Textbox2.Size = new System.Drawing.Size(513, 20);
			this.label_Textbox2.TabIndex = 4;
			// 
			// textBox_Edit2
			// 
			this.textBox_Edit2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.textBox_Edit2.IPUseCustom = false;
			this.textBox_Edit2.UseSystemPasswordChar = true;
			this.textBox_Edit2.Location = new System.Drawing.Point(225, 292);
			this.textBox_Edit2.Name = "textBox_Edit2";
			this.textBox_Edit2.Size = new System.Drawing.Size(300, 22);
			this.textBox_Edit2.TabIndex = 5;
			// 
			// DlgSimpleCreds
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.textBox_Edit2);
			this.Controls.Add(this.label_Textbox2);
			this.Controls.Add(this.textBox_Edit1);
			this.Controls.Add(this.label_Textbox1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgSimpleCreds";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSimpleCreds_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.label_Textbox1, 0);
			this.Controls.SetChildIndex(this.textBox_Edit1, 0);
			this.Controls.SetChildIndex(this.label_Textbox2, 0);
			this.Controls.SetChildIndex(this.textBox_Edit2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
