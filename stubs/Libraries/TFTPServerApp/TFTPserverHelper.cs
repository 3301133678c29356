// Stand-in for TFTPServerApp, which installs and configures a TFTP server that runs as a Windows
// service. Install registers the "TFTPServer" service with the service manager's stand-in; no
// file is served.
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;

namespace TFTPServerApp
{
    public class TFTPserverHelper
    {
        public static void Install()
        {
            ServiceController.Register("TFTPServer");
        }

        /// <summary>
        /// Returns true when the configuration changed and a running server must restart; the
        /// stand-in keeps no configuration, so it never changes.
        /// </summary>
        public static bool WriteXmlData()
        {
            return false;
        }

        /// <summary>
        /// This machine's first LAN IPv4 address, or 127.0.0.1 when it has none.
        /// </summary>
        public static string GetLocalIP()
        {
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a.Address));
            return address == null ? "127.0.0.1" : address.Address.ToString();
        }
    }
}
