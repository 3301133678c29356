/*
 * Runs the main window's frame behaviour and page switching, a background check on received
 * devices, and small parsing and address helpers. CheckDeviceStateRX loops while checkDevRXflag is
 * set and prunes Program.Device.DeviceRXlist together with DevMapRX, using CheckIpRestrictions
 * (built on IP2Long), the age of each entry's timestamp, and a ping. The close path clears that
 * flag. Tree selection goes through PageSwitch, which asks Program.checkRight and keeps exactly
 * one of thirteen child forms visible. The header, table, size-button and SizeChanged handlers
 * share one test: the form counts as full size when both its width and its height equal the
 * working area of its screen.
 */
using CCWin;
using IniFile;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace IPH400
{
    public partial class MainForm : CCSkinMain
    {
        /// <summary>
        /// Polls the RX device list until checkDevRXflag is cleared. An entry is removed if it
        /// fails the IP range check, if its UUID has no timestamp in DevMapRX, if its timestamp is
        /// over 20 s old and it answers no ping, or if checking it throws. Each pass ends with a 1
        /// s sleep, so an entry is looked at about once a second, and the thread stays blocked here
        /// for as long as the flag is true.
        /// </summary>
        private void CheckDeviceStateRX()
        {
            // Pause between passes, in milliseconds.
            int sleeptime = 1000;
            while (checkDevRXflag)
            {
                Thread.Sleep(1);
                try
                {
                    // Walks the list backwards so that removing an entry only shifts entries that
                    // have already been visited. An entry can be dropped and the loop still carries
                    // on with the right index.
                    for (int i = Program.Device.DeviceRXlist.Count - 1; i >= 0; i--)
                    {
                        IPH.IPHManager.DeviceInfo curr_dev = Program.Device.DeviceRXlist[i];
                        // The device fields are '\0'-terminated char arrays, so both are cut at
                        // the first terminator before they are used as an address and as a map
                        // key.
                        string curr_ip = CharArrayToString(curr_dev.IP);
                        string curr_uuid = CharArrayToString(curr_dev.UUID);
                        // An address outside the configured range is dropped at once, before its
                        // age is looked at or any ping is sent.
                        if (!CheckIpRestrictions(curr_ip))
                        {
                            RemoveDevice(Program.Device.DeviceRXlist, Program.Device.DevMapRX, curr_dev);
                            continue;
                        }
                        try
                        {
                            DateTime dt = new DateTime();
                            // The map value is the time this loop compares with now. A UUID
                            // missing from the map goes to the else branch and is removed there.
                            if (Program.Device.DevMapRX.TryGetValue(curr_uuid, out dt))
                            {
                                TimeSpan ts = DateTime.Now - dt;
                                // Example: an entry stamped 25 s ago gives TotalSeconds 25, which
                                // leads to a ping. An entry stamped 5 s ago is left alone and
                                // causes no network traffic.
                                if (ts.TotalSeconds > 20)
                                {
                                    using Ping p = new Ping();
                                    // The first attempt waits up to 1000 ms. On failure the code
                                    // pauses 100 ms and tries once more with a 5000 ms timeout, so
                                    // a slow device has about 6 s in all to answer before it is
                                    // dropped.
                                    var status = p.Send(curr_ip, 1000).Status;
                                    if (status != IPStatus.Success)
                                    {
                                        Thread.Sleep(100);
                                        status = p.Send(curr_ip, 5000).Status;
                                    }
                                    if (status != IPStatus.Success)
                                    {
                                        try
                                        {
                                            RemoveDevice(Program.Device.DeviceRXlist, Program.Device.DevMapRX, curr_dev);
                                        }
                                        catch
                                        {
                                            // If removal throws, the pass stops here and the
                                            // outer while loop starts a fresh pass after the
                                            // sleep.
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    RemoveDevice(Program.Device.DeviceRXlist, Program.Device.DevMapRX, curr_dev);
                                }
                                catch
                                {
                                    break;
                                }
                            }
                        }
                        catch
                        {
                            // Any exception from the checks above removes the entry. This includes
                            // Ping.Send throwing, for example on an address it cannot use.
                            try
                            {
                                RemoveDevice(Program.Device.DeviceRXlist, Program.Device.DevMapRX, curr_dev);
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                }
                catch
                {

                }
                // Exceptions from the whole pass are swallowed above, so the thread keeps polling
                // until the flag is cleared.
                Thread.Sleep(sleeptime);
            }
        }

        public bool CheckIpRestrictions(string ip)
        {
            if (!this.Visible)
                return true;
            string enable = ini_Config.GetValue("IPRestrictions", "Enable");
            if (enable != "1")
                return true;

            IPAddress curr;
            // While the restriction is on, a string that is not an address is rejected.
            bool currflag = (IPAddress.TryParse(ip, out curr));
            if (!currflag)
                return false;
            string start = ini_Config.GetValue("IPRestrictions", "Start");
            string end = ini_Config.GetValue("IPRestrictions", "End");
            IPAddress sta;
            bool staflag = (IPAddress.TryParse(start, out sta));
            IPAddress eda;
            bool edaflag = (IPAddress.TryParse(end, out eda));
            if (staflag && edaflag)
            {
                // The comparison uses the numeric values from IP2Long, so ordering goes octet by
                // octet from the left and both ends of the range count as inside.
                if ((IP2Long(curr) >= IP2Long(sta)) && (IP2Long(curr) <= IP2Long(eda)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public long IP2Long(IPAddress ipaddress)
        {
            string ipString = ipaddress.ToString();
            string[] arrayIP;
            double iIPNumber = 0;
            if (!string.IsNullOrEmpty(ipString))
            {
                arrayIP = ipString.Split('.');
                for (int i = arrayIP.Length - 1; i >= 0; --i)
                {
                    // The % 256 keeps each term within one octet. Octets taken from an IPv4
                    // address's text are already in 0–255.
                    iIPNumber += Int32.Parse(arrayIP[i]) % 256 * System.Math.Pow(256, (3 - i));
                }
            }
            return (long)iIPNumber;
        }

        /// <summary>
        /// Sets the size button's icon and tooltip to match whether the form fills its screen's
        /// working area, then repaints the controls whose drawing depends on the size.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // A zero width or height skips the icon swap and the repaint.
            if (this.Width == 0 || this.Height == 0)
                return;
            // The image that a new one replaces is released below.
            Image previous = pictureBox_size.Image;
            // When both dimensions equal the working area, the button gets FormNormalBlack with
            // tooltip MainForm6, because a click then shrinks the form. In every other case it
            // gets FormMaxBlack with tooltip MainForm5.
            if (this.Width == Screen.FromHandle(this.Handle).WorkingArea.Width)
            {
                if (this.Height == Screen.FromHandle(this.Handle).WorkingArea.Height)
                {
                    // The clone gives the picture box a bitmap of its own. The next size change
                    // disposes it through previous, and the resource bitmap itself is left
                    // untouched.
                    pictureBox_size.Image = Properties.Resources.FormNormalBlack.Clone() as Bitmap;
                    tip.SetToolTip(pictureBox_size, resManager.GetString("MainForm6"));

                }
                else
                {
                    pictureBox_size.Image = Properties.Resources.FormMaxBlack.Clone() as Bitmap;
                    tip.SetToolTip(pictureBox_size, resManager.GetString("MainForm5"));
                }
            }
            else
            {
                pictureBox_size.Image = Properties.Resources.FormMaxBlack.Clone() as Bitmap;
                tip.SetToolTip(pictureBox_size, resManager.GetString("MainForm5"));
            }
            previous?.Dispose();
            // The header's separator line takes its length from the panel width, so the header has
            // to be redrawn after a resize.
            this.panel_head.Invalidate();
            this.panel_table.Invalidate();
            this.treeView.Invalidate();
        }

        /// <summary>
        /// Draws the title text into an offscreen white bitmap with anti-aliasing, then copies that
        /// bitmap onto the header and draws a grey separator line. Every GDI object created here is
        /// disposed at the end, because this code runs on each repaint.
        /// </summary>
        private void panel_head_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = panel_head.CreateGraphics();
            Font font = new Font("Aller", 20, FontStyle.Bold);
            Pen pen = new Pen(ColorTranslator.FromHtml("#333333"), 1);
            SolidBrush solidbrush = new SolidBrush(Color.DodgerBlue);
            Size size = TextRenderer.MeasureText("IP Streaming Management", font);
            // The bitmap is exactly the measured text size, so the white fill covers only the area
            // behind the text.
            Bitmap bPic = new Bitmap(size.Width, size.Height);
            Graphics gThumb = Graphics.FromImage(bPic);
            gThumb.Clear(Color.White);
            gThumb.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            gThumb.DrawString("IP Streaming Management", font, solidbrush, new Point(0, 0));
            // The text's left edge is at x 32. It is placed around the vertical middle of the
            // panel and then lifted 15 px.
            g.DrawImage(bPic, new Point(32, panel_head.Height / 2 - font.Height / 2 - 15));
            // The line runs 30 px in from each side and 30 px above the bottom. Example: an
            // 800×100 panel gets a line from (30, 70) to (770, 70).
            g.DrawLine(pen, new Point(30, panel_head.Height - 30), new Point(panel_head.Width - 30, panel_head.Height - 30));
            gThumb.Dispose();
            g.Dispose();
            bPic.Dispose();
            font.Dispose();
            pen.Dispose();
            solidbrush.Dispose();
        }

        /// <summary>
        /// A single click starts a window drag, unless the form fills the working area, in which
        /// case the click does nothing. A double click switches between the full working area and
        /// the minimum size, the same way pictureBox_size_Click does.
        /// </summary>
        private void panel_head_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Clicks<=1)
            {
                if (this.Width == Screen.FromHandle(this.Handle).WorkingArea.Width)
                {
                    if (this.Height == Screen.FromHandle(this.Handle).WorkingArea.Height)
                    {
                        return;
                    }
                }
                MainForm.ReleaseCapture();
                // SC_MOVE with the caption hit code, sent after ReleaseCapture, hands the mouse to
                // the system window-move loop.
                MainForm.SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
            else if (e.Clicks == 2)
            {
                if (this.Width == Screen.FromHandle(this.Handle).WorkingArea.Width)
                {
                    if (this.Height == Screen.FromHandle(this.Handle).WorkingArea.Height)
                    {
                        // Leaving full size always goes to MinimumSize, not to an earlier size,
                        // and then centres the form on the screen.
                        this.Width = this.MinimumSize.Width;
                        this.Height = this.MinimumSize.Height;
                        this.CenterToScreen();
                        return;
                    }
                }
                // The working area leaves out the taskbar. Taking its location and both dimensions
                // makes the next full-size test find width and height equal.
                this.Location = Screen.FromHandle(this.Handle).WorkingArea.Location;
                this.Width = Screen.FromHandle(this.Handle).WorkingArea.Width;
                this.Height = Screen.FromHandle(this.Handle).WorkingArea.Height;
            }
        }

        /// <summary>
        /// Gives the table panel the same drag and double-click behaviour as the header.
        /// </summary>
        private void panel_table_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks <= 1)
            {
                if (this.Width == Screen.FromHandle(this.Handle).WorkingArea.Width)
                {
                    if (this.Height == Screen.FromHandle(this.Handle).WorkingArea.Height)
                    {
                        return;
                    }
                }
                MainForm.ReleaseCapture();
                MainForm.SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
            else if (e.Clicks == 2)
            {
                if (this.Width == Screen.FromHandle(this.Handle).WorkingArea.Width)
                {
                    if (this.Height == Screen.FromHandle(this.Handle).WorkingArea.Height)
                    {
                        this.Width = this.MinimumSize.Width;
                        this.Height = this.MinimumSize.Height;
                        this.CenterToScreen();
                        return;
                    }
                }
                this.Location = Screen.FromHandle(this.Handle).WorkingArea.Location;
                this.Width = Screen.FromHandle(this.Handle).WorkingArea.Width;
                this.Height = Screen.FromHandle(this.Handle).WorkingArea.Height;
            }
        }

        private void panel_table_Paint(object sender, PaintEventArgs e)
        {
        }
        //面板切换逻辑
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The page is chosen by the node's Name, not its Text, so node names must match the
            // case labels in PageSwitch exactly.
            PageSwitch(e.Node.Name);
        }
        /// <summary>
        /// 页面切换
        /// </summary>
        /// <param name="pagename">页面名称</param>
        private void PageSwitch(string pagename)
        {
            // Every case shows one of the thirteen child forms and hides the other twelve. Each
            // case except SECURITY first calls Program.checkRight with its own number; on refusal
            // it shows the MainForm7 warning and returns, leaving the current page visible. A name
            // matching no case changes nothing, and any exception from showing or hiding is
            // swallowed.
            try
            {
                switch (pagename)
                {
                    case "VIDEO SWITCHING":
                        if (!Program.checkRight(1))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        vsForm.Show();
                        securityForm.Hide();
                        asForm.Hide();
                        rsForm.Hide();
                        isForm.Hide();
                        vrForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    // This page opens without a right check.
                    case "SECURITY":
                        securityForm.Show();
                        vsForm.Hide();
                        asForm.Hide();
                        rsForm.Hide();
                        isForm.Hide();
                        vrForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "AUDIO SWITCHING":
                        if (!Program.checkRight(3))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        asForm.Show();
                        vsForm.Hide();
                        securityForm.Hide();
                        rsForm.Hide();
                        isForm.Hide();
                        vrForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "RS232 SWITCHING":
                        if (!Program.checkRight(4))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        rsForm.Show();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        isForm.Hide();
                        vrForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "IR SWITCHING":
                        if (!Program.checkRight(5))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        isForm.Show();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        vrForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "VIDEO ROUTING":
                        if (!Program.checkRight(7))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }
                        
                        vrForm.Show();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "AUDIO ROUTING":
                        if (!Program.checkRight(8))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        arForm.Show();
                        vrForm.Hide();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        rrForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "RS232 ROUTING":
                        if (!Program.checkRight(9))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        rrForm.Show();
                        vrForm.Hide();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        arForm.Hide();
                        irForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "IR ROUTING":
                        if (!Program.checkRight(10))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        irForm.Show();
                        vrForm.Hide();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        lgForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "SYSTEM LOGS":
                        if (!Program.checkRight(6))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        lgForm.Show();
                        irForm.Hide();
                        vrForm.Hide();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        vvForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "VIDEO VIEW":
                        if (!Program.checkRight(2))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        vvForm.Show();
                        lgForm.Hide();
                        irForm.Hide();
                        vrForm.Hide();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        gcForm.Hide();
                        vwForm.Hide();
                        break;
                    case "GROUP":
                        if (!Program.checkRight(11))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        gcForm.Show();
                        vvForm.Hide();
                        lgForm.Hide();
                        irForm.Hide();
                        vrForm.Hide();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        vwForm.Hide();
                        break;
                    case "VIDEO WALL":
                        if (!Program.checkRight(12))
                        {
                            MyMessageBox.Show(resManager.GetString("MainForm7"), "Warning", MessageBoxIcon.Warning);
                            return;
                        }

                        vwForm.Show();
                        gcForm.Hide();
                        vvForm.Hide();
                        lgForm.Hide();
                        irForm.Hide();
                        vrForm.Hide();
                        isForm.Hide();
                        rsForm.Hide();
                        asForm.Hide();
                        vsForm.Hide();
                        securityForm.Hide();
                        arForm.Hide();
                        rrForm.Hide();
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Plays a 300 ms hide animation, closes the thirteen child forms, and ends the process
        /// with Environment.Exit. That also stops background threads such as the RX polling loop,
        /// whatever their flags are.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainForm.AnimateWindow(Handle, 300, AW_HIDE | AW_CENTER); 
            vsForm.Close();
            asForm.Close();
            rsForm.Close();
            isForm.Close();
            vvForm.Close();
            securityForm.Close();
            lgForm.Close();
            vrForm.Close();
            arForm.Close();
            rrForm.Close();
            irForm.Close();
            gcForm.Close();
            vwForm.Close();
            Environment.Exit(0);
        }

        /// <summary>
        /// Opens the settings dialog modally, and the using statement disposes it once it closes.
        /// After OK, a visible video switching page is hidden and shown again, so its
        /// visibility-change handling runs once more.
        /// </summary>
        private void ppButton_setting_Click(object sender, EventArgs e)
        {
            using SettingForm settingForm = new SettingForm();
            if (settingForm.ShowDialog() == DialogResult.OK)
            {
                if (vsForm.Visible)
                {
                    vsForm.Visible = false;
                    vsForm.Visible = true;
                }
            }
        }

        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            // Closing goes ahead only on Yes; any other answer leaves the application running.
            if (MyMessageBox.Show(resManager.GetString("MainForm2"), "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            //关闭TFTP
            ServiceController service = ServiceController.GetServices().FirstOrDefault(x => x.ServiceName == "TFTPServer");
            // Stops the Windows service named TFTPServer if it is installed and running. Errors
            // such as missing rights are ignored, so closing still goes ahead.
            try
            {
                if (service != null)
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                        service.Refresh();
                    }
            }
            catch { }
            //结束自己
            try
            {
                Close();
                // Clearing these three flags ends the while loops that test them, such as the one
                // in CheckDeviceStateRX.
                checkDevRXflag = false;
                checkDevTXflag = false;
                checkRebootFlag = false;
            }
            catch { }
        }

        /// <summary>
        /// Switches between filling the working area and MinimumSize centred on the screen.
        /// Example: on a 1920×1040 working area, a 1920×1040 form shrinks to MinimumSize, and a
        /// form of any other size moves to the area's corner and grows to 1920×1040.
        /// </summary>
        private void pictureBox_size_Click(object sender, EventArgs e)
        {
            if (this.Width == Screen.FromHandle(this.Handle).WorkingArea.Width)
            {
                if (this.Height == Screen.FromHandle(this.Handle).WorkingArea.Height)
                {
                    this.Width = this.MinimumSize.Width;
                    this.Height = this.MinimumSize.Height;
                    this.CenterToScreen();
                    return;
                }
            }
            this.Location = Screen.FromHandle(this.Handle).WorkingArea.Location;
            this.Width = Screen.FromHandle(this.Handle).WorkingArea.Width;
            this.Height = Screen.FromHandle(this.Handle).WorkingArea.Height;
        }

        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            pictureBox_close.BackColor = Color.Red;
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            pictureBox_close.BackColor = Color.Transparent;
        }

        private void pictureBox_size_MouseEnter(object sender, EventArgs e)
        {
            pictureBox_size.BackColor = Color.LightSteelBlue;
        }

        private void pictureBox_size_MouseLeave(object sender, EventArgs e)
        {
            pictureBox_size.BackColor = Color.Transparent;
        }

        private void pictureBox_min_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void pictureBox_min_MouseEnter(object sender, EventArgs e)
        {
            pictureBox_min.BackColor = Color.LightSteelBlue;
        }

        private void pictureBox_min_MouseLeave(object sender, EventArgs e)
        {
            pictureBox_min.BackColor = Color.Transparent;
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clips the window to a rounded rectangle built from its current size. The region does not
        /// follow later resizes, so it must be set again after the size changes.
        /// </summary>
        public void SetWindowRegion()
        {
            GraphicsPath FormPath;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            // Passing 10 gives corners drawn inside a 10×10 box, that is a 5 px radius, because
            // GetRoundedRectPath uses the value as a diameter.
            FormPath = GetRoundedRectPath(rect, 10);
            this.Region = new Region(FormPath);
        }

        /// <summary>
        /// 获取圆角矩形路径
        /// </summary>
        /// <param name="rect">窗体矩形</param>
        /// <param name="radius"> 圆角半径</param>
        /// <returns></returns>
        internal static GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // The argument becomes the width and height of each corner's arc box. Example for rect
            // (0, 0, 200, 100) with 10: the boxes sit at (0, 0), (190, 0), (190, 90) and (0, 90).
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));

            GraphicsPath path = new GraphicsPath();
            // The corners go clockwise from the top-left: 180–270°, then 270–360°, 0–90° and
            // 90–180°. Moving X, then Y, then X walks the box around the rectangle. AddArc joins
            // each arc to the one before it with a straight edge, and CloseFigure adds the last
            // edge.
            path.AddArc(arcRect, 180, 90);
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);
            path.CloseFigure();

            return path;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// F5 refreshes. It sends an empty payload through Program.MainIph.SendUDPMsg, then hides
        /// and shows again each listed page that is visible, so that page's visibility-change
        /// handling runs once more.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                byte[] bquery = new byte[0];
                Program.MainIph.SendUDPMsg(bquery);
                // The log, security and video wall pages are not in this list and stay as they
                // are.
                if (vsForm.Visible)
                {
                    vsForm.Visible = false;
                    vsForm.Visible = true;
                }
                if (vvForm.Visible)
                {
                    vvForm.Visible = false;
                    vvForm.Visible = true;
                }
                if (asForm.Visible)
                {
                    asForm.Visible = false;
                    asForm.Visible = true;
                }
                if (rsForm.Visible)
                {
                    rsForm.Visible = false;
                    rsForm.Visible = true;
                }
                if (isForm.Visible)
                {
                    isForm.Visible = false;
                    isForm.Visible = true;
                }
                if (vrForm.Visible)
                {
                    vrForm.Visible = false;
                    vrForm.Visible = true;
                }
                if (arForm.Visible)
                {
                    arForm.Visible = false;
                    arForm.Visible = true;
                }
                if (rrForm.Visible)
                {
                    rrForm.Visible = false;
                    rrForm.Visible = true;
                }
                if (irForm.Visible)
                {
                    irForm.Visible = false;
                    irForm.Visible = true;
                }
                if (gcForm.Visible)
                {
                    gcForm.Visible = false;
                    gcForm.Visible = true;
                }
            }

        }

        #region 设置右下角拖拽放缩窗体大小功能
        /// <summary>
        /// Capture is released first, so the window-sizing loop started by the system command gets
        /// the mouse instead of this picture box.
        /// </summary>
        private void pictureBox_rightdown_MouseDown(object sender, MouseEventArgs e)
        {
            MainForm.ReleaseCapture();
            MainForm.SendMessage(this.Handle, WM_SYSCOMMAND, WMSZ_BOTTOMRIGHT, 0);
        }
        #endregion
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item uses the close button's path, including its confirmation and the
            // service stop.
            pictureBox_close_Click(pictureBox_close, e);
        }

        /// <summary>
        /// Only a left click acts. It restores a minimized form and brings it to the front.
        /// </summary>
        private void notify_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                // Turning TopMost on and straight off raises the form above other windows without
                // leaving it always on top.
                this.TopMost = true;
                this.TopMost = false;
            }
        }
        /// <summary>
        /// 以'\0'结尾的char[]转换为string
        /// </summary>
        /// <param name="charArray"></param>
        /// <returns></returns>
        public string CharArrayToString(char[] charArray)
        {
            // A null array gives an empty string. Without a '\0', every character is used.
            // Example: {'a', 'b', '\0', 'c'} gives "ab".
            string str = string.Empty;
            if (charArray == null)
            {
                return "";
            }
            foreach (char currc in charArray)
            {
                if (currc == '\0')
                {
                    break;
                }
                str += currc;
            }
            return str;
        }
        /// <summary>
        /// 16进制字符串转换为byte[]，1个byte占2个字符
        /// </summary>
        /// <param name="s">16进制字符串</param>
        /// <returns></returns>
        public byte[] HexStringToByteArray(string s)
        {
            try
            {
                // Spaces are removed first, so "0A FF" and "0AFF" both give {0x0A, 0xFF}. An empty
                // string gives an empty array. An odd length makes the last Substring throw, and a
                // non-hex pair makes Convert.ToByte throw; in both cases the result is null, as it
                // is for null input.
                s = s.Replace(" ", "");
                byte[] buffer = new byte[s.Length / 2];
                for (int i = 0; i < s.Length; i += 2)
                    buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
                return buffer;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Pronto码转换为红外控制码
        /// </summary>
        /// <param name="prontoText">Pronto码</param>
        /// <returns></returns>
        private string ProntoTextToMsg(string prontoText)
        {
            // Builds "SendIR<count,words>" from Pronto text. The fields are split on single
            // spaces, or on commas when spaces give fewer than five; fewer than five either way
            // gives "". The first four words are skipped. Example: "0000 0000 0000 0000 0157 00AC
            // 0015" becomes "SendIR<03,157,AC,15>". Any exception also gives "".
            try
            {
                string[] data = prontoText.Split(' ');
                if (data.Length < 5)
                {
                    data = prontoText.Split(',');
                    if (data.Length < 5)
                        return "";
                }

                // The count of the remaining words, written as at least two lowercase hex digits:
                // 3 gives "03", 300 gives "12c".
                string lenString = (data.Length - 4).ToString("x2") + ",";
                string msgString = string.Empty;

                for (int i = 4; i < data.Length; i++)
                {
                    // A single TrimStart('0') already removes every leading zero. A word made only
                    // of zeros therefore becomes empty, which leaves an empty field between two
                    // commas.
                    msgString += data[i].TrimStart('0').TrimStart('0').TrimStart('0');
                    if (i != data.Length - 1)
                    {
                        msgString += ",";
                    }
                }
                return "SendIR<" + lenString + msgString + ">";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取本机的一组局域网ip
        /// </summary>
        /// <returns>IP地址字符串</returns>
        public string GetLocalIP()
        {
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            List<string> IPAdressList = new List<string>();

            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                // 过滤掉不是启用状态的网卡 && 虚拟网卡 && 广域网卡
                if (networkInterface.OperationalStatus == OperationalStatus.Up && networkInterface.Speed != -1 && !networkInterface.Name.ToLower().Contains("vmnet") && !networkInterface.Name.ToLower().Contains("vmware") && !networkInterface.Name.ToLower().Contains("ppoe") && !networkInterface.Name.ToLower().Contains("bthpan") && !networkInterface.Name.ToLower().Contains("tapvpn") && !networkInterface.Name.ToLower().Contains("ndisip") && !networkInterface.Name.ToLower().Contains("sinforvnic") && !networkInterface.Name.ToLower().Contains("loop"))
                {
                    try
                    {
                        // Only the first non-loopback IPv4 unicast address of each interface is
                        // taken. When there is none, curip is null, the Length check below throws,
                        // and the catch skips that interface.
                        string curip = networkInterface.GetIPProperties().UnicastAddresses.FirstOrDefault(p => p.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(p.Address))?.Address.ToString();

                        if (curip != "0.0.0.0" && curip.Length <= 15)
                        {
                            IPAdressList.Add(curip);
                        }
                    }
                    catch { }
                }
            }

            if (IPAdressList.Count > 0)
            {
                return IPAdressList[0];
            }
            return "127.0.0.1";
        }
        /// <summary>
        /// 开机10s后切换切换video逻辑
        /// </summary>
        private void DelaySwitchVideo(string ip, string tarip, string tarUUID, bool follow, bool unicast)
        {
            // Waits 10 s, then tries the switch up to three times, waiting 3 s after each failed
            // attempt and stopping at the first success. After three failures it returns silently,
            // about 19 s after the start plus the time of the calls. The calling thread is blocked
            // for all of that time.
            Thread.Sleep(10000);
            IPH.IPHManager iph = new IPH.IPHManager();
            // The unicast flag chooses between the two IPHManager calls, and both get the same
            // four arguments.
            if (unicast)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchVideoChanelUnicast(ip, tarip, tarUUID, follow))
                        break;
                    Thread.Sleep(3000);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchVideoChanelMulticast(ip, tarip, tarUUID, follow))
                        break;
                    Thread.Sleep(3000);
                }
            }
        }
        /// <summary>
        /// 开机10s后切换切换audio逻辑
        /// </summary>
        private void DelaySwitchAudio(string ip, string tarip, string tarUUID, bool unicast)
        {
            // Same timing as DelaySwitchVideo, for audio, with no follow flag.
            Thread.Sleep(10000);
            IPH.IPHManager iph = new IPH.IPHManager();
            if (unicast)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchAudioChanelUnicast(ip, tarip, tarUUID))
                        break;
                    Thread.Sleep(3000);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchAudioChanelMulticast(ip, tarip, tarUUID))
                        break;
                    Thread.Sleep(3000);
                }
            }
        }
        /// <summary>
        /// 开机10s后切换切换232逻辑
        /// </summary>
        private void DelaySwitchRs232(string ip, string tarUUID, bool unicast, string groupAddr, int groupPort)
        {
            // Same timing. In unicast mode the target UUID goes to SwitchRs232Chanel; otherwise
            // the group address and port go to its other overload.
            Thread.Sleep(10000);
            IPH.IPHManager iph = new IPH.IPHManager();
            if (unicast)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchRs232Chanel(ip, tarUUID))
                        break;
                    Thread.Sleep(3000);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchRs232Chanel(ip, groupAddr, groupPort))
                        break;
                    Thread.Sleep(3000);
                }
            }
        }
        /// <summary>
        /// 开机10s后切换切换ir逻辑
        /// </summary>
        private void DelaySwitchIR(string ip, string tarUUID, bool unicast, string groupAddr, int groupPort)
        {
            // Same timing and the same choice between the UUID overload and the group overload,
            // for SwitchIRChanel.
            Thread.Sleep(10000);
            IPH.IPHManager iph = new IPH.IPHManager();
            if (unicast)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchIRChanel(ip, tarUUID))
                        break;
                    Thread.Sleep(3000);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iph.SwitchIRChanel(ip, groupAddr, groupPort))
                        break;
                    Thread.Sleep(3000);
                }
            }
        }
        /// <summary>
        /// 字符串为合法ipv4地址返回true
        /// </summary>
        public bool IsIPV4(string str)
        {
            if (str == null || str == "") return false;
            string[] strSplit = str.Split(new char[] { '.' });
            if (strSplit.Length != 4) return false;
            for (int i = 0; i < strSplit.Length; i++)
            {
                try
                {
                    // Convert.ToInt32 parses like Int32.Parse, so a part with surrounding spaces
                    // or a leading sign, such as " 1" or "+1", is also accepted.
                    if (System.Convert.ToInt32(strSplit[i]) > 255 || System.Convert.ToInt32(strSplit[i]) < 0)
                        return false;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 字符串为合法子网掩码返回true
        /// </summary>
        public bool IsSubMask(string str)
        {
            // Applies the same part checks as IsIPV4, then tests the bit pattern of the whole
            // mask.
            if (str == null || str == "") return false;
            string[] strSplit = str.Split(new char[] { '.' });
            if (strSplit.Length != 4) return false;
            uint mask = 0;
            for (int i = 0; i < strSplit.Length; i++)
            {
                try
                {
                    if (System.Convert.ToInt32(strSplit[i]) > 255 || System.Convert.ToInt32(strSplit[i]) < 0)
                        return false;
                    mask = (mask << 8) | (uint)System.Convert.ToInt32(strSplit[i]);
                }
                catch
                {
                    return false;
                }
            }
            // The ones come first and the zeros after them, so the inverted mask plus one is a
            // power of two (or 0): 255.255.255.128 passes, 255.0.255.0 does not.
            uint hosts = ~mask;
            return (hosts & (hosts + 1)) == 0;
        }
    }
}
