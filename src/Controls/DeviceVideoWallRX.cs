/*
 * A small tile for one wall receiver device. It draws the device's index and shows the device's
 * name, IP and UUID in a tooltip while hovered. Dragging it carries a VideoWallModelForm.DevRX
 * payload. On load it also passes the device's IP and index to Program.MainIph.ShowWallSerial on a
 * separate thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IPH400.Controls
{
    public partial class DeviceVideoWallRX : UserControl
    {
        #region 属性
        private IPH.IPHManager.DeviceInfo device;
        private int index;
        #endregion
        #region IPH属性
        public IPH.IPHManager.DeviceInfo Device
        {
            get
            {
                return device;
            }

            set
            {
                device = value;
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
        #endregion
        private ToolTip tip = new ToolTip();
        public DeviceVideoWallRX(IPH.IPHManager.DeviceInfo dev, int i)
        {
            InitializeComponent();
            // Device and Index are read later by painting, by the drag payload, by the tooltip and
            // by the load-time thread.
            Device = dev;
            Index = i;
        }

        private void DeviceVideoWallRX_Load(object sender, EventArgs e)
        {
            this.Margin = new Padding(15, 5, 15, 5);
            // The call runs on a new thread, so Load returns without waiting for it; showIndex
            // reads Device and Index, which the constructor has already set.
            Thread th = new Thread(new ThreadStart(showIndex));
            th.Start();
        }
        private void showIndex()
        {
            string devip = Program.CharArrayToString(Device.IP);
            Program.MainIph.ShowWallSerial(devip, Index);
        }
        private void DeviceVideoWallRX_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = this.CreateGraphics();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            SolidBrush brush = new SolidBrush(Color.FromArgb(51, 51, 51));
            string text = Index.ToString();
            Font font = new Font("Aller", 20f, FontStyle.Bold);
            // The measured text box centres the index; a 20 by 30 box in the 80 by 40 tile starts
            // at (30, 5).
            SizeF sizeF = g.MeasureString(text, font);
            g.Clear(this.BackColor);
            g.DrawString(text, font, brush, new PointF((this.Width - sizeF.Width) / 2, (this.Height - sizeF.Height) / 2));
            font.Dispose();
            brush.Dispose();
            g.Dispose();
        }

        private void DeviceVideoWallRX_MouseDown(object sender, MouseEventArgs e)
        {
            VideoWallModelForm.DevRX devRX = new VideoWallModelForm.DevRX();
            devRX.Dev = Device;
            devRX.index = Index;
            // Only IPH400_DEC and IPH500_DEC devices start a drag; for any other type the payload
            // is built and then discarded.
            if (Device.deviceType == IPH.IPHManager.DeviceType.IPH400_DEC || Device.deviceType == IPH.IPHManager.DeviceType.IPH500_DEC)
                DoDragDrop(devRX, DragDropEffects.Copy);
        }

        private void DeviceVideoWallRX_MouseEnter(object sender, EventArgs e)
        {
            // The device's text fields are char arrays, so each goes through
            // Program.CharArrayToString before it is shown.
            tip.Show("DevName:" + Program.CharArrayToString(device.DevName) + "\r\n"
                            + "IP:" + Program.CharArrayToString(device.IP) + "\r\n"
                            + "UUID:" + Program.CharArrayToString(device.UUID), this);
        }

        private void DeviceVideoWallRX_MouseLeave(object sender, EventArgs e)
        {
            tip.Hide(this);
        }
    }
}
