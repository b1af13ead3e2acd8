namespace Priveren.InstallUtils {
    partial class DlgFinish2 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label_Heading2 = new IPLabel();
            this.label_Explanation = new IPLabel();
            this.tableLayoutPanel_Summary = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // button_Back
            // 
            this.button_Back.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(184)))), ((int)(((byte)(188)))));
            this.button_Back.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(231)))), ((int)(((byte)(232)))));
            this.button_Back.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(231)))), ((int)(((byte)(232)))));
            // 
            // button_Next
            // 
            this.button_Next.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(123)))), ((int)(((byte)(137)))));
            this.button_Next.FlatAppearance.BorderSize = 0;
            this.button_Next.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(156)))), ((int)(((byte)(165)))));
            this.button_Next.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(156)))), ((int)(((byte)(165)))));
            // 
            // label_Heading2
            // 
            this.label_Heading2.CSSClass = "font12 colormain bold";
            this.label_Heading2.Location = new System.Drawing.Point(225, 110);
            this.label_Heading2.Margin = new System.Windows.Forms.Padding(0);
            this.label_Heading2.Name = "label_Heading2";
            this.label_Heading2.Size = new System.Drawing.Size(513, 30);
            this.label_Heading2.TabIndex = 28;
            this.label_Heading2.Text = "Heading 2";
            // 
            // label_Explanation
            // 
            this.label_Explanation.CSSClass = "font12 colormain";
            this.label_Explanation.Location = new System.Drawing.Point(225, 142);
            this.label_Explanation.Name = "label_Explanation";
            this.label_Explanation.Size = new System.Drawing.Size(513, 73);
            this.label_Explanation.TabIndex = 29;
            this.label_Explanation.Text = "Explanation";
            // 
            // tableLayoutPanel_Summary
            // 
            this.tableLayoutPanel_Summary.ColumnCount = 3;
            this.tableLayoutPanel_Summary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 230F));
            this.tableLayoutPanel_Summary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayoutPanel_Summary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel_Summary.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(80)))), ((int)(((byte)(81)))));
            this.tableLayoutPanel_Summary.Location = new System.Drawing.Point(225, 218);
            this.tableLayoutPanel_Summary.Name = "tableLayoutPanel_Summary";
            this.tableLayoutPanel_Summary.RowCount = 2;
            this.tableLayoutPanel_Summary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Summary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Summary.Size = new System.Drawing.Size(513, 275);
            this.tableLayoutPanel_Summary.TabIndex = 30;
            // 
            // DlgFinish2
            // 
            this.ClientSize = new System.Drawing.Size(758, 560);
            this.Controls.Add(this.tableLayoutPanel_Summary);
            this.Controls.Add(this.label_Explanation);
            this.Controls.Add(this.label_Heading2);
            this.Name = "DlgFinish2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgFinish2_FormClosing);
            this.Controls.SetChildIndex(this.button_Back, 0);
            this.Controls.SetChildIndex(this.button_Next, 0);
            this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
            this.Controls.SetChildIndex(this.label_Heading2, 0);
            this.Controls.SetChildIndex(this.label_Explanation, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel_Summary, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IPLabel label_Heading2;
        private IPLabel label_Explanation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Summary;
    }
}
