/*
 * A wizard screen for choosing one primary location from a drop-down and any number of secondary
 * locations from a checkable tree. LoadLocations shows a loading animation, subscribes to the
 * shared GeneralUtils populateLocations event and runs getLocations on a new thread. The event
 * handler moves onto the UI thread, fills the tree and the combo, then hides the animation.
 * isDataValid checks both choices before the wizard moves on. Dispose unsubscribes the handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using csExWB;
using System.Collections;


namespace DemoApp
{
    public class LocationsUserControl : UserControl
    {
        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox grp_PrimaryLocation;
        private ComboBox cmb_PrimaryLocations;
        private Label lbl_PrimaryLocation;
        private GroupBox grp_SecondaryLocation;
        private TalvaVik.LoadingAnimationControl loadingAnimationControl1;
        private SecondayLocationTree secondayLocationTree1;

        private string errorMessage = null;
        /// <summary>
        /// Set while a load is in progress and cleared by the populate handler, so LoadLocations
        /// does not start a second worker thread.
        /// </summary>
        private bool locationsLoading = false;
        public string getErrorMessage()
        {
          return errorMessage;
        }

        /// <summary>
        /// Gives an empty string rather than null when nothing is selected.
        /// </summary>
        public string PrimaryLocation
        {
            get 
            {
                string primaryLocation = "";
                if(cmb_PrimaryLocations.SelectedItem != null)
                {
                    primaryLocation = cmb_PrimaryLocations.SelectedItem.ToString();
                }
                
                return primaryLocation; 
            }
        }
        public ArrayList SecondaryLocations
        {
            get
            {
                return secondayLocationTree1.getLocations();
            }
        }
        public LocationsUserControl()
        {
            InitializeComponent();
            // Stays disabled until the populate handler has filled the combo.
            cmb_PrimaryLocations.Enabled = false;
        }
        
        
        /// <summary>
        /// Raised through GeneralUtils.populateLocations and may arrive on the loader thread, so
        /// all control access goes through the populate delegate.
        /// </summary>
        public void LocationsUserControl_populateLocations(TreeNode tn)
        {
            MethodInvoker populate = new MethodInvoker(delegate
            {
                secondayLocationTree1.populateData(tn);
                // Only nodes two levels below tn become primary choices. For example, a root
                // holding state nodes whose children are city nodes yields one combo entry per
                // city.
                foreach (TreeNode n in tn.Nodes)
                {
                    foreach (TreeNode city in n.Nodes)
                    {
                        cmb_PrimaryLocations.Items.Add(city.Text);
                    }
                }
                cmb_PrimaryLocations.Enabled = true;
                locationsLoading = false;
                cmb_PrimaryLocations.SelectedItem = "California";
                // Index 0 is the front of the z-order, so the docked-fill table now covers the
                // smaller animation control.
                Controls.SetChildIndex(tableLayoutPanel1, 0);
                loadingAnimationControl1.AnimationControl.stop();
            });

            if (InvokeRequired)
            {
                // BeginInvoke queues the work on the UI thread and returns immediately, so the
                // loader thread never blocks on the UI.
                BeginInvoke(populate);
            }
            else
            {
                populate();
            }

        }

        /// <summary>
        /// Returns false if no primary is chosen, or if no secondary is checked and the user
        /// answers No.
        /// </summary>
        public bool isDataValid()
        {
            

            // The cast holds because the populate handler only adds strings.
            string primaryLocation = (string) cmb_PrimaryLocations.SelectedItem;
            if (String.IsNullOrEmpty(primaryLocation))
            {
                MessageBox.Show("Please select a primary location");
                return false;
            }

            
            bool isChecked = false;

            // Only the tree's top two levels are searched for a checked node.
            TreeNode root = secondayLocationTree1.RootNode;
            if (root.Nodes.Count > 0)
            {
                foreach (TreeNode tn in root.Nodes)
                {
                    if (tn.Checked)
                    {
                        Debug.WriteLine("Validation Selected TreeNode is " + tn.Text);
                        isChecked = true;
                        break;
                    }
                    foreach (TreeNode tn1 in tn.Nodes)
                    {
                        if (tn1.Checked)
                        {
                            Debug.WriteLine("Validation Selected TreeNode is " + tn1.Text);
                            isChecked = true;
                            break;
                        }
                    }
                }
            }
            if (!isChecked)
            {
                DialogResult dialogResult = MessageBox.Show("You have not selected any secondary locations. Would you like to proceed ?", "Confirm", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                {
                    return false;
                }
                // Proceeding with nothing checked stores an empty list in the shared GlobalData.
                GlobalData.getInstance().SecondaryLocations = new ArrayList();
            }
            
            return true;
           
        }

        public void LoadLocations()
        {
            // An empty combo is taken to mean locations are not loaded yet; a repeat call while a
            // load is running waits for that load.
            if (cmb_PrimaryLocations.Items.Count == 0 && !locationsLoading)
            {
                locationsLoading = true;
                Controls.SetChildIndex(loadingAnimationControl1, 0);
                loadingAnimationControl1.AnimationControl.start();

                // The handler is attached before the thread starts, so a fast load cannot raise
                // the event before anyone is listening.
                GeneralUtils.getInstance().populateLocations += this.LocationsUserControl_populateLocations;

                System.Threading.Thread t = new System.Threading.Thread(GeneralUtils.getInstance().getLocations);
                t.Start();
            }
        }

        private void cmb_PrimaryLocations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against an index of -1 during clearing or before the first selection, when
            // SelectedItem is null.
            if(cmb_PrimaryLocations.SelectedIndex == -1)
            {
                return;
            }
            string selectedText = cmb_PrimaryLocations.SelectedItem.ToString();

            // Passes the new primary's text to the tree, so the tree can treat that node
            // separately from the secondary choices.
            secondayLocationTree1.disableNode(selectedText);
        }

        private void tv_SecondaryLocations_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        private void tv_SecondaryLocations_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
           
            if (e.Node.Checked)
            {
                // A checked node whose text equals the primary location is unchecked again.
                if (cmb_PrimaryLocations.SelectedItem.ToString().Equals(e.Node.Text))
                {
                    e.Node.Checked = false;
                }
            }
            else if (!e.Node.Checked)
            {
                e.Node.Checked = false;
            }
            
        }

        private void tv_SecondaryLocations_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // GeneralUtils outlives the wizard: a closed wizard's screen must not be called with the
            // next wizard's locations.
            GeneralUtils.getInstance().populateLocations -= this.LocationsUserControl_populateLocations;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The animation is added before the table, so it starts in front of the table.
        /// LoadLocations and the populate handler swap which of the two is in front.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.grp_PrimaryLocation = new GroupBox();
            this.cmb_PrimaryLocations = new ComboBox();
            this.lbl_PrimaryLocation = new Label();
            this.grp_SecondaryLocation = new GroupBox();
            this.loadingAnimationControl1 = new TalvaVik.LoadingAnimationControl();
            this.secondayLocationTree1 = new SecondayLocationTree();
            this.tableLayoutPanel1.SuspendLayout();
            this.grp_PrimaryLocation.SuspendLayout();
            this.grp_SecondaryLocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.grp_PrimaryLocation, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grp_SecondaryLocation, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 48F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 37F));
            this.tableLayoutPanel1.Size = new Size(692, 446);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // grp_PrimaryLocation
            // 
            this.grp_PrimaryLocation.Controls.Add(this.cmb_PrimaryLocations);
            this.grp_PrimaryLocation.Controls.Add(this.lbl_PrimaryLocation);
            this.grp_PrimaryLocation.Dock = DockStyle.Fill;
            this.grp_PrimaryLocation.Location = new Point(3, 3);
            this.grp_PrimaryLocation.Name = "grp_PrimaryLocation";
            this.grp_PrimaryLocation.Size = new Size(686, 42);
            this.grp_PrimaryLocation.TabIndex = 0;
            this.grp_PrimaryLocation.TabStop = false;
            this.grp_PrimaryLocation.Text = "List of Primary Location(s)";
            // 
            // cmb_PrimaryLocations
            // 
            this.cmb_PrimaryLocations.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_PrimaryLocations.FormattingEnabled = true;
            this.cmb_PrimaryLocations.Location = new Point(171, 14);
            this.cmb_PrimaryLocations.Name = "cmb_PrimaryLocations";
            this.cmb_PrimaryLocations.Size = new Size(121, 21);
            this.cmb_PrimaryLocations.TabIndex = 1;
            this.cmb_PrimaryLocations.SelectedIndexChanged += new EventHandler(this.cmb_PrimaryLocations_SelectedIndexChanged);
            // 
            // lbl_PrimaryLocation
            // 
            this.lbl_PrimaryLocation.AutoSize = true;
            this.lbl_PrimaryLocation.Location = new Point(7, 18);
            this.lbl_PrimaryLocation.Name = "lbl_PrimaryLocation";
            this.lbl_PrimaryLocation.Size = new Size(155, 13);
            this.lbl_PrimaryLocation.TabIndex = 0;
            this.lbl_PrimaryLocation.Text = "Please select a primary location";
            // 
            // grp_SecondaryLocation
            // 
            this.grp_SecondaryLocation.Controls.Add(this.secondayLocationTree1);
            this.grp_SecondaryLocation.Dock = DockStyle.Fill;
            this.grp_SecondaryLocation.Location = new Point(0, 48);
            this.grp_SecondaryLocation.Margin = new Padding(0);
            this.grp_SecondaryLocation.Name = "grp_SecondaryLocation";
            this.grp_SecondaryLocation.Size = new Size(692, 361);
            this.grp_SecondaryLocation.TabIndex = 1;
            this.grp_SecondaryLocation.TabStop = false;
            this.grp_SecondaryLocation.Text = "List of Secondary Location(s)";
            // 
            // loadingAnimationControl1
            // 
            this.loadingAnimationControl1.BackColor = SystemColors.Window;
            this.loadingAnimationControl1.LabelFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.loadingAnimationControl1.LabelText = "Loading Locations";
            this.loadingAnimationControl1.Location = new Point(396, 262);
            this.loadingAnimationControl1.Name = "loadingAnimationControl1";
            this.loadingAnimationControl1.Size = new Size(187, 37);
            this.loadingAnimationControl1.TabIndex = 2;
            // 
            // secondayLocationTree1
            // 
            this.secondayLocationTree1.BackColor = Color.White;
            this.secondayLocationTree1.Dock = DockStyle.Fill;
            this.secondayLocationTree1.Location = new Point(3, 16);
            this.secondayLocationTree1.Margin = new Padding(0);
            this.secondayLocationTree1.Name = "secondayLocationTree1";
            this.secondayLocationTree1.Size = new Size(686, 342);
            this.secondayLocationTree1.TabIndex = 0;
            // 
            // LocationsUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.loadingAnimationControl1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LocationsUserControl";
            this.Size = new Size(692, 446);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.grp_PrimaryLocation.ResumeLayout(false);
            this.grp_PrimaryLocation.PerformLayout();
            this.grp_SecondaryLocation.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
    }
}
