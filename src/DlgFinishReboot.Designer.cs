namespace Priveren.InstallUtils {
    partial class DlgFinishReboot {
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
            this.radioButton_Option1 = new IPRadioButton();
            this.radioButton_Option2 = new IPRadioButton();
            this.label_Footer = new IPLabel();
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
            this.label_Heading2.Location = new System.Drawing.Point(225, 113);
            this.label_Heading2.Margin = new System.Windows.Forms.Padding(0);
            this.label_Heading2.Name = "label_Heading2";
            this.label_Heading2.Size = new System.Drawing.Size(513, 40);
            this.label_Heading2.TabIndex = 16;
            this.label_Heading2.Text = "Heading 2";
            // 
            // label_Explanation
            // 
            this.label_Explanation.CSSClass = "font12 colormain";
            this.label_Explanation.Location = new System.Drawing.Point(225, 163);
            this.label_Explanation.Name = "label_Explanation";
            this.label_Explanation.Size = new System.Drawing.Size(513, 135);
            this.label_Explanation.TabIndex = 17;
            this.label_Explanation.Text = "Explanation";
            // 
            // radioButton_Option1
            // 
            this.radioButton_Option1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton_Option1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(80)))), ((int)(((byte)(81)))));
            this.radioButton_Option1.IPBorderColor = System.Drawing.Color.Empty;
            this.radioButton_Option1.IPOffColor = System.Drawing.Color.Empty;
            this.radioButton_Option1.IPOnColor = System.Drawing.Color.Empty;
            this.radioButton_Option1.IPUseCustom = false;
            this.radioButton_Option1.Location = new System.Drawing.Point(240, 313);
            this.radioButton_Option1.Name = "radioButton_Option1";
            this.radioButton_Option1.Size = new System.Drawing.Size(450, 24);
            this.radioButton_Option1.TabIndex = 18;
            this.radioButton_Option1.TabStop = true;
            this.radioButton_Option1.Text = "Option 1";
            this.radioButton_Option1.UseVisualStyleBackColor = true;
            this.radioButton_Option1.Click += new System.EventHandler(this.radioButton_Option1_Click);
            // 
            // radioButton_Option2
            // 
            this.radioButton_Option2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.radioButton_Option2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(80)))), ((int)(((byte)(81)))));
            this.radioButton_Option2.IPBorderColor = System.Drawing.Color.Empty;
            this.radioButton_Option2.IPOffColor = System.Drawing.Color.Empty;
            this.radioButton_Option2.IPOnColor = System.Drawing.Color.Empty;
            this.radioButton_Option2.IPUseCustom = false;
            this.radioButton_Option2.Location = new System.Drawing.Point(240, 358);
            this.radioButton_Option2.Name = "radioButton_Option2";
            this.radioButton_Option2.Size = new System.Drawing.Size(450, 24);
            this.radioButton_Option2.TabIndex = 19;
            this.radioButton_Option2.TabStop = true;
            this.radioButton_Option2.Text = "Option 2";
            this.radioButton_Option2.UseVisualStyleBackColor = true;
            this.radioButton_Option2.Click += new System.EventHandler(this.radioButton_Option2_Click);
            // 
            // label_Footer
            // 
            this.label_Footer.CSSClass = "font12 colormain";
            this.label_Footer.Location = new System.Drawing.Point(225, 413);
            this.label_Footer.Name = "label_Footer";
            this.label_Footer.Size = new System.Drawing.Size(513, 80);
            this.label_Footer.TabIndex = 20;
            this.label_Footer.Text = "Footer";
            // 
            // DlgFinishReboot
            // 
            this.ClientSize = new System.Drawing.Size(758, 560);
            this.Controls.Add(this.label_Footer);
            this.Controls.Add(this.radioButton_Option2);
            this.Controls.Add(this.radioButton_Option1);
            this.Controls.Add(this.label_Explanation);
            this.Controls.Add(this.label_Heading2);
            this.Name = "DlgFinishReboot";
            this.Controls.SetChildIndex(this.button_Back, 0);
            this.Controls.SetChildIndex(this.button_Next, 0);
            this.Controls.SetChildIndex(this.linkLabel_Cancel, 0);
            this.Controls.SetChildIndex(this.label_Heading2, 0);
            this.Controls.SetChildIndex(this.label_Explanation, 0);
            this.Controls.SetChildIndex(this.radioButton_Option1, 0);
            this.Controls.SetChildIndex(this.radioButton_Option2, 0);
            this.Controls.SetChildIndex(this.label_Footer, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IPLabel label_Heading2;
        private IPLabel label_Explanation;
        private IPRadioButton radioButton_Option1;
        private IPRadioButton radioButton_Option2;
        private IPLabel label_Footer;
    }
}
