namespace IPH400
{
    partial class PPSamplePanel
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
            this.panel_paintbase = new System.Windows.Forms.Panel();
            this.panel_text = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel_text.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_paintbase
            // 
            this.panel_paintbase.BackColor = System.Drawing.Color.White;
            this.panel_paintbase.Location = new System.Drawing.Point(1, 0);
            this.panel_paintbase.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel_paintbase.Name = "panel_paintbase";
            this.panel_paintbase.Size = new System.Drawing.Size(48, 27);
            this.panel_paintbase.TabIndex = 0;
            this.panel_paintbase.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_paintbase_Paint);
            this.panel_paintbase.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel_paintbase_MouseDoubleClick);
            // 
            // panel_text
            // 
            this.panel_text.Controls.Add(this.textBox1);
            this.panel_text.Location = new System.Drawing.Point(0, 27);
            this.panel_text.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel_text.Name = "panel_text";
            this.panel_text.Size = new System.Drawing.Size(48, 18);
            this.panel_text.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.textBox1.Location = new System.Drawing.Point(1, 1);
            this.textBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(48, 17);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox1.ReadOnlyChanged += new System.EventHandler(this.textBox1_ReadOnlyChanged);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseDoubleClick);
            // 
            // PPSamplePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel_text);
            this.Controls.Add(this.panel_paintbase);
            this.Font = new System.Drawing.Font("Aller", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximumSize = new System.Drawing.Size(50, 45);
            this.MinimumSize = new System.Drawing.Size(50, 45);
            this.Name = "PPSamplePanel";
            this.Size = new System.Drawing.Size(50, 45);
            this.panel_text.ResumeLayout(false);
            this.panel_text.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel_paintbase;
        private System.Windows.Forms.Panel panel_text;
        private System.Windows.Forms.TextBox textBox1;
    }
}
