/*
 * Shows a two-level TreeNode hierarchy as a grid of check boxes and keeps the boxes and the nodes'
 * Checked flags in step. populateData stores the root and lays each top-level node out as a
 * column: a bold box for the node, with its children's boxes beneath it. It tags each node and box
 * "Parent" or "Child". Every box's Click goes to CheckBoxClicked, which finds the node by the
 * box's text through getNode and pushes a parent's state down to its children. disableNode and
 * getLocations read the same boxes later, so populateData must run first, and every lookup matches
 * on display text.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DemoApp
{
    public partial class SecondayLocationTree : UserControl
    {
        /// <summary>
        /// Set only by populateData, and getNode reads it without a null check, so any text lookup
        /// needs populateData to have run first.
        /// </summary>
        private TreeNode rootNode = null;

        public TreeNode RootNode
        {
            get
            {
                return rootNode;
            }
        }

        public SecondayLocationTree()
        {
            InitializeComponent();
            // Right padding the width of a vertical scroll bar keeps the last column clear of the
            // bar that AutoScroll can show.
            int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            treeTableLayoutPanel.Padding = new Padding(0, 0, scrollBarWidth, 0);
        }

        /// <summary>
        /// Disables and unchecks every box whose text equals nodeName and enables all the others.
        /// Only the boxes change here; no node's Checked flag is touched.
        /// </summary>
        public void disableNode(string nodeName)
        {
            foreach (Control control in treeTableLayoutPanel.Controls)
            {
                CheckBox checkBox = control as CheckBox;
                if (checkBox == null)
                {
                    continue;
                }

                if (checkBox.Text.Equals(nodeName))
                {
                    checkBox.Enabled = false;
                    checkBox.Checked = false;
                }
                else
                {
                    // A box left disabled by an earlier call takes its Checked state from its
                    // node's parent, so a child rejoins with its parent's current state. For a
                    // parent box, that parent is the root node.
                    if (!checkBox.Enabled)
                    {
                        TreeNode node = getNode(checkBox.Text);
                        checkBox.Checked = node.Parent.Checked;
                    }
                    checkBox.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Walks each top-level node and then its children, in order, and returns the first whose
        /// Text equals str, or null. With duplicate texts the earlier match in that order wins: a
        /// first-column child that shares a name with the second column's parent is returned
        /// instead of that parent.
        /// </summary>
        public TreeNode getNode(string str)
        {
            TreeNode found = null;
            foreach (TreeNode parentNode in rootNode.Nodes)
            {
                // A parent match breaks out and is returned after the loop, while a child match
                // returns at once.
                if (parentNode.Text.Equals(str))
                {
                    found = parentNode;
                    break;
                }
                foreach (TreeNode childNode in parentNode.Nodes)
                {
                    if (childNode.Text.Equals(str))
                    {
                        return childNode;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Returns the first box in the panel's Controls order whose text equals str, or null if no
        /// box matches.
        /// </summary>
        private CheckBox getCheckBox(string str)
        {
            foreach (Control control in treeTableLayoutPanel.Controls)
            {
                CheckBox checkBox = control as CheckBox;
                if (checkBox != null && checkBox.Text.Equals(str))
                {
                    return checkBox;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the texts of the checked "Child" boxes and leaves out parent boxes even when
        /// they are checked. The result is empty when no child box is checked. Boxes were added row
        /// by row, so with columns A(a1, a2) and B(b1) all checked the list reads a1, b1, a2.
        /// </summary>
        public ArrayList getLocations()
        {
            ArrayList locations = new ArrayList();
            foreach (Control control in treeTableLayoutPanel.Controls)
            {
                CheckBox checkBox = control as CheckBox;
                if (checkBox != null && checkBox.Tag.Equals("Child") && checkBox.Checked)
                {
                    locations.Add(checkBox.Text);
                }
            }
            return locations;
        }

        /// <summary>
        /// Wired to Click, so a toggle with the mouse or the space bar reaches this handler.
        /// </summary>
        public void CheckBoxClicked(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            TreeNode node = getNode(checkBox.Text);
            Debug.WriteLine("Check box is Clicked " + checkBox.Text);
            // The checkbox has already toggled before Click fires, so its Checked value is
            // the new state.
            node.Checked = checkBox.Checked;
            // Checking a parent sets every child node but only the enabled child boxes. A box
            // disabled by disableNode keeps its unchecked look while its node follows the parent.
            if (node.Tag.Equals("Parent"))
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = checkBox.Checked;
                    CheckBox childCheckBox = getCheckBox(childNode.Text);
                    if (childCheckBox.Enabled)
                    {
                        childCheckBox.Checked = checkBox.Checked;
                    }
                }
            }
            else if (node.Tag.Equals("Child"))
            {
                node.Checked = checkBox.Checked;
            }
        }

        /// <summary>
        /// Builds one column per top-level node of rNode, with the node itself in row 0 and its
        /// children below it. maxRows is the length of the longest column. With A(a1, a2) and B(b1)
        /// that gives 2 columns and 3 rows, and row 2 of column B stays empty.
        /// </summary>
        public void populateData(TreeNode rNode)
        {
            rootNode = rNode;
            ArrayList columns = new ArrayList();
            int maxRows = 0;
            foreach (TreeNode parentNode in rootNode.Nodes)
            {
                Debug.WriteLine("Node name : " + parentNode.Text);
                ArrayList columnNodes = new ArrayList();
                columnNodes.Add(parentNode);
                foreach (TreeNode childNode in parentNode.Nodes)
                {
                    columnNodes.Add(childNode);
                }
                if (columnNodes.Count > maxRows)
                {
                    maxRows = columnNodes.Count;
                }
                columns.Add(columnNodes);
            }

            treeTableLayoutPanel.AutoScroll = true;
            treeTableLayoutPanel.SuspendLayout();
            treeTableLayoutPanel.ColumnCount = columns.Count;
            // Clearing the row styles drops the designer's fixed-height rows, so the rows added
            // below get no fixed heights.
            treeTableLayoutPanel.RowStyles.Clear();

            // Boxes are added row by row, and that sets the order in which later loops over
            // Controls see them.
            for (int row = 0; row < maxRows; row++)
            {
                for (int column = 0; column < columns.Count; column++)
                {
                    ArrayList columnNodes = (ArrayList)columns[column];
                    if (columnNodes.Count <= row)
                    {
                        continue;
                    }

                    TreeNode node = (TreeNode)columnNodes[row];
                    CheckBox checkBox = new CheckBox();
                    checkBox.Margin = new Padding(0, 0, 0, 0);
                    checkBox.Text = node.Text;
                    checkBox.Checked = node.Checked;
                    checkBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    checkBox.BackColor = Color.White;
                    checkBox.Click += new EventHandler(CheckBoxClicked);
                    // Only the first column gets a 15-pixel left margin, which indents the grid
                    // from the panel's edge.
                    if (column == 0)
                    {
                        checkBox.Margin = new Padding(15, 0, 0, 0);
                    }
                    // Row 0 holds each column's parent, so the node and its box are tagged
                    // "Parent" and the box is bold. CheckBoxClicked and getLocations branch on
                    // these tags.
                    if (row == 0)
                    {
                        node.Tag = "Parent";
                        checkBox.Font = new Font(checkBox.Font, FontStyle.Bold);
                        checkBox.Size = new Size(130, 20);
                        checkBox.Tag = "Parent";
                        Debug.WriteLine("Title : " + checkBox.Text);
                    }
                    else
                    {
                        node.Tag = "Child";
                        checkBox.Tag = "Child";
                    }
                    treeTableLayoutPanel.Controls.Add(checkBox, column, row);
                }
            }
            treeTableLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Focusing the panel on hover lets mouse-wheel input reach it, so it can scroll without a
        /// click first.
        /// </summary>
        private void treeTableLayoutPanel_MouseHover(object sender, EventArgs e)
        {
            treeTableLayoutPanel.Focus();
        }
    }
}
