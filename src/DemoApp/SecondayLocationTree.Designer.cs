namespace DemoApp
{
    partial class SecondayLocationTree
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // treeTableLayoutPanel
            // 
            this.treeTableLayoutPanel.BackColor = System.Drawing.Color.White;
            this.treeTableLayoutPanel.ColumnCount = 5;
            this.treeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.43791F));
            this.treeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.83006F));
            this.treeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.13072F));
            this.treeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9085F));
            this.treeTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.56209F));
            this.treeTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.treeTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 0, 30, 0);
            this.treeTableLayoutPanel.Name = "treeTableLayoutPanel";
            this.treeTableLayoutPanel.RowCount = 2;
            this.treeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.treeTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.treeTableLayoutPanel.Size = new System.Drawing.Size(703, 456);
            this.treeTableLayoutPanel.TabIndex = 0;
            this.treeTableLayoutPanel.MouseHover += new System.EventHandler(this.treeTableLayoutPanel_MouseHover);
            // 
            // SecondayLocationTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.treeTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 30, 0);
            this.Name = "SecondayLocationTree";
            this.Size = new System.Drawing.Size(703, 456);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel treeTableLayoutPanel;
    }
}
