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
    /// A switching page: a DevicePanel card of the page's switch type for every encoder and
    /// every decoder, the encoders in one group and the decoders in another. Dragging one card
    /// onto another makes the switch (DevicePanel does it). The cards are rebuilt whenever the
    /// page becomes visible and refreshed after a switch and when a device changes.
    /// </summary>
    public class DeviceSwitchForm : PageForm
    {
        readonly DevicePanel.SwitchType switchType;
        protected readonly Panel panel_body = new Panel();
        readonly Label label_tx = new Label();
        readonly Label label_rx = new Label();
        readonly FlowLayoutPanel flowPanel_tx = new FlowLayoutPanel();
        readonly FlowLayoutPanel flowPanel_rx = new FlowLayoutPanel();
        /// <summary>The encoder cards.</summary>
        public List<DevicePanel> panelTX = new List<DevicePanel>();
        /// <summary>The decoder cards; an encoder card reads them to tell whether it is linked.</summary>
        public List<DevicePanel> panelRX = new List<DevicePanel>();
        /// <summary>The card last clicked, or null.</summary>
        protected DevicePanel selectedPanel;

        protected DeviceSwitchForm(DevicePanel.SwitchType type, string titleKey, string txKey, string rxKey) : base(titleKey)
        {
            switchType = type;
            foreach (Label caption in new[] { label_tx, label_rx })
            {
                caption.Dock = DockStyle.Top;
                caption.Height = 28;
                caption.Padding = new Padding(30, 6, 0, 0);
                caption.Font = new Font(Program.Security.MyFontFamilyName, 10F, FontStyle.Bold);
                caption.ForeColor = Color.FromArgb(51, 51, 51);
            }
            label_tx.Text = resManager.GetString(txKey);
            label_rx.Text = resManager.GetString(rxKey);
            flowPanel_tx.Dock = DockStyle.Top;
            flowPanel_tx.AutoScroll = true;
            flowPanel_rx.Dock = DockStyle.Fill;
            flowPanel_rx.AutoScroll = true;
            panel_body.Controls.AddRange(new Control[] { flowPanel_rx, label_rx, flowPanel_tx, label_tx });
            panel_body.SizeChanged += (sender, e) => flowPanel_tx.Height = Math.Max(0, (panel_body.Height - 2 * label_tx.Height) / 2);
            AddBody(panel_body);
            VisibleChanged += (sender, e) => { if (Visible) Rebuild(); };
            Program.mainForm.TXDeviceChanged += (sender, e) => { if (Visible) Rebuild(); };
            Program.mainForm.RXDeviceChanged += (sender, e) => { if (Visible) Rebuild(); };
        }

        /// <summary>
        /// Replaces the cards with one per device that discovery knows now.
        /// </summary>
        void Rebuild()
        {
            foreach (DevicePanel card in panelTX.Concat(panelRX))
                card.Kill();
            selectedPanel = null;
            panelTX = Program.CopyList(Program.Device.DeviceTXlist).Select(AddCard(flowPanel_tx)).ToList();
            panelRX = Program.CopyList(Program.Device.DeviceRXlist).Select(AddCard(flowPanel_rx)).ToList();
            RefreshCards();
        }

        Func<IPHManager.DeviceInfo, DevicePanel> AddCard(FlowLayoutPanel group)
        {
            return dev =>
            {
                DevicePanel card = new DevicePanel(dev, switchType);
                card.SwitchDone += (sender, e) => RefreshCards();
                card.Checked += (sender, e) => selectedPanel = card;
                card.SettingClicked += (sender, e) => OnSettingClicked(card);
                group.Controls.Add(card);
                return card;
            };
        }

        /// <summary>
        /// Queries every card's device again, decoders first: an encoder card reads the decoder
        /// cards' routes to tell whether it is linked.
        /// </summary>
        protected void RefreshCards()
        {
            DevicePanel[] cards = panelRX.Concat(panelTX).ToArray();
            new Thread(() =>
            {
                foreach (DevicePanel card in cards)
                    card.DataReFresh();
            }) { IsBackground = true }.Start();
        }

        protected virtual void OnSettingClicked(DevicePanel card)
        {
        }
    }
}
