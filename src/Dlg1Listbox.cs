using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wizard page with a list of items of which none, one or several can be picked, as
	/// m_eSelectionMode says.
	/// </summary>
	public class Dlg1Listbox : Dlg_Template
	{
		public enum SelectionModes
		{
			None,
			Single,
			Multiple,
		}

		public string m_strExplanation;
		public SelectionModes m_eSelectionMode;
		public List<string> m_listItems;
		public List<string> m_listSelections;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.ListBox listBox_Items;

		public Dlg1Listbox()
		{
			InitializeComponent();

			// Init all the instance data.
			this.m_strExplanation = "";
			this.m_eSelectionMode = SelectionModes.Multiple;
			this.m_listItems = new List<string>();
			this.m_listSelections = new List<string>();
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page. Selections that match
		/// no item are ignored; in the single mode the last matching one stays picked. Always
		/// returns 0.
		/// </summary>
		public int InitDialogInstance()
		{
			int iRet = 0;

			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;

			listBox_Items.Items.AddRange(m_listItems.ToArray());

			if (m_eSelectionMode == SelectionModes.None)
			{
				listBox_Items.SelectionMode = SelectionMode.None;
			}
			else
			{
				listBox_Items.SelectionMode = (m_eSelectionMode == SelectionModes.Single) ? SelectionMode.One : SelectionMode.MultiSimple;

				foreach (string strSelection in m_listSelections)
				{
					int iIndex = listBox_Items.Items.IndexOf(strSelection);
					if (iIndex >= 0)
						listBox_Items.SetSelected(iIndex, true);
				}
			}

			return iRet;
		}

		/// <summary>
		/// Replaces the selections with the picked items, in list order, for every way of closing;
		/// in the no-selection mode they are left as they were.
		/// </summary>
		private void Dlg1Listbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (m_eSelectionMode == SelectionModes.None)
				return;

			m_listSelections.Clear();
			foreach (object oItem in listBox_Items.SelectedItems)
				m_listSelections.Add((string)oItem);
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
			this.label_Explanation = new IPLabel();
			this.listBox_Items = new System.Windows.Forms.ListBox();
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
			this.label_Explanation.Size = new System.Drawing.Size(513, 60);
			this.label_Explanation.TabIndex = 1;
			// 
			// listBox_Items
			// 
			this.listBox_Items.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.listBox_Items.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.listBox_Items.Location = new System.Drawing.Point(225, 180);
			this.listBox_Items.Name = "listBox_Items";
			this.listBox_Items.Size = new System.Drawing.Size(513, 300);
			this.listBox_Items.TabIndex = 2;
			// 
			// Dlg1Listbox
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.listBox_Items);
			this.Controls.Add(this.label_Explanation);
			this.Name = "Dlg1Listbox";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg1Listbox_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.listBox_Items, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
