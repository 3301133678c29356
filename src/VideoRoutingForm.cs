/*
 * Fills the routing grid from the route each decoder reports, read through RouteOf, which the
 * audio page overrides. ShowTable copies both device lists, asks each decoder for its route once,
 * then builds the rows for the chosen direction. The direction box is read, and every grid change
 * is made, through Program.OnUIThread, so the table can be built away from the control's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IPH;

namespace IPH400
{
    /// <summary>
    /// VIDEO ROUTING: the RS232 routing page with the video routes. Only decoders hold them, so
    /// both directions are read from the decoders: RX->TX gives each decoder's source (the
    /// encoder, the RTSP address, or Null), TX->RX each encoder's decoders, joined with ';'.
    /// </summary>
    public class VideoRoutingForm : Rs232RoutingForm
    {
        public VideoRoutingForm() : this("VideoRoutingForm1")
        {
        }

        protected VideoRoutingForm(string titleKey)
        {
            Text = label2.Text = resManager.GetString(titleKey);
        }

        /// <summary>
        /// "UNICAST,&lt;txUUID&gt;", "MULTICAST,&lt;txUUID&gt;", "EXTRTSP,&lt;url&gt;", "UNICAST," for none, or null.
        /// </summary>
        protected virtual string RouteOf(IPHManager iph, string ip)
        {
            return iph.GetVideoSwitchState(ip);
        }

        protected override void ShowHostnameTable()
        {
            ShowTable(dev => Program.CharArrayToString(dev.DevName));
        }

        protected override void ShowIPTable()
        {
            ShowTable(dev => Program.CharArrayToString(dev.IP));
        }

        void ShowTable(Func<IPHManager.DeviceInfo, string> show)
        {
            IPHManager iph = new IPHManager();
            List<IPHManager.DeviceInfo> txList = Program.CopyList(Program.Device.DeviceTXlist);
            // Each decoder is asked exactly once, and both directions reuse the answers. A null
            // reply becomes "", which splits to [""] and so counts as no source.
            var routes = Program.CopyList(Program.Device.DeviceRXlist)
                .Select(rx => new { rx, route = (RouteOf(iph, Program.CharArrayToString(rx.IP)) ?? "").Split(',') }).ToList();
            // Only a two-part UNICAST or MULTICAST route names an encoder. "EXTRTSP,<url>",
            // "UNICAST," and malformed replies all give "".
            Func<string[], string> sourceUuid = route => route.Length == 2 && (route[0] == "UNICAST" || route[0] == "MULTICAST") ? route[1] : "";
            // Index 0 of the direction box is TX->RX; any other index lists the decoders.
            bool txToRx = Program.OnUIThread(this, () => comboBox_TR.SelectedIndex) == 0;
            Program.OnUIThread(this, () =>
            {
                DataGridView.Columns[0].HeaderText = resManager.GetString(txToRx ? "IRRoutingForm1" : "IRRoutingForm2");
                DataGridView.Columns[1].HeaderText = resManager.GetString(txToRx ? "IRRoutingForm2" : "IRRoutingForm1");
            });
            if (txToRx)
            {
                foreach (IPHManager.DeviceInfo tx in txList)
                {
                    string uuid = Program.CharArrayToString(tx.UUID);
                    // For example, if decoders DecA and DecB both take this encoder, the cell
                    // reads "DecA;DecB". If no decoder takes it, the join is "" and the cell shows
                    // "Null".
                    string decoders = string.Join(";", routes.Where(r => sourceUuid(r.route) == uuid).Select(r => show(r.rx)));
                    Program.OnUIThread(this, () => DataGridView.Rows.Add(show(tx), decoders == "" ? "Null" : decoders));
                }
            }
            else
            {
                foreach (var r in routes)
                {
                    // A non-empty RTSP address is shown as given. Otherwise the cell shows the
                    // first encoder whose UUID matches the route, or "Null" when none does.
                    string source = r.route.Length == 2 && r.route[0] == "EXTRTSP" && r.route[1] != "" ? r.route[1]
                        : txList.Where(tx => Program.CharArrayToString(tx.UUID) == sourceUuid(r.route)).Select(show).FirstOrDefault() ?? "Null";
                    Program.OnUIThread(this, () => DataGridView.Rows.Add(show(r.rx), source));
                }
            }
            // Clears the selection once all rows are in, so no row shows as picked.
            Program.OnUIThread(this, DataGridView.ClearSelection);
        }
    }

    /// <summary>
    /// AUDIO ROUTING: the video routing page with the decoders' audio routes.
    /// </summary>
    public class AudioRoutingForm : VideoRoutingForm
    {
        public AudioRoutingForm() : base("AudioRoutingForm1")
        {
        }

        /// <summary>
        /// Keeps the video page's tables and parsing, and reads the audio route instead.
        /// </summary>
        protected override string RouteOf(IPHManager iph, string ip)
        {
            return iph.GetAudioSwitchState(ip);
        }
    }
}
