using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IPH;

namespace IPH400
{
    /// <summary>
    /// VIDEO WALL: decoders laid out as a wall show one encoder across it. Applying switches
    /// every placed decoder to the chosen encoder by multicast and gives each its cell's share of
    /// the source picture; Reset gives each decoder the whole picture again. While the page is
    /// shown, each decoder's screen shows its tile number.
    /// </summary>
    public class VideoWallForm : PageForm
    {
        readonly VideoWallModelForm model = new VideoWallModelForm { TopLevel = false, Visible = true };
        readonly PPCombobox comboBox_source = new PPCombobox();
        List<IPHManager.DeviceInfo> encoders = new List<IPHManager.DeviceInfo>();
        List<IPHManager.DeviceInfo> decoders = new List<IPHManager.DeviceInfo>();

        public VideoWallForm() : base("VideoWallForm1")
        {
            Label source = new Label { Text = resManager.GetString("VideoWallForm2"), Size = new System.Drawing.Size(90, 28), TextAlign = System.Drawing.ContentAlignment.MiddleRight };
            comboBox_source.Size = new System.Drawing.Size(220, 32);
            AddTools(source, comboBox_source, NewButton("VideoWallForm3", ppButton_apply_Click), NewButton("VideoWallForm4", ppButton_reset_Click));
            AddBody(model);
            VisibleChanged += (sender, e) =>
            {
                if (Visible)
                    LoadDevices();
                else
                    HideSerials();
            };
        }

        void LoadDevices()
        {
            encoders = Program.CopyList(Program.Device.DeviceTXlist);
            decoders = Program.CopyList(Program.Device.DeviceRXlist);
            comboBox_source.Items.Clear();
            comboBox_source.Items.AddRange(encoders.Select(dev => (object)Program.CharArrayToString(dev.DevName)).ToArray());
            model.ShowDecoders(decoders);
        }

        void HideSerials()
        {
            List<IPHManager.DeviceInfo> shown = decoders;
            new Thread(() =>
            {
                foreach (IPHManager.DeviceInfo dev in shown)
                    Program.MainIph.HideWallSerial(Program.CharArrayToString(dev.IP));
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The placed decoders with their cells (column, row), both from 0, within the rows and
        /// columns chosen.
        /// </summary>
        List<KeyValuePair<VideoWallModelForm.DevRX, System.Drawing.Point>> Placed()
        {
            var placed = new List<KeyValuePair<VideoWallModelForm.DevRX, System.Drawing.Point>>();
            for (int row = 0; row < model.rowSelecter1.Row; row++)
                for (int column = 0; column < model.columnSelecter1.Colunm; column++)
                    if (model.WallList[row][column].index != 0)
                        placed.Add(new KeyValuePair<VideoWallModelForm.DevRX, System.Drawing.Point>(model.WallList[row][column], new System.Drawing.Point(column, row)));
            return placed;
        }

        void ppButton_apply_Click(object sender, EventArgs e)
        {
            var placed = Placed();
            if (comboBox_source.SelectedIndex < 0 || placed.Count == 0)
            {
                MyMessageBox.Show(resManager.GetString("VideoWallForm5"), "Notice", MessageBoxIcon.Warning);
                return;
            }
            IPHManager.DeviceInfo source = encoders[comboBox_source.SelectedIndex];
            int rows = model.rowSelecter1.Row, columns = model.columnSelecter1.Colunm;
            ShowResult(() => Apply(source, placed, rows, columns));
        }

        /// <summary>
        /// Each cell's share of the source: x and y even, width and height multiples of 4, as the
        /// decoders take them.
        /// </summary>
        string Apply(IPHManager.DeviceInfo source, List<KeyValuePair<VideoWallModelForm.DevRX, System.Drawing.Point>> placed, int rows, int columns)
        {
            IPHManager iph = new IPHManager();
            string sourceIP = Program.CharArrayToString(source.IP);
            object reply = iph.GetTxInputResolution(sourceIP);
            if (reply == null)
                return "VideoWallForm6";
            IPHManager.TxSignalResolution resolution = (IPHManager.TxSignalResolution)reply;
            int width = resolution.width / columns / 4 * 4, height = resolution.height / rows / 4 * 4;
            bool done = true;
            foreach (var cell in placed)
            {
                string ip = Program.CharArrayToString(cell.Key.Dev.IP);
                iph.ReSetWallSplit(ip);
                iph.VideoDisconnect(ip, false);
                bool switched = iph.SwitchVideoChanelMulticast(ip, sourceIP, Program.CharArrayToString(source.UUID), false);
                if (switched)
                    Program.SystemLog(Program.operationType.VideoSwitch, Program.CharArrayToString(cell.Key.Dev.DevName) + ">>" + Program.CharArrayToString(source.DevName));
                done &= switched && iph.SetWallSplit(ip, cell.Value.X * width, cell.Value.Y * height, width, height);
            }
            return done ? "VideoWallForm7" : "VideoWallForm8";
        }

        void ppButton_reset_Click(object sender, EventArgs e)
        {
            var placed = Placed();
            ShowResult(() =>
            {
                foreach (var cell in placed)
                    new IPHManager().ReSetWallSplit(Program.CharArrayToString(cell.Key.Dev.IP));
                return "VideoWallForm9";
            });
        }

        /// <summary>
        /// Runs the work behind the mask, then shows the message it names.
        /// </summary>
        void ShowResult(Func<string> work)
        {
            string result = null;
            RunMasked(() => result = work());
            MyMessageBox.Show(resManager.GetString(result), "Notice", MessageBoxIcon.Information);
        }
    }
}
