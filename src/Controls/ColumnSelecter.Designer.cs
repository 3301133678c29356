namespace IPH400.Controls
{
    partial class ColumnSelecter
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
            this.panel_columns = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel_columns
            // 
            this.panel_columns.Location = new System.Drawing.Point(-96, 0);
            this.panel_columns.Name = "panel_columns";
            this.panel_columns.Size = new System.Drawing.Size(672, 34);
            this.panel_columns.TabIndex = 0;
            this.panel_columns.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_columns_Paint);
            this.panel_columns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_columns_MouseClick);
            // 
            // ColumnSelecter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_columns);
            this.Name = "ColumnSelecter";
            this.Size = new System.Drawing.Size(288, 34);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel_columns;
    }
}
