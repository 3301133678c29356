// Stand-in for the AV-over-IP encoders (TX) and decoders (RX) that src/IPH/iphManager.cs finds
// and commands: hardware that can't be had here. Each device listens for requests on
// <ip>:44339, serves a preview image at http://<ip>/platform-image.jpg, announces itself to the
// host every two seconds, and takes the group's "all" commands from 231.255.255.245:44340.
// Run it, and the program, inside a private network namespace with only loopback.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IPH;

namespace DeviceSim
{
    public class Simulator
    {
        static readonly IPAddress group = IPAddress.Parse("231.255.255.245");
        const int devicePort = 44339;
        const int hostPort = 44340;

        public readonly List<Device> Devices = new List<Device>();
        readonly List<IDisposable> open = new List<IDisposable>();
        readonly byte[] preview;
        volatile bool running;

        /// <summary>
        /// Devices from lines of "address type UUID name firmware"; '#' starts a comment.
        /// </summary>
        public Simulator(IEnumerable<string> settings)
        {
            foreach (string line in settings.Select(l => l.Split('#')[0].Trim()).Where(l => l != ""))
            {
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                Devices.Add(new Device(this, f[0], (IPHManager.DeviceType)Enum.Parse(typeof(IPHManager.DeviceType), f[1]), f[2], f[3], f[4]));
            }
            using (Bitmap image = new Bitmap(64, 36))
            using (MemoryStream jpeg = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(Color.SteelBlue);
                image.Save(jpeg, ImageFormat.Jpeg);
                preview = jpeg.ToArray();
            }
        }

        public Device this[string uuid]
        {
            get { return Devices.First(d => d.UUID == uuid); }
        }

        public void Start()
        {
            running = true;
            foreach (Device device in Devices)
            {
                TcpListener requests = Listen(device.IP, devicePort);
                TcpListener http = Listen(device.IP, 80);
                Spawn(() => Serve(requests, client => Converse(device, client)));
                Spawn(() => Serve(http, ServePreview));
            }
            UdpClient groupSocket = new UdpClient();
            groupSocket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            groupSocket.Client.Bind(new IPEndPoint(group, hostPort));
            groupSocket.JoinMulticastGroup(group, IPAddress.Loopback);
            open.Add(groupSocket);
            Spawn(() => ListenToGroup(groupSocket));
            Spawn(Announce);
        }

        public void Stop()
        {
            running = false;
            lock (open)
                foreach (IDisposable item in open)
                    item.Dispose();
        }

        /// <summary>
        /// Sends a device's own message to the host's UDP port, from the device's address.
        /// </summary>
        public void SendToHost(byte[] message, string fromIp)
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(fromIp), 0)))
                udp.Send(message, message.Length, new IPEndPoint(IPAddress.Loopback, hostPort));
        }

        TcpListener Listen(string ip, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(ip), port);
            listener.Start();
            lock (open)
                open.Add(new Stopper(listener.Stop));
            return listener;
        }

        static void Spawn(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        void Serve(TcpListener listener, Action<TcpClient> handle)
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Spawn(() =>
                {
                    using (client)
                    {
                        try
                        {
                            handle(client);
                        }
                        catch (IOException) { }
                        catch (SocketException) { }
                        catch (ObjectDisposedException) { }
                    }
                });
            }
        }

        /// <summary>
        /// Requests on one connection, each answered with a single write.
        /// </summary>
        void Converse(Device device, TcpClient client)
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            client.ReceiveTimeout = 60000;
            while (running)
            {
                byte[] headBytes = Wire.ReadExactly(stream, Wire.HeadSize);
                if (headBytes == null)
                    return;
                IPHManager.iph400MsgHead head = Wire.Struct<IPHManager.iph400MsgHead>(headBytes);
                string name;
                if (!Wire.Names.TryGetValue(head.msgType, out name))
                    return;
                byte[] body = Wire.ReadExactly(stream, Wire.BodyLength(name, head.msgSize));
                if (body == null)
                    return;
                device.Handle(name, head, body, reply => stream.Write(reply, 0, reply.Length));
            }
        }

        void ServePreview(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader request = new StreamReader(stream, Encoding.ASCII);
            while (request.ReadLine() != "")
            {
            }
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: image/jpeg\r\nContent-Length: " + preview.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head.Concat(preview).ToArray(), 0, head.Length + preview.Length);
        }

        void Announce()
        {
            while (running)
            {
                foreach (Device device in Devices)
                {
                    try
                    {
                        SendToHost(device.Announcement(), device.IP);
                    }
                    catch (SocketException) { }
                }
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// The host's group messages: "all" (any case) goes to every device, an address to that
        /// device; the host's own announcements and empty queries are skipped.
        /// </summary>
        void ListenToGroup(UdpClient socket)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (running)
            {
                byte[] data;
                try
                {
                    data = socket.Receive(ref from);
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (data.Length < Wire.HeadSize)
                    continue;
                IPHManager.iph400MsgHead head = Wire.Struct<IPHManager.iph400MsgHead>(data);
                string name;
                if (!Wire.Names.TryGetValue(head.msgType, out name) || name == "DEVICE_DISCOVER" || name == "REC_NOTIFY" || name == "BTUPGRADE_STATUS")
                    continue;
                string dest = Wire.Text(head.destAddr);
                byte[] body = data.Skip(Wire.HeadSize).ToArray();
                foreach (Device device in Devices.Where(d => dest.Equals("all", StringComparison.OrdinalIgnoreCase) || dest == d.IP))
                    device.Handle(name, head, body, reply => { });
            }
        }

        sealed class Stopper : IDisposable
        {
            readonly Action stop;

            public Stopper(Action stop)
            {
                this.stop = stop;
            }

            public void Dispose()
            {
                stop();
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string settings = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt");
            Simulator simulator = new Simulator(File.ReadAllLines(settings));
            simulator.Start();
            foreach (Device device in simulator.Devices)
                Console.WriteLine("{0} {1} {2} {3}", device.IP, device.Type, device.UUID, device.Name);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
