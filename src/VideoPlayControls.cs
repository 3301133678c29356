/*
 * Shows a thin title bar for a video view with the current device's name and IP address, plus
 * stop, maximize and a hidden scale button. Clicks on the buttons are raised as the public
 * ScaleClick, StopClick and MaxClick events, so the host decides what each button does. The host
 * calls Start with a device to set the text and tooltip, Stop to clear them, and SetMax to switch
 * the maximize button between its two states. Tooltip text comes from one of two language resource
 * sets, which the constructor picks from the program's language setting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using IPH;
using static IPH.IPHManager;
using IPH400.Properties;

namespace IPH400
{
    public class VideoPlayControls : UserControl
    {
        /// <summary>
        /// Holds the DeviceInfo passed to Start, or null when no device is shown; Paint draws
        /// nothing while it is null.
        /// </summary>
        private object DevInfo;
        private IContainer components;

        private PictureBox pictureBox_scale;

        private PictureBox pictureBox_stop;

        private PictureBox pictureBox_max;

        private ToolTip tip = new ToolTip();

        /// <summary>
        /// Holds English strings by default; the constructor replaces it only when the language is
        /// "zh-Hant".
        /// </summary>
        private ResourceManager resManager = new ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // ORs one extra extended window style into the base parameters, so the styles the
                // base class already set are kept.
                createParams.ExStyle |= 0x02000000;
                return createParams;
            }
        }
        
        [Description("比例按钮按下事件")]
        public event EventHandler ScaleClick;

        [Description("停止按钮按下事件")]
        public event EventHandler StopClick;

        [Description("缩放按钮按下事件")]
        public event EventHandler MaxClick;

        public VideoPlayControls()
        {
            // Sets the UI culture of the whole thread that creates the control, not just this
            // control, before any resources load.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            {
                resManager = new ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            }
            InitializeComponent();
        }
        private void pictureBox_scale_Click(object sender, EventArgs e)
        {
            if(ScaleClick != null)
            {
                // Passes on the clicked picture box as the sender, not this control; with no
                // subscribers, the click does nothing.
                ScaleClick(sender, new EventArgs());
            }
        }

        private void pictureBox_stop_Click(object sender, EventArgs e)
        {
            if(StopClick != null)
            {
                StopClick(sender, new EventArgs());
            }
            // Clears the bar's own tooltip on every stop click, whether or not a handler ran.
            tip.SetToolTip(this, "");
        }

        private void pictureBox_max_Click(object sender, EventArgs e)
        {
            if(MaxClick!=null)
            {
                MaxClick(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Shared by all three buttons; the highlight stays until MouseLeave sets the colour back
        /// to transparent.
        /// </summary>
        private void picturebox_MouseEnter(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = Color.DeepSkyBlue;
        }

        private void picturebox_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = Color.Transparent;
        }

        private void VideoPlayControls_Paint(object sender, PaintEventArgs e)
        {
            if (DevInfo == null)
            {
                return;
            }
            DeviceInfo deviceInfo = (DeviceInfo)DevInfo;
            string name = Program.CharArrayToString(deviceInfo.DevName);
            string ip = Program.CharArrayToString(deviceInfo.IP);
            Font font = new Font("Aller", 10f);
            SolidBrush brush = new SolidBrush(Color.Black);
            Graphics g = CreateGraphics();
            // Draws the text into a bitmap 40 pixels narrower than the bar, then copies it through
            // CreateGraphics rather than e.Graphics. At the default width of 200, the text area
            // ends at x 160, where the stop button starts. A width of 40 or less leaves the bitmap
            // without a valid size.
            Bitmap bitmap = new Bitmap(Width - 40, Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(BackColor);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.DrawString(name + "(" + ip + ")", font, brush, new Point(0, 1));
            g.DrawImage(bitmap, new Point(0, 0));
            g.Dispose();
            graphics.Dispose();
            bitmap.Dispose();
            font.Dispose();
            brush.Dispose();
        }
        
        private void VideoPlayControls_Load(object sender, EventArgs e)
        {
            // Keys VideoViewForm3 to 5 label the scale, stop and maximize buttons; SetMax switches
            // the maximize label between keys 5 and 6.
            tip.SetToolTip(pictureBox_scale, resManager.GetString("VideoViewForm3"));
            tip.SetToolTip(pictureBox_stop, resManager.GetString("VideoViewForm4"));
            tip.SetToolTip(pictureBox_max, resManager.GetString("VideoViewForm5"));
        }

        public void Start(DeviceInfo Dev)
        {
            DevInfo = Dev;
            // With a null device, the previous tooltip stays; only DevInfo is cleared.
            if (DevInfo == null)
            {
                return;
            }
            DeviceInfo devInfo = (DeviceInfo)DevInfo;
            string strIP = Program.CharArrayToString(devInfo.IP);
            string name = Program.CharArrayToString(devInfo.DevName);
            // Only the IPH400 and IPH500 decoder types count as receivers; every other type is
            // labelled TX, which gives a tooltip such as "DevRX:name(ip)".
            string kind = ((devInfo.deviceType == DeviceType.IPH400_DEC || devInfo.deviceType == DeviceType.IPH500_DEC) ? "RX" : "TX");
            tip.SetToolTip(this, "Dev" + kind + ":" + name + "(" + strIP + ")");
        }

        public void Stop()
        {
            DevInfo = null;
            tip.SetToolTip(this, "");
            
        }

        public void SetMax(bool max)
        {
            if (!max)
            {
                tip.SetToolTip(pictureBox_max, resManager.GetString("VideoViewForm5"));
                // Invoke runs the image swap on the thread that owns the control's handle and
                // waits for it to finish, so the handle must already exist.
                this.Invoke(new MethodInvoker(delegate
                {
                    // The replaced image and the resource bitmap the copy is made from are
                    // released.
                    Image previous = pictureBox_max.BackgroundImage;
                    using (Bitmap image = Resources.Max)
                        pictureBox_max.BackgroundImage = (image.Clone() as Bitmap);
                    previous?.Dispose();
                }));
            }
            else
            {
                // The maximized state shows the Restore image and the VideoViewForm6 label.
                tip.SetToolTip(pictureBox_max, resManager.GetString("VideoViewForm6"));
                
                this.Invoke(new MethodInvoker(delegate
                 {
                     Image previous = pictureBox_max.BackgroundImage;
                     using (Bitmap image = Resources.Restore)
                         pictureBox_max.BackgroundImage = (image.Clone() as Bitmap);
                     previous?.Dispose();
                 }));
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The tooltip is not in components, so it goes with the bar here.
            if (disposing)
                tip.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons sit right-anchored at x 140, 160 and 180, so they stay at the right edge
        /// when the bar is resized. The scale button starts hidden, and the maximize button starts
        /// with a smaller image than the ones SetMax sets.
        /// </summary>
        private void InitializeComponent()
        {
            pictureBox_max = new PictureBox();
            pictureBox_stop = new PictureBox();
            pictureBox_scale = new PictureBox();
            ((ISupportInitialize)pictureBox_max).BeginInit();
            ((ISupportInitialize)pictureBox_stop).BeginInit();
            ((ISupportInitialize)pictureBox_scale).BeginInit();
            this.SuspendLayout();
            pictureBox_max.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox_max.BackgroundImage = Resources.Max_small;
            pictureBox_max.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox_max.Cursor = Cursors.Hand;
            pictureBox_max.Location = new Point(180, 1);
            pictureBox_max.Name = "pictureBox_max";
            pictureBox_max.Size = new Size(18, 18);
            pictureBox_max.TabIndex = 2;
            pictureBox_max.TabStop = false;
            pictureBox_max.Click += pictureBox_max_Click;
            pictureBox_max.MouseEnter += picturebox_MouseEnter;
            pictureBox_max.MouseLeave += picturebox_MouseLeave;
            pictureBox_stop.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox_stop.BackgroundImage = Resources.stop;
            pictureBox_stop.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox_stop.Cursor = Cursors.Hand;
            pictureBox_stop.Location = new Point(160, 1);
            pictureBox_stop.Name = "pictureBox_stop";
            pictureBox_stop.Size = new Size(18, 18);
            pictureBox_stop.TabIndex = 1;
            pictureBox_stop.TabStop = false;
            pictureBox_stop.Click += pictureBox_stop_Click;
            pictureBox_stop.MouseEnter += picturebox_MouseEnter;
            pictureBox_stop.MouseLeave += picturebox_MouseLeave;
            pictureBox_scale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox_scale.BackgroundImage = Resources.fill;
            pictureBox_scale.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBox_scale.Cursor = Cursors.Hand;
            pictureBox_scale.Location = new Point(140, 1);
            pictureBox_scale.Name = "pictureBox_scale";
            pictureBox_scale.Size = new Size(18, 18);
            pictureBox_scale.TabIndex = 0;
            pictureBox_scale.TabStop = false;
            pictureBox_scale.Visible = false;
            pictureBox_scale.Click += pictureBox_scale_Click;
            pictureBox_scale.MouseEnter += picturebox_MouseEnter;
            pictureBox_scale.MouseLeave += picturebox_MouseLeave;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.DodgerBlue;
            Controls.Add(pictureBox_max);
            Controls.Add(pictureBox_stop);
            Controls.Add(pictureBox_scale);
            Name = "VideoPlayControls";
            Size = new Size(200, 20);
            Load += VideoPlayControls_Load;
            Paint += VideoPlayControls_Paint;
            ((ISupportInitialize)pictureBox_max).EndInit();
            ((ISupportInitialize)pictureBox_stop).EndInit();
            ((ISupportInitialize)pictureBox_scale).EndInit();
            this.ResumeLayout(false);
        }
    }
}
