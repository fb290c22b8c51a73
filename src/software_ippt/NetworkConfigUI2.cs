/*
 * Shows a modal dialog where the user enters the IP addresses of two PBX extension cards, and
 * returns the accepted strings in the public fields mIpAddress and mIpAddress_2nd.
 * InitializeLanguageSet replaces the designer's English captions and loads the error text, so it
 * should run before the dialog is shown. Typing in the first box enables OK only while that box
 * holds text. Pressing OK checks both boxes against mValidationRule, marks any failing box and
 * keeps the dialog open, and OnFormClosing repeats that check whenever the form closes with an OK
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.XPath;
using System.Text.RegularExpressions;

namespace software_ippt
{
    /// <summary>
    /// Summary for NetworkConfigUI2, Second PBX.
    /// </summary>
    public partial class NetworkConfigUI2 : System.Windows.Forms.Form
    {
        #region Field Variables
        private CLangController mLangController;

        // Regex string & invalid flag
        //      It specify the string format of entered IP address string from user
        private bool InvalidInput = false;
        private Regex mValidationRule = new Regex(@"^[0-9.]*$");
        /// <summary>
        /// Its container is this form, and it shows an icon beside any box whose error text is
        /// non-empty.
        /// </summary>
        private ErrorProvider mErrorProvider;
        private string mErrorStringIpFormat;
        #endregion
        #region Controls
            private System.Windows.Forms.GroupBox grpPbx;
            private System.Windows.Forms.Label label_PbxInfo;
            public System.Windows.Forms.TextBox text_Pbx;
            public System.Windows.Forms.TextBox text_Pbx_2nd;
            private System.Windows.Forms.Label label_PbxIp;
            private System.Windows.Forms.Label label_PbxIp_2nd;
            private System.Windows.Forms.Button button_Ok;
            private System.Windows.Forms.Button button_Cancel;
        #endregion
            // Store the values related to Sip server setting & Pbx
            public string mIpAddress = "";
            /// <summary>
            /// Both fields are written only after both boxes pass, so a cancelled or rejected
            /// dialog leaves the earlier values.
            /// </summary>
            public string mIpAddress_2nd = "";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // Initialize this UI(NetworkConfigUI2) by one resource in the language translation file
        #region Initialize this UI by one language file
        /// <summary>
        /// Initialize the language data on this UI component by translation language file.
        /// </summary>
        /// <param name="in_lc">Language controller on which the language translation is contained in.</param>
        public void InitializeLanguageSet(CLangController in_lc)
        {
            // With a null controller the designer's English texts stay, and the error string stays
            // unset.
            if (null != in_lc)
            {
                mLangController = in_lc;

                // Every caption is read from the "main_gui" section by its key.
                this.Text = in_lc.GetItem("main_gui", "G32");

                button_Ok.Text = in_lc.GetItem("main_gui", "K1");
                button_Cancel.Text = in_lc.GetItem("main_gui", "K2");

                // -------------
                grpPbx.Text = in_lc.GetItem("main_gui", "G4");

                // -------------
                label_PbxInfo.Text = in_lc.GetItem("main_gui", "G5");

                // ------------
                // The error string of IP format
                mErrorStringIpFormat = in_lc.GetItem("main_gui", "P7");

                // ------
                label_PbxIp.Text = in_lc.GetItem("main_gui", "G34");

                label_PbxIp_2nd.Text = in_lc.GetItem("main_gui", "G35");
            }
        }// End of InitializeLanguageSet

        #endregion

        public NetworkConfigUI2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NetworkConfigUI2));
            this.grpPbx = new System.Windows.Forms.GroupBox();
            this.label_PbxIp_2nd = new System.Windows.Forms.Label();
            this.label_PbxIp = new System.Windows.Forms.Label();
            this.text_Pbx = new System.Windows.Forms.TextBox();
            this.text_Pbx_2nd = new System.Windows.Forms.TextBox();
            this.label_PbxInfo = new System.Windows.Forms.Label();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.mErrorProvider = new System.Windows.Forms.ErrorProvider();
            this.grpPbx.SuspendLayout();
            this.SuspendLayout();

            this.grpPbx.Controls.Add(this.label_PbxIp_2nd);
            this.grpPbx.Controls.Add(this.label_PbxIp);
            this.grpPbx.Controls.Add(this.text_Pbx);
            this.grpPbx.Controls.Add(this.text_Pbx_2nd);
            this.grpPbx.Controls.Add(this.label_PbxInfo);
            this.grpPbx.Location = new System.Drawing.Point(8, 6);
            this.grpPbx.Name = "grpPbx";
            this.grpPbx.Size = new System.Drawing.Size(412, 138);
            this.grpPbx.TabIndex = 0;
            this.grpPbx.TabStop = false;
            this.grpPbx.Text = "PBX setting";
            this.grpPbx.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);

            // 
            // label_PbxIp
            // 
            this.label_PbxIp.Location = new System.Drawing.Point(40, 52);
            this.label_PbxIp.Name = "label_PbxIp";
            this.label_PbxIp.Size = new System.Drawing.Size(160, 23);
            this.label_PbxIp.TabIndex = 0;
            this.label_PbxIp.Text = "First:";
            this.label_PbxIp.UseMnemonic = false;
            this.label_PbxIp.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // 
            // label_PbxIp_2nd
            // 
            this.label_PbxIp_2nd.Location = new System.Drawing.Point(40, 84);
            this.label_PbxIp_2nd.Name = "label_PbxIp_2nd";
            this.label_PbxIp_2nd.Size = new System.Drawing.Size(160, 23);
            this.label_PbxIp_2nd.TabIndex = 0;
            this.label_PbxIp_2nd.Text = "Second:";
            this.label_PbxIp_2nd.UseMnemonic = false;
            this.label_PbxIp_2nd.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // 
            // text_Pbx
            // 
            this.text_Pbx.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.text_Pbx.Location = new System.Drawing.Point(200, 52);
            this.text_Pbx.MaxLength = 255;
            this.text_Pbx.Name = "text_Pbx";
            this.text_Pbx.Size = new System.Drawing.Size(136, 20);
            this.text_Pbx.TabIndex = 1;
            this.text_Pbx.Text = "";
            this.text_Pbx.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.text_Pbx.TextChanged += new EventHandler(text_Pbx_TextChanged);
            this.text_Pbx.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // 
            // text_Pbx_2nd
            // 
            this.text_Pbx_2nd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.text_Pbx_2nd.Location = new System.Drawing.Point(200, 84);
            this.text_Pbx_2nd.MaxLength = 255;
            this.text_Pbx_2nd.Name = "text_Pbx_2nd";
            this.text_Pbx_2nd.Size = new System.Drawing.Size(136, 20);
            this.text_Pbx_2nd.TabIndex = 2;
            this.text_Pbx_2nd.Text = "";
            this.text_Pbx_2nd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.text_Pbx_2nd.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // 
            // label_PbxInfo
            // 
            this.label_PbxInfo.Location = new System.Drawing.Point(12, 20);
            this.label_PbxInfo.Name = "label_PbxInfo";
            this.label_PbxInfo.Size = new System.Drawing.Size(388, 44);
            this.label_PbxInfo.TabIndex = 0;
            this.label_PbxInfo.Text = "Specify the IP address of the IP extension card installed in PBX:";
            this.label_PbxInfo.UseMnemonic = false;
            this.label_PbxInfo.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // 
            // button_Ok
            // 
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Location = new System.Drawing.Point(266, 152);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.TabIndex = 1;
            this.button_Ok.Text = "OK";
            this.button_Ok.Click += new EventHandler(button_Ok_Click);
            this.button_Ok.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(344, 152);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            
            // 
            // mErrorProvider
            // 
            // Enter the window handle to monitor
            //      Here, we specify the whole window
            this.mErrorProvider.ContainerControl = this;

            // 
            // NetworkConfigUI2
            // 
            this.AcceptButton = this.button_Ok;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(427, 188);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.grpPbx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkConfigUI2";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Network Setting";
            this.VisibleChanged += new EventHandler(OnVisibleChange);
            this.grpPbx.ResumeLayout(false);
            this.ResumeLayout(false);
            this.Font = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        }
        #endregion

          private void text_Pbx_TextChanged(object sender, System.EventArgs e)
        {
            VerifyControls();
        }

        /// <summary>
        /// Keeps the dialog open while either address breaks mValidationRule; else stores both.
        /// </summary>
        private void button_Ok_Click(object sender, System.EventArgs e)
        {
            InvalidInput = false;
            // Both boxes are checked on every press, so a box corrected since an earlier attempt
            // has its error cleared by the empty message.
            foreach (TextBox box in new TextBox[] { text_Pbx, text_Pbx_2nd })
            {
                if (mValidationRule.IsMatch(box.Text))
                {
                    mErrorProvider.SetError(box, "");
                }
                else
                {
                    mErrorProvider.SetError(box, mErrorStringIpFormat);
                    InvalidInput = true;
                }
            }

            if (InvalidInput)
            {
                // The OK button sets DialogResult to OK by itself; setting it back to None keeps
                // the modal dialog open.
                this.DialogResult = DialogResult.None;
                return;
            }

            mIpAddress = text_Pbx.Text;
            mIpAddress_2nd = text_Pbx_2nd.Text;
        }

        /// <summary>
        /// Mono closes a modal form as soon as the OK button sets its DialogResult, before Click
        /// is raised, so the OK check runs here too and cancels that close.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                button_Ok_Click(this, e);
                // InvalidInput was just set by the check above, so a bad entry cancels the close
                // and leaves the error icons visible, while a valid one stores both addresses and
                // lets the form close.
                e.Cancel = InvalidInput;
            }
            base.OnFormClosing(e);
        }

        void VerifyControls()
        {
            bool OkEnable = true;
          
            // Only the first box decides this: the second box has no TextChanged handler, so its
            // content never enables or disables OK.
            if (text_Pbx.Text == null ||
                text_Pbx.Text == String.Empty ||
                text_Pbx.Text.Length == 0)
            {
                OkEnable = false;
            }

            this.button_Ok.Enabled = OkEnable;
        }

       private void OnVisibleChange(object sender, EventArgs e)  
        {
            this.BringToFront();
            // Turning TopMost on and straight off raises the dialog above other windows without
            // leaving it pinned there.
            this.TopMost = true;
            this.TopMost = false;
            this.Activate();
        }  

    } // End of class

} // End of namespace
