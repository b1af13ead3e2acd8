namespace Priveren.InstallUtils
{
	/// <summary>
	/// The product selection page plus a marketing text below the products.
	/// </summary>
	public class DlgSelectProducts2 : DlgSelectProducts
	{
		public string m_strMarketingText;

		private IPLabel label_MarketingText;

		public DlgSelectProducts2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strMarketingText = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			label_MarketingText.Text = m_strMarketingText;

			return iRet;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_MarketingText = new IPLabel();
			this.SuspendLayout();
			// 
			// label_MarketingText
			// 
			this.label_MarketingText.CSSClass = "font12 colormain bold";
			this.label_MarketingText.Location = new System.Drawing.Point(225, 450);
			this.label_MarketingText.Name = "label_MarketingText";
			this.label_MarketingText.Size = new System.Drawing.Size(513, 45);
			this.label_MarketingText.TabIndex = 32;
			// 
			// DlgSelectProducts2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_MarketingText);
			this.Name = "DlgSelectProducts2";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_MarketingText, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
