using System;
using System.Net;
using System.Windows.Forms;

namespace DemoApp
{
    /// <summary>
    /// Asks for the proxy's user name and password when the proxy answers 407; OK makes them the
    /// credentials of the default proxy, so that the next request passes.
    /// </summary>
    public class frmAuthenticate : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbl_UserName;
        private Label lbl_Password;
        private TextBox txt_UserName;
        private TextBox txt_Password;
        private Button btn_OK;
        private Button btn_Cancel;

        public frmAuthenticate()
        {
            InitializeComponent();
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
            this.lbl_UserName = new System.Windows.Forms.Label();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.txt_UserName = new System.Windows.Forms.TextBox();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.AutoSize = true;
            this.lbl_UserName.Location = new System.Drawing.Point(12, 15);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Text = "User name";
            // 
            // lbl_Password
            // 
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.Location = new System.Drawing.Point(12, 41);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Text = "Password";
            // 
            // txt_UserName
            // 
            this.txt_UserName.Location = new System.Drawing.Point(90, 12);
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.Size = new System.Drawing.Size(180, 20);
            this.txt_UserName.TabIndex = 0;
            // 
            // txt_Password
            // 
            this.txt_Password.Location = new System.Drawing.Point(90, 38);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.Size = new System.Drawing.Size(180, 20);
            this.txt_Password.TabIndex = 1;
            this.txt_Password.UseSystemPasswordChar = true;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(114, 70);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(195, 70);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            // 
            // frmAuthenticate
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(284, 105);
            this.Controls.Add(this.lbl_UserName);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.txt_UserName);
            this.Controls.Add(this.txt_Password);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAuthenticate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Proxy Authentication";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            Logger.Log("frmAuthenticate : proxy credentials set for " + txt_UserName.Text);
            WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(txt_UserName.Text, txt_Password.Text);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
