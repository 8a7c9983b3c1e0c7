using System;
using System.Collections;
using System.Windows.Forms;
using csExWB;

namespace DemoApp
{
    /// <summary>
    /// The main window: the choice of monitoring server, the sign-in, the recording of the steps,
    /// and Save and Update, which open the wizard.
    /// The web browser component that the original window hosted is not to be had here: the
    /// address box and its Go button are a plain stand-in for it, and an entered address is
    /// recorded as the browser's navigation to it would be.
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private RadioButton rdo_AppManager;
        private RadioButton rdo_Evsavo;
        private Label lbl_Host;
        private TextBox txt_Host;
        private Label lbl_Port;
        private TextBox txt_Port;
        private CheckBox chk_UseHttps;
        private Label lbl_UserName;
        private TextBox txt_UserName;
        private Label lbl_Password;
        private TextBox txt_Password;
        private Button btn_SignIn;
        private Label lbl_SignInStatus;
        private Label lbl_Address;
        private ComboBox cmb_Address;
        private Button btn_Go;
        private Label lbl_RecordStatus;
        private Button btn_Save;
        private Button btn_Update;

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The PreviewWizard.ToolType of the chosen server.
        /// </summary>
        private int ToolCode
        {
            get { return (int)(rdo_Evsavo.Checked ? PreviewWizard.ToolType.Evsavo : PreviewWizard.ToolType.ApplicationManager); }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            GeneralUtils utils = GeneralUtils.getInstance();
            utils.populateDomainFilterList();
            utils.populateFileExtensions();
            utils.populateMimeExtensions();
            utils.populateFileMimeMap();
            if (utils.ReadServerDetailsFromDisk())
            {
                txt_UserName.Text = GlobalData.getInstance().EmailID;
                txt_Password.Text = GlobalData.getInstance().Password;
            }
            txt_Host.Text = GlobalData.getInstance().HostName;
            txt_Port.Text = GlobalData.getInstance().PortNo.ToString();
        }

        private void btn_SignIn_Click(object sender, EventArgs e)
        {
            int portNo;
            if (!int.TryParse(txt_Port.Text, out portNo))
            {
                lbl_SignInStatus.Text = "The port must be a whole number";
                return;
            }
            bool signedIn;
            if (rdo_Evsavo.Checked)
            {
                GlobalData.getInstance().HostName = txt_Host.Text;
                GlobalData.getInstance().PortNo = portNo;
                signedIn = GeneralUtils.getInstance().GetAndStoreAPIKey(txt_UserName.Text, txt_Password.Text);
            }
            else
            {
                Hashtable ht = new Hashtable();
                ht["userName"] = txt_UserName.Text;
                ht["password"] = txt_Password.Text;
                ht["hostName"] = txt_Host.Text;
                ht["portNo"] = portNo;
                ht["useHttps"] = chk_UseHttps.Checked;
                signedIn = GeneralUtils.getInstance().isCredentialsValid(ht);
            }
            lbl_SignInStatus.Text = signedIn ? "Signed in as " + txt_UserName.Text : "Sign-in failed: check the server, the user name and the password";
        }

        private void btn_Go_Click(object sender, EventArgs e)
        {
            string address = cmb_Address.Text.Trim();
            if (address.Length == 0)
            {
                return;
            }
            ComboBoxIconItem item = new ComboBoxIconItem();
            item.New(address);
            cmb_Address.Items.Add(item);

            URLData ud = new URLData();
            ud.URL = address;
            ArrayList steps = GlobalData.getInstance().FilteredURLs;
            if (GeneralUtils.getInstance().isUrlUseful(ud))
            {
                steps.Add(ud);
                lbl_RecordStatus.Text = steps.Count + " step(s) recorded";
            }
            else
            {
                lbl_RecordStatus.Text = address + " is filtered out; " + steps.Count + " step(s) recorded";
            }
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            showWizard((int)PreviewWizard.ActionType.NewSequence);
        }

        private void btn_Update_Click(object sender, EventArgs e)
        {
            showWizard((int)PreviewWizard.ActionType.Update);
        }

        /// <summary>
        /// actionCode is a PreviewWizard.ActionType: a new sequence is saved, or one is updated.
        /// </summary>
        private void showWizard(int actionCode)
        {
            GlobalData.getInstance().ActionCode = actionCode;
            using (PreviewWizard wizard = new PreviewWizard())
            {
                wizard.ToolCode = ToolCode;
                wizard.ShowDialog(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rdo_AppManager = new System.Windows.Forms.RadioButton();
            this.rdo_Evsavo = new System.Windows.Forms.RadioButton();
            this.lbl_Host = new System.Windows.Forms.Label();
            this.txt_Host = new System.Windows.Forms.TextBox();
            this.lbl_Port = new System.Windows.Forms.Label();
            this.txt_Port = new System.Windows.Forms.TextBox();
            this.chk_UseHttps = new System.Windows.Forms.CheckBox();
            this.lbl_UserName = new System.Windows.Forms.Label();
            this.txt_UserName = new System.Windows.Forms.TextBox();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.btn_SignIn = new System.Windows.Forms.Button();
            this.lbl_SignInStatus = new System.Windows.Forms.Label();
            this.lbl_Address = new System.Windows.Forms.Label();
            this.cmb_Address = new System.Windows.Forms.ComboBox();
            this.btn_Go = new System.Windows.Forms.Button();
            this.lbl_RecordStatus = new System.Windows.Forms.Label();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Update = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rdo_AppManager
            // 
            this.rdo_AppManager.AutoSize = true;
            this.rdo_AppManager.Checked = true;
            this.rdo_AppManager.Location = new System.Drawing.Point(12, 12);
            this.rdo_AppManager.Name = "rdo_AppManager";
            this.rdo_AppManager.TabIndex = 0;
            this.rdo_AppManager.TabStop = true;
            this.rdo_AppManager.Text = "Application Manager";
            // 
            // rdo_Evsavo
            // 
            this.rdo_Evsavo.AutoSize = true;
            this.rdo_Evsavo.Location = new System.Drawing.Point(180, 12);
            this.rdo_Evsavo.Name = "rdo_Evsavo";
            this.rdo_Evsavo.TabIndex = 1;
            this.rdo_Evsavo.Text = "Evsavo";
            // 
            // lbl_Host
            // 
            this.lbl_Host.AutoSize = true;
            this.lbl_Host.Location = new System.Drawing.Point(12, 45);
            this.lbl_Host.Name = "lbl_Host";
            this.lbl_Host.Text = "Host";
            // 
            // txt_Host
            // 
            this.txt_Host.Location = new System.Drawing.Point(120, 42);
            this.txt_Host.Name = "txt_Host";
            this.txt_Host.Size = new System.Drawing.Size(220, 20);
            this.txt_Host.TabIndex = 2;
            // 
            // lbl_Port
            // 
            this.lbl_Port.AutoSize = true;
            this.lbl_Port.Location = new System.Drawing.Point(350, 45);
            this.lbl_Port.Name = "lbl_Port";
            this.lbl_Port.Text = "Port";
            // 
            // txt_Port
            // 
            this.txt_Port.Location = new System.Drawing.Point(385, 42);
            this.txt_Port.Name = "txt_Port";
            this.txt_Port.Size = new System.Drawing.Size(60, 20);
            this.txt_Port.TabIndex = 3;
            // 
            // chk_UseHttps
            // 
            this.chk_UseHttps.AutoSize = true;
            this.chk_UseHttps.Location = new System.Drawing.Point(460, 44);
            this.chk_UseHttps.Name = "chk_UseHttps";
            this.chk_UseHttps.TabIndex = 4;
            this.chk_UseHttps.Text = "Use HTTPS";
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.AutoSize = true;
            this.lbl_UserName.Location = new System.Drawing.Point(12, 75);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Text = "User name / e-mail";
            // 
            // txt_UserName
            // 
            this.txt_UserName.Location = new System.Drawing.Point(120, 72);
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.Size = new System.Drawing.Size(220, 20);
            this.txt_UserName.TabIndex = 5;
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.Location = new System.Drawing.Point(350, 75);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Text = "Password";
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(410, 72);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.Size = new System.Drawing.Size(150, 20);
            this.txt_Password.TabIndex = 6;
            this.txt_Password.UseSystemPasswordChar = true;
            // 
            // btn_SignIn
            // 
            this.btn_SignIn.Location = new System.Drawing.Point(570, 70);
            this.btn_SignIn.Name = "btn_SignIn";
            this.btn_SignIn.Size = new System.Drawing.Size(90, 23);
            this.btn_SignIn.TabIndex = 7;
            this.btn_SignIn.Text = "Sign in";
            this.btn_SignIn.Click += new System.EventHandler(this.btn_SignIn_Click);
            // 
            // lbl_SignInStatus
            // 
            this.lbl_SignInStatus.Location = new System.Drawing.Point(12, 100);
            this.lbl_SignInStatus.Name = "lbl_SignInStatus";
            this.lbl_SignInStatus.Size = new System.Drawing.Size(650, 20);
            // 
            // lbl_Address
            // 
            this.lbl_Address.AutoSize = true;
            this.lbl_Address.Location = new System.Drawing.Point(12, 135);
            this.lbl_Address.Name = "lbl_Address";
            this.lbl_Address.Text = "Address";
            // 
            // cmb_Address
            // 
            this.cmb_Address.Location = new System.Drawing.Point(120, 132);
            this.cmb_Address.Name = "cmb_Address";
            this.cmb_Address.Size = new System.Drawing.Size(440, 21);
            this.cmb_Address.TabIndex = 8;
            // 
            // btn_Go
            // 
            this.btn_Go.Location = new System.Drawing.Point(570, 130);
            this.btn_Go.Name = "btn_Go";
            this.btn_Go.Size = new System.Drawing.Size(90, 23);
            this.btn_Go.TabIndex = 9;
            this.btn_Go.Text = "Go";
            this.btn_Go.Click += new System.EventHandler(this.btn_Go_Click);
            // 
            // lbl_RecordStatus
            // 
            this.lbl_RecordStatus.Location = new System.Drawing.Point(12, 160);
            this.lbl_RecordStatus.Name = "lbl_RecordStatus";
            this.lbl_RecordStatus.Size = new System.Drawing.Size(650, 20);
            this.lbl_RecordStatus.Text = "0 step(s) recorded";
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(474, 190);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(90, 23);
            this.btn_Save.TabIndex = 10;
            this.btn_Save.Text = "Save";
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Update
            // 
            this.btn_Update.Location = new System.Drawing.Point(570, 190);
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Size = new System.Drawing.Size(90, 23);
            this.btn_Update.TabIndex = 11;
            this.btn_Update.Text = "Update";
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // frmMain
            // 
            this.AcceptButton = this.btn_Go;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 225);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.rdo_AppManager, this.rdo_Evsavo, this.lbl_Host, this.txt_Host, this.lbl_Port,
                this.txt_Port, this.chk_UseHttps, this.lbl_UserName, this.txt_UserName, this.lbl_Password,
                this.txt_Password, this.btn_SignIn, this.lbl_SignInStatus, this.lbl_Address, this.cmb_Address,
                this.btn_Go, this.lbl_RecordStatus, this.btn_Save, this.btn_Update});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "DemoApp - Transaction Recorder";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
