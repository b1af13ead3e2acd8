using System;
using System.IO;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page showing an HTML file in a browser control, with a revalidate button that closes
	/// the page with Retry. The browser is Windows' own; under Mono the control shows nothing.
	/// </summary>
	public class Dlg1HTML : Dlg_Template
	{
		public string m_strHTMLFile;
		public string m_strRevalidateButtonCaption;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.WebBrowser webBrowser_HTML;
		private System.Windows.Forms.Button button_Revalidate;

		public Dlg1HTML()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strHTMLFile = "";
			this.m_strRevalidateButtonCaption = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Returns 1, with the
		/// reason in m_strErrorMsg, when the HTML file cannot be loaded; the page can still be
		/// shown then. Otherwise returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			if (m_strRevalidateButtonCaption.Length > 0)
				button_Revalidate.Text = m_strRevalidateButtonCaption;

			try
			{
				if (!File.Exists(m_strHTMLFile))
				{
					m_strErrorMsg = "HTML file not found: " + m_strHTMLFile;
					return 1;
				}
				webBrowser_HTML.Navigate(new Uri(Path.GetFullPath(m_strHTMLFile)));
			}
			catch (Exception ex)
			{
				m_strErrorMsg = "HTML file could not be loaded: " + ex.Message;
				return 1;
			}

			return 0;
		}

		private void button_Revalidate_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Retry;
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
		private void InitializeComponent()
		{
			this.webBrowser_HTML = new System.Windows.Forms.WebBrowser();
			this.button_Revalidate = new System.Windows.Forms.Button();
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
			// webBrowser_HTML
			// 
			this.webBrowser_HTML.Location = new System.Drawing.Point(225, 113);
			this.webBrowser_HTML.Name = "webBrowser_HTML";
			this.webBrowser_HTML.Size = new System.Drawing.Size(513, 335);
			this.webBrowser_HTML.TabIndex = 1;
			// 
			// button_Revalidate
			// 
			this.button_Revalidate.BackColor = System.Drawing.Color.White;
			this.button_Revalidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Revalidate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Revalidate.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Revalidate.Text = "Revalidate";
			this.button_Revalidate.Location = new System.Drawing.Point(225, 460);
			this.button_Revalidate.Name = "button_Revalidate";
			this.button_Revalidate.Size = new System.Drawing.Size(150, 30);
			this.button_Revalidate.TabIndex = 2;
			this.button_Revalidate.UseVisualStyleBackColor = true;
			this.button_Revalidate.Click += new System.EventHandler(this.button_Revalidate_Click);
			// 
			// Dlg1HTML
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Revalidate);
			this.Controls.Add(this.webBrowser_HTML);
			this.Name = "Dlg1HTML";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.webBrowser_HTML, 0);
			this.Controls.SetChildIndex(this.button_Revalidate, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
