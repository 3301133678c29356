/*
 * Checks IPHManager and Program against the devices the shared App fixture answers for. Discovery
 * must list each device with its UUID, type, name and address, and a video switch must read back
 * the same from the decoder and from the fixture's record. Repeated state queries must not pile up
 * open handles, and an empty UDP message must not stop later announcements from reaching the TX
 * list. Tests in the "app" collection share one fixture, so xUnit runs them one at a time.
 */
using System.Linq;
using IPH;
using Xunit;

namespace IPH400.Tests
{
    [Collection("app")]
    public class IPHManagerTests
    {
        readonly App app;

        public IPHManagerTests(App app)
        {
            this.app = app;
        }

        [Fact]
        public void DiscoveryListsEachDeviceWithItsTypeNameAndUuid()
        {
            // Keys the combined list by UUID, and ToDictionary throws on a repeated key, so this
            // also checks each device appears once.
            var devices = Program.ConcatList(null, null).ToDictionary(dev => Program.CharArrayToString(dev.UUID));
            Assert.Equal(new[] { "RX400A", "RX500B", "TX400A", "TX500B" }, devices.Keys.OrderBy(k => k));
            Assert.Equal(IPHManager.DeviceType.IPH400_ENC, devices["TX400A"].deviceType);
            Assert.Equal(IPHManager.DeviceType.IPH500_DEC, devices["RX500B"].deviceType);
            Assert.Equal("RX-B", Program.CharArrayToString(devices["RX500B"].DevName));
            Assert.Equal("127.0.0.5", Program.CharArrayToString(devices["RX500B"].IP));
        }

        [Fact]
        public void VideoSwitchShowsInTheDecodersState()
        {
            IPHManager manager = new IPHManager();
            Assert.True(manager.SwitchVideoChanelMulticast("127.0.0.4", "127.0.0.3", "TX500B", false));
            Assert.Equal("MULTICAST,TX500B", manager.GetVideoSwitchState("127.0.0.4"));
            Assert.Equal("127.0.0.3", app["RX400A"].Video.Host);
            Assert.True(manager.SwitchVideoChanelExternal("127.0.0.4", "rtsp://127.0.0.9/b"));
            Assert.Equal("EXTRTSP,rtsp://127.0.0.9/b", manager.GetVideoSwitchState("127.0.0.4"));
        }

        [Fact]
        public void AnsweredQueriesCloseTheirConnections()
        {
            IPHManager manager = new IPHManager();
            // Counts the process's open descriptors under /proc/self/fd before and after the
            // queries.
            int before = System.IO.Directory.GetFileSystemEntries("/proc/self/fd").Length;
            for (int query = 0; query < 40; query++)
                Assert.NotNull(manager.GetVideoSwitchState("127.0.0.4"));
            // Forty answered queries leaving fewer than 20 new descriptors shows the queries do
            // not each keep their connection.
            Assert.True(System.IO.Directory.GetFileSystemEntries("/proc/self/fd").Length - before < 20);
        }

        [Fact]
        public void AnAnnouncementAfterTheEmptyQueryStillReachesTheProgram()
        {
            Program.MainIph.SendUDPMsg(new byte[0]);
            // Gives the program a second to take the empty datagram before the fixture's
            // announcement changes.
            System.Threading.Thread.Sleep(1000);
            string firmware = app["TX500B"].Firmware;
            app["TX500B"].Firmware = "V9.9";
            try
            {
                Assert.True(App.Until(() => Program.CopyList(Program.Device.DeviceTXlist).Any(dev => Program.CharArrayToString(dev.FirmWare) == "V9.9"), 8000));
            }
            finally
            {
                // Puts the firmware back so later tests in the shared fixture see TX500B as
                // before.
                app["TX500B"].Firmware = firmware;
            }
        }
    }
}
