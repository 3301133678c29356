using System.Collections.Generic;
using System.Linq;
using IPH;
using Xunit;

namespace IPH400.Tests
{
    [Collection("devices")]
    public class IPHManagerTests
    {
        readonly Devices devices;

        public IPHManagerTests(Devices devices)
        {
            this.devices = devices;
        }

        [Fact]
        public void DiscoveryReportsEachDeviceWithItsTypeNameAndUuid()
        {
            IPHManager manager = new IPHManager();
            var found = new Dictionary<string, IPHManager.DeviceInfo>();
            manager.GetDevices(info => { lock (found) found[manager.CharArrayToString(info.UUID)] = info; });
            manager.Initialize();
            try
            {
                Assert.True(Devices.Until(() => { lock (found) return found.Count == 4; }));
                IPHManager.DeviceInfo rx = found["RX500B"];
                Assert.Equal(IPHManager.DeviceType.IPH500_DEC, rx.deviceType);
                Assert.Equal("RX-B", manager.CharArrayToString(rx.DevName));
                Assert.Equal("127.0.0.5", manager.CharArrayToString(rx.IP));
                Assert.Equal(new[] { "RX400A", "RX500B", "TX400A", "TX500B" }, found.Keys.OrderBy(k => k));
            }
            finally
            {
                manager.UnInitialize();
            }
        }

        [Fact]
        public void VideoSwitchShowsInTheDecodersState()
        {
            IPHManager manager = new IPHManager();
            Assert.True(manager.SwitchVideoChanelMulticast("127.0.0.4", "127.0.0.3", "TX500B", false));
            Assert.Equal("MULTICAST,TX500B", manager.GetVideoSwitchState("127.0.0.4"));
            Assert.Equal("127.0.0.3", devices["RX400A"].Video.Host);
            Assert.True(manager.SwitchVideoChanelExternal("127.0.0.4", "rtsp://127.0.0.9/b"));
            Assert.Equal("EXTRTSP,rtsp://127.0.0.9/b", manager.GetVideoSwitchState("127.0.0.4"));
        }
    }
}
