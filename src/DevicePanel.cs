/*
 * A clickable tile for one networked device, shown for one channel type (video, audio, RS232 or
 * IR), which draws the device's name, a preview or status card and an info strip with IP, UUID,
 * firmware and switch mode. Load starts two background loops: one polls the recording state and
 * one polls preview snapshots. DataReFresh starts worker threads that fetch HDMI, switch and link
 * data into fields, then invalidate the panels whose Paint handlers draw from those fields.
 * Dropping one device tile onto another runs SwitchOperation on a worker thread behind a modal
 * MaskForm, and a failed switch starts a delayed retry thread. The group switches start a thread
 * that the owner then joins through the matching Wait method, and Kill ends the loops and disposes
 * the tile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IPH;
using IniFile;
using System.Threading;
using PPSkin;
using System.IO;
using System.Drawing.Drawing2D;

namespace IPH400
{
    public partial class DevicePanel : UserControl
    {
        /// <summary>
        /// The device this tile stands for. Its char-array fields (IP, UUID, DevName, FirmWare) are
        /// converted with Program.CharArrayToString each time they are used, so after deviceInfo
        /// replaces it every later poll, repaint and switch targets the new device.
        /// </summary>
        IPHManager.DeviceInfo Dev;
        /// <summary>
        /// Chooses the channel the tile controls. This sets which placeholder icon is drawn, which
        /// IPHManager query and switch calls run, and which rows the info strip shows.
        /// </summary>
        public enum SwitchType
        {
            VIDEO,
            AUDIO,
            RS232,
            IR
        };
        /// <summary>
        /// Set once in the constructor; no shown code changes it afterwards.
        /// </summary>
        SwitchType switchType;
        /// <summary>
        /// Latest HDMI status stored by GetHDMIinf. A failed or null read leaves the previous value
        /// in place, so the placeholder card keeps showing the last known resolution, colour mode
        /// and depth.
        /// </summary>
        IPHManager.RxHDMIinfo hdmiInfo;
        #region Thread 
        /// <summary>
        /// Worker started by SwitchToGroup(groupAddr, groupPort) and joined by WaitSwitchGroupDone.
        /// </summary>
        Thread groupTh;
        /// <summary>
        /// Worker started by SwitchToGroup(DeviceInfo) and joined by WaitSwitchGroupDoneAV.
        /// </summary>
        Thread groupThAV;
        Thread getLink;
        Thread getHdmi;
        /// <summary>
        /// Shared by infPanel_LocationChanged and DataReFresh. Whichever one starts a new fetch
        /// aborts the fetch that is running, so only one GetSwitchInf runs per tile at a time.
        /// </summary>
        Thread getSwitchInf;
        /// <summary>
        /// Holds the thread of the latest record-icon click. A new click aborts the previous one
        /// before starting.
        /// </summary>
        Thread recordClick;
        /// <summary>
        /// The single pending retry thread for this tile. Every switch path aborts a live retry
        /// before it starts a new switch or a new retry, so at most one DelaySwitch is tracked at a
        /// time.
        /// </summary>
        Thread delaySwitch;
        #endregion
        #region Image & Flag
        /// <summary>
        /// Latest preview snapshot, written by the SetPreview thread. When it is null,
        /// videoPanel_Paint draws the placeholder status card instead of a picture.
        /// </summary>
        Bitmap videopanelImage;

        /// <summary>
        /// One ToolTip serves all four icons. Each SetToolTip call replaces the text for that icon
        /// only.
        /// </summary>
        ToolTip tip = new ToolTip();
        /// <summary>
        /// The record icon that is currently drawn. It also holds the record state: recordControl
        /// and SetRecordStatus compare it pixel by pixel with bmprecord and bmprecordstop to decide
        /// whether recording is on. It starts as the stopped image.
        /// </summary>
        Bitmap recordImage = IPH400.Properties.Resources.recordStop.Clone() as Bitmap;
        /// <summary>
        /// The link icon that is currently drawn. GetLinkStatus swaps it for a clone of bmplink or
        /// bmpunlink while holding linkFlag.
        /// </summary>
        Bitmap linkImage =IPH400.Properties.Resources.unlink.Clone() as Bitmap;
        /// <summary>
        /// These four bitmaps are reference images and are never drawn directly. Clones of them
        /// become recordImage or linkImage, and the record pair is also what ImageCompare checks
        /// against.
        /// </summary>
        Bitmap bmprecord = IPH400.Properties.Resources.record.Clone() as Bitmap;
        Bitmap bmprecordstop = IPH400.Properties.Resources.recordStop.Clone() as Bitmap;
        Bitmap bmplink =IPH400.Properties.Resources.link.Clone() as Bitmap;
        Bitmap bmpunlink = IPH400.Properties.Resources.unlink.Clone() as Bitmap;

        /// <summary>
        /// English strings by default. The constructor switches to the zh-Hant set when the
        /// configured language is "zh-Hant". Any other language keeps English.
        /// </summary>
        System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        /// <summary>
        /// The mode word shown in the switch row of the info strip. GetSwitchInf sets it from the
        /// first comma field of the device's reply, and it stays "NONE" until a reply names a mode.
        /// </summary>
        string Switch = "NONE";
        /// <summary>
        /// The raw switch reply from the last GetSwitchInf, or "" when that call returned null. On
        /// encoder tiles, GetLinkStatus searches this field on the panelRX panels for its own UUID,
        /// so decoder tiles feed encoder tiles' link icons through it.
        /// </summary>
        string SwitchInfo = "";
        /// <summary>
        /// Lock held while linkImage is replaced, its icon invalidated and its tooltip set.
        /// </summary>
        object linkFlag = new object();
        /// <summary>
        /// Loop condition of CheckRecordThread. Kill clears it, and the loop notices this only
        /// after its current 8-second sleep.
        /// </summary>
        bool checkRecordFlag = true;
        /// <summary>
        /// Lock held while SetRecordStatus compares and replaces recordImage.
        /// </summary>
        object recordFlag = new object();
        object upgradeFlag = new object();
        /// <summary>
        /// The last upgrade status shown. SetUpgradeStatus ignores a status equal to it. It starts
        /// as UNDEFINE, so the first real status is always applied.
        /// </summary>
        IPHManager.BatchUpgStatus UpgradeSta = IPHManager.BatchUpgStatus.UNDEFINE;
        /// <summary>
        /// Loop condition of SetPreview. Kill clears it, and the loop notices this only after its
        /// current sleep.
        /// </summary>
        bool previewFlag = true;
        #endregion
        /// <summary>
        /// The device and channel type are fixed here. The background threads start only later,
        /// from Load.
        /// </summary>
        public DevicePanel(IPHManager.DeviceInfo dev, SwitchType type)
        {
            // This sets the UI culture of the whole calling thread, not only of this control, so
            // later resource lookups on that thread use the configured language too.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            {
                resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            }

            // InitializeComponent has to run before anything touches the child controls. Dev is
            // assigned right after it, and Load, which reads Dev, runs only later.
            InitializeComponent();
            Dev = dev;
            switchType = type;

            this.DoubleBuffered = true;
            // UserPaint with AllPaintingInWmPaint makes all drawing happen during WM_PAINT.
            // Together with the WndProc override that drops erase messages, this stops the
            // background from being filled separately before each paint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);//win7双缓冲防止闪烁 
            SetStyle(ControlStyles.Opaque, false);//win7双缓冲防止残影
            this.UpdateStyles();
        }
        /// <summary>
        /// Replacing the device neither repaints the tile nor restarts its threads. The new value
        /// only takes effect on the next poll, repaint or switch.
        /// </summary>
        public IPHManager.DeviceInfo deviceInfo
        {
            set
            {
                Dev = value;
            }
            get
            {
                return Dev;
            }
        }
        /// <summary>
        /// Adds the composited extended style, so Windows paints this window and all its children
        /// bottom to top into one off-screen buffer. The Paint handlers draw with CreateGraphics,
        /// so this keeps their separate draws from flickering.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parms = base.CreateParams;
                parms.ExStyle |= 0x02000000; //使用ws_ex_composited
                return parms;
            }
        }
        /// <summary>
        /// The erase request is dropped rather than passed on. Every Paint handler here clears its
        /// own surface with BackColor first, so nothing stale shows through.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x14) // 禁掉清除背景消息
            {
                return;
            }
            base.WndProc(ref m);
        }
        private void DevicePanel_Load(object sender, EventArgs e)
        {
            Program.SetPanelRegion(this);
            // Only video tiles for IPH400_DEC or IPH500_DEC show the record icon. For every other
            // tile the record icon stays hidden, and the upgrade icon moves from x=126 into the
            // record icon's slot at x=144, so there is no gap next to the status icon at x=162.
            if (switchType == DevicePanel.SwitchType.VIDEO && (Dev.deviceType == IPHManager.DeviceType.IPH400_DEC || Dev.deviceType == IPHManager.DeviceType.IPH500_DEC))
                recordPic.Visible = true;
            else
                upgradePic.Location = new Point(144, 4);
            // Load runs on the UI thread, so this Invoke runs at once. The record icon gets the
            // "VideoSwitchForm5" text, the same key SetRecordStatus(false) uses, which matches the
            // stopped image recordImage starts with.
            this.Invoke(new MethodInvoker(() =>
            {
                tip.SetToolTip(recordPic, resManager.GetString("VideoSwitchForm5"));
                tip.SetToolTip(statusPic, resManager.GetString("VideoSwitchForm4"));
                tip.SetToolTip(setPic, resManager.GetString("VideoSwitchForm1"));
            }));
            // Background threads do not keep the process alive when it exits. The record loop only
            // does work for IPH400_DEC video tiles; for any other tile the thread returns at once.
            Thread checkRecord = new Thread(() =>
            {
                CheckRecordThread();
            });
            checkRecord.SetApartmentState(ApartmentState.STA);
            checkRecord.IsBackground = true;
            checkRecord.Start();
            // The preview loop only runs for video tiles; for any other type the thread ends at
            // once.
            Thread th = new Thread(() =>
            {
                SetPreview();
            });
            th.SetApartmentState(ApartmentState.STA);
            th.IsBackground = true;
            th.Start();
        }
        /// <summary>
        /// Draws the device name at the top left, outside the preview area. It uses its own
        /// Graphics and first clears the whole tile with BackColor, so the selection colour set by
        /// SetCheck or SetUnCheck fills the frame around the children. Any exception is swallowed,
        /// which leaves a plain background.
        /// </summary>
        private void DevicePanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                System.Drawing.Graphics g = this.CreateGraphics();
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(this.BackColor);
                System.Drawing.Font f = new Font("Aller", 11);
                System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(ColorTranslator.FromHtml("#333333"));
                // IPH500 devices get a "[4K]" prefix. For example, an IPH500_ENC named "Room1" is
                // drawn as "[4K]Room1", while an IPH400 device shows just "Room1".
                String name = Program.CharArrayToString(Dev.DevName);
                if (Dev.deviceType == IPHManager.DeviceType.IPH500_DEC || Dev.deviceType == IPHManager.DeviceType.IPH500_ENC)
                {
                    name = "[4K]" + name;
                }
                // The text is drawn into a transparent bitmap that is exactly the measured size,
                // and that bitmap is then copied onto the tile at (8,2).
                Size textSize = TextRenderer.MeasureText(name, f);
                System.Drawing.Bitmap textImage = new System.Drawing.Bitmap(textSize.Width, textSize.Height);
                System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(textImage);
                graphic.SmoothingMode = SmoothingMode.AntiAlias;
                graphic.Clear(System.Drawing.Color.Transparent);
                graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphic.DrawString(name, f, solidBrush, 0, 0);

                g.DrawImage(textImage, new Point(8, 2));

                f.Dispose();
                solidBrush.Dispose();
                g.Dispose();
                graphic.Dispose();
                textImage.Dispose();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Draws either the latest preview snapshot, stretched over the whole 202×98 panel, or a
        /// placeholder card with a channel icon and three HDMI text lines.
        /// </summary>
        private void videoPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = videoPanel.CreateGraphics();
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.Clear(BackColor);
            Bitmap previewimage = null;
            // The snapshot is cloned before drawing. The clone and the deferred Dispose that
            // SetPreview queues with BeginInvoke both run on the UI thread, so the old snapshot
            // cannot be freed while it is being copied.
            previewimage = videopanelImage == null ? null : (Bitmap)videopanelImage.Clone();

            if (previewimage != null)
            {
                try
                {
                    g.DrawImage(previewimage, new System.Drawing.Rectangle(0, 0, videoPanel.Width, videoPanel.Height));

                    g.Dispose();
                    previewimage.Dispose();
                }
                catch
                {

                }
            }
            else
            {
                try
                {
                    IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\config.ini");
                    string enablePreivew = config.GetValue("Preview", "Enable");
                    // A blank 60×60 bitmap is the fallback icon. It is kept when no case below
                    // matches, for example a video tile whose device type is neither a decoder nor
                    // an encoder.
                    Bitmap image = new Bitmap(60, 60);

                    // Decoders get the screen icon (video) or the audio icon, and encoders get the
                    // transmitter icon. RS232 and IR tiles use their own icon for any device type.
                    switch (switchType)
                    {
                        case SwitchType.VIDEO:
                            if (Dev.deviceType == IPHManager.DeviceType.IPH400_DEC || Dev.deviceType == IPHManager.DeviceType.IPH500_DEC)
                                image = IPH400.Properties.Resources.screen.Clone() as Bitmap;
                            else if (Dev.deviceType == IPHManager.DeviceType.IPH400_ENC || Dev.deviceType == IPHManager.DeviceType.IPH500_ENC)
                                image = IPH400.Properties.Resources.DeviceTX.Clone() as Bitmap;
                            break;
                        case SwitchType.AUDIO:
                            if (Dev.deviceType == IPHManager.DeviceType.IPH400_DEC || Dev.deviceType == IPHManager.DeviceType.IPH500_DEC)
                                image = IPH400.Properties.Resources.audio.Clone() as Bitmap;
                            else if (Dev.deviceType == IPHManager.DeviceType.IPH400_ENC || Dev.deviceType == IPHManager.DeviceType.IPH500_ENC)
                                image = IPH400.Properties.Resources.DeviceTX.Clone() as Bitmap;
                            break;
                        case SwitchType.RS232:
                            image = IPH400.Properties.Resources.rs232.Clone() as Bitmap;
                            break;
                        case SwitchType.IR:
                            image = IPH400.Properties.Resources.IRout.Clone() as Bitmap;
                            break;
                        default:
                            break;
                    }

                    Font f = new Font("Aller", 10);
                    SolidBrush solidBrush = new SolidBrush(ColorTranslator.FromHtml("#333333"));
                    // These defaults are shown whenever an hdmiInfo field matches none of the
                    // cases below. For example, an unknown resolution prints "0X0 0Hz".
                    String resolution = "0X0";
                    String fre = "0Hz";
                    string mode = "RGB";
                    string deepColor = "0Bit";
                    switch (hdmiInfo.VideoMode)
                    {
                        case IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_RGB444:
                            mode = "RGB";
                            break;
                        case IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_YCBCR422:
                            mode = "YCbCr422";
                            break;
                        case IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_YCBCR444:
                            mode = "YCbCr444";
                            break;
                    }
                    // Total bits per pixel are shown as bits per colour channel. For example, 24
                    // bits over three channels shows "8Bit", and 36 bits shows "12Bit".
                    switch (hdmiInfo.DeepColor)
                    {
                        case IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_24BIT:
                            deepColor = "8Bit";
                            break;
                        case IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_30BIT:
                            deepColor = "10Bit";
                            break;
                        case IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_36BIT:
                            deepColor = "12Bit";
                            break;
                        case IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_OFF:
                            deepColor = "OFF";
                            break;
                    }
                    // Each resolution value sets both the size text and the rate text. For
                    // example, HDMI_720P_60 becomes "1280X720p" and "60Hz", drawn together as
                    // "1280X720p 60Hz".
                    switch (hdmiInfo.Resolution)
                    {
                        case IPHManager.HDMIResolution.HDMI_1080P_25:
                            resolution = "1920X1080p";
                            fre = "25Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_1080P_30:
                            resolution = "1920X1080p";
                            fre = "30Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_1080P_50:
                            resolution = "1920X1080p";
                            fre = "50Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_1080P_60:
                            resolution = "1920X1080p";
                            fre = "60Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_720P_50:
                            resolution = "1280X720p";
                            fre = "50Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_720P_60:
                            resolution = "1280X720p";
                            fre = "60Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_1080I_50:
                            resolution = "1920X1080I";
                            fre = "50Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_1080I_60:
                            resolution = "1920X1080I";
                            fre = "60Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_4K_30:
                            resolution = "3840X2160p";
                            fre = "30Hz";
                            break;
                        case IPHManager.HDMIResolution.HDMI_4K_60:
                            resolution = "3840X2160p";
                            fre = "60Hz";
                            break;
                    }

                    // The white rounded card starts at x=4 and is 194×78 on the 202×98 panel. That
                    // leaves 4 px at each side and 20 px at the bottom, where the collapsed info
                    // strip sits.
                    using (SolidBrush white = new SolidBrush(Color.White))
                        g.FillPath(white, Program.GetRoundedRectPath(new Rectangle(new Point(4, 0), new System.Drawing.Size(videoPanel.Width - 8, videoPanel.Height - 20)), 10));
                    g.DrawImage(image, new Rectangle(new Point(0, 9), new System.Drawing.Size(60, 60)));

                    Size textSize = TextRenderer.MeasureText(resolution + " " + fre, f);
                    // The text bitmap is 132 px wide and tall enough for the three rows drawn at
                    // y=16, 32 and 48. It is placed at x=65, just right of the 60 px icon.
                    System.Drawing.Bitmap textImage = new System.Drawing.Bitmap(132, 3 * textSize.Height + 50);
                    System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(textImage);
                    graphic.SmoothingMode = SmoothingMode.AntiAlias;
                    graphic.Clear(System.Drawing.Color.Transparent);
                    graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    graphic.DrawString(resolution + " " + fre, f, solidBrush, new Point(0, 16));
                    graphic.DrawString(mode, f, solidBrush, new Point(0, 32));
                    graphic.DrawString(deepColor, f, solidBrush, new Point(0, 48));

                    g.DrawImage(textImage, new Point(65, 0));
                    image.Dispose();
                    f.Dispose();
                    solidBrush.Dispose();
                    textImage.Dispose();
                    graphic.Dispose();
                    g.Dispose();
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Builds the info strip in an off-screen bitmap and copies it to the panel. The strip lies
        /// inside videoPanel at y=78 with a height of 98, so only its top 20 px show while
        /// collapsed, which is just the IP row at y=2. Once expanded to y=0, the rows at 35, 55 and
        /// 75 come into view.
        /// </summary>
        private void infPanel_Paint(object sender, PaintEventArgs e)
        {
            String UUID = "";
            String ip = "";
            String ver = "";
            ip = Program.CharArrayToString(Dev.IP);
            ver = Program.CharArrayToString(Dev.FirmWare);
            UUID = Program.CharArrayToString(Dev.UUID);

            Graphics g = infPanel.CreateGraphics();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(infPanel.BackColor);
            Font f = new Font("Aller", 9);
            Font fontsSwitch = new Font("Aller", 10);
            Font fontchina = new System.Drawing.Font(Program.Security.MyFontFamilyName , 10);
            SolidBrush solidBrush = new SolidBrush(ColorTranslator.FromHtml("#333333"));
            Bitmap bm = new Bitmap(infPanel.Size.Width, infPanel.Size.Height);

            Graphics textGraph = System.Drawing.Graphics.FromImage(bm);
            textGraph.Clear(Color.Transparent);
            textGraph.SmoothingMode = SmoothingMode.AntiAlias;
            textGraph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Point p1 = new Point(8, 2);
            Point p2 = new Point(8, 35);
            Point p3 = new Point(8, 55);
            Point p4 = new Point(8, 75);
            // When the strip is fully expanded, the IP row moves down to y=15 so it is not crowded
            // against the top edge.
            if (infPanel.Location == new Point(0, 0))
            {
                p1 = new Point(8, 15);
            }
            textGraph.DrawString("IP: " + ip, fontsSwitch, solidBrush, p1);
            // Video and audio tiles for encoders show UUID and firmware in rows 2 and 3 and have
            // no switch row. Every other tile puts the switch mode in row 2, UUID in row 3 and
            // firmware in row 4.
            if (Dev.deviceType == IPHManager.DeviceType.IPH400_ENC||Dev.deviceType==IPHManager.DeviceType.IPH500_ENC)
            {
                if (switchType == SwitchType.VIDEO || switchType == SwitchType.AUDIO)
                {
                    textGraph.DrawString(resManager.GetString("VideoSwitchForm46"), fontchina, solidBrush, p2);
                    // Each value starts where its label ends: the label width is measured in the
                    // label font, and 3 px are taken off so the value sits close to the label.
                    textGraph.DrawString(UUID, fontsSwitch, solidBrush, new Point(p2.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm46"), fontchina).Width - 3, p2.Y));
                    textGraph.DrawString(resManager.GetString("VideoSwitchForm43"), fontchina, solidBrush, p3);
                    textGraph.DrawString(ver, fontsSwitch, solidBrush, new Point(p3.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm43"), fontchina).Width - 3, p3.Y));
                }
                else
                {
                    textGraph.DrawString(resManager.GetString("VideoSwitchForm46"), fontchina, solidBrush, p3);
                    textGraph.DrawString(UUID, fontsSwitch, solidBrush, new Point(p3.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm46"), fontchina).Width - 3, p3.Y));
                    textGraph.DrawString(resManager.GetString("VideoSwitchForm43"), fontchina, solidBrush, p4);
                    textGraph.DrawString(ver, fontsSwitch, solidBrush, new Point(p4.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm43"), fontchina).Width - 3, p4.Y));
                    textGraph.DrawString(resManager.GetString("VideoSwitchForm44"), fontchina, solidBrush, p2);
                    textGraph.DrawString(Switch, fontsSwitch, solidBrush, new Point(p2.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm44"), fontchina).Width - 3, p2.Y));
                }
            }
            else
            {
                textGraph.DrawString(resManager.GetString("VideoSwitchForm46"), fontchina, solidBrush, p3);
                textGraph.DrawString(UUID, fontsSwitch, solidBrush, new Point(p3.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm46"), fontchina).Width - 3, p3.Y));
                textGraph.DrawString(resManager.GetString("VideoSwitchForm43"), fontchina, solidBrush, p4);
                textGraph.DrawString(ver, fontsSwitch, solidBrush, new Point(p4.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm43"), fontchina).Width - 3, p4.Y));
                textGraph.DrawString(resManager.GetString("VideoSwitchForm44"), fontchina, solidBrush, p2);
                textGraph.DrawString(Switch, fontsSwitch, solidBrush, new Point(p2.X + TextRenderer.MeasureText(resManager.GetString("VideoSwitchForm44"), fontchina).Width - 3, p2.Y));
            }

            g.DrawImage(bm, new Point(0, 0));
            f.Dispose();
            fontsSwitch.Dispose();
            fontchina.Dispose();
            solidBrush.Dispose();
            bm.Dispose();
            textGraph.Dispose();
            g.Dispose();
        }
        /// <summary>
        /// Toggles the info strip between collapsed (y=78) and expanded (y=0). Any y below 54
        /// counts as expanded, so the click collapses it. Setting Location raises
        /// infPanel_LocationChanged, which fetches fresh switch info when the strip reaches y=0.
        /// </summary>
        private void Button_Switch_Click(object sender, EventArgs e)
        {
            Animation Ani = new Animation(infPanel);
            if (infPanel.Location.Y < 54)
            {
                infPanel.Location = new Point(0, 78);
                // An up arrow is shown while collapsed and a down arrow while expanded. Each state
                // sets all three icon states (normal, hover, pressed).
                Button_switch.IcoRegular = IPH400.Properties.Resources.up.Clone() as Bitmap;
                Button_switch.IcoIn = IPH400.Properties.Resources.upBlue.Clone() as Bitmap;
                Button_switch.IcoDown = IPH400.Properties.Resources.upBlue.Clone() as Bitmap;
            }
            else
            {
                infPanel.Location = new Point(0, 0);
                Button_switch.IcoRegular = IPH400.Properties.Resources.down.Clone() as Bitmap;
                Button_switch.IcoIn = IPH400.Properties.Resources.downBlue.Clone() as Bitmap;
                Button_switch.IcoDown = IPH400.Properties.Resources.downBlue.Clone() as Bitmap;
            }
            infPanel.Invalidate();
        }
        private void setPic_MouseEnter(object sender, EventArgs e)
        {
            // The gear icon is drawn as the background image, so hovering swaps that image through
            // SetPicImage.
            SetPicImage(setPic, IPH400.Properties.Resources.setting3Blue.Clone() as Bitmap);
        }

        private void setPic_MouseLeave(object sender, EventArgs e)
        {
            SetPicImage(setPic, IPH400.Properties.Resources.setting3.Clone() as Bitmap);
        }
        /// <summary>
        /// Wired to the record icon. It highlights the hovered icon with a blue background, and
        /// Pic_MouseLeave makes it transparent again.
        /// </summary>
        private void Pic_MouseEnter(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = Color.DodgerBlue;
        }

        private void Pic_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = Color.Transparent;
        }
        /// <summary>
        /// Fetches switch info only when the strip reaches (0,0). GetSwitchInf only updates fields,
        /// so the new text shows on the strip's next repaint.
        /// </summary>
        private void infPanel_LocationChanged(object sender, EventArgs e)
        {
            if (infPanel.Location == new Point(0, 0))
            {
                try
                {
                    if (getSwitchInf != null)
                        getSwitchInf.Abort();
                    getSwitchInf = new Thread(() =>
                    {
                        GetSwitchInf();
                    });
                    getSwitchInf.IsBackground = true;
                    getSwitchInf.SetApartmentState(ApartmentState.STA);
                    getSwitchInf.Start();
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Asks the device which source it is switched to, then derives Switch and SwitchInfo from
        /// the reply. Decoders are asked for every channel type, encoders only for RS232 and IR.
        /// Any other case leaves the reply empty, which gives "NONE" and "".
        /// </summary>
        private void GetSwitchInf()
        {
            IPHManager iph = new IPHManager();
            string switchinfo = string.Empty;
            if (Dev.deviceType == IPHManager.DeviceType.IPH400_DEC || Dev.deviceType == IPHManager.DeviceType.IPH500_DEC)
            {
                switch (switchType)
                {
                    case SwitchType.VIDEO:
                        switchinfo = iph.GetVideoSwitchState(Program.CharArrayToString(Dev.IP));
                        break;
                    case SwitchType.AUDIO:
                        switchinfo = iph.GetAudioSwitchState(Program.CharArrayToString(Dev.IP));
                        break;
                    case SwitchType.RS232:
                        switchinfo = iph.GetRS232SwitchInf(Program.CharArrayToString(Dev.IP));
                        break;
                    case SwitchType.IR:
                        switchinfo = iph.GetIRSwitchInf(Program.CharArrayToString(Dev.IP));
                        break;
                    default:
                        break;
                }
            }
            else if (Dev.deviceType == IPHManager.DeviceType.IPH400_ENC||Dev.deviceType==IPHManager.DeviceType.IPH500_ENC)
            {
                switch (switchType)
                {
                    case SwitchType.RS232:
                        switchinfo = iph.GetRS232SwitchInf(Program.CharArrayToString(Dev.IP));
                        break;
                    case SwitchType.IR:
                        switchinfo = iph.GetIRSwitchInf(Program.CharArrayToString(Dev.IP));
                        break;
                    default:
                        break;
                }
            }
            if (switchinfo != null)
            {
                // A bare mode word with nothing after the comma, or an empty reply, means no
                // source, so the mode shown is "NONE".
                if (switchinfo == "UNICAST," || switchinfo == "MULTICAST," || switchinfo == "EXTRTSP," || switchinfo == "")
                {
                    Switch = "NONE";
                }
                else
                {
                    // Only the first comma field is checked. For example, "MULTICAST,xyz" shows
                    // "MULTICAST", and a first word that is none of the three known ones leaves
                    // Switch as it was.
                    string[] s = switchinfo.Split(',');
                    if (s[0] == "UNICAST")
                        Switch = "UNICAST";
                    else if (s[0] == "MULTICAST")
                    {                      
                        Switch = "MULTICAST";
                    }
                    else if (s[0] == "EXTRTSP")
                    {
                        Switch = "EXTRTSP";
                    }
                }
                SwitchInfo = switchinfo;
            }
            else
            {
                // A null reply clears SwitchInfo but leaves Switch as it was, so the strip keeps
                // its last mode word.
                SwitchInfo = "";
            }
        }
        /// <summary>
        /// Reads HDMI status for this device. Only a non-null result replaces hdmiInfo and triggers
        /// a repaint of the card, and exceptions are swallowed, so failures keep the old values on
        /// screen.
        /// </summary>
        private void GetHDMIinf()
        {
            IPHManager iph = new IPHManager();
            try
            {
                Object info = iph.GetHDMIinfo(Program.CharArrayToString(Dev.IP));
                if (info != null)
                {
                    hdmiInfo = (IPHManager.RxHDMIinfo)info;
                    videoPanel.Invalidate();
                }
            }
            catch
            {

            }
        }
        private delegate void SetPicboxImageDelegate(CCWin.SkinControl.SkinPictureBox picbox, Bitmap image);
        /// <summary>
        /// Sets the icon's background image on the UI thread. When called from another thread it
        /// calls itself again through picbox.Invoke, and that second call finds InvokeRequired
        /// false. An icon that is already disposed is skipped.
        /// </summary>
        private void SetPicImage(CCWin.SkinControl.SkinPictureBox picbox, Bitmap image)
        {
            try
            {
                if (!picbox.IsDisposed)
                {
                    if (picbox.InvokeRequired)
                    {
                        SetPicboxImageDelegate picimage = new SetPicboxImageDelegate(SetPicImage);
                        picbox.Invoke(picimage, new object[] { picbox, image });
                    }
                    else
                    {
                        picbox.BackgroundImage = image;
                    }
                }
            }
            catch
            {

            }
        }
        private delegate void SetUpgrdeImageDelegate(CCWin.SkinControl.SkinPictureBox picbox, Bitmap image);
        /// <summary>
        /// Shows the upgrade icon with the given image. It sets the foreground Image, not the
        /// background, and makes the icon visible. It marshals through this control, which is the
        /// icon's parent and so lives on the same UI thread.
        /// </summary>
        private void SetUpgradeImage(CCWin.SkinControl.SkinPictureBox picbox, Bitmap image)
        {
            try
            {
                if (!picbox.IsDisposed)
                {
                    if (this.InvokeRequired)
                    {
                        SetUpgrdeImageDelegate picimage = new SetUpgrdeImageDelegate(SetUpgradeImage);
                        this.Invoke(picimage, new object[] { picbox, image });
                    }
                    else
                    {
                        picbox.Image = image;
                        picbox.Visible = true;
                    }
                }
            }
            catch
            {

            }
        }
        private delegate void SetPanelImageDelegate(Panel panel, Bitmap image);
        /// <summary>
        /// Sets a panel's background image with the same marshal-then-assign pattern, skipping a
        /// panel that is already disposed.
        /// </summary>
        private void SetPanelImage(Panel panel, Bitmap image)
        {
            try
            {
                if (!panel.IsDisposed)
                {
                    if (panel.InvokeRequired)
                    {
                        SetPanelImageDelegate panelDele = new SetPanelImageDelegate(SetPanelImage);
                        this.Invoke(panelDele, new object[] { panel, image });
                    }
                    else
                    {
                        panel.BackgroundImage = image;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Draws a clone of recordImage over the whole icon on the paint surface it is given. Other
        /// threads replace recordImage, so the clone keeps this draw on its own copy. A hidden icon
        /// draws nothing.
        /// </summary>
        private void recordPic_Paint(object sender, PaintEventArgs e)
        {
            if (!recordPic.Visible)
                return;
            Graphics graph = e.Graphics;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            try
            {
                Bitmap image = recordImage == null ? null : (Bitmap)recordImage.Clone();
                if (image != null)
                {                   
                    graph.DrawImage(image, new Rectangle(0, 0, recordPic.Width, recordPic.Height));
                }
                image.Dispose();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Draws a clone of linkImage over the status icon, for the same reason as recordPic_Paint.
        /// </summary>
        private void statusPic_Paint(object sender, PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            try
            {
                Bitmap image = linkImage == null ? null : (Bitmap)linkImage.Clone();
                if (image != null)
                {
                    graph.DrawImage(image, new Rectangle(0, 0, statusPic.Width, statusPic.Height));
                }
                image.Dispose();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Decides whether this tile's channel is connected and updates the status icon and
        /// tooltip. Decoders and all RS232 or IR tiles ask the device itself. Video and audio
        /// encoders are not asked; instead they count as linked when the SwitchInfo of any panel in
        /// the matching form's panelRX contains this encoder's UUID.
        /// </summary>
        private void GetLinkStatus()
        {
            IPHManager iph = new IPHManager();
            bool islink = false;
            switch (switchType)
            {
                case SwitchType.VIDEO:
                    switch (Dev.deviceType)
                    {
                        case IPHManager.DeviceType.IPH400_DEC:
                            islink = iph.GetRXVConnect(Program.CharArrayToString(Dev.IP));
                            // The record button is enabled only while the decoder reports a video
                            // link; the button is changed on the UI thread.
                            if (islink)
                                Program.OnUIThread(this, () => recordPic.Enabled = true);
                            else
                                Program.OnUIThread(this, () => recordPic.Enabled = false);
                            break;
                        case IPHManager.DeviceType.IPH400_ENC:
                        case IPHManager.DeviceType.IPH500_ENC:
                            // For example, a decoder tile whose last reply was "UNICAST," followed
                            // by this encoder's UUID makes this encoder count as linked. The check
                            // uses whatever those tiles last fetched, so it can lag until their
                            // own refresh runs.
                            if (Program.mainForm.vsForm.panelRX.Where(panel => panel.SwitchInfo.Contains(Program.CharArrayToString(Dev.UUID))).Count() > 0)
                                islink = true;
                            else
                                islink = false;
                            break;
                        case IPHManager.DeviceType.IPH500_DEC:
                            islink = iph.GetRXVConnect(Program.CharArrayToString(Dev.IP));
                            if (islink)
                                Program.OnUIThread(this, () => recordPic.Enabled = true);
                            else
                                Program.OnUIThread(this, () => recordPic.Enabled = false);
                            break;
                    }
                    break;
                case SwitchType.AUDIO:
                    switch (Dev.deviceType)
                    {
                        case IPHManager.DeviceType.IPH400_DEC:
                        case IPHManager.DeviceType.IPH500_DEC:
                            islink = iph.GetRXAConnect(Program.CharArrayToString(Dev.IP));
                            break;
                        case IPHManager.DeviceType.IPH400_ENC:
                        case IPHManager.DeviceType.IPH500_ENC:
                            if (Program.mainForm.asForm.panelRX.Where(panel => panel.SwitchInfo.Contains(Program.CharArrayToString(Dev.UUID))).Count() > 0)
                                islink = true;
                            else
                                islink = false;
                            break;
                    }
                    break;
                case SwitchType.RS232:
                    islink = iph.GetRS232Connect(Program.CharArrayToString(Dev.IP));
                    break;
                case SwitchType.IR:
                    islink = iph.GetIRConnect(Program.CharArrayToString(Dev.IP));
                    break;
                default:
                    break;
            }
            // islink stays false for any type not handled above, so such tiles show the unlinked
            // icon.
            if (islink)
            {
                lock (linkFlag)
                {
                    if (!statusPic.IsDisposed)
                    {
                        linkImage = bmplink.Clone() as Bitmap;
                        statusPic.Invalidate();
                        // The disposed check runs inside the lock, so no icon change or tooltip is
                        // applied to an icon that is already gone.
                        tip.SetToolTip(statusPic, resManager.GetString("AudioSwitchForm3"));
                    }
                }
            }
            else
            {
                lock (linkFlag)
                {
                    if (!statusPic.IsDisposed)
                    {
                        linkImage = bmpunlink.Clone() as Bitmap;
                        statusPic.Invalidate();
                        tip.SetToolTip(statusPic, resManager.GetString("AudioSwitchForm4"));
                    }
                }
            }
        }
        /// <summary>
        /// Every 8 seconds asks an IPH400_DEC video tile's device whether it is recording: 0 means
        /// recording and 1 means stopped, and any other result leaves the icon unchanged.
        /// IPH500_DEC tiles also show the record icon but are not polled here, so their icon only
        /// changes through recordControl.
        /// </summary>
        private void CheckRecordThread()
        {
            if (switchType == SwitchType.VIDEO && Dev.deviceType == IPHManager.DeviceType.IPH400_DEC)
            {
                IPHManager iph = new IPHManager();
                while (checkRecordFlag)
                {
                    switch (iph.CheckRecoding(Program.CharArrayToString(Dev.IP)))
                    {
                        case 0:
                            SetRecordStatus(true);
                            break;
                        case 1:
                            SetRecordStatus(false);
                            break;
                        default:
                            break;
                    }
                    Thread.Sleep(8000);
                }
            }
        }
        /// <summary>
        /// Applies a record state to the icon only when it differs from the current image. Repeated
        /// polls with the same answer cause no repaint and no tooltip change. A running recording
        /// gets the "VideoSwitchForm4" tooltip and a stopped one "VideoSwitchForm5".
        /// </summary>
        public void SetRecordStatus(Boolean flag)
        {
            if (flag)
            {
                lock (recordFlag)
                {
                    if (!Program.ImageCompare(recordImage.Clone() as Bitmap, bmprecord))
                    {
                        recordImage = bmprecord.Clone() as Bitmap;
                        recordPic.Invalidate();
                        tip.SetToolTip(recordPic, resManager.GetString("VideoSwitchForm4"));
                    }
                }
            }
            else
            {
                lock (recordFlag)
                {
                    if (!Program.ImageCompare(recordImage.Clone() as Bitmap, bmprecordstop))
                    {
                        recordImage = bmprecordstop.Clone() as Bitmap;
                        recordPic.Invalidate();
                        tip.SetToolTip(recordPic, resManager.GetString("VideoSwitchForm5"));
                    }
                }
            }
        }
        /// <summary>
        /// Only video tiles show upgrade progress, and a status equal to the last one applied is
        /// ignored. Only upgrading, success and failure change the icon. Any other status, such as
        /// UNDEFINE, does nothing and is not recorded, and the icon is never hidden again once
        /// shown.
        /// </summary>
        public void SetUpgradeStatus(IPHManager.BatchUpgStatus status)
        {
            if (switchType != SwitchType.VIDEO)
                return;
            if (UpgradeSta == status)
                return;
            if (status == IPHManager.BatchUpgStatus.UPGRADING_em)
            {
                lock (upgradeFlag)
                {
                    SetUpgradeImage(upgradePic, IPH400.Properties.Resources.upgradingGIF.Clone() as Bitmap);
                    tip.SetToolTip(upgradePic, "Upgrading");
                }
                UpgradeSta = status;
            }
            else if (status == IPHManager.BatchUpgStatus.UPGRADSUCC_em)
            {
                lock (upgradeFlag)
                {
                    SetUpgradeImage(upgradePic, IPH400.Properties.Resources.upgradeSuccess.Clone() as Bitmap);
                    tip.SetToolTip(upgradePic, "UpgradeSuccess");
                }
                UpgradeSta = status;
            }
            else if (status == IPHManager.BatchUpgStatus.UPGRADFAIL_em)
            {
                lock (upgradeFlag)
                {
                    SetUpgradeImage(upgradePic, IPH400.Properties.Resources.upgradeFail.Clone() as Bitmap);
                    tip.SetToolTip(upgradePic, "UpgradeFailed");
                }
                UpgradeSta = status;
            }
        }
        /// <summary>
        /// Polls the device for preview snapshots on video tiles until Kill. The config file is
        /// read again on each pass, so changes to Enable and Interval apply from the next cycle
        /// without a restart.
        /// </summary>
        private void SetPreview()
        {
            if (switchType == SwitchType.VIDEO)
            {
                IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\config.ini");
                IPHManager iph = new IPHManager();
                while (previewFlag)
                {
                    string enablePreivew = config.GetValue("Preview", "Enable");
                    string preInterval = config.GetValue("Preview", "Interval");
                    // Interval is in seconds. "3" sleeps 3000 ms, a value that cannot be parsed
                    // such as "abc" falls back to 5 s, and "0" makes the loop poll back to back.
                    int interval = 5;
                    try
                    {
                        interval = Convert.ToInt32(preInterval);
                    }
                    catch
                    {
                        interval = 5;
                    }
                    // Only "1" turns previews on. Any other value clears a snapshot once, and the
                    // card shows again on the next repaint.
                    if (enablePreivew == "1")
                    {
                        try
                        {
                            String ip = Program.CharArrayToString(Dev.IP);
                            using Stream stream = iph.GetPreviewImage(ip);
                            using Image image = stream == null ? null : System.Drawing.Image.FromStream(stream);
                            // The old reference is kept so that the field can point at the new
                            // snapshot (or null) first, and only after that is the old image
                            // released.
                            Bitmap previous = videopanelImage;
                            if (image != null)
                            {
                                // A clone is stored because the decoded image and its stream are
                                // disposed when the using block ends.
                                videopanelImage = image.Clone() as Bitmap;
                                videoPanel.Invalidate();
                            }
                            else
                            {
                                videopanelImage = null;
                                videoPanel.Invalidate();
                            }
                            // The replaced snapshot is released on the UI thread, after any paint
                            // that is copying it.
                            if (previous != null)
                                BeginInvoke(new MethodInvoker(previous.Dispose));
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        if (videopanelImage != null)
                        {
                            videopanelImage = null;
                            videoPanel.Invalidate();
                        }
                    }
                    Thread.Sleep(interval * 1000);
                }
            }
        }
        /// <summary>
        /// Refreshes HDMI, switch and link data on background threads. This blocks the calling
        /// thread for 500 ms first. It does nothing until the window handle exists, because the
        /// workers invalidate and marshal onto this control. Each new run aborts the previous run
        /// of the same kind.
        /// </summary>
        public void DataReFresh()
        {
            try
            {
                if (IsHandleCreated)
                {
                    Thread.Sleep(500);
                    if (getHdmi != null)
                        getHdmi.Abort();
                    getHdmi = new Thread(() =>
                    {
                        GetHDMIinf();
                    });
                    getHdmi.IsBackground = true;
                    getHdmi.SetApartmentState(ApartmentState.STA);
                    getHdmi.Start();
                    if (getSwitchInf != null)
                        getSwitchInf.Abort();
                    // GetLinkStatus runs after GetSwitchInf on the same thread, so this tile's
                    // SwitchInfo is fresh when the link is judged.
                    getSwitchInf = new Thread(() =>
                    {
                        GetSwitchInf();
                        GetLinkStatus();
                    });
                    getSwitchInf.IsBackground = true;
                    getSwitchInf.SetApartmentState(ApartmentState.STA);
                    getSwitchInf.Start();
                }
            }
            catch
            {

            }
        }
        public void SetCheck()
        {
            // Selected colour. SetUnCheck restores #D0D9E0, which is the designer's BackColor
            // (208, 217, 224).
            this.BackColor = ColorTranslator.FromHtml("#8AC8FF");
        }
        public void SetUnCheck()
        {
            this.BackColor = ColorTranslator.FromHtml("#D0D9E0");
        }
        [Description("选中事件，颜色变化")]
        public event EventHandler Checked;
        /// <summary>
        /// Keeps a single selection among sibling tiles. Every sibling of exactly this class, this
        /// tile included, is unselected, then this tile is selected and Checked is raised. A tile
        /// with no Parent would fail here.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            foreach (Control c in this.Parent.Controls)
            {
                if (c.GetType() == this.GetType())
                {
                    (c as DevicePanel).SetUnCheck();
                }
            }
            SetCheck();
            if (Checked != null)
            {
                Checked(this, new EventArgs());
            }
        }
        private void videoPanel_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Pressing on the preview area selects the tile the same way OnClick does, then starts
        /// dragging this device's info. IPH400_DEC tiles for video or audio are not drag sources,
        /// but IPH500_DEC tiles are.
        /// </summary>
        private void videoPanel_MouseDown(object sender, MouseEventArgs e)
        {
            foreach (Control c in this.Parent.Controls)
            {
                if (c.GetType() == this.GetType())
                {
                    (c as DevicePanel).SetUnCheck();
                }
            }
            SetCheck();
            if (Checked != null)
            {
                Checked(this, new EventArgs());
            }
            if (switchType == SwitchType.VIDEO || switchType == SwitchType.AUDIO)
            {
                if (Dev.deviceType == IPHManager.DeviceType.IPH400_DEC)
                    return;
            }
            // DoDragDrop does not return until the drag ends, so a drop onto another tile runs
            // that tile's DragDrop first.
            videoPanel.DoDragDrop(Dev, DragDropEffects.Copy);
        }
        /// <summary>
        /// Only device info can be dropped. For any other data the effect stays None, so the drop
        /// is refused.
        /// </summary>
        private void DevicePanel_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(IPHManager.DeviceInfo)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }
        /// <summary>
        /// The tile that receives the drop is the device being switched, and the dragged device is
        /// the target. Only an identical device or the exact same device type is refused, so for
        /// example IPH400_ENC onto IPH500_ENC still goes ahead.
        /// </summary>
        private void DevicePanel_DragDrop(object sender, DragEventArgs e)
        {
            IPHManager.DeviceInfo targetDev = (IPHManager.DeviceInfo)e.Data.GetData(typeof(IPHManager.DeviceInfo));
            if (targetDev.Equals(Dev) || targetDev.deviceType == Dev.deviceType)
            {
                return;
            }
            // The mask is modal, so the UI waits until SwitchOperation, running on its own thread,
            // closes it.
            MaskForm lf = new MaskForm(Program.mainForm, null, 100, 100);
            Thread th = new Thread(() =>
            {
                SwitchOperation(targetDev, lf);
            });
            th.Start();
            lf.ShowDialog();
        }
        /// <summary>
        /// Raised at the end of SwitchOperation on its worker thread, so handlers run off the UI
        /// thread.
        /// </summary>
        [Description("切换操作完成事件")]
        public event EventHandler SwitchDone;
        /// <summary>
        /// Retries a switch that failed. It waits 10 s, then makes up to 4 attempts 5 s apart and
        /// stops at the first success. If every attempt fails it spends about 30 s sleeping, and no
        /// outcome is logged or reported. follow only matters for video; unicast RS232 and IR use
        /// tarUUID, and their multicast forms use groupAddr and groupPort.
        /// </summary>
        private void DelaySwitch(String ip, String tarip, String tarUUID, bool follow, bool unicast,String groupAddr,int groupPort )
        {
            Thread.Sleep(10000);
            IPHManager iph = new IPHManager();
            switch (switchType)
            {
                case SwitchType.VIDEO:
                    if (unicast)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchVideoChanelUnicast(ip, tarip, tarUUID, follow))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchVideoChanelMulticast(ip, tarip, tarUUID, follow))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    break;
                case SwitchType.AUDIO:
                    if (unicast)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchAudioChanelUnicast(ip, tarip, tarUUID))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchAudioChanelMulticast(ip, tarip, tarUUID))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    break;
                case SwitchType.RS232:
                    if (unicast)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchRs232Chanel(ip, tarUUID))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchRs232Chanel(ip, groupAddr, groupPort))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    break;
                case SwitchType.IR:
                    if (unicast)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchIRChanel(ip, tarUUID))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (iph.SwitchIRChanel(ip, groupAddr,groupPort))
                            {
                                break;
                            }
                            Thread.Sleep(5000);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Switches this device to the dropped target according to config.ini. Protocol "TCP" picks
        /// unicast and anything else multicast. For video, AUDIO WITH "1" passes the follow flag so
        /// audio goes along, and for audio it blocks the switch with a warning. Each success writes
        /// a log line such as "A&gt;&gt;B", and each failure queues a DelaySwitch. At the end the
        /// mask closes and SwitchDone is raised.
        /// </summary>
        private void SwitchOperation(IPHManager.DeviceInfo tarDev, MaskForm lf)
        {
            String tarIP = Program.CharArrayToString(tarDev.IP);
            String tarUUID = Program.CharArrayToString(tarDev.UUID);
            String tarName = Program.CharArrayToString(tarDev.DevName);//切换目标的名字
            String ip = Program.CharArrayToString(Dev.IP);
            IPHManager iph = new IPHManager();
            IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\config.ini");
            switch (switchType)
            {
                case SwitchType.VIDEO:
                    Boolean UNISWITCHAV = false;
                    if (config.GetValue("AUDIO", "WITH") == "1")
                    {
                        UNISWITCHAV = true;
                    }
                    if (config.GetValue("Protocol", "Value") == "TCP")
                    {
                        // The pending retry is aborted first, so an older retry cannot switch the
                        // device back after this newer switch.
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        iph.ReSetWallSplit(ip, false);
                        iph.VideoDisconnect(ip,UNISWITCHAV);
                        
                        if (iph.SwitchVideoChanelUnicast(ip, tarIP, tarUUID, UNISWITCHAV))
                        {
                            Program.SystemLog(Program.operationType.VideoSwitch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                        }
                        else
                        {
                            if (delaySwitch != null && delaySwitch.IsAlive)
                                delaySwitch.Abort();
                            delaySwitch = new Thread(() =>
                            {
                                DelaySwitch(ip, tarIP, tarUUID, UNISWITCHAV, true, "", 0);
                            });
                            delaySwitch.Start(); 
                        }
                            
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        iph.ReSetWallSplit(ip, true);
                        iph.VideoDisconnect(ip,UNISWITCHAV);
                        if (iph.SwitchVideoChanelMulticast(ip, tarIP, tarUUID,UNISWITCHAV))
                        {
                            Program.SystemLog(Program.operationType.VideoSwitch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                        }
                        else
                        {
                            if (delaySwitch != null && delaySwitch.IsAlive)
                                delaySwitch.Abort();
                            delaySwitch = new Thread(() =>
                            {
                                DelaySwitch(ip, tarIP, tarUUID, UNISWITCHAV, false, "", 0);
                            });
                            delaySwitch.Start();
                        }
                    }
                    break;
                case SwitchType.AUDIO:
                    if (config.GetValue("AUDIO", "WITH") == "1")
                    {
                        this.Invoke(new MethodInvoker(() =>
                        { MyMessageBox.Show(resManager.GetString("AudioSwitchForm9"), "Notice",MessageBoxIcon.Warning);}));
                        // This early return closes the mask but skips the SwitchDone event at the
                        // end.
                        lf.Close();
                        return;
                    }
                    if (delaySwitch != null && delaySwitch.IsAlive)
                        delaySwitch.Abort();
                    if (config.GetValue("Protocol", "Value") == "TCP")
                    {
                        if (iph.SwitchAudioChanelUnicast(ip, tarIP, tarUUID))
                        {
                            Program.SystemLog(Program.operationType.AudioSwitch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                        }
                        else
                        {
                            if (delaySwitch != null && delaySwitch.IsAlive)
                                delaySwitch.Abort();
                            delaySwitch = new Thread(() =>
                            {
                                DelaySwitch(ip, tarIP, tarUUID, true, true,"",0);
                            });
                            delaySwitch.Start();
                        }
                    }
                    else
                    {
                        if (iph.SwitchAudioChanelMulticast(ip, tarIP, tarUUID))
                        {
                            Program.SystemLog(Program.operationType.AudioSwitch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                        }
                        else
                        {
                            if (delaySwitch != null && delaySwitch.IsAlive)
                                delaySwitch.Abort();
                            delaySwitch = new Thread(() =>
                            {
                                DelaySwitch(ip, tarIP, tarUUID, true, false, "", 0);
                            });
                            delaySwitch.Start();
                        }
                    }
                    break;
                case SwitchType.RS232:
                    // Before pairing, every device in the list returned by
                    // Program.ConcatList(null, null) whose reply is exactly "UNICAST," plus this
                    // device's UUID or the target's UUID is disconnected, so neither end stays
                    // paired with a third device.
                    List<IPHManager.DeviceInfo> panelDevs = Program.ConcatList(null, null);
                    String UUID1 = "UNICAST," + Program.CharArrayToString(Dev.UUID);
                    String UUID2 = "UNICAST," + tarUUID;
                    foreach (IPHManager.DeviceInfo d in panelDevs)
                    {
                        string ip1 = Program.CharArrayToString(d.IP);
                        string swtorig = iph.GetRS232SwitchInf(ip1);
                        if (swtorig != null && swtorig != "" && swtorig != "UNICAST,")
                        {
                            if (UUID1 == swtorig || UUID2 == swtorig)
                                iph.RS232Disconnect(ip1);
                        }
                    }
                    panelDevs.Clear();
                    if (delaySwitch != null && delaySwitch.IsAlive)
                        delaySwitch.Abort();
                    // The serial link is set up in both directions: this device to the target,
                    // then the target back to this device. Only one retry thread is tracked, so a
                    // retry started for the reverse direction aborts a forward retry that is still
                    // alive.
                    if (iph.SwitchRs232Chanel(ip, tarUUID))
                    {
                        Program.SystemLog(Program.operationType.Rs232Switch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(ip, tarIP, tarUUID, false, true, "", 0);
                        });
                        delaySwitch.Start();
                    }
                    if (iph.SwitchRs232Chanel(tarIP, Program.CharArrayToString(Dev.UUID)))
                    {
                        Program.SystemLog(Program.operationType.Rs232Switch, tarName + ">>" + Program.CharArrayToString(Dev.DevName));
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(tarIP, ip, Program.CharArrayToString(Dev.UUID), false, true,"",0);
                        });
                        delaySwitch.Start();
                    }
                    break;
                case SwitchType.IR:
                    List<IPHManager.DeviceInfo> panelDevsIR = Program.ConcatList(null, null);
                    String UUID1IR = "UNICAST," + Program.CharArrayToString(Dev.UUID);
                    String UUID2IR = "UNICAST," + tarUUID;
                    foreach (IPHManager.DeviceInfo d in panelDevsIR)
                    {
                        string devip = Program.CharArrayToString(d.IP);
                        string swtorig = iph.GetIRSwitchInf(devip);
                        if (swtorig != null && swtorig != "" && swtorig != "UNICAST,")
                        {
                            if (UUID1IR == swtorig || UUID2IR == swtorig)
                                iph.IRDisconnect(devip);
                        }
                    }
                    panelDevsIR.Clear();
                    if (delaySwitch != null && delaySwitch.IsAlive)
                        delaySwitch.Abort();
                    // The IR link uses the same two-way pairing as RS232: this device to the
                    // target, then the target back to this device.
                    if (iph.SwitchIRChanel(ip, tarUUID))
                    {
                        Program.SystemLog(Program.operationType.IrSwitch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(ip, tarIP, tarUUID, false, true, "", 0);
                        });
                        delaySwitch.Start();
                    }
                    if (iph.SwitchIRChanel(tarIP, Program.CharArrayToString(Dev.UUID)))
                    {
                        Program.SystemLog(Program.operationType.IrSwitch, tarName + ">>" + Program.CharArrayToString(Dev.DevName));
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(tarIP, ip, Program.CharArrayToString(Dev.UUID), false, true, "", 0);
                        });
                        delaySwitch.Start();
                    }
                    break;
                default:
                    break;
            }
            lf.Close();
            if (SwitchDone != null)
                SwitchDone(this, new EventArgs());
        }
        /// <summary>
        /// Joins this device's RS232 or IR channel to a multicast group address and port. A failure
        /// queues a retry in group mode, and any other channel type does nothing.
        /// </summary>
        private void SwitchOperationGroup(String groupAddr, int groupPort)
        {
            IPHManager iph = new IPHManager();
            IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\config.ini");
            switch (switchType)
            {
                case SwitchType.RS232:
                    if (delaySwitch != null && delaySwitch.IsAlive)
                        delaySwitch.Abort();
                    if (iph.SwitchRs232Chanel(Program.CharArrayToString(Dev.IP), groupAddr, groupPort))
                    {
                        Program.SystemLog(Program.operationType.Rs232Switch, Program.CharArrayToString(Dev.DevName) + ">>GROUP:" + groupAddr);
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(Program.CharArrayToString(Dev.IP), "", "", false, false, groupAddr, groupPort);
                        });
                        delaySwitch.Start();
                    }
                    break;
                case SwitchType.IR:
                    if (delaySwitch != null && delaySwitch.IsAlive)
                        delaySwitch.Abort();
                    if (iph.SwitchIRChanel(Program.CharArrayToString(Dev.IP), groupAddr, groupPort))
                    {
                        Program.SystemLog(Program.operationType.IrSwitch, Program.CharArrayToString(Dev.DevName) + ">>GROUP:" + groupAddr);
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(Program.CharArrayToString(Dev.IP), "", "", false, false, groupAddr, groupPort);
                        });
                        delaySwitch.Start();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Switches this device to a source by multicast, whatever the Protocol setting. Video
        /// takes the AUDIO WITH flag as follow. Audio goes ahead even when AUDIO WITH is "1",
        /// unlike in SwitchOperation.
        /// </summary>
        private void SwitchOperationGroup(IPHManager.DeviceInfo tarDev)
        {
            String tarIP = Program.CharArrayToString(tarDev.IP);
            String tarUUID = Program.CharArrayToString(tarDev.UUID);
            String tarName = Program.CharArrayToString(tarDev.DevName);//切换目标的名字
            String ip = Program.CharArrayToString(Dev.IP);
            IPHManager iph = new IPHManager();
            IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\config.ini");
            switch (switchType)
            {
                case SwitchType.VIDEO:
                    Boolean UNISWITCHAV = false;
                    if (config.GetValue("AUDIO", "WITH") == "1")
                    {
                        UNISWITCHAV = true;
                    }
                    if (delaySwitch != null && delaySwitch.IsAlive)
                        delaySwitch.Abort();
                    iph.ReSetWallSplit(ip, true);
                    iph.VideoDisconnect(ip,UNISWITCHAV);
                    if (iph.SwitchVideoChanelMulticast(ip, tarIP, tarUUID,UNISWITCHAV))
                    {
                        Program.SystemLog(Program.operationType.VideoSwitch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(ip, tarIP, tarUUID, UNISWITCHAV, false, "", 0);
                        });
                        delaySwitch.Start();
                    }
                    break;
                case SwitchType.AUDIO:
                    if (delaySwitch != null && delaySwitch.IsAlive)
                        delaySwitch.Abort();
                    if (iph.SwitchAudioChanelMulticast(ip, tarIP, tarUUID))
                    {
                        Program.SystemLog(Program.operationType.AudioSwitch, Program.CharArrayToString(Dev.DevName) + ">>" + tarName);
                    }
                    else
                    {
                        if (delaySwitch != null && delaySwitch.IsAlive)
                            delaySwitch.Abort();
                        delaySwitch = new Thread(() =>
                        {
                            DelaySwitch(ip, tarIP, tarUUID, true, false, "", 0);
                        });
                        delaySwitch.Start();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 调用该方法后需要使用WaitSwitchGroupDone方法等待切换完成
        /// </summary>
        public void SwitchToGroup(IPHManager.DeviceInfo dev)
        {
            // The worker started here is groupThAV, which WaitSwitchGroupDoneAV joins. A call
            // while the previous worker is alive aborts that worker.
            try
            {
                if (groupThAV != null && groupThAV.IsAlive)
                    groupThAV.Abort();
                groupThAV = new Thread(() =>
                {
                    SwitchOperationGroup(dev);

                });
                groupThAV.Start();
            }
            catch
            {

            }
        }
        /// <summary>
        /// 调用该方法后需要使用WaitSwitchGroupDone方法等待切换完成
        /// </summary>
        public void SwitchToGroup(String groupAddr, int groupPort)
        {
            // The worker started here is groupTh, which WaitSwitchGroupDone joins. A call while
            // the previous worker is alive aborts it.
            try
            {
                if (groupTh != null && groupTh.IsAlive)
                    groupTh.Abort();
                groupTh = new Thread(() =>
                {
                    SwitchOperationGroup(groupAddr, groupPort);

                });
                groupTh.Start();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Blocks the caller until the last groupTh has finished. It returns at once if none was
        /// started or it has already ended.
        /// </summary>
        public void WaitSwitchGroupDone()
        {
            if (groupTh != null)
            {
                groupTh.Join();
            }
        }

        /// <summary>
        /// Blocks the caller until the last groupThAV has finished. It returns at once if none was
        /// started or it has already ended.
        /// </summary>
        public void WaitSwitchGroupDoneAV()
        {
            if (groupThAV != null)
            {
                groupThAV.Join();
            }
        }
        /// <summary>
        /// The device call runs on a worker thread so the UI does not wait for it.
        /// </summary>
        private void recordPic_Click(object sender, EventArgs e)
        {
            try
            {
                if (recordClick != null)
                    recordClick.Abort();
                recordClick = new Thread(() =>
                {
                    recordControl();
                });
                recordClick.SetApartmentState(ApartmentState.STA);
                recordClick.Start();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Toggles recording based on the icon. If the stopped image is showing it asks the device
        /// to start, and if the recording image is showing it asks it to stop. Success updates the
        /// icon; failure shows a warning on the UI thread. An icon that matches neither image does
        /// nothing.
        /// </summary>
        private void recordControl()
        {
            IPHManager iph = new IPHManager();
            String ip = Program.CharArrayToString(Dev.IP);
            lock (recordFlag)
            {
            }
            if (Program.ImageCompare(recordImage.Clone() as Bitmap, bmprecordstop))
            {
                if (iph.Recoding(ip, true))
                {
                    SetRecordStatus(true);
                }
                else
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MyMessageBox.Show(resManager.GetString("VideoSwitchForm14")
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Warning);
                    }));
                }
            }
            else if (Program.ImageCompare(recordImage.Clone() as Bitmap, bmprecord))
            {
                if (iph.Recoding(ip, false))
                {
                    SetRecordStatus(false);
                }
                else
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MyMessageBox.Show(resManager.GetString("VideoSwitchForm16")
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Warning);
                    }));
                }
            }
        }
        [Description("点击设置按钮事件")]
        public event EventHandler SettingClicked;
        /// <summary>
        /// Only raises the event; opening any settings is left to the handler.
        /// </summary>
        private void setPic_Click(object sender, EventArgs e)
        {
            if (SettingClicked != null)
                SettingClicked(this, new EventArgs());
        }
        /// <summary>
        /// Clears both loop flags, then disposes the tile. The record and preview threads stop only
        /// after their current sleep ends, which can be up to 8 s or one preview interval.
        /// </summary>
        public void Kill()
        {
            previewFlag = false;
            checkRecordFlag = false;

            Dispose();
        }
    }
}
