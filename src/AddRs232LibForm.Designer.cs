namespace IPH400
{
    partial class AddRs232LibForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRs232LibForm));
            this.panel_head = new System.Windows.Forms.Panel();
            this.pictureBox_close = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox3 = new PPRoundedTextbox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new PPCombobox();
            this.richTextBox1 = new PPRoundRichTextbox();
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
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBox3
            // 
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.BackColor = System.Drawing.Color.White;
            this.textBox3.Basecolor = System.Drawing.Color.White;
            this.textBox3.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.textBox3.BorderWidth = 1;
            this.textBox3.MaxLength = 16;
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.BackColor = System.Drawing.Color.White;
            this.comboBox1.Basecolor = System.Drawing.Color.White;
            this.comboBox1.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.comboBox1.BorderWidth = 1;
            this.comboBox1.Items.AddRange(new object[] {
            "ASCII",
            "HEX"});
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndex = -1;
            this.comboBox1.SelectedItem = null;
            this.comboBox1.SelectedText = "";
            this.comboBox1.SelectedValue = null;
            this.comboBox1.ShowToolTip = false;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.BaseColor = System.Drawing.Color.White;
            this.richTextBox1.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = false;
            this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
            this.richTextBox1.SelectionColor = System.Drawing.Color.Black;
            this.richTextBox1.SelectionStart = 0;
            this.richTextBox1.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.ppButton_add);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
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
            // AddRs232LibForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel_head);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AddRs232LibForm";
            this.Load += new System.EventHandler(this.AddRs232LibForm_Load);
            this.panel_head.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_head;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.Label label2;
        private PPRoundedTextbox textBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private PPCombobox comboBox1;
        private PPRoundRichTextbox richTextBox1;
        private System.Windows.Forms.Panel panel1;
        private PPButton ppButton_add;
    }
}
