/*
 * Collects the name and poll interval for a new transaction and saves the recorded steps on a
 * worker thread. loadData fills the fields from GlobalData, and isDataValid writes the trimmed
 * name and the interval back. initSaveOperation shows the animation before the worker starts, and
 * showResult brings the table back on the UI thread with the outcome. Subclasses reuse
 * startLoading and showResult with their own save path.
 */
using System.Collections;
using System.Windows.Forms;
using csExWB;

namespace DemoApp
{
    /// <summary>
    /// The wizard's save screen for the Application Manager: the name of the new transaction and
    /// its poll interval; Save sends the recorded steps to the server.
    /// </summary>
    public class APM_SaveSettings : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Protected so that a subclass can relabel the name field.
        /// </summary>
        protected Label lbl_Name;
        private TextBox txt_Name;
        private Label lbl_PollInterval;
        private NumericUpDown num_PollInterval;
        private Label lbl_StatusText;
        private TalvaVik.LoadingAnimationControl loadingAnimationControl1;

        /// <summary>
        /// Asks the wizard to turn its Back or Next button on or off.
        /// </summary>
        public event EnableButtonEventHandler enableButton;

        public APM_SaveSettings()
        {
            InitializeComponent();
        }

        public void loadData()
        {
            txt_Name.Text = GlobalData.getInstance().SaveSequenceName;
            // NumericUpDown throws if the value lies outside its range of 1 to 1440 set in
            // InitializeComponent, so GlobalData.PollInterval must stay inside it.
            num_PollInterval.Value = GlobalData.getInstance().PollInterval;
            lbl_StatusText.Text = "";
        }

        public bool isDataValid()
        {
            // Whitespace-only names count as empty: "   " trims to length 0.
            if (txt_Name.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter a name for the transaction");
                return false;
            }
            GlobalData.getInstance().SaveSequenceName = txt_Name.Text.Trim();
            // The range 1 to 1440 fits in an int, so the cast loses nothing.
            GlobalData.getInstance().PollInterval = (int)num_PollInterval.Value;
            return true;
        }

        /// <summary>
        /// Shows the loading animation and saves on a worker thread.
        /// </summary>
        public virtual void initSaveOperation()
        {
            startLoading("Saving . . .");
            System.Threading.Thread thread = new System.Threading.Thread(saveTransaction);
            thread.Start();
        }

        private void saveTransaction()
        {
            Hashtable result = GeneralUtils.getInstance().SaveToAPMServer();
            // Success needs Status to be exactly "Success"; a missing status compares as null and
            // counts as failure.
            showResult((string)result["Desc"], "Success".Equals(result["Status"]));
        }

        protected void startLoading(string text)
        {
            // Clearing the old status keeps a previous result from showing during the new save.
            lbl_StatusText.Text = "";
            loadingAnimationControl1.LabelText = text;
            Controls.SetChildIndex(loadingAnimationControl1, 0);
            loadingAnimationControl1.AnimationControl.start();
        }

        /// <summary>
        /// Shows the outcome on the UI thread; after a failure Back and Next come on again, so
        /// that the user can correct the settings and try again.
        /// </summary>
        protected void showResult(string text, bool success)
        {
            MethodInvoker action = delegate
            {
                Controls.SetChildIndex(tableLayoutPanel1, 0);
                loadingAnimationControl1.AnimationControl.stop();
                lbl_StatusText.Text = text;
                // After a success the buttons are left as they are.
                if (!success && enableButton != null)
                {
                    enableButton("Back", true);
                    enableButton("Next", true);
                }
            };

            // InvokeRequired is true when this runs from the save thread, so the delegate is
            // queued to the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_Name = new System.Windows.Forms.Label();
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.lbl_PollInterval = new System.Windows.Forms.Label();
            this.num_PollInterval = new System.Windows.Forms.NumericUpDown();
            this.lbl_StatusText = new System.Windows.Forms.Label();
            this.loadingAnimationControl1 = new TalvaVik.LoadingAnimationControl();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_PollInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lbl_Name, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txt_Name, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_PollInterval, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.num_PollInterval, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_StatusText, 0, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_StatusText, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // lbl_Name
            // 
            this.lbl_Name.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Text = "Transaction name";
            // 
            // txt_Name
            // 
            this.txt_Name.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.TabIndex = 0;
            // 
            // lbl_PollInterval
            // 
            this.lbl_PollInterval.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_PollInterval.AutoSize = true;
            this.lbl_PollInterval.Name = "lbl_PollInterval";
            this.lbl_PollInterval.Text = "Poll interval (minutes)";
            // 
            // num_PollInterval
            // 
            this.num_PollInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.num_PollInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.num_PollInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_PollInterval.Name = "num_PollInterval";
            this.num_PollInterval.TabIndex = 1;
            this.num_PollInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lbl_StatusText
            // 
            this.lbl_StatusText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_StatusText.Name = "lbl_StatusText";
            // 
            // loadingAnimationControl1
            // 
            this.loadingAnimationControl1.BackColor = System.Drawing.SystemColors.Window;
            this.loadingAnimationControl1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingAnimationControl1.LabelText = "Saving . . .";
            this.loadingAnimationControl1.Location = new System.Drawing.Point(280, 200);
            this.loadingAnimationControl1.Name = "loadingAnimationControl1";
            this.loadingAnimationControl1.Size = new System.Drawing.Size(200, 40);
            // 
            // APM_SaveSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.loadingAnimationControl1);
            this.Name = "APM_SaveSettings";
            this.Size = new System.Drawing.Size(759, 457);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_PollInterval)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
