/*
 * Wraps a UdpClient that listens on one port, joins a multicast group on the local IPv4 interfaces
 * and sends datagrams asynchronously. Start binds the client and begins an asynchronous receive
 * loop; each datagram is handed to OnReceive through OnReceiveData, and the next receive is then
 * started. Stop closes and nulls the client under udpLock, and the receive callback checks for
 * null under the same lock, so the loop stops re-arming once Stop has run. Send before Start
 * throws because UDPclient is still null.
 */
namespace NetWorkHelper
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    /// Socket封装类（Udp）
    /// </summary>
    public class PPUdpClient
    {
        internal UdpClient UDPclient;
        private bool _isListening;
        /// <summary>
        /// Start binds to its port and joins its address as a multicast group, and Send addresses
        /// every datagram to it.
        /// </summary>
        private IPEndPoint _udpEndpoint = new IPEndPoint(IPAddress.Any, 1234);
        /// <summary>
        /// Guards UDPclient between Stop and the receive callback, which run on different threads.
        /// </summary>
        private object udpLock = new object();

        public PPUdpClient()
        {
        }

        /// <summary>
        /// 本地终结点
        /// </summary>
        public IPEndPoint UdpEndpoint
        {
            get
            {
                return this._udpEndpoint;
            }
            set
            {
                // Changing this after Start does not rebind the socket; only later Send calls see
                // the new value.
                this._udpEndpoint = value;
            }
        }

        /// <summary>
        /// 是否活动
        /// </summary>
        public bool IsListening
        {
            get
            {
                return this._isListening;
            }
        }

        /// <summary>
        /// 当UDP收到数据的时候触发事件
        /// </summary>
        public event EventHandler<UdpReceiveDataEventArgs> OnReceive;


        #region udp相关函数
        public void Start()
        {
            // Calling Start while already listening does nothing.
            if (!this._isListening)
            {
                try
                {
                    UDPclient = new UdpClient(_udpEndpoint.Port);
                    // Joins the group on each local IPv4 address; a join that fails on one
                    // interface is ignored, so the others are still tried.
                    foreach (var ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                    {
                        if (ip.AddressFamily == AddressFamily.InterNetwork)
                        {
                            try
                            {
                                UDPclient.JoinMulticastGroup(_udpEndpoint.Address, ip);
                            }
                            catch
                            {

                            }
                        }
                    }
                    UDPclient.BeginReceive(OnReceiveUdpMsg, UDPclient);
                    this._isListening = true;
                }
                catch
                {
                    throw;
                }
            }
        }

        public void Stop()
        {
            lock (udpLock)
            {
                if (this.UDPclient != null)
                {
                    this.UDPclient.Close();
                    this.UDPclient = null;
                    // Clearing the flag lets a later Start create a new client.
                    this._isListening = false;
                }
            }
        }

        /// <summary>
        /// UDP异步发送
        /// </summary>
        /// <param name="buffer">数据</param>
        public void Send(byte[] buffer)
        {
            try
            {
                this.UDPclient.BeginSend(buffer, buffer.Length, this.UdpEndpoint, SendCallback, this.UDPclient);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// UDP异步接收数据
        /// </summary>
        /// <param name="iar">异步接收数据的返回结果</param>
        private void OnReceiveUdpMsg(IAsyncResult iar)
        {
            // EndReceive overwrites this with the sender's address.
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, _udpEndpoint.Port);
            lock (udpLock)
            {
                try
                {
                    // Null means Stop has run, so nothing is read from the closed client.
                    if (this.UDPclient != null)
                    {
                        // A receive error is swallowed here, so one bad datagram does not end the
                        // loop.
                        byte[] buffer = this.UDPclient.EndReceive(iar, ref remote);
                        this.OnReceiveData(new UdpReceiveDataEventArgs(buffer, remote));
                    }
                }
                catch
                {
                }
                finally
                {
                    // Monitor locks are reentrant, so this nested lock on the same object does not
                    // block.
                    lock (udpLock)
                    {
                        if (this.UDPclient != null)
                        {
                            // Re-arms after every completed receive, whether or not it succeeded,
                            // until Stop clears the client.
                            this.UDPclient.BeginReceive(OnReceiveUdpMsg, this.UDPclient);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// udp异步发送回调
        /// </summary>
        /// <param name="result">异步结果对象</param>
        private void SendCallback(IAsyncResult result)
        {
            try
            {
                // The client the send was started on, which Stop may have closed since.
                ((UdpClient)result.AsyncState).EndSend(result);
            }
            catch (Exception)
            {
                // A failed or cancelled send ends here: thrown on this pool thread, it would end
                // the process.
            }
        }
        #endregion


        /// <summary>
        /// 引发OnReceive事件
        /// </summary>
        /// <param name="e">The <see cref="UdpReceiveDataEventArgs"/> instance containing the event data.</param>
        protected virtual void OnReceiveData(UdpReceiveDataEventArgs e)
        {
            if (OnReceive != null)
            {
                // Handlers run on the receive callback thread while udpLock is held, so Stop waits
                // until they return.
                OnReceive(this, e);
            }
        }
    }
}
