/*
 * Shows two lists side by side: the stored steps on the left and the recorded steps on the right.
 * Each populate method clears its list first, so a repeated call replaces the old entries.
 */
using System.Collections;
using System.Windows.Forms;

namespace DemoApp
{
    /// <summary>
    /// Shows the steps stored in a transaction beside the steps recorded now, before an update
    /// replaces the one with the other.
    /// </summary>
    public class CompareURLScreen : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox grp_StoredSteps;
        private GroupBox grp_RecordedSteps;
        private ListBox list_StoredSteps;
        private ListBox list_RecordedSteps;

        public CompareURLScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The addresses of the stored steps, as strings.
        /// </summary>
        public void populateOldList(ArrayList oldUrls)
        {
            list_StoredSteps.Items.Clear();
            // Each entry is stored as its ToString text.
            foreach (object url in oldUrls)
            {
                list_StoredSteps.Items.Add(url.ToString());
            }
        }

        /// <summary>
        /// The recorded steps, as URLData.
        /// </summary>
        public void populateNewList(ArrayList newUrls)
        {
            list_RecordedSteps.Items.Clear();
            // The typed foreach casts every element, so an element that is not URLData throws
            // InvalidCastException; only its URL is shown.
            foreach (URLData ud in newUrls)
            {
                list_RecordedSteps.Items.Add(ud.URL);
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
            this.grp_StoredSteps = new System.Windows.Forms.GroupBox();
            this.grp_RecordedSteps = new System.Windows.Forms.GroupBox();
            this.list_StoredSteps = new System.Windows.Forms.ListBox();
            this.list_RecordedSteps = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.grp_StoredSteps.SuspendLayout();
            this.grp_RecordedSteps.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.grp_StoredSteps, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grp_RecordedSteps, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // grp_StoredSteps
            // 
            this.grp_StoredSteps.Controls.Add(this.list_StoredSteps);
            this.grp_StoredSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp_StoredSteps.Name = "grp_StoredSteps";
            this.grp_StoredSteps.Text = "Steps stored in the transaction";
            // 
            // grp_RecordedSteps
            // 
            this.grp_RecordedSteps.Controls.Add(this.list_RecordedSteps);
            this.grp_RecordedSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp_RecordedSteps.Name = "grp_RecordedSteps";
            this.grp_RecordedSteps.Text = "Steps recorded now";
            // 
            // list_StoredSteps
            // 
            this.list_StoredSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_StoredSteps.Name = "list_StoredSteps";
            this.list_StoredSteps.IntegralHeight = false;
            // 
            // list_RecordedSteps
            // 
            this.list_RecordedSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_RecordedSteps.Name = "list_RecordedSteps";
            this.list_RecordedSteps.IntegralHeight = false;
            // 
            // CompareURLScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CompareURLScreen";
            this.Size = new System.Drawing.Size(759, 379);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.grp_StoredSteps.ResumeLayout(false);
            this.grp_RecordedSteps.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
