using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IPH;

namespace IPH400
{
    /// <summary>
    /// GROUP: switches many devices at once through their cards' group calls. Chosen decoders
    /// take one encoder's video and then its audio by multicast; chosen devices join their RS232
    /// or IR port to a multicast group address and port.
    /// </summary>
    public class GroupControlForm : PageForm
    {
        readonly PPCombobox comboBox_encoder = new PPCombobox();
        readonly CheckedListBox list_decoders = new CheckedListBox();
        readonly PPCombobox comboBox_port = new PPCombobox();
        readonly CheckedListBox list_devices = new CheckedListBox();
        readonly PPRoundedTextbox textBox_address = new PPRoundedTextbox();
        readonly PPRoundedTextbox textBox_groupPort = new PPRoundedTextbox();
        List<IPHManager.DeviceInfo> encoders = new List<IPHManager.DeviceInfo>();
        List<IPHManager.DeviceInfo> decoders = new List<IPHManager.DeviceInfo>();
        List<IPHManager.DeviceInfo> devices = new List<IPHManager.DeviceInfo>();

        public GroupControlForm() : base("GroupControlForm4")
        {
            TableLayoutPanel body = new TableLayoutPanel { ColumnCount = 2, RowCount = 1, Padding = new Padding(20) };
            body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            body.Controls.Add(Section("GroupControlForm5",
                Caption("GroupControlForm6"), comboBox_encoder, Caption("GroupControlForm7"), list_decoders, NewButton("GroupControlForm8", ppButton_send_Click)), 0, 0);
            comboBox_port.Items.AddRange(new object[] { "RS232", "IR" });
            comboBox_port.SelectedIndex = 0;
            body.Controls.Add(Section("GroupControlForm9",
                comboBox_port, Caption("GroupControlForm10"), list_devices, Caption("GroupControlForm11"), textBox_address,
                Caption("GroupControlForm12"), textBox_groupPort, NewButton("GroupControlForm13", ppButton_join_Click)), 1, 0);
            AddBody(body);
            // The lists are rebuilt each time the page is shown. Earlier ticks are lost, and the
            // entries follow the current device lists.
            VisibleChanged += (sender, e) => { if (Visible) LoadDevices(); };
        }

        /// <summary>
        /// This stacks a bold blue title and the given controls top to bottom in one column.
        /// </summary>
        Control Section(string titleKey, params Control[] controls)
        {
            FlowLayoutPanel section = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            Label title = Caption(titleKey);
            title.Font = new Font(Program.Security.MyFontFamilyName, 11F, FontStyle.Bold);
            title.ForeColor = Color.DodgerBlue;
            section.Controls.Add(title);
            foreach (Control control in controls)
            {
                // Lists get a fixed 300 by 160 and tick on the first click, instead of needing one
                // click to select and a second to tick.
                if (control is CheckedListBox list)
                {
                    list.Size = new Size(300, 160);
                    list.CheckOnClick = true;
                }
                else if (!(control is Label) && !(control is Button))
                    control.Size = new Size(300, 32);
                section.Controls.Add(control);
            }
            return section;
        }

        Label Caption(string textKey)
        {
            return new Label { Text = resManager.GetString(textKey), AutoSize = true, Margin = new Padding(3, 10, 3, 3) };
        }

        static string Show(IPHManager.DeviceInfo dev)
        {
            return Program.CharArrayToString(dev.DevName) + " (" + Program.CharArrayToString(dev.IP) + ")";
        }

        void LoadDevices()
        {
            // Position i in each list box matches item i in these lists, and Checked and
            // SelectedIndex rely on this. A list and its box must always be filled together.
            encoders = Program.CopyList(Program.Device.DeviceTXlist);
            decoders = Program.CopyList(Program.Device.DeviceRXlist);
            devices = Program.ConcatList(null, null);
            comboBox_encoder.Items.Clear();
            comboBox_encoder.Items.AddRange(encoders.Select(Show).ToArray<object>());
            list_decoders.Items.Clear();
            list_decoders.Items.AddRange(decoders.Select(Show).ToArray<object>());
            list_devices.Items.Clear();
            list_devices.Items.AddRange(devices.Select(Show).ToArray<object>());
        }

        static List<IPHManager.DeviceInfo> Checked(CheckedListBox list, List<IPHManager.DeviceInfo> items)
        {
            // This maps each ticked row back to its device by position. With nothing ticked the
            // result is empty.
            return list.CheckedIndices.Cast<int>().Select(i => items[i]).ToList();
        }

        void ppButton_send_Click(object sender, EventArgs e)
        {
            List<IPHManager.DeviceInfo> chosen = Checked(list_decoders, decoders);
            // An encoder and at least one ticked decoder are needed before the confirmation is
            // asked.
            if (comboBox_encoder.SelectedIndex < 0 || chosen.Count == 0)
            {
                MyMessageBox.Show(resManager.GetString("GroupControlForm14"), "Notice", MessageBoxIcon.Warning);
                return;
            }
            IPHManager.DeviceInfo encoder = encoders[comboBox_encoder.SelectedIndex];
            if (MyMessageBox.Show(string.Format(resManager.GetString("GroupControlForm1"), Show(encoder)), "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            DevicePanel[] video = chosen.Select(dev => new DevicePanel(dev, DevicePanel.SwitchType.VIDEO)).ToArray();
            DevicePanel[] audio = chosen.Select(dev => new DevicePanel(dev, DevicePanel.SwitchType.AUDIO)).ToArray();
            RunMasked(() =>
            {
                // Video goes first, and every video card must finish before any audio card starts.
                // Within each kind, all cards are sent the switch before the first wait.
                foreach (DevicePanel[] cards in new[] { video, audio })
                {
                    foreach (DevicePanel card in cards)
                        card.SwitchToGroup(encoder);
                    foreach (DevicePanel card in cards)
                        card.WaitSwitchGroupDoneAV();
                }
            });
            // Every card made above, video and audio alike, is killed after the masked run.
            foreach (DevicePanel card in video.Concat(audio))
                card.Kill();
        }

        void ppButton_join_Click(object sender, EventArgs e)
        {
            List<IPHManager.DeviceInfo> chosen = Checked(list_devices, devices);
            string address = textBox_address.Text.Trim();
            int port;
            // This refuses a non-IPv4 address, a port outside 1 to 65535 (0 or 70000 fails), or an
            // empty selection.
            if (!Program.mainForm.IsIPV4(address) || !int.TryParse(textBox_groupPort.Text.Trim(), out port) || port < 1 || port > 65535 || chosen.Count == 0)
            {
                MyMessageBox.Show(resManager.GetString("GroupControlForm15"), "Notice", MessageBoxIcon.Warning);
                return;
            }
            if (MyMessageBox.Show(string.Format(resManager.GetString("GroupControlForm3"), address + ":" + port), "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Index 0 is "RS232", as added in the constructor; any other index is IR.
            DevicePanel.SwitchType type = comboBox_port.SelectedIndex == 0 ? DevicePanel.SwitchType.RS232 : DevicePanel.SwitchType.IR;
            DevicePanel[] cards = chosen.Select(dev => new DevicePanel(dev, type)).ToArray();
            RunMasked(() =>
            {
                // As with the video switch, every card is sent the join before the first wait.
                foreach (DevicePanel card in cards)
                    card.SwitchToGroup(address, port);
                foreach (DevicePanel card in cards)
                    card.WaitSwitchGroupDone();
            });
            foreach (DevicePanel card in cards)
                card.Kill();
        }
    }
}
