// Part of the device stand-in (see Simulator.cs): one encoder or decoder, the state it keeps
// and the answer it gives to each request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IPH;

namespace DeviceSim
{
    /// <summary>
    /// A video or audio source held by a decoder.
    /// </summary>
    public class Route
    {
        public IPHManager.RtpType Rtp;
        public string Uuid = "";
        public string Host = "";
        public string Url = "";
    }

    /// <summary>
    /// Where a device's RS232 or IR port is routed.
    /// </summary>
    public class PortRoute
    {
        public IPHManager.SwitchType Type;
        public string Uuid = "";
        public string Address = "";
        public int Port;
    }

    public class Device
    {
        public readonly string IP;
        public readonly IPHManager.DeviceType Type;
        public readonly string UUID;
        public readonly string Name;
        public string Firmware;

        public Route Video, Audio;
        public PortRoute Rs232, IR;
        public IPHManager.NetConfig Net;
        public IPHManager.RS232Config SerialConfig;
        public IPHManager.RxHDMIinfo Hdmi;
        public IPHManager.HDMIParam Picture;
        public IPHManager.BitRate TxBitrate, RxBitrate;
        public IPHManager.AudioTransType AudioTrans;
        public IPHManager.WallSplit Wall;
        public IPHManager.ImageSerial WallSerial;
        public IPHManager.TxSignalResolution Input;
        public IPHManager.RtcTime Clock;
        public int AnalogAudio, DviMode, AudioMode, InfoOsd, TimeOsd, VideoTimeout, RecordType;
        /// <summary>0 while recording, 1 while not, as the host reads it.</summary>
        public int Recording;
        public List<IPHManager.RecordFile> Files;
        public int Reboots, FactoryResets;
        public readonly List<byte[]> Rs232Received = new List<byte[]>();
        public readonly List<string> IrReceived = new List<string>();
        /// <summary>Names of the messages received, in order.</summary>
        public readonly List<string> Received = new List<string>();

        readonly Simulator simulator;

        public Device(Simulator simulator, string ip, IPHManager.DeviceType type, string uuid, string name, string firmware)
        {
            this.simulator = simulator;
            IP = ip;
            Type = type;
            UUID = uuid;
            Name = name;
            Firmware = firmware;
            Reset();
        }

        public bool IsDecoder
        {
            get { return Type == IPHManager.DeviceType.IPH400_DEC || Type == IPHManager.DeviceType.IPH500_DEC; }
        }

        /// <summary>
        /// The factory state.
        /// </summary>
        public void Reset()
        {
            Video = new Route();
            Audio = new Route();
            Rs232 = new PortRoute();
            IR = new PortRoute();
            Net = new IPHManager.NetConfig { netMode = 0, ip = Wire.Chars(IP, 20), subNetMask = Wire.Chars("255.0.0.0", 20), GateWay = Wire.Chars("127.0.0.1", 20), HostName = Wire.Chars(Name, 56) };
            SerialConfig = new IPHManager.RS232Config { databit = 8, stopbit = 0, parity = 0, baudrate = 115200 };
            Hdmi = new IPHManager.RxHDMIinfo { Resolution = IPHManager.HDMIResolution.HDMI_1080P_60, VideoMode = IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_RGB444, DeepColor = IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_24BIT };
            Picture = new IPHManager.HDMIParam { SetGet = 1, Luminance = 50, Contrast = 50, Hue = 50, Saturation = 50 };
            TxBitrate = new IPHManager.BitRate { Chn = 0, Bitrate = 10 };
            RxBitrate = new IPHManager.BitRate { Chn = 0, Bitrate = 5 };
            AudioTrans = new IPHManager.AudioTransType { type = IPHManager.PayLoadType.AAC };
            Wall = new IPHManager.WallSplit();
            WallSerial = new IPHManager.ImageSerial();
            Input = Type == IPHManager.DeviceType.IPH500_ENC ? new IPHManager.TxSignalResolution { width = 3840, height = 2160 } : new IPHManager.TxSignalResolution { width = 1920, height = 1080 };
            AnalogAudio = 1;
            DviMode = 0;
            AudioMode = 0;
            InfoOsd = 0;
            TimeOsd = 1;
            RecordType = 0;
            Recording = 1;
            int start = (int)(new DateTime(2021, 1, 1, 8, 0, 0, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            Files = Enumerable.Range(1, IsDecoder ? 10 : 0).Select(i => new IPHManager.RecordFile
            {
                Name = Wire.Chars(string.Format("{0}_{1:D3}.mp4", UUID, i), 56),
                beginDateTime = start + i * 3600,
                endDateTime = start + i * 3600 + 1800,
                Size = 1048576L * i
            }).ToList();
        }

        /// <summary>
        /// The announcement that discovery expects.
        /// </summary>
        public byte[] Announcement()
        {
            IPHManager.DeviceInfo info = new IPHManager.DeviceInfo
            {
                IP = Wire.Chars(IP, 20),
                MainRtsp = Wire.Chars("rtsp://" + IP + ":8554/live/stream=1", 56),
                AuxRtsp = Wire.Chars("rtsp://" + IP + ":8554/live/stream=2", 56),
                deviceType = Type,
                UUID = Wire.Chars(UUID, 12),
                DevName = Wire.Chars(Name, 56),
                FirmWare = Wire.Chars(Firmware, 30),
                AVinfo = new IPHManager.IPH400AVinfo { Vwidth = Input.width, Vheight = Input.height, VfrmRate = 60, AsimpleRate = 48000 }
            };
            return Wire.Message("DEVICE_DISCOVER", "all", 0, info);
        }

        /// <summary>
        /// Handles one request and sends what the device answers; a request the device does not
        /// answer sends nothing.
        /// </summary>
        public void Handle(string name, IPHManager.iph400MsgHead head, byte[] body, Action<byte[]> send)
        {
            string timeStamp = new string(head.timeStamp.Take(14).ToArray()).TrimEnd('\0');
            string ssid = new string(head.ssid.Take(32).ToArray()).TrimEnd('\0');
            Func<object, byte[]> reply = value => Wire.Message(name, IP, 0, value, timeStamp, ssid);
            byte[] ack = reply(null);
            byte[] nak = Wire.Message(name, IP, 1, null, timeStamp, ssid);
            lock (this)
            {
                Received.Add(name);
                switch (name)
                {
                    case "SYNC_TIME":
                        Clock = Wire.Struct<IPHManager.RtcTime>(body);
                        return;
                    case "FACTORY_RESET":
                        FactoryResets++;
                        Reset();
                        return;
                    case "REBOOT":
                        Reboots++;
                        return;
                    case "SEBD_SRL_DATA":
                        Rs232Received.Add(body.Skip(16).Take(head.msgSize - 16).ToArray());
                        return;
                    case "SEBD_IR_DATA":
                        IrReceived.Add(Wire.Text(Wire.Struct<IPHManager.IRSend>(body).irKeycode));
                        return;
                    case "RECORD_MGR":
                        Recording = Wire.Struct<IPHManager.RecordMgr>(body).u8Mgr;
                        send(ack);
                        simulator.SendToHost(Wire.Message("REC_NOTIFY", "all", 0, new IPHManager.RecoredNotify { Uuid = Wire.Chars(UUID, 12), recordMgr = new IPHManager.RecordMgr { u8Mgr = Recording } }), IP);
                        return;
                    case "RECORD_STATU":
                        send(reply(new IPHManager.RecordMgr { u8Mgr = Recording }));
                        return;
                    case "SWITCH_CHANNEL":
                        Switch(body);
                        send(ack);
                        return;
                    case "GET_SWH_CHN":
                        send(reply(SwitchState(body)));
                        return;
                    case "CLR_RXV_SWH":
                    case "CLR_RXV_SWH_EXT":
                        if (name == "CLR_RXV_SWH_EXT" || Video.Rtp != IPHManager.RtpType.RTP_OUTUNICAST)
                            Video = new Route();
                        if (Wire.Struct<IPHManager.AVSwitchDevice>(body).audioFollow == 1)
                            Audio = new Route();
                        send(ack);
                        return;
                    case "CLR_RXA_SWH":
                        Audio = new Route();
                        send(ack);
                        return;
                    case "SET_SRL_SWH":
                        Rs232 = PortRouteOf(body);
                        send(ack);
                        return;
                    case "SET_IR_SWH":
                        IR = PortRouteOf(body);
                        send(ack);
                        return;
                    case "GET_SRL_SWH":
                        send(reply(PortRouteBody(Rs232)));
                        return;
                    case "GET_IR_SWH":
                        send(reply(PortRouteBody(IR)));
                        return;
                    case "CLR_SRL_SWH":
                        Rs232 = new PortRoute();
                        send(ack);
                        return;
                    case "CLR_IR_SWH":
                        IR = new PortRoute();
                        send(ack);
                        return;
                    case "SET_NET_CFG":
                        Net = Wire.Struct<IPHManager.NetConfig>(body);
                        send(ack);
                        return;
                    case "GET_NET_CFG":
                        send(reply(Net));
                        return;
                    case "SET_SRL_CFG":
                        SerialConfig = Wire.Struct<IPHManager.RS232Config>(body);
                        send(ack);
                        return;
                    case "GET_SRL_CFG":
                        send(reply(SerialConfig));
                        return;
                    case "SET_RX_HDMIINFO":
                        Hdmi = Wire.Struct<IPHManager.RxHDMIinfo>(body);
                        send(ack);
                        return;
                    case "GET_RX_HDMIINFO":
                        send(reply(Hdmi));
                        return;
                    case "HDMI_PARAM":
                        IPHManager.HDMIParam picture = Wire.Struct<IPHManager.HDMIParam>(body);
                        if (picture.SetGet == 1)
                        {
                            send(reply(Picture));
                            return;
                        }
                        Picture = picture;
                        Picture.SetGet = 1;
                        send(ack);
                        return;
                    case "SET_RX_MAUDIO":
                        AnalogAudio = Wire.Struct<IPHManager.RXanalogAudio>(body).enable;
                        send(ack);
                        return;
                    case "GET_RX_MAUDIO":
                        send(reply(new IPHManager.RXanalogAudio { enable = AnalogAudio }));
                        return;
                    case "SET_AUDIO_TRANS":
                        AudioTrans = Wire.Struct<IPHManager.AudioTransType>(body);
                        send(ack);
                        return;
                    case "GET_AUDIO_TRANS":
                        send(reply(AudioTrans));
                        return;
                    case "SET_E_VENC_BITRATE":
                        TxBitrate = Wire.Struct<IPHManager.BitRate>(body);
                        send(ack);
                        return;
                    case "GET_E_VENC_BITRATE":
                        send(reply(TxBitrate));
                        return;
                    case "SET_D_VENC_BITRATE":
                        RxBitrate = Wire.Struct<IPHManager.BitRate>(body);
                        send(ack);
                        return;
                    case "GET_D_VENC_BITRATE":
                        send(reply(RxBitrate));
                        return;
                    case "GET_E_SIGNAL_RESOLUTION":
                        send(reply(Input));
                        return;
                    case "SET_DVIMODE":
                        DviMode = Wire.Struct<IPHManager.DVIMode>(body).status;
                        send(ack);
                        return;
                    case "GET_DVIMODE":
                        send(reply(new IPHManager.DVIMode { status = DviMode }));
                        return;
                    case "SET_AUDIOMODE":
                        AudioMode = Wire.Struct<IPHManager.AudioMode>(body).status;
                        send(ack);
                        return;
                    case "GET_AUDIOMODE":
                        send(reply(new IPHManager.AudioMode { status = AudioMode }));
                        return;
                    case "TIME_OSD":
                        TimeOsd = Wire.Struct<IPHManager.TimeOsdEnable>(body).osdenable;
                        send(ack);
                        return;
                    case "INFOOSD":
                        InfoOsd = Wire.Struct<IPHManager.InfoOsdEnable>(body).enable;
                        send(ack);
                        return;
                    case "SET_SERIAL":
                        WallSerial = Wire.Struct<IPHManager.ImageSerial>(body);
                        send(ack);
                        return;
                    case "SET_WALL":
                        Wall = Wire.Struct<IPHManager.WallSplit>(body);
                        send(ack);
                        return;
                    case "SET_RECORD_TYPE":
                        RecordType = Wire.Struct<IPHManager.RecordType>(body).recodeType;
                        send(ack);
                        return;
                    case "GET_RECORD_TYPE":
                        send(reply(new IPHManager.RecordType { recodeType = RecordType }));
                        return;
                    case "STORE_FORMAT":
                        Files.Clear();
                        send(ack);
                        return;
                    case "RECORD_DELETE":
                        string file = Wire.Text(Wire.Struct<IPHManager.DeleteFile>(body).FileName);
                        send(Files.RemoveAll(f => Wire.Text(f.Name) == file) > 0 ? ack : nak);
                        return;
                    case "RECORD_LIST":
                        SendFileList(Wire.Struct<IPHManager.RequestRecordList>(body), reply, send);
                        return;
                    case "GET_IMAGE":
                        send(ack);
                        return;
                    case "SET_VIDEO_TIMEOUT":
                        VideoTimeout = (int)Wire.Struct<IPHManager.VideoTimeOut>(body).timeout;
                        return;
                    case "BATCH_UPGRADE":
                        IPHManager.Batch_Upgrade upgrade = Wire.Struct<IPHManager.Batch_Upgrade>(body);
                        if (upgrade.devtype == Type)
                            new Thread(() => Upgrade(Wire.Text(upgrade.UpgradeFile))) { IsBackground = true }.Start();
                        return;
                    default:
                        send(ack);
                        return;
                }
            }
        }

        void Switch(byte[] body)
        {
            IPHManager.AVSwitchDevice request = Wire.Struct<IPHManager.AVSwitchDevice>(body);
            if (request.rtpType == IPHManager.RtpType.RTP_OUTUNICAST)
            {
                Video = new Route { Rtp = request.rtpType, Url = Wire.Text(Wire.Struct<IPHManager.AVSwitchDeviceExternal>(body).destExternal) };
                return;
            }
            Route route = new Route { Rtp = request.rtpType, Uuid = Wire.Text(request.destUUID), Host = Wire.Text(request.destHost) };
            if (request.swType == 0)
            {
                Video = route;
                if (request.audioFollow == 1)
                    Audio = new Route { Rtp = route.Rtp, Uuid = route.Uuid, Host = route.Host };
            }
            else
                Audio = route;
        }

        object SwitchState(byte[] body)
        {
            IPHManager.AVSwitchDevice request = Wire.Struct<IPHManager.AVSwitchDevice>(body);
            if (request.rtpType == IPHManager.RtpType.RTP_OUTUNICAST || (request.swType == 0 && Video.Rtp == IPHManager.RtpType.RTP_OUTUNICAST))
                return new IPHManager.AVSwitchDeviceExternal { rtpType = IPHManager.RtpType.RTP_OUTUNICAST, destExternal = Wire.Chars(Video.Url, 128) };
            Route route = request.swType == 0 ? Video : Audio;
            return new IPHManager.AVSwitchDevice { rtpType = route.Rtp, swType = request.swType, destUUID = Wire.Chars(route.Uuid, 12), destHost = Wire.Chars(route.Host, 20) };
        }

        static PortRoute PortRouteOf(byte[] body)
        {
            IPHManager.SwitchRS232multi multi = Wire.Struct<IPHManager.SwitchRS232multi>(body);
            if (multi.switchType != IPHManager.SwitchType.SWH_UNICAST)
                return new PortRoute { Type = multi.switchType, Address = Wire.Text(multi.multicastAddr), Port = multi.multicastPort };
            return new PortRoute { Type = multi.switchType, Uuid = body.Length >= 16 ? Wire.Text(Wire.Struct<IPHManager.SwitchRS232uni>(body).destUuid) : "" };
        }

        static byte[] PortRouteBody(PortRoute route)
        {
            byte[] body = new byte[28];
            byte[] value = route.Type == IPHManager.SwitchType.SWH_UNICAST
                ? Wire.Bytes(new IPHManager.SwitchRS232uni { switchType = route.Type, destUuid = Wire.Chars(route.Uuid, 12) })
                : Wire.Bytes(new IPHManager.SwitchRS232multi { switchType = route.Type, multicastAddr = Wire.Chars(route.Address, 20), multicastPort = route.Port });
            value.CopyTo(body, 0);
            return body;
        }

        /// <summary>
        /// Sends the matching files seven to a page, each page as its own message.
        /// </summary>
        void SendFileList(IPHManager.RequestRecordList request, Func<object, byte[]> reply, Action<byte[]> send)
        {
            string key = Wire.Text(request.NameKey);
            List<IPHManager.RecordFile> files = Files.Where(f => Wire.Text(f.Name).Contains(key)
                && (request.beginDateTime == 0 || f.endDateTime >= request.beginDateTime)
                && (request.endDateTime == 0 || f.beginDateTime <= request.endDateTime)).ToList();
            int pages = Math.Max(1, (files.Count + 6) / 7);
            for (int page = 0; page < pages; page++)
            {
                IPHManager.RecordFile[] onPage = Enumerable.Range(0, 7)
                    .Select(i => page * 7 + i < files.Count ? files[page * 7 + i] : new IPHManager.RecordFile { Name = new char[56] })
                    .ToArray();
                send(reply(new IPHManager.ResponseRecordList { Total = (byte)files.Count, CurPage = (byte)page, file = onPage }));
                Thread.Sleep(100);
            }
        }

        void Upgrade(string file)
        {
            foreach (IPHManager.BatchUpgStatus status in new[] { IPHManager.BatchUpgStatus.UPGRADING_em, IPHManager.BatchUpgStatus.UPGRADSUCC_em })
            {
                simulator.SendToHost(Wire.Message("BTUPGRADE_STATUS", "all", 0, new IPHManager.UpgradeStatus { status = status, UUID = Wire.Chars(UUID, 12) }), IP);
                Thread.Sleep(1000);
            }
        }
    }
}
