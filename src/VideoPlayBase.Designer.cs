namespace IPH400
{
    partial class VideoPlayBase
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("IPH400.Language.en",
         System.Reflection.Assembly.GetAssembly(typeof(VideoSwitchForm)));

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
            // The replay timer is not in components, and a playing stream ends with the tile.
            if (disposing)
            {
                timer_replay.Dispose();
                player.StopPlay();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.videoPlayControls1 = new VideoPlayControls();
            this.pictureBox_video = new System.Windows.Forms.PictureBox();
            this.timer_replay = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // videoPlayControls1
            // 
            this.videoPlayControls1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.videoPlayControls1.BackColor = System.Drawing.Color.DodgerBlue;
            this.videoPlayControls1.Location = new System.Drawing.Point(1, 139);
            this.videoPlayControls1.MaximumSize = new System.Drawing.Size(9999, 20);
            this.videoPlayControls1.MinimumSize = new System.Drawing.Size(0, 20);
            this.videoPlayControls1.Name = "videoPlayControls1";
            this.videoPlayControls1.Size = new System.Drawing.Size(248, 20);
            this.videoPlayControls1.TabIndex = 0;
            this.videoPlayControls1.ScaleClick += new System.EventHandler(this.videoPlayControls1_ScaleClick);
            this.videoPlayControls1.StopClick += new System.EventHandler(this.videoPlayControls1_StopClick);
            this.videoPlayControls1.MaxClick += new System.EventHandler(this.videoPlayControls1_MaxClick);
            // 
            // pictureBox_video
            // 
            this.pictureBox_video.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_video.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.pictureBox_video.Location = new System.Drawing.Point(1, 1);
            this.pictureBox_video.Name = "pictureBox_video";
            this.pictureBox_video.Size = new System.Drawing.Size(248, 138);
            this.pictureBox_video.TabIndex = 1;
            this.pictureBox_video.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_video_Paint);
            // 
            // timer_replay
            // 
            this.timer_replay.Interval = 5000;
            this.timer_replay.Tick += new System.EventHandler(this.timer_replay_Tick);
            // 
            // VideoPlayBase
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(11)))), ((int)(((byte)(11)))));
            this.Controls.Add(this.pictureBox_video);
            this.Controls.Add(this.videoPlayControls1);
            this.Name = "VideoPlayBase";
            this.Size = new System.Drawing.Size(250, 160);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.VideoPlayBase_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.VideoPlayBase_DragEnter);
            this.ResumeLayout(false);

        }

        #endregion

        private VideoPlayControls videoPlayControls1;
        private System.Windows.Forms.PictureBox pictureBox_video;
        private System.Windows.Forms.Timer timer_replay;
    }
}
