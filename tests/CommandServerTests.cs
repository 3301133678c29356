/*
 * Drives the program's TCP command server over a real socket, one command line at a time. It
 * checks each JSON reply and, through the shared App fixture, the state of the simulated device
 * behind it. CommandClient opens a connection and reads the two-line greeting; Ask sends a command
 * and reads on until the reply whose msg_type is the command's. xUnit builds a new
 * CommandServerTests, and so a new connection, for every test, while App and its simulated devices
 * live on across all tests of the "app" collection. The tests therefore see each other's changes:
 * they compare counters with values read first, rename presets back, and wait for device lists to
 * refill.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using IniFile;
using Xunit;

namespace IPH400.Tests
{
    /// <summary>
    /// A client of the program's TCP command server (port 7788), as a telnet user would be.
    /// </summary>
    public class CommandClient : IDisposable
    {
        readonly TcpClient client = new TcpClient();
        readonly StreamReader reader;
        public readonly string Greeting;

        public CommandClient()
        {
            client.Connect(Program.MyServer.ServerIp, Program.MyServer.ServerPort);
            // A read that gets nothing for 30 seconds throws IOException, so a reply that never
            // comes fails the test instead of hanging the run.
            client.ReceiveTimeout = 30000;
            reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            // The greeting is two lines; they are joined with \n so that a test can compare them
            // as one text with the welcome line and the program's version.
            Greeting = reader.ReadLine() + "\n" + reader.ReadLine();
        }

        /// <summary>
        /// Sends the command and returns the reply of its type, skipping notices of others.
        /// </summary>
        public string Ask(string command, string type)
        {
            Send(command);
            string line;
            // Lines of other types, such as notices or the rest of an earlier HELP listing, are
            // read and dropped. The closing quote in the match keeps type SwitchVideo from taking
            // a reply typed SwitchVideoX. If the server closes the stream, ReadLine gives null and
            // Contains throws NullReferenceException, which fails the test.
            while (!(line = reader.ReadLine()).Contains("\"msg_type\":\"" + type + "\""))
            {
            }
            return line;
        }

        public void Send(string command)
        {
            // Every command ends with CR LF; ASCII encoding turns any non-ASCII character into
            // '?'.
            byte[] bytes = Encoding.ASCII.GetBytes(command + "\r\n");
            client.GetStream().Write(bytes, 0, bytes.Length);
        }

        public string ReadLine()
        {
            return reader.ReadLine();
        }

        public void Dispose()
        {
            client.Close();
        }
    }

    /// <summary>
    /// All test classes in this collection share its one App fixture. Test parallelization is off
    /// in App, so these tests run one at a time against the same program and simulator.
    /// </summary>
    [Collection("app")]
    public class CommandServerTests : IDisposable
    {
        const string Success = "\"status\":\"Success\"";
        readonly App app;
        /// <summary>
        /// Field initializers run for each test's new instance, so every test opens its own
        /// connection and Dispose closes it.
        /// </summary>
        readonly CommandClient telnet = new CommandClient();

        public CommandServerTests(App app)
        {
            this.app = app;
        }

        public void Dispose()
        {
            telnet.Dispose();
        }

        [Fact]
        public void GreetsAndListsHelpAndDevices()
        {
            Assert.Equal("Wellcome IP Streaming Server\nVersion:" + Program.Security.Version, telnet.Greeting);
            telnet.Send("HELP");
            // Only the first three lines of the help text are checked; Ask below skips the rest,
            // since none of them carries the msg_type GetDevices.
            Assert.Equal("= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = ", telnet.ReadLine());
            Assert.Equal("1. ", telnet.ReadLine());
            Assert.Equal("GetDevices", telnet.ReadLine());
            string devices = telnet.Ask("GetDevices", "GetDevices");
            Assert.Contains(Success, devices);
            foreach (string uuid in new[] { "TX400A", "TX500B", "RX400A", "RX500B" })
                Assert.Contains("\"UUID\":\"" + uuid + "\"", devices);
            string more = telnet.Ask("GetDevicesMoreInfo", "GetDevicesMoreInfo");
            Assert.Contains("\"NETCONFIG\":{\"NAME\":\"TX-A\",\"IP\":\"127.0.0.2\"", more);
            Assert.Contains("\"IMAGEPARAM\":{\"Luminance\":50", more);
        }

        [Fact]
        public void SwitchesVideoAndAudio()
        {
            // Commands name devices by hostname (TX-B) or by UUID (RX400A in SetVideoRTSP). The
            // asserts show that TX-A is TX400A, TX-B is TX500B, RX-A is RX400A and RX-B is RX500B.
            // Audiofollow routes the audio from the same source as the video.
            Assert.Contains(Success, telnet.Ask("SwitchVideo TX-B To RX-A Audiofollow", "SwitchVideo"));
            // Device state is read straight after the reply, with no wait, so these asserts rely
            // on the program changing the device before it answers Success.
            Assert.Equal("TX500B", app["RX400A"].Video.Uuid);
            Assert.Equal("TX500B", app["RX400A"].Audio.Uuid);
            Assert.Contains("\"result\":{\"Type\":\"MULTICAST\",\"Target\":\"TX500B\"}", telnet.Ask("GetVideoStatus RX-A", "GetVideoStatus"));
            Assert.Contains(Success, telnet.Ask("SetVideoRTSP RX400A To rtsp://127.0.0.1/live", "SetVideoRTSP"));
            Assert.Equal("rtsp://127.0.0.1/live", app["RX400A"].Video.Url);
            Assert.Contains(Success, telnet.Ask("DisconnectVideo RX-A", "DisconnectVideo"));
            // The disconnect shows in the receiver's RTP mode, RTP_UNDEFINE.
            Assert.Equal("RTP_UNDEFINE", app["RX400A"].Video.Rtp.ToString());

            // A lower-case "to" is accepted as well as "To".
            Assert.Contains(Success, telnet.Ask("SwitchAudio TX-A to RX-B", "SwitchAudio"));
            Assert.Equal("TX400A", app["RX500B"].Audio.Uuid);
            Assert.Contains("\"Target\":\"TX400A\"", telnet.Ask("GetAudioState RX-B", "GetAudioState"));
            Assert.Contains(Success, telnet.Ask("DisconnectAudio RX-B", "DisconnectAudio"));
            Assert.Equal("", app["RX500B"].Audio.Uuid);
        }

        [Fact]
        public void RoutesRs232AndIRBothWays()
        {
            // RS-232 routes are two-way: both ends record the other's UUID, and disconnecting from
            // TX-A clears the RX end too.
            Assert.Contains(Success, telnet.Ask("SwitchRs232 TX-A To RX-B", "SwitchRs232"));
            Assert.Equal("RX500B", app["TX400A"].Rs232.Uuid);
            Assert.Equal("TX400A", app["RX500B"].Rs232.Uuid);
            // This reply writes its state with single quotes, unlike the JSON of the video and
            // audio states, so the assert matches that form.
            Assert.Contains("{'Type':'UNICAST','Target':'RX500B'}", telnet.Ask("GetRs232State TX-A", "GetRs232State"));
            Assert.Contains(Success, telnet.Ask("DisconnectRs232 TX-A", "DisconnectRs232"));
            Assert.Equal("", app["RX500B"].Rs232.Uuid);

            // IR is switched from the receiver side, RX-A To TX-B, and again both ends are set;
            // DisconnectIR on RX-A then clears TX-B's end.
            Assert.Contains(Success, telnet.Ask("SwitchIR RX-A To TX-B", "SwitchIR"));
            Assert.Equal("TX500B", app["RX400A"].IR.Uuid);
            Assert.Equal("RX400A", app["TX500B"].IR.Uuid);
            Assert.Contains("\"Target\":\"TX500B\"", telnet.Ask("GetIRState RX-A", "GetIRState"));
            Assert.Contains(Success, telnet.Ask("DisconnectIR RX-A", "DisconnectIR"));
            Assert.Equal("", app["TX500B"].IR.Uuid);
        }

        /// <summary>
        /// Each kind of preset: saved, the routes undone, recalled, renamed and deleted.
        /// </summary>
        [Fact]
        public void SavesRecallsRenamesAndDeletesPresets()
        {
            // These routes are saved below, each kind under the name Preset2: video TX-A to RX-A,
            // audio TX-B to RX-B, RS-232 between TX-A and RX-B, and IR between TX-B and RX-A.
            telnet.Ask("SwitchVideo TX-A To RX-A", "SwitchVideo");
            telnet.Ask("SwitchAudio TX-B to RX-B", "SwitchAudio");
            telnet.Ask("SwitchRs232 TX-A To RX-B", "SwitchRs232");
            telnet.Ask("SwitchIR TX-B To RX-A", "SwitchIR");
            foreach (string kind in new[] { "Video", "Audio", "Rs232", "IR" })
                Assert.Contains(Success, telnet.Ask("Save" + kind + "Preset Preset2", "Save" + kind + "Preset"));
            // Undoing every route first lets the asserts after the recall prove that the preset
            // restored them.
            telnet.Ask("DisconnectVideo RX-A", "DisconnectVideo");
            telnet.Ask("DisconnectAudio RX-B", "DisconnectAudio");
            telnet.Ask("DisconnectRs232 TX-A", "DisconnectRs232");
            telnet.Ask("DisconnectIR TX-B", "DisconnectIR");
            foreach (string kind in new[] { "Video", "Audio", "Rs232", "IR" })
            {
                // Renaming before recalling shows that a preset is found by its new name, Evening.
                Assert.Contains(Success, telnet.Ask("Rename" + kind + "Preset Preset2 Evening", "Rename" + kind + "Preset"));
                Assert.Contains(Success, telnet.Ask("Recall" + kind + "Preset Evening", "Recall" + kind + "Preset"));
            }
            Assert.Equal("TX400A", app["RX400A"].Video.Uuid);
            Assert.Equal("TX500B", app["RX500B"].Audio.Uuid);
            Assert.Equal("RX500B", app["TX400A"].Rs232.Uuid);
            Assert.Equal("TX400A", app["RX500B"].Rs232.Uuid);
            Assert.Equal("RX400A", app["TX500B"].IR.Uuid);
            foreach (string kind in new[] { "Video", "Audio", "Rs232", "IR" })
            {
                // Deleting Evening and then renaming Evening back to Preset2 both succeed, so the
                // rename still finds the name after the delete.
                Assert.Contains(Success, telnet.Ask("Delete" + kind + "Preset Evening", "Delete" + kind + "Preset"));
                Assert.Contains(Success, telnet.Ask("Rename" + kind + "Preset Evening Preset2", "Rename" + kind + "Preset"));
                // The helper turns the backslash into the platform's separator. After the delete,
                // the file keeps only the NAME section, with slot 2 named Preset2. App deletes no
                // preset file at start, so a later run begins from this state.
                IniFileHelper presets = new IniFileHelper(App.Dir + @"config\" + kind + "Preset.ini");
                Assert.Equal(new[] { "NAME" }, presets.GetSectionNames());
                Assert.Equal("Preset2", presets.GetValue("NAME", "2"));
            }
        }

        [Fact]
        public void RecordsOnADecoder()
        {
            Assert.Contains(Success, telnet.Ask("StartRecoding RX-A", "StartRecoding"));
            // In the simulated device, Recording is 0 while recording and 1 once StopRecoding is
            // sent.
            Assert.Equal(0, app["RX400A"].Recording);
            Assert.Contains("'Recoding'", telnet.Ask("CheckRecoding RX-A", "CheckRecoding"));
            Assert.Contains(Success, telnet.Ask("SetRecordMode RX-A To COVER", "SetRecordMode"));
            Assert.Contains("'{\"Mode\":\"COVER\"}'", telnet.Ask("GetRecordMode RX-A", "GetRecordMode"));
            Assert.Contains(Success, telnet.Ask("SetRecodingBitrate RX-A 7", "SetRecodingBitrate"));
            Assert.Equal(7, app["RX400A"].RxBitrate.Bitrate);
            Assert.Contains("7", telnet.Ask("GetRecodingBitrate RX-A", "GetRecodingBitrate"));
            string files = telnet.Ask("GetRecordFiles RX-A", "GetRecordFiles");
            // Splitting on the quoted key gives one more piece than there are keys, so 11 pieces
            // mean 10 files. The counts 10, then 9 after one delete, assume the simulator's
            // starting list, which no other test in this file changes.
            Assert.Equal(10, files.Split(new[] { "\"FileName\"" }, StringSplitOptions.None).Length - 1);
            Assert.Contains(Success, telnet.Ask("DeleteRecordFile RX-A RX400A_003.mp4", "DeleteRecordFile"));
            Assert.Equal(9, app["RX400A"].Files.Count);
            Assert.Contains(Success, telnet.Ask("FormatStorage RX-A", "FormatStorage"));
            Assert.Empty(app["RX400A"].Files);
            Assert.Contains(Success, telnet.Ask("StopRecoding RX-A", "StopRecoding"));
            Assert.Equal(1, app["RX400A"].Recording);
        }

        [Fact]
        public void ConfiguresDevices()
        {
            // The values in angle brackets are split on commas; the reply echoes each one back as
            // a quoted string.
            Assert.Contains(Success, telnet.Ask("SetRs232Config TX-B To <9600,7,2,ODD>", "SetRs232Config"));
            Assert.Contains("{\"Baudrate\":\"9600\",\"Databit\":\"7\",\"Stopbit\":\"2\",\"Parity\":\"ODD\"}", telnet.Ask("GetRs232Config TX-B", "GetRs232Config"));
            Assert.Contains(Success, telnet.Ask("SetEncodeBitrate TX-B 20", "SetEncodeBitrate"));
            Assert.Equal(20, app["TX500B"].TxBitrate.Bitrate);
            Assert.Contains("20", telnet.Ask("GetEncodeBitrate TX-B", "GetEncodeBitrate"));
            Assert.Contains(Success, telnet.Ask("SetHDMIOutput RX-B To <720P50Hz,YCBCR444,12bit>", "SetHDMIOutput"));
            // 720P50Hz reaches the device as the enum value HDMI_720P_50, and the reply names the
            // mode 720P50.
            Assert.Equal("HDMI_720P_50", app["RX500B"].Hdmi.Resolution.ToString());
            Assert.Contains("720P50", telnet.Ask("GetHDMIOutput RX-B", "GetHDMIOutput"));
            // The fourth of the four values lands in Saturation.
            Assert.Contains(Success, telnet.Ask("SetImageParam RX-B To <10,20,30,40>", "SetImageParam"));
            Assert.Equal(40, app["RX500B"].Picture.Saturation);
            Assert.Contains("\"Saturation\":\"40\"", telnet.Ask("GetImageParam RX-B", "GetImageParam"));
            // OFF sets the device's analog audio to 0; further down, External sets its audio mode
            // to 1.
            Assert.Contains(Success, telnet.Ask("SetAnalogAudio RX-B OFF", "SetAnalogAudio"));
            Assert.Equal(0, app["RX500B"].AnalogAudio);
            Assert.Contains("'{\"Mode\":\"OFF\"}'", telnet.Ask("GetAnalogAudio RX-B", "GetAnalogAudio"));
            // No Set command comes first; 3840 comes from the simulated source's resolution.
            Assert.Contains("3840", telnet.Ask("GetSourceResolution TX-B", "GetSourceResolution"));
            Assert.Contains(Success, telnet.Ask("SetAudioMode TX-B External", "SetAudioMode"));
            Assert.Equal(1, app["TX500B"].AudioMode);
            Assert.Contains("External", telnet.Ask("GetAudioMode TX-B", "GetAudioMode"));
            Assert.Contains("Error_Format", telnet.Ask("SetNetconfig TX-B To <127.0.0.3,255.0.255.0,127.0.0.1,OFF,Studio>", "SetNetconfig"));
            Assert.Contains(Success, telnet.Ask("SetNetconfig TX-B To <127.0.0.3,255.255.255.128,127.0.0.1,OFF,Studio>", "SetNetconfig"));
            // The host name is a char array padded with NUL characters, which are trimmed before
            // comparing.
            Assert.Equal("Studio", new string(app["TX500B"].Net.HostName).TrimEnd('\0'));
            // The wait lets GetNetconfig run only once the program lists both encoders after the
            // network change.
            Assert.True(App.Until(() => Program.Device.DeviceTXlist.Count == 2));
            Assert.Contains("\"HOSTNAME\":\"Studio\"", telnet.Ask("GetNetconfig TX-B", "GetNetconfig"));
        }

        [Fact]
        public void RunsMaintenanceOnOneDeviceAndOnAll()
        {
            // Counters are read first and compared relative to that value, since the simulator
            // keeps them across all tests. Until polls because the reboot may land after the
            // reply.
            int reboots = app["RX500B"].Reboots;
            Assert.Contains(Success, telnet.Ask("Reboot RX-B", "Reboot"));
            Assert.True(App.Until(() => app["RX500B"].Reboots == reboots + 1));
            // For an ALL command the reply's msg_type includes ALL, so Ask is given the whole
            // command as its type.
            Assert.Contains(Success, telnet.Ask("RecorrectTime ALL", "RecorrectTime ALL"));
            // Every simulated device's clock must show the current UTC year once the time has been
            // set.
            Assert.True(App.Until(() => app.Simulator.Devices.All(dev => dev.Clock.year == DateTime.UtcNow.Year)));
            Assert.Contains(Success, telnet.Ask("ShowOSD TX-A", "ShowOSD"));
            Assert.Equal(1, app["TX400A"].InfoOsd);
            Assert.Contains(Success, telnet.Ask("HideOSD TX-A", "HideOSD"));
            Assert.Equal(0, app["TX400A"].InfoOsd);
            int resets = app["TX400A"].FactoryResets;
            Assert.Contains(Success, telnet.Ask("Factory ALL", "Factory ALL"));
            Assert.True(App.Until(() => app["TX400A"].FactoryResets == resets + 1));
            // Waiting until the program lists all four devices again leaves the later tests, which
            // share this program, with a full device list after the reset.
            Assert.True(App.Until(() => Program.Device.DeviceTXlist.Count == 2 && Program.Device.DeviceRXlist.Count == 2));
        }

        [Fact]
        public void SplitsAVideoWall()
        {
            // The wall number is the given 3; hiding shows in the Flag field instead.
            Assert.Contains(Success, telnet.Ask("ShowWallSerial RX-A 3", "ShowWallSerial"));
            Assert.Equal(3, app["RX400A"].WallSerial.Serial);
            Assert.Contains(Success, telnet.Ask("HideWallSerial RX-A", "HideWallSerial"));
            Assert.Equal(0, app["RX400A"].WallSerial.Flag);
            // With 1 instead of 960 as its first number, the same command is refused with
            // Error_Format. The first number lands in start_x and the last in height, as the Wall
            // fields read back show.
            Assert.Contains("Error_Format", telnet.Ask("SetVideoWall RX-A 1 0 960 540", "SetVideoWall"));
            Assert.Contains(Success, telnet.Ask("SetVideoWall RX-A 960 0 960 540", "SetVideoWall"));
            Assert.Equal(960, app["RX400A"].Wall.start_x);
            Assert.Equal(540, app["RX400A"].Wall.height);
            // ReSetVideoWall zeroes the region, seen here in its width.
            Assert.Contains(Success, telnet.Ask("ReSetVideoWall RX-A", "ReSetVideoWall"));
            Assert.Equal(0, app["RX400A"].Wall.width);
        }

        [Fact]
        public void PassesRs232AndIRCommandsThrough()
        {
            // ASCII:CRLF sends the text with CR LF appended, so the device receives "power
            // on\r\n"; Until waits because delivery can come after the reply.
            Assert.Contains(Success, telnet.Ask("SendRs232Msg TX-A ASCII:CRLF power on", "SendRs232Msg"));
            Assert.True(App.Until(() => app["TX400A"].Rs232Received.Any(bytes => Encoding.ASCII.GetString(bytes) == "power on\r\n")));
            int reboots = app["RX500B"].Reboots;
            // The text "reboot all" passes through as data: RX500B's reboot count stays unchanged.
            Assert.Contains(Success, telnet.Ask("SendRs232Msg TX-A ASCII:CRLF reboot all", "SendRs232Msg"));
            Assert.True(App.Until(() => app["TX400A"].Rs232Received.Any(bytes => Encoding.ASCII.GetString(bytes) == "reboot all\r\n")));
            Assert.Equal(reboots, app["RX500B"].Reboots);
            // HEX:NULL sends the hex digits as raw bytes with nothing appended, so 01AB becomes
            // 0x01, 0xAB.
            Assert.Contains(Success, telnet.Ask("SendRs232Msg TX-A HEX:NULL 01AB", "SendRs232Msg"));
            Assert.True(App.Until(() => app["TX400A"].Rs232Received.Any(bytes => bytes.SequenceEqual(new byte[] { 0x01, 0xAB }))));
            // The simulator records the IR message in its own text form, which Until waits for.
            Assert.Contains(Success, telnet.Ask("SendIRMsg RX-B 0000 006D 0000 0002 0020 0040", "SendIRMsg"));
            Assert.True(App.Until(() => app["RX500B"].IrReceived.Contains("SendIR<02,20,40>")));
        }

        [Fact]
        public void AnswersErrorsWithTheirType()
        {
            // Each error arrives in a reply still typed with the command's name, so Ask matches it
            // as usual; even Unknown_Command below comes back typed Dance.
            Assert.Contains("No_Device", telnet.Ask("SwitchVideo TX-A To RX-Z", "SwitchVideo"));
            Assert.Contains("Command_Missing", telnet.Ask("SwitchVideo TX-A", "SwitchVideo"));
            // BIN is refused, unlike the ASCII and HEX forms above.
            Assert.Contains("Error_Format", telnet.Ask("SendRs232Msg TX-A BIN:CR 1", "SendRs232Msg"));
            // NAME is the preset file's own section name; recalling it gives No_LocalConfig.
            Assert.Contains("No_LocalConfig", telnet.Ask("RecallVideoPreset NAME", "RecallVideoPreset"));
            Assert.Contains("No_Device", telnet.Ask("RecallVideoPreset Never", "RecallVideoPreset"));
            Assert.Contains("Unknown_Command", telnet.Ask("Dance", "Dance"));
        }
    }
}
