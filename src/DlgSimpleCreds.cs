namespace Priveren.InstallUtils
{
	/// <summary>
	/// The two-text-box page as a name and a password, with hide and disable flags for each box;
	/// Next carries m_strOKButtonCaption. Its caller sets no template options, so the frame keeps
	/// its defaults.
	/// </summary>
	public class DlgSimpleCreds : Dlg2Textboxes
	{
		public string m_strOKButtonCaption;
		public bool m_bHideEdit1;
		public bool m_bHideEdit2;
		public bool m_bDisableEdit1;
		public bool m_bDisableEdit2;

		public DlgSimpleCreds()
		{
			// Init all the instance data.
			this.m_strOKButtonCaption = "";
			this.m_bHideEdit1 = false;
			this.m_bHideEdit2 = false;
			this.m_bDisableEdit1 = false;
			this.m_bDisableEdit2 = false;
			this.textBox_Edit2.UseSystemPasswordChar = true;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			if (m_strOKButtonCaption.Length > 0)
				m_strNextButtonCaption = m_strOKButtonCaption;

			int iRet = base.InitDialogInstance();

			label_Textbox1Caption.Visible = !m_bHideEdit1;
			textBox_Edit1.Visible = !m_bHideEdit1;
			label_Textbox2Caption.Visible = !m_bHideEdit2;
			textBox_Edit2.Visible = !m_bHideEdit2;
			textBox_Edit1.Enabled = !m_bDisableEdit1;
			textBox_Edit2.Enabled = !m_bDisableEdit2;

			return iRet;
		}
	}
}
