// Stand-in for the parts of the NetWorkHelper socket library that src/NetWorkHelper lacks: a
// TCP server that accepts clients, raises an event for each packet received, and sends to one
// client; its event arguments; and the types the library's other files name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NetWorkHelper
{
    public enum HeartCheckType
    {
    }

    public class IClient
    {
        public Socket Socket { get; private set; }

        public IClient(Socket socket)
        {
            Socket = socket;
        }
    }

    public class TcpServerReceviceaEventArgs : EventArgs
    {
        public IClient IClient { get; private set; }
        public byte[] Data { get; private set; }

        public TcpServerReceviceaEventArgs(IClient client, byte[] data)
        {
            IClient = client;
            Data = data;
        }
    }

    public class TcpServerClientEventArgs : EventArgs
    {
        public IClient IClient { get; private set; }

        public TcpServerClientEventArgs(IClient client)
        {
            IClient = client;
        }
    }

    public class TcpServerReturnClientCountEventArgs : EventArgs
    {
    }

    public class UdpReceiveDataEventArgs : EventArgs
    {
        public byte[] Buffer { get; private set; }
        public IPEndPoint Remote { get; private set; }

        public UdpReceiveDataEventArgs(byte[] buffer, IPEndPoint remote)
        {
            Buffer = buffer;
            Remote = remote;
        }
    }

    public class TcpServer
    {
        readonly List<IClient> clients = new List<IClient>();
        TcpListener listener;

        public string ServerIp { get; set; }
        public int ServerPort { get; set; }

        /// <summary>
        /// A copy of the connected clients, safe to enumerate while clients come and go.
        /// </summary>
        public List<IClient> ClientSocketList
        {
            get { lock (clients) return clients.ToList(); }
        }

        public event EventHandler<TcpServerReceviceaEventArgs> OnRecevice;
        public event EventHandler<TcpServerReturnClientCountEventArgs> OnReturnClientCount;
        public event EventHandler<TcpServerClientEventArgs> OnOnlineClient;
        public event EventHandler<TcpServerClientEventArgs> OnOfflineClient;

        public void Start()
        {
            listener = new TcpListener(IPAddress.Parse(ServerIp), ServerPort);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void SendData(IClient client, byte[] data)
        {
            try
            {
                client.Socket.Send(data);
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Accept()
        {
            while (true)
            {
                IClient client = new IClient(listener.AcceptSocket());
                lock (clients)
                    clients.Add(client);
                OnOnlineClient?.Invoke(this, new TcpServerClientEventArgs(client));
                OnReturnClientCount?.Invoke(this, new TcpServerReturnClientCountEventArgs());
                new Thread(() => Receive(client)) { IsBackground = true }.Start();
            }
        }

        void Receive(IClient client)
        {
            byte[] buffer = new byte[4096];
            try
            {
                int count;
                while ((count = client.Socket.Receive(buffer)) > 0)
                    OnRecevice?.Invoke(this, new TcpServerReceviceaEventArgs(client, buffer.Take(count).ToArray()));
            }
            catch (SocketException) { }
            client.Socket.Close();
            lock (clients)
                clients.Remove(client);
            OnOfflineClient?.Invoke(this, new TcpServerClientEventArgs(client));
            OnReturnClientCount?.Invoke(this, new TcpServerReturnClientCountEventArgs());
        }
    }
}
