/*
 * Shows a wizard page with an explanation and one extra button. The caller sets the public fields,
 * calls InitDialogInstance and then shows the form. A click on the extra button ends the form with
 * DialogResult.Yes.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with an explanation and an extra button that closes the page with
	/// DialogResult.Yes (the caller's INSTALLSHIELD_BUTTON1). Dlg2Buttons builds on it.
	/// </summary>
	public class Dlg1Button : Dlg_Template
	{
		/// <summary>
		/// InitDialogInstance copies this into the label once, so a later change does not reach a
		/// page that is already set up.
		/// </summary>
		public string m_strExplanation;
		/// <summary>
		/// Empty keeps the designer caption "Button 1".
		/// </summary>
		public string m_strButton1Caption;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.Button button_Button1;

		public Dlg1Button()
		{
			InitializeComponent();

			this.m_strExplanation = "";
			this.m_strButton1Caption = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			if (m_strButton1Caption.Length > 0)
				button_Button1.Text = m_strButton1Caption;

			return 0;
		}

		private void button_Button1_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes a modally shown form, and ShowDialog then returns Yes.
			this.DialogResult = DialogResult.Yes;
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.button_Button1 = new System.Windows.Forms.Button();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 200);
			this.label_Explanation.TabIndex = 28;
			// 
			// button_Button1
			// 
			this.button_Button1.BackColor = System.Drawing.Color.White;
			this.button_Button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Button1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Button1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Button1.Location = new System.Drawing.Point(225, 325);
			this.button_Button1.Name = "button_Button1";
			this.button_Button1.Size = new System.Drawing.Size(250, 30);
			this.button_Button1.TabIndex = 4;
			this.button_Button1.Text = "Button 1";
			this.button_Button1.UseVisualStyleBackColor = false;
			this.button_Button1.Click += new System.EventHandler(this.button_Button1_Click);
			// 
			// Dlg1Button
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Button1);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg1Button";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.button_Button1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
