/*
 * Drives the main window's pages through the shared App fixture and checks what they show against
 * the device states the fixture records. Routing pages are read back row by row after IPHManager
 * sets each kind of route. The video view is tested for dropping an encoder on a tile, restoring
 * it from videoPreview.ini on a fresh form, a four-stream limit and stopping. The video wall and
 * group pages are clicked through and the resulting device settings checked. UI work runs through
 * app.Run, and handlers record InvokeRequired to show controls change only on their own thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using IniFile;
using IPH;
using Xunit;

namespace IPH400.Tests
{
    [Collection("app")]
    public class PageTests
    {
        readonly App app;

        public PageTests(App app)
        {
            this.app = app;
        }

        static IPHManager.DeviceInfo Device(string uuid)
        {
            // Finds the discovered device by UUID; Single throws if none or several match.
            return Program.ConcatList(null, null).Single(dev => Program.CharArrayToString(dev.UUID) == uuid);
        }

        /// <summary>
        /// A routing page's rows for a direction (0 TX->RX, 1 RX->TX) and naming (0 host name, 1 IP).
        /// </summary>
        string[] Routes(string page, int direction, int naming)
        {
            // The page and its grid are private fields, reached by name through App.Field.
            Form form = App.Field<Form>(Program.mainForm, page);
            PPSkinDataGridView grid = App.Field<PPSkinDataGridView>(form, "DataGridView");
            bool offThread = false;
            // Any row added while InvokeRequired is true marks the grid as filled off its UI
            // thread.
            DataGridViewRowsAddedEventHandler added = (sender, e) => offThread |= grid.InvokeRequired;
            grid.RowsAdded += added;
            app.Run(() =>
            {
                form.Visible = true;
                App.Field<PPCombobox>(form, "comboBox_TR").SelectedIndex = direction;
                App.Field<PPCombobox>(form, "comboBox_select").SelectedIndex = naming;
            });
            // Waits for the two rows every expected list holds, reading Count on the UI thread.
            Assert.True(App.Until(() => app.Run(() => grid.Rows.Count) == 2));
            // Gives any later refresh of the grid time to add rows, and so reach the handler,
            // before it is detached.
            Thread.Sleep(500);
            grid.RowsAdded -= added;
            Assert.False(offThread);
            // Each row becomes "source > target"; string concatenation turns a null cell value
            // into an empty string.
            return app.Run(() => grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value + " > " + row.Cells[1].Value).ToArray());
        }

        [Fact]
        public void RoutingPagesListTheDevicesRoutes()
        {
            IPHManager iph = new IPHManager();
            iph.SwitchVideoChanelMulticast("127.0.0.4", "127.0.0.3", "TX500B", false);
            iph.SwitchVideoChanelExternal("127.0.0.5", "rtsp://127.0.0.1/cam");
            iph.SwitchAudioChanelUnicast("127.0.0.4", "127.0.0.2", "TX400A");
            iph.AudioDisconnect("127.0.0.5");
            iph.SwitchRs232Chanel("127.0.0.2", "RX500B");
            iph.SwitchRs232Chanel("127.0.0.5", "TX400A");
            iph.RS232Disconnect("127.0.0.3");
            iph.RS232Disconnect("127.0.0.4");
            iph.SwitchIRChanel("127.0.0.3", "RX400A");
            iph.SwitchIRChanel("127.0.0.4", "TX500B");
            iph.IRDisconnect("127.0.0.2");
            iph.IRDisconnect("127.0.0.5");
            Assert.Equal(new[] { "RX-A > TX-B", "RX-B > rtsp://127.0.0.1/cam" }, Routes("vrForm", 1, 0));
            Assert.Equal(new[] { "127.0.0.2 > Null", "127.0.0.3 > 127.0.0.4" }, Routes("vrForm", 0, 1));
            Assert.Equal(new[] { "RX-A > TX-A", "RX-B > Null" }, Routes("arForm", 1, 0));
            Assert.Equal(new[] { "TX-A > RX-A", "TX-B > Null" }, Routes("arForm", 0, 0));
            Assert.Equal(new[] { "TX-A > RX-B", "TX-B > Null" }, Routes("rrForm", 0, 0));
            Assert.Equal(new[] { "127.0.0.4 > Null", "127.0.0.5 > 127.0.0.2" }, Routes("rrForm", 1, 1));
            Assert.Equal(new[] { "TX-A > Null", "TX-B > RX-A" }, Routes("irForm", 0, 0));
            // In the IR page's RX-to-TX view an unrouted device is expected as lower-case null.
            Assert.Equal(new[] { "RX-A > TX-B", "RX-B > null" }, Routes("irForm", 1, 0));
        }

        [Fact]
        public void VideoViewPlaysADroppedDeviceAndRestoresItOnANewPage()
        {
            VideoViewForm page = App.Field<VideoViewForm>(Program.mainForm, "vvForm");
            app.Reload(page);
            // Tile 4 is picked by its Index, the same number used as its section in
            // videoPreview.ini.
            VideoPlayBase tile = App.Find<VideoPlayBase>(page).Single(t => t.Index == 4);
            app.Run(() => App.Drop(tile, Device("TX500B")));
            EasyPlayerManager.EasyPlayer player = App.Field<EasyPlayerManager.EasyPlayer>(tile, "player");
            // The drop is saved: section "4" names the dropped encoder, which the new page below
            // restores.
            Assert.True(App.Until(() => new IniFileHelper(App.Dir + @"config\videoPreview.ini").GetValue("4", "UUID") == "TX500B"));
            // The expected URL carries TX500B's address, 127.0.0.3.
            Assert.Equal("rtsp://127.0.0.3:8554/live/stream=1", player.Url);

            // A second VideoViewForm in its own window must restore tile 4 from the ini file and
            // start its player.
            Form window = app.Run(() => new Form());
            VideoViewForm restored = app.Run(() => new VideoViewForm { TopLevel = false, Dock = DockStyle.Fill });
            app.Run(() =>
            {
                window.Controls.Add(restored);
                window.Show();
                restored.Show();
            });
            VideoPlayBase again = App.Find<VideoPlayBase>(restored).Single(t => t.Index == 4);
            Assert.True(App.Until(() => App.Field<EasyPlayerManager.EasyPlayer>(again, "player").IsPlaying()));

            // Three more tiles show the encoder, on their own thread; a fifth is refused and stays empty.
            VideoPlayBase[] tiles = App.Find<VideoPlayBase>(restored).OrderBy(t => t.Index).ToArray();
            bool offThread = false;
            foreach (VideoPlayBase each in tiles)
            {
                PictureBox picture = App.Field<PictureBox>(each, "pictureBox_video");
                // Any repaint request raised off the UI thread sets offThread.
                picture.Invalidated += (sender, e) => offThread |= picture.InvokeRequired;
            }
            foreach (VideoPlayBase each in tiles.Take(3))
                app.Run(() => App.Drop(each, Device("TX500B")));
            // The restored tile 4 plus the three dropped tiles make four tiles holding a device.
            Assert.True(App.Until(() => tiles.Count(t => t.DevInfo != null) == 4));
            // The next drop is answered with message VideoViewForm8 within two seconds, and that
            // tile keeps no device.
            Assert.Equal(new[] { App.Text("VideoViewForm8") }, app.Answering(DialogResult.OK, () => App.Drop(tiles[3], Device("TX500B")), 2000));
            Assert.Null(tiles[3].DevInfo);
            Assert.False(offThread);
            // Clicks tile 4's stop picture on the UI thread.
            app.Run(() => App.Raise(App.Find<PictureBox>(again).Single(box => box.Name == "pictureBox_stop"), "OnClick", EventArgs.Empty));
            Assert.True(App.Until(() => !App.Field<EasyPlayerManager.EasyPlayer>(again, "player").IsPlaying()));
            // Stopping also clears the tile's saved UUID, so a later page does not restore it.
            Assert.True(App.Until(() => new IniFileHelper(App.Dir + @"config\videoPreview.ini").GetValue("4", "UUID") == ""));
            app.Run(() =>
            {
                // ToList copies the cards before each is killed; the window is then disposed, all
                // on the UI thread.
                foreach (DevicePanel card in App.Find<DevicePanel>(restored).ToList())
                    card.Kill();
                window.Dispose();
            });
            // A closed tile's stream ends with it.
            Assert.False(App.Field<EasyPlayerManager.EasyPlayer>(tiles[0], "player").IsPlaying());
            // Clears the three dropped tiles' saved UUIDs from the shared ini file, so the next
            // load of the video view finds them empty.
            IniFileHelper preview = new IniFileHelper(App.Dir + @"config\videoPreview.ini");
            foreach (VideoPlayBase each in tiles.Take(3))
                preview.SetValue(each.Index.ToString(), "UUID", "");
        }

        [Fact]
        public void VideoWallSplitsOneEncoderOverTwoDecoders()
        {
            VideoWallForm page = App.Field<VideoWallForm>(Program.mainForm, "vwForm");
            app.Reload(page);
            // The wall layout lives on the page's model form, and its wall panel is the drop
            // target.
            VideoWallModelForm model = App.Field<VideoWallModelForm>(page, "model");
            Control wall = App.Field<Control>(model, "wallPanel");
            app.Run(() =>
            {
                // One row by two columns.
                model.rowSelecter1.SetRow(1);
                model.columnSelecter1.SetColumn(2);
                // Each RX tile is dropped at its column's centre: x = width·(2·Index−1)/4, so
                // Index 1 lands at a quarter of the width and Index 2 at three quarters, both at
                // half height.
                foreach (var tile in App.Find<Controls.DeviceVideoWallRX>(model))
                    App.Drop(wall, new VideoWallModelForm.DevRX { Dev = tile.Device, index = tile.Index },
                        wall.PointToScreen(new Point(wall.Width * (2 * tile.Index - 1) / 4, wall.Height / 2)));
                App.Field<PPCombobox>(page, "comboBox_source").SelectedIndex = 1;
            });
            // Applying with the VideoWallForm3 button shows message VideoWallForm7 once, answered
            // OK.
            Assert.Equal(new[] { App.Text("VideoWallForm7") }, app.Answering(DialogResult.OK,
                () => App.Find<PPButton>(page).Single(b => b.Text == App.Text("VideoWallForm3")).PerformClick()));
            foreach (var rx in new[] { app["RX400A"], app["RX500B"] })
            {
                // Both decoders take TX500B by multicast and each shows a full-height region 1920
                // wide.
                Assert.Equal("TX500B", rx.Video.Uuid);
                Assert.Equal("RTP_MULTICAST", rx.Video.Rtp.ToString());
                Assert.Equal(new[] { 0, 1920, 2160 }, new[] { rx.Wall.start_y, rx.Wall.width, rx.Wall.height });
            }
            // The two regions differ only in start_x: RX400A at 0, RX500B at 1920.
            Assert.Equal(0, app["RX400A"].Wall.start_x);
            Assert.Equal(1920, app["RX500B"].Wall.start_x);
            // The VideoWallForm4 button clears the wall, seen as RX500B's width falling to 0.
            app.Answering(DialogResult.OK, () => App.Find<PPButton>(page).Single(b => b.Text == App.Text("VideoWallForm4")).PerformClick());
            Assert.Equal(0, app["RX500B"].Wall.width);
        }

        [Fact]
        public void GroupSwitchesDecodersTogetherAndJoinsPortsToAGroup()
        {
            GroupControlForm page = App.Field<GroupControlForm>(Program.mainForm, "gcForm");
            app.Reload(page);
            CheckedListBox[] lists = App.Find<CheckedListBox>(page).ToArray();
            app.Run(() =>
            {
                // Encoder entry 0 and the first two entries of the first list are picked; the
                // asserts show these are TX400A and both decoders.
                App.Field<PPCombobox>(page, "comboBox_encoder").SelectedIndex = 0;
                lists[0].SetItemChecked(0, true);
                lists[0].SetItemChecked(1, true);
            });
            // The group switch is answered Yes.
            app.Answering(DialogResult.Yes, () => App.Find<PPButton>(page).Single(b => b.Text == App.Text("GroupControlForm8")).PerformClick());
            foreach (var rx in new[] { app["RX400A"], app["RX500B"] })
            {
                // Video and audio both follow the group's encoder.
                Assert.Equal(new[] { "TX400A", "TX400A" }, new[] { rx.Video.Uuid, rx.Audio.Uuid });
                Assert.Equal("RTP_MULTICAST", rx.Video.Rtp.ToString());
            }
            app.Run(() =>
            {
                lists[1].SetItemChecked(1, true);
                lists[1].SetItemChecked(2, true);
                App.Field<PPRoundedTextbox>(page, "textBox_address").Text = "239.1.2.3";
                App.Field<PPRoundedTextbox>(page, "textBox_groupPort").Text = "5000";
            });
            app.Answering(DialogResult.Yes, () => App.Find<PPButton>(page).Single(b => b.Text == App.Text("GroupControlForm13")).PerformClick());
            foreach (var dev in new[] { app["TX500B"], app["RX400A"] })
                Assert.Equal("SWH_MULTICAST 239.1.2.3:5000", dev.Rs232.Type + " " + dev.Rs232.Address + ":" + dev.Rs232.Port);
        }
    }
}
