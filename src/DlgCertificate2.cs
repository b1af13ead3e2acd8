namespace Priveren.InstallUtils
{
	/// <summary>
	/// The certificate page with its first two options only, plus a footer.
	/// </summary>
	public class DlgCertificate2 : DlgCertificate
	{
		public string m_strFooter;

		private IPLabel label_Footer;

		public DlgCertificate2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strFooter = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			radioButton_Option3.Visible = false;
			label_Option3Description.Visible = false;
			textBox_Option3.Visible = false;
			button_Option3.Visible = false;

			label_Footer.Text = m_strFooter;

			return iRet;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Footer = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Footer
			// 
			this.label_Footer.CSSClass = "font12 colormain";
			this.label_Footer.Location = new System.Drawing.Point(225, 440);
			this.label_Footer.Name = "label_Footer";
			this.label_Footer.Size = new System.Drawing.Size(513, 50);
			this.label_Footer.TabIndex = 33;
			// 
			// DlgCertificate2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Footer);
			this.Name = "DlgCertificate2";
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Footer, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
