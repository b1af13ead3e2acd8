using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The serial number page plus a captioned drop-down of m_listCombobox; m_strSelection picks
	/// an item and receives the user's choice ("" for none). Its caller sets no button caption,
	/// so the button stays hidden.
	/// </summary>
	public class DlgSerialNumber2 : DlgSerialNumber
	{
		public string m_strComboBox_DropdownCaption;
		public List<string> m_listCombobox;

		// User input data
		public string m_strSelection;

		private IPLabel label_ComboBox;
		private System.Windows.Forms.ComboBox comboBox_Selection;

		public DlgSerialNumber2()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strComboBox_DropdownCaption = "";
			this.m_listCombobox = new List<string>();
			this.m_strSelection = "";
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Always returns 0.
		/// </summary>
		public new int InitDialogInstance()
		{
			int iRet = base.InitDialogInstance();

			if (m_strComboBox_DropdownCaption.Length > 0)
				label_ComboBox.Text = m_strComboBox_DropdownCaption;

			comboBox_Selection.Items.Clear();
			comboBox_Selection.Items.AddRange(m_listCombobox.ToArray());
			comboBox_Selection.SelectedIndex = m_listCombobox.IndexOf(m_strSelection);

			return iRet;
		}

		private void DlgSerialNumber2_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_strSelection = Convert.ToString(comboBox_Selection.SelectedItem);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_ComboBox = new IPLabel();
			this.comboBox_Selection = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label_ComboBox
			// 
			this.label_ComboBox.CSSClass = "font12 colormain";
			this.label_ComboBox.Location = new System.Drawing.Point(225, 210);
			this.label_ComboBox.Name = "label_ComboBox";
			this.label_ComboBox.Size = new System.Drawing.Size(300, 15);
			this.label_ComboBox.TabIndex = 32;
			this.label_ComboBox.Text = "Selection:";
			this.label_ComboBox.VerticalTextAlign = IPLabel.TextAlign.bottom;
			// 
			// comboBox_Selection
			// 
			this.comboBox_Selection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Selection.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.comboBox_Selection.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.comboBox_Selection.FormattingEnabled = true;
			this.comboBox_Selection.Location = new System.Drawing.Point(225, 227);
			this.comboBox_Selection.Name = "comboBox_Selection";
			this.comboBox_Selection.Size = new System.Drawing.Size(300, 21);
			this.comboBox_Selection.TabIndex = 6;
			// 
			// DlgSerialNumber2
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.comboBox_Selection);
			this.Controls.Add(this.label_ComboBox);
			this.Name = "DlgSerialNumber2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSerialNumber2_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_ComboBox, 0);
			this.Controls.SetChildIndex(this.comboBox_Selection, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
