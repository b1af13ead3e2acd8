/*
 * Builds a checkable product tree and reports the checked product IDs when the page closes.
 * InitDialogInstance turns each parsed product dictionary into a node keyed by its ID, so later
 * products can find their parent by that key. The AfterCheck handler enforces the single choice of
 * Type1, with m_bUpdatingChecks stopping it from reacting to its own changes. FormClosing walks
 * all nodes depth-first to build m_strReturnData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// The products of m_strProductsInfo as a tree with check boxes; a product whose Parent field names
	/// another product's ID sits under it. With SelectionType.Type1 one product can be checked, with
	/// Type2 (the default) several. On closing, m_strReturnData holds the checked IDs as "|id|id|".
	/// </summary>
	public class DlgSelectProducts3 : Dlg_Template
	{
		public enum SelectionType
		{
			Type1,
			Type2,
		}

		private const string PRODUCT_INFO_PARENT = "Parent";

		public string m_strProductsInfo;
		public string m_strExplanation;
		public string m_strExplanation2;
		public SelectionType TreeSelectionType;
		public string m_strReturnData;
		/// <summary>
		/// Set while the handler clears other nodes, because each node.Checked = false raises
		/// AfterCheck again.
		/// </summary>
		private bool m_bUpdatingChecks;

		private System.ComponentModel.IContainer components = null;
		private IPLabel label_Explanation;
		private System.Windows.Forms.TreeView treeView_Products;
		private IPLabel label_Explanation2;

		public DlgSelectProducts3()
		{
			InitializeComponent();

			this.m_strProductsInfo = "";
			this.m_strExplanation = "";
			this.m_strExplanation2 = "";
			this.TreeSelectionType = SelectionType.Type2;
			this.m_strReturnData = "";
			this.m_bUpdatingChecks = false;
		}

		/// <summary>
		/// Call after setting the public fields and before showing the page.
		/// </summary>
		public int InitDialogInstance()
		{
			InitTemplateDialogInstance();

			label_Explanation.Text = m_strExplanation;
			label_Explanation2.Text = m_strExplanation2;

			// Clearing first makes a repeat call rebuild the tree rather than add a second copy.
			treeView_Products.Nodes.Clear();
			string strParent;
			foreach (Dictionary<string, string> dictProduct in DlgDownloadAndInstallConsts.Helper_ParseProductsInfo(m_strProductsInfo))
			{
				// The dictionary indexer throws KeyNotFoundException when a product lacks its name
				// or ID entry.
				TreeNode node = new TreeNode(dictProduct[DlgDownloadAndInstallConsts.PRODUCT_INFO_NAME]);
				node.Name = dictProduct[DlgDownloadAndInstallConsts.PRODUCT_INFO_ID];
				// Find searches only nodes already added, at any depth, and the first match wins.
				// With "ID=a" then "ID=b|Parent=a", b goes under a; listed the other way round, b
				// lands at the top level.
				TreeNode[] parents = dictProduct.TryGetValue(PRODUCT_INFO_PARENT, out strParent) ? treeView_Products.Nodes.Find(strParent, true) : new TreeNode[0];
				if (parents.Length > 0)
					parents[0].Nodes.Add(node);
				else
					treeView_Products.Nodes.Add(node);
			}
			treeView_Products.ExpandAll();

			return 0;
		}

		/// <summary>
		/// With Type1, checking a product clears every other one.
		/// </summary>
		private void treeView_Products_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Nothing happens under Type2, when a node is unchecked, or on the nested events
			// raised below. Under Type1 with A checked, checking B clears A, and A's event then
			// returns here.
			if (m_bUpdatingChecks || (TreeSelectionType != SelectionType.Type1) || !e.Node.Checked)
				return;
			m_bUpdatingChecks = true;
			foreach (TreeNode node in Helper_AllNodes(treeView_Products.Nodes))
			{
				if (node != e.Node)
					node.Checked = false;
			}
			m_bUpdatingChecks = false;
		}

		/// <summary>
		/// Pre-order, each parent before its children, which sets the order of IDs in
		/// m_strReturnData.
		/// </summary>
		private static List<TreeNode> Helper_AllNodes(TreeNodeCollection nodes)
		{
			List<TreeNode> listNodes = new List<TreeNode>();
			foreach (TreeNode node in nodes)
			{
				listNodes.Add(node);
				listNodes.AddRange(Helper_AllNodes(node.Nodes));
			}
			return listNodes;
		}

		private void DlgSelectProducts3_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Reset first so a second close does not append to the last result.
			m_strReturnData = "";
			foreach (TreeNode node in Helper_AllNodes(treeView_Products.Nodes))
			{
				// Each node counts on its own; a checked parent does not bring in its children.
				// Checking a and c gives "|a|c|", and none gives "".
				if (node.Checked)
					m_strReturnData += "|" + node.Name;
			}
			if (m_strReturnData.Length > 0)
				m_strReturnData += "|";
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
		private void InitializeComponent()
		{
			this.label_Explanation = new IPLabel();
			this.treeView_Products = new System.Windows.Forms.TreeView();
			this.label_Explanation2 = new IPLabel();
			this.SuspendLayout();
			// 
			// label_Explanation
			// 
			this.label_Explanation.CSSClass = "font12 colormain";
			this.label_Explanation.Location = new System.Drawing.Point(225, 115);
			this.label_Explanation.Name = "label_Explanation";
			this.label_Explanation.Size = new System.Drawing.Size(513, 40);
			this.label_Explanation.TabIndex = 1;
			// 
			// treeView_Products
			// 
			this.treeView_Products.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.treeView_Products.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(79)), ((System.Byte)(80)), ((System.Byte)(81)));
			this.treeView_Products.CheckBoxes = true;
			this.treeView_Products.Location = new System.Drawing.Point(225, 160);
			this.treeView_Products.Name = "treeView_Products";
			this.treeView_Products.Size = new System.Drawing.Size(513, 270);
			this.treeView_Products.TabIndex = 2;
			this.treeView_Products.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Products_AfterCheck);
			// 
			// label_Explanation2
			// 
			this.label_Explanation2.CSSClass = "font12 colormain";
			this.label_Explanation2.Location = new System.Drawing.Point(225, 440);
			this.label_Explanation2.Name = "label_Explanation2";
			this.label_Explanation2.Size = new System.Drawing.Size(513, 50);
			this.label_Explanation2.TabIndex = 3;
			// 
			// DlgSelectProducts3
			// 
			this.ClientSize = new System.Drawing.Size(758, 560);
			this.Controls.Add(this.label_Explanation2);
			this.Controls.Add(this.treeView_Products);
			this.Controls.Add(this.label_Explanation);
			this.Name = "DlgSelectProducts3";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgSelectProducts3_FormClosing);
			this.Controls.SetChildIndex(this.button_Back, 0);
			this.Controls.SetChildIndex(this.button_Next, 0);
			this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
			this.Controls.SetChildIndex(this.label_Explanation, 0);
			this.Controls.SetChildIndex(this.treeView_Products, 0);
			this.Controls.SetChildIndex(this.label_Explanation2, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
