/*
 * Lets the user pick a firmware .bin file for each of two panels, RX and TX. Each file is checked
 * by comparing two 36-byte text fields near its end with fixed strings, one of them chosen by the
 * device type in that panel's combo box. The result is shown in a tip label whenever the path or
 * the type changes. On submit, after a Yes on the confirmation, a background thread runs SubmitRX
 * or SubmitTX. That method checks the file again, copies it into the firmware folder under the
 * base directory, and makes sure the TFTPServer service is installed and running. It then calls
 * Program.MainIph.BatchUprade with the local IP, the device type and the bare file name.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using DeviceType = IPH.IPHManager.DeviceType;

namespace IPH400
{
    public partial class FirmUpgradeForm : Form
    {
        /// <summary>
        /// Adds a bit to the window's extended style on top of what Form already supplies; it is
        /// read when the window handle is created, so changing it later has no effect on an
        /// existing window.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        /// <summary>
        /// Starts with the English resource set; the constructor swaps it for the zh-Hant set when
        /// that language is configured.
        /// </summary>
        private System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);

        /// <summary>
        /// The UI culture is set before InitializeComponent, so the ApplyResources calls there load
        /// the strings and layout for Program.Security.language.
        /// </summary>
        public FirmUpgradeForm()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            {
                resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            }
            InitializeComponent();
        }

        /// <summary>
        /// Setting index 0 on both combo boxes raises SelectedIndexChanged, which runs the tip
        /// checks once with the still-empty paths. The firmware folder is created here because
        /// SubmitRX and SubmitTX copy files into it without creating it.
        /// </summary>
        private void FirmUpgradeForm_Load(object sender, EventArgs e)
        {
            ppCombobox_typeRX.SelectedIndex = 0;
            ppCombobox_typeTX.SelectedIndex = 0;
            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "firmware"))
            {
                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "firmware");
            }
        }

        /// <summary>
        /// Draws a gray separator 39 pixels from the top, inset 30 pixels on each side; for a panel
        /// 600 wide it runs from x=30 to x=570.
        /// </summary>
        private void panel_rxBase_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = panel_rxBase.CreateGraphics();
            Pen p = new Pen(System.Drawing.Color.Gray, 1.0F);
            Brush b = new SolidBrush(Color.DodgerBlue);
            g.DrawLine(p, new Point(30, 39), new Point(panel_rxBase.Width - 30, 39));
            g.Dispose();
            p.Dispose();
            b.Dispose();
        }

        /// <summary>
        /// Same separator as the RX panel, drawn on the TX panel.
        /// </summary>
        private void panel_txBase_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = panel_txBase.CreateGraphics();
            Pen p = new Pen(System.Drawing.Color.Gray, 1.0F);
            Brush b = new SolidBrush(Color.DodgerBlue);
            g.DrawLine(p, new Point(30, 39), new Point(panel_txBase.Width - 30, 39));
            g.Dispose();
            p.Dispose();
            b.Dispose();
        }

        /// <summary>
        /// Splits the form into two stacked panels. The RX panel takes the floor of half the height
        /// and the TX panel the rest, so for a height of 401 RX gets 0..199 and TX starts at 200
        /// with height 201. A zero width or height returns early and keeps the last layout.
        /// </summary>
        private void FirmUpgradeForm_SizeChanged(object sender, EventArgs e)
        {
            if (Width == 0 || Height == 0)
            {
                return;
            }
            panel_rxBase.Location = new Point(0, 0);
            panel_rxBase.Size = new Size(Width, Height / 2);
            panel_txBase.Location = new Point(0, panel_rxBase.Location.Y + panel_rxBase.Height);
            panel_txBase.Size = new Size(Width, Height - panel_rxBase.Height);
            Invalidate();
        }

        private void FirmUpgradeForm_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The dialog lists only .bin files. Writing the chosen path into the text box raises
        /// TextChanged, which updates the tip label.
        /// </summary>
        private void ppButton_browseRX_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "(*.bin)|*.bin";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileAddr = openFileDialog.FileName;
                ppRoundedTextbox_addressRX.Text = fileAddr;
            }
        }

        /// <summary>
        /// Nothing happens on No. On Yes the whole upgrade runs on a new thread, so file reading,
        /// the service waits and the network call don't block the form. The thread uses a
        /// single-threaded apartment, and as a background thread it does not keep the process alive
        /// when the app exits.
        /// </summary>
        private void ppButton_submitRX_Click(object sender, EventArgs e)
        {

            if (MyMessageBox.Show("Are you sure to upgrade? If so, please close the firewall before upgrading!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                System.Threading.Thread thread = new System.Threading.Thread(() => {
                    this.SubmitRX(); });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Mirrors ppButton_browseRX_Click for the TX path box.
        /// </summary>
        private void ppButton_browseTX_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "(*.bin)|*.bin";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileAddr = openFileDialog.FileName;
                ppRoundedTextbox_addressTX.Text = fileAddr;
            }
        }

        /// <summary>
        /// Mirrors ppButton_submitRX_Click but runs SubmitTX.
        /// </summary>
        private void ppButton_submitTX_Click(object sender, EventArgs e)
        {
            if (MyMessageBox.Show("Are you sure to upgrade? If so, please close the firewall before upgrading!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {this.SubmitTX();
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Returns false with no message for an empty path. It shows a message before returning
        /// false for a missing file. Otherwise it returns true only if the file's trailer holds the
        /// expected marker and the tag for the selected type.
        /// </summary>
        private bool FileCheckRX()
        {
            if (ppRoundedTextbox_addressRX.Text == "")
            {
                return false;
            }
            string filePath = ppRoundedTextbox_addressRX.Text;
            if (!System.IO.File.Exists(filePath))
            {
                MyMessageBox.Show("File dose not exist!");
                return false;
            }

            {
                // The whole file is read into memory to reach the last 74 bytes.
                byte[] bytes = Program.FileToBytes(filePath);
                string headFlag = "35044FEA-21D7-4EE6-9623-A54282C6624A";
                string IPH400_DEC_FlagMd5 = "772F1B0A-9B64-4A4C-9F20-9EF657EEF990";
                string IPH400_ENC_FlagMd5 = "B8E4DC84-C002-47AF-820C-5FE23B2F02A6";
                string IPH500_DEC_FlagMd5 = "677EA4D9-B958-412C-A9EA-F0A0BAC6F18C";
                string IPH500_ENC_FlagMd5 = "8DE7DB78-A28F-46F9-8D6C-E8CFBF5497FC";

                // For a 1000-byte file the marker is bytes 963..998 and the tag bytes 926..961;
                // the last byte and byte 962 are not compared. With fewer than 37 bytes, Skip gets
                // a negative count and skips nothing, so the first bytes are compared instead.
                byte[] headFlagArray = bytes.Skip(bytes.Length - 37).Take(36).ToArray();
                byte[] FlagMd5 = bytes.Skip(bytes.Length - 74).Take(36).ToArray();
                // Both fields are decoded with Encoding.Default and compared as whole strings, so
                // any other length or any differing character fails.
                var modelFlag = System.Text.Encoding.Default.GetString(FlagMd5);
                if (headFlag != System.Text.Encoding.Default.GetString(headFlagArray))
                {
                    return false;
                }

                // Index 0 picks IPH400_DEC and index 1 IPH500_DEC; any other index, such as -1
                // with nothing selected, keeps the IPH400_ENC starting value and is checked
                // against that tag.
                DeviceType type = DeviceType.IPH400_ENC;
                switch (ppCombobox_typeRX.SelectedIndex)
                {
                    case 0: type = DeviceType.IPH400_DEC; break;
                    case 1: type = DeviceType.IPH500_DEC; break;
                }
                // Exactly one expected tag is compared, the one for the chosen type; a mismatch
                // returns false even though the marker matched.
                switch (type)
                {
                    case DeviceType.IPH400_DEC:
                        if (IPH400_DEC_FlagMd5 != modelFlag)
                            return false;
                        break;
                    case DeviceType.IPH400_ENC:
                        if (IPH400_ENC_FlagMd5 != modelFlag)
                            return false;
                        break;
                    case DeviceType.IPH500_DEC:
                        if (IPH500_DEC_FlagMd5 != modelFlag)
                            return false;
                        break;
                    case DeviceType.IPH500_ENC:
                        if (IPH500_ENC_FlagMd5 != modelFlag)
                            return false;
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Same check as FileCheckRX, but on the TX path and with the ENC types: index 0 is
        /// IPH400_ENC and index 1 is IPH500_ENC, and any other index falls back to IPH400_ENC.
        /// </summary>
        private bool FileCheckTX()
        {
            if (ppRoundedTextbox_addressTX.Text == "")
            {
                return false;
            }
            string filePath = ppRoundedTextbox_addressTX.Text;

            if (!System.IO.File.Exists(filePath))
            {
                MyMessageBox.Show("File dose not exist!");
                return false;
            }

            {
                byte[] bytes = Program.FileToBytes(filePath);
                string headFlag = "35044FEA-21D7-4EE6-9623-A54282C6624A";
                string IPH400_DEC_FlagMd5 = "772F1B0A-9B64-4A4C-9F20-9EF657EEF990";
                string IPH400_ENC_FlagMd5 = "B8E4DC84-C002-47AF-820C-5FE23B2F02A6";
                string IPH500_DEC_FlagMd5 = "677EA4D9-B958-412C-A9EA-F0A0BAC6F18C";
                string IPH500_ENC_FlagMd5 = "8DE7DB78-A28F-46F9-8D6C-E8CFBF5497FC";

                byte[] headFlagArray = bytes.Skip(bytes.Length - 37).Take(36).ToArray();
                byte[] FlagMd5 = bytes.Skip(bytes.Length - 74).Take(36).ToArray();
                var modelFlag = System.Text.Encoding.Default.GetString(FlagMd5);
                if (headFlag != System.Text.Encoding.Default.GetString(headFlagArray))
                {
                    return false;
                }

                DeviceType type = DeviceType.IPH400_ENC;
                switch (ppCombobox_typeTX.SelectedIndex)
                {
                    case 0: type = DeviceType.IPH400_ENC; break;
                    case 1: type = DeviceType.IPH500_ENC; break;
                }
                switch (type)
                {
                    case DeviceType.IPH400_DEC:
                        if (IPH400_DEC_FlagMd5 != modelFlag)
                            return false;
                        break;
                    case DeviceType.IPH400_ENC:
                        if (IPH400_ENC_FlagMd5 != modelFlag)
                            return false;
                        break;
                    case DeviceType.IPH500_DEC:
                        if (IPH500_DEC_FlagMd5 != modelFlag)
                            return false;
                        break;
                    case DeviceType.IPH500_ENC:
                        if (IPH500_ENC_FlagMd5 != modelFlag)
                            return false;
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Throws if the service still isn't listed after ten installs, and ServiceController calls
        /// may throw too; SubmitRX and SubmitTX catch these and show the message.
        /// </summary>
        private void TFTPServerStart()
        {
            ServiceController service;
            // This loop returns once a service named TFTPServer is listed, and it calls Install
            // again on each pass until then, a second apart; after ten installs it gives up.
            int installs = 0;
            while (true)
            {
                service = ServiceController.GetServices().FirstOrDefault(x => x.ServiceName == "TFTPServer");
                if (service != null)
                {
                    break;
                }
                else
                {
                    if (++installs > 10)
                        throw new InvalidOperationException("The TFTPServer service could not be installed.");
                    TFTPServerApp.TFTPserverHelper.Install();
                    System.Threading.Thread.Sleep(1000);
                }
            }

            // If WriteXmlData returns false, the service is only started when it isn't already
            // running. If it returns true, a running service is stopped, awaited for up to 30
            // seconds and started again, and a stopped one is simply started.
            if (!TFTPServerApp.TFTPserverHelper.WriteXmlData())
            {
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.Refresh();
                }
            }
            else
            {
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                    // WaitForStatus throws if the service has not stopped within 30 seconds, which
                    // skips the Start on this line.
                    service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30)); service.Start();
                    service.Refresh();
                }
                else
                {
                    service.Start();
                    service.Refresh();
                }
            }
        }

        /// <summary>
        /// Runs on the thread started by ppButton_submitRX_Click and returns after the first step
        /// that fails, showing a message: the file check, the copy, or the service start.
        /// </summary>
        private void SubmitRX()
        {
            if (!FileCheckRX())
            {
                MyMessageBox.Show("File dose not match!");
                return;
            }
            string fileAddr = ppRoundedTextbox_addressRX.Text;
            // The file name is the text after the last backslash, so "D:\fw\a.bin" gives "a.bin",
            // which becomes both the copy's name and the name sent to the devices.
            string fileName = fileAddr.Split(new char[] { '\\' }).Last();
            // The copy is skipped when the chosen path already is the file in the firmware folder,
            // so a file is never copied onto itself. An existing file of the same name is
            // overwritten.
            if ((AppDomain.CurrentDomain.BaseDirectory + "firmware\\" + fileName) != fileAddr)
            {
                try
                {
                    System.IO.File.Copy(fileAddr, AppDomain.CurrentDomain.BaseDirectory + "firmware\\" + fileName, true);
                }
                catch (Exception ex)
                {
                    MyMessageBox.Show("Copy file failed! " + ex.Message);
                    return;
                }
            }
            // The service is started after the copy and before the command, so the file is in
            // place when the devices are told to fetch it.
            // Without the service nothing is sent; its failure is shown instead of ending the
            // process on this thread.
            try
            {
                TFTPServerStart();
            }
            catch (Exception ex)
            {
                MyMessageBox.Show(ex.Message);
                return;
            }
            // The type is chosen from the combo box as in FileCheckRX, so the command names the
            // same type the file was checked against.
            DeviceType type = DeviceType.IPH400_ENC;
            switch (ppCombobox_typeRX.SelectedIndex)
            {
                case 0: type = DeviceType.IPH400_DEC; break;
                case 1: type = DeviceType.IPH500_DEC; break;
            }

            // Only the bare file name goes with the local IP from the helper; the firmware folder
            // is where the copy above puts it.
            Program.MainIph.BatchUprade(TFTPServerApp.TFTPserverHelper.GetLocalIP(), type, fileName);

            // This only confirms the command was sent; the upgrade's outcome is not reported here.
            MyMessageBox.Show("The upgrade instruction has been sent. Please wait for the upgrade to complete.");
        }

        /// <summary>
        /// Mirrors SubmitRX for the TX path and the ENC types.
        /// </summary>
        private void SubmitTX()
        {
            if (!FileCheckTX())
            {
                MyMessageBox.Show("File dose not match!");
                return;
            }

            string fileAddr = ppRoundedTextbox_addressTX.Text;
            string fileName = fileAddr.Split(new char[] { '\\' }).Last();
            if ((AppDomain.CurrentDomain.BaseDirectory + "firmware\\" + fileName) != fileAddr)
            {
                try
                {
                    System.IO.File.Copy(fileAddr, AppDomain.CurrentDomain.BaseDirectory + "firmware\\" + fileName, true);
                }
                catch (Exception ex)
                {
                    MyMessageBox.Show("Copy file failed! " + ex.Message);
                    return;
                }
            }
            // Without the service nothing is sent; its failure is shown instead of ending the
            // process on this thread.
            try
            {
                TFTPServerStart();
            }
            catch (Exception ex)
            {
                MyMessageBox.Show(ex.Message);
                return;
            }
            DeviceType type = DeviceType.IPH400_ENC;
            switch (ppCombobox_typeTX.SelectedIndex)
            {
                case 0: type = DeviceType.IPH400_ENC; break;
                case 1: type = DeviceType.IPH500_ENC; break;
            }

            Program.MainIph.BatchUprade(TFTPServerApp.TFTPserverHelper.GetLocalIP(), type, fileName);

            MyMessageBox.Show("The upgrade instruction has been sent. Please wait for the upgrade to complete.");
        }

        /// <summary>
        /// Sets the RX tip label to one of four states, checked in order: empty path, missing file,
        /// failed FileCheckRX, or match. Each change to the text reads the whole file again.
        /// </summary>
        private void ppRoundedTextbox_addressRX_TextChanged(object sender, EventArgs e)
        {
            string filePath = ppRoundedTextbox_addressRX.Text;
            if (filePath == "")
            {
                // The handler runs on the UI thread, so Invoke here runs the update at once,
                // before the handler returns.
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipRX.Text = "Tip";
                    label_tipRX.ForeColor = Color.Black;
                }));
            }
            else if (!System.IO.File.Exists(filePath))
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipRX.Text = "File not exist!";
                    label_tipRX.ForeColor = Color.Red;
                }));
            }
            else if (!FileCheckRX())
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipRX.Text = "File type not match!";
                    label_tipRX.ForeColor = Color.Red;
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipRX.Text = "File match";
                    label_tipRX.ForeColor = Color.Green;
                }));
            }
        }

        /// <summary>
        /// Mirrors the RX handler for the TX path and label.
        /// </summary>
        private void ppRoundedTextbox_addressTX_TextChanged(object sender, EventArgs e)
        {
            string filePath = ppRoundedTextbox_addressTX.Text;
            if (filePath == "")
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipTX.Text = "Tip";
                    label_tipTX.ForeColor = Color.Black;
                }));
            }
            else if (!System.IO.File.Exists(filePath))
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipTX.Text = "File not exist!";
                    label_tipTX.ForeColor = Color.Red;
                }));
            }
            else if (!FileCheckTX())
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipTX.Text = "File type not match!";
                    label_tipTX.ForeColor = Color.Red;
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    label_tipTX.Text = "File match";
                    label_tipTX.ForeColor = Color.Green;
                }));
            }
        }

        /// <summary>
        /// The file check depends on the selected type, so a type change reruns the path check to
        /// refresh the tip.
        /// </summary>
        private void ppCombobox_typeRX_SelectedIndexChanged(object sender, EventArgs e)
        {
            ppRoundedTextbox_addressRX_TextChanged(ppRoundedTextbox_addressRX, e);
        }

        /// <summary>
        /// Reruns the TX path check so the tip follows the new type.
        /// </summary>
        private void ppCombobox_typeTX_SelectedIndexChanged(object sender, EventArgs e)
        {
            ppRoundedTextbox_addressTX_TextChanged(ppRoundedTextbox_addressTX, e);
        }
    }
}
