/*
 * Shows a two-choice closing page with a heading, an explanation, two option buttons and a footer,
 * and reports the user's pick in m_eSelectedOption. The caller fills the caption fields, and
 * optionally m_eSelectedOption, then calls InitDialogInstance, which copies them into the controls
 * and checks the matching button. The click handlers keep m_eSelectedOption in step and uncheck
 * the other button.
 */
using System;


namespace Priveren.InstallUtils {
    public partial class DlgFinishReboot : Dlg_Template {
        public string m_strHeading2;
        public string m_strExplanation;
        public string m_strOption1Caption;
        public string m_strOption2Caption;
        public string m_strFooter; 

        // results
        public SelectedOption m_eSelectedOption;
        /// <summary>
        /// Option1 is the enum's zero value, so if the caller never sets m_eSelectedOption the
        /// first option starts checked.
        /// </summary>
        public enum SelectedOption {
            Option1,
            Option2
        };


        /******************************************************/
        /***** class constructor ******************************/
        public DlgFinishReboot() 
            : base() {

            InitializeComponent();

            this.m_bConfirmDlgClosing = false;

            m_strHeading2 = "";
            m_strExplanation = "";
            m_strOption1Caption = "";
            m_strOption2Caption = "";
            m_strFooter = "";
        }

        /******************************************************/
        /***** member functions *******************************/
        public int InitDialogInstance() {
            int iRetVal = 0;

            InitTemplateDialogInstance();

            // set variables from the installer to local class
            this.label_Heading2.Text = this.m_strHeading2;
            this.label_Explanation.Text = this.m_strExplanation;

            this.radioButton_Option1.Text = this.m_strOption1Caption;
            // Each button is set explicitly, checked or unchecked, so exactly one is checked
            // whatever state the controls had before.
            if (this.m_eSelectedOption == SelectedOption.Option1) {
                this.radioButton_Option1.Checked = true;
            } else {
                this.radioButton_Option1.Checked = false;
            }

            this.radioButton_Option2.Text = this.m_strOption2Caption;
            if (this.m_eSelectedOption == SelectedOption.Option2) {
                this.radioButton_Option2.Checked = true;
            } else {
                this.radioButton_Option2.Checked = false;
            }

            this.label_Footer.Text = this.m_strFooter;

            return iRetVal;
        }

        #region event handlers
        /******************************************************/
        /***** event handlers *********************************/
        private void radioButton_Option1_Click(object sender, EventArgs e) {
            // The choice is recorded on click and the other button is unchecked directly, keeping
            // the field and the buttons in step.
            this.m_eSelectedOption = SelectedOption.Option1;
            this.radioButton_Option2.Checked = false;
        }

        private void radioButton_Option2_Click(object sender, EventArgs e) {
            this.m_eSelectedOption = SelectedOption.Option2;
            this.radioButton_Option1.Checked = false;
        }

        #endregion event handlers

    }   // public partial class DlgFinishReboot : Dlg_Template
}   // namespace Priveren.InstallUtils
