/*
 * Plain per-client record holding an id, a client number, an authorization flag, heartbeat data in
 * byte and text form, and an order type.
 */
namespace NetWorkHelper
{
    public class ClientInfo
    {
        public HeartCheckType HeartCheckType;

        public int ClientId { get; set; }
        public string ClientNo { get; set; }
        public bool IsAuthorization { get; set; }
        public  byte[] HeartbeatByte = new byte[] { };
        public string Heartbeat = "";
        public string OrderType = "";
    }
}
