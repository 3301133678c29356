/*
 * Runs a text command server over TCP inside the main form. InitTcpServer fills the help list,
 * attaches handlers to Program.MyServer, points it at the local IP and port 7788, and starts it
 * only when the Server/Enable setting is "1". Each received packet is decoded as ASCII and handed,
 * with the sending client, to CmdProcess on its own background STA thread, and every newly
 * connected client gets a greeting with the version. CheckDevice turns a command argument, given
 * as either UUID or device name, into an IP/UUID pair from the decoder list, the encoder list or
 * both. The JSON helpers wrap JavaScriptSerializer.
 */
using IPH;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace IPH400
{
    public partial class MainForm : CCWin.CCSkinMain
    {

        /// <summary>
        /// Returns the IP and UUID of the first device whose UUID or name, turned into a string by
        /// CharArrayToString, exactly equals keyWord (a case-sensitive == comparison). For example,
        /// keyWord "RX1" that matches the DevName of the second decoder returns that decoder's IP
        /// and UUID. When nothing matches, or checkType is none of the three handled values, both
        /// fields come back as empty strings rather than null, so callers must test the fields.
        /// </summary>
        private IPandUUID CheckDevice(string keyWord,CheckDeviceType checkType)
        {
            IPandUUID ipuuid = new IPandUUID();
            // Both fields start empty, and these are the values returned when no device matches.
            ipuuid.IP = "";ipuuid.UUID = "";

            if (checkType == CheckDeviceType.IPH400_DEC)
            {
                // The Where query is deferred, so Count() and each FirstOrDefault() below run the
                // filter over DeviceRXlist again. IP and UUID are each taken from the first match
                // of a separate pass.
                var results = Program.Device.DeviceRXlist.Where(dev => CharArrayToString(dev.UUID) == keyWord || CharArrayToString(dev.DevName) == keyWord);
                // A non-zero count guarantees that FirstOrDefault finds a real match and does not
                // return a default element.
                if (results.Count() != 0)
                {
                    ipuuid.IP = CharArrayToString(results.FirstOrDefault().IP);
                    ipuuid.UUID = CharArrayToString(results.FirstOrDefault().UUID);
                    return ipuuid;
                }

            }
            else if (checkType == CheckDeviceType.IPH400_ENC)
            {
                // Same lookup as the decoder branch, but against DeviceTXlist.
                var results = Program.Device.DeviceTXlist.Where(dev => CharArrayToString(dev.UUID) == keyWord || CharArrayToString(dev.DevName) == keyWord);
                if (results.Count() != 0)
                {
                    ipuuid.IP = CharArrayToString(results.FirstOrDefault().IP);
                    ipuuid.UUID = CharArrayToString(results.FirstOrDefault().UUID);
                    return ipuuid;
                }
            }
            else if(checkType == CheckDeviceType.IPH400_ALL)
            {
                // Searches the list that Program.ConcatList returns for the two null arguments.
                var devicelist = Program.ConcatList(null, null);
                // ToList materialises the matches before devicelist.Clear() below. A deferred
                // query like the ones in the other branches would run against the emptied list and
                // always find nothing.
                var results = devicelist.Where(dev => CharArrayToString(dev.UUID) == keyWord || CharArrayToString(dev.DevName) == keyWord).ToList();
                // Empties the list that ConcatList returned, once the matches have been copied
                // out.
                devicelist.Clear();
                if (results.Count() != 0)
                {
                    ipuuid.IP = CharArrayToString(results.FirstOrDefault().IP);
                    ipuuid.UUID = CharArrayToString(results.FirstOrDefault().UUID);
                    return ipuuid;
                }
            }

            // Reached on no match or on an unhandled checkType, and returns the empty pair set
            // above.
            return ipuuid;
        }

        /// <summary>
        /// Deserializes json into the runtime type given, and the caller must cast the returned
        /// object. A new serializer is made on every call, so command threads running at the same
        /// time share no serializer instance.
        /// </summary>
        public object JsonStringToObject(string json,Type type)
        {
            JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
            return javascriptSerializer.Deserialize(json, type);
        }

        /// <summary>
        /// Serializes any object graph to a JSON string with a fresh serializer.
        /// </summary>
        public string ObjectToJsonString(object obj)
        {
            JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
            return javascriptSerializer.Serialize(obj);
        }
        /// <summary>
        /// Generic-list overload, which yields a JSON array of the elements.
        /// </summary>
        public string ObjectListToJsonString<T>(List<T> list)
        {
            JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
            return javascriptSerializer.Serialize(list);
        }

        /// <summary>
        /// ArrayList overload, where each element is serialized by its own runtime type, so mixed
        /// element types are allowed.
        /// </summary>
        public string ObjectListToJsonString(ArrayList list)
        {
            JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
            return javascriptSerializer.Serialize(list);
        }

        /// <summary>
        /// The help list is filled and the event handlers are attached before Start, so no client
        /// event can fire before its handler exists. Calling this twice would append the help
        /// entries again and subscribe each handler a second time.
        /// </summary>
        void InitTcpServer()
        {
            // Appends every command description to helplist. The method only adds entries, so each
            // call grows the list.
            HelpInfos();

            // Receive, client-count, connect and disconnect events are all routed to this form's
            // handlers.
            Program.MyServer.OnRecevice += new EventHandler<NetWorkHelper.TcpServerReceviceaEventArgs>(MyServer_OnRecevice);
            Program.MyServer.OnReturnClientCount += new EventHandler<NetWorkHelper.TcpServerReturnClientCountEventArgs>(MyServer_OnReturnClientCount);
            Program.MyServer.OnOnlineClient += new EventHandler<NetWorkHelper.TcpServerClientEventArgs>(MyServer_OnOnlineClient);
            Program.MyServer.OnOfflineClient += new EventHandler<NetWorkHelper.TcpServerClientEventArgs>(MyServer_OnOfflineClient);

            // The server binds to the address returned by GetLocalIP, with the fixed port set
            // next.
            Program.MyServer.ServerIp = GetLocalIP();
            Program.MyServer.ServerPort = 7788;

            // The server starts only if the INI value for key Enable in section Server is exactly
            // "1". Any other value, or a missing key, leaves the server configured but not
            // listening.
            if(ini_Config.GetValue("Server", "Enable") == "1")
            {
                Program.MyServer.Start();
            }

        }

        /// <summary>
        /// Each packet is processed on its own new thread, so a slow command does not hold up the
        /// receive event. It also means that commands from the same client can run at the same time
        /// and finish in any order.
        /// </summary>
        void MyServer_OnRecevice(object sender, NetWorkHelper.TcpServerReceviceaEventArgs e)
        {
            // The whole payload is decoded as ASCII, so any byte above 0x7F becomes '?'. e.IClient
            // is captured so that CmdProcess can reply to the client that sent the packet.
            Thread thread = new Thread(() => CmdProcess(Encoding.ASCII.GetString(e.Data), e.IClient))
            {
                // A background thread does not keep the process alive after the form closes.
                IsBackground = true
            };
            // The apartment state must be set before Start, because calling SetApartmentState on a
            // thread that has already started throws.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        void MyServer_OnOnlineClient(object sender, NetWorkHelper.TcpServerClientEventArgs e)
        {
            // The greeting is sent to the new client only, as ASCII with CRLF line endings, and
            // the second line carries Program.Security.Version.
            Program.MyServer.SendData(e.IClient, Encoding.ASCII.GetBytes("Wellcome IP Streaming Server\r\nVersion:" + Program.Security.Version + "\r\n"));
        }

        void MyServer_OnOfflineClient(object sender, NetWorkHelper.TcpServerClientEventArgs e)
        {
        }
        void MyServer_OnReturnClientCount(object sender, NetWorkHelper.TcpServerReturnClientCountEventArgs e)
        {
        }




        /// <summary>
        /// Builds helplist with one entry per command, in the order they are added. Each entry is a
        /// usage line, followed by CRLF-separated lines that give the function and the meaning and
        /// allowed values of each parameter.
        /// </summary>
        void HelpInfos()
        {
            helplist.Add("GetDevices\r\nfunction: Get device list.");
            // In the usage lines, square brackets mark arguments, and words such as "To" are
            // written literally between arguments.
            helplist.Add("SwitchVideo [tx] To [rx] [audiofollow]\r\nfunction: Switch video stream from encoder to decoder.\r\ntx:txUUID or txNAME\r\nrx: rxUUID or rxNAME\r\naudiofollow: (empty)or Audiofollow");
            helplist.Add("DisconnectVideo [rx] [audiofollow]\r\nfunction: Disconnect decoder video stream.\r\nrx:rxUUID or rxNAME\r\naudiofollow:(empty) or Audiofollow");
            helplist.Add("GetVideoStatus [rx]\r\nfunction: Get encoder video steam connection status.\r\nrx:rxUUID or rxNAME");
            helplist.Add("SetVideoRTSP [rx] To [rtsp]\r\nfunction: Switch video stream form rtsp stream to decoder.\r\nrx:rxUUID or rxNAME\r\nrtsp:rtsp address");
            helplist.Add("SaveVideoPreset [presetname]\r\nfunction: Save current video stream connection status to local config.\r\npresetname:presetname");
            helplist.Add("RecallVideoPreset [presetname] [audiofollow]\r\nfunction: Apply local video stream connection status config.\r\npresetname:presetname\r\naudiofollow:(empty) or Audiofollow");
            helplist.Add("DeleteVideoPreset [presetname]\r\nfunction: Delete saved video stream connection status.\r\npresetname:presetname");
            helplist.Add("SwitchAudio [tx] to [rx]\r\nfunction: Switch audio stream from encoder to decoder.\r\ntx:txUUID or txNAME\r\nrx:rxUUID or rxNAME");
            helplist.Add("DisconnectAudio [rx]\r\nfunction: Disconnect decoder audio stream.\r\nrx:rxUUID or rxNAME");
            helplist.Add("GetAudioState [rx]\r\nfunction: Get encoder audio steam connection status.\r\nrx:rxUUID or rxNAME");
            helplist.Add("SaveAudioPreset [presetname]\r\nfunction: Save current audio stream connection status to local config.\r\npresetname:presetname");
            helplist.Add("RecallAudioPreset [presetname]\r\nfunction: Apply local audio stream connection status config.\r\npresetname:presetname");
            helplist.Add("DeleteAudioPreset [presetname]\r\nfunction: Delete saved audio stream connection status.\r\npresetname:presetname");
            helplist.Add("SwitchRs232 [dev1] To [dev2]\r\nfunction: Switch RS232 stream from dev1 to dev2.\r\ndev1:devUUID or devNAME\r\ndev2:devUUID or devNAME");
            helplist.Add("DisconnectRs232 [dev]\r\nfunction: Disconnect device RS232 stream.\r\ndev:UUID or NAME");
            helplist.Add("GetRs232State [dev]\r\nfunction: Get device RS232 steam connection status.\r\ndev:UUID or NAME");
            helplist.Add("SaveRs232Preset [presetname]\r\nfunction: Save current RS232 stream connection status to local config.\r\npresetname:presetname");
            helplist.Add("RecallRs232Preset [presetname]\r\nfunction: Apply local RS232 stream connection status config.\r\npresetname:presetname");
            helplist.Add("DeleteRs232Preset [presetname]\r\nfunction: Delete saved RS232 stream connection status.\r\npresetname:presetname");
            helplist.Add("SwitchIR [dev1] To [dev2]\r\nfunction: Switch IR stream from dev1 to dev2.\r\ndev1:devUUID or devNAME\r\ndev2:devUUID or devNAME");
            helplist.Add("DisconnectIR [dev]\r\nfunction: Disconnect device IR stream.\r\ndev:UUID or NAME");
            helplist.Add("GetIRState [dev]\r\nfunction: Get device IR steam connection status.\r\ndev:UUID or NAME");
            helplist.Add("SaveIRPreset [presetname]\r\nfunction: Save current IR stream connection status to local config.\r\npresetname:presetname");
            helplist.Add("RecallIRPreset [presetname]\r\nfunction: Apply local IR stream connection status config.\r\npresetname:presetname");
            helplist.Add("DeleteIRPreset [presetname]\r\nfunction: Delete saved IR stream connection status.\r\npresetname:presetname");
            helplist.Add("StartRecoding [rx]\r\nfunction: Decoder device start recoding.\r\nrx:rxUUID or rxNAME");
            helplist.Add("StopRecoding [rx]\r\nfunction: Decoder device stop recoding.\r\nrx:rxUUID or rxNAME");
            helplist.Add("CheckRecoding [rx]\r\nfunction: Determine if the decoder is recording.\r\nrx:rxUUID or rxNAME");
            helplist.Add("FormatStorage [rx]\r\nfunction: Format the decoder external storage device.\r\nrx:rxUUID or rxNAME");
            helplist.Add("SetRecordMode [rx] To [mode]\r\nfunction: Set decoder recoding mode.\r\nrx:rxUUID or rxNAME\r\nmode:STOP(stop recoding after no storage capacity left),COVER(cover recoding after no storage capacity left)");
            helplist.Add("GetRecordMode [rx]\r\nfunction: Get decoder recoding mode.\r\nrx:rxUUID or rxNAME");
            helplist.Add("GetRecordFiles [rx]\r\nfunction: Get decoder recoded files.\r\nrx:rxUUID or rxNAME");
            helplist.Add("DeleteRecordFile [rx] [filename]\r\nfunction: Delete decoder recoded file.\r\nrx:rxUUID or rxNAME\r\nfilename:record filename");
            // Parameters inside angle brackets are given as a single comma-separated group after
            // "To", in the order shown.
            helplist.Add("SetNetconfig [dev] To <[ip address],[subnet mask],[gateway],[dhcp],[host name]>\r\nfunction: Set device network config.\r\ndev: UUID or NAME\r\nip address:ip address\r\nsubnet mask:subnet mask\r\ngateway:gateway\r\ndhcp:ON,OFF\r\nhost name:host name(maxlength:56,[0-9a-zA-Z])");
            helplist.Add("GetNetconfig [dev]\r\nfunction: Get device network config.\r\ndev: UUID or NAME");
            // The allowed values are listed in braces, and the parameter separators here are
            // full-width colons.
            helplist.Add("SetRs232Config [dev] To <[baudrate],[databit],[stopbit],[parity]>\r\nfunction: Set device RS232 config.\r\ndev: UUID or NAME\r\nbaudrate：{ '2400', '4800', '9600', '19200', '38400', '57600', '115200' }\r\ndatabit：{ '7', '8' }\r\nstopbit：{ '1', '1.5', '2' }\r\nparity：{ 'NONE', 'ODD', 'EVEN' }");
            helplist.Add("GetRs232Config [dev]\r\nfunction: Get device RS232 config.\r\ndev: UUID or NAME");
            helplist.Add("SetEncodeBitrate [tx] [bitrate]\r\nfunction: Set encoder encode bitrate.\r\ntx:txUUID or txNAME\r\nbitrate:1-30");
            helplist.Add("GetEncodeBitrate [tx]\r\nfunction: Get encoder current encode bitrate.\r\ntx:txUUID or txNAME");
            helplist.Add("SetRecodingBitrate [rx] [bitrate]\r\nfunction: Set decoder recoding bitrate.\r\nrx:rxUUID or rxNAME\r\nbitrate:1-10");
            helplist.Add("GetRecodingBitrate [rx]\r\nfunction: Get decoder current recoding bitrate.\r\nrx:rxUUID or rxNAME");
            // Besides a UUID or a name, Reboot, Factory and RecorrectTime also list ALL as a
            // target.
            helplist.Add("Reboot [dev]\r\nfunction: Reboot device.\r\ndev: UUID or NAME , ALL");
            helplist.Add("Factory [dev]\r\nfunction: Factory reset device.\r\ndev: UUID or NAME , ALL");
            helplist.Add("RecorrectTime [dev]\r\nfunction: Recorrect device Internal clock.\r\ndev: UUID or NAME , ALL");
            helplist.Add("ShowOSD [dev]\r\nfunction: Show device information in the lower left corner of the screen.\r\ndev: UUID or NAME");
            helplist.Add("HideOSD [dev]\r\nfunction: Hide device information in the lower left corner of the screen.\r\ndev: UUID or NAME");
            helplist.Add("SetHDMIOutput [dev] To <[resolution],[colorspace],[deepcolor]>\r\nfunction: Set device output video config.\r\ndev: UUID or NAME\r\nresolution: 1080P25Hz,1080P30Hz,1080P50Hz,1080P60Hz,1080I50Hz,1080I60Hz,720P50Hz,720P60Hz\r\ncolorspace:RGB444,YCBCR444\r\ndeepcolor:10bit,12bit");
            helplist.Add("GetHDMIOutput [dev]\r\nfunction: Get device output video config.\r\ndev: UUID or NAME");
            helplist.Add("SetImageParam [dev] To <[Luminance],[Contrast],[Hue],[Saturation]>\r\nfunction: Get device output video param.\r\ndev:UUID or NAME \r\nLuminance:0-100\r\nContrast:0-100\r\nHue:0-100\r\nSaturation:0-100");
            helplist.Add("GetImageParam [dev]\r\nfunction: Get device output video param.\r\ndev:UUID or NAME");
            helplist.Add("SetAnalogAudio [rx] [sta]\r\nfunction: On or Off decoder analog audio.\r\nrx:rxUUID or rxNAME\r\nsta:'ON','OFF'");
            helplist.Add("GetAnalogAudio [rx]\r\nfunction: Get decoder analog audio status.\r\nrx:rxUUID or rxNAME");
            helplist.Add("ShowWallSerial [rx] [serial]\r\nfunction: Show serial number on decoder screen.\r\nrx:rxUUID or rxNAME\r\nserial:>0");
            helplist.Add("HideWallSerial [rx]\r\nfunction: Hide serial number on decoder screen.\r\nrx:rxUUID or rxNAME");
            // The help text requires x and y to be even, and width and height to be multiples of
            // 4.
            helplist.Add("SetVideoWall [rx] [x] [y] [width] [height]\r\nfunction: Set decoder intercept an area from connected encoder video stream.\r\nrx:rxUUID or rxNAME\r\nx:%2=0\r\ny:%2=0 \r\nwidth:%4=0\r\nheight:%4=0");
            helplist.Add("ReSetVideoWall [rx]\r\nfunction: Reset decoder intercept an area from connected encoder video stream.\r\nrx:rxUUID or rxNAME");
            helplist.Add("GetSourceResolution [tx]\r\nfunction: Get encoder input video source resolution.\r\ntx:txUUID or txNAME");
            // The mode and the line ending are joined by a colon into one argument, for example
            // ASCII:CRLF, and the command text follows it.
            helplist.Add("SendRs232Msg [dev] [m]:[e] [command]\r\nfunction: Send RS232 msg from device serial port.\r\ndev:UUID or NAME\r\nm:ASCII,HEX\r\ne:CR,LF,CRLF,NULL\r\ncommand:command");
            helplist.Add("SendIRMsg [dev] [code]\r\nfunction: Send IR code from device IR port.\r\ndev:UUID or NAME\r\ncode:hex code");

        }
    }
}
