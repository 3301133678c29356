/*
 * Shows RS-232 routing as a two-column grid. For each transmitter or receiver (chosen with
 * comboBox_TR), it lists the peers its serial route reaches, shown by host name or by IP (chosen
 * with comboBox_select). A change in either combo box, or the form becoming visible, goes through
 * comboBox_select_SelectedIndexChanged. That handler stops any build thread still running, clears
 * the grid and starts a new STA thread that runs ShowHostnameTable or ShowIPTable. Those builders
 * call IPHManager.GetRS232SwitchInf for each device off the UI thread and pass every grid and
 * combo-box access through Program.OnUIThread. The two Thread fields are the shared state, and
 * Load must create them before the first selection change reads IsAlive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IPH;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;

namespace IPH400
{
    public partial class Rs232RoutingForm : Form
    {

        /// <summary>
        /// One builder thread per view. Load assigns unstarted instances so the IsAlive checks in
        /// the selection handler have objects to test; an unstarted thread reports IsAlive as
        /// false, so nothing is aborted on the first call.
        /// </summary>
        Thread thostname, tip;
        /// <summary>
        /// English strings by default, replaced in the constructor for zh-Hant. Only the keys
        /// IRRoutingForm1 and IRRoutingForm2 are read from it, for the two column headers.
        /// </summary>
        protected System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);

        /// <summary>
        /// Bar selectors passed as wBar to ShowScrollBar: horizontal bar, vertical bar, the control
        /// itself, or both bars.
        /// </summary>
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;
        private const int SB_CTL = 2;
        private const int SB_BOTH = 3;

        /// <summary>
        /// Win32 ShowScrollBar from user32, with the window handle passed as an int and bShow as a
        /// nonzero/zero flag.
        /// </summary>
        [DllImport("user32", EntryPoint = "ShowScrollBar")]
        public static extern int ShowScrollBar(int hwnd, int wBar, int bShow);

        public Rs232RoutingForm()
        {

            // The UI culture is set before InitializeComponent, because the
            // ComponentResourceManager there picks localized layout resources by the current UI
            // culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            {
                resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            };
            InitializeComponent();
        }

        /*
        WS_EX_COMPOSITED：双缓冲绘制
        */
        protected override CreateParams CreateParams
        {
            // Adds the WS_EX_COMPOSITED extended style to the window's creation parameters, so the
            // form and its children paint double-buffered while rows arrive one at a time from the
            // builder thread.
            get
            {
                CreateParams parms = base.CreateParams;
                parms.ExStyle |= 0x02000000;
                return parms;
            }
        }

        private void Rs232Routing_Load(object sender, EventArgs e)
        {
            // The first column is fixed at 300 px and the second takes the rest less 50 px; for
            // example, a 1000 px grid gives a second column of 650 px. SizeChanged repeats this
            // rule.
            Column1.Width = 300;
            Column2.Width = DataGridView.Width - 300 - 50;

            // These threads are only created here, not started. The selection handler replaces and
            // starts them each time the view is rebuilt.
            thostname = new Thread(() =>
            {
                ShowHostnameTable();
            });
            thostname.SetApartmentState(ApartmentState.STA);

            tip = new Thread(() =>
            {
                ShowIPTable();
            });
            tip.SetApartmentState(ApartmentState.STA);
            // The Chinese items replace the designer's, in the same order, because the selection
            // handler switches on the index: 0 is host name and 1 is IP.
            if (Program.Security.language == "zh-Hant")
            {

                comboBox_select.Items.Clear();
                comboBox_select.Items.Add("主機名稱");
                comboBox_select.Items.Add("IP地址");
            };
        }

        private void Rs232RoutingForm_Shown(object sender, EventArgs e)
        {
            // Index 0 in both boxes means a host-name view in the TX->RX direction. Whenever
            // setting these raises SelectedIndexChanged, the handlers start a build.
            comboBox_select.SelectedIndex = 0;
            comboBox_TR.SelectedIndex = 0;
        }

        private void Rs232Routing_SizeChanged(object sender, EventArgs e)
        {
            // A minimized form can report a zero size. Returning early keeps the grid from getting
            // a negative height (0 - 40) and the columns from zero-based widths.
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }

            // The grid sits directly under the 40 px header panel and fills the rest of the form.
            DataGridView.Location = new Point(0, 40);
            DataGridView.Size = new Size(this.Width, this.Height - 40);

            Column1.Width = 300;
            Column2.Width = DataGridView.Width - 300 - 50;

            panel_Head.Width = this.Width;
            // Invalidate repaints the form after the resize.
            this.Invalidate();
        }

        /// <summary>
        /// 选择显示方式
        /// </summary>
        private void comboBox_select_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any table build still running is stopped, and waited for, before the grid is
                // cleared, so an old build cannot add rows after the new one starts.
                if (thostname.IsAlive)
                {
                    // Abort raises a ThreadAbortException inside the builder, and Join blocks the
                    // UI thread until the builder has ended. Any exception in this block is
                    // swallowed by the empty catch below, so a failure leaves the grid as it
                    // stands.
                    thostname.Abort();
                    thostname.Join();
                }
                if (tip.IsAlive)
                {
                    tip.Abort();
                    tip.Join();
                }
                DataGridView.Rows.Clear();
                // Index 0 builds the host-name table and index 1 the IP table. When nothing is
                // selected (-1), the default branch runs, the grid stays empty and no thread
                // starts.
                switch (comboBox_select.SelectedIndex)
                {
                    case 0:
                        thostname = new Thread(() =>
                        {
                            ShowHostnameTable();
                        });
                        thostname.SetApartmentState(ApartmentState.STA);
                        thostname.Start();
                        break;
                    case 1:
                        tip = new Thread(() =>
                        {
                            ShowIPTable();
                        });
                        tip.SetApartmentState(ApartmentState.STA);
                        tip.Start();
                        break;
                    default: break;
                }
            }
            catch { }
            // Focus goes to the label, so the combo box does not keep the focus after a choice.
            label2.Focus();
        }

        private void comboBox_TR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A direction change rebuilds whichever view comboBox_select shows, reusing the same
            // stop, clear and start sequence.
            comboBox_select_SelectedIndexChanged(comboBox_select, e);
        }

        /// <summary>
        /// 展示主機名表格
        /// </summary>
        protected virtual void ShowHostnameTable()
        {
            // Runs on a builder thread. The list from Program.ConcatList is searched to turn peer
            // UUIDs into names and is only cleared at the end.
            IPHManager ipH = new IPHManager();
            List<IPHManager.DeviceInfo> list = Program.ConcatList(null, null);
            // Reading the combo box is marshalled to the UI thread. Index 0 (TX->RX) lists
            // transmitters in the first column; any other index lists receivers.
            if (Program.OnUIThread(this, () => comboBox_TR.SelectedIndex) == 0)
            {
                Program.OnUIThread(this, () =>
                {
                    // The header keys swap between directions, so the first column's header always
                    // describes the devices listed in it.
                    DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm1");
                    DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm2");
                });

                // The loop runs over the list returned by Program.CopyList, not over
                // Program.Device.DeviceTXlist itself.
                List<IPHManager.DeviceInfo> txList = Program.CopyList(Program.Device.DeviceTXlist);
                foreach (IPHManager.DeviceInfo n in txList)
                {
                    string tx_name = Program.CharArrayToString(n.DevName);
                    string tx_uuid = Program.CharArrayToString(n.UUID);
                    string tx_ip = Program.CharArrayToString(n.IP);
                    string peers = string.Empty;
                    // The route string is decoded as follows: null or empty shows "Null";
                    // "BORADCAST" shows "ALL"; anything else is split on commas, and the first
                    // field gives the route kind.
                    string tx_to_rx = ipH.GetRS232SwitchInf(tx_ip);
                    if (tx_to_rx == null || tx_to_rx == "")
                        peers += "Null";
                    else if (tx_to_rx == "BORADCAST")
                        peers += "ALL";
                    else
                    {
                        string[] route = tx_to_rx.Split(',');
                        // For a route such as "UNICAST,<id>", the second field is matched against
                        // device UUIDs, and the first match supplies the name. With no match, the
                        // cell shows "Null".
                        if (route[0] == "UNICAST")
                        {
                            string rxid = route[1];
                            string rxname = string.Empty;
                            foreach (IPHManager.DeviceInfo nn in list)
                            {
                                if (Program.CharArrayToString(nn.UUID) == rxid)
                                {
                                    rxname = Program.CharArrayToString(nn.DevName);
                                    break;
                                }
                            }
                            if (rxname == "")
                            {
                                rxname = "Null";
                            }
                            peers += rxname;
                        }
                        else if (route[0] == "MULTICAST")
                        {
                            // For MULTICAST, unless the second field is ":0", the peers are every
                            // other device whose own route string equals this one exactly. For
                            // example, if A, B and C all report "MULTICAST,g", A's row shows
                            // "B;C".
                            if (route[1] != ":0")
                            {
                                foreach (IPHManager.DeviceInfo nn in list)
                                {
                                    if (Program.CharArrayToString(nn.UUID) != tx_uuid)
                                    {
                                        // A separate GetRS232SwitchInf call is made for every
                                        // device in the lookup list, for each multicast device. A
                                        // full build therefore makes a number of queries that
                                        // grows with the square of the device count.
                                        if (ipH.GetRS232SwitchInf(Program.CharArrayToString(nn.IP)) == tx_to_rx)
                                        {
                                            peers = peers + Program.CharArrayToString(nn.DevName) + ";";
                                        }
                                    }
                                }
                            }
                            // When no other device shares the multicast route, or the second field
                            // is ":0", the cell reads "Null".
                            if (peers == "")
                            {
                                peers = "Null";
                            }
                        }
                    }
                    // The row is built on the builder thread. Only the Rows.Add call is
                    // marshalled, and its height is taken from RowTemplate so it matches the
                    // designer setting of 25.
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = tx_name;
                    row.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell();
                    // TrimEnd drops the trailing ';' left by the multicast join. It leaves single
                    // names, "ALL" and "Null" unchanged.
                    cell.Value = peers.TrimEnd(';');
                    row.Cells.Add(cell);
                    row.Height = DataGridView.RowTemplate.Height;
                    // Rows are added one at a time, so the grid fills as each device's query
                    // returns. An abort midway leaves the rows added so far until the next
                    // Rows.Clear.
                    Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
                }
                txList.Clear();


                // ClearSelection runs after the last row, so no row starts out highlighted.
                Program.OnUIThread(this, DataGridView.ClearSelection);
            }
            else
            {
                // Receiver direction: the same decoding applies, with each receiver's route
                // resolving to transmitter names in the second column.
                Program.OnUIThread(this, () =>
                {
                    DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm2");
                    DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm1");
                });

                // The loop runs over the copy of DeviceRXlist returned by Program.CopyList.
                List<IPHManager.DeviceInfo> rxList = Program.CopyList(Program.Device.DeviceRXlist);
                foreach (IPHManager.DeviceInfo n in rxList)
                {
                    string rx_name = Program.CharArrayToString(n.DevName);
                    string rx_uuid = Program.CharArrayToString(n.UUID);
                    string rx_ip = Program.CharArrayToString(n.IP);
                    string peers = string.Empty;
                    string rx_to_tx = ipH.GetRS232SwitchInf(rx_ip);
                    if (rx_to_tx == null || rx_to_tx == "")
                        peers += "Null";
                    else if (rx_to_tx == "BORADCAST")
                        peers += "ALL";
                    else
                    {
                        string[] route = rx_to_tx.Split(',');
                        if (route[0] == "UNICAST")
                        {
                            string txid = route[1];
                            string txname = string.Empty;
                            // For a route such as "UNICAST,<id>", the UUID in the second field is
                            // looked up in the shared device list, and the first match supplies
                            // the transmitter name.
                            foreach (IPHManager.DeviceInfo nn in list)
                            {
                                if (Program.CharArrayToString(nn.UUID) == txid)
                                {
                                    txname = Program.CharArrayToString(nn.DevName);
                                    break;
                                }
                            }
                            if (txname == "")
                            {
                                txname = "Null";
                            }
                            peers += txname;
                        }
                        else if (route[0] == "MULTICAST")
                        {
                            if (route[1] != ":0")
                            {
                                foreach (IPHManager.DeviceInfo nn in list)
                                {
                                    if (Program.CharArrayToString(nn.UUID) != rx_uuid)
                                    {
                                        // Other devices count as peers only when their route
                                        // string equals this receiver's string exactly.
                                        if (ipH.GetRS232SwitchInf(Program.CharArrayToString(nn.IP)) == rx_to_tx)
                                        {
                                            peers = peers + Program.CharArrayToString(nn.DevName) + ";";
                                        }
                                    }
                                }
                            }
                            if (peers == "")
                            {
                                peers = "Null";
                            }
                        }
                    }
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = rx_name;
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = peers.TrimEnd(';');
                    row.Cells.Add(cell);
                    row.Height = DataGridView.RowTemplate.Height;
                    Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
                }
                rxList.Clear();
                Program.OnUIThread(this, DataGridView.ClearSelection);
            }
            // The lookup list is cleared only after both branches finish, because every unicast
            // and multicast lookup above reads from it.
            list.Clear();
        }

        /// <summary>
        /// 展示地址表格
        /// </summary>
        protected virtual void ShowIPTable()
        {

            // The same build as ShowHostnameTable, except that the first column shows each
            // device's IP and peers are shown by IP instead of by name.
            IPHManager ipH = new IPHManager();
            List<IPHManager.DeviceInfo> list = Program.ConcatList(null, null);
            if (Program.OnUIThread(this, () => comboBox_TR.SelectedIndex) == 0)
            {
                Program.OnUIThread(this, () =>
                {
                    DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm1");
                    DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm2");
                });

                List<IPHManager.DeviceInfo> txList = Program.CopyList(Program.Device.DeviceTXlist);
                foreach (IPHManager.DeviceInfo n in txList)
                {
                    string tx_uuid = Program.CharArrayToString(n.UUID);
                    string tx_ip = Program.CharArrayToString(n.IP);
                    string peers = string.Empty;
                    string tx_to_rx = ipH.GetRS232SwitchInf(tx_ip);
                    if (tx_to_rx == null || tx_to_rx == "")
                        peers += "Null";
                    else if (tx_to_rx == "BORADCAST")
                        peers += "ALL";
                    else
                    {
                        string[] route = tx_to_rx.Split(',');
                        if (route[0] == "UNICAST")
                        {
                            string rxid = route[1];
                            string rxip = string.Empty;
                            foreach (IPHManager.DeviceInfo nn in list)
                            {
                                if (Program.CharArrayToString(nn.UUID) == rxid)
                                {
                                    // A unicast peer is shown by the IP of the device whose UUID
                                    // matches the route. With no match, the cell reads "Null".
                                    rxip = Program.CharArrayToString(nn.IP);
                                    break;
                                }
                            }
                            if (rxip == "")
                            {
                                rxip = "Null";
                            }
                            peers += rxip;
                        }
                        else if (route[0] == "MULTICAST")
                        {
                            if (route[1] != ":0")
                            {
                                foreach (IPHManager.DeviceInfo nn in list)
                                {
                                    if (Program.CharArrayToString(nn.UUID) != tx_uuid)
                                    {
                                        if (ipH.GetRS232SwitchInf(Program.CharArrayToString(nn.IP)) == tx_to_rx)
                                        {
                                            peers = peers + Program.CharArrayToString(nn.IP) + ";";
                                        }
                                    }
                                }
                            }
                            if (peers == "")
                            {
                                peers = "Null";
                            }
                        }
                    }
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    // The first column holds the transmitter's own IP, taken from the same
                    // DeviceInfo record that was queried.
                    cell.Value = tx_ip;
                    row.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell();
                    cell.Value = peers.TrimEnd(';');
                    row.Cells.Add(cell);
                    row.Height = DataGridView.RowTemplate.Height;
                    Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
                }
                txList.Clear();
                Program.OnUIThread(this, DataGridView.ClearSelection);
            }
            else
            {
                // Receiver direction of the IP view: receiver IPs go in the first column and the
                // IPs of the resolved transmitters in the second.
                Program.OnUIThread(this, () =>
                {
                    DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm2");
                    DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm1");
                });

                List<IPHManager.DeviceInfo> rxList = Program.CopyList(Program.Device.DeviceRXlist);
                foreach (IPHManager.DeviceInfo n in rxList)
                {
                    string rx_uuid = Program.CharArrayToString(n.UUID);
                    string rx_ip = Program.CharArrayToString(n.IP);
                    string peers = string.Empty;
                    string rx_to_tx = ipH.GetRS232SwitchInf(rx_ip);
                    if (rx_to_tx == null || rx_to_tx == "")
                        peers += "Null";
                    else if (rx_to_tx == "BORADCAST")
                        peers += "ALL";
                    else
                    {
                        string[] route = rx_to_tx.Split(',');
                        if (route[0] == "UNICAST")
                        {
                            string txid = route[1];
                            string txip = string.Empty;
                            foreach (IPHManager.DeviceInfo nn in list)
                            {
                                if (Program.CharArrayToString(nn.UUID) == txid)
                                {
                                    txip = Program.CharArrayToString(nn.IP);
                                    break;
                                }
                            }
                            if (txip == "")
                            {
                                txip = "Null";
                            }
                            peers += txip;
                        }
                        else if (route[0] == "MULTICAST")
                        {
                            if (route[1] != ":0")
                            {
                                foreach (IPHManager.DeviceInfo nn in list)
                                {
                                    if (Program.CharArrayToString(nn.UUID) != rx_uuid)
                                    {
                                        if (ipH.GetRS232SwitchInf(Program.CharArrayToString(nn.IP)) == rx_to_tx)
                                        {
                                            peers = peers + Program.CharArrayToString(nn.IP) + ";";
                                        }
                                    }
                                }
                            }
                            if (peers == "")
                            {
                                peers = "Null";
                            }
                        }
                    }
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    // The first column holds the receiver's own IP.
                    cell.Value = rx_ip;
                    row.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell();
                    cell.Value = peers.TrimEnd(';');
                    row.Cells.Add(cell);
                    row.Height = DataGridView.RowTemplate.Height;
                    Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
                }
                rxList.Clear();
                Program.OnUIThread(this, DataGridView.ClearSelection);
            }
            list.Clear();
        }

        private void panel_Head_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 1 px gray line along the header panel's bottom edge, at y = Height - 1. It
            // draws through a Graphics from CreateGraphics rather than e.Graphics and disposes it
            // here.
            Graphics g_head = panel_Head.CreateGraphics();
            Pen mPen_head = new Pen(Color.Gray, 1);
            SolidBrush backColorBrush_head = new SolidBrush(Color.DodgerBlue);
            g_head.DrawLine(mPen_head, new Point(0, panel_Head.Height - 1), new Point(panel_Head.Width, panel_Head.Height - 1));
            g_head.Dispose();
            mPen_head.Dispose();
            backColorBrush_head.Dispose();
        }
        private void Rs232RoutingForm_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the form becomes visible, the current view is rebuilt from fresh route
            // queries. Hiding the form does not stop a build that is running.
            if (Visible)
            {
                comboBox_select_SelectedIndexChanged(comboBox_select, e);
            }
        }

        /// <summary>
        /// Draws a pill-shaped outline inset 2 px inside the sender panel, using a top line, a
        /// bottom line and two half circles whose diameter is the inner height.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Panel view = (sender as Panel);

            // An example for a 104x34 panel: width is 100 and height is 30. The lines run from x =
            // 16 to x = 88, at y = 2 and y = 32.
            int width = view.Width - 4, height = view.Height - 4;

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;//消除锯齿
            Pen pen = new Pen(Color.Gray, 1);
            g.DrawLine(pen, new Point(height / 2 + 1, 2), new Point(width - height / 2 + 3, 2));
            g.DrawLine(pen, new Point(height / 2 + 1, height + 2), new Point(width - height / 2 + 3, height + 2));
            // The left arc starts at 90° and sweeps 180° in the square at (2,2), drawing the left
            // half circle. The right arc starts at 270° in the square at (width - height + 2, 2),
            // which is x = 72 in the example, drawing the right half circle.
            g.DrawArc(pen, new Rectangle(new Point(2, 2), new Size(height, height)), 90, 180);
            g.DrawArc(pen, new Rectangle(new Point(width - height + 2, 2), new Size(height, height)), 270, 180);
            pen.Dispose();
        }
    }
}
