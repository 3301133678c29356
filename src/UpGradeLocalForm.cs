/*
 * A dialog for pushing a local firmware file to devices. The user picks a .bin file and one of
 * four device models, and the file is checked against markers near its end. It is then copied into
 * a "firmware" folder beside the executable, a Windows service named TFTPServer is installed if
 * missing and started, and Program.MainIph is asked to send a batch upgrade naming this machine's
 * IP and the file. Pressing Submit shows a modal MaskForm on the UI thread while Submit runs on a
 * background thread, reading controls through Program.OnUIThread. The borderless window is dragged
 * and titled through its custom-painted header panel.
 */
using PPSkin;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TFTPServerApp;

namespace IPH400
{
    public class UpGradeLocalForm : CCWin.CCSkinMain
    {
        /// <summary>
        /// These three values make up the message sent in panel_head_MouseDown: SC_MOVE + HTCAPTION
        /// gives 0xF012, the move command that lets the borderless form be dragged by its header.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
        /// <summary>
        /// Starts on the English table. The constructor replaces it for Traditional Chinese, and
        /// panel_head_Paint reads the title from it.
        /// </summary>
        ResourceManager resManager =
            new ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel_head;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.Panel panel_base;
        private PPButton ppButton_browse;
        private PPRoundedTextbox ppRoundedTextbox_address;
        private PPButton ppButton_submit;
        private PPCombobox ppCombobox_type;

        #region Base
        /// <summary>
        /// Controlform
        /// </summary>
        public UpGradeLocalForm()
        {
            // The UI culture is set before InitializeComponent, so the culture-dependent resource
            // lookups made while building the controls use the chosen language.
            Thread.CurrentThread.CurrentUICulture =
         System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);

            // Only "zh-Hant" switches tables. Every other language keeps the English one assigned
            // on the field.
            if (Program.Security.language == "zh-Hant")
            {
                resManager =
new ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            }
            InitializeComponent();
        }
        private void UpGradeForm_Load(object sender, EventArgs e)
        {

            // The designer leaves the index at -1. Selecting entry 0 here means Submit starts from
            // IPH400_DEC rather than falling back to its IPH400_ENC default.
            ppCombobox_type.SelectedIndex = 0;

        }

        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            // Setting Cancel lets a caller that opened this form with ShowDialog tell a close-box
            // exit from other results.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            pictureBox_close.BackColor = Color.Red;
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            pictureBox_close.BackColor = Color.Transparent;
        }

        private void UpGradeForm_SizeChanged(object sender, EventArgs e)
        {

        }

        private void panel_head_Paint(object sender, PaintEventArgs e)
        {

            // The header is drawn into an off-screen bitmap filled with DodgerBlue and then copied
            // onto the panel in one DrawImage call. Every object created here is disposed before
            // returning.
            Graphics graph = panel_head.CreateGraphics();
            Font printFont = new Font("Aller", 13);
            SolidBrush interBrush = new SolidBrush(Color.White);
            SizeF size = System.Windows.Forms.TextRenderer.MeasureText(resManager.GetString("UpGradeForm1"), printFont);
            Bitmap op = new Bitmap(panel_head.Width, panel_head.Height);
            Graphics gp = System.Drawing.Graphics.FromImage(op);
            gp.Clear(Color.DodgerBlue);

            gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            gp.DrawString(resManager.GetString("UpGradeForm1"), printFont, interBrush, new Point(0, 4));
            // The same localized string becomes the window text, so the form carries its title
            // even though no border shows it.
            Text = resManager.GetString("UpGradeForm1");

            graph.DrawImage(op, new Point(0, 0));
            gp.Dispose();
            graph.Dispose();
            op.Dispose();
            printFont.Dispose();
            interBrush.Dispose();
        }

        private void panel_head_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            // Releasing mouse capture first lets Windows take over the drag that this system move
            // command starts from the header.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
        #endregion

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        private void ppButton_browse_Click(object sender, EventArgs e)
        {
            // Only .bin files are offered. Cancelling leaves the textbox unchanged, and Submit
            // later reads whatever path it holds.
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "(*.bin)|*.bin";
            if (file.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string name = file.FileName;
                ppRoundedTextbox_address.Text = name;
            }
        }


        private void ppButton_submit_Click(object sender, EventArgs e)
        {
            // Submit runs on its own thread so the mask can stay up modally without freezing the
            // form.
            MaskForm mf = new MaskForm(this, null, 100, 100);
            Thread qThread = new Thread(() => Submit(mf));
            qThread.IsBackground = true;
            // The thread is marked STA, the apartment Windows Forms UI code expects, because
            // Submit shows message boxes from it.
            qThread.SetApartmentState(ApartmentState.STA);
            qThread.Start();
            // ShowDialog blocks here until Submit closes the mask, either after sending or on a
            // rejection.
            mf.ShowDialog();
        }

        private void TFTPServerStart()
        {
            // The warning appears before any service lookup, install or start.
            MyMessageBox.Show("Please close the firewall before upgrading!");
            ServiceController TFTP;
            // Loops until a service named "TFTPServer" is listed, installing on each pass where it
            // is absent, a second apart. After ten installs that list nothing, it gives up.
            int installs = 0;
            while (true)
            {
                TFTP = ServiceController.GetServices().FirstOrDefault(x => x.ServiceName == "TFTPServer");
                if (TFTP == null)
                {
                    if (++installs > 10)
                        throw new InvalidOperationException("The TFTPServer service could not be installed.");
                    TFTPserverHelper.Install();
                    Thread.Sleep(1000);
                }
                else
                {
                    break;
                }
            }

            // When WriteXmlData returns false, a service that is already running is left alone and
            // a stopped one is started. When it returns true, a running service is stopped and
            // started again, and a stopped one is simply started.
            if (false == TFTPserverHelper.WriteXmlData())
            {
                if (TFTP.Status != ServiceControllerStatus.Running)
                {
                    TFTP.Start();
                    // Refresh reloads the cached Status, which the controller does not update on
                    // its own.
                    TFTP.Refresh();
                }
            }
            else
            {
                if (TFTP.Status == ServiceControllerStatus.Running)
                {
                    TFTP.Stop();
                    // If the service does not reach Stopped within 30 seconds, WaitForStatus
                    // throws. Submit catches that, shows the message and stops.
                    TFTP.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    TFTP.Start();
                    TFTP.Refresh();
                }
                else
                {
                    TFTP.Start();
                    TFTP.Refresh();
                }

            }
        }
        
        /// <summary>
        /// Runs off the UI thread and reads the textbox and combobox through it. Each rejection
        /// shows a message, closes the mask and returns before anything is copied or any service
        /// is touched.
        /// </summary>
        private void Submit(MaskForm mf)
        {
            // The path is read by marshalling to the UI thread, because this method runs on a
            // worker thread.
            string name = Program.OnUIThread(this, () => ppRoundedTextbox_address.Text);

            if (!File.Exists(name))
            {
                MyMessageBox.Show("File dose not exist!");
                mf.Close();
                return;
            }

            byte[] bytes = Program.FileToBytes(name);
            string check = "35044FEA-21D7-4EE6-9623-A54282C6624A";

            string dec400 = "772F1B0A-9B64-4A4C-9F20-9EF657EEF990";
            string enc400 = "B8E4DC84-C002-47AF-820C-5FE23B2F02A6";
            string dec500 = "677EA4D9-B958-412C-A9EA-F0A0BAC6F18C";
            string enc500 = "8DE7DB78-A28F-46F9-8D6C-E8CFBF5497FC";


            // Both markers are 36-byte windows counted back from the end of the file. For a
            // 1000-byte file, bytes 963–998 are taken here and bytes 926–961 below, so the final
            // byte is skipped and one byte lies between the two windows. For a file under 74
            // bytes, Skip with a negative count skips nothing.
            byte[] bytesCheck400 = bytes.Skip(bytes.Length - 37).Take(36).ToArray();
            byte[] bytesCheck = bytes.Skip(bytes.Length - 74).Take(36).ToArray();

            // Encoding.Default is the system's default code page, so the comparisons below match
            // only when the trailing bytes decode to these exact characters.
            string version = Encoding.Default.GetString(bytesCheck);


            // The fixed marker is checked first, and every model must carry it. The model marker
            // is checked in the switch below.
            if (check != Encoding.Default.GetString(bytesCheck400))
            {
                MyMessageBox.Show("File type dose not match!");
                mf.Close();
                return;
            }

            // Combobox indices 0–3 follow the item order set in InitializeComponent. Any other
            // index keeps IPH400_ENC.
            IPH.IPHManager.DeviceType type = IPH.IPHManager.DeviceType.IPH400_ENC;
            switch (Program.OnUIThread(this, () => ppCombobox_type.SelectedIndex))
            {
                case 0:
                    type = IPH.IPHManager.DeviceType.IPH400_DEC;
                    break;
                case 1:
                    type = IPH.IPHManager.DeviceType.IPH400_ENC;
                    break;
                case 2:
                    type = IPH.IPHManager.DeviceType.IPH500_DEC;
                    break;
                case 3:
                    type = IPH.IPHManager.DeviceType.IPH500_ENC;
                    break;
            }

            // Each model accepts only its own marker, so a valid file for another model is
            // rejected here.
            switch (type)
            {
                case IPH.IPHManager.DeviceType.IPH400_DEC:
                    if (dec400 != version)
                    {
                        MyMessageBox.Show("File type dose not match!");
                        mf.Close();
                        return;
                    }
                    break;
                case IPH.IPHManager.DeviceType.IPH400_ENC:
                    if (enc400 != version)
                    {
                        MyMessageBox.Show("File type dose not match!");
                        mf.Close();
                        return;
                    }
                    break;
                case IPH.IPHManager.DeviceType.IPH500_DEC:
                    if (dec500 != version)
                    {
                        MyMessageBox.Show("File type dose not match!");
                        mf.Close();
                        return;
                    }
                    break;
                case IPH.IPHManager.DeviceType.IPH500_ENC:
                    if (enc500 != version)
                    {
                        MyMessageBox.Show("File type dose not match!");
                        mf.Close();
                        return;
                    }
                    break;
            }

            // BaseDirectory is joined by plain concatenation, which relies on its trailing
            // separator.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "firmware"))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "firmware");
            }

            // For example, "C:\fw\dec.bin" and "C:/fw/dec.bin" both give "dec.bin".
            string filename = name.Split('\\', '/').Last();
            // Copying only when the chosen file is not already in the firmware folder avoids
            // copying a file onto itself. Both paths are compared in full form and ignoring case,
            // as Windows paths are, with either separator.
            if (!string.Equals(Path.GetFullPath((AppDomain.CurrentDomain.BaseDirectory + "firmware\\" + filename).Replace('\\', Path.DirectorySeparatorChar)), Path.GetFullPath(name.Replace('\\', Path.DirectorySeparatorChar)), StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    // Overwrite is on, so an older file with the same name in the firmware folder
                    // is replaced.
                    File.Copy(name, AppDomain.CurrentDomain.BaseDirectory + "firmware" + "\\" + filename, true);
                }
                catch
                {
                    MyMessageBox.Show("Copy file failed!");
                    mf.Close();
                    return;
                }

            }

            // The service must be running before the devices are told to fetch, because they pull
            // the file named here from this machine's IP. If it can't be, nothing is sent.
            try
            {
                TFTPServerStart();
            }
            catch (Exception ex)
            {
                MyMessageBox.Show(ex.Message);
                mf.Close();
                return;
            }

            // Only the bare file name goes to the devices, together with this machine's IP and the
            // chosen model.
            Program.MainIph.BatchUprade(TFTPserverHelper.GetLocalIP(), type, filename);


            mf.Close();
            // The mask is closed before this message so that the message is not shown behind it.
            MyMessageBox.Show("The upgrade instruction has been sent. Please wait.");
        }

        protected override void Dispose(bool disposing)
        {
            // This guard makes a second Dispose call return at once.
            if (IsDisposed)
                return;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // An exception thrown by the base disposal is swallowed here, so it does not propagate
            // from this override.
            try
            {
                base.Dispose(disposing);
            }

            catch
            {


            }
        }

        /// <summary>
        /// The order of the combobox items is the index order that Submit maps to device types, so
        /// reordering them changes which model a selection means.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpGradeLocalForm));
            this.panel_head = new System.Windows.Forms.Panel();
            this.pictureBox_close = new System.Windows.Forms.PictureBox();
            this.panel_base = new System.Windows.Forms.Panel();
            this.ppCombobox_type = new PPCombobox();
            this.ppButton_submit = new PPButton();
            this.ppButton_browse = new PPButton();
            this.ppRoundedTextbox_address = new PPRoundedTextbox();
            this.panel_head.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).BeginInit();
            this.panel_base.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_head
            // 
            this.panel_head.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_head.BackColor = System.Drawing.Color.DodgerBlue;
            this.panel_head.Controls.Add(this.pictureBox_close);
            this.panel_head.Location = new System.Drawing.Point(0, 0);
            this.panel_head.Name = "panel_head";
            this.panel_head.Size = new System.Drawing.Size(519, 30);
            this.panel_head.TabIndex = 0;
            this.panel_head.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_head_Paint);
            this.panel_head.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_head_MouseDown);
            // 
            // pictureBox_close
            // 
            this.pictureBox_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_close.Image = global::IPH400.Properties.Resources.Formclose;
            this.pictureBox_close.Location = new System.Drawing.Point(489, 0);
            this.pictureBox_close.Name = "pictureBox_close";
            this.pictureBox_close.Size = new System.Drawing.Size(30, 30);
            this.pictureBox_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_close.TabIndex = 3;
            this.pictureBox_close.TabStop = false;
            this.pictureBox_close.Click += new System.EventHandler(this.pictureBox_close_Click);
            this.pictureBox_close.MouseEnter += new System.EventHandler(this.pictureBox_close_MouseEnter);
            this.pictureBox_close.MouseLeave += new System.EventHandler(this.pictureBox_close_MouseLeave);
            // 
            // panel_base
            // 
            this.panel_base.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_base.BackColor = System.Drawing.Color.White;
            this.panel_base.Controls.Add(this.ppCombobox_type);
            this.panel_base.Controls.Add(this.ppButton_submit);
            this.panel_base.Controls.Add(this.ppButton_browse);
            this.panel_base.Controls.Add(this.ppRoundedTextbox_address);
            this.panel_base.Location = new System.Drawing.Point(0, 30);
            this.panel_base.Name = "panel_base";
            this.panel_base.Size = new System.Drawing.Size(519, 111);
            this.panel_base.TabIndex = 1;
            // 
            // ppCombobox_type
            // 
            this.ppCombobox_type.BackColor = System.Drawing.Color.White;
            this.ppCombobox_type.Basecolor = System.Drawing.Color.White;
            this.ppCombobox_type.BorderColor = System.Drawing.Color.Gray;
            this.ppCombobox_type.BorderWidth = 1;
            this.ppCombobox_type.Font = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ppCombobox_type.Items.AddRange(new object[] {
            "IPH400_DEC",
            "IPH400_ENC",
            "IPH500_DEC",
            "IPH500_ENC"});
            this.ppCombobox_type.Location = new System.Drawing.Point(317, 6);
            this.ppCombobox_type.Name = "ppCombobox_type";
            this.ppCombobox_type.SelectedIndex = -1;
            this.ppCombobox_type.SelectedItem = null;
            this.ppCombobox_type.SelectedText = "";
            this.ppCombobox_type.SelectedValue = null;
            this.ppCombobox_type.ShowToolTip = false;
            this.ppCombobox_type.Size = new System.Drawing.Size(125, 28);
            this.ppCombobox_type.TabIndex = 3;
            // 
            // ppButton_submit
            // 
            this.ppButton_submit.IcoIn = null;
            this.ppButton_submit.IcoRegular = null;
            this.ppButton_submit.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_submit.LineWidth = 1;
            this.ppButton_submit.Location = new System.Drawing.Point(448, 81);
            this.ppButton_submit.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submit.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submit.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_submit.Name = "ppButton_submit";
            this.ppButton_submit.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_submit.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submit.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_submit.Size = new System.Drawing.Size(65, 27);
            this.ppButton_submit.TabIndex = 2;
            this.ppButton_submit.Text = "Submit";
            this.ppButton_submit.UseVisualStyleBackColor = true;
            this.ppButton_submit.Xoffset = 0;
            this.ppButton_submit.XoffsetIco = 0;
            this.ppButton_submit.Yoffset = 0;
            this.ppButton_submit.YoffsetIco = 0;
            this.ppButton_submit.Click += new System.EventHandler(this.ppButton_submit_Click);
            // 
            // ppButton_browse
            // 
            this.ppButton_browse.IcoIn = null;
            this.ppButton_browse.IcoRegular = null;
            this.ppButton_browse.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_browse.LineWidth = 1;
            this.ppButton_browse.Location = new System.Drawing.Point(448, 41);
            this.ppButton_browse.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browse.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browse.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_browse.Name = "ppButton_browse";
            this.ppButton_browse.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_browse.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browse.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_browse.Size = new System.Drawing.Size(65, 27);
            this.ppButton_browse.TabIndex = 1;
            this.ppButton_browse.Text = "browse";
            this.ppButton_browse.UseVisualStyleBackColor = true;
            this.ppButton_browse.Xoffset = 0;
            this.ppButton_browse.XoffsetIco = 0;
            this.ppButton_browse.Yoffset = 0;
            this.ppButton_browse.YoffsetIco = 0;
            this.ppButton_browse.Click += new System.EventHandler(this.ppButton_browse_Click);
            // 
            // ppRoundedTextbox_address
            // 
            this.ppRoundedTextbox_address.BackColor = System.Drawing.Color.White;
            this.ppRoundedTextbox_address.Basecolor = System.Drawing.Color.White;
            this.ppRoundedTextbox_address.BorderColor = System.Drawing.Color.Gray;
            this.ppRoundedTextbox_address.BorderWidth = 1;
            this.ppRoundedTextbox_address.Font = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ppRoundedTextbox_address.Location = new System.Drawing.Point(7, 41);
            this.ppRoundedTextbox_address.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ppRoundedTextbox_address.MaxLength = 32767;
            this.ppRoundedTextbox_address.Name = "ppRoundedTextbox_address";
            this.ppRoundedTextbox_address.PasswordChar = '\0';
            this.ppRoundedTextbox_address.Size = new System.Drawing.Size(435, 27);
            this.ppRoundedTextbox_address.TabIndex = 0;
            this.ppRoundedTextbox_address.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ppRoundedTextbox_address.WatermarkText = null;
            // 
            // UpGradeLocalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 141);
            this.Controls.Add(this.panel_base);
            this.Controls.Add(this.panel_head);
            this.Font = new System.Drawing.Font("Aller", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UpGradeLocalForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FirmWareUpGrade";
            this.Load += new System.EventHandler(this.UpGradeForm_Load);
            this.SizeChanged += new System.EventHandler(this.UpGradeForm_SizeChanged);
            this.panel_head.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            this.panel_base.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
