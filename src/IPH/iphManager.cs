using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;

using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

using System.Threading;
using System.Threading.Tasks;

using System.Security.Cryptography;
using System.Drawing;

using System.Linq;                     //使用Linq语句方便取数据长度
namespace IPH
{

    public class IPHManager
    {
        #region Variable
        /// <summary>
        /// Message-type codes written into iph400MsgHead.msgType. The receive paths compare
        /// incoming headers against these same values, so each code must match what the devices
        /// use. A query and its reply share one code: GetVideoSwitchState, for instance, sends
        /// MSG_TYPE_GET_SWH_CHN and accepts only a reply whose msgType is also
        /// MSG_TYPE_GET_SWH_CHN, returning null for anything else.
        /// </summary>
        private static short MSG_TYPE_DEVICE_DISCOVER = 0x01;
        private static short MSG_TYPE_SYNC_TIME = 0x02;
        /// <summary>
        /// Sent by Recoding with a RecordMgr body; CheckRecoding asks for the state under
        /// MSG_TYPE_RECORD_STATU instead.
        /// </summary>
        private static short MSG_TYPE_RECORD_MGR = 0x03;
        /// <summary>
        /// Shared by every video and audio routing call (unicast, multicast, external RTSP). The
        /// body's rtpType and swType fields, not the message code, tell the device which kind of
        /// switch is meant.
        /// </summary>
        private static short MSG_TYPE_SWITCH_CHANNEL = 0x04;
        private static short MSG_TYPE_GET_SWH_CHN = 0x05;
        private static short MSG_TYPE_SET_SRL_CFG = 0x06;
        private static short MSG_TYPE_GET_SRL_CFG = 0x07;
        private static short MSG_TYPE_SEBD_SRL_DATA = 0x08;
        /// <summary>
        /// MSG_TYPE_SET_SRL_SWH carries every RS232 routing change: the TX-side mode setters and
        /// the channel switches alike. The mode is told apart only by the switchType field at the
        /// start of the body.
        /// </summary>
        private static short MSG_TYPE_SET_SRL_SWH = 0x0C;
        private static short MSG_TYPE_GET_SRL_SWH = 0x0D;

        /// <summary>
        /// The IR set mirrors the serial set: MSG_TYPE_SET_IR_SWH is shared by all IR mode changes,
        /// and the body's switchType picks unicast, multicast or broadcast.
        /// </summary>
        private static short MSG_TYPE_SET_IR_CFG = 0x09;
        private static short MSG_TYPE_GET_IR_CFG = 0x0A;
        private static short MSG_TYPE_SEBD_IR_DATA = 0x0B;
        private static short MSG_TYPE_SET_IR_SWH = 0x0E;
        private static short MSG_TYPE_GET_IR_SWH = 0x0F;

        /// <summary>
        /// Network settings travel in a NetConfig body in both directions: SetNetWorkConfig sends
        /// the caller's struct, GetNetWorkConfig decodes the reply into one.
        /// </summary>
        private static short MSG_TYPE_SET_NET_CFG = 0x10;
        private static short MSG_TYPE_GET_NET_CFG = 0x11;
        private static short MSG_TYPE_TIME_OSD = 0x12;
        private static short MSG_TYPE_STORE_FORMAT = 0x13;
        private static short MSG_TYPE_SET_RECORD_TYPE = 0x14;
        private static short MSG_TYPE_GET_RECORD_TYPE = 0x15;
        private static short MSG_TYPE_RECORD_LIST = 0x16;
        /// <summary>
        /// Factory reset and reboot go either by TCP to one device, with no reply read, or by UDP
        /// multicast with destAddr set to "all".
        /// </summary>
        private static short MSG_TYPE_FACTORY_RESET = 0x17;
        private static short MSG_TYPE_REBOOT = 0x18;
        private static short MSG_TYPE_SET_RX_MAUDIO = 0x19;
        private static short MSG_TYPE_GET_RX_MAUDIO = 0x1A;

        private static short MSG_TYPE_SET_RX_HDMIINFO = 0x1B;
        private static short MSG_TYPE_GET_RX_HDMIINFO = 0x1C;
        /// <summary>
        /// The CLR_* codes undo a routing. RS232Disconnect and IRDisconnect send them as
        /// header-only messages, while the video and audio clears append an AVSwitchDevice body.
        /// </summary>
        private static short MSG_TYPE_CLR_SRL_SWH = 0x1D;
        private static short MSG_TYPE_CLR_IR_SWH = 0x1E;
        private static short MSG_TYPE_CLR_RXV_SWH = 0x1F;

        private static short MSG_TYPE_CLR_RXA_SWH = 0x20;
        private static short MSG_TYPE_RECORD_DELETE = 0x21;
        private static short MSG_TYPE_RECORD_STATU = 0x22;
        private static short MSG_TYPE_INFOOSD = 0x24;

        /// <summary>
        /// Never sent by this class; it only arrives on the UDP listener, which decodes a
        /// RecoredNotify body and passes it to the recording-status callback.
        /// </summary>
        private static short MSG_TYPE_REC_NOTIFY = 0x25;

        /// <summary>
        /// Only asks the device to prepare a preview and waits for its ask_flag; the JPEG itself is
        /// then fetched over HTTP by GetImageStream.
        /// </summary>
        private static short MSG_TYPE_GET_IMAGE = 0x27;
        private static short MSG_TYPE_SET_AUDIO_TRANS = 0x28;
        private static short MSG_TYPE_GET_AUDIO_TRANS = 0x29;
        private static short MSG_TYPE_HDMI_PARAM = 0x2A;
        private static short MSG_TYPE_SET_E_VENC_BITRATE = 0x30;
        private static short MSG_TYPE_GET_E_VENC_BITRATE = 0x31;

        /// <summary>
        /// Batch upgrade starts by UDP multicast from BatchUprade, and progress returns on the UDP
        /// listener as MSG_TYPE_BTUPGRADE_STATUS messages carrying an UpgradeStatus body.
        /// </summary>
        private static short MSG_TYPE_BATCH_UPGRADE = 0x32;
        private static short MSG_TYPE_BTUPGRADE_STATUS = 0x33;
        /// <summary>
        /// Decoder-side bitrate codes, separate from the encoder-side 0x30 and 0x31 pair, though
        /// both sides use the same BitRate body.
        /// </summary>
        private static short MSG_TYPE_SET_D_VENC_BITRATE = 0x34;
        private static short MSG_TYPE_GET_D_VENC_BITRATE = 0x35;
        private static short MSG_TYPE_SET_SERIAL = 0x36;
        /// <summary>
        /// Sent by SetWallSplit and ReSetWallSplit with a WallSplit body; an all-zero region is
        /// what ReSetWallSplit sends.
        /// </summary>
        private static short MSG_TYPE_SET_WALL = 0x37;
        private static short MSG_TYPE_GET_E_SIGNAL_RESOLUTION = 0x38;
        private static short MSG_TYPE_SET_VIDEO_TIMEOUT = 0x39;
        private static short MSG_TYPE_SET_DVIMODE = 0x40;
        private static short MSG_TYPE_GET_DVIMODE = 0x41;

        private static short MSG_TYPE_SET_AUDIOMODE = 0x42;
        private static short MSG_TYPE_GET_AUDIOMODE = 0x43;
        /// <summary>
        /// Used by VideoDisconnectExt to clear a route set through SwitchVideoChanelExternal,
        /// whereas VideoDisconnect uses MSG_TYPE_CLR_RXV_SWH for unicast and multicast routes.
        /// </summary>
        private static short MSG_TYPE_CLR_RXV_SWH_EXT = 0x44;

        /// <summary>
        /// Shared UDP socket bound to port 44340 and joined to the group. SetUDP creates it,
        /// StopUDP closes and nulls it, and only the receiver thread reads from it; multicast sends
        /// use separate short-lived clients.
        /// </summary>
        internal UdpClient UDPclient;
        /// <summary>
        /// Loop flag for receiveUdpMsg. StopUDP clears it before aborting the thread, so the loop
        /// condition fails on its next check too.
        /// </summary>
        bool receiveStart;
        /// <summary>
        /// Thread running receiveUdpMsg; SetUDP aborts a running one and replaces it on every call.
        /// </summary>
        Thread UDPreceive;
        /// <summary>
        /// Notification callbacks, called on the UDP receiver thread rather than the caller's. Each
        /// stays null until its registration method runs, and while null the matching notices are
        /// decoded and then dropped.
        /// </summary>
        GetDeviceCallBack getDeviceCallBack;
        GetRecordStatusCallBack getRecordStatusCallBack;
        GetUpgradeStatusCallBack getUpgradeStatusCallBack;

        /// <summary>
        /// Long-lived TCP socket for RS232 traffic, opened by StarSendAndReceiveRS232. SendRS232
        /// writes on it while ReceiveRS232 reads from it on Rs232Receive at the same time.
        /// </summary>
        internal System.Net.Sockets.Socket clientRs232;
        System.Threading.Thread Rs232Receive;
        /// <summary>
        /// Called from the RS232 reader thread with the payload and the peer's address text. It is
        /// invoked inside a try with no null check, so while unset every message is dropped.
        /// </summary>
        GetRS232MsgCallBack getRS232MsgCallBack;


        /// <summary>
        /// Same arrangement as the RS232 fields, for IR data: one socket, one reader thread, one
        /// callback.
        /// </summary>
        internal System.Net.Sockets.Socket clientIR;
        System.Threading.Thread IRReceive;
        /// <summary>
        /// Called from the IR reader thread; its ip argument is the destAddr text of the incoming
        /// header, not the socket's remote address.
        /// </summary>
        GetIRMsgCallBack getIRMsgCallBack;
        #endregion

        #region Delegate
        /// <summary>
        /// 设备发现回调
        /// </summary>
        public delegate void GetDeviceCallBack(DeviceInfo device);
        /// <summary>
        /// IR信息回调
        /// </summary>
        public delegate void GetIRMsgCallBack(byte[] msg, string ip);
        /// <summary>
        /// RS232信息回调
        /// </summary>
        public delegate void GetRS232MsgCallBack(byte[] msg, string ip);
        /// <summary>
        /// 录制状态回调
        /// </summary>
        public delegate void GetRecordStatusCallBack(RecoredNotify recordstatus);
        /// <summary>
        /// 升级进度回调
        /// </summary>
        public delegate void GetUpgradeStatusCallBack(UpgradeStatus status);
        #endregion

        #region Struct
        /// <summary>
        /// Fixed header in front of every message in both directions. With Pack = 1 and char arrays
        /// marshaled as one byte each, it is 2+2+4+4 = 12 bytes of numbers plus 20+33+15 = 68 bytes
        /// of text, 80 in all. That is why replies are sliced at offset 80 throughout the class and
        /// why the UDP listener needs more than 80 bytes before it reads a body.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct iph400MsgHead
        {
            /// <summary>
            /// One of the MSG_TYPE_* codes. Replies echo the request's code, and every parser
            /// rejects a reply whose code differs.
            /// </summary>
            public short msgType;      //消息类型
            /// <summary>
            /// Written as 0 by every request builder in this class and never read on replies.
            /// </summary>
            public short subMsgType;     //消息子类型

            /// <summary>
            /// Request builders put only the body size here, for example 24 for an RtcTime body of
            /// six ints, or 0 for header-only requests. For RS232 and IR data it is 16 plus the
            /// payload length, not the full marshaled body.
            /// </summary>
            public int msgSize;      //消息大小，一般为帧头大小+ 帧数据大小
            /// <summary>
            /// Sent as 0 by every request except GetRxAnalogAudioState, which sends 1. In replies
            /// it is the status that sendTcpMsgWaitBack returns, and callers count 0 as success and
            /// anything else as failure.
            /// </summary>
            public int ask_flag;       //应答标志

            /// <summary>
            /// Holds the target IP text, or "all" / "ALL" for multicast requests. The 20-char array
            /// is zero-padded after the text, and a longer string makes the CopyTo that fills it
            /// throw.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] destAddr;   //目的地址
            /// <summary>
            /// 32 lowercase hex characters from GetSSID plus one trailing zero. CheckSSID
            /// recomputes it from timeStamp to validate a received header.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public char[] ssid;   //验证SSID
            /// <summary>
            /// Fourteen digits in yyyyMMddHHmmss form from the local clock plus a trailing zero.
            /// Apart from the fixed suffix, it is the only input to the SSID hash.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public char[] timeStamp;   //时间戳
        }
        /// <summary>
        /// 设备类型
        /// </summary>
        public enum DeviceType : int
        {
            /// <summary>
            /// 编码器
            /// </summary>
            IPH400_ENC = 0x00,
            /// <summary>
            /// 解码器
            /// </summary>
            IPH400_DEC,
            /// <summary>
            /// 5系列编码器
            /// </summary>
            IPH500_ENC,
            /// <summary>
            /// 5系列解码器
            /// </summary>
            IPH500_DEC,
            /// <summary>
            /// 平台
            /// </summary>
            IPH400_PLAT = 0xff,
        }
        /// <summary>
        /// 设备信息描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DeviceInfo
        {
            /// <summary>
            /// IP地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] IP;
            /// <summary>
            /// 主码流信息
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public char[] MainRtsp;
            /// <summary>
            /// 辅码流信息
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public char[] AuxRtsp;
            /// <summary>
            /// 设备类型
            /// </summary>
            public DeviceType deviceType;
            /// <summary>
            /// 设备UUID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] UUID;
            /// <summary>
            /// 设备名字
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public char[] DevName;
            /// <summary>
            /// 固件版本信息
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public char[] FirmWare;
            /// <summary>
            /// 输出的音视频信息
            /// </summary>
            public IPH400AVinfo AVinfo;
        }
        /// <summary>
        /// 设备码率描述结构体
        /// </summary>
        public struct IPH400AVinfo
        {
            /// <summary>
            /// 输出视频宽度
            /// </summary>
            public int Vwidth;
            /// <summary>
            /// 输出视频高度
            /// </summary>
            public int Vheight;
            /// <summary>
            /// 输出视频帧率
            /// </summary>
            public int VfrmRate;
            /// <summary>
            /// 输出音频采样率
            /// </summary>
            public int AsimpleRate;
        }
        /// <summary>
        /// 单播转换信息描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AVSwitchDevice
        {
            /// <summary>
            /// 传输类型
            /// </summary>
            public RtpType rtpType;
            /// <summary>
            /// 切换类型，视频切换还是音频切换
            /// </summary>
            public byte swType;
            /// <summary>
            /// RX的切换通道
            /// </summary>
            public Int32 chanel;

            /// <summary>
            /// 视频音频联动
            /// </summary>
            public byte audioFollow;
            /// <summary>
            /// 切换发送端服务的目标UUID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] destUUID;
            /// <summary>
            /// 切换发送端服务的目标IP
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] destHost;
        }
        /// <summary>
        /// 切换矩阵描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AVSwitchDeviceExternal
        {
            /// <summary>
            /// 传输类型
            /// </summary>
            public RtpType rtpType;
            /// <summary>
            /// 切换类型，视频切换还是音频切换
            /// </summary>
            public byte swType;
            /// <summary>
            /// RX的切换通道
            /// </summary>
            public Int32 chanel;

            /// <summary>
            /// 视频音频联动
            /// </summary>
            public byte audioFollow;
            /// <summary>
            /// 设备外部服务提供地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public char[] destExternal;
        }
        /// <summary>
        /// 传输类型
        /// </summary>
        public enum RtpType : int
        {
            /// <summary>
            /// 未定义类型
            /// </summary>
            RTP_UNDEFINE = 0,
            /// <summary>
            /// 单播
            /// </summary>
            RTP_UNICAST,
            /// <summary>
            /// 组播
            /// </summary>
            RTP_MULTICAST,
            /// <summary>
            /// 外部RTSP
            /// </summary>
            RTP_OUTUNICAST,
        }
        /// <summary>
        /// 组播信息描述结构体
        /// </summary>
        public struct RtpInfo
        {
            /// <summary>
            /// 传输类型，单播还是组播
            /// </summary>
            public RtpType rtpType;
            /// <summary>
            /// 组播发送地址，如果是单播不需要设置
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] MulticastAddr;
            /// <summary>
            /// 组播发送端口
            /// </summary>
            public int MulticastPort;
        }
        /// <summary>
        /// 组播信息描述结构体
        /// </summary>
        public struct MulticastInfo
        {
            /// <summary>
            /// 传输类型，设置发送还是接收
            /// </summary>
            public SwitchType switchType;
            /// <summary>
            /// 组播发送地址，如果是单播不需要设置
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] MulticastAddr;
            /// <summary>
            /// 组播发送端口
            /// </summary>
            public int MulticastPort;
        }
        /// <summary>
        /// RS232数据发送描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RS232Send
        {
            /// <summary>
            /// 控制源
            /// </summary>
            public CtrlSite_em CtrlSite;
            /// <summary>
            /// 目的UUID地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] destUuid;
            /// <summary>
            /// 发送数据
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 400)]
            public byte[] szBuffer;
        }
        /// <summary>
        /// 控制源
        /// </summary>
        public enum CtrlSite_em : int
        {
            /// <summary>
            /// 设备
            /// </summary>
            IPH400_DEV_CTRL = 0x00,
            /// <summary>
            /// 平台
            /// </summary>
            IPH400_PLAT_CTRL = 0x01,
        }
        /// <summary>
        /// 同步时间结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RtcTime
        {
            /// <summary>
            /// RecorrectTime and RecorrectTimeAll fill these six ints from the UTC conversion of
            /// the local clock, while the header timestamp of the same message stays in local time.
            /// </summary>
            public int year;
            public int month;
            public int day;
            public int hour;
            public int minute;
            public int second;
        }
        /// <summary>
        /// 录制控制结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RecordMgr
        {
            /// <summary>
            /// Recoding writes 0 when asked to start and 1 when asked to stop. CheckRecoding sends
            /// 0 and returns whatever int the device puts here, unchanged.
            /// </summary>
            public int u8Mgr;
        }
        /// <summary>
        /// 录制类型结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RecordType
        {
            /// <summary>
            /// GetRecordType sends 0 here and returns the reply's struct boxed; SetRecordType sends
            /// the caller's value unchanged.
            /// </summary>
            public int recodeType;
        }
        /// <summary>
        /// 录制状态结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RecoredNotify
        {
            /// <summary>
            /// Identifies the device a recording notice is about; these notices arrive only through
            /// the UDP listener.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] Uuid;
            /// <summary>
            /// Recording state in the same RecordMgr shape that Recoding sends.
            /// </summary>
            public RecordMgr recordMgr;
        }    
        /// <summary>
        /// 硬盘格式化结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct storeFormat
        {
            /// <summary>
            /// StoreFormat always sends 0 here.
            /// </summary>
            public byte format;
        }
        /// <summary>
        /// 录制文件结构体
        /// </summary>
        public struct RecordFile
        {
            /// <summary>
            /// An empty name (first char zero) marks the end of the valid entries in a page, and
            /// sendTcpMsgGetFileList stops copying a page at the first such entry.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public char[] Name;
            /// <summary>
            /// Stored as the ints the device sends; nothing in this class converts or compares
            /// them.
            /// </summary>
            public int beginDateTime;
            public int endDateTime;
            public Int64 Size;
        }
        /// <summary>
        /// 服务器响应录制文件列表结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ResponseRecordList
        {
            /// <summary>
            /// Total number of matching files across all pages; the page loop stops once Total
            /// &lt;= (CurPage + 1) * 7.
            /// </summary>
            public byte Total;
            public byte CurPage;
            public byte BegianNum;
            public byte EndNum;
            /// <summary>
            /// Seven slots per page, the same 7 that appears in the page loop's end test.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public RecordFile[] file;
        }
        /// <summary>
        /// 请求录制文件列表结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RequestRecordList
        {
            /// <summary>
            /// Keyword filter. GetRecordList copies the caller's keyword into these 10 chars, so a
            /// keyword longer than 10 characters makes CopyTo throw before anything is sent.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public char[] NameKey;
            /// <summary>
            /// Filled straight from GetRecordList's arguments without conversion.
            /// </summary>
            public int beginDateTime;
            public int endDateTime;
        }
        /// <summary>
        /// 时间OSD开关结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TimeOsdEnable
        {
            /// <summary>
            /// SetOSDstatus writes 0 when the caller passes true and 1 when it passes false.
            /// </summary>
            public int osdenable;
        }
        /// <summary>
        /// 信息OSD开关结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InfoOsdEnable
        {
            /// <summary>
            /// SetInfoOSDstatus writes 1 for true and 0 for false, the opposite mapping to
            /// TimeOsdEnable.
            /// </summary>
            public int enable;
        }
        /// <summary>
        /// 模拟音频开关结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RXanalogAudio
        {
            /// <summary>
            /// SetRxAnalogAudioState writes 1 to enable and 0 to disable; GetRxAnalogAudioState
            /// returns the device's value in this field.
            /// </summary>
            public int enable;
        }
        /// <summary>
        /// 屏幕分割描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WallSplit
        {
            /// <summary>
            /// x标
            /// </summary>
            public int start_x;
            /// <summary>
            /// y标
            /// </summary>
            public int start_y;
            /// <summary>
            /// 分割窗格的宽度
            /// </summary>
            public int width;
            /// <summary>
            /// 分割窗格的高度
            /// </summary>
            public int height;
        }
        /// <summary>
        /// SWITCH类型
        /// </summary>
        public enum SwitchType : int
        {
            /// <summary>
            /// 单播模式
            /// </summary>
            SWH_UNICAST=0,
            /// <summary>
            /// 组播模式
            /// </summary>
            SWH_MULTICAST,
            /// <summary>
            /// 广播模式
            /// </summary>
            SWH_BROADCAST,
        }
        /// <summary>
        /// RS232切换描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SwitchRS232uni
        {
            /// <summary>
            /// Fills the first four bytes of the body. GetRS232SwitchInf reads the low byte of
            /// those four (0, 1 or 2) to choose which layout to decode.
            /// </summary>
            public SwitchType switchType;
            /// <summary>
            /// 目的UUID地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] destUuid;
        }
        /// <summary>
        /// RS232切换描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SwitchRS232multi
        {
            /// <summary>
            /// Also used for unicast and broadcast settings with an empty address and port 0, so
            /// this one body shape serves all three modes.
            /// </summary>
            public SwitchType switchType;
            /// <summary>
            ///组播地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] multicastAddr;
            /// <summary>
            ///组播端口
            /// </summary>
            public int multicastPort;
        }
        /// <summary>
        /// IR数据发送描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IRSend
        {
            /// <summary>
            /// 控制源
            /// </summary>
            public CtrlSite_em CtrlSite;
            /// <summary>
            /// 目的UUID地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] destUuid;
            /// <summary>
            /// 发送数据
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public char[] irKeycode;
        }
        /// <summary>
        /// IR切换描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SwitchIRuni
        {
            /// <summary>
            /// Same role as in the RS232 variant: GetIRSwitchInf chooses between this layout and
            /// SwitchIRmulti by the low byte of this field.
            /// </summary>
            public SwitchType switchType;
            /// <summary>
            /// 目的UUID地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] destUuid;
        }
        /// <summary>
        /// IR切换描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SwitchIRmulti
        {
            /// <summary>
            /// SetTXUnicastIR and SwitchIRChanelBoradcast also send this shape, with an empty
            /// address and port 0.
            /// </summary>
            public SwitchType switchType;
            /// <summary>
            ///组播地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] multicastAddr;
            /// <summary>
            ///组播端口
            /// </summary>
            public int multicastPort;
        }
        /// <summary>
        /// 网络配置信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NetConfig
        {
            /// <summary>
            /// 1-静态 2-DHCP 
            /// </summary>
            public int netMode;
            /// <summary>
            /// IP地址
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] ip;
            /// <summary>
            /// 子网掩码
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] subNetMask;
            /// <summary>
            /// 默认网关
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] GateWay;
            /// <summary>
            /// 设备名字
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public char[] HostName;
        }
        /// <summary>
        /// RS232配置信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RS232Config
        {
            /// <summary>
            /// 数据位[5-8]
            /// </summary>
            public Byte databit;
            /// <summary>
            /// 停止位[0-1]
            /// </summary>
            public Byte stopbit;
            /// <summary>
            /// 校验位[0-3]
            /// </summary>
            public int parity;
            /// <summary>
            /// 波特率
            /// </summary>
            public int baudrate;
        }
        /// <summary>
        /// RXHDMI输出信息描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RxHDMIinfo
        {
            /// <summary>
            /// 分辨率
            /// </summary>
            public HDMIResolution Resolution;
            /// <summary>
            /// 图像模式
            /// </summary>
            public HDMIVdieoMode VideoMode;
            /// <summary>
            /// 色深模式
            /// </summary>
            public HDMIDeepColor DeepColor;
        }
        /// <summary>
        /// HDMI分辨率
        /// </summary>
        public enum HDMIResolution : int
        {
            /// <summary>
            /// -1 is a "not set" value outside the real codes; every member is sent to the device
            /// as its plain int value.
            /// </summary>
            HDMI_RES_UNDEFINED = -1,
            HDMI_1080P_25 = 0x00,
            HDMI_1080P_30 = 0x01,
            HDMI_1080P_50 = 0x02,
            HDMI_1080P_60 = 0x03,
            HDMI_720P_50 = 0x04,
            HDMI_720P_60 = 0x05,
            HDMI_1080I_50 = 0x06,
            HDMI_1080I_60 = 0x07,
            HDMI_4K_30 = 0x08,
            HDMI_4K_60 = 0x09,
        }
        /// <summary>
        /// 图像模式
        /// </summary>
        public enum HDMIVdieoMode : int
        {
            HDMI_VIDEO_MODE_UNDEFINED = -1,
            HDMI_VIDEO_MODE_RGB444 = 0x00,
            HDMI_VIDEO_MODE_YCBCR422 = 0x01,
            HDMI_VIDEO_MODE_YCBCR444 = 0x02,
        }
        /// <summary>
        /// 色深模式
        /// </summary>
        public enum HDMIDeepColor : int
        {
            HDMI_DEEP_COLOR_UNDEFINED = -1,
            HDMI_DEEP_COLOR_24BIT = 0x00,
            HDMI_DEEP_COLOR_30BIT = 0x01,
            HDMI_DEEP_COLOR_36BIT = 0x02,
            /// <summary>
            /// 0xff is sent as 255, apart from the 0-2 run of real colour depths.
            /// </summary>
            HDMI_DEEP_COLOR_OFF = 0xff,
        }
        /// <summary>
        /// 音频格式
        /// </summary>
        public enum PayLoadType : int
        {
            /// <summary>
            /// Audio format values on the wire; the enum's int is marshaled directly as the only
            /// field of AudioTransType.
            /// </summary>
            AAC = 2,
            PCM = 3,
        }
        /// <summary>
        /// 音频格式
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AudioTransType
        {
            public PayLoadType type;
        }
        /// <summary>
        /// 码率设置
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BitRate
        {
            /// <summary>
            /// 通道号
            /// </summary>
            public int Chn;
            /// <summary>
            /// 码率
            /// </summary>
            public int Bitrate;
        }
        /// <summary>
        /// 设备升级类型
        /// </summary>
        public enum BatchUpgStatus : int
        {
            /// <summary>
            /// Values reported in UpgradeStatus notices; UNDEFINE (0xFF) lies outside the 0-2
            /// sequence of progress states.
            /// </summary>
            UPGRADING_em = 0,
            UPGRADFAIL_em,
            UPGRADSUCC_em,
            UNDEFINE = 0xFF,
        }
        /// <summary>
        /// 升级结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Batch_Upgrade
        {
            /// <summary>
            /// BatchUprade puts the caller-supplied local IP here, after checking that it parses.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] szHost;
            public DeviceType devtype;
            /// <summary>
            /// Upgrade file name, at most 56 characters, or BatchUprade's CopyTo throws.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public char[] UpgradeFile;
        }
        /// <summary>
        /// 升级进度结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct UpgradeStatus
        {
            /// <summary>
            /// Progress state decoded from the UDP notice and passed to the upgrade callback
            /// together with the device UUID.
            /// </summary>
            public BatchUpgStatus status;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] UUID;
        }

        /// <summary>
        /// HDMI输出图像参数配置
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HDMIParam
        {
            /// <summary>
            /// Selects the operation under the shared MSG_TYPE_HDMI_PARAM code: SetHDMIparam sends
            /// 0 with the four values, and GetHDMIparam sends 1 with zeros and decodes the reply.
            /// </summary>
            public byte SetGet;
            /// <summary>
            /// 亮度 [0-255]
            /// </summary>
            public int Luminance;
            /// <summary>
            /// 对比度 [0-255]
            /// </summary>
            public int Contrast;
            /// <summary>
            /// 色调  [0-255]
            /// </summary>
            public int Hue;
            /// <summary>
            /// 色彩饱和度[0-255]
            /// </summary>
            public int Saturation;
        }
        /// <summary>
        /// 显示图片的序列
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ImageSerial
        {
            /// <summary>
            /// 1-显示  0-隐藏
            /// </summary>
            public byte Flag;
            /// <summary>
            /// 显示序列号
            /// </summary>
            public int Serial;
        }
        /// <summary>
        /// RX视频超时时间结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VideoTimeOut
        {
            /// <summary>
            /// Sent as the enum's int, which is the number of seconds.
            /// </summary>
            public vTimeout timeout;
        }
        /// <summary>
        /// 视频超时时间
        /// </summary>
        public enum vTimeout : int
        {
            /// <summary>
            /// Each value equals the timeout in seconds; Never is sent as 0.
            /// </summary>
            Seconds_3 = 3,
            Seconds_5 = 5,
            Seconds_10 = 10,
            Seconds_20 = 20,
            Seconds_30 =30,
            Seconds_60 = 60,
            Never = 0,
        }
        /// <summary>
        /// DVI模式结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DVIMode
        {
            /// <summary>
            /// 0-hdmi 1-dvi
            /// </summary>
            public int status;
        }
        /// <summary>
        /// RX音频输出配置
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AudioMode
        {
            /// <summary>
            /// 0-mute所有音频 1-HDMI+音频接口 2-HDMI+SPDIF接口 
            /// </summary>
            public int status;
        }
        /// <summary>
        /// 发送端视频输出信息描述结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TxSignalResolution
        {
            /// <summary>
            /// Decoded from the GetTxInputResolution reply and returned boxed.
            /// </summary>
            public int width;
            public int height;
        }
        /// <summary>
        /// 删除录制文件结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DeleteFile
        {
            /// <summary>
            /// DeleteRecordFile copies the name here; a name longer than 56 characters makes CopyTo
            /// throw.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
            public char[] FileName;
        }
        #endregion

        #region Function
        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize ()
        {
            // Starts the UDP socket and listener thread. Calling it again reuses an existing
            // socket but aborts and replaces the thread.
            SetUDP();
        }
        /// <summary>
        /// 反初始化
        /// </summary>
        public void UnInitialize ()
        {
            // Stops the listener and releases the socket, after which Initialize can rebuild both
            // from scratch.
            StopUDP();
        }
        /// <summary>
        /// 设置UDP收发
        /// </summary>
        private void SetUDP ()
        {
            // Socket creation and the group joins happen only when no socket exists; otherwise the
            // method goes straight to restarting the thread.
            if (UDPclient==null)
            {
                try
                {
                    // Binding port 44340 on all addresses lets this socket receive what devices
                    // send to the group on that port. If the port is taken, the outer catch
                    // returns, UDPclient stays null and no listener starts.
                    UDPclient = new UdpClient(new IPEndPoint(IPAddress.Any, 44340));

                    // Joining once per local IPv4 address makes group traffic arrive on every
                    // network card, not just the default route.
                    IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                    for (int i = 0; i < addressList.Length; i++)
                    {

                        if (addressList[i].AddressFamily == AddressFamily.InterNetwork)
                        {
                            try
                            {
                                // A failure on one interface is ignored so the remaining
                                // interfaces still get joined.
                                UDPclient.JoinMulticastGroup(IPAddress.Parse("231.255.255.245"), addressList[i]);
                            }
                            catch
                            {

                            }

                        }
                    }
                }
                catch
                {
                    // Returns without starting a receiver; a later Initialize tries again if
                    // UDPclient is still null.
                    return;
                }
            }
            try
            {
                // A receiver that is still running is aborted first, so two loops never read the
                // same socket.
                if (UDPreceive != null && UDPreceive.ThreadState == ThreadState.Running)
                    UDPreceive.Abort();
                // The socket is passed as the thread argument, so the loop keeps its own reference
                // even if UDPclient is later reassigned or nulled.
                UDPreceive = new Thread(receiveUdpMsg);
                UDPreceive.SetApartmentState(ApartmentState.STA);
                // Background, so the listener does not keep the process alive at exit.
                UDPreceive.IsBackground = true;
                // Set before Start so the loop's first check already sees true.
                receiveStart = true;
                //此处将全局变量的udpclient赋给线程启动函数的obj
                UDPreceive.Start(UDPclient);
            }
            catch
            {

            }            
        }
        /// <summary>
        /// 停止UDP收发
        /// </summary>
        private void StopUDP ()
        {
            // Acts only if a listener was ever started. The flag is cleared before the abort, so
            // the loop condition also fails.
            if (UDPreceive != null)
            {
                try
                {
                    receiveStart = false;
                    UDPreceive.Abort();
                    UDPclient.Close();
                    // Nulling the field makes the next SetUDP bind a fresh socket and rejoin the
                    // group.
                    UDPclient = null;

                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// 接收UDP数据
        /// </summary>
        /// <param name="obj"></param>
        private void receiveUdpMsg(object obj)
        {
            //首先将线程启动参数赋给udpclient
            var udpclient = obj as UdpClient;
            // Receive overwrites this with each sender's address; the initial value only fixes the
            // address family.
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Any, 44340);
            while (receiveStart)
            {
                try
                {
                    // Non-blocking check: when nothing is queued the loop sleeps 10 ms instead of
                    // blocking in Receive, so clearing receiveStart is noticed within about that
                    // interval.
                    if (udpclient.Available == 0 && !udpclient.Client.Poll(0, SelectMode.SelectRead))
                    {
                        System.Threading.Thread.Sleep(10);
                        continue;
                    }
                }
                catch
                {
                    // A socket error here, for example after the socket is closed, is treated like
                    // an empty queue.
                    System.Threading.Thread.Sleep(10);
                    continue;
                }
                Byte[] recvBytes;
                try
                {
                    // Each call returns one whole datagram and records the sender in endpoint.
                    recvBytes = udpclient.Receive(ref endpoint);
                }
                catch
                {
                    System.Threading.Thread.Sleep(10);
                    continue;
                }
                // Only datagrams longer than the 80-byte header are parsed, so header-only
                // messages such as this class's own reboot or factory-reset broadcasts are
                // skipped.
                if (recvBytes != null && recvBytes.Length > 80)
                {
                    iph400MsgHead head = new iph400MsgHead();
                    // Takes exactly the header's marshaled size, 80 bytes, from the front of the
                    // datagram.
                    byte[] headdata = recvBytes.Skip(0).Take(Marshal.SizeOf(head.GetType())).ToArray();
                    head = (iph400MsgHead)BytesToStruct(headdata, head.GetType());
                    // A datagram whose ssid does not equal the hash of its own timestamp is
                    // dropped without any callback.
                    if (!CheckSSID(head))
                        continue;
                    if (head.msgType == MSG_TYPE_DEVICE_DISCOVER)
                    {
                        // Body is everything after the 80-byte header, decoded as a DeviceInfo
                        // announcement.
                        byte[] structdata = recvBytes.Skip(Marshal.SizeOf(head.GetType())).Take(recvBytes.Length - Marshal.SizeOf(head.GetType())).ToArray();
                        DeviceInfo info = new DeviceInfo();
                        info = (DeviceInfo)BytesToStruct(structdata, info.GetType());
                        // The callback runs on this receiver thread, so a slow handler delays
                        // processing of the next datagram.
                        if (getDeviceCallBack != null)
                            getDeviceCallBack(info);
                    }
                    else if(head.msgType == MSG_TYPE_REC_NOTIFY)
                    {
                        // Recording notices carry the device UUID and its RecordMgr value.
                        byte[] structdata = recvBytes.Skip(Marshal.SizeOf(head.GetType())).Take(recvBytes.Length - Marshal.SizeOf(head.GetType())).ToArray();
                        RecoredNotify info = new RecoredNotify();
                        info = (RecoredNotify)BytesToStruct(structdata, info.GetType());
                        if (getRecordStatusCallBack != null)
                            getRecordStatusCallBack(info);
                    }
                    else if(head.msgType == MSG_TYPE_BTUPGRADE_STATUS)
                    {
                        // Upgrade progress from devices working through a BatchUprade request.
                        byte[] structdata = recvBytes.Skip(Marshal.SizeOf(head.GetType())).Take(recvBytes.Length - Marshal.SizeOf(head.GetType())).ToArray();
                        UpgradeStatus info = new UpgradeStatus();
                        info = (UpgradeStatus)BytesToStruct(structdata, info.GetType());
                        if (getUpgradeStatusCallBack != null)
                            getUpgradeStatusCallBack(info);
                    }
                }
                // A 10 ms pause after every datagram caps how fast the loop spins.
                System.Threading.Thread.Sleep(10);          
            }            
        }
        /// <summary>
        /// 设备回调
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        public void GetDevices (GetDeviceCallBack callback)
        {
            // Only stores the callback; discovery results arrive later, and only while the
            // listener started by Initialize is running. A second call replaces the first
            // callback, and null switches delivery off.
            getDeviceCallBack = callback;
        }
        /// <summary>
        /// 录制状态回调
        /// </summary>
        /// <param name="callback"></param>
        public void GetRecordStatus (GetRecordStatusCallBack callback)
        {
            // Replaces any earlier recording-status callback; notices arrive on the UDP receiver
            // thread.
            getRecordStatusCallBack = callback;
        }
        /// <summary>
        /// 升级进度回调
        /// </summary>
        /// <param name="callback"></param>
        public void GetUpgrdeStatus (GetUpgradeStatusCallBack callback)
        {
            // Replaces any earlier upgrade callback; BatchUprade returns at once and progress only
            // shows up here.
            getUpgradeStatusCallBack = callback;
        }


        /// <summary>
        /// 发送UDP组播消息
        /// </summary>
        /// <param name="sendMsg">消息</param>
        public void SendUDPMsg(byte[] sendMsg)
        {
            
            // Sending runs on a new thread so the caller returns at once. That is why the *All
            // methods report true without knowing whether any datagram left.
            Thread sendudp = new Thread(()=> {
                sendUDPMsg(sendMsg);           
                return;

            });
            sendudp.Start();           
        }
        /// <summary>
        /// Serializes multicast sends, so two threads never bind the same local address and port at
        /// the same moment.
        /// </summary>
        private object sendUDPflag = new object();
        /// <summary>
        /// 发送UDP组播消息
        /// </summary>
        /// <param name="sendMsg">消息</param>
        private void sendUDPMsg(byte[] sendMsg)
        {
            lock (sendUDPflag)
            {
                // Targets the same group and port that SetUDP joins for listening.
                var multicastIP = new IPEndPoint(IPAddress.Parse("231.255.255.245"), 44340);
                IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                for (int i = 0; i < addressList.Length; i++)
                {

                    if (addressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        // One client per interface, bound to that interface's address, makes the
                        // datagram leave through each network card in turn.
                        var udpClient = new UdpClient(AddressFamily.InterNetwork);
                        try
                        {

                            // Any failure to bind or send on one interface is swallowed and the
                            // next interface is tried.
                            udpClient.Client.Bind(new IPEndPoint(addressList[i], 44340));
                            udpClient.Send(sendMsg, sendMsg.Length, multicastIP);

                        }
                        catch
                        {

                        }
                        finally
                        {
                            // Closed in finally so each per-interface socket is released even
                            // after a failure.
                            udpClient.Close();
                        }

                    }
                }
            }
        }
        /// <summary>
        /// 发送TCP消息
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <returns>成功或失败</returns>
        internal bool sendTcpMsg(string ip, byte[] sendMsg)
        {
            // Every command connection goes to TCP port 44339. IPAddress.Parse throws on a
            // malformed string and sits outside the try, so callers validate with TryParse first.
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 44339);
            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                // BeginConnect with a 2-second wait bounds the connect time; a device that does
                // not accept in time yields false.
                if (!client.BeginConnect(endpoint, null, null).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2)))
                {
                    client.Close();
                    client.Dispose();
                    return false;
                }
                // After a 50 ms pause, Poll with SelectRead returns true if data is already
                // waiting or the peer has closed. Either way the request is not sent and false is
                // returned.
                Thread.Sleep(50);
                if (!client.Poll(10, SelectMode.SelectRead))
                {
                    // Only sends; no reply is read, so true means the bytes were handed to the
                    // socket, not that the device accepted the command.
                    client.Send(sendMsg, sendMsg.Length, SocketFlags.None);
                }
                else
                {
                    client.Close();
                    client.Dispose();
                    return false;
                }
                client.Close();
                client.Dispose();

            }
            catch
            {
                // Any socket exception during connect or send returns false.
                return false;
            }
            return true;
        }
        /// <summary>
        /// 发送TCP消息
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <param name="timeout">超时时间 单位ms</param>
        /// <returns>成功或失败</returns>
        internal bool sendTcpMsgWithTimeOut(string ip, byte[] sendMsg,int timeout)
        {
            // Runs sendTcpMsg on a task and waits at most timeout ms. If the wait expires, ret
            // still holds false and is returned while the task keeps running on its own.
            bool ret = false;
            new TaskFactory().StartNew(() => {
                ret = sendTcpMsg(ip, sendMsg);
            }).Wait(timeout);
            return ret;
        }
        /// <summary>
        /// 发送TCP消息并接收返回数据
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <returns>成功或失败</returns>
        internal int sendTcpMsgWaitBack(string ip, byte[] sendMsg)
        {

            // Same connect and readiness steps as sendTcpMsg, but it then reads one reply and
            // returns its header's ask_flag. It returns -1 for a failed connect, a socket already
            // readable, an empty read or any exception.
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 44339);
            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (!client.BeginConnect(endpoint, null, null).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2)))
                {
                    client.Close();
                    client.Dispose();
                    return -1;
                }

                Thread.Sleep(50);
                if (!client.Poll(10, SelectMode.SelectRead))
                {
                    client.Send(sendMsg, sendMsg.Length, SocketFlags.None);
                    // One Receive of up to 2048 bytes is taken as the whole reply, and only its
                    // first 80 bytes are decoded.
                    byte[] recieveBytes = new byte[2048];
                    int reLength = client.Receive(recieveBytes, recieveBytes.Length, SocketFlags.None);
                    if (recieveBytes != null && reLength > 0)
                    {
                        byte[] dataRecive = recieveBytes.Skip(0).Take(reLength).ToArray();
                        iph400MsgHead retmsghead = new iph400MsgHead();
                        var retmsgheadbytes = dataRecive.Skip(0).Take(Marshal.SizeOf(retmsghead.GetType())).ToArray();
                        // If fewer than 80 bytes arrived, BytesToStruct returns null, the unboxing
                        // cast throws, and the catch returns -1.
                        retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
                        client.Close();
                        client.Dispose();
                        // The reply's ask_flag passes through unchanged; callers compare it with
                        // 0.
                        return retmsghead.ask_flag;
                    }
                }
                else
                {
                    client.Close();
                    client.Dispose();
                    return -1;
                }
                client.Close();
                client.Dispose();
            }
            catch
            {
                return -1;
            }
            // Reached when Receive returns 0 bytes, meaning the device closed the connection
            // without replying.
            return -1;
        }
        /// <summary>
        /// 发送TCP消息并接收返回数据
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <param name="timeout">超时时间 单位ms</param>
        /// <returns>成功或失败</returns>
        internal int sendTcpMsgWaitBackWithTimeout(string ip, byte[] sendMsg,int timeout)
        {
            // Starting at -1 means a timeout reports the same as a failure, because the task's
            // result is not awaited past timeout ms.
            int ret = -1;
            new TaskFactory().StartNew(() => {
                ret = sendTcpMsgWaitBack(ip, sendMsg);
            }).Wait(timeout);
            return ret;
        }
        /// <summary>
        /// 发送TCP消息并接收返回的字节数组
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <returns>成功或失败</returns>
        internal byte[] sendTcpMsgWaitReturn(string ip, byte[] sendMsg)
        {
            // Unlike sendTcpMsgWaitBack, this returns the raw reply bytes, header included, so the
            // caller checks the header and decodes the body itself.
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 44339);
            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                if (endpoint != null)
                {
                    // Same 2-second connect bound as the other TCP helpers.
                    if (!client.BeginConnect(endpoint, null, null).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2)))
                    {
                        client.Close();
                        client.Dispose();
                        return null;
                    }
                }
                else
                {
                    return null;
                }                
                Thread.Sleep(50);
                if (!client.Poll(10, SelectMode.SelectRead))
                {
                    client.Send(sendMsg, sendMsg.Length, SocketFlags.None);
                    // The reply must fit in one read of at most 2048 bytes; anything the device
                    // sends after that first read is not read.
                    byte[] recieveBytes = new byte[2048];
                    int reLength = client.Receive(recieveBytes, recieveBytes.Length, SocketFlags.None);
                    if (recieveBytes != null && reLength > 0)
                    {
                        // Trims the buffer to the bytes actually received, so callers can use
                        // Length to tell whether a body is present.
                        byte[] dataRecive = recieveBytes.Skip(0).Take(reLength).ToArray();
                        client.Close();
                        client.Dispose();
                        return dataRecive;
                    }
                }
                else
                {
                    client.Close();
                    client.Dispose();
                    return null;
                }
                client.Close();
                client.Dispose();
            }
            catch
            {
                return null;
            }
            // Null here means the device closed the connection without sending anything.
            return null;
        }
        /// <summary>
        /// 发送TCP消息并接收返回的字节数组
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <param name="timeout">超时时间 单位ms</param>
        /// <returns>成功或失败</returns>
        internal byte[] sendTcpMsgWaitReturnWithTimeout(string ip, byte[] sendMsg, int timeout)
        {
            // Null on timeout, because the task's later result is not awaited.
            byte[] ret = null;
            new TaskFactory().StartNew(() => {
                ret = sendTcpMsgWaitReturn(ip, sendMsg);
            }).Wait(timeout);
            return ret;
        }
        /// <summary>
        /// 发送TCP消息并接收第二次返回的字节数组（查询录制状态专用）
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <returns>成功或失败</returns>
        internal byte[] sendTcpMsgWaitReturnSecond(string ip, byte[] sendMsg)
        {
            // Reads two replies on one connection and returns only the bytes of the second.
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 44339);
            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (!client.BeginConnect(endpoint, null, null).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2)))
                {
                    client.Close();
                    client.Dispose();
                    return null;
                }
                Thread.Sleep(50);
                if (!client.Poll(10, SelectMode.SelectRead))
                {


                    client.Send(sendMsg, sendMsg.Length, SocketFlags.None);
                    byte[] recieveBytes = new byte[2048];
                    byte[] recieveBytes2 = new byte[2048];
                    // The first read is discarded whatever its size; its length is not checked.
                    client.Receive(recieveBytes, recieveBytes.Length, SocketFlags.None);
                    // The second read supplies the returned data, trimmed to the bytes received.
                    int reLength = client.Receive(recieveBytes2, recieveBytes2.Length, SocketFlags.None);
                    if (recieveBytes2 != null && reLength > 0)
                    {
                        byte[] dataRecive = recieveBytes2.Skip(0).Take(reLength).ToArray();
                        client.Close();
                        client.Dispose();
                        return dataRecive;
                    }
                }
                else
                {
                    client.Close();
                    client.Dispose();
                    return null;
                }
                client.Close();
                client.Dispose();
            }
            catch
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// 发送TCP消息并接收第二次返回的字节数组（查询录制状态专用）
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <param name="timeout">超时时间ms</param>
        /// <returns>成功或失败</returns>
        internal byte[] sendTcpMsgWaitReturnSecondWithTimeout(string ip, byte[] sendMsg,int timeout)
        {
            // Same timeout pattern as the other wrappers: null if the task has not finished within
            // timeout ms.
            byte[] ret = null;
            new TaskFactory().StartNew(() => {
                ret = sendTcpMsgWaitReturnSecond(ip, sendMsg);
            }).Wait(timeout);
            return ret;
        }
        /// <summary>
        /// 发送TCP消息并接收返回文件列表
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <returns>成功或失败</returns>
        internal List<RecordFile> sendTcpMsgGetFileList(string ip, byte[] sendMsg)
        {
            // Collects entries from successive pages on one connection until the page arithmetic
            // says every file is in.
            List<RecordFile> ListRecord = new List<RecordFile>();
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 44339);
            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                if (!client.BeginConnect(endpoint, null, null).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2)))
                {
                    client.Close();
                    client.Dispose();
                    return null;
                }
                Thread.Sleep(50);
                if (!client.Poll(10, SelectMode.SelectRead))
                {
                    // One request, then the loop keeps reading; each Receive is treated as exactly
                    // one page message.
                    client.Send(sendMsg, sendMsg.Length, SocketFlags.None);
                    do
                    {

                        byte[] recieveBytes = new byte[2048];
                        int reLength = client.Receive(recieveBytes, recieveBytes.Length, SocketFlags.None);
                        if (recieveBytes != null && reLength > 0)
                        {
                            byte[] dataRecive = recieveBytes.Skip(0).Take(reLength).ToArray();
                            iph400MsgHead msghead = new iph400MsgHead();
                            // Each page's header is decoded from its first 80 bytes.
                            msghead = (iph400MsgHead)BytesToStruct(dataRecive.Skip(0).Take(80).ToArray(), msghead.GetType());
                            // A bad SSID ends the transfer but returns the entries gathered so
                            // far, not null.
                            if (!CheckSSID(msghead))
                            {
                                //未通过的ssid验算
                                client.Close();
                                client.Dispose();
                                return ListRecord;
                            }
                            if (msghead.msgType == MSG_TYPE_RECORD_LIST)
                            {
                                ResponseRecordList list = new ResponseRecordList();
                                // Copying the body into a zeroed 2048-byte buffer makes
                                // BytesToStruct's size check pass even for a short page. Missing
                                // trailing slots then decode as zeros, which read as empty names.
                                byte[] structdata = new byte[2048];
                                dataRecive.Skip(80).Take(dataRecive.Length - 80).ToArray().CopyTo(structdata, 0);
                                list = (ResponseRecordList)BytesToStruct(structdata, list.GetType());
                                for (int i = 0; i < list.file.Length; i++)
                                {
                                    // An empty name stops this page; later slots in the same page
                                    // are not looked at.
                                    if (CharArrayToString(list.file[i].Name) == "")
                                    {
                                        break;
                                    }
                                    ListRecord.Add(list.file[i]);
                                }
                                // Worked example: with Total = 15 the test is 15 <= 7 after page 0
                                // and 15 <= 14 after page 1 (both false), then 15 <= 21 after page
                                // 2, so three pages are read. Total and CurPage are bytes, so the
                                // sum is computed in int.
                                if (list.Total <= (list.CurPage + 1) * 7)
                                {
                                    //如果所有文件获取完毕，结束
                                    client.Close();
                                    client.Dispose();
                                    return ListRecord;
                                }

                            }
                            else
                            {
                                // A page with any other msgType discards everything gathered and
                                // returns null.
                                client.Close();
                                client.Dispose();
                                return null;
                            }


                        }
                        else
                        {
                            // A zero-byte read, meaning the connection closed, before the last
                            // page also returns null and drops the partial list.
                            client.Close();
                            client.Dispose();
                            return null;
                        }
                    } while (true);


                }
                else
                {
                    client.Close();
                    client.Dispose();
                    // The socket was readable before sending, so nothing was requested and an
                    // empty list, not null, comes back.
                    return ListRecord;
                }
            }
            catch
            {
                // Exceptions, including socket errors in the middle of paging, return null.
                return null;
            }
        }
        /// <summary>
        /// 发送TCP消息并接收返回文件列表
        /// </summary>
        /// <param name="ip">服务器的ip</param>
        /// <param name="sendMsg">消息</param>
        /// <param name="timeout">超时时间ms</param>
        /// <returns>成功或失败</returns>
        internal List<RecordFile> sendTcpMsgGetFileListWithTimeout(string ip, byte[] sendMsg, int timeout)
        {
            // Null on timeout; GetRecordList allows 10 s for the whole multi-page exchange.
            List<RecordFile> ret = null;
            new TaskFactory().StartNew(() => {
                ret = sendTcpMsgGetFileList(ip, sendMsg);
            }).Wait(timeout);
            return ret;
        }
        /// <summary>
        /// 设置某设备D/A转换的网络时间
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns>成功或失败</returns>
        public bool RecorrectTime(string ip)
        {
            // Validation only: the parsed address is discarded and the original string is used
            // both for destAddr and for the connection.
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;
            // The body carries UTC, while the header timestamp below is formatted from local time,
            // so the two can differ by the zone offset.
            DateTime nowdate = TimeZone.CurrentTimeZone.ToUniversalTime(DateTime.Now);

            RtcTime rtctime = new RtcTime();
            rtctime.year = nowdate.Year;
            rtctime.month = nowdate.Month;
            rtctime.day = nowdate.Day;
            rtctime.hour = nowdate.Hour;
            rtctime.minute = nowdate.Minute;
            rtctime.second = nowdate.Second;
            // Six ints with Pack = 1 marshal to 24 bytes, which becomes msgSize.
            byte[] structdata = StructToBytes(rtctime);

            // Standard request header: ask_flag 0, msgSize set to the body size, the message code,
            // the target IP as destAddr, then a fresh timestamp and the SSID hashed from it.
            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;
            senddata.msgType = MSG_TYPE_SYNC_TIME;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            // The timestamp and the SSID must come from the same string, because the receiver
            // rehashes whatever timestamp it finds in the header.
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            // Header then body: 80 + 24 = 104 bytes for this message.
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Fire-and-forget TCP: success means only that the send was not refused within 3 s; no
            // reply is read.
            if (sendTcpMsgWithTimeOut(ip, nowdata,3000))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置某局域网D/A转换的网络时间
        /// </summary>
        /// <returns>成功或失败</returns>
        public bool RecorrectTimeAll()
        {
            // Same UTC body as RecorrectTime; only the destination differs.
            DateTime nowdate = TimeZone.CurrentTimeZone.ToUniversalTime(DateTime.Now);

            RtcTime rtctime = new RtcTime();
            rtctime.year = nowdate.Year;
            rtctime.month = nowdate.Month;
            rtctime.day = nowdate.Day;
            rtctime.hour = nowdate.Hour;
            rtctime.minute = nowdate.Minute;
            rtctime.second = nowdate.Second;
            byte[] structdata = StructToBytes(rtctime);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;
            senddata.msgType = MSG_TYPE_SYNC_TIME;
            senddata.subMsgType = 0;
            // destAddr "all" addresses every device that receives the multicast.
            senddata.destAddr = new char[20];
            "all".ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Multicast on every local interface; returns true at once because sending happens on
            // another thread.
            SendUDPMsg(nowdata);
            return true; 
        }
        /// <summary>
        /// 设置录制状态
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="recodflag">启动与否</param>
        /// <returns></returns>
        public bool Recoding(string ip, bool recodflag)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;
            RecordMgr recordmgr = new RecordMgr();
            // Mapping sent to the device: true becomes 0 and false becomes 1.
            if (recodflag == true)
            {
                recordmgr.u8Mgr = 0;
            }
            else
            {
                recordmgr.u8Mgr = 1;
            }
            // RecordMgr is a single int, so the message is 80 + 4 = 84 bytes.
            byte[] structdata = StructToBytes(recordmgr);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;
            senddata.msgType = MSG_TYPE_RECORD_MGR;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Allows up to 8 s for the device's answer; only ask_flag 0 counts as success.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata,8000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 查询录制状态
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns>-1:获取失败 0:关闭 1:开启</returns>
        public int CheckRecoding (string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return -1;
            RecordMgr recordmgr = new RecordMgr();
            // The query carries a RecordMgr body holding 0, and the device's answer comes back in
            // the same structure.
            recordmgr.u8Mgr = 0;
            byte[] structdata = StructToBytes(recordmgr);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;
            senddata.msgType = MSG_TYPE_RECORD_STATU;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] senddataTotal = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(senddataTotal, 0);
            structdata.CopyTo(senddataTotal, headdata.Length);

            // The state is in the body, not in ask_flag, so the full reply is requested with a
            // 5-second bound.
            byte[] retdata = sendTcpMsgWaitReturnWithTimeout(ip, senddataTotal, 5000);
            // At least the 80-byte header must arrive, otherwise the state is unknown and -1 is
            // returned.
            if (retdata == null || retdata.Length < 80)
                return -1;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = retdata.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            // Rejects a reply whose ssid does not match its own timestamp.
            if (!CheckSSID(retmsghead))
            {
                return -1;
            }
            int stateRet;
            if (retmsghead.msgType == MSG_TYPE_RECORD_STATU)
            {
                RecordMgr recordstatus = new RecordMgr();
                try
                {
                    // A body shorter than 4 bytes makes BytesToStruct return null, the cast throw
                    // and the catch return -1.
                    var recordbytes = retdata.Skip(80).Take(retdata.Length-80).ToArray();
                    recordstatus = (RecordMgr)BytesToStruct(recordbytes, recordstatus.GetType());
                    stateRet = recordstatus.u8Mgr;
                }
                catch
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
            // Returns the device's int as it is, so values other than 0 and 1 pass through
            // unchanged.
            return stateRet;
        }
        /// <summary>
        /// 查询视频切换矩阵输出的RTSP地址，仅支持外部RTSP信号输出模式
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public string GetRxExtRtsp(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            // The request asks for the external-RTSP route by setting rtpType to RTP_OUTUNICAST;
            // the other fields keep their default values.
            AVSwitchDeviceExternal data = new AVSwitchDeviceExternal();
            data.rtpType = RtpType.RTP_OUTUNICAST;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_SWH_CHN;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 3-second bound on the whole exchange, with the raw reply returned for decoding here.
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length<80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if(!CheckSSID(retmsghead))
            {
                return null;
            }
            string res;
            if (retmsghead.msgType == MSG_TYPE_GET_SWH_CHN )
            {
                AVSwitchDeviceExternal switchinfo = new AVSwitchDeviceExternal();

                try
                {
                    // The body is decoded as the external layout whatever route type the device
                    // reports; GetVideoSwitchState, by contrast, checks the type first.
                    var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                    switchinfo = (AVSwitchDeviceExternal)BytesToStruct(switchbytes, switchinfo.GetType());
                    string retstr = String.Empty;
                    // The RTSP text up to the first zero char, or empty if the device sent none.
                    res =CharArrayToString(switchinfo.destExternal);
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
            return res;
        }
        /// <summary>
        /// 设置视频切换矩阵输出RTSP地址，仅支持外部RTSP信号输出模式
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="rtspAddress">外部RTSP地址</param>
        /// <returns></returns>
        public bool SetRxExtRtsp (string ip,string rtspAddress)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            AVSwitchDeviceExternal data = new AVSwitchDeviceExternal();
            data.rtpType = RtpType.RTP_OUTUNICAST;
            // 128 chars hold the address; a longer address makes CopyTo throw before anything is
            // sent.
            data.destExternal = new char[128];
            rtspAddress.ToCharArray().CopyTo(data.destExternal, 0);

            // AVSwitchDeviceExternal marshals to 4 + 1 + 4 + 1 + 128 = 138 bytes.
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            // Uses the same switch-channel code as the video routing methods; the RTP_OUTUNICAST
            // type in the body tells them apart.
            senddata.msgType = MSG_TYPE_SWITCH_CHANNEL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // An ask_flag of 0 within 5 s counts as success; a timeout or any other flag returns
            // false.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata,5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 单播模式下切换视频
        /// </summary>
        /// <param name="decIP">矩阵的IP</TcodeAdd>
        /// <param name="encIP">服务源的IP</param>
        /// <param name="encUUID">服务源的UUID</param>
        /// <param name="audioFollow">视频和音频是否联动</param>
        /// <returns></returns>
        public bool SwitchVideoChanelUnicast(string decIP,string encIP, string encUUID,bool audioFollow)
        {
            bool flag = true;
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(decIP, out send_ip))
                return false;

            AVSwitchDevice data = new AVSwitchDevice();
            // audioFollow ends up 1 when the caller asks for the audio to follow the video, and 0
            // otherwise.
            if (audioFollow)
            {
                if (audioFollow == flag)
                {
                    data.audioFollow = 1;
                }
            }
            else
            {
                data.audioFollow = 0;
            }
            // The source encoder's IP and UUID go into the body, while the header's destAddr names
            // the decoder that receives the command.
            data.destHost = new char[20];
            encIP.ToCharArray().CopyTo(data.destHost, 0);
            data.destUUID = new char[12];
            // A UUID is at most 12 chars; a longer string makes CopyTo throw.
            encUUID.ToCharArray().CopyTo(data.destUUID, 0);
            data.rtpType = RtpType.RTP_UNICAST;
            // swType 0 selects a video route; the audio switches send 1.
            data.swType = 0;
            // AVSwitchDevice marshals to 4 + 1 + 4 + 1 + 12 + 20 = 42 bytes, giving a 122-byte
            // message.
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SWITCH_CHANNEL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            decIP.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // The command is sent to the decoder, not the encoder; success needs ask_flag 0 within
            // 5 s.
            if (sendTcpMsgWaitBackWithTimeout(decIP, nowdata,5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 组播模式下切换视频，注意需要RX的组播接收通道已经生效
        /// </summary>
        /// <param name="decIP">矩阵的IP</TcodeAdd>
        /// <param name="encIP">服务源的IP</param>
        /// <param name="encUUID">服务源的UUID</param>
        /// <param name="audioFollow">视频和音频是否联动</param>
        /// <returns></returns>
        public bool SwitchVideoChanelMulticast(string decIP, string encIP, string encUUID, bool audioFollow)
        {
            bool flag = true;
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(decIP, out send_ip))
                return false;

            AVSwitchDevice data = new AVSwitchDevice();
            // Same audioFollow handling as the unicast switch.
            if (audioFollow)
            {
                if (audioFollow == flag)
                {
                    data.audioFollow = 1;
                }
            }
            else
            {
                data.audioFollow = 0;
            }
            data.destHost = new char[20];
            encIP.ToCharArray().CopyTo(data.destHost, 0);
            data.destUUID = new char[12];
            encUUID.ToCharArray().CopyTo(data.destUUID, 0);
            // Only rtpType differs from the unicast version; per the method's own doc, the
            // decoder's multicast receive channel must already be active.
            data.rtpType = RtpType.RTP_MULTICAST;
            data.swType = 0;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SWITCH_CHANNEL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            decIP.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(decIP, nowdata,5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 订阅外部信号如HDBase等外部RTSP到RX 需提前知道外部rtsp的地址格式与端口
        /// </summary>
        /// <param name="decIP">矩阵或解码器的IP</param>
        /// <param name="exRTSP">外部rtsp地址</param>
        /// <returns></returns>
        public bool SwitchVideoChanelExternal(string decIP, string exRTSP)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(decIP, out send_ip))
                return false;

            // No UUID or host: the decoder is pointed at an RTSP URL of up to 128 chars.
            AVSwitchDeviceExternal data = new AVSwitchDeviceExternal();
            data.swType = 0;
            data.rtpType = RtpType.RTP_OUTUNICAST;
            data.destExternal = new char[128];
            exRTSP.ToCharArray().CopyTo(data.destExternal, 0);
            // Audio following is fixed off for external sources.
            data.audioFollow = 0;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SWITCH_CHANNEL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            decIP.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // A 5-second wait for ask_flag 0, the same as the other video switches.
            if (sendTcpMsgWaitBackWithTimeout(decIP, nowdata,5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 查询视频切换矩阵的接收状态
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public string GetVideoSwitchState (string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            // The appended body asks about the video route, swType 0; GetAudioSwitchState sends 1.
            AVSwitchDevice data = new AVSwitchDevice();
            data.swType = 0;
            data.rtpType = RtpType.RTP_UNDEFINE;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_SWH_CHN;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 5-second bound; the raw reply comes back for the type-dependent decoding below.
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 5000);
            if (recieve == null || recieve.Length<80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_SWH_CHN)
            {
                // 84 bytes is the header plus the 4-byte rtpType that decides how the rest is
                // decoded.
                if (recieve.Length < 84)
                    return null;
                var channelbytes = recieve.Skip(80).Take(4).ToArray();
                var channelnum = BitConverter.ToInt32(channelbytes, 0);
                // The low byte of rtpType picks the layout: 1 (unicast) or 2 (multicast) decode as
                // AVSwitchDevice and 3 (external RTSP) as AVSwitchDeviceExternal. Anything else, 0
                // included, is reported as "UNICAST," with no source.
                if (channelbytes[0] == 1 || channelbytes[0] == 2)
                {
                    AVSwitchDevice switchinfo = new AVSwitchDevice();

                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (AVSwitchDevice)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        // Only a video entry is accepted; if the device reports another swType,
                        // control falls through to the final null.
                        if (switchinfo.swType == 0)
                        {
                            if (switchinfo.rtpType == RtpType.RTP_UNICAST)
                            {
                                retstr += "UNICAST";
                            }
                            else if (switchinfo.rtpType == RtpType.RTP_MULTICAST)
                            {
                                retstr += "MULTICAST";
                            }
                            // The result is the mode, a comma and the source UUID text; a channel
                            // with no source gives just "UNICAST," or "MULTICAST,".
                            retstr += "," + CharArrayToString(switchinfo.destUUID);
                            return retstr;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if(channelbytes[0] == 3)
                {
                    AVSwitchDeviceExternal switchinfo = new AVSwitchDeviceExternal();
                    
                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (AVSwitchDeviceExternal)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        retstr += "EXTRTSP";
                        // External routes report "EXTRTSP," followed by the URL.
                        retstr += "," + CharArrayToString(switchinfo.destExternal);
                        return retstr;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    // Unknown or unset route types produce the same text as an empty unicast
                    // route, which GetRXVConnect reads as not connected.
                    return "UNICAST,";
                }

            }
            else
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// 检查服务与视频矩阵
        /// </summary>
        /// <param name="ip">视频矩阵IP</param>
        /// <returns></returns>
        public bool GetRXVConnect(string ip)
        {
            // Reuses the state query and turns its string into a yes/no answer.
            var state= GetVideoSwitchState(ip);
            if (state != null)
            {
                // Connected only when a source follows the comma. For example, "UNICAST," plus a
                // UUID gives true, bare "MULTICAST," gives false, and null (a failed query) gives
                // false too.
                if (state != "" && state != "UNICAST," && state != "MULTICAST," && state != "EXTRTSP,")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 清除视频连接
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="follow">断开视频是否同时断开音频</TcodeAdd>
        /// <returns></returns>
        public bool VideoDisconnect (string ip,bool follow)
        {

            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // RTP_UNDEFINE and swType 0 describe the video route being cleared.
            AVSwitchDevice data = new AVSwitchDevice();
            data.rtpType = RtpType.RTP_UNDEFINE;
            // audioFollow 1 asks the device to drop the audio together with the video.
            if (follow)
            {
                data.audioFollow = 1;
            }
            else
            {
                data.audioFollow = 0;
            }
            data.swType = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_CLR_RXV_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // 3-second bound; ask_flag 0 is success.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata,3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 清除外部视频源连接
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="follow">断开视频是否同时断开音频</TcodeAdd>
        /// <returns></returns>
        public bool VideoDisconnectExt(string ip, bool follow)
        {

            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            AVSwitchDevice data = new AVSwitchDevice();
            data.rtpType = RtpType.RTP_UNDEFINE;
            if (follow)
            {
                data.audioFollow = 1;
            }
            else
            {
                data.audioFollow = 0;
            }
            data.swType = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            // Same body as VideoDisconnect but with the EXT clear code, for routes made by
            // SwitchVideoChanelExternal.
            senddata.msgType = MSG_TYPE_CLR_RXV_SWH_EXT;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 单播模式下切换音频
        /// </summary>
        /// <param name="decIP">矩阵的IP</TcodeAdd>
        /// <param name="encIP">服务源的IP</param>
        /// <param name="encUUID">服务源的UUID</param>   
        /// <returns></returns>
        public bool SwitchAudioChanelUnicast(string decIP, string encIP, string encUUID)
        {

            IPAddress send_ip = null;
            if (!IPAddress.TryParse(decIP, out send_ip))
                return false;

            AVSwitchDevice data = new AVSwitchDevice();

            // Audio-only switches always send audioFollow 0.
            data.audioFollow = 0;
            
            data.destHost = new char[20];
            encIP.ToCharArray().CopyTo(data.destHost, 0);
            data.destUUID = new char[12];
            encUUID.ToCharArray().CopyTo(data.destUUID, 0);
            data.rtpType = RtpType.RTP_UNICAST;
            // swType 1 marks an audio route; GetAudioSwitchState filters on the same value.
            data.swType = 1;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SWITCH_CHANNEL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            decIP.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 5-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(decIP, nowdata,5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 多播模式下切换音频
        /// </summary>
        /// <param name="decIP">矩阵的IP</TcodeAdd>
        /// <param name="encIP">服务源的IP</param>
        /// <param name="encUUID">服务源的UUID</param>   
        /// <returns></returns>
        public bool SwitchAudioChanelMulticast(string decIP, string encIP, string encUUID)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(decIP, out send_ip))
                return false;

            AVSwitchDevice data = new AVSwitchDevice();
            
            data.audioFollow = 0;
            
            data.destHost = new char[20];
            encIP.ToCharArray().CopyTo(data.destHost, 0);
            data.destUUID = new char[12];
            encUUID.ToCharArray().CopyTo(data.destUUID, 0);
            // The multicast variant; otherwise identical to the unicast audio switch.
            data.rtpType = RtpType.RTP_MULTICAST;
            data.swType = 1;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SWITCH_CHANNEL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            decIP.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(decIP, nowdata,5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 查询音频切换矩阵的接收状态
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public string GetAudioSwitchState(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            AVSwitchDevice data = new AVSwitchDevice();

            // Asks about the audio route with swType 1; the reply is decoded by the same rtpType
            // rules as the video query.
            data.swType = 1;
            data.rtpType = RtpType.RTP_UNDEFINE;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_SWH_CHN;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 5000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_SWH_CHN)
            {
                // The header plus 4 bytes of rtpType are needed before the layout can be chosen.
                if (recieve.Length < 84)
                    return null;

                var channelbytes = recieve.Skip(80).Take(4).ToArray();
                // Low byte 1 or 2 decodes AVSwitchDevice, 3 decodes the external layout, and
                // anything else yields "UNICAST,".
                if (channelbytes[0] == 1 || channelbytes[0] == 2)
                {
                    AVSwitchDevice switchinfo = new AVSwitchDevice();

                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (AVSwitchDevice)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        if (switchinfo.swType == 1)
                        {//判断是否为音频通道
                            if (switchinfo.rtpType == RtpType.RTP_UNICAST)
                            {
                                retstr += "UNICAST";
                            }
                            else if (switchinfo.rtpType == RtpType.RTP_MULTICAST)
                            {
                                retstr += "MULTICAST";
                            }
                            // Mode, comma and source UUID, as in GetVideoSwitchState.
                            retstr += "," + CharArrayToString(switchinfo.destUUID);
                            return retstr;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if(channelbytes[0] == 3)
                {
                    AVSwitchDeviceExternal switchinfo = new AVSwitchDeviceExternal();

                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (AVSwitchDeviceExternal)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        retstr += "EXTRTSP";
                        retstr += "," + CharArrayToString(switchinfo.destExternal);
                        return retstr;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    return "UNICAST,";
                }
            }
            else
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// 检查服务与音频矩阵
        /// </summary>
        /// <param name="ip">视频矩阵IP</param>
        /// <returns></returns>
        public bool GetRXAConnect(string ip)
        {
            // Same rule as GetRXVConnect, applied to the audio state string.
            var state = GetAudioSwitchState(ip);
            if (state != null)
            {
                if (state != "" && state != "UNICAST," && state !="MULTICAST," && state != "EXTRTSP,")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 清除音频连接
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool AudioDisconnect(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // No audioFollow here: only the audio route, marked by swType 1, is cleared.
            AVSwitchDevice data = new AVSwitchDevice();
            data.rtpType = RtpType.RTP_UNDEFINE;
            data.swType = 1;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_CLR_RXA_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);            
            // 3-second bound; ask_flag 0 means success.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata,3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 配置多播模式RS232收发
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="multicastAddr">多播IP</param>
        /// <param name="multicastPort">多播PORT</param>  
        /// <returns></returns>
        public bool SetTXMulticastRS232(string ip, string multicastAddr,int multicastPort)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Rejects the exact address and port pair that SetUDP uses for control traffic; the
            // same address with another port is allowed.
            if (multicastAddr == "231.255.255.245" && multicastPort == 44340) {
                return false;
            }


            SwitchRS232multi data = new SwitchRS232multi();
            data.switchType = SwitchType.SWH_MULTICAST;
            data.multicastAddr = new char[20];
            // The address fills 20 chars with zero padding.
            multicastAddr.ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = multicastPort;

            // SwitchRS232multi marshals to 4 + 20 + 4 = 28 bytes.
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SRL_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // No reply is read: true means only that the request was sent within 3 s.
            if (sendTcpMsgWithTimeOut(ip, nowdata, 3000))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 配置单播模式RS232收发
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool SetTXUnicastRS232(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            SwitchRS232multi data = new SwitchRS232multi();
            // Unicast mode reuses the multicast body with an empty address and port 0.
            data.switchType = SwitchType.SWH_UNICAST;
            data.multicastAddr = new char[20];
            "".ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SRL_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // As with the multicast setter, no reply is read.
            if (sendTcpMsgWithTimeOut(ip, nowdata, 3000))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 单播模式下切换RS232通道
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="swAddress">切换目标的UUID地址</param>  
        /// <returns></returns>
        public bool SwitchRs232Chanel(string ip, string swAddress)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // The short SwitchRS232uni body: the mode plus the target UUID, 4 + 12 = 16 bytes.
            SwitchRS232uni data = new SwitchRS232uni();
            data.switchType = SwitchType.SWH_UNICAST;
            data.destUuid = new char[12];
            swAddress.ToCharArray().CopyTo(data.destUuid, 0);

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SRL_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Unlike the SetTX* setters, this waits up to 3 s for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 组播模式下切换RS232通道
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="multicastAddr">多播IP</param>
        /// <param name="multicastPort">多播PORT</param>  
        /// <returns></returns>
        public bool SwitchRs232Chanel(string ip, string multicastAddr, int multicastPort)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Same guard against the control group and port as SetTXMulticastRS232.
            if (multicastAddr == "231.255.255.245" && multicastPort == 44340)
            {
                return false;
            }

            SwitchRS232multi data = new SwitchRS232multi();
            data.switchType = SwitchType.SWH_MULTICAST;
            data.multicastAddr = new char[20];
            multicastAddr.ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = multicastPort;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SRL_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 3-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 广播模式下切换RS232通道
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool SwitchRS232ChanelBoradcast(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            SwitchRS232multi data = new SwitchRS232multi();
            // Broadcast needs neither address nor UUID, so the multicast body goes out with empty
            // fields.
            data.switchType = SwitchType.SWH_BROADCAST;
            data.multicastAddr = new char[20];
            "".ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SRL_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取RS232矩阵的通道信息
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public string GetRS232SwitchInf(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            // Header-only request: msgSize 0 and nothing appended.
            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_SRL_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 5000);
            // Needs the header plus the 4-byte switchType; a shorter reply returns null before any
            // parsing.
            if (recieve == null || recieve.Length < 84)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if(retmsghead.msgType == MSG_TYPE_GET_SRL_SWH )
            {
                if (recieve.Length < 84)
                    return null;
                var channelbytes = recieve.Skip(80).Take(4).ToArray();
                // The low byte of switchType chooses the decoding: 0 unicast, 1 multicast, 2
                // broadcast; any other value falls through to null.
                if (channelbytes[0] == 0)
                {
                    SwitchRS232uni switchinfo = new SwitchRS232uni();

                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (SwitchRS232uni)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        retstr += "UNICAST";
                        // Gives "UNICAST," followed by the UUID, or just "UNICAST," when the
                        // device sent an empty UUID.
                        retstr += "," + CharArrayToString(switchinfo.destUuid);
                        return retstr;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if(channelbytes[0] == 1)
                {
                    SwitchRS232multi switchinfo = new SwitchRS232multi();

                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (SwitchRS232multi)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        retstr += "MULTICAST";
                        // Gives "MULTICAST," plus the address, ':' and the port; an empty address
                        // with port 0 gives "MULTICAST,:0".
                        retstr += "," + CharArrayToString(switchinfo.multicastAddr) + ":" + switchinfo.multicastPort.ToString();
                        return retstr;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if(channelbytes[0] == 2)
                {
                    // Returned as the literal "BORADCAST"; any caller comparing the result must
                    // use this exact spelling.
                    return "BORADCAST";
                }
            }
            return null;
        }
        /// <summary>
        /// 检查服务与RS232矩阵
        /// </summary>
        /// <param name="ip">视频矩阵IP</param>
        /// <returns></returns>
        public bool GetRS232Connect(string ip)
        {
            var state = GetRS232SwitchInf(ip);
            if (state != null)
            {
                // Connected unless the answer is empty, a bare "UNICAST," or the empty-multicast
                // "MULTICAST,:0", so "BORADCAST" counts as connected.
                if (state != "" && state != "UNICAST," && state != "MULTICAST,:0")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 解除RS232模块的单播/组播
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool RS232Disconnect(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            //没有自定义的消息体

            iph400MsgHead senddata = new iph400MsgHead();
            // Header-only clear request; the device identifies the channel from the message code
            // alone.
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_CLR_SRL_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
           
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            // ask_flag 0 within 3 s is success.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 配置多播模式IR收发
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="multicastAddr">多播IP</param>
        /// <param name="multicastPort">多播PORT</param>  
        /// <returns></returns>
        public bool SetTXMulticastIR(string ip, string multicastAddr, int multicastPort)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Rejects the control group and port, as in the RS232 version.
            if (multicastAddr == "231.255.255.245" && multicastPort == 44340)
            {
                return false;
            }



            SwitchIRmulti data = new SwitchIRmulti();
            data.switchType = SwitchType.SWH_MULTICAST;
            data.multicastAddr = new char[20];
            multicastAddr.ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = multicastPort;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_IR_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Sent without waiting for a reply; a 3-second bound on the send.
            if (sendTcpMsgWithTimeOut(ip, nowdata, 3000))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 配置单播模式IR收发
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool SetTXUnicastIR(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            SwitchIRmulti data = new SwitchIRmulti();
            // Unicast mode set through the multicast layout with a blank address and port 0.
            data.switchType = SwitchType.SWH_UNICAST;
            data.multicastAddr = new char[20];
            "".ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_IR_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWithTimeOut(ip, nowdata, 3000))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 单播模式下切换IR通道
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="swAddress">切换目标的UUID地址</param>  
        /// <returns></returns>
        public bool SwitchIRChanel(string ip, string swAddress)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // UUID-only body for a unicast IR route.
            SwitchIRuni data = new SwitchIRuni();
            data.switchType = SwitchType.SWH_UNICAST;
            data.destUuid = new char[12];
            swAddress.ToCharArray().CopyTo(data.destUuid, 0);

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_IR_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Waits up to 3 s for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 组播模式下切换IR通道
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="multicastAddr">多播IP</param>
        /// <param name="multicastPort">多播PORT</param>  
        /// <returns></returns>
        public bool SwitchIRChanel(string ip, string multicastAddr, int multicastPort)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Same guard against the control group and port as the other multicast setters.
            if (multicastAddr == "231.255.255.245" && multicastPort == 44340)
            {
                return false;
            }

            SwitchIRmulti data = new SwitchIRmulti();
            data.switchType = SwitchType.SWH_MULTICAST;
            data.multicastAddr = new char[20];
            multicastAddr.ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = multicastPort;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_IR_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 广播模式下切换IR通道
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool SwitchIRChanelBoradcast(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            SwitchIRmulti data = new SwitchIRmulti();
            // Broadcast body with a blank address and port 0.
            data.switchType = SwitchType.SWH_BROADCAST;
            data.multicastAddr = new char[20];
            "".ToCharArray().CopyTo(data.multicastAddr, 0);
            data.multicastPort = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_IR_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取IR矩阵的通道信息
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public string GetIRSwitchInf(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            // Header-only query, like GetRS232SwitchInf.
            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_IR_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 5000);
            // The first check requires only the 80-byte header; the 84-byte check follows once the
            // message type is confirmed.
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_IR_SWH)
            {
                if (recieve.Length < 84)
                    return null;
                var channelbytes = recieve.Skip(80).Take(4).ToArray();
                // Same 0/1/2 decoding of the switchType low byte as GetRS232SwitchInf.
                if (channelbytes[0] == 0)
                {
                    SwitchIRuni switchinfo = new SwitchIRuni();

                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (SwitchIRuni)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        retstr += "UNICAST";
                        retstr += "," + CharArrayToString(switchinfo.destUuid);
                        return retstr;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if (channelbytes[0] == 1)
                {
                    SwitchIRmulti switchinfo = new SwitchIRmulti();

                    try
                    {
                        var switchbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                        switchinfo = (SwitchIRmulti)BytesToStruct(switchbytes, switchinfo.GetType());
                        string retstr = String.Empty;
                        retstr += "MULTICAST";
                        // An empty multicast entry gives "MULTICAST,:0", which GetIRConnect treats
                        // as not connected.
                        retstr += "," + CharArrayToString(switchinfo.multicastAddr) + ":" + switchinfo.multicastPort.ToString();
                        return retstr;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else if (channelbytes[0] == 2)
                {
                    // The same "BORADCAST" literal as the RS232 query.
                    return "BORADCAST";
                }
            }
            return null;
        }
        /// <summary>
        /// 检查服务与IR矩阵
        /// </summary>
        /// <param name="ip">视频矩阵IP</param>
        /// <returns></returns>
        public bool GetIRConnect(string ip)
        {
            var state = GetIRSwitchInf(ip);
            if (state != null)
            {
                // Same connected/not-connected strings as GetRS232Connect.
                if (state != "" && state != "UNICAST," && state != "MULTICAST,:0")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 解除IR模块的单播/组播
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool IRDisconnect(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            //没有自定义的消息体

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            // Header-only clear, with ask_flag 0 within 3 s counting as success.
            senddata.msgType = MSG_TYPE_CLR_IR_SWH;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取网络配置
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public object GetNetWorkConfig(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            // A zeroed NetConfig goes out as the request body; HostName is left unset.
            NetConfig data = new NetConfig();
            data.ip = new char[20];
            "".ToCharArray().CopyTo(data.ip, 0);
            data.netMode = 0;
            data.GateWay = new char[20];
            "".ToCharArray().CopyTo(data.GateWay, 0);
            data.subNetMask = new char[20];
            "".ToCharArray().CopyTo(data.subNetMask, 0);

            // NetConfig marshals to 4 + 20 + 20 + 20 + 56 = 120 bytes.
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_NET_CFG;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // 3-second bound, with the raw reply returned.
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_NET_CFG)
            {
                NetConfig netConfig = new NetConfig();

                try
                {
                    var netbytes = recieve.Skip(80).Take(recieve.Length - 80).ToArray();
                    // Returned boxed as object, so callers must cast to NetConfig; a short body
                    // makes the cast throw and the catch return null.
                    netConfig = (NetConfig)BytesToStruct(netbytes, netConfig.GetType());

                    return netConfig;
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }       
        /// <summary>
        /// 配置网络
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool SetNetWorkConfig(string ip, NetConfig config)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // The caller's NetConfig is marshaled unchanged, so its char arrays must already be
            // filled.
            byte[] structdata = StructToBytes(config);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_NET_CFG;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 5-second wait; ask_flag 0 is success.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }                       
        /// <summary>
        /// 获取串口配置
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public object GetRS232Config(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            RS232Config data = new RS232Config();
            // The request body carries fixed values; only the reply's body is used.
            data.baudrate = 2400;
            data.databit = 5;
            data.stopbit = 0;
            data.parity = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_SRL_CFG;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_SRL_CFG)
            {
                RS232Config rs232 = new RS232Config();

                // This decode is outside any try, so a reply body too short for RS232Config
                // reaches the caller as an exception.
                rs232 = (RS232Config)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), rs232.GetType());
                return rs232;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 配置串口
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool SetRS232Config(string ip, RS232Config config)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // RS232Config marshals to 1 + 1 + 4 + 4 = 10 bytes.
            byte[] structdata = StructToBytes(config);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SRL_CFG;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Returns the send result directly; no reply is read.
            return sendTcpMsgWithTimeOut(ip, nowdata, 5000);
        }
        /// <summary>
        /// 恢复出厂
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool FactoryReset(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_FACTORY_RESET;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            // Header-only and unacknowledged: true means the request was sent within 3 s.
            return sendTcpMsgWithTimeOut(ip, nowdata,3000);
        }
        /// <summary>
        /// 恢复局域网内所有设备出厂
        /// </summary>
        /// <returns></returns>
        public bool FactoryResetAll()
        {
            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_FACTORY_RESET;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            "all".ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            // Reaches every device on every local network through multicast, and returns true
            // before anything is sent.
            SendUDPMsg(nowdata);
            return true;
        }
        /// <summary>
        /// 重启
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool ReBoot(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_REBOOT;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            // Unacknowledged like FactoryReset.
            return sendTcpMsgWithTimeOut(ip, nowdata, 3000);
        }
        /// <summary>
        /// 广播重启
        /// </summary>
        /// <returns></returns>
        public bool ReBootAll()
        {

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_REBOOT;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            "all".ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            // Multicast reboot to all devices; returns true at once.
            SendUDPMsg(nowdata);
            return true;
        }
        /// <summary>
        /// 硬盘格式化
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool StoreFormat(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            storeFormat data = new storeFormat();
            // A one-byte body holding 0 is appended to the header.
            data.format = 0;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_STORE_FORMAT;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Waits up to 600000 ms, that is ten minutes, for the ask_flag reply.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 600000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取录制配置
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public object GetRecordType(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            RecordType data = new RecordType();
            data.recodeType = 0;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_RECORD_TYPE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // 3-second bound; the reply body is decoded as RecordType.
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_RECORD_TYPE)
            {
                RecordType record = new RecordType();

                // Outside a try, as in GetRS232Config; the result is returned boxed as RecordType.
                record = (RecordType)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), record.GetType());
                return record;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 配置录制前准备
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public bool SetRecordType(string ip, RecordType config)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;


            byte[] structdata = StructToBytes(config);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_RECORD_TYPE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // ask_flag 0 within 5 s is success.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 取得录制文件列表
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>       
        /// <param name="keyWord">关键字检索</param>
        /// <param name="beginDateTime">检索开始UTC时间 0为不设置</param>
        /// <param name="endDateTime">检索结束UTC时间 0为不设置</param>
        /// <returns></returns>
        public List<RecordFile> GetRecordList(string ip,string keyWord ,int beginDateTime, int endDateTime)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            RequestRecordList data = new RequestRecordList();
            data.NameKey = new char[10];
            // keyWord must not be null and must be at most 10 characters.
            keyWord.ToCharArray().CopyTo(data.NameKey, 0);
            data.beginDateTime = beginDateTime;
            data.endDateTime = endDateTime;
            // RequestRecordList marshals to 10 + 4 + 4 = 18 bytes.
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_RECORD_LIST;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // Ten seconds for all pages. Null means failure or timeout, while an empty list means
            // no files or a page whose SSID failed.
            return sendTcpMsgGetFileListWithTimeout(ip, nowdata,10000);
        }
        /// <summary>
        /// 录制文件删除
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>       
        /// <param name="filename">录制文件名字</param>
        /// <returns></returns>
        public bool DeleteRecordFile(string ip, string filename)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            DeleteFile data = new DeleteFile();
            data.FileName = new char[56];
            // File name as listed in RecordFile.Name, up to 56 characters.
            filename.ToCharArray().CopyTo(data.FileName, 0);
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_RECORD_DELETE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // 5-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000)== 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// OSD开关
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="state">时间打开状态</param>
        /// <returns></returns>
        public bool SetOSDstatus(string ip, bool state)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            TimeOsdEnable data = new TimeOsdEnable();
            // true is sent as 0 and false as 1.
            if (state)
            {
                data.osdenable = 0;
            }
            else
            {
                data.osdenable = 1;
            }
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_TIME_OSD;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);


            // 3-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置信息OSD开关
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="state">打开状态</param>
        /// <returns></returns>
        public bool SetInfoOSDstatus(string ip, bool state)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            InfoOsdEnable data = new InfoOsdEnable();
            // true is sent as 1 here, unlike the time OSD.
            if (state)
            {
                data.enable = 1;
            }
            else
            {
                data.enable = 0;
            }
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_INFOOSD;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // 3-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取模拟音频状态
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <returns></returns>
        public object GetRxAnalogAudioState(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            // The only request in the class sent with ask_flag 1.
            senddata.ask_flag = 1;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_RX_MAUDIO;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);

            // Header-only query with a 3-second bound.
            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_RX_MAUDIO)
            {
                RXanalogAudio state = new RXanalogAudio();
                try
                {
                    // A short body is caught and returns null; on success a boxed RXanalogAudio is
                    // returned.
                    state = (RXanalogAudio)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), state.GetType());
                }
                catch
                {
                    return null;
                }

                return state;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 关闭/打开模拟音频
        /// </summary>
        /// <param name="ip">目标IP</TcodeAdd>
        /// <param name="state">true->使能 false->关闭</param>
        /// <returns></returns>
        public bool SetRxAnalogAudioState(string ip, bool state)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            RXanalogAudio data = new RXanalogAudio();
            // true is sent as 1 and false as 0.
            if (state)
            {
                data.enable = 1;
            }
            else
            {
                data.enable = 0;
            }
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_RX_MAUDIO;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);


            // 5-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Enable RS232 通道
        /// </summary>
        /// <param name="ip">服务器IP</param>
        /// <returns></returns>
        public bool StarSendAndReceiveRS232(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 44339);            
            // Each call overwrites clientRs232, so call EndSendAndReceiveRS232 before opening a
            // channel to another device.
            clientRs232 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // A blocking Connect with no explicit timeout, unlike the per-command helpers.
                clientRs232.Connect(endpoint);
                Thread.Sleep(50);
                // Same readiness test as the command helpers: a socket already readable after 50
                // ms is closed and reported as a failure.
                if (!clientRs232.Poll(10, SelectMode.SelectRead))
                {

                    // The reader is a foreground thread, so it keeps the process alive until its
                    // loop ends or EndSendAndReceiveRS232 aborts it.
                    Rs232Receive = new System.Threading.Thread(ReceiveRS232);
                    Rs232Receive.Start();
                    return true;
                    
                }
                clientRs232.Close();
                return false;
            }
            catch
            {
                return false;
            }           
        }
        /// <summary>
        /// 发送RS232信息
        /// </summary>
        /// <param name="ip">服务器IP</param>
        /// <param name="message">消息</param>
        /// <returns></returns>
        public bool SendRS232(string ip, Byte[] message)
        {
            // Requires StarSendAndReceiveRS232 to have opened the socket first.
            if (clientRs232 == null)
                return false;
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;
            try
            {
                IPAddress reip = ((IPEndPoint)clientRs232.RemoteEndPoint).Address;
                // The ip argument must match the connected peer's address text exactly, in the
                // same dotted form.
                if (ip != reip.ToString())
                {
                    return false;
                }
                // A readable socket is taken as closed or busy, and nothing is sent.
                if (clientRs232.Poll(10, SelectMode.SelectRead))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            RS232Send data = new RS232Send();
            data.CtrlSite = CtrlSite_em.IPH400_PLAT_CTRL;
            data.destUuid = new char[12];
            "".ToCharArray().CopyTo(data.destUuid, 0);
            // The payload is copied into a fixed 400-byte buffer, so more than 400 bytes makes
            // CopyTo throw.
            data.szBuffer = new byte[400];
            message.CopyTo(data.szBuffer, 0);

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            // 16 covers CtrlSite (4 bytes) and destUuid (12). A 10-byte message gives msgSize 26,
            // though the marshaled body is always 4 + 12 + 400 = 416 bytes.
            senddata.msgSize = 16+message.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SEBD_SRL_DATA;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            try
            {
                // Written on the shared socket; any reply is picked up by ReceiveRS232, not by
                // this call.
                clientRs232.Send(nowdata, nowdata.Length, SocketFlags.None);
            }
            catch
            {
                return false;
            }
            return true;
        }        
        /// <summary>
        /// 接收RS232信息
        /// </summary>
        private void ReceiveRS232()
        {
            // Captures the peer address once and uses it for every callback.
            IPAddress ip = ((IPEndPoint)clientRs232.RemoteEndPoint).Address;
            while (true)
            {
                // Poll with SelectRead returns true when data is waiting or the peer has closed,
                // and either case ends the loop; otherwise Receive blocks until data arrives.
                if (clientRs232.Poll(10, SelectMode.SelectRead))
                {

                    break;
                }

                byte[] recieveBytes = new byte[2048];
                int reLength = 0;
                try
                {
                    // After a socket error reLength stays 0, giving an empty array that the length
                    // check below skips.
                    reLength = clientRs232.Receive(recieveBytes, recieveBytes.Length, SocketFlags.None);
                }
                catch
                {
                    new Exception("DisConnect");
                }
                if (recieveBytes != null)
                {
                    // Each read is handled as one message; pieces of a message split across reads
                    // are not joined.
                    byte[] dataRev = recieveBytes.Skip(0).Take(reLength).ToArray();
                    if (dataRev == null)
                        continue;
                    // Reads shorter than the header are skipped.
                    if (dataRev.Length < 80)
                        continue;
                    iph400MsgHead msghead = new iph400MsgHead();
                    msghead = (iph400MsgHead)BytesToStruct(dataRev.Skip(0).Take(80).ToArray(), msghead.GetType());
                    if (!CheckSSID(msghead))
                        continue;
                    if (msghead.msgType == MSG_TYPE_SEBD_SRL_DATA )
                    {
                        try
                        {
                            byte[] msgbody = dataRev.Skip(80).Take(dataRev.Length - 80).ToArray();
                            // Strips the 16-byte CtrlSite and destUuid prefix, leaving the payload
                            // plus whatever padding the device sent.
                            var data1 = msgbody.Skip(16).Take(msgbody.Length - 16).ToArray();
                            // A null callback throws inside this try, and the message is dropped.
                            getRS232MsgCallBack(data1, ip.ToString());
                        }
                        catch
                        {
                            continue;
                        }
                        
                    }
                }
                // 1 ms pause per pass.
                Thread.Sleep(1);

            }
        }
        /// <summary>
        /// 获取发送信息回调
        /// </summary>
        /// <param name="callback">回调函数</param>
        public void GetRS232Msg(GetRS232MsgCallBack callback)
        {
            getRS232MsgCallBack = callback;
        }
        /// <summary>
        /// 停止收发RS232
        /// </summary>
        /// <returns></returns>
        public bool EndSendAndReceiveRS232()
        {
            // clientRs232 is not reset to null, so a later SendRS232 fails on the closed socket in
            // its RemoteEndPoint check and returns false.
            if (clientRs232 != null)
            {
                if (Rs232Receive != null)
                {
                    Rs232Receive.Abort();
                }
                clientRs232.Close();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 用完RS232后关闭
        /// </summary>
        /// <param name="ip">服务器IP</param>
        /// <param name="message">消息</param>
        /// <returns></returns>
        public bool SendRS232AndCloseClient(string ip, Byte[] message)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Builds the same message as SendRS232 but sends it over a fresh short-lived
            // connection, independent of clientRs232.
            RS232Send data = new RS232Send();
            data.CtrlSite = CtrlSite_em.IPH400_PLAT_CTRL;
            data.destUuid = new char[12];
            "".ToCharArray().CopyTo(data.destUuid, 0);
            data.szBuffer = new byte[400];
            message.CopyTo(data.szBuffer, 0);

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 16+message.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SEBD_SRL_DATA;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // No reply is read; the send is bounded to 5 s.
            if (sendTcpMsgWithTimeOut(ip, nowdata,5000 ))
            {
                return true;
            }
            return false;          
        }
        /// <summary>
        /// Enable IR通道
        /// </summary>
        /// <param name="ip">服务器IP</param>
        /// <returns></returns>
        public bool StarSendAndReceiveIR(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), 44339);
            // Replaces clientIR, as the RS232 opener replaces its socket.
            clientIR = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                clientIR.Connect(endpoint);
                Thread.Sleep(50);
                if (!clientIR.Poll(10, SelectMode.SelectRead))
                {

                    // Foreground reader thread, ended by EndSendAndReceiveIR or by its loop
                    // exiting.
                    IRReceive = new System.Threading.Thread(ReceiveIR);
                    IRReceive.Start();
                    return true;

                }
                clientIR.Close();
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 发送IR信息
        /// </summary>
        /// <param name="ip">服务器IP</param>
        /// <param name="message">消息</param>
        /// <returns></returns>
        public bool SendIR(string ip, Byte[] message)
        {
            // Requires StarSendAndReceiveIR to have opened the socket.
            if (clientIR == null)
                return false;

            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;
            try
            {
                // The ip argument must match the connected peer's address text.
                IPAddress reip = ((IPEndPoint)clientIR.RemoteEndPoint).Address;
                if (ip != reip.ToString())
                {
                    return false;
                }
                if (clientIR.Poll(10, SelectMode.SelectRead))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            IRSend data = new IRSend();
            data.CtrlSite = CtrlSite_em.IPH400_PLAT_CTRL;
            data.destUuid = new char[12];
            "".ToCharArray().CopyTo(data.destUuid, 0);
            // The keycode buffer holds 1000 chars, so the message must not be longer than that.
            data.irKeycode = new char[1000];
            message.CopyTo(data.irKeycode, 0);

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            // Same 16-byte prefix arithmetic as RS232: a 20-byte keycode gives msgSize 36.
            senddata.msgSize = 16 + message.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SEBD_IR_DATA;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            try
            {
                // Written on the shared IR socket; replies go to ReceiveIR.
                clientIR.Send(nowdata, nowdata.Length, SocketFlags.None);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 接收IR信息
        /// </summary>
        private void ReceiveIR()
        {
            // The peer address is captured, but callbacks receive the header's destAddr text
            // instead.
            IPAddress ip = ((IPEndPoint)clientIR.RemoteEndPoint).Address;
            while (true)
            {
                // Readable before Receive, meaning data waiting or peer closed, ends the loop.
                if (clientIR.Poll(10, SelectMode.SelectRead))
                {

                    break;
                }

                byte[] recieveBytes = new byte[2048];
                int reLength = 0;
                try
                {
                    // On an exception reLength stays 0 and the read is skipped below.
                    reLength = clientIR.Receive(recieveBytes, recieveBytes.Length, SocketFlags.None);
                }
                catch
                {
                    new Exception("DisConnect");
                }
                if (recieveBytes != null)
                {
                    byte[] dataRev = recieveBytes.Skip(0).Take(reLength).ToArray();
                    if (dataRev != null)
                    {
                        // Only reads of at least 80 bytes with a matching SSID and the IR data
                        // code reach the callback.
                        if (dataRev.Length >= 80)
                        {
                            iph400MsgHead msghead = new iph400MsgHead();
                            msghead = (iph400MsgHead)BytesToStruct(dataRev.Skip(0).Take(80).ToArray(), msghead.GetType());

                            if (CheckSSID(msghead))
                            {
                                if (msghead.msgType == MSG_TYPE_SEBD_IR_DATA )
                                {
                                    try
                                    {
                                        byte[] msgbody = dataRev.Skip(80).Take(dataRev.Length - 80).ToArray();
                                        // Drops the 16-byte CtrlSite and destUuid prefix.
                                        var data1 = msgbody.Skip(16).Take(msgbody.Length - 16).ToArray();
                                        // Exceptions here, a null callback included, are swallowed
                                        // and the loop continues.
                                        getIRMsgCallBack(data1, CharArrayToString(msghead.destAddr));
                                    }
                                    catch
                                    { }

                                }
                            }
                        }


                    }
                }


            }
        }
        /// <summary>
        /// 获取发送信息回调
        /// </summary>
        /// <param name="callback">回调函数</param>
        public void GetIRMsg(GetIRMsgCallBack callback)
        {
            getIRMsgCallBack = callback;
        }
        /// <summary>
        /// 停止收发IR
        /// </summary>
        /// <returns></returns>
        public bool EndSendAndReceiveIR()
        {
            // Aborts the reader and closes the socket; clientIR keeps pointing at the closed
            // socket.
            if (clientIR != null)
            {
                if (IRReceive != null)
                {
                    IRReceive.Abort();
                }
                clientIR.Close();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 用完IR后关闭
        /// </summary>
        /// <param name="ip">服务器IP</param>
        /// <param name="message">消息</param>
        /// <returns></returns>
        public bool SendIRAndCloseClient(string ip, Byte[] message)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Same message as SendIR, but over a fresh connection unrelated to clientIR.
            IRSend data = new IRSend();
            data.CtrlSite = CtrlSite_em.IPH400_PLAT_CTRL;
            data.destUuid = new char[12];
            "".ToCharArray().CopyTo(data.destUuid, 0);
            data.irKeycode = new char[1000];
            message.CopyTo(data.irKeycode, 0);

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 16 + message.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SEBD_IR_DATA;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // No reply is read; 5-second bound on the send.
            if (sendTcpMsgWithTimeOut(ip, nowdata, 5000))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置HDMI输出信息
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="HDMIinfo">需要配置的信息</param>
        /// <returns></returns>
        public bool SetHDMIinfo(string ip, RxHDMIinfo HDMIinfo)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Three ints in order (resolution, video mode, deep color), 12 bytes.
            byte[] structdata = StructToBytes(HDMIinfo);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_RX_HDMIINFO;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 3-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取HDMI输出信息
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public object GetHDMIinfo(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_RX_HDMIINFO;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);

            var recieve =sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            // The header and body decodes share one try here, so a short body returns null instead
            // of throwing.
            try
            {
                iph400MsgHead retmsghead = new iph400MsgHead();
                var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
                retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
                if (!CheckSSID(retmsghead))
                {
                    return null;
                }
                if (retmsghead.msgType == MSG_TYPE_GET_RX_HDMIINFO)
                {
                    RxHDMIinfo HDMIinfo = new RxHDMIinfo();
                    HDMIinfo = (RxHDMIinfo)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), HDMIinfo.GetType());

                    return HDMIinfo;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }       
        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public Stream GetPreviewImage(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_IMAGE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);

            // First step: ask the device to prepare the image; a non-zero ask_flag or a timeout
            // stops here with null.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) != 0)
            {
                return null;
            }
            // Second step: fetch the JPEG over HTTP, bounded to 8 s.
            Stream st = GetImageStreamWithTimeOut(ip, 8000);
            return st;
        }
        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        private Stream GetImageStream(string ip)
        {

            try
            {
                // A plain HTTP GET of a fixed path on the default port 80 at the device's IP.
                var req = (HttpWebRequest)WebRequest.Create("http://" + ip + "/platform-image.jpg");

                // KeepAlive off, so the connection closes after the single image.
                req.KeepAlive = false;

                var response = req.GetResponse();
                // The caller owns the returned stream and must dispose it.
                return response.GetResponseStream();
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 预览 有超时
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="timeout">超时时间 单位ms</param>
        /// <returns></returns>
        internal Stream GetImageStreamWithTimeOut(string ip, int timeout)
        {
            // Starts as Stream.Null, so a timeout yields Stream.Null while a failed request yields
            // null; callers must test for both.
            Stream ss = Stream.Null;
            new TaskFactory().StartNew(() =>
            {
                ss = GetImageStream(ip);

            }).Wait(timeout);
            return ss;
        }
        /// <summary>
        /// 设置音频格式
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="type">音频格式</param>
        /// <returns></returns>       
        public bool SetTxAudioTransType(string ip,AudioTransType type)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // AudioTransType is a single int: 2 for AAC, 3 for PCM.
            byte[] structdata = StructToBytes(type);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_AUDIO_TRANS;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // Allows 8 s for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 8000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置局域网内所有设备音频格式
        /// </summary>
        /// <param name="type">音频格式</param>
        /// <returns></returns> 
        public bool SetAllTxAudioTransType(AudioTransType type)
        {
            byte[] structdata = StructToBytes(type);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_AUDIO_TRANS;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            "all".ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);


            // Multicast to all devices; returns true before anything is sent.
            SendUDPMsg(nowdata);
            return true;
        }
        /// <summary>
        /// 获取音频格式
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>         
        public object GetTxAudioTransType(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_AUDIO_TRANS;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);

            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_AUDIO_TRANS)
            {
                AudioTransType audioInfo = new AudioTransType();

                // Outside a try, so a body shorter than 4 bytes reaches the caller as an
                // exception.
                audioInfo = (AudioTransType)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), audioInfo.GetType());
                return audioInfo;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 设置编码码率
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="bitrate">码率</param>
        /// <returns></returns>
        public bool SetTxBitrate(string ip, BitRate bitrate)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Channel number and bitrate, 8 bytes.
            byte[] structdata = StructToBytes(bitrate);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_E_VENC_BITRATE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 5-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取编码码率
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>   
        public object GetTxBitrate(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_E_VENC_BITRATE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            var recieve =sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_E_VENC_BITRATE)
            {
                BitRate bitrate = new BitRate();

                // Returned boxed as BitRate; outside a try like the other simple getters.
                bitrate = (BitRate)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), bitrate.GetType());
                return bitrate;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 设置译码码率
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="bitrate">码率</param>
        /// <returns></returns>
        public bool SetRxBitrate(string ip, BitRate bitrate)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            byte[] structdata = StructToBytes(bitrate);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            // The decoder-side code 0x34 instead of the encoder-side 0x30, with the same BitRate
            // body.
            senddata.msgType = MSG_TYPE_SET_D_VENC_BITRATE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取译码码率
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>   
        public object GetRxBitrate(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_D_VENC_BITRATE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);
            var recieve =sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            iph400MsgHead retmsghead = new iph400MsgHead();
            var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
            retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
            if (!CheckSSID(retmsghead))
            {
                return null;
            }
            if (retmsghead.msgType == MSG_TYPE_GET_D_VENC_BITRATE)
            {
                BitRate bitrate = new BitRate();

                // Same decoding as GetTxBitrate, with the decoder-side reply code.
                bitrate = (BitRate)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), bitrate.GetType());
                return bitrate;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 批量升级
        /// </summary>
        /// <param name="localip">本地IP</param>
        /// <param name="devType">设备类型</param>
        /// <param name="filename">升级文件</param>
        /// <returns></returns>
        public bool BatchUprade(string localip, DeviceType devType, string filename)
        {
            IPAddress send_ip = null;
            // localip is only validated and copied into the body; the request itself goes to every
            // device by multicast.
            if (!IPAddress.TryParse(localip, out send_ip))
                return false;

            Batch_Upgrade data = new Batch_Upgrade();
            data.szHost = new char[20];
            localip.ToCharArray().CopyTo(data.szHost, 0);
            data.UpgradeFile = new char[56];
            filename.ToCharArray().CopyTo(data.UpgradeFile, 0);
            data.devtype = devType;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_BATCH_UPGRADE;
            senddata.subMsgType = 0;
            // Uppercase "ALL" here, where the other broadcast methods use lowercase "all".
            senddata.destAddr = new char[20];
            "ALL".ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            
            // Returns true at once; progress arrives later as UpgradeStatus notices on the UDP
            // listener.
            SendUDPMsg(nowdata);
            return true;
        }
        /// <summary>
        /// 设置HDMI或译码输出色彩参数
        /// </summary>      
        /// <param name="ip">目标IP</param>
        /// <param name="Luminance">亮度[0-255]</param>
        /// <param name="Contrast">对比度[0-255]</param>
        /// <param name="Hue">色相[0-255]</param>        
        /// <param name="Saturation">色彩饱和度[0-255]</param>
        /// <returns></returns>
        public bool SetHDMIparam(string ip,int Luminance , int Contrast, int Hue, int Saturation)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // Values pass through unchecked; the struct documents 0-255 for each.
            HDMIParam data = new HDMIParam();
            data.Luminance = Luminance;
            data.Contrast = Contrast;
            data.Hue = Hue;
            data.Saturation = Saturation;
            data.SetGet = 0;

            // HDMIParam marshals to 1 + 16 = 17 bytes.
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_HDMI_PARAM;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取HDMI或译码输出色彩参数
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public object GetHDMIparam(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            HDMIParam data = new HDMIParam();
             // SetGet 1 turns the shared code into a read; the four values go out as zeros.
             data.SetGet = 1;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_HDMI_PARAM;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            var recieve =sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            try
            {
                iph400MsgHead retmsghead = new iph400MsgHead();
                var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
                retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
                if (!CheckSSID(retmsghead))
                {
                    return null;
                }
                if (retmsghead.msgType == MSG_TYPE_HDMI_PARAM)
                {
                    HDMIParam hdmiInfo = new HDMIParam();
                    // The reply reuses HDMIParam, so SetGet is decoded together with the four
                    // values.
                    hdmiInfo = (HDMIParam)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), hdmiInfo.GetType());

                    return hdmiInfo;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// 多地址显示配号
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="index">显示序列号</param>
        /// <returns></returns>
        public bool ShowWallSerial (string ip,int index)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            ImageSerial data = new ImageSerial();
            // Flag 1 shows the number index on the output.
            data.Flag = 1;
            data.Serial = index;

            // ImageSerial marshals to 1 + 4 = 5 bytes.
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SERIAL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 多地址显示隐藏画面配号
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public bool HideWallSerial(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            ImageSerial data = new ImageSerial();
            // Flag 0 hides the number; Serial is sent as 0.
            data.Flag = 0;
            data.Serial = 0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_SERIAL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置屏幕切割
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="start_x">起始x坐标</param>
        /// <param name="start_y">起始y座标</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns></returns>
        public bool SetWallSplit(string ip,int start_x,int start_y,int width,int height, bool waitBack = true)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            WallSplit data = new WallSplit();
            // Four ints, 16 bytes: the origin and then the size of the region shown.
            data.start_x = start_x;
            data.start_y = start_y;
            data.width = width;
            data.height = height;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_WALL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            // With waitBack the device's ask_flag decides. Without it, sendTcpMsg is called
            // directly with no outer timeout, and a completed send counts as 0.
            int flag = -1;
            if (waitBack)
            {
                flag = sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000);
            }
            else
            {
                flag = sendTcpMsg(ip, nowdata) ? 0 : -1;
            }
            if (flag == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 取消屏幕切割
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public bool ReSetWallSplit(string ip, bool waitBack = true)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            WallSplit data = new WallSplit();
            // An all-zero region clears the split.
            data.start_x = 0;
            data.start_y = 0;
            data.width = 0;
            data.height = 0;
            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_WALL;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];

            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);

            int flag = -1;
            if (waitBack)
            {
                // 3 s here against 5 s in SetWallSplit.
                flag = sendTcpMsgWaitBackWithTimeout(ip, nowdata, 3000);
            }
            else
            {
                flag = sendTcpMsg(ip, nowdata) ? 0 : -1;
            }

            if (flag == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取TX分辨率
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public object GetTxInputResolution(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;
            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_E_SIGNAL_RESOLUTION;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);

            var recieve = sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            // One try covers both decodes, so a short body returns null.
            try
            {
                iph400MsgHead retmsghead = new iph400MsgHead();
                var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
                retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
                if (!CheckSSID(retmsghead))
                {
                    return null;
                }
                if (retmsghead.msgType == MSG_TYPE_GET_E_SIGNAL_RESOLUTION)
                {
                    TxSignalResolution rxhdmiInfo = new TxSignalResolution();
                    rxhdmiInfo = (TxSignalResolution)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), rxhdmiInfo.GetType());

                    return rxhdmiInfo;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// 设置全局矩阵超时事件
        /// </summary>
        /// <param name="timeout">超时</param>
        /// <returns></returns>
        public bool SetVideoTimeOutAll(vTimeout timeout)
        {
            VideoTimeOut data = new VideoTimeOut();
            // The enum value is the timeout in seconds, sent as a 4-byte int.
            data.timeout = timeout;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_VIDEO_TIMEOUT;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            "all".ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // Multicast to every device; returns true at once.
            SendUDPMsg(nowdata);
            return true;
        }
        /// <summary>
        /// 设置 DVI / HDMI 模式
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="status">true HDMI false DVI</param>
        /// <returns></returns>
        public bool SetDVIMode(string ip,bool status)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            // The conversion below turns the boolean into the int the device reads.
            DVIMode data = new DVIMode();
            // DVIMode takes 0 for HDMI and 1 for DVI.
            data.status = status?0:1;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_DVIMODE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 5-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取 DVI / HDMI 模式
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public object GetDVIMode (string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_DVIMODE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);

            var recieve =sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            try
            {
                iph400MsgHead retmsghead = new iph400MsgHead();
                var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
                retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
                if (!CheckSSID(retmsghead))
                {
                    return null;
                }
                if (retmsghead.msgType == MSG_TYPE_GET_DVIMODE)
                {
                    DVIMode dviInfo = new DVIMode();
                    // Returned boxed; DVIMode documents status 0 as HDMI and 1 as DVI.
                    dviInfo = (DVIMode)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), dviInfo.GetType());

                    return dviInfo;
                }
            }
            catch
            {
                return null;
            }
           return null;
        }
        /// <summary>
        /// 设置 HDMI 模式 音频开关
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <param name="status">true HDMI开 false HDMI关</param>
        /// <returns></returns>
        public bool SetAudioMode(string ip, bool status)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return false;

            AudioMode data = new AudioMode();
            // true sends 1 and false 0; the struct also lists a value 2 that this method never
            // sends.
            data.status = status?1:0;

            byte[] structdata = StructToBytes(data);

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = structdata.Length;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_SET_AUDIOMODE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);

            byte[] nowdata = new byte[headdata.Length + structdata.Length];
            headdata.CopyTo(nowdata, 0);
            structdata.CopyTo(nowdata, headdata.Length);
            // 5-second wait for ask_flag 0.
            if (sendTcpMsgWaitBackWithTimeout(ip, nowdata, 5000) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取 HDMI 模式 音频开关
        /// </summary>
        /// <param name="ip">目标IP</param>
        /// <returns></returns>
        public object GetAudioMode(string ip)
        {
            IPAddress send_ip = null;
            if (!IPAddress.TryParse(ip, out send_ip))
                return null;

            iph400MsgHead senddata = new iph400MsgHead();
            senddata.ask_flag = 0;
            senddata.msgSize = 0;    //消息头大小加消息体大小
            senddata.msgType = MSG_TYPE_GET_AUDIOMODE;
            senddata.subMsgType = 0;
            senddata.destAddr = new char[20];
            ip.ToCharArray().CopyTo(senddata.destAddr, 0);
            senddata.timeStamp = new char[15];
            DateTime.Now.ToString("yyyyMMddHHmmss").ToCharArray().CopyTo(senddata.timeStamp, 0);
            senddata.ssid = new char[33];
            GetSSID(CharArrayToString(senddata.timeStamp)).ToCharArray().CopyTo(senddata.ssid, 0);
            byte[] headdata = StructToBytes(senddata);
            byte[] nowdata = new byte[headdata.Length];
            headdata.CopyTo(nowdata, 0);

            var recieve =sendTcpMsgWaitReturnWithTimeout(ip, nowdata, 3000);
            if (recieve == null || recieve.Length < 80)
                return null;
            try
            {
                iph400MsgHead retmsghead = new iph400MsgHead();
                var retmsgheadbytes = recieve.Skip(0).Take(80).ToArray();
                retmsghead = (iph400MsgHead)BytesToStruct(retmsgheadbytes, retmsghead.GetType());
                if (!CheckSSID(retmsghead))
                {
                    return null;
                }
                if (retmsghead.msgType == MSG_TYPE_GET_AUDIOMODE)
                {
                    AudioMode dviInfo = new AudioMode();
                    // Returned boxed as AudioMode; a short body is caught and yields null.
                    dviInfo = (AudioMode)BytesToStruct(recieve.Skip(80).Take(recieve.Length - 80).ToArray(), dviInfo.GetType());

                    return dviInfo;
                }
            }
            catch
            {
                return null;
            }

            return null;
        }
        #endregion

        #region Tools
        /// <summary>
        /// Marshals a struct, following its layout attributes, into Marshal.SizeOf bytes; any
        /// exception returns null.
        /// </summary>
        public byte[] StructToBytes(object obj)
        {
            try
            {
                int size = Marshal.SizeOf(obj);
                byte[] bytes = new byte[size];
                IntPtr structPtr = Marshal.AllocHGlobal(size);
                // Zeroes the unmanaged buffer first, so padding and unset bytes come out as 0
                // rather than leftover memory.
                Marshal.Copy(bytes, 0, structPtr, size);
                // fDeleteOld is false because the buffer holds no earlier structure to free.
                Marshal.StructureToPtr(obj, structPtr, false);
                Marshal.Copy(structPtr, bytes, 0, size);
                Marshal.FreeHGlobal(structPtr);
                return bytes;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Reads exactly Marshal.SizeOf(type) bytes from the start of buff and ignores the rest. A
        /// shorter buffer returns null, which the callers' unboxing casts turn into an exception.
        /// </summary>
        public object BytesToStruct(byte[] buff, Type type)
        {
            try
            {
                int size = Marshal.SizeOf(type);
                if (size > buff.Length)
                {
                    return null;
                }
                IntPtr structPtr = Marshal.AllocHGlobal(size);
                // Copies only the struct's size, so trailing bytes in a longer reply are ignored.
                Marshal.Copy(buff, 0, structPtr, size);
                object obj = Marshal.PtrToStructure(structPtr, type);
                Marshal.FreeHGlobal(structPtr);
                return obj;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Reads a zero-terminated char field: null gives "", and reading stops at the first zero
        /// char, so a full array with no zero yields every character.
        /// </summary>
        public string CharArrayToString(char[] charArray)
        {
            if (charArray == null)
            {
                return "";
            }
            string retString = string.Empty;
            foreach (char ch in charArray)
            {
                if (ch == 0x00)
                {
                    break;
                }
                // Appends one char at a time; fields here are at most 128 chars long.
                retString += ch;
            }
            return retString;
        }

        /// <summary>
        /// The SSID is the hex MD5 of the hex MD5 of the timestamp followed by a fixed suffix. Both
        /// ends must use the same suffix, or CheckSSID fails on every message.
        /// </summary>
        private string GetSSID(string timeStamp)
        {
            string str1 = timeStamp + "YOUR-SSID-SALT";
            var ret = MD5Encrypt32(str1);
            return MD5Encrypt32(ret);
        }
        /// <summary>
        /// Recomputes the SSID from the header's own timestamp and compares it; since GetSSID
        /// always returns 32 characters, a header whose ssid is empty fails.
        /// </summary>
        private bool CheckSSID(iph400MsgHead head)
        {
            string time = CharArrayToString(head.timeStamp);
            string ssid = CharArrayToString(head.ssid);
            string ouSSID = GetSSID(time);
            if (ssid == ouSSID)
                return true;
            else
                return false;
        }
        //32位MD5加密
        private string MD5Encrypt32(string word)
        {
            // Hashes the ASCII bytes of word; any non-ASCII character becomes '?' before hashing.
            string i = word;
            StringBuilder builder = new StringBuilder();
            byte[] b = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(i));

            for (int j = 0; j < b.Length; j++)
            {
                // "x2" gives two lowercase hex digits per byte, so the 16-byte digest becomes a
                // 32-character string that fits the 33-char ssid field.
                builder.Append(b[j].ToString("x2"));
            }

            return builder.ToString();
        }

        #endregion
    }
}
