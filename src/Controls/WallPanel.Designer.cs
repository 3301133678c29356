namespace IPH400.Controls
{
    partial class WallPanel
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
            this.SuspendLayout();
            // 
            // WallPanel
            // 
            this.Name = "WallPanel";
            this.Load += new System.EventHandler(this.WallPanel_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_wall_Paint);
            this.ResumeLayout(false);
        }
    }
}
