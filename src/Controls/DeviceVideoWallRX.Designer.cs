namespace IPH400.Controls
{
    partial class DeviceVideoWallRX
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The tooltip is not in components, so it goes with the tile here.
            if (disposing)
                tip.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DeviceVideoWallRX
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(216)))), ((int)(((byte)(223)))));
            this.Name = "DeviceVideoWallRX";
            this.Size = new System.Drawing.Size(80, 40);
            this.Load += new System.EventHandler(this.DeviceVideoWallRX_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DeviceVideoWallRX_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DeviceVideoWallRX_MouseDown);
            this.MouseEnter += new System.EventHandler(this.DeviceVideoWallRX_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.DeviceVideoWallRX_MouseLeave);
            this.ResumeLayout(false);
        }
    }
}
