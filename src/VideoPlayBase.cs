/*
 * Shows one numbered video tile that plays a device's RTSP stream into its picture box. A
 * DeviceInfo dropped on the tile, or passed to PlayVideo, is started on a worker thread under a
 * lock shared by all tiles. That start refuses a fifth tile on the same IP, stops any current
 * stream, starts the new one, and records the device in DevInfo, the log and an ini section named
 * by Index. Stop clears that state on its own worker thread, and a five-second UI timer restarts
 * the stream of a tile still marked as playing when the player has dropped it. While DevInfo is
 * null the picture box shows the tile's number instead of video.
 */
using EasyPlayerManager;
using IniFile;
using IPH;
using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static IPH.IPHManager;
using static IPH400.Program;

namespace IPH400
{
    public partial class VideoPlayBase : UserControl
    {
        bool ifscale = false;
        /// <summary>
        /// True only from a successful start until stop; the replay timer acts only while it is
        /// set.
        /// </summary>
        bool playing = false;
        /// <summary>
        /// Zero-based tile number: index 2 shows the label 3, logs Screen3 and writes ini section
        /// "2".
        /// </summary>
        int index;
        /// <summary>
        /// Device whose stream this tile shows, held as a DeviceInfo; null means idle, which makes
        /// Paint draw the number and keeps sibling tiles from counting this one.
        /// </summary>
        object Dev = null;
        EasyPlayer player = new EasyPlayer();
        /// <summary>
        /// Per-tile settings in config\videoPreview.ini beside the executable, one section per tile
        /// index.
        /// </summary>
        IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"\config\videoPreview.ini");
        public VideoPlayBase()
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Security.language);
            // The designer field loads English strings; the Traditional Chinese set replaces it
            // here, before any message is looked up.
            if (Security.language == "zh-Hant")
            {
                resManager = new ResourceManager("IPH400.Language.zh-Hant", System.Reflection.Assembly.GetAssembly(typeof(VideoSwitchForm)));
            }
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                      ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            // Starts the replay check as soon as the tile exists; the designer sets it to fire
            // every 5000 ms.
            timer_replay.Enabled = true;
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style &= ~0x02000000;  // Turn off WS_CLIPCHILDREN
                return cp;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }

            set
            {
                index = value;
            }
        }
        public object DevInfo
        {
            get
            {
                return Dev;
            }

            set
            {
                Dev = value;
            }
        }

        private void pictureBox_video_Paint(object sender, PaintEventArgs e)
        {
            // A tile with a device leaves the picture box to the stream, so the number is drawn
            // only while idle.
            if (Dev != null)
            {
                return;
            }
            Graphics g = e.Graphics;
            g.Clear(pictureBox_video.BackColor);
            SolidBrush brush = new SolidBrush(Color.Black);
            Font font = new Font("Aller", 36);
            // The label is measured in the same font so it can be centred: its corner is half the
            // box size minus half the text size on each axis.
            Size measSize = TextRenderer.MeasureText((index + 1).ToString(), font);
            Point point = new Point(pictureBox_video.Width / 2 - measSize.Width / 2, pictureBox_video.Height / 2 - measSize.Height / 2);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.DrawString((index + 1).ToString(), font, brush, point);
            brush.Dispose();
            font.Dispose();
        }

        private void VideoPlayBase_DragEnter(object sender, DragEventArgs e)
        {
            // Only a dragged DeviceInfo is accepted, as a copy; other data keeps the default
            // effect, so no drop follows.
            if (e.Data.GetDataPresent(typeof(DeviceInfo)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void VideoPlayBase_DragDrop(object sender, DragEventArgs e)
        {
            DeviceInfo device = (DeviceInfo)e.Data.GetData(typeof(DeviceInfo));
            // The tile takes the device only when its stream starts (playVideo).
            PlayVideo(device);
        }
        public void PlayVideo(DeviceInfo dev)
        {
            // The start runs off the UI thread because it waits for playFlag and for the player;
            // the caller returns at once.
            Thread th = new Thread(() =>
            {
                playVideo(dev);
            });
            th.Start();
        }
        /// <summary>
        /// Static, so starts on all tiles are serialized and the same-IP count below cannot
        /// interleave with another tile's start.
        /// </summary>
        public static object playFlag = new object();
        private void playVideo(DeviceInfo dev)
        {
            lock (playFlag)
            {
                string devName = CharArrayToString(dev.DevName);
                string ip = CharArrayToString(dev.IP);
                string rtsp = "rtsp://" + ip + ":8554/live/stream=1";
                int count = 0;
                // Counts the other tiles that already show a device with this IP; a sibling that
                // is not a VideoPlayBase throws on the cast and is skipped by the empty catch.
                foreach (Control control in Parent.Controls)
                {
                    if (!control.Equals(this))
                    {


                        try
                        {
                            object dev1 = ((VideoPlayBase)control).DevInfo;
                            if (dev1 == null)
                            {
                                continue;
                            }
                            if (CharArrayToString(((DeviceInfo)dev1).IP) == ip)
                            {
                                count++;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Four other tiles on the same IP means this would be the fifth, so the start is
                // refused and this tile's current stream, if any, keeps running.
                if (count >= 4)
                {
                    Invoke((MethodInvoker)(() =>
                    {
                        MyMessageBox.Show(resManager.GetString("VideoViewForm8"), "Error", MessageBoxIcon.Error);
                    }));
                    return;
                }
                try
                {
                    // The old stream is stopped before the new start, so if StartPlay fails or
                    // throws, DevInfo and playing keep their old values and, on a tile that was
                    // playing, the replay timer restarts the old device.
                    player.StopPlay();
                    // The picture box and the bar belong to the UI thread, so they are reached
                    // through it.
                    bool flag = player.StartPlay(rtsp, OnUIThread(this, () => pictureBox_video.Handle), 1);
                    if (flag)
                    {
                        // DevInfo is set only after a successful start, so a tile counts toward
                        // the same-IP limit only once its stream has started.
                        DevInfo = dev;
                        OnUIThread(this, () =>
                        {
                            videoPlayControls1.Start(dev);
                            videoPlayControls1.Invalidate();
                            pictureBox_video.Invalidate();
                        });
                        SystemLog(operationType.VideoView, ("Screen" + (index + 1).ToString()) + "<PLAY>" + devName);
                        // Records the device's UUID in this tile's section; a stop with flag true
                        // writes an empty value there.
                        ini.SetValue(index.ToString(), "UUID", CharArrayToString(dev.UUID));
                        playing = true;
                    }
                }
                catch
                {
                }

                return;
            }
        }
        private void videoPlayControls1_ScaleClick(object sender, EventArgs e)
        {
            ifscale = !ifscale;
            pictureBox_video.Invalidate();
        }

        private void videoPlayControls1_StopClick(object sender, EventArgs e)
        {
            Stop(true);
        }
        public void Stop(bool flag)
        {
            Thread th = new Thread(() =>
            {
                stop(flag);
            });
            th.Start();
        }
        private object stopFlag = new object();

        private void stop(bool flag)
        {
            lock (stopFlag)
            {
                // Cleared first so a replay tick arriving now returns before it takes stopFlag.
                playing = false;
                player.StopPlay();
                string devName = string.Empty;
                // The name is read before DevInfo is cleared so the log line can still name the
                // stopped device.
                if (Dev != null)
                    devName = CharArrayToString(((DeviceInfo)DevInfo).DevName);
                DevInfo = null;
                // The bar and the picture box are changed on the UI thread, without waiting for
                // it: the replay timer there may be waiting for stopFlag.
                if (!IsDisposed)
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        videoPlayControls1.Stop();
                        pictureBox_video.Invalidate();
                        videoPlayControls1.Invalidate();
                    }));
                // Only a stop with flag true, as from the stop button, clears the saved UUID and
                // logs; flag false leaves the ini entry in place.
                if (flag)
                {
                    ini.SetValue(index.ToString(), "UUID", "");
                    SystemLog(operationType.VideoView, ("Screen" + (index + 1).ToString()) + "<STOPPLAY>" + devName);
                }
            }
        }

        public event EventHandler MaxClick;
        private void videoPlayControls1_MaxClick(object sender, EventArgs e)
        {
            // Re-raised with this tile as sender so a listener can tell whose max button was
            // clicked.
            if (MaxClick != null)
                MaxClick.Invoke(this, new EventArgs());
        }

        public void SetMax(bool max)
        {
            videoPlayControls1.SetMax(max);
        }

        public void RefreshPaint()
        {
            pictureBox_video.Invalidate();
            videoPlayControls1.Invalidate();
        }

        private void timer_replay_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread; the unlocked check is only a shortcut, and both conditions
            // are checked again under stopFlag because stop may run in between.
            if (!playing) return;
            lock (stopFlag)
            {
                if (Dev!=null && playing)
                {
                    // A stream the player no longer plays is restarted with the same device
                    // through PlayVideo, which repeats the same-IP check without counting this
                    // tile.
                    if (!player.IsPlaying())
                    {
                        PlayVideo((DeviceInfo)Dev);
                        return;
                    }
                    // For IPH400_DEC and IPH500_DEC devices the stream is also restarted whenever
                    // player.IsBlink() returns true.
                    if(((DeviceInfo)Dev).deviceType==DeviceType.IPH400_DEC || ((DeviceInfo)Dev).deviceType==DeviceType.IPH500_DEC)
                    {
                        if (player.IsBlink())
                        {
                            PlayVideo((DeviceInfo)Dev);
                            return;
                        }
                    }
                }
            }
        }
    }
}
