/*
 * Shows a device's preview snapshot as the control's background, with a translucent title strip
 * holding the device name and two buttons. A worker thread started in the constructor polls the
 * device given by DeviceInfo at an interval read from config.ini. It hands each new image to the
 * UI thread, which swaps it in and disposes the old one. The title strip moves into view when the
 * mouse enters and is pushed above the top edge when the pointer leaves the control's area. Clicks
 * on the two buttons are only forwarded as CloseClicked and SizeClicked, and the owner decides
 * what they do.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using IPH;
using IniFile;

namespace IPH400
{
    public partial class PPViewPanel : UserControl
    {
        /// <summary>
        /// Lets SetControlImage re-invoke itself on the UI thread with the same arguments.
        /// </summary>
        private delegate void SetPanelImageDelegate(UserControl control, Image image);

        [Description("边框颜色")]
        Color borderColor = Color.DarkGray;

        [Description("标题背景颜色")]
        Color headColor = Color.DarkGray;

        Thread getview;
        public PPViewPanel()
        {
            InitializeComponent();
            this.MinimumSize = new Size(30, 30);
            // Overrides the designer color with a half-transparent blue at alpha 127.
            panel1.BackColor = Color.FromArgb(127, 30, 144, 255);
            panel1.Cursor = Cursors.Default;

            //启动获取预览图片线程
            getview = new Thread(new ThreadStart(SetPreview));
            // The polling thread runs for the control's whole life and is stopped in
            // OnHandleDestroyed.
            getview.SetApartmentState(ApartmentState.STA);
            getview.Start();

        }




        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }
        public Color HeadColor
        {
            get { return headColor; }
            set { headColor = value; }
        }

        [Description("标题框显示的设备名称")]
        public string DeviceName
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }


        private object deviceInfo = null;
        [Description("保存设备信息")]
        public object DeviceInfo
        {
            get { return deviceInfo; }
            set { deviceInfo = value; }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps a 2-pixel margin on both sides, since the strip sits at x=2.
            panel1.Width = this.Width - 4;
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Brings the 30-pixel-high strip back to its shown position.
            panel1.Location = new Point(2, 2);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Moving onto a child control also raises MouseLeave here. The strip is hidden, and
            // subscribers notified, only when the cursor is outside the client area.
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(MousePosition))
            {
                base.OnMouseLeave(e);
                // y=-30 places the 30-pixel strip fully above the visible area.
                panel1.Location = new Point(2, -30);
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// Leaving the strip for the control's body keeps it shown; it is hidden only once the
        /// cursor has left the whole control.
        /// </summary>
        private void panel1_MouseLeave(object sender, EventArgs e)
        {
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(MousePosition))
            {
                panel1.Location = new Point(2, -30);
            }
        }

        /// <summary>
        /// Hover tints; the matching MouseLeave handlers restore Transparent and apply the same
        /// hide check as the control.
        /// </summary>
        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_close.BackColor = Color.FromArgb(150, 255, 0, 10);
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_close.BackColor = Color.Transparent;
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(MousePosition))
            {
                panel1.Location = new Point(2, -30);
            }
        }

        private void pictureBox_size_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_size.BackColor = Color.FromArgb(150, 0, 123, 255);
        }

        private void pictureBox_size_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_size.BackColor = Color.Transparent;
            if (!this.RectangleToScreen(this.ClientRectangle).Contains(MousePosition))
            {
                panel1.Location = new Point(2, -30);
            }
        }

        [Description("关闭按钮按下事件")]
        public event EventHandler CloseClicked;

        [Description("大小按钮按下事件")]
        public event EventHandler SizeClicked;

        /// <summary>
        /// Raised with this control as sender, so one handler can serve several panels.
        /// </summary>
        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            if (CloseClicked != null)
                this.CloseClicked(this, new EventArgs());
        }

        private void pictureBox_size_Click(object sender, EventArgs e)
        {
            if (SizeClicked != null)
                this.SizeClicked(this, new EventArgs());
        }

        /// <summary>
        /// 在主线程刷新
        /// </summary>
        private void SetControlImage(UserControl control, Image image)
        {
            if (control.InvokeRequired)
            {
                SetPanelImageDelegate SetValue =
                    new SetPanelImageDelegate(SetControlImage);
                // Invoke blocks the worker until the UI thread has swapped the image, so the next
                // poll cannot overlap this one.
                this.Invoke(SetValue, new object[] { control, image }); //在主线程中执行指定的委托
            }
            else
            {
                // The replaced snapshot is released here, on the UI thread that paints it.
                Image previous = control.BackgroundImage;
                control.BackgroundImage = image;
                previous?.Dispose();
            }
        }

        /// <summary>
        /// 设置预览
        /// 获取预览图片显示到控件背景
        /// </summary>
        private void SetPreview()
        {
            //读取刷新间隔
            string appDataDirName = AppDomain.CurrentDomain.BaseDirectory;
            // The path is fixed once, but the interval is re-read on every pass, so edits to the
            // file take effect without a restart.
            string configdir = appDataDirName + "config\\";
            string filePath = configdir + "config.ini";
            IniFileHelper iniFileHelper = new IniFileHelper(filePath);
            while (true)
            {
                string value = iniFileHelper.GetValue("Preview", "Interval");
                int time = 5;
                try
                {
                    // A value that Convert.ToInt32 cannot parse falls back to 5 seconds.
                    time = Convert.ToInt32(value);
                }
                catch
                {
                    time = 5;
                }

                try
                {
                    // Until an owner assigns DeviceInfo, the loop only sleeps. The value must be
                    // an IPHManager.DeviceInfo; any other type throws in the cast. That error is
                    // swallowed by the catch below, as are retrieval or decoding errors, so one
                    // failed poll does not end the thread.
                    if (deviceInfo != null)
                    {
                        IPHManager iph = new IPHManager();

                        string ip = Program.CharArrayToString(((IPHManager.DeviceInfo)deviceInfo).IP);
                        using Stream stream = iph.GetPreviewImage(ip);
                        using Image img = stream == null ? null : Image.FromStream(stream);

                        this.Invalidate();
                        if (img != null)
                        {
                            // A clone is passed because img and its stream are disposed when this
                            // pass ends. The clone becomes the control's background and is
                            // disposed by SetControlImage when it is replaced.
                            SetControlImage(this, (img.Clone() as Image));
                        }
                        else
                        {
                            // When the device returns no image, the background is cleared and the
                            // previous snapshot is disposed.
                            SetControlImage(this, null);

                        }
                    }

                }
                catch { }

                // For example, Interval=10 waits 10 000 ms between polls.
                Thread.Sleep(time * 1000);
            }
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The preview loop never exits on its own, so it is stopped when the handle goes away,
            // but not when the handle is only being recreated.
            if (!RecreatingHandle)
                getview.Abort();
            base.OnHandleDestroyed(e);
        }
    }
}
