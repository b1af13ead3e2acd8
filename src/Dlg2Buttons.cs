using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Dlg1Button with a second extra button that closes the page with DialogResult.No (the
	/// caller's INSTALLSHIELD_BUTTON2).
	/// </summary>
	public class Dlg2Buttons : Dlg1Button
	{
		public string m_strButton2Caption;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button button_Button2;

		public Dlg2Buttons()
		{
			InitializeComponent();

			this.m_strButton2Caption = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			base.InitDialogInstance();

			if (m_strButton2Caption.Length > 0)
				button_Button2.Text = m_strButton2Caption;

			return 0;
		}

		private void button_Button2_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.No;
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
			this.button_Button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button_Button2
			// 
			this.button_Button2.BackColor = System.Drawing.Color.White;
			this.button_Button2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Button2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Button2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Button2.Location = new System.Drawing.Point(225, 365);
			this.button_Button2.Name = "button_Button2";
			this.button_Button2.Size = new System.Drawing.Size(250, 30);
			this.button_Button2.TabIndex = 5;
			this.button_Button2.Text = "Button 2";
			this.button_Button2.UseVisualStyleBackColor = false;
			this.button_Button2.Click += new System.EventHandler(this.button_Button2_Click);
			// 
			// Dlg2Buttons
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Button2);
			this.Name = "Dlg2Buttons";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.button_Button2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
