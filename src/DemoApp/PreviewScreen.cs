using System.Windows.Forms;
using csExWB;

namespace DemoApp
{
    /// <summary>
    /// The wizard's first screen: the recorded steps, one row a step, with the settings that are
    /// saved with each step open to editing.
    /// </summary>
    public class PreviewScreen : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox grp_Steps;
        private DataGridView grid_Steps;

        public PreviewScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the grid to the recorded steps, so that an edit changes the URLData itself.
        /// </summary>
        public void populateData()
        {
            grid_Steps.DataSource = null;
            grid_Steps.DataSource = GlobalData.getInstance().FilteredURLs;
        }

        /// <summary>
        /// The columns are made from URLData once the binding is done; the address and what the
        /// browser saw of it are not for editing, the rest is (Mono makes every column of a list
        /// that is no IBindingList read-only).
        /// </summary>
        private void grid_Steps_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (grid_Steps.Columns.Count > 0)
            {
                foreach (DataGridViewColumn column in grid_Steps.Columns)
                {
                    column.ReadOnly = column.Name == "URL";
                }
                grid_Steps.Columns["ResponseHeaders"].Visible = false;
                grid_Steps.Columns["PostString"].Visible = false;
            }
        }

        public bool isDataValid()
        {
            grid_Steps.EndEdit();
            if (GlobalData.getInstance().FilteredURLs.Count == 0)
            {
                MessageBox.Show("No step is recorded yet. Please record the steps of the transaction first.");
                return false;
            }
            return true;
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
            this.grp_Steps = new System.Windows.Forms.GroupBox();
            this.grid_Steps = new System.Windows.Forms.DataGridView();
            this.grp_Steps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_Steps)).BeginInit();
            this.SuspendLayout();
            // 
            // grp_Steps
            // 
            this.grp_Steps.Controls.Add(this.grid_Steps);
            this.grp_Steps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp_Steps.Name = "grp_Steps";
            this.grp_Steps.Text = "Recorded steps";
            // 
            // grid_Steps
            // 
            this.grid_Steps.AllowUserToAddRows = false;
            this.grid_Steps.AllowUserToDeleteRows = false;
            this.grid_Steps.AutoGenerateColumns = true;
            this.grid_Steps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_Steps.Name = "grid_Steps";
            this.grid_Steps.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.grid_Steps_DataBindingComplete);
            // 
            // PreviewScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grp_Steps);
            this.Name = "PreviewScreen";
            this.Size = new System.Drawing.Size(759, 457);
            this.grp_Steps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_Steps)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
