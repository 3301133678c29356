/*
 * Main window of the IPH400 controller. It removes navigation tree entries the current user may
 * not open (rights come from Program.checkRight and Program.Security), opens a start page chosen
 * in config.ini, and hosts one embedded page form per function inside panel_workArea. Init
 * registers GetDevice as the IPH manager's discovery callback, so each device report updates the
 * shared TX (encoder) and RX (decoder) lists in Program.Device and a last-seen time per UUID.
 * Background threads watch that state: CheckRebootUDP restarts discovery when broadcasts stop,
 * CheckIP restarts it when the host's addresses change, and CheckDeviceStateTX drops stale or
 * out-of-range TX entries. Discovery and pruning share each list's lock, and pages learn about
 * changed entries through events raised on the UI thread.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CCWin;
using System.Drawing;
using IPH;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using IniFile;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using PPSkin;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace IPH400
{
    public partial class MainForm : CCSkinMain
    {
        /// <summary>
        /// Page forms are each created once in Init as a non-top-level form docked to fill
        /// panel_workArea, and they stay null until Init has run.
        /// </summary>
        public VideoSwitchForm vsForm;
        private VideoViewForm vvForm;
        private VideoWallForm vwForm;
        public AudioSwitchForm asForm;
        private Rs232SwitchForm rsForm;
        private IRSwitchForm isForm;
        private SecurityForm securityForm;
        private LogForm lgForm;
        private GroupControlForm gcForm;
        private VideoRoutingForm vrForm;
        private AudioRoutingForm arForm;
        private Rs232RoutingForm rrForm;
        private IRRoutingForm irForm;
        /// <summary>
        /// Kept in a field so the delegate handed to GetDevices stays reachable for as long as the
        /// form lives, not only while Init runs.
        /// </summary>
        private IPH.IPHManager.GetDeviceCallBack getdeviceCallback;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel_head;
        private System.Windows.Forms.Panel panel_table;
        /// <summary>
        /// Navigation tree of top-level groups whose children are the pages; DeleteNodes prunes it
        /// before any selection is made.
        /// </summary>
        private NewTreeView treeView;
        private System.Windows.Forms.Panel panel_workArea;
        private System.Windows.Forms.PictureBox pictureBox_size;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.PictureBox pictureBox_min;
        private PPButton ppButton_setting;
        private System.Windows.Forms.Timer timer_GCclear;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_notify;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;

        //点击拖动窗口时需要提前释放鼠标捕获
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        //拖动无窗体的控件
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Sent together as SC_MOVE + HTCAPTION in a WM_SYSCOMMAND message after ReleaseCapture,
        /// these make a mouse-down on a borderless control start dragging the whole window.
        /// </summary>
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
        /// <summary>
        /// Each value is the system size command 0xF000 plus an edge code from 1 to 8 (left, right,
        /// top, top-left, top-right, bottom, bottom-left, bottom-right). Sent through
        /// WM_SYSCOMMAND, it starts a resize drag from that edge or corner.
        /// </summary>
        public const int WMSZ_LEFT = 0xF001;
        public const int WMSZ_RIGHT = 0xF002;
        public const int WMSZ_TOP = 0xF003;
        public const int WMSZ_TOPLEFT = 0xF004;
        public const int WMSZ_TOPRIGHT = 0xF005;
        public const int WMSZ_BOTTOM = 0xF006;
        public const int WMSZ_BOTTOMLEFT = 0xF007;
        public const int WMSZ_BOTTOMRIGHT = 0xF008;

        /// <summary>
        /// Window commands for WM_SYSCOMMAND that maximize the window or restore it to its normal
        /// size.
        /// </summary>
        public const int SC_MAXIMIZE = 0xF030;
        public const int SC_RESTORE = 0xF120;

        /// <summary>
        /// AnimateWindow takes these flags ORed together, for example AW_SLIDE | AW_HOR_POSITIVE
        /// for a left-to-right slide, with dwTime as the animation length in milliseconds.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);
        public const int AW_HOR_POSITIVE = 0x0001;   //自左向右显示窗口  
        public const int AW_HOR_NEGATIVE = 0x0002;   //自右向左显示窗口  
        public const int AW_VER_POSITIVE = 0x0004;   //自顶向下显示窗口  
        public const int AW_VER_NEGATIVE = 0x0008;  //自下向上显示窗口  
        public const int AW_CENTER = 0x0010;      //若使用了AW_HIDE标志，则使窗口向内重叠；若未使用AW_HIDE标志，则使窗口向外扩展  
        public const int AW_HIDE = 0x10000;      //隐藏窗口  
        public const int AW_ACTIVATE = 0x00020000;    //激活窗口，在使用了AW_HIDE标志后不要使用这个标志  
        public const int AW_SLIDE = 0x00040000;      //使用滑动类型动画效果，默认为滚动动画类型，当使用AW_CENTER标志时，这个标志就被忽略  
        public const int AW_BLEND = 0x00080000;    //使用淡入淡出效果  

        /// <summary>
        /// Read and write window attributes such as style bits. HandleRef keeps the owning object
        /// alive until the native call returns.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Passing -1 for both sizes asks Windows to trim the process working set, paging out as
        /// much as it can.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);
        /// <summary>
        /// Runs a full collection and waits for pending finalizers. On NT-family systems it then
        /// trims the working set, which lowers resident memory. Trimmed pages are paged back in
        /// when the process touches them again.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// One ToolTip instance serves the close, minimize and size picture boxes, and Load
        /// attaches the localized text to each one.
        /// </summary>
        System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        //读取config文件
        IniFileHelper ini_Config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\config.ini");
        /// <summary>
        /// Field initializers run before the constructor body, so this English table is in place
        /// until the constructor replaces it for zh-Hant.
        /// </summary>
        private ResourceManager resManager = new ResourceManager("IPH400.Language.en", typeof(MainForm).Assembly);
        /// <summary>
        /// Loop conditions for the monitor threads started in Init. While a flag stays true its
        /// loop keeps running, and because the threads are background threads they also end when
        /// the process exits.
        /// </summary>
        bool checkRebootFlag = true;
        bool checkDevTXflag = true;
        bool checkDevRXflag = true;

        //强拉列表
        private string[] BaudrateArr = { "2400", "4800", "9600", "19200", "38400", "57600", "115200" };
        /// <summary>
        /// Together with the baud list above, these are the fixed choices for serial port settings,
        /// held as display strings.
        /// </summary>
        private string[] DatabitArr = { "7", "8" };
        private string[] StopbitArr = { "1", "1.5", "2" };
        private string[] ParityArr = { "NONE", "ODD", "EVEN" };
        #region Lock

        /// <summary>
        /// One lock object per signal type, for video, audio, RS232 and IR presets.
        /// </summary>
        private object VideopresetFlag = new object();
        private object AudiopresetFlag = new object();
        private object Rs232presetFlag = new object();
        private object IRpresetFlag = new object();
        #endregion Lock
        private List<string> helplist = new List<string>();
        #region MultiLan
        /// <summary>
        /// The UI culture is set before InitializeComponent so designer resources load in the
        /// user's language. Only zh-Hant switches the string table; every other language keeps the
        /// English one.
        /// </summary>
        public MainForm()
        {
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            {
                resManager = new ResourceManager("IPH400.Language.zh-Hant", typeof(MainForm).Assembly);
            }
            InitializeComponent();
        }

        #endregion MultiLan end
        /// <summary>
        /// Each tick forces a collection and a working-set trim through ClearMemory.
        /// </summary>
        private void timer_GCclear_Tick(object sender, EventArgs e)
        {
            ClearMemory();
        }
        /// <summary>
        /// Order matters here. DeleteNodes prunes the tree first, so the start-page search and
        /// SwitchToRightPage only see nodes the user may open. The TCP command server starts only
        /// after a page has been chosen.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            // Freezes the designed size as the smallest size the window can be resized to.
            this.MinimumSize = this.Size;
            DeleteNodes();
            panel_table.BackColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            treeView.BackColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            // Tooltip and button texts come from resManager keys MainForm1 and MainForm3 to
            // MainForm5, so they follow the language picked in the constructor.
            tip.SetToolTip(this.pictureBox_close, resManager.GetString("MainForm3"));
            tip.SetToolTip(this.pictureBox_min, resManager.GetString("MainForm4"));
            tip.SetToolTip(this.pictureBox_size, resManager.GetString("MainForm5"));
            ppButton_setting.Text = resManager.GetString("MainForm1");
            SetFont();
            //阻止闪动
            SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the double-buffering styles set just above, so repaints are drawn off-screen
            // and the window does not flicker.
            UpdateStyles();
            //默认配置文件
            ini_Config.SetValue("Protocol", "Value", "UDP");
            // Any exception while reading or parsing the page lands in the catch, which falls back
            // to the first visible page. For example, Convert.ToInt32 fails on a stored value of
            // "abc".
            try
            {
                string value = ini_Config.GetValue("InitialPage", "Page");
                // A missing or blank InitialPage entry is treated as page 0, the video switching
                // page.
                if (value == "")
                {
                    value = "0";
                }
                int currentPage = Convert.ToInt32(value);
                // Page numbers map to a node name and the right that guards it: 0 video switching
                // (1), 1 video view (2), 2 audio switching (3), 3 RS232 switching (4), 4 IR
                // switching (5), 5 security (level 1 only), 6 system logs (6), 7 group (11), 8
                // video routing (7), 9 audio routing (8), 10 RS232 routing (9), 11 IR routing
                // (10), 12 video wall (12). For example, a stored 7 with right 11 selects the
                // GROUP node.
                switch (currentPage)
                {
                    case 0:
                        // Each case searches the two-level tree for the first child whose Name
                        // matches, and the flag stops the outer loop once it is found. If the user
                        // has the right but no child carries that name, nothing is selected here.
                        if (Program.checkRight(1))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "VIDEO SWITCHING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without the right, DeleteNodes has already removed this page's node,
                            // so the first remaining child is chosen instead.
                            SwitchToRightPage();
                        }

                        break;
                    case 1:
                        if (Program.checkRight(2))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "VIDEO VIEW")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }

                        break;
                    case 2:
                        if (Program.checkRight(3))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "AUDIO SWITCHING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }

                        break;
                    case 3:
                        if (Program.checkRight(4))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "RS232 SWITCHING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }

                        break;
                    case 4:
                        if (Program.checkRight(5))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "IR SWITCHING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }

                        break;
                    case 5:
                        // The security page is guarded by user level 1 rather than a right number,
                        // matching the test in DeleteNodes.
                        if (Program.Security.level == 1)
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "SECURITY")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }

                        break;
                    case 6:
                        if (Program.checkRight(6))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "SYSTEM LOGS")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }

                        break;
                    case 7:
                        if (Program.checkRight(11))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "GROUP")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }
                        break;
                    case 8:
                        if (Program.checkRight(7))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "VIDEO ROUTING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }
                        break;
                    case 9:
                        if (Program.checkRight(8))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "AUDIO ROUTING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }
                        break;
                    case 10:
                        if (Program.checkRight(9))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "RS232 ROUTING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }
                        break;
                    case 11:
                        if (Program.checkRight(10))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "IR ROUTING")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }
                        break;
                    case 12:
                        if (Program.checkRight(12))
                        {
                            bool selected = false;
                            foreach (TreeNode node in treeView.Nodes)
                            {
                                if (selected)
                                {
                                    break;
                                }
                                foreach (TreeNode child in node.Nodes)
                                {
                                    if (child.Name == "VIDEO WALL")
                                    {
                                        treeView.SelectedNode = child;
                                        selected = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            SwitchToRightPage();
                        }
                        break;
                    // Numbers outside 0 to 12, such as 13 or -1, select nothing here.
                    default:
                        break;
                }
            }
            catch
            {
                // Fallback for an unreadable setting: opens the first child of the first top-level
                // node that still has one.
                SwitchToRightPage();
            }

            #region TCPCommandSer
            // Starts the TCP command server once the start page has been chosen.
            InitTcpServer();
            #endregion
        }
        /// <summary>
        /// Uses the configured font family at 12 point bold. For zh-Hant, the setting button also
        /// gets a text offset of 4 through Yoffset.
        /// </summary>
        private void SetFont()
        {
            ppButton_setting.Font = new Font(Program.Security.MyFontFamilyName, 12, FontStyle.Bold);
            if (Program.Security.language == "zh-Hant")
            {
                ppButton_setting.Yoffset = 4;
            }
        }
        private void MainForm_Shown(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Brings up discovery and the work area. The callback is registered with the IPH manager,
        /// and the config and Log folders are created if absent. The thirteen page forms are then
        /// built and docked. Only after that are the four monitor threads started, so every page
        /// exists before device state starts changing.
        /// </summary>
        public void Init()
        {
            getdeviceCallback = new IPH.IPHManager.GetDeviceCallBack(GetDevice);
            System.Threading.Thread.Sleep(500);
            Program.MainIph.Initialize();
            // From here the manager reports each discovered device through GetDevice.
            Program.MainIph.GetDevices(getdeviceCallback);

            // Folders are resolved against the program's base directory, the same root ini_Config
            // uses for config\config.ini.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"config"))//如果不存在config文件夹则创建文件夹
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"config");
            }

            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Log"))//如果不存在log文件夹则创建文件夹
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Log");
            }

            vsForm = new VideoSwitchForm();
            // A Form must have TopLevel set to false before it can be added to another control's
            // Controls collection; WinForms throws otherwise.
            vsForm.TopLevel = false;
            vsForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(vsForm);
            // With Dock set to Fill, the panel places and sizes the form, so these values only
            // matter if Dock is later cleared.
            vsForm.Location = new System.Drawing.Point(0, 0);
            vsForm.Size = panel_workArea.Size;

            asForm = new AudioSwitchForm();
            asForm.TopLevel = false;
            asForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(asForm);
            asForm.Location = new System.Drawing.Point(0, 0);
            asForm.Size = panel_workArea.Size;

            rsForm = new Rs232SwitchForm();
            rsForm.TopLevel = false;
            rsForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(rsForm);
            rsForm.Location = new System.Drawing.Point(0, 0);
            rsForm.Size = panel_workArea.Size;

            isForm = new IRSwitchForm();
            isForm.TopLevel = false;
            isForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(isForm);
            isForm.Location = new System.Drawing.Point(0, 0);
            isForm.Size = panel_workArea.Size;

            securityForm = new SecurityForm();
            securityForm.TopLevel = false;
            securityForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(securityForm);
            securityForm.Location = new System.Drawing.Point(0, 0);
            securityForm.Size = panel_workArea.Size;

            lgForm = new LogForm();
            lgForm.TopLevel = false;
            lgForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(lgForm);
            lgForm.Location = new System.Drawing.Point(0, 0);
            lgForm.Size = panel_workArea.Size;

            vrForm = new VideoRoutingForm();
            vrForm.TopLevel = false;
            vrForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(vrForm);
            vrForm.Location = new System.Drawing.Point(0, 0);
            vrForm.Size = panel_workArea.Size;

            arForm = new AudioRoutingForm();
            arForm.TopLevel = false;
            arForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(arForm);
            arForm.Location = new System.Drawing.Point(0, 0);
            arForm.Size = panel_workArea.Size;

            rrForm = new Rs232RoutingForm();
            rrForm.TopLevel = false;
            rrForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(rrForm);
            rrForm.Location = new System.Drawing.Point(0, 0);
            rrForm.Size = panel_workArea.Size;

            irForm = new IRRoutingForm();
            irForm.TopLevel = false;
            irForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(irForm);
            irForm.Location = new System.Drawing.Point(0, 0);
            irForm.Size = panel_workArea.Size;


            vvForm = new VideoViewForm();
            vvForm.TopLevel = false;
            vvForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(vvForm);
            vvForm.Location = new System.Drawing.Point(0, 0);
            vvForm.Size = panel_workArea.Size;

            gcForm = new GroupControlForm();
            gcForm.TopLevel = false;
            gcForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(gcForm);
            gcForm.Location = new System.Drawing.Point(0, 0);
            gcForm.Size = panel_workArea.Size;

            vwForm = new VideoWallForm();
            vwForm.TopLevel = false;
            vwForm.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_workArea.Controls.Add(vwForm);
            vwForm.Location = new System.Drawing.Point(0, 0);
            vwForm.Size = panel_workArea.Size;

            // Background threads do not keep the process alive, so closing the app ends these
            // endless loops without an explicit stop.
            Thread th_CheckRebootUDP = new Thread(CheckRebootUDP)
            {
                IsBackground = true
            };
            th_CheckRebootUDP.Start();

            Thread th_CheckDeviceStateTX = new Thread(CheckDeviceStateTX)
            {
                IsBackground = true
            };
            th_CheckDeviceStateTX.Start();

            Thread th_CheckDeviceStateRX = new Thread(CheckDeviceStateRX)
            {
                IsBackground = true
            };
            th_CheckDeviceStateRX.Start();

            Thread th_CheckIP = new Thread(CheckIP)
            {
                IsBackground = true
            };
            th_CheckIP.Start();
        }

        /// <summary>
        /// Selects the first child of the first top-level node that has any children; the inner
        /// break stops after one child. For example, if DeleteNodes emptied Nodes[0], the first
        /// child of Nodes[1] is chosen. If every group is empty, nothing is selected.
        /// </summary>
        private void SwitchToRightPage()
        {
            bool selected = false;
            foreach (TreeNode node in treeView.Nodes)
            {
                if (selected)
                {
                    break;
                }
                foreach (TreeNode child in node.Nodes)
                {
                    treeView.SelectedNode = child;
                    selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes tree entries the user may not open, addressed by fixed positions in the
        /// designer-built tree, so that tree must have at least five top-level groups with these
        /// children. Within each group, children are removed from the highest index down, so the
        /// remaining indices still point at the original children. For example, in Nodes[4],
        /// removing [3] first leaves [2], [1] and [0] where they were. The rights tested match the
        /// ones Load uses for the same pages.
        /// </summary>
        private void DeleteNodes()
        {
            // These two children are removed for every user and before any rights test, so the
            // indices 0 to 2 used below still address the original children of groups 0 and 3.
            treeView.Nodes[0].Nodes[3].Remove();
            treeView.Nodes[3].Nodes[3].Remove();
            if (!Program.checkRight(12))
            {
                treeView.Nodes[0].Nodes[2].Remove();
            }
            if (!Program.checkRight(2))
            {
                treeView.Nodes[0].Nodes[1].Remove();
            }
            if (!Program.checkRight(1))
            {
                treeView.Nodes[0].Nodes[0].Remove();
            }
            if (!Program.checkRight(3))
            {
                treeView.Nodes[1].Nodes[0].Remove();
            }
            if (!Program.checkRight(5))
            {
                treeView.Nodes[2].Nodes[1].Remove();
            }

            if (!Program.checkRight(4))
            {
                treeView.Nodes[2].Nodes[0].Remove();
            }
            if (!Program.checkRight(11))
            {
                treeView.Nodes[3].Nodes[2].Remove();
            }
            if (!Program.checkRight(6))
            {
                treeView.Nodes[3].Nodes[1].Remove();
            }
            // The security entry stays only for level 1 users, the same condition Load uses for
            // page 5.
            if (Program.Security.level != 1)
            {
                treeView.Nodes[3].Nodes[0].Remove();
            }
            if (!Program.checkRight(10))
            {
                treeView.Nodes[4].Nodes[3].Remove();
            }
            if (!Program.checkRight(9))
            {
                treeView.Nodes[4].Nodes[2].Remove();
            }
            if (!Program.checkRight(8))
            {
                treeView.Nodes[4].Nodes[1].Remove();
            }
            if (!Program.checkRight(7))
            {
                treeView.Nodes[4].Nodes[0].Remove();
            }
        }
        /// <summary>
        /// 监控本机IP
        /// </summary>
        private void CheckIP()
        {
            // Polls the host's address list once a second. Starting from an empty list makes the
            // first lookup count as a change, and isFirst keeps that first change from restarting
            // the IPH manager. Any later change, such as an added or dropped address, triggers
            // UnInitialize followed by Initialize.
            System.Net.IPAddress[] currentIP = new System.Net.IPAddress[0];
            bool isFirst = true;
            while (true)
            {
                Thread.Sleep(1000);
                //获取本机IP地址
                System.Net.IPAddress[] serverIP = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                // The lists are compared without regard to order, so the same addresses returned
                // in a new order cause no restart.
                if (!IPEqual(currentIP, serverIP))
                {
                    //非软件启动进行重设
                    if (!isFirst)
                    {
                        //重启UDP
                        Program.MainIph.UnInitialize();
                        Program.MainIph.Initialize();
                    }
                    isFirst = false;
                    currentIP = serverIP;
                }
            }
        }
        /// <summary>
        /// 比较两个IP列表是否相同
        /// </summary>
        /// <param name="A"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        private bool IPEqual(System.Net.IPAddress[] A, System.Net.IPAddress[] B)
        {
            // Equal lengths plus every address of B being found in A counts as equal, so order is
            // ignored: [a, b] equals [b, a]. Two empty lists are equal.
            if (A.Length != B.Length)
            {
                return false;
            }
            for (int i = 0; i < B.Length; i++)
            {
                if (!A.Contains(B[i]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Raised on the UI thread through BeginInvoke when GetDevice replaces a known entry whose
        /// IP, name, type or firmware changed. They are not raised for new or removed devices.
        /// </summary>
        public event EventHandler TXDeviceChanged;
        public event EventHandler RXDeviceChanged;

        /// <summary>
        /// udp广播事件（tx，rx共用）
        /// </summary>
        /// <param name="device"></param>
        private void GetDevice(IPH.IPHManager.DeviceInfo device)
        {
            // Stamps the time of every report, of any device type, for the silence check in
            // CheckRebootUDP.
            getDeviceTime = DateTime.Now;
            // Encoder types go to the TX list and DevMapTX, and decoder types go to the RX list
            // and DevMapRX. Any other type only updates the timestamp above.
            if (device.deviceType == IPH.IPHManager.DeviceType.IPH400_ENC || device.deviceType == IPH.IPHManager.DeviceType.IPH500_ENC)
            {
                bool exsit = false;
                // RemoveDevice takes the same list lock, so discovery and pruning never change the
                // list at the same moment. temp is a lazy query, so each Count and FirstOrDefault
                // below scans the list again, all inside this lock.
                lock (Program.Device.DeviceTXlist)
                {
                    try
                    {
                        //判断TXlist这是否存在
                        var temp = Program.Device.DeviceTXlist.Where(dev => DeviceEqual(dev, device));
                        //TXlist存在该设备（更新数据库）
                        if (temp.Count() == 1)
                        {
                            // Exactly one entry carries this UUID, so the device is already known.
                            exsit = true;
                        }
                        //TXList存在多个设备
                        else if (temp.Count() >= 2)
                        {
                            // Two or more entries share the UUID. The list is rebuilt through
                            // Distinct with Program.ListUUIDComparer, and this report is otherwise
                            // dropped.
                            Program.Device.DeviceTXlist = Program.Device.DeviceTXlist.Distinct(new Program.ListUUIDComparer()).ToList();
                            return;
                        }

                        //TXList没有该设备
                        if (!exsit)
                        {
                            // A new device is added only if its IP passes CheckIpRestrictions, and
                            // its last-seen time starts now.
                            if (CheckIpRestrictions(CharArrayToString(device.IP)))
                            {
                                Program.Device.DeviceTXlist.Add(device);
                                Program.Device.DevMapTX.Add(CharArrayToString(device.UUID), DateTime.Now);
                            }
                        }
                        //TXList中存在设备（检查存储数据是否有变化，更新视讯切换界面）
                        else
                        {
                            IPH.IPHManager.DeviceInfo tempTX = temp.FirstOrDefault();
                            // If the info differs from the stored copy, the entry is replaced in
                            // place and subscribers are told. Its last-seen time is left
                            // unchanged; only an unchanged repeat report refreshes the time, in
                            // the else branch.
                            if (!DevcieCheckInf(tempTX, device))
                            {
                                int index = Program.Device.DeviceTXlist.IndexOf(tempTX);
                                if (index != -1)
                                {
                                    Program.Device.DeviceTXlist[index] = device;
                                    if (this.TXDeviceChanged != null)
                                    {
                                        // BeginInvoke queues the handler on the UI thread and
                                        // returns without waiting for subscribers.
                                        this.BeginInvoke(new MethodInvoker(() => { TXDeviceChanged(this, new EventArgs()); }));
                                    }
                                }
                                Thread.Sleep(100);
                            }
                            else
                            {
                                // The ContainsKey check keeps a listed device without a time entry
                                // from throwing. Such a device is left to CheckDeviceStateTX,
                                // which removes entries that have no time.
                                if (Program.Device.DevMapTX.ContainsKey(CharArrayToString(device.UUID)))
                                {
                                    Program.Device.DevMapTX[CharArrayToString(device.UUID)] = DateTime.Now;
                                }
                            }
                        }
                    }
                    catch { }
                }
            }

            else if (device.deviceType == IPH.IPHManager.DeviceType.IPH400_DEC || device.deviceType == IPH.IPHManager.DeviceType.IPH500_DEC)
            {
                bool exsit = false;
                // Same flow as the TX branch, applied to the RX list, DevMapRX and
                // RXDeviceChanged.
                lock (Program.Device.DeviceRXlist)
                {
                    try
                    {
                        //判断RXlist中是否存在
                        var temp = Program.Device.DeviceRXlist.Where(dev => DeviceEqual(dev, device));
                        //RXlist存在该设备（更新数据库）
                        if (temp.Count() == 1)
                        {
                            exsit = true;
                        }
                        //RXList存在多个设备
                        else if (temp.Count() >= 2)
                        {
                            Program.Device.DeviceRXlist = Program.Device.DeviceRXlist.Distinct(new Program.ListUUIDComparer()).ToList();
                            return;
                        }

                        //RXlist没有该设备
                        if (!exsit)
                        {
                            if (CheckIpRestrictions(CharArrayToString(device.IP)))
                            {
                                //保存Device信息
                                Program.Device.DeviceRXlist.Add(device);
                                Program.Device.DevMapRX.Add(CharArrayToString(device.UUID), DateTime.Now);
                            }
                        }
                        //RXlist中存在设备（检查存储数据是否有变化，更新界面）
                        else
                        {
                            IPH.IPHManager.DeviceInfo tempRX = temp.FirstOrDefault();
                            if (!DevcieCheckInf(tempRX, device))
                            {
                                int index = Program.Device.DeviceRXlist.IndexOf(tempRX);
                                if (index != -1)
                                {
                                    Program.Device.DeviceRXlist[index] = device;
                                    if (this.RXDeviceChanged != null)
                                    {
                                        this.BeginInvoke(new MethodInvoker(() => { RXDeviceChanged(this, new EventArgs()); }));
                                    }
                                }
                                Thread.Sleep(100);
                            }
                            else
                            {
                                if (Program.Device.DevMapRX.ContainsKey(CharArrayToString(device.UUID)))
                                {
                                    Program.Device.DevMapRX[CharArrayToString(device.UUID)] = DateTime.Now;
                                }
                            }
                        }
                    }
                    catch { }
                }
            }

        }
        /// <summary>
        /// Time the last report arrived. Until the first one it holds DateTime.MinValue, so the
        /// first check in CheckRebootUDP sees a huge gap and restarts discovery.
        /// </summary>
        DateTime getDeviceTime;
        /// <summary>
        /// 超过15秒未收到设备广播时，主动重启udp
        /// </summary>
        private void CheckRebootUDP()
        {
            // Checks every 10 seconds and restarts the UDP side when no report has arrived for 15
            // seconds or more. For example, with the last report at 0 s, the check at 10 s sees a
            // gap of 10 and does nothing, and the check at 20 s sees 20 and restarts. After
            // Initialize, an empty message is sent through SendUDPMsg.
            while (checkRebootFlag)
            {
                Thread.Sleep(10000);
                try
                {
                    //重启udp
                    if ((DateTime.Now - getDeviceTime).TotalSeconds >= 15)
                    {
                        Program.MainIph.UnInitialize();
                        System.Threading.Thread.Sleep(500);
                        Program.MainIph.Initialize();
                        Program.MainIph.SendUDPMsg(new byte[] { });
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Device identity is the UUID alone, compared as strings, so IP, name or type may differ
        /// for the same device.
        /// </summary>
        private bool DeviceEqual(IPH.IPHManager.DeviceInfo dev1, IPH.IPHManager.DeviceInfo dev2)
        {
            if (CharArrayToString(dev1.UUID) == CharArrayToString(dev2.UUID))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 简单比较两个device信息是否相同（用于视讯）
        /// </summary>
        /// <param name="dev1"></param>
        /// <param name="dev2"></param>
        /// <returns></returns>
        private bool DevcieCheckInf(IPH.IPHManager.DeviceInfo dev1, IPH.IPHManager.DeviceInfo dev2)
        {
            // Returns true only when IP, name, type and firmware all match. The UUID is not
            // compared because callers only pass entries already matched by UUID.
            if (CharArrayToString(dev1.IP) == CharArrayToString(dev2.IP) &&
                CharArrayToString(dev1.DevName) == CharArrayToString(dev2.DevName) &&
                dev1.deviceType == dev2.deviceType &&
                CharArrayToString(dev1.FirmWare) == CharArrayToString(dev2.FirmWare))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Removes an entry that a monitor found gone, and its time, under the list's lock that
        /// discovery takes too. An entry that discovery has replaced meanwhile stays, with its time.
        /// </summary>
        void RemoveDevice(List<IPH.IPHManager.DeviceInfo> list, Dictionary<string, DateTime> times, IPH.IPHManager.DeviceInfo dev)
        {
            // Both collections change under the one lock, so GetDevice, which reads the time map
            // under that lock too, never sees the entry gone from one and not the other.
            lock (list)
            {
                if (list.Remove(dev))
                    times.Remove(CharArrayToString(dev.UUID));
            }
        }

        /// <summary>
        /// 监控tx各设备状态
        /// </summary>
        private void CheckDeviceStateTX()
        {
            // Each pass walks the TX list, then sleeps sleepTime (1000 ms) plus 1 ms. An entry is
            // removed when its IP fails CheckIpRestrictions, when DevMapTX has no time for its
            // UUID, when checking it throws, or when it was last seen more than 20 seconds ago and
            // two pings fail. Pings run outside the list lock, which is taken only inside
            // RemoveDevice.
            int sleepTime = 1000;
            while (checkDevTXflag)
            {
                Thread.Sleep(1);

                try
                {
                    // The loop walks backwards so that removing an entry only shifts entries that
                    // have already been visited. No device is skipped or checked twice in one pass.
                    for (int i = Program.Device.DeviceTXlist.Count - 1; i >= 0; i--)
                    {
                        IPH.IPHManager.DeviceInfo curr_dev = Program.Device.DeviceTXlist[i];
                        string ip = CharArrayToString(curr_dev.IP);
                        string uuid = CharArrayToString(curr_dev.UUID);
                        //不符合IP段限制则删除设备
                        if (!CheckIpRestrictions(ip))
                        {
                            // The range test comes first, so a device moved outside the allowed IP
                            // range is dropped at once, without waiting for the 20-second
                            // staleness.
                            RemoveDevice(Program.Device.DeviceTXlist, Program.Device.DevMapTX, curr_dev);
                        }
                        else
                        {
                            try
                            {
                                DateTime time;
                                // The stored time is when a report last confirmed the device
                                // unchanged, or when it was first added.
                                if (Program.Device.DevMapTX.TryGetValue(uuid, out time))
                                {
                                    //且发现设备超过n秒未进行更新，执行ping操作
                                    if ((DateTime.Now - time).TotalSeconds > 20)
                                    {
                                        using Ping myPing = new Ping();
                                        // The first attempt waits up to 1 second. After 100 ms, a
                                        // second attempt waits up to 5 seconds, so an unreachable
                                        // device costs about 6.1 seconds of this pass before
                                        // removal.
                                        PingReply reply = myPing.Send(ip, 1000);
                                        if (reply.Status != IPStatus.Success)
                                        {
                                            Thread.Sleep(100);
                                            reply = myPing.Send(ip, 5000);
                                        }
                                        //若无法ping通，删除设备
                                        if (reply.Status != IPStatus.Success)
                                        {
                                            try
                                            {
                                                RemoveDevice(Program.Device.DeviceTXlist, Program.Device.DevMapTX, curr_dev);
                                            }
                                            catch
                                            {
                                                // A failed removal ends this pass; the next pass
                                                // starts after the usual sleep and walks the list
                                                // again.
                                                break;
                                            }
                                        }
                                    }
                                }
                                else //不存在的话，删除设备
                                {
                                    // A listed device with no time entry in DevMapTX is removed.
                                    try
                                    {
                                        RemoveDevice(Program.Device.DeviceTXlist, Program.Device.DevMapTX, curr_dev);
                                    }
                                    catch
                                    {
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                                // If the lookup or a ping throws, for example on an IP string that
                                // cannot be resolved, the device is removed as unreachable.
                                try
                                {
                                    RemoveDevice(Program.Device.DeviceTXlist, Program.Device.DevMapTX, curr_dev);
                                }
                                catch
                                {
                                    break;
                                }
                            }

                        }
                    }
                }
                catch { }
                // Pause between passes. With the 1 ms at the top, a pass starts about once a
                // second, plus any time spent pinging.
                Thread.Sleep(sleepTime);
            }
        }
    }
}
