/*
 * Lets the user pick a stored transaction and replace its steps with the ones recorded now. The
 * transaction names load on a worker thread into the combo box, and isDataValid copies the chosen
 * name into GlobalData.UpdateSequenceName. GetForwardNavigationConstants then reads that name,
 * fetches the stored steps and brings the comparison view to the front of panel_Parent;
 * GetBackNavigationConstants sends it back. Both directions decide by which child of panel_Parent
 * is frontmost. Every worker result is handed back through runOnUIThread, and startLoading and
 * stopLoading swap the animation and the table in front.
 */
using System.Collections;
using System.Windows.Forms;
using csExWB;

namespace DemoApp
{
    /// <summary>
    /// The wizard's update screen for the Application Manager: a transaction is chosen, its stored
    /// steps are shown beside the recorded ones, and Update replaces them.
    /// </summary>
    public class APMUpdateScreen : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox grp_ChooseTrans;
        private Label lbl_TransSelect;
        private ComboBox cmb_TransNames;
        private Panel panel_Parent;
        private Panel panel_OldUrls;
        private GroupBox grp_OldUrls;
        private ListBox list_OldUrls;
        private CompareURLScreen compareURLScreen1;
        private Label lbl_StatusText;
        private TalvaVik.LoadingAnimationControl loadingAnimationControl1;

        /// <summary>
        /// Set only on the UI thread, and only when the server reply holds a name list, so it stays
        /// false after a failed load and the load can be tried again.
        /// </summary>
        private bool sequenceNamesLoaded = false;

        public APMUpdateScreen()
        {
            InitializeComponent();
        }

        public bool isSequenceNamesLoaded()
        {
            return sequenceNamesLoaded;
        }

        public void initLoadingSequenceNames()
        {
            // The table is disabled and the animation shown before the worker starts, so the user
            // cannot pick from a half-filled list.
            startLoading("Loading . . .");
            System.Threading.Thread thread = new System.Threading.Thread(loadSequenceNames);
            thread.Start();
        }

        /// <summary>
        /// Runs on the thread started by initLoadingSequenceNames; the combo box is filled on the
        /// UI thread.
        /// </summary>
        private void loadSequenceNames()
        {
            Hashtable result = GeneralUtils.getInstance().LoadAPMSequenceNames();
            runOnUIThread(delegate
            {
                // If "sequenceList" is missing, the combo box keeps its old items, but the "Desc"
                // status text is still shown and the animation still stops.
                ArrayList names = (ArrayList)result["sequenceList"];
                if (names != null)
                {
                    cmb_TransNames.Items.Clear();
                    // The placeholder sits at index 0, so real transaction names start at index 1;
                    // isDataValid relies on this.
                    cmb_TransNames.Items.Add("Select Transaction");
                    cmb_TransNames.Items.AddRange(names.ToArray());
                    cmb_TransNames.SelectedIndex = 0;
                    sequenceNamesLoaded = true;
                }
                lbl_StatusText.Text = (string)result["Desc"];
                stopLoading();
            });
        }

        public bool isDataValid()
        {
            // -1 means nothing is selected and 0 is the placeholder, so both are refused.
            if (cmb_TransNames.SelectedIndex == -1 || cmb_TransNames.SelectedIndex == 0)
            {
                MessageBox.Show("Please select a transaction to update");
                return false;
            }
            GlobalData.getInstance().UpdateSequenceName = cmb_TransNames.SelectedItem.ToString();
            return true;
        }

        /// <summary>
        /// With the step list in front, loads the chosen transaction's steps, shows them beside the
        /// recorded ones and returns Stall; once the comparison is in front, returns Next.
        /// </summary>
        public int GetForwardNavigationConstants()
        {
            // In a control collection, index 0 is the frontmost child; both children fill the
            // panel, so only the frontmost one is visible.
            if (panel_Parent.Controls[0].Equals(compareURLScreen1))
            {
                return (int)PreviewWizard.NavigationConstants.Next;
            }

            // This fetch runs on the calling thread, not on a worker.
            Hashtable result = GeneralUtils.getInstance().LoadUrlsForTransaction(GlobalData.getInstance().UpdateSequenceName);
            lbl_StatusText.Text = (string)result["Desc"];
            ArrayList urlList = (ArrayList)result["urlList"];
            // With no list, the comparison view stays hidden and the method still returns Stall,
            // so the user remains on this page with only the status text.
            if (urlList != null)
            {
                list_OldUrls.Items.Clear();
                list_OldUrls.Items.AddRange(urlList.ToArray());
                compareURLScreen1.populateOldList(urlList);
                compareURLScreen1.populateNewList(GlobalData.getInstance().FilteredURLs);
                // Index 0 brings the comparison view in front, so the next Next press takes the
                // early return and moves on.
                panel_Parent.Controls.SetChildIndex(compareURLScreen1, 0);
            }
            return (int)PreviewWizard.NavigationConstants.Stall;
        }

        /// <summary>
        /// With the comparison in front, brings the step list back and returns Stall; otherwise
        /// returns Back.
        /// </summary>
        public int GetBackNavigationConstants()
        {
            if (panel_Parent.Controls[0].Equals(compareURLScreen1))
            {
                // Bringing the step list back in front makes the following Back press return Back.
                panel_Parent.Controls.SetChildIndex(panel_OldUrls, 0);
                return (int)PreviewWizard.NavigationConstants.Stall;
            }
            return (int)PreviewWizard.NavigationConstants.Back;
        }

        public void initUpdateOperation()
        {
            startLoading("Updating . . .");
            System.Threading.Thread thread = new System.Threading.Thread(updateSequence);
            thread.Start();
        }

        private void updateSequence()
        {
            Hashtable result = GeneralUtils.getInstance().UpdateSequence();
            runOnUIThread(delegate
            {
                stopLoading();
                lbl_StatusText.Text = (string)result["Desc"];
            });
        }

        private void runOnUIThread(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the delegate and returns at once, so the worker thread does
                // not wait for the UI.
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void startLoading(string text)
        {
            loadingAnimationControl1.LabelText = text;
            // The animation and the table are both direct children of this control; index 0 puts
            // the animation on top.
            Controls.SetChildIndex(loadingAnimationControl1, 0);
            loadingAnimationControl1.AnimationControl.start();
            tableLayoutPanel1.Enabled = false;
        }

        private void stopLoading()
        {
            // Putting the table back at index 0 hides the animation behind it.
            Controls.SetChildIndex(tableLayoutPanel1, 0);
            loadingAnimationControl1.AnimationControl.stop();
            tableLayoutPanel1.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls.Add appends, so panel_OldUrls, added first, starts at index 0 of panel_Parent
        /// and the step list is in front; likewise the table starts in front of the animation.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grp_ChooseTrans = new System.Windows.Forms.GroupBox();
            this.lbl_TransSelect = new System.Windows.Forms.Label();
            this.cmb_TransNames = new System.Windows.Forms.ComboBox();
            this.panel_Parent = new System.Windows.Forms.Panel();
            this.panel_OldUrls = new System.Windows.Forms.Panel();
            this.grp_OldUrls = new System.Windows.Forms.GroupBox();
            this.list_OldUrls = new System.Windows.Forms.ListBox();
            this.compareURLScreen1 = new DemoApp.CompareURLScreen();
            this.lbl_StatusText = new System.Windows.Forms.Label();
            this.loadingAnimationControl1 = new TalvaVik.LoadingAnimationControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.grp_ChooseTrans.SuspendLayout();
            this.panel_Parent.SuspendLayout();
            this.panel_OldUrls.SuspendLayout();
            this.grp_OldUrls.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.grp_ChooseTrans, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel_Parent, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_StatusText, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            // 
            // grp_ChooseTrans
            // 
            this.grp_ChooseTrans.Controls.Add(this.cmb_TransNames);
            this.grp_ChooseTrans.Controls.Add(this.lbl_TransSelect);
            this.grp_ChooseTrans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp_ChooseTrans.Name = "grp_ChooseTrans";
            this.grp_ChooseTrans.Text = "Transaction(s)";
            // 
            // lbl_TransSelect
            // 
            this.lbl_TransSelect.AutoSize = true;
            this.lbl_TransSelect.Location = new System.Drawing.Point(6, 24);
            this.lbl_TransSelect.Name = "lbl_TransSelect";
            this.lbl_TransSelect.Text = "Please select a transaction to update";
            // 
            // cmb_TransNames
            // 
            this.cmb_TransNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_TransNames.Location = new System.Drawing.Point(230, 20);
            this.cmb_TransNames.Name = "cmb_TransNames";
            this.cmb_TransNames.Size = new System.Drawing.Size(250, 21);
            this.cmb_TransNames.TabIndex = 0;
            // 
            // panel_Parent
            // 
            this.panel_Parent.Controls.Add(this.panel_OldUrls);
            this.panel_Parent.Controls.Add(this.compareURLScreen1);
            this.panel_Parent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Parent.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Parent.Name = "panel_Parent";
            // 
            // panel_OldUrls
            // 
            this.panel_OldUrls.Controls.Add(this.grp_OldUrls);
            this.panel_OldUrls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_OldUrls.Name = "panel_OldUrls";
            // 
            // grp_OldUrls
            // 
            this.grp_OldUrls.Controls.Add(this.list_OldUrls);
            this.grp_OldUrls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp_OldUrls.Name = "grp_OldUrls";
            this.grp_OldUrls.Text = "List of steps in the selected transaction";
            // 
            // list_OldUrls
            // 
            this.list_OldUrls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_OldUrls.Name = "list_OldUrls";
            this.list_OldUrls.IntegralHeight = false;
            // 
            // compareURLScreen1
            // 
            this.compareURLScreen1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareURLScreen1.Name = "compareURLScreen1";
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
            this.loadingAnimationControl1.LabelText = "Loading . . .";
            this.loadingAnimationControl1.Location = new System.Drawing.Point(299, 227);
            this.loadingAnimationControl1.Name = "loadingAnimationControl1";
            this.loadingAnimationControl1.Size = new System.Drawing.Size(214, 40);
            // 
            // APMUpdateScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.loadingAnimationControl1);
            this.Name = "APMUpdateScreen";
            this.Size = new System.Drawing.Size(759, 457);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.grp_ChooseTrans.ResumeLayout(false);
            this.grp_ChooseTrans.PerformLayout();
            this.panel_Parent.ResumeLayout(false);
            this.panel_OldUrls.ResumeLayout(false);
            this.grp_OldUrls.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
