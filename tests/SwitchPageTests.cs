/*
 * Drives the video, audio, RS-232 and IR switch pages by dropping one device card on another, then
 * checks the routes the fixture's devices report. Helpers find a card by UUID, compare a card's
 * status image with a reference bitmap and tell whether a bitmap has been disposed. Further tests
 * cover a decoder's RTSP settings dialog, repeated preview snapshots, the audio-follows-video
 * setting, the RS-232 command library and recording. Handlers note InvokeRequired so each test
 * checks its controls change on their own thread only.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IniFile;
using IPH;
using Xunit;

namespace IPH400.Tests
{
    [Collection("app")]
    public class SwitchPageTests
    {
        readonly App app;

        public SwitchPageTests(App app)
        {
            this.app = app;
        }

        static DevicePanel Card(IEnumerable<DevicePanel> cards, string uuid)
        {
            // Single throws if no card or several cards carry the UUID.
            return cards.Single(card => Program.CharArrayToString(card.deviceInfo.UUID) == uuid);
        }

        static bool Released(Image image)
        {
            try
            {
                // A disposed GDI+ Image throws ArgumentException on Width; a live one never has a
                // negative width, so this returns false.
                return image.Width < 0;
            }
            catch (System.ArgumentException)
            {
                return true;
            }
        }

        static bool Shows(DevicePanel card, string imageField, string referenceField)
        {
            // True when the card's current image matches its reference bitmap by
            // Program.ImageCompare.
            return Program.ImageCompare(App.Field<Bitmap>(card, imageField), App.Field<Bitmap>(card, referenceField));
        }

        /// <summary>
        /// Drops one card's device on another card, as a drag between them ends.
        /// </summary>
        List<string> DropCard(DevicePanel dragged, DevicePanel target)
        {
            // Returns the message texts shown during the drop, each answered OK.
            return app.Answering(DialogResult.OK, () => App.Drop(target, dragged.deviceInfo));
        }

        [Fact]
        public void VideoPageSwitchesADecoderByDropAndShowsItsRecordNotice()
        {
            VideoSwitchForm page = Program.mainForm.vsForm;
            app.Reload(page);
            // Each panel holds its side's two cards in this order.
            Assert.Equal(new[] { "TX400A", "TX500B" }, page.panelTX.Select(card => Program.CharArrayToString(card.deviceInfo.UUID)));
            Assert.Equal(new[] { "RX400A", "RX500B" }, page.panelRX.Select(card => Program.CharArrayToString(card.deviceInfo.UUID)));
            DevicePanel decoder = Card(page.panelRX, "RX500B");
            Control record = App.Field<Control>(decoder, "recordPic");
            List<bool> enabledOffThread = new List<bool>();
            record.EnabledChanged += (sender, e) => enabledOffThread.Add(record.InvokeRequired);
            new IPHManager().VideoDisconnect("127.0.0.5", true);
            Assert.True(App.Until(() => !app.Run(() => record.Enabled)));
            // Dropping the encoder card on the decoder switches RX500B to TX400A, and both cards
            // then show the link image.
            DropCard(Card(page.panelTX, "TX400A"), decoder);
            Assert.Equal("TX400A", app["RX500B"].Video.Uuid);
            Assert.True(App.Until(() => Shows(decoder, "linkImage", "bmplink") && Shows(Card(page.panelTX, "TX400A"), "linkImage", "bmplink")));
            Assert.True(app.Run(() => record.Enabled));
            // Every enable change of the record button must have happened on the UI thread.
            Assert.DoesNotContain(true, enabledOffThread);

            using (CommandClient telnet = new CommandClient())
            {
                Assert.True(new IPHManager().Recoding("127.0.0.5", true));
                // After recording starts, the next line from the CommandClient must name RX500B as
                // ask_dev.
                Assert.Contains("\"ask_dev\":\"RX500B\"", telnet.ReadLine());
                Assert.True(App.Until(() => Shows(decoder, "recordImage", "bmprecord")));
                // Recording is stopped again so later tests start with it off.
                new IPHManager().Recoding("127.0.0.5", false);
            }
        }

        /// <summary>
        /// A decoder card's gear dialog: it lists the RTSP library, shows the decoder's address
        /// and sets a new one, changing its controls on their own thread only.
        /// </summary>
        [Fact]
        public void DecoderSettingsShowAndSetItsRtspAddress()
        {
            // The RTSP library holds one entry, so the dialog's grid ends with one row.
            System.IO.File.WriteAllText(App.Dir + "config/Rtsplib.csv", "Lobby,rtsp://127.0.0.1/lobby\r\n");
            Assert.True(new IPHManager().SwitchVideoChanelExternal("127.0.0.4", "rtsp://127.0.0.1/old"));
            VideoSwitchForm page = Program.mainForm.vsForm;
            app.Reload(page);
            RxSetRtspForm dialog = app.Run(() => new RxSetRtspForm(Card(page.panelRX, "RX400A").deviceInfo));
            PPSkinDataGridView library = App.Find<PPSkinDataGridView>(dialog).Single();
            PPRoundedTextbox address = App.Field<PPRoundedTextbox>(dialog, "textBox1");
            List<bool> offThread = new List<bool>();
            library.RowsAdded += (sender, e) => offThread.Add(library.InvokeRequired);
            address.TextChanged += (sender, e) => offThread.Add(address.InvokeRequired);
            // ShowDialog blocks, so another task drives the dialog: it waits for the old URL and
            // no open MaskForm, then sets and applies the new URL and closes the dialog on its UI
            // thread.
            System.Threading.Tasks.Task setting = System.Threading.Tasks.Task.Run(() =>
            {
                Assert.True(App.Until(() => address.Text == "rtsp://127.0.0.1/old" && !App.OpenForms().OfType<MaskForm>().Any()));
                dialog.Invoke(new MethodInvoker(() =>
                {
                    address.Text = "rtsp://127.0.0.1/new";
                    App.Field<PPButton>(dialog, "ppButton1").PerformClick();
                    dialog.Close();
                }));
            });
            // Applying shows message RxSetRtspForm7.
            Assert.Equal(new[] { App.Text("RxSetRtspForm7") }, app.Answering(DialogResult.OK, () => dialog.ShowDialog()));
            // Wait rethrows, wrapped, any assert that failed inside the task.
            setting.Wait();
            Assert.Equal("rtsp://127.0.0.1/new", app["RX400A"].Video.Url);
            Assert.Equal(1, app.Run(() => library.Rows.Count));
            Assert.DoesNotContain(true, offThread);
        }

        [Fact]
        public void VideoCardsKeepTakingPreviewSnapshots()
        {
            IniFileHelper config = new IniFileHelper(App.Dir + @"config\config.ini");
            // Turns preview snapshots on with interval 1; the finally turns them off again for
            // other tests.
            config.SetValue("Preview", "Enable", "1");
            config.SetValue("Preview", "Interval", "1");
            try
            {
                VideoSwitchForm page = Program.mainForm.vsForm;
                app.Reload(page);
                DevicePanel card = Card(page.panelTX, "TX400A");
                // Each round waits for a snapshot and clears the field by reflection, so every
                // non-null value seen is a new snapshot.
                for (int snapshot = 0; snapshot < 3; snapshot++)
                {
                    Assert.True(App.Until(() => App.Field<Bitmap>(card, "videopanelImage") != null));
                    typeof(DevicePanel).GetField("videopanelImage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(card, null);
                }
                // A snapshot that a newer one replaces is released.
                Assert.True(App.Until(() => App.Field<Bitmap>(card, "videopanelImage") != null));
                Bitmap replaced = App.Field<Bitmap>(card, "videopanelImage");
                Assert.True(App.Until(() => App.Field<Bitmap>(card, "videopanelImage") != replaced));
                // The replaced snapshot must be disposed, checked on the UI thread.
                Assert.True(App.Until(() => app.Run(() => Released(replaced))));
            }
            finally
            {
                config.SetValue("Preview", "Enable", "0");
            }
        }

        [Fact]
        public void AudioPageSwitchesByDropUnlessAudioFollowsVideo()
        {
            AudioSwitchForm page = Program.mainForm.asForm;
            app.Reload(page);
            new IPHManager().AudioDisconnect("127.0.0.4");
            IniFileHelper config = new IniFileHelper(App.Dir + @"config\config.ini");
            // With audio following video, a drop on the audio page is refused with
            // AudioSwitchForm9.
            config.SetValue("AUDIO", "WITH", "1");
            Assert.Equal(new[] { App.Text("AudioSwitchForm9") }, DropCard(Card(page.panelTX, "TX500B"), Card(page.panelRX, "RX400A")));
            Assert.Equal("", app["RX400A"].Audio.Uuid);
            config.SetValue("AUDIO", "WITH", "0");
            // With the setting off, the same drop shows no message and routes TX500B's audio to
            // RX400A.
            Assert.Empty(DropCard(Card(page.panelTX, "TX500B"), Card(page.panelRX, "RX400A")));
            Assert.Equal("TX500B", app["RX400A"].Audio.Uuid);
        }

        [Fact]
        public void Rs232PageRoutesByDropAndSendsALibraryCommand()
        {
            Rs232SwitchForm page = App.Field<Rs232SwitchForm>(Program.mainForm, "rsForm");
            app.Reload(page);
            // Dropping RX400A's card on TX500B's makes each the other's RS-232 partner.
            DropCard(Card(page.panelRX, "RX400A"), Card(page.panelTX, "TX500B"));
            Assert.Equal("RX400A", app["TX500B"].Rs232.Uuid);
            Assert.Equal("TX500B", app["RX400A"].Rs232.Uuid);

            List<bool> recolouredOffThread = new List<bool>();
            // Opens a fresh add dialog, fills format, data and remark, clicks its only button and
            // disposes it, returning the messages shown within 500 ms.
            List<string> Add(int format, string data, string remark)
            {
                AddRs232LibForm add = app.Run(() => new AddRs232LibForm());
                PPRoundRichTextbox box = App.Find<PPRoundRichTextbox>(add).Single();
                box.ForeColorChanged += (sender, e) => recolouredOffThread.Add(box.InvokeRequired);
                return app.Answering(DialogResult.OK, () =>
                {
                    add.Show();
                    App.Find<PPCombobox>(add).Single().SelectedIndex = format;
                    box.Text = data;
                    App.Find<PPRoundedTextbox>(add).Single().Text = remark;
                    App.Find<PPButton>(add).Single().PerformClick();
                    add.Dispose();
                }, 500);
            }
            // Format 1 is the HEX format seen below; "0D0A4" has an odd number of digits and is
            // refused with AddRs232LibForm3.
            Assert.Equal(new[] { App.Text("AddRs232LibForm3") }, Add(1, "0D0A4", "Odd"));
            // The data box was recoloured at least once, and never off its UI thread.
            Assert.Contains(false, recolouredOffThread);
            Assert.DoesNotContain(true, recolouredOffThread);
            Assert.Empty(Add(1, "0D0A41", "Wake, then A"));
            Add(0, new string('a', 401), "Too long");
            // Reloading reads the library back; its first row is the accepted hex command.
            app.Reload(page);
            PPSkinDataGridView library = App.Find<PPSkinDataGridView>(page).Single();
            DataGridViewRow[] lines = app.Run(() => library.Rows.Cast<DataGridViewRow>().ToArray());
            Assert.Equal(new object[] { "HEX", "0D0A41", "Wake, then A" }, lines[0].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value));
            PPButton send = App.Find<PPButton>(page).Single(button => button.Text == App.Text("Rs232SwitchForm5"));
            app.Run(() =>
            {
                // Clicking TX400A's card makes it the target of the send.
                App.Raise(Card(page.panelTX, "TX400A"), "OnClick", System.EventArgs.Empty);
                lines[0].Selected = true;
                send.PerformClick();
            });
            // Hex "0D0A41" must reach TX400A as the bytes 0x0D, 0x0A, 0x41.
            Assert.True(App.Until(() => app["TX400A"].Rs232Received.Any(bytes => bytes.SequenceEqual(new byte[] { 0x0D, 0x0A, 0x41 }))));
            // Sending the second library row shows message Rs232SwitchForm11.
            Assert.Equal(new[] { App.Text("Rs232SwitchForm11") }, app.Answering(DialogResult.OK, () =>
            {
                lines[1].Selected = true;
                send.PerformClick();
            }));
        }

        [Fact]
        public void IRPageRoutesByDrop()
        {
            IRSwitchForm page = App.Field<IRSwitchForm>(Program.mainForm, "isForm");
            app.Reload(page);
            // An IR drop also pairs both ways: TX400A and RX500B each name the other.
            DropCard(Card(page.panelTX, "TX400A"), Card(page.panelRX, "RX500B"));
            Assert.Equal("TX400A", app["RX500B"].IR.Uuid);
            Assert.Equal("RX500B", app["TX400A"].IR.Uuid);
        }
    }
}
