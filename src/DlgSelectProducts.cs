using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with a check box per product of m_strProductsInfo (one product a line,
	/// "ID=..|Name=.."), checked where its ID stands in m_strSelectedProducts ("|id|id|"), which
	/// receives the checked IDs in the same form ("" for none). The refresh button, hidden while
	/// m_bHideRefreshButton holds, closes the page with DialogResult.Retry.
	/// </summary>
	public class DlgSelectProducts : Dlg_Template
	{
		public string m_strExplanation;
		public string m_strProductsInfo;
		public bool m_bHideRefreshButton;

		// User input data
		public string m_strSelectedProducts;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.Panel panel_Products;
		private System.Windows.Forms.Button button_Refresh;

		public DlgSelectProducts()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_strProductsInfo = "";
			this.m_bHideRefreshButton = false;
			this.m_strSelectedProducts = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			Helper_AddCheckBoxes(panel_Products, Helper_ProductsInfoItems(m_strProductsInfo), m_strSelectedProducts);

			button_Refresh.Visible = !m_bHideRefreshButton;

			return iRet;
		}

		private void button_Refresh_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Retry;
		}

		/// <summary>
		/// Runs for every way of closing, so Cancel, Back and Refresh hand back the choice too.
		/// </summary>
		private void DlgSelectProducts_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strSelectedProducts = Helper_GetCheckedIDs(panel_Products);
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
			this.label_Explanation = new IPLabel();
			this.panel_Products = new System.Windows.Forms.Panel();
			this.button_Refresh = new System.Windows.Forms.Button();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation.TabIndex = 28;
			// 
			// panel_Products
			// 
			this.panel_Products.AutoScroll = true;
			this.panel_Products.Location = new System.Drawing.Point(225, 160);
			this.panel_Products.Name = "panel_Products";
			this.panel_Products.Size = new System.Drawing.Size(513, 240);
			this.panel_Products.TabIndex = 4;
			// 
			// button_Refresh
			// 
			this.button_Refresh.BackColor = System.Drawing.Color.White;
			this.button_Refresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(184)), ((System.Byte)(188)));
			this.button_Refresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Refresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((System.Byte)(226)), ((System.Byte)(231)), ((System.Byte)(232)));
			this.button_Refresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_Refresh.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.button_Refresh.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.button_Refresh.Location = new System.Drawing.Point(225, 410);
			this.button_Refresh.Name = "button_Refresh";
			this.button_Refresh.Size = new System.Drawing.Size(110, 30);
			this.button_Refresh.TabIndex = 5;
			this.button_Refresh.Text = "Refresh";
			this.button_Refresh.UseVisualStyleBackColor = false;
			this.button_Refresh.Click += new System.EventHandler(this.button_Refresh_Click);
			// 
			// DlgSelectProducts
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.button_Refresh);
			this.Controls.Add(this.panel_Products);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgSelectProducts";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSelectProducts_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.panel_Products, 0);
			this.Controls.SetChildIndex(this.button_Refresh, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
