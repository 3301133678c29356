namespace IPH400
{
    partial class Rs232RoutingForm
    {
        /// <summary>
        /// 必需的設計器變量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        /// <param name="disposing">如果應該釋放託管資源，為 true；否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗體設計器生成的程式碼

        /// <summary>
        /// 設計器支持所需的方法 - 不要
        /// 使用代碼編輯器修改此方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rs232RoutingForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel_Head = new System.Windows.Forms.Panel();
            this.comboBox_TR = new IPH400.PPCombobox();
            this.comboBox_select = new IPH400.PPCombobox();
            this.label2 = new System.Windows.Forms.Label();
            this.DataGridView = new IPH400.PPSkinDataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_Head.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Head
            // 
            resources.ApplyResources(this.panel_Head, "panel_Head");
            this.panel_Head.BackColor = System.Drawing.Color.White;
            this.panel_Head.Controls.Add(this.comboBox_TR);
            this.panel_Head.Controls.Add(this.comboBox_select);
            this.panel_Head.Controls.Add(this.label2);
            this.panel_Head.Name = "panel_Head";
            this.panel_Head.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Head_Paint);
            // 
            // comboBox_TR
            // 
            resources.ApplyResources(this.comboBox_TR, "comboBox_TR");
            this.comboBox_TR.BackColor = System.Drawing.Color.White;
            this.comboBox_TR.Basecolor = System.Drawing.Color.White;
            this.comboBox_TR.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.comboBox_TR.BorderWidth = 1;
            this.comboBox_TR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBox_TR.Items.AddRange(new object[] {
            "TX->RX",
            "RX->TX"});
            this.comboBox_TR.Name = "comboBox_TR";
            this.comboBox_TR.SelectedIndex = -1;
            this.comboBox_TR.SelectedItem = null;
            this.comboBox_TR.SelectedText = "";
            this.comboBox_TR.SelectedValue = null;
            this.comboBox_TR.ShowToolTip = false;
            this.comboBox_TR.SelectedIndexChanged += new System.EventHandler(this.comboBox_TR_SelectedIndexChanged);
            // 
            // comboBox_select
            // 
            resources.ApplyResources(this.comboBox_select, "comboBox_select");
            this.comboBox_select.BackColor = System.Drawing.Color.White;
            this.comboBox_select.Basecolor = System.Drawing.Color.White;
            this.comboBox_select.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.comboBox_select.BorderWidth = 1;
            this.comboBox_select.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBox_select.ForeColor = System.Drawing.SystemColors.WindowText;
            this.comboBox_select.Items.AddRange(new object[] {
            "Host Name",
            "IP"});
            this.comboBox_select.Name = "comboBox_select";
            this.comboBox_select.SelectedIndex = -1;
            this.comboBox_select.SelectedItem = null;
            this.comboBox_select.SelectedText = "";
            this.comboBox_select.SelectedValue = null;
            this.comboBox_select.ShowToolTip = false;
            this.comboBox_select.SelectedIndexChanged += new System.EventHandler(this.comboBox_select_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label2.Name = "label2";
            // 
            // DataGridView
            // 
            resources.ApplyResources(this.DataGridView, "DataGridView");
            this.DataGridView.AllowUserToAddRows = false;
            this.DataGridView.AllowUserToDeleteRows = false;
            this.DataGridView.AllowUserToResizeColumns = false;
            this.DataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(246)))), ((int)(((byte)(253)))));
            this.DataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataGridView.ColumnFont = null;
            this.DataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(239)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.DataGridView.ColumnSelectBackColor = System.Drawing.Color.DeepSkyBlue;
            this.DataGridView.ColumnSelectBackColorBegin = System.Drawing.Color.Cyan;
            this.DataGridView.ColumnSelectForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(188)))), ((int)(((byte)(240)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridView.DefaultCellStyle = dataGridViewCellStyle5;
            this.DataGridView.EnableHeadersVisualStyles = false;
            this.DataGridView.GridColor = System.Drawing.Color.Gray;
            this.DataGridView.HeadFont = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DataGridView.HeadSelectForeColor = System.Drawing.SystemColors.HighlightText;
            this.DataGridView.LineNumber = false;
            this.DataGridView.MultiSelect = false;
            this.DataGridView.Name = "DataGridView";
            this.DataGridView.ReadOnly = true;
            this.DataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DataGridView.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.DataGridView.RowTemplate.Height = 25;
            this.DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridView.SkinGridColor = System.Drawing.Color.Gray;
            this.DataGridView.TextAlign = IPH400.PPSkinDataGridView.textAlign.Center;
            this.DataGridView.TextAlignColumn = IPH400.PPSkinDataGridView.textAlign.Center;
            this.DataGridView.TitleBack = null;
            this.DataGridView.TitleBackColorBegin = System.Drawing.Color.LightSkyBlue;
            this.DataGridView.TitleBackColorEnd = System.Drawing.Color.DodgerBlue;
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
            // Rs232RoutingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DataGridView);
            this.Controls.Add(this.panel_Head);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Rs232RoutingForm";
            this.Load += new System.EventHandler(this.Rs232Routing_Load);
            this.Shown += new System.EventHandler(this.Rs232RoutingForm_Shown);
            this.SizeChanged += new System.EventHandler(this.Rs232Routing_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.Rs232RoutingForm_VisibleChanged);
            this.panel_Head.ResumeLayout(false);
            this.panel_Head.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Panel panel_Head;
        protected System.Windows.Forms.Label label2;
        protected PPSkinDataGridView DataGridView;
        protected PPCombobox comboBox_TR;
        private PPCombobox comboBox_select;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
    }
}
