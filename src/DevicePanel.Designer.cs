namespace IPH400
{
    partial class DevicePanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.videoPanel = new System.Windows.Forms.Panel();
            this.infPanel = new System.Windows.Forms.Panel();
            this.upgradePic = new CCWin.SkinControl.SkinPictureBox();
            this.setPic = new CCWin.SkinControl.SkinPictureBox();
            this.statusPic = new CCWin.SkinControl.SkinPictureBox();
            this.recordPic = new CCWin.SkinControl.SkinPictureBox();
            this.Button_switch = new PPButton();
            this.videoPanel.SuspendLayout();
            this.infPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upgradePic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordPic)).BeginInit();
            this.SuspendLayout();
            // 
            // videoPanel
            // 
            this.videoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.videoPanel.Controls.Add(this.infPanel);
            this.videoPanel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.videoPanel.Location = new System.Drawing.Point(0, 20);
            this.videoPanel.Name = "videoPanel";
            this.videoPanel.Size = new System.Drawing.Size(202, 98);
            this.videoPanel.TabIndex = 0;
            this.videoPanel.Click += new System.EventHandler(this.videoPanel_Click);
            this.videoPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.videoPanel_Paint);
            this.videoPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.videoPanel_MouseDown);
            // 
            // infPanel
            // 
            this.infPanel.Controls.Add(this.Button_switch);
            this.infPanel.Location = new System.Drawing.Point(0, 78);
            this.infPanel.Name = "infPanel";
            this.infPanel.Size = new System.Drawing.Size(202, 98);
            this.infPanel.TabIndex = 1;
            this.infPanel.LocationChanged += new System.EventHandler(this.infPanel_LocationChanged);
            this.infPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.infPanel_Paint);
            // 
            // upgradePic
            // 
            this.upgradePic.BackColor = System.Drawing.Color.Transparent;
            this.upgradePic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.upgradePic.Cursor = System.Windows.Forms.Cursors.Default;
            this.upgradePic.Location = new System.Drawing.Point(126, 4);
            this.upgradePic.Name = "upgradePic";
            this.upgradePic.Size = new System.Drawing.Size(14, 14);
            this.upgradePic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.upgradePic.TabIndex = 4;
            this.upgradePic.TabStop = false;
            this.upgradePic.Visible = false;
            // 
            // setPic
            // 
            this.setPic.BackColor = System.Drawing.Color.Transparent;
            this.setPic.BackgroundImage = global::IPH400.Properties.Resources.setting3;
            this.setPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.setPic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.setPic.Location = new System.Drawing.Point(180, 4);
            this.setPic.Name = "setPic";
            this.setPic.Size = new System.Drawing.Size(14, 14);
            this.setPic.TabIndex = 3;
            this.setPic.TabStop = false;
            this.setPic.Click += new System.EventHandler(this.setPic_Click);
            this.setPic.MouseEnter += new System.EventHandler(this.setPic_MouseEnter);
            this.setPic.MouseLeave += new System.EventHandler(this.setPic_MouseLeave);
            // 
            // statusPic
            // 
            this.statusPic.BackColor = System.Drawing.Color.Transparent;
            this.statusPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.statusPic.Cursor = System.Windows.Forms.Cursors.Default;
            this.statusPic.Location = new System.Drawing.Point(162, 4);
            this.statusPic.Name = "statusPic";
            this.statusPic.Size = new System.Drawing.Size(14, 14);
            this.statusPic.TabIndex = 2;
            this.statusPic.TabStop = false;
            this.statusPic.Paint += new System.Windows.Forms.PaintEventHandler(this.statusPic_Paint);
            // 
            // recordPic
            // 
            this.recordPic.BackColor = System.Drawing.Color.Transparent;
            this.recordPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.recordPic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.recordPic.Location = new System.Drawing.Point(144, 4);
            this.recordPic.Name = "recordPic";
            this.recordPic.Size = new System.Drawing.Size(14, 14);
            this.recordPic.TabIndex = 1;
            this.recordPic.TabStop = false;
            this.recordPic.Visible = false;
            this.recordPic.Click += new System.EventHandler(this.recordPic_Click);
            this.recordPic.Paint += new System.Windows.Forms.PaintEventHandler(this.recordPic_Paint);
            this.recordPic.MouseEnter += new System.EventHandler(this.Pic_MouseEnter);
            this.recordPic.MouseLeave += new System.EventHandler(this.Pic_MouseLeave);
            // 
            // Button_switch
            // 
            this.Button_switch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button_switch.IcoDown = global::IPH400.Properties.Resources.upBlue;
            this.Button_switch.IcoIn = global::IPH400.Properties.Resources.upBlue;
            this.Button_switch.IcoRegular = global::IPH400.Properties.Resources.up;
            this.Button_switch.IcoSize = new System.Drawing.Size(13, 10);
            this.Button_switch.LineWidth = 1;
            this.Button_switch.Location = new System.Drawing.Point(181, 5);
            this.Button_switch.MouseDownBaseColor = System.Drawing.Color.Transparent;
            this.Button_switch.MouseDownLineColor = System.Drawing.Color.Transparent;
            this.Button_switch.MouseDownTextColor = System.Drawing.Color.Black;
            this.Button_switch.MouseInBaseColor = System.Drawing.Color.Transparent;
            this.Button_switch.MouseInLineColor = System.Drawing.Color.Transparent;
            this.Button_switch.MouseInTextColor = System.Drawing.Color.Black;
            this.Button_switch.Name = "Button_switch";
            this.Button_switch.Radius = 3;
            this.Button_switch.RegularBaseColor = System.Drawing.Color.Transparent;
            this.Button_switch.RegularLineColor = System.Drawing.Color.Transparent;
            this.Button_switch.RegularTextColor = System.Drawing.Color.Black;
            this.Button_switch.Size = new System.Drawing.Size(13, 10);
            this.Button_switch.TabIndex = 5;
            this.Button_switch.UseVisualStyleBackColor = true;
            this.Button_switch.Xoffset = 0;
            this.Button_switch.XoffsetIco = 0;
            this.Button_switch.Yoffset = 0;
            this.Button_switch.YoffsetIco = 0;
            this.Button_switch.Click += new System.EventHandler(this.Button_Switch_Click);
            // 
            // DevicePanel
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(217)))), ((int)(((byte)(224)))));
            this.Controls.Add(this.upgradePic);
            this.Controls.Add(this.setPic);
            this.Controls.Add(this.statusPic);
            this.Controls.Add(this.recordPic);
            this.Controls.Add(this.videoPanel);
            this.Margin = new System.Windows.Forms.Padding(30, 12, 0, 12);
            this.Name = "DevicePanel";
            this.Size = new System.Drawing.Size(202, 118);
            this.Load += new System.EventHandler(this.DevicePanel_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DevicePanel_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DevicePanel_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DevicePanel_Paint);
            this.videoPanel.ResumeLayout(false);
            this.infPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upgradePic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recordPic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel videoPanel;
        private System.Windows.Forms.Panel infPanel;
        private CCWin.SkinControl.SkinPictureBox recordPic;
        private CCWin.SkinControl.SkinPictureBox statusPic;
        private CCWin.SkinControl.SkinPictureBox setPic;
        private CCWin.SkinControl.SkinPictureBox upgradePic;
        private PPButton Button_switch;

    }
}
