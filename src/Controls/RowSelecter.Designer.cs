namespace IPH400.Controls
{
    partial class RowSelecter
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
            this.panel_rows = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel_rows
            // 
            this.panel_rows.Location = new System.Drawing.Point(0, -50);
            this.panel_rows.Name = "panel_rows";
            this.panel_rows.Size = new System.Drawing.Size(65, 350);
            this.panel_rows.TabIndex = 0;
            this.panel_rows.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_rows_Paint);
            this.panel_rows.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_rows_MouseClick);
            // 
            // RowSelecter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_rows);
            this.Name = "RowSelecter";
            this.Size = new System.Drawing.Size(65, 150);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel_rows;
    }
}
