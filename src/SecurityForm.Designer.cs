namespace IPH400
{
    partial class SecurityForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel_Head = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DataGridView1 = new PPSkinDataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Button_add = new PPButton();
            this.Button_change = new PPButton();
            this.Button_delete = new PPButton();
            this.panel_Head.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Head
            // 
            this.panel_Head.BackColor = System.Drawing.Color.White;
            this.panel_Head.Controls.Add(this.label2);
            resources.ApplyResources(this.panel_Head, "panel_Head");
            this.panel_Head.Name = "panel_Head";
            this.panel_Head.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_rxHead_Paint);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.DataGridView1);
            this.panel1.Name = "panel1";
            // 
            // DataGridView1
            // 
            this.DataGridView1.AllowUserToAddRows = false;
            this.DataGridView1.AllowUserToDeleteRows = false;
            this.DataGridView1.AllowUserToResizeColumns = false;
            this.DataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(231, 246, 253);
            this.DataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataGridView1.ColumnFont = null;
            this.DataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(247, 246, 239);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Aller", 10.5F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.DataGridView1, "DataGridView1");
            this.DataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.DataGridView1.ColumnSelectBackColor = System.Drawing.Color.DeepSkyBlue;
            this.DataGridView1.ColumnSelectBackColorBegin = System.Drawing.Color.Cyan;
            this.DataGridView1.ColumnSelectForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Aller", 10.5F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(59, 188, 240);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridView1.EnableHeadersVisualStyles = false;
            this.DataGridView1.GridColor = System.Drawing.Color.Gray;
            this.DataGridView1.HeadFont = new System.Drawing.Font("Aller", 10.5F);
            this.DataGridView1.HeadSelectForeColor = System.Drawing.SystemColors.HighlightText;
            this.DataGridView1.LineNumber = false;
            this.DataGridView1.MultiSelect = false;
            this.DataGridView1.Name = "DataGridView1";
            this.DataGridView1.ReadOnly = true;
            this.DataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.DataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.DataGridView1.RowTemplate.Height = 50;
            this.DataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridView1.SkinGridColor = System.Drawing.Color.Gray;
            this.DataGridView1.TextAlign = PPSkinDataGridView.textAlign.Left;
            this.DataGridView1.TextAlignColumn = PPSkinDataGridView.textAlign.Center;
            this.DataGridView1.TitleBack = null;
            this.DataGridView1.TitleBackColorBegin = System.Drawing.Color.LightSkyBlue;
            this.DataGridView1.TitleBackColorEnd = System.Drawing.Color.DodgerBlue;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Button_add
            // 
            resources.ApplyResources(this.Button_add, "Button_add");
            this.Button_add.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button_add.IcoDown = null;
            this.Button_add.IcoIn = null;
            this.Button_add.IcoRegular = null;
            this.Button_add.IcoSize = new System.Drawing.Size(5, 5);
            this.Button_add.LineWidth = 1;
            this.Button_add.MouseDownBaseColor = System.Drawing.Color.White;
            this.Button_add.MouseDownLineColor = System.Drawing.Color.DodgerBlue;
            this.Button_add.MouseDownTextColor = System.Drawing.Color.DodgerBlue;
            this.Button_add.MouseInBaseColor = System.Drawing.Color.White;
            this.Button_add.MouseInLineColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_add.MouseInTextColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_add.Name = "Button_add";
            this.Button_add.Radius = 30;
            this.Button_add.RegularBaseColor = System.Drawing.Color.White;
            this.Button_add.RegularLineColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_add.RegularTextColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_add.UseVisualStyleBackColor = true;
            this.Button_add.Xoffset = -3;
            this.Button_add.XoffsetIco = 0;
            this.Button_add.Yoffset = 1;
            this.Button_add.YoffsetIco = 0;
            this.Button_add.Click += new System.EventHandler(this.Button_add_Click);
            // 
            // Button_change
            // 
            resources.ApplyResources(this.Button_change, "Button_change");
            this.Button_change.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button_change.IcoDown = global::IPH400.Properties.Resources.changeBlue;
            this.Button_change.IcoIn = global::IPH400.Properties.Resources.change;
            this.Button_change.IcoRegular = global::IPH400.Properties.Resources.change;
            this.Button_change.IcoSize = new System.Drawing.Size(18, 18);
            this.Button_change.LineWidth = 1;
            this.Button_change.MouseDownBaseColor = System.Drawing.Color.White;
            this.Button_change.MouseDownLineColor = System.Drawing.Color.DodgerBlue;
            this.Button_change.MouseDownTextColor = System.Drawing.Color.DodgerBlue;
            this.Button_change.MouseInBaseColor = System.Drawing.Color.White;
            this.Button_change.MouseInLineColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_change.MouseInTextColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_change.Name = "Button_change";
            this.Button_change.Radius = 30;
            this.Button_change.RegularBaseColor = System.Drawing.Color.White;
            this.Button_change.RegularLineColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_change.RegularTextColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_change.UseVisualStyleBackColor = true;
            this.Button_change.Xoffset = 8;
            this.Button_change.XoffsetIco = 8;
            this.Button_change.Yoffset = 1;
            this.Button_change.YoffsetIco = 6;
            this.Button_change.Click += new System.EventHandler(this.Button_change_Click);
            // 
            // Button_delete
            // 
            resources.ApplyResources(this.Button_delete, "Button_delete");
            this.Button_delete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button_delete.IcoDown = null;
            this.Button_delete.IcoIn = null;
            this.Button_delete.IcoRegular = null;
            this.Button_delete.IcoSize = new System.Drawing.Size(5, 5);
            this.Button_delete.LineWidth = 1;
            this.Button_delete.MouseDownBaseColor = System.Drawing.Color.White;
            this.Button_delete.MouseDownLineColor = System.Drawing.Color.DodgerBlue;
            this.Button_delete.MouseDownTextColor = System.Drawing.Color.DodgerBlue;
            this.Button_delete.MouseInBaseColor = System.Drawing.Color.White;
            this.Button_delete.MouseInLineColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_delete.MouseInTextColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_delete.Name = "Button_delete";
            this.Button_delete.Radius = 30;
            this.Button_delete.RegularBaseColor = System.Drawing.Color.White;
            this.Button_delete.RegularLineColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_delete.RegularTextColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Button_delete.UseVisualStyleBackColor = true;
            this.Button_delete.Xoffset = -2;
            this.Button_delete.XoffsetIco = 0;
            this.Button_delete.Yoffset = 1;
            this.Button_delete.YoffsetIco = 0;
            this.Button_delete.Click += new System.EventHandler(this.Button_Delete_Click);
            // 
            // SecurityForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.Button_delete);
            this.Controls.Add(this.Button_change);
            this.Controls.Add(this.Button_add);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel_Head);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SecurityForm";
            this.Load += new System.EventHandler(this.SecurityForm_Load);
            this.SizeChanged += new System.EventHandler(this.SecurityForm_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.SecurityForm_VisibleChanged);
            this.panel_Head.ResumeLayout(false);
            this.panel_Head.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel_Head;
        private System.Windows.Forms.Label label2;
        private PPSkinDataGridView DataGridView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private PPButton Button_add;
        private PPButton Button_change;
        private PPButton Button_delete;
    }
}
