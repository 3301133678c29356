namespace IPH400.Controls
{
    partial class BezelSelect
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
            this.Textbox_bezel = new PPSkin.PPTextbox();
            this.SuspendLayout();
            // 
            // Textbox_bezel
            // 
            this.Textbox_bezel.BackColor = System.Drawing.Color.White;
            this.Textbox_bezel.BaseColor = System.Drawing.Color.White;
            this.Textbox_bezel.BorderColor = System.Drawing.Color.DodgerBlue;
            this.Textbox_bezel.BorderWidth = 1F;
            this.Textbox_bezel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Textbox_bezel.Font = new System.Drawing.Font("Aller", 12F);
            this.Textbox_bezel.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Textbox_bezel.Location = new System.Drawing.Point(3, 3);
            this.Textbox_bezel.Margin = new System.Windows.Forms.Padding(0);
            this.Textbox_bezel.MaxLength = 2;
            this.Textbox_bezel.Name = "Textbox_bezel";
            this.Textbox_bezel.PasswordChar = '\0';
            this.Textbox_bezel.Radius = 26;
            this.Textbox_bezel.ReadOnly = false;
            this.Textbox_bezel.Regex = "";
            this.Textbox_bezel.ShowBorder = false;
            this.Textbox_bezel.ShowTip = false;
            this.Textbox_bezel.Size = new System.Drawing.Size(136, 44);
            this.Textbox_bezel.TabIndex = 5;
            this.Textbox_bezel.Text = "0";
            this.Textbox_bezel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Textbox_bezel.WatermarkText = null;
            this.Textbox_bezel.TextChanged += new System.EventHandler(this.Textbox_bezel_TextChanged);
            this.Textbox_bezel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_bezel_KeyPress);
            this.Textbox_bezel.Leave += new System.EventHandler(this.Textbox_bezel_Leave);
            // 
            // BezelSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BaseColor = System.Drawing.Color.White;
            this.BorderColor = System.Drawing.Color.DodgerBlue;
            this.Controls.Add(this.Textbox_bezel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BezelSelect";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Radius = 32;
            this.Size = new System.Drawing.Size(142, 50);
            this.ResumeLayout(false);
        }

        private PPSkin.PPTextbox Textbox_bezel;
    }
}
