/*
 * A user control that lets the user pick a transaction, fetch its list of steps from the server,
 * compare those steps with the filtered URLs in GlobalData, and then send an update. Each server
 * call runs on a new thread, and its results are posted back to the UI thread with BeginInvoke
 * when InvokeRequired is true. startLoading and stopLoading bring either the loading animation or
 * the main layout to the front and lock or unlock the inputs around that work. Inside panel_Parent
 * two fill-docked pages overlap, and whichever sits at child index 0 is the visible one.
 * nextClicked, isBackAllowed and isDataValid read and swap that index to step between the two
 * pages.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using csExWB;
namespace DemoApp
{
    public class EvsavoUpdate : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox grp_ChooseTrans;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btn_FetchURL;
        private System.Windows.Forms.ComboBox cmb_TransNames;
        private System.Windows.Forms.Label lbl_TransSelect;
        /// <summary>
        /// Fills the same area as panel_OldUrls inside panel_Parent, so only the one at child index
        /// 0 is visible.
        /// </summary>
        private CompareURLScreen compareURLScreen1;
        /// <summary>
        /// Sits over the table layout and only shows when startLoading moves it to child index 0 of
        /// this control.
        /// </summary>
        private TalvaVik.LoadingAnimationControl loadingAnimationControl1;
        private System.Windows.Forms.Panel panel_Parent;
        private System.Windows.Forms.ListBox list_OldUrls;
        private System.Windows.Forms.Panel panel_OldUrls;
        private System.Windows.Forms.GroupBox grp_OldUrls;
        private System.Windows.Forms.Label lbl_StatusText;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.grp_ChooseTrans = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_FetchURL = new System.Windows.Forms.Button();
            this.cmb_TransNames = new System.Windows.Forms.ComboBox();
            this.lbl_TransSelect = new System.Windows.Forms.Label();
            this.panel_Parent = new System.Windows.Forms.Panel();
            this.panel_OldUrls = new System.Windows.Forms.Panel();
            this.grp_OldUrls = new System.Windows.Forms.GroupBox();
            this.list_OldUrls = new System.Windows.Forms.ListBox();
            this.compareURLScreen1 = new DemoApp.CompareURLScreen();
            this.lbl_StatusText = new System.Windows.Forms.Label();
            this.loadingAnimationControl1 = new TalvaVik.LoadingAnimationControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.grp_ChooseTrans.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel_Parent.SuspendLayout();
            this.panel_OldUrls.SuspendLayout();
            this.grp_OldUrls.SuspendLayout();
            this.SuspendLayout();

            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.grp_ChooseTrans, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel_Parent, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_StatusText, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.05182F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 86.94818F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(759, 457);
            this.tableLayoutPanel1.TabIndex = 0;

            // grp_ChooseTrans
            this.tableLayoutPanel1.SetColumnSpan(this.grp_ChooseTrans, 2);
            this.grp_ChooseTrans.Controls.Add(this.tableLayoutPanel2);
            this.grp_ChooseTrans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp_ChooseTrans.Location = new System.Drawing.Point(3, 3);
            this.grp_ChooseTrans.Name = "grp_ChooseTrans";
            this.grp_ChooseTrans.Size = new System.Drawing.Size(753, 51);
            this.grp_ChooseTrans.TabIndex = 0;
            this.grp_ChooseTrans.TabStop = false;
            this.grp_ChooseTrans.Text = "Transaction(s)";
            // tableLayoutPanel2

            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.68421F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.31579F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 288F));
            this.tableLayoutPanel2.Controls.Add(this.btn_FetchURL, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmb_TransNames, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lbl_TransSelect, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(747, 32);
            this.tableLayoutPanel2.TabIndex = 0;
            // btn_FetchURL
            this.btn_FetchURL.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.btn_FetchURL.Location = new System.Drawing.Point(365, 4);
            this.btn_FetchURL.Name = "btn_FetchURL";
            this.btn_FetchURL.Size = new System.Drawing.Size(90, 23);
            this.btn_FetchURL.TabIndex = 0;
            this.btn_FetchURL.Text = "Fetch Steps";
            this.btn_FetchURL.UseVisualStyleBackColor = true;
            this.btn_FetchURL.Click += new System.EventHandler(this.btn_FetchURL_Click);
            // cmb_TransNames
            this.cmb_TransNames.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.cmb_TransNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_TransNames.FormattingEnabled = true;
            this.cmb_TransNames.Location = new System.Drawing.Point(197, 5);
            this.cmb_TransNames.Name = "cmb_TransNames";
            this.cmb_TransNames.Size = new System.Drawing.Size(162, 21);
            this.cmb_TransNames.TabIndex = 1;
            this.cmb_TransNames.SelectedIndexChanged += new System.EventHandler(this.cmb_TransNames_SelectedIndexChanged);

            // lbl_TransSelect
            this.lbl_TransSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.lbl_TransSelect.AutoSize = true;
            this.lbl_TransSelect.Location = new System.Drawing.Point(3, 9);
            this.lbl_TransSelect.Name = "lbl_TransSelect";
            this.lbl_TransSelect.Size = new System.Drawing.Size(188, 13);
            this.lbl_TransSelect.TabIndex = 2;
            this.lbl_TransSelect.Text = "Please select a transaction to update";

            // panel_Parent

            this.tableLayoutPanel1.SetColumnSpan(this.panel_Parent, 2);
            this.panel_Parent.Controls.Add(panel_OldUrls);
            this.panel_Parent.Controls.Add(compareURLScreen1);
            this.panel_Parent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Parent.Location = new System.Drawing.Point(0, 57);
            this.panel_Parent.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Parent.Name = "panel_Parent";
            this.panel_Parent.Size = new System.Drawing.Size(759, 379);
            this.panel_Parent.TabIndex = 2;

            // panel_OldUrls

            this.panel_OldUrls.Controls.Add(grp_OldUrls);
            this.panel_OldUrls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_OldUrls.Location = new System.Drawing.Point(0, 0);
            this.panel_OldUrls.Name = "panel_OldUrls";
            this.panel_OldUrls.Size = new System.Drawing.Size(759, 379);
            this.panel_OldUrls.TabIndex = 3;

            // grp_OldUrls
            this.grp_OldUrls.Controls.Add(list_OldUrls);
            this.grp_OldUrls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grp_OldUrls.Location = new System.Drawing.Point(0, 0);
            this.grp_OldUrls.Name = "grp_OldUrls";
            this.grp_OldUrls.Size = new System.Drawing.Size(759, 379);
            this.grp_OldUrls.TabIndex = 0;
            this.grp_OldUrls.TabStop = false;
            this.grp_OldUrls.Text = "List of steps in the selected transaction";

            // list_OldUrls
            this.list_OldUrls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_OldUrls.FormattingEnabled = true;
            this.list_OldUrls.Location = new System.Drawing.Point(3, 16);
            this.list_OldUrls.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.list_OldUrls.Name = "list_OldUrls";
            this.list_OldUrls.Size = new System.Drawing.Size(753, 360);
            this.list_OldUrls.TabIndex = 2;

            // compareURLScreen1
            this.compareURLScreen1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareURLScreen1.Location = new System.Drawing.Point(0, 0);
            this.compareURLScreen1.Name = "compareURLScreen1";
            this.compareURLScreen1.Size = new System.Drawing.Size(759, 379);
            this.compareURLScreen1.TabIndex = 1;

            this.lbl_StatusText.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.lbl_StatusText.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_StatusText, 2);
            this.lbl_StatusText.Location = new System.Drawing.Point(3, 440);
            this.lbl_StatusText.Name = "lbl_StatusText";
            this.lbl_StatusText.Size = new System.Drawing.Size(753, 13);
            this.lbl_StatusText.TabIndex = 3;
            // loadingAnimationControl1
            this.loadingAnimationControl1.BackColor = System.Drawing.SystemColors.Window;
            this.loadingAnimationControl1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingAnimationControl1.LabelText = "Loading . . .";
            this.loadingAnimationControl1.Location = new System.Drawing.Point(299, 227);
            this.loadingAnimationControl1.Name = "loadingAnimationControl1";
            this.loadingAnimationControl1.Size = new System.Drawing.Size(214, 40);
            this.loadingAnimationControl1.TabIndex = 1;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.loadingAnimationControl1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EvsavoUpdate";
            this.Size = new System.Drawing.Size(759, 457);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.grp_ChooseTrans.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel_Parent.ResumeLayout(false);
            this.panel_OldUrls.ResumeLayout(false);
            this.grp_OldUrls.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Set from the combo box when a real transaction is chosen, and reset to null when the
        /// placeholder at index 0 is chosen.
        /// </summary>
        private csExWB.SequenceData selectedData = null;

        public EvsavoUpdate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called with false by startLoading and with true by stopLoading, so the user can't change
        /// the selection while a worker thread is running.
        /// </summary>
        public void enableScreenControls(bool enable)
        {
            cmb_TransNames.Enabled = enable;
            btn_FetchURL.Enabled = enable;
            compareURLScreen1.Enabled = enable;
            panel_Parent.Enabled = enable;
            panel_OldUrls.Enabled = enable;
        }

        public bool isBackAllowed()
        {
            // panel_Parent : Contains "panelOldUrls and CompareURLScreen "
            if (panel_Parent.Controls[0].Equals(compareURLScreen1))
            {
                // If the comparison page is showing, Back only returns to the step list, and false
                // tells the caller not to leave this screen.
                panel_Parent.Controls.SetChildIndex(panel_OldUrls, 0);
                return false;
            }
            else if (panel_Parent.Controls[0].Equals(panel_OldUrls))
            {
                return true;
            }

            // Also reached when neither page is at index 0, and Back is then allowed.
            return true;
        }

        public void populateTransactionNames(Hashtable tNames)
        {
            // Wrapped in a delegate because loadTransactionNames calls this from a worker thread,
            // and the controls may only be changed on the UI thread.
            MethodInvoker action = delegate
            {

            cmb_TransNames.Items.Clear();
            list_OldUrls.Items.Clear();
            // "keys" and "values" are parallel lists, so values needs at least as many entries as
            // keys.
            ArrayList keys = (ArrayList)tNames["keys"];
            ArrayList values = (ArrayList)tNames["values"];
            
            // Add the Options string as the first string in the drop down list
            cmb_TransNames.Items.Add("Select Transaction");

            // For example, keys ["A","B"] and values [11,12] give the items: placeholder, A with
            // ID "11", B with ID "12".
            for (int i = 0, il = keys.Count; i < il; i++)
            {
                csExWB.SequenceData sqd = new csExWB.SequenceData();
                sqd.SequenceName = keys[i].ToString();
                sqd.SequenceID = values[i].ToString();

                cmb_TransNames.Items.Add(sqd);

                Logger.Log("EvsavoUpdate : Transaction ID : " + sqd.SequenceID + " Name : " + sqd.SequenceName);
            }

            // make the first element in the combo box as selected
            cmb_TransNames.SelectedIndex = 0;

            // Ends the animation that startTransactionNameLoading started before it launched the
            // worker thread.
            stopLoading();
            
            };

            if (this.InvokeRequired)
            {
                // BeginInvoke queues the action and returns at once, so the worker thread doesn't
                // wait for the list to fill.
                this.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Runs on the thread started by startTransactionNameLoading, and always ends with
        /// stopLoading except when the handle is gone.
        /// </summary>
        public void loadTransactionNames()
        {
            try
            {
                Hashtable tNames = GeneralUtils.getInstance().GetTransactionNames();
                
                // An empty table means the server could not be reached.
                if (tNames == null || tNames.Count == 0)
                {
                    // The unlock is posted to the UI thread, while the message box is shown from
                    // this worker thread.
                    this.BeginInvoke(new MethodInvoker(stopLoading));
                    MessageBox.Show("Error while fetching Transaction Names for User ");

                    return;
                }

                populateTransactionNames(tNames);
            }
            catch (Exception e)
            {
                Logger.Log("EvsavoUpdate.loadTransactionNames :: Exception " + e.Message + " StackTrace : " + e.StackTrace);

                // A closed screen has no handle and nothing left to unlock.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new MethodInvoker(stopLoading));
                }
            }
        }

        /// <summary>
        /// Called before leaving the screen, and on success it stores the chosen sequence name and
        /// ID in GlobalData for the update.
        /// </summary>
        public bool isDataValid()
        {
            Logger.Log("EvsavoUpdate : isDataValid ");

            // -1 means nothing is selected and 0 is the "Select Transaction" placeholder.
            if (cmb_TransNames.SelectedIndex == -1 || cmb_TransNames.SelectedIndex == 0)
            {                
                MessageBox.Show("Please select a transaction to update ");

                return false;
            }
            else if (cmb_TransNames.SelectedText.Equals("Select Transaction"))
            {
                MessageBox.Show("Please select a transaction to update");

                return false;
            }
            else if (list_OldUrls.Items.Count == 0 && panel_Parent.Controls[0].Equals(panel_OldUrls))
            {
                // Only asked when the step list page is in front and empty; an empty list on the
                // comparison page falls through to the final branch.
                DialogResult result = MessageBox.Show("This sequence does not have any URLs.  Would you like to proceed ?", "Confirm", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    if (cmb_TransNames.SelectedItem is csExWB.SequenceData)
                    {
                        csExWB.SequenceData sqd = (csExWB.SequenceData) cmb_TransNames.SelectedItem;

                        GlobalData.getInstance().UpdateSequenceName = sqd.SequenceName;
                        GlobalData.getInstance().UpdateSequenceID = sqd.SequenceID;
                    }
                    else
                    {
                        MessageBox.Show("Please select a valid Sequence name ");

                        return false;
                    }

                    return true;
                }

                return false;
            }
            else
            {
                // Every item past index 0 was added as SequenceData by populateTransactionNames,
                // so this cast holds for any real selection.
                csExWB.SequenceData sqd = (csExWB.SequenceData) cmb_TransNames.SelectedItem;

                GlobalData.getInstance().UpdateSequenceName = sqd.SequenceName;
                GlobalData.getInstance().UpdateSequenceID = sqd.SequenceID;

                return true;
            }
        }

        /// <summary>
        /// Runs on the thread started by initUpdateOperation; the server's answer is a table with
        /// "Status" and "Desc" entries.
        /// </summary>
        public void UpdateUrlsToServer()
        {
            try
            {
                Hashtable result = GeneralUtils.getInstance().UpdateToServer();

                MethodInvoker action = delegate
                {
                stopLoading();

                // A null or empty table counts as a failed update, with no description.
                if (result == null || result.Count == 0)
                {
                    lbl_StatusText.Text = "Update Operation : Failed ";
                }
                else
                {
                    // A non-empty table must hold both "Status" and "Desc", or ToString throws and
                    // the catch reports it.
                    string status = result["Status"].ToString();

                    string desc = result["Desc"].ToString();

                    // Only an exact, case-sensitive "Success" counts as success; any other status
                    // shows the server's description.
                    if (status.Equals("Success"))
                    {
                        lbl_StatusText.Text = "Updated Successfully . . . ";
                    }
                    else
                    {
                        lbl_StatusText.Text = "Updation Result : " + desc;
                    }
                }

                };

                if (this.InvokeRequired)
                {
                    this.BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (Exception e)
            {
                // BeginInvoke needs a window handle, so once the control has closed the error is
                // only logged.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new MethodInvoker(delegate
                    {
                        stopLoading();
                        lbl_StatusText.Text = "Error occurred : " + e.Message;
                    }));
                }

                Logger.addErrorString("Error Message : " + e.Message);
                Logger.addErrorString("StackTrace : " + e.StackTrace);
            }
           
        }

        public void initUpdateOperation()
        {
            // Set before startLoading so the animation shows the update text and not the default
            // "Loading . . .".
            loadingAnimationControl1.LabelText = "Updating . . .";

            startLoading();

            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(UpdateUrlsToServer));

            thread.Start();
        }

        /// <summary>
        /// On the step list page the first call fills the comparison page and swaps to it,
        /// returning false so the caller stays here; once the comparison page is showing it returns
        /// true.
        /// </summary>
        public bool nextClicked()
        {
            // Check whether this call is the first call or subsequent call
            if (panel_Parent.Controls[0].Equals(panel_OldUrls))
            {
                // Populate the 'compareURLScreen1' with the 'oldURLs'

                System.Collections.ArrayList oldUrls = new ArrayList();

                for (int i = 0, il = list_OldUrls.Items.Count; i < il; i++)
                {
                    // Copied as strings so the comparison screen gets a plain ArrayList and not
                    // the ListBox's item collection.
                    oldUrls.Add(list_OldUrls.Items[i].ToString());
                }

                // set the oldUrls List
                compareURLScreen1.populateOldList(oldUrls);

                // The new side comes from GlobalData.FilteredURLs, while the old side is the step
                // list just fetched from the server.
                compareURLScreen1.populateNewList(GlobalData.getInstance().FilteredURLs);


                // Swap the panels here
                panel_Parent.Controls.SetChildIndex(compareURLScreen1, 0);

                return false;
            }

            return true;
        }

        public void populateUrlsForTransaction(ArrayList urlList)
        {
            MethodInvoker action = delegate
            {

            try
            {    
                // Brings the step list page back to the front, so a new fetch also leaves the
                // comparison page.
                panel_Parent.Controls.SetChildIndex(panel_OldUrls, 0);

                // Cleared first so that a second fetch replaces the steps and doesn't add to them.
                list_OldUrls.Items.Clear();

                for (int i = 0, size = urlList.Count; i < size; i++)
                {
                    list_OldUrls.Items.Add(urlList[i].ToString());
                }

            }
            catch (Exception e)
            {
                Logger.Log("Exception e " + e.Message + "StackTrace : " + e.StackTrace);

                Logger.addErrorString("Exception e " + e.Message + "StackTrace : " + e.StackTrace);
            }

            };

            if (this.InvokeRequired)
            {
                this.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        public void loadURLsForTransaction(object arg)
        {
            try
            {
                // The argument is the selectedData passed to Thread.Start by btn_FetchURL_Click.
                SequenceData sd = (SequenceData)arg;

                ArrayList URLs = GeneralUtils.getInstance().GetUrlsForTransaction(sd.SequenceID);

                // Only null counts as an error; an empty list goes on and shows an empty step
                // page.
                if (URLs == null)
                {
                    MessageBox.Show("Error while fetching URLs for Transaction : " + sd);

                    return;
                }

                populateUrlsForTransaction(URLs);
            }
            catch (Exception e)
            {
                Logger.Log("Exception Message : " + e.Message + " Exceptioin Trace : " + e.StackTrace);

                Logger.addErrorString("Exception Message : " + e.Message + " Exceptioin Trace : " + e.StackTrace);
            }
        }

        /// <summary>
        /// Names are loaded only while no real transaction is chosen, so coming back to this screen
        /// keeps the current choice and list.
        /// </summary>
        public void startTransactionNameLoading()
        {
            if (cmb_TransNames.SelectedIndex == -1 || cmb_TransNames.SelectedIndex == 0)
            {
                startLoading();

                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(loadTransactionNames));

                thread.Start();
            }
        }

        public void startLoading()
        {
            // Child index 0 is the front of the z-order, so the animation now covers the table
            // layout.
            this.Controls.SetChildIndex(loadingAnimationControl1, 0);

            loadingAnimationControl1.AnimationControl.start();

            enableScreenControls(false);
        }

        public void stopLoading()
        {
            // Putting the table layout back at index 0 hides the animation behind it.
            this.Controls.SetChildIndex(tableLayoutPanel1, 0);

            loadingAnimationControl1.AnimationControl.stop();

            enableScreenControls(true);
        }

        private void btn_FetchURL_Click(object sender, EventArgs e)
        {
            if (cmb_TransNames.SelectedIndex == -1 || cmb_TransNames.SelectedIndex == 0)
            {
                MessageBox.Show("Please select a transaction ");
            }
            else if (cmb_TransNames.SelectedItem.Equals("Select Transaction"))
            {
                MessageBox.Show("Please select a transaction ");
            }
            else
            {
                Debug.WriteLine("Selected Index - " + cmb_TransNames.SelectedIndex);

                // Fetching starts only for a SequenceData item; any other item type does nothing.
                if (cmb_TransNames.SelectedItem is csExWB.SequenceData)
                {
                    selectedData = (SequenceData)cmb_TransNames.SelectedItem;

                    // Uses the parameterized thread start so the chosen sequence goes to
                    // loadURLsForTransaction as its object argument.
                    System.Threading.Thread thread = new System.Threading.Thread(loadURLsForTransaction);

                    thread.Start(selectedData);
                }
            }
        }

        private void cmb_TransNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmb_TransNames.SelectedIndex == -1 || cmb_TransNames.SelectedIndex == 0)
            {
                selectedData = null;
            }
            else if (cmb_TransNames.SelectedItem is System.String)
            {
                // The placeholder is the only string item, so selecting it clears the choice.
                selectedData = null;
            }
            else if (cmb_TransNames.SelectedItem is csExWB.SequenceData)
            {
                selectedData = (SequenceData)cmb_TransNames.SelectedItem;
            }
        }
    }

}
