/*
 * Adds a third radio option with a description under it to the inherited two-option failover page,
 * and a flag to disable each option. The caller fills the public fields, calls InitDialogInstance
 * and shows the page. On closing, a checked third option overrides the choice the inherited
 * handler already stored.
 */
using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The failover page with three described options, each of which can be disabled.
	/// </summary>
	public class DlgFailoverS2Role : DlgFailoverS1Role
	{
		public string m_strOption3Caption;
		public string m_strOption3Description;
		/// <summary>
		/// Each flag only sets its radio button's Enabled state and leaves m_eSelectedOption as it
		/// is.
		/// </summary>
		public bool m_bDisableOption1;
		public bool m_bDisableOption2;
		public bool m_bDisableOption3;

		private System.ComponentModel.IContainer components = null;
		private IPRadioButton radioButton_Option3;
		private IPLabel label_Option3Description;

		public DlgFailoverS2Role()
		{
			InitializeComponent();

			this.m_strOption3Caption = "";
			this.m_strOption3Description = "";
			this.m_bDisableOption1 = false;
			this.m_bDisableOption2 = false;
			this.m_bDisableOption3 = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			// Declared with new, so this body runs only through a DlgFailoverS2Role reference. A
			// call through a base type skips option 3 and the disable flags.
			base.InitDialogInstance();

			if (m_strOption3Caption.Length > 0)
				radioButton_Option3.Text = m_strOption3Caption;
			radioButton_Option3.Checked = (m_eSelectedOption == SelectedOption.Option3);
			label_Option3Description.Text = m_strOption3Description;

			// Enabled is set after Checked and does not clear it, so a disabled option that
			// matches m_eSelectedOption still shows as selected and is reported back on close.
			radioButton_Option1.Enabled = !m_bDisableOption1;
			radioButton_Option2.Enabled = !m_bDisableOption2;
			radioButton_Option3.Enabled = !m_bDisableOption3;

			return 0;
		}

		/// <summary>
		/// Runs after the base page's handler, which has already stored options 1 and 2.
		/// </summary>
		private void DlgFailoverS2Role_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (radioButton_Option3.Checked)
				m_eSelectedOption = SelectedOption.Option3;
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
			this.radioButton_Option3 = new IPRadioButton();
			this.label_Option3Description = new IPLabel();
			this.SuspendLayout();
			// 
			// radioButton_Option3
			// 
			this.radioButton_Option3.BackColor = System.Drawing.Color.Transparent;
			this.radioButton_Option3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.radioButton_Option3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.radioButton_Option3.IPBorderColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPOffColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPOnColor = System.Drawing.Color.Empty;
			this.radioButton_Option3.IPUseCustom = false;
			this.radioButton_Option3.Location = new System.Drawing.Point(225, 350);
			this.radioButton_Option3.Name = "radioButton_Option3";
			this.radioButton_Option3.Size = new System.Drawing.Size(513, 20);
			this.radioButton_Option3.TabIndex = 6;
			this.radioButton_Option3.TabStop = true;
			this.radioButton_Option3.Text = "Option 3";
			this.radioButton_Option3.UseVisualStyleBackColor = true;
			// 
			// label_Option3Description
			// 
			this.label_Option3Description.CSSClass = "font12 colormain";
			this.label_Option3Description.Location = new System.Drawing.Point(240, 373);
			this.label_Option3Description.Name = "label_Option3Description";
			this.label_Option3Description.Size = new System.Drawing.Size(498, 45);
			this.label_Option3Description.TabIndex = 34;
			// 
			// DlgFailoverS2Role
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Option3Description);
			this.Controls.Add(this.radioButton_Option3);
			this.Name = "DlgFailoverS2Role";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgFailoverS2Role_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.radioButton_Option3, 0);
			this.Controls.SetChildIndex(this.label_Option3Description, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
