namespace IPH400
{
    partial class AddRtspLibForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRtspLibForm));
            this.panel_head = new System.Windows.Forms.Panel();
            this.pictureBox_close = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox3 = new PPRoundedTextbox();
            this.label3 = new System.Windows.Forms.Label();
            this.richTextBox_data = new PPRoundRichTextbox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ppButton_add = new PPButton();
            this.panel_head.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_head
            // 
            resources.ApplyResources(this.panel_head, "panel_head");
            this.panel_head.BackColor = System.Drawing.Color.DodgerBlue;
            this.panel_head.Controls.Add(this.pictureBox_close);
            this.panel_head.Name = "panel_head";
            this.panel_head.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_head_Paint);
            this.panel_head.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_head_MouseDown);
            // 
            // pictureBox_close
            // 
            resources.ApplyResources(this.pictureBox_close, "pictureBox_close");
            this.pictureBox_close.Image = global::IPH400.Properties.Resources.Formclose;
            this.pictureBox_close.Name = "pictureBox_close";
            this.pictureBox_close.TabStop = false;
            this.pictureBox_close.Click += new System.EventHandler(this.pictureBox_close_Click);
            this.pictureBox_close.MouseEnter += new System.EventHandler(this.pictureBox_close_MouseEnter);
            this.pictureBox_close.MouseLeave += new System.EventHandler(this.pictureBox_close_MouseLeave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox3
            // 
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.BackColor = System.Drawing.Color.White;
            this.textBox3.Basecolor = System.Drawing.Color.White;
            this.textBox3.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.textBox3.BorderWidth = 1;
            this.textBox3.MaxLength = 30;
            this.textBox3.Name = "textBox3";
            this.textBox3.PasswordChar = '\0';
            this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox3.WatermarkText = null;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // richTextBox_data
            // 
            resources.ApplyResources(this.richTextBox_data, "richTextBox_data");
            this.richTextBox_data.BaseColor = System.Drawing.Color.White;
            this.richTextBox_data.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.richTextBox_data.Name = "richTextBox_data";
            this.richTextBox_data.ReadOnly = false;
            this.richTextBox_data.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
            this.richTextBox_data.SelectionColor = System.Drawing.Color.Black;
            this.richTextBox_data.SelectionStart = 0;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.ppButton_add);
            this.panel1.Controls.Add(this.richTextBox_data);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Name = "panel1";
            // 
            // ppButton_add
            // 
            resources.ApplyResources(this.ppButton_add, "ppButton_add");
            this.ppButton_add.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ppButton_add.IcoIn = null;
            this.ppButton_add.IcoRegular = null;
            this.ppButton_add.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_add.LineWidth = 1;
            this.ppButton_add.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_add.Name = "ppButton_add";
            this.ppButton_add.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_add.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.UseVisualStyleBackColor = true;
            this.ppButton_add.Xoffset = 0;
            this.ppButton_add.XoffsetIco = 0;
            this.ppButton_add.Yoffset = 0;
            this.ppButton_add.YoffsetIco = 0;
            this.ppButton_add.Click += new System.EventHandler(this.pictureBox_add_Click);
            // 
            // AddRtspLibForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel_head);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AddRtspLibForm";
            this.Load += new System.EventHandler(this.AddRtspLibForm_Load);
            this.panel_head.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_head;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.Label label1;
        private PPRoundedTextbox textBox3;
        private System.Windows.Forms.Label label3;
        private PPRoundRichTextbox richTextBox_data;
        private System.Windows.Forms.Panel panel1;
        private PPButton ppButton_add;
    }
}
