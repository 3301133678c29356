/*
 * Parses one text command line, from a network client or typed at the console, and carries it out
 * against the video, audio, RS232 and IR devices held in Program.Device. CmdProcess trims the
 * line, takes its first word in upper case and walks a long if/else chain. Each branch tests that
 * word with Contains, so branch order decides which command wins when one name is part of another.
 * Most branches split the line on spaces, resolve a device name or UUID to an IP, call one
 * IPH.IPHManager method and answer through FeedBack with a status, an error type and a JSON-like
 * payload. Preset commands keep saved switch states in one INI file per signal kind under the
 * config folder, each guarded by its own lock object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using IniFile;
using NetWorkHelper;
using System.Configuration.Install;
using System.Management;

namespace IPH400
{
    public partial class MainForm : CCWin.CCSkinMain
    {
        /// <summary>
        /// Runs one command line. client is where the reply goes: HELP writes to the console when
        /// client is null, and every other reply goes through FeedBack with client passed along.
        /// Most branches check the token count first, then the arguments and the device, and only
        /// then call the device manager. A failed check answers Failed with an ErrorType and
        /// returns at once, so no device call is made after a rejected argument.
        /// </summary>
        private void CmdProcess(string msg, NetWorkHelper.IClient client)
        {
            // A null line is dropped without any reply, so the caller gets no FeedBack for it at
            // all.
            if (msg == null)
                return;
            // Only trailing CR and LF are removed, so "help\r\n" becomes "help" and matches the
            // HELP test below. Leading spaces are kept; a line such as " HELP" splits to an empty
            // first word, matches no branch and ends as an unknown command.
            msg = msg.TrimEnd(new char[] { '\r', '\n' });
            // Commands are told apart by their first word, so a word in an argument (an RS232
            // text such as "reboot all") does not pick another command.
            string command = msg.Split(' ')[0].ToUpper();
            // A fresh manager is created for each command line, and the per-device calls in every
            // branch below go through this one instance. The ALL forms of REBOOT, FACTORY and
            // RECORRECTTIME use Program.MainIph instead.
            IPH.IPHManager MyIPHManager = new IPH.IPHManager();
            // HELP is tested on the whole upper-cased line, not on the first word. A line such as
            // "HELP video" is therefore not help, and since no other branch name is part of HELP
            // it reaches the unknown-command branch at the end.
            if (msg.ToUpper() == "HELP")
            {
                string helpText = "";
                // Each helplist entry becomes a numbered block: a separator line, then the number
                // and a dot, then the entry text and a line break. Entry 0 is shown as number 1,
                // so the numbers run from 1 to helplist.Count.
                for (int i = 0; i < helplist.Count; i++)
                {
                    helpText += "= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = \r\n";
                    helpText += (i + 1) + ". \r\n";
                    helpText += helplist[i];
                    helpText += "\r\n";
                }


                // With no client the text goes to the console and the method returns. With a
                // client the text is sent raw as ASCII bytes through Program.MyServer rather than
                // wrapped by FeedBack, so HELP is the one reply that does not use the feedback
                // format.
                if (client == null)
                {
                    Console.Write(helpText + "\r\n");
                    return;
                }
                else
                    Program.MyServer.SendData(client, Encoding.ASCII.GetBytes(helpText + "\r\n"));
            }
            else if (command.Contains("GETDEVICESMOREINFO"))
            {
                // This branch must come before the GETDEVICES branch, because
                // Contains("GETDEVICES") is also true for GETDEVICESMOREINFO. When both the RX and
                // TX lists are empty the reply is Failed with No_Device; otherwise receivers are
                // listed first, then transmitters.
                if (Program.Device.DeviceRXlist.Count == 0 && Program.Device.DeviceTXlist.Count == 0)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetDevicesMoreInfo", "", ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // Each device adds one DeviceMoreInfo. Its base fields come from the device record
                // in the list, and its nested NETCONFIG, HDMIINFO and IMAGEPARAM parts come from
                // three live queries made for that device. A query that returns null leaves that
                // part as the new DeviceMoreInfo set it.
                List<DeviceMoreInfo> infolist = new List<DeviceMoreInfo>();

                // The TX list is fetched through Program.CopyList before the RX loop starts, and
                // the RX list is fetched the same way as the loop begins. Both loops then read
                // those results, not Program.Device directly.
                List<IPH.IPHManager.DeviceInfo> lsttx = Program.CopyList(Program.Device.DeviceTXlist);
                object infoobj;
                foreach (IPH.IPHManager.DeviceInfo dev in Program.CopyList(Program.Device.DeviceRXlist))
                {
                    DeviceMoreInfo onedevice = new DeviceMoreInfo();
                    onedevice.IP = CharArrayToString(dev.IP);
                    onedevice.UUID = CharArrayToString(dev.UUID);
                    onedevice.NAME = CharArrayToString(dev.DevName);
                    onedevice.TYPE = dev.deviceType.ToString();
                    onedevice.FIRMWARE = CharArrayToString(dev.FirmWare);
                    // Each query returns an object that is cast to its struct only when it is not
                    // null. A device that does not answer still appears, with its identity fields
                    // filled in and its details left empty.
                    infoobj = MyIPHManager.GetNetWorkConfig(onedevice.IP);
                    if (infoobj != null)
                    {
                        IPH.IPHManager.NetConfig netconfig = (IPH.IPHManager.NetConfig)infoobj;
                        onedevice.NETCONFIG.IP = CharArrayToString(netconfig.ip);
                        onedevice.NETCONFIG.NAME = CharArrayToString(netconfig.HostName);
                        onedevice.NETCONFIG.SUBMASK = CharArrayToString(netconfig.subNetMask);
                        onedevice.NETCONFIG.GATEWAY = CharArrayToString(netconfig.GateWay);
                        // netMode 0 is reported as STATIC and any other value as DHCP.
                        // GETNETCONFIG reads the same field with 1 meaning DHCP ON, and
                        // SETNETCONFIG writes 1 for ON and 0 for OFF.
                        onedevice.NETCONFIG.IPMODE = netconfig.netMode == 0 ? "STATIC" : "DHCP";
                    }
                    infoobj = MyIPHManager.GetHDMIinfo(onedevice.IP);
                    if (infoobj != null)
                    {
                        IPH.IPHManager.RxHDMIinfo hdmiinfo = (IPH.IPHManager.RxHDMIinfo)infoobj;
                        // The HDMI values are written with ToString, so each enum member appears
                        // by its member name, for example HDMI_1080P_60. This differs from the
                        // shorter texts that GETHDMIOUTPUT builds by hand.
                        onedevice.HDMIINFO.RESOLUTION = hdmiinfo.Resolution.ToString();
                        onedevice.HDMIINFO.VIDEOMODE = hdmiinfo.VideoMode.ToString();
                        onedevice.HDMIINFO.DEEPCOLOR = hdmiinfo.DeepColor.ToString();
                    }
                    infoobj = MyIPHManager.GetHDMIparam(onedevice.IP);
                    if (infoobj != null)
                    {
                        IPH.IPHManager.HDMIParam imageParam = (IPH.IPHManager.HDMIParam)infoobj;
                        // The four image values are copied as they are, with no range check.
                        // SETIMAGEPARAM only accepts values from 0 to 100 for the same four
                        // fields.
                        onedevice.IMAGEPARAM.Contrast = imageParam.Contrast;
                        onedevice.IMAGEPARAM.Hue = imageParam.Hue;
                        onedevice.IMAGEPARAM.Luminance = imageParam.Luminance;
                        onedevice.IMAGEPARAM.Saturation = imageParam.Saturation;
                    }
                    infolist.Add(onedevice);
                }


                // Transmitters get exactly the same three queries as receivers, including the HDMI
                // output and image queries. Their entries are appended after all receivers.
                foreach (IPH.IPHManager.DeviceInfo devtx in lsttx)
                {
                    DeviceMoreInfo onedevice = new DeviceMoreInfo();
                    onedevice.IP = CharArrayToString(devtx.IP);
                    onedevice.UUID = CharArrayToString(devtx.UUID);
                    onedevice.NAME = CharArrayToString(devtx.DevName);
                    onedevice.TYPE = devtx.deviceType.ToString();
                    onedevice.FIRMWARE = CharArrayToString(devtx.FirmWare);
                    infoobj = MyIPHManager.GetNetWorkConfig(onedevice.IP);
                    if (infoobj != null)
                    {
                        IPH.IPHManager.NetConfig netconfig = (IPH.IPHManager.NetConfig)infoobj;
                        onedevice.NETCONFIG.IP = CharArrayToString(netconfig.ip);
                        onedevice.NETCONFIG.NAME = CharArrayToString(netconfig.HostName);
                        onedevice.NETCONFIG.SUBMASK = CharArrayToString(netconfig.subNetMask);
                        onedevice.NETCONFIG.GATEWAY = CharArrayToString(netconfig.GateWay);
                        onedevice.NETCONFIG.IPMODE = netconfig.netMode == 0 ? "STATIC" : "DHCP";
                    }
                    infoobj = MyIPHManager.GetHDMIinfo(onedevice.IP);
                    if (infoobj != null)
                    {
                        IPH.IPHManager.RxHDMIinfo hdmiinfo = (IPH.IPHManager.RxHDMIinfo)infoobj;
                        onedevice.HDMIINFO.RESOLUTION = hdmiinfo.Resolution.ToString();
                        onedevice.HDMIINFO.VIDEOMODE = hdmiinfo.VideoMode.ToString();
                        onedevice.HDMIINFO.DEEPCOLOR = hdmiinfo.DeepColor.ToString();
                    }
                    infoobj = MyIPHManager.GetHDMIparam(onedevice.IP);
                    if (infoobj != null)
                    {
                        IPH.IPHManager.HDMIParam imageParam = (IPH.IPHManager.HDMIParam)infoobj;
                        onedevice.IMAGEPARAM.Contrast = imageParam.Contrast;
                        onedevice.IMAGEPARAM.Hue = imageParam.Hue;
                        onedevice.IMAGEPARAM.Luminance = imageParam.Luminance;
                        onedevice.IMAGEPARAM.Saturation = imageParam.Saturation;
                    }
                    infolist.Add(onedevice);
                }

                // The whole list is serialised by ObjectListToJsonString and sent as the payload
                // with Success, even when every live query returned null.
                string jsonstr = this.ObjectListToJsonString<DeviceMoreInfo>(infolist);
                FeedBack(client, FeedbackStatus.Success, "GetDevicesMoreInfo", "", ErrorType.Null, jsonstr);
            }
            else if (command.Contains("GETDEVICES"))
            {
                // This is the same empty test as the detailed variant. Both lists empty gives
                // Failed with No_Device and the quoted text Null as the payload.
                if (Program.Device.DeviceRXlist.Count == 0 && Program.Device.DeviceTXlist.Count == 0)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetDevices", "", ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The JSON array is built by hand. Each device adds an object with UUID, IP, NAME
                // and TYPE followed by a comma, receivers first. With two devices the text ends in
                // "},", and the TrimEnd below removes that last comma before "]" closes the array.
                String sendmsg = "";
                sendmsg += "[";
                List<IPH.IPHManager.DeviceInfo> lsttx = Program.CopyList(Program.Device.DeviceTXlist);
                foreach (IPH.IPHManager.DeviceInfo dev in Program.CopyList(Program.Device.DeviceRXlist))
                {
                    // TYPE is deviceType turned to text by string concatenation, so it shows in
                    // its ToString form, the same text the detailed variant puts in TYPE.
                    sendmsg += "{\"UUID\":\"" + CharArrayToString(dev.UUID) + "\",\"IP\":\"" + CharArrayToString(dev.IP) + "\",\"NAME\":\"" + CharArrayToString(dev.DevName) + "\",\"TYPE\":\"" + dev.deviceType + "\"},";
                }
                foreach (IPH.IPHManager.DeviceInfo devtx in lsttx)
                {
                    sendmsg += "{\"UUID\":\"" + CharArrayToString(devtx.UUID) + "\",\"IP\":\"" + CharArrayToString(devtx.IP) + "\",\"NAME\":\"" + CharArrayToString(devtx.DevName) + "\",\"TYPE\":\"" + devtx.deviceType + "\"},";
                }
                sendmsg = sendmsg.TrimEnd(new char[] { ',' });
                sendmsg += "]";
                FeedBack(client, FeedbackStatus.Success, "GetDevices", "", ErrorType.Null, sendmsg);
            }
            else if (command.Contains("SWITCHVIDEO"))
            {
                bool audiofollow = false;
                // Expected form: SWITCHVIDEO <tx> <word> <rx> [AUDIOFOLLOW]. Token 2 is never
                // read, so any word may sit between the two device names. AUDIOFOLLOW counts only
                // when it is the fifth of exactly five tokens, compared without case.
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length == 5 && cmdarr[4].ToUpper() == "AUDIOFOLLOW")
                {
                    audiofollow = true;
                }
                // Fewer than four tokens means the receiver name is missing. The AUDIOFOLLOW test
                // above reads token 4 only when exactly five tokens exist, so it cannot index past
                // the array even though it runs before this check.
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchVideo", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string rxname = cmdarr[3];
                // The transmitter is resolved as an encoder and the receiver as a decoder. An
                // empty IP from CheckDevice is treated as not found, and the check below turns
                // that into No_Device, naming the receiver text.
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ENC);
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;
                string rxipstr = rxip.IP;
                string txuuid = txip.UUID;
                if (txipstr == "" || rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchVideo", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The receiver is disconnected first, then linked to the transmitter by multicast,
                // with the same audiofollow flag for both calls. The disconnect result is not
                // checked; only the switch result decides Success or Failed.
                MyIPHManager.VideoDisconnect(rxipstr, audiofollow);
                bool ret = MyIPHManager.SwitchVideoChanelMulticast(rxipstr, txipstr, txuuid, audiofollow);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SwitchVideo", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("DISCONNECTVIDEO"))
            {
                bool audiofollow = false;
                // Form: DISCONNECTVIDEO <rx> [AUDIOFOLLOW]. AUDIOFOLLOW is honoured only when it
                // is the third of exactly three tokens, compared without case.
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length == 3 && cmdarr[2].ToUpper() == "AUDIOFOLLOW")
                {
                    audiofollow = true;
                }
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectVideo", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                string rxuuid = rxip.UUID;
                // When the receiver is not found, this reply names rxuuid from CheckDevice. The
                // other replies of this branch name the text the client sent.
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectVideo", rxuuid, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // VideoDisconnectExt is used here, while SWITCHVIDEO and the video preset recall
                // call VideoDisconnect before switching.
                bool ret = MyIPHManager.VideoDisconnectExt(rxipstr, audiofollow);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "DisconnectVideo", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETVIDEOSTATUS"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetVideoStatus", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                // The given name is resolved as a decoder, and the switch state is read from that
                // receiver.
                IPandUUID rxip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetVideoStatus", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // A null state means the query failed: the payload stays the bare text null and
                // the status is Failed. Otherwise the state text has the form KIND,target, and the
                // reply is Success whatever the kind.
                String retmsg = MyIPHManager.GetVideoSwitchState(rxipstr);
                String sendmsgjson = "null";
                string type = "UNICAST";
                string target = "";
                if (retmsg != null)
                {
                    // A kind with nothing after the comma, or an empty state, means no source is
                    // linked and is reported as NONE with an empty Target. Example:
                    // "MULTICAST,ab12" gives Type MULTICAST and Target ab12, while "MULTICAST,"
                    // gives Type NONE and Target "".
                    if (retmsg == "UNICAST," || retmsg == "MULTICAST," || retmsg == "EXTRTSP," || retmsg == "")
                    {
                        type = "NONE";
                    }
                    else
                    {
                        string[] retmsgarr = retmsg.Split(',');

                        // A first field other than the three known kinds keeps the starting value
                        // UNICAST as the Type, and the second field is still used as Target.
                        if (retmsgarr[0] == "UNICAST")
                            type = "UNICAST";
                        else if (retmsgarr[0] == "MULTICAST")
                            type = "MULTICAST";
                        else if (retmsgarr[0] == "EXTRTSP")
                            type = "EXTRTSP";

                        target = retmsgarr[1];
                    }
                    sendmsgjson = "{\"Type\":\"" + type + "\",\"Target\":\"" + target + "\"}";
                }
                FeedBack(client, retmsg != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetVideoStatus", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("SETVIDEORTSP"))
            {
                // Form: SETVIDEORTSP <rx> <word> <url>. Token 2 is not read, and the URL is token
                // 3 alone, so it cannot contain spaces.
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetVideoRTSP", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID rxip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                string rxuuid = rxip.UUID;
                string rtspurl = cmdarr[3].TrimEnd(new char[] { '\r', '\n' });
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetVideoRTSP", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                if (rtspurl.Length < 8 || rtspurl.Substring(0, 7).ToLower() != "rtsp://")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetVideoRTSP", rxuuid, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // SwitchVideoChanelExternal gets the receiver IP and the URL as given. No
                // disconnect call comes before it, unlike SWITCHVIDEO.
                bool ret = MyIPHManager.SwitchVideoChanelExternal(rxipstr, rtspurl);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetVideoRTSP", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SAVEVIDEOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // The name is token 1 with CR, LF and spaces trimmed. Because the line was split
                // on spaces, a preset name cannot contain a space.
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // NAME is refused because presets are found through the NAME section of the INI
                // file, which maps preset ids to names. A preset with that name would be confused
                // with that index.
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveVideoPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                // The lock on VideopresetFlag keeps save, recall and rename of video presets from
                // running on the file at the same time.
                lock (VideopresetFlag)
                {
                    // As this code uses it, VideoPreset.ini holds a NAME section of id=name pairs,
                    // plus one section per id holding rxUUID=state pairs. Save never creates an
                    // id: a name not listed under NAME is answered Failed with No_Device.
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\VideoPreset.ini");
                    // tmpkeys is a lazy query, so Count() and FirstOrDefault() each run it again,
                    // calling GetValue for every key each time. If two ids carry the same name,
                    // the first one listed is used.
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SaveVideoPreset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    // The id's whole section is removed before it is rewritten. Receivers that are
                    // not in the current RX list therefore lose any entry saved for them earlier
                    // instead of keeping it.
                    ini.RemoveSection(presetid);
                    // Only receivers are recorded. Each RX UUID is stored with the text
                    // GetVideoSwitchState returns, such as "MULTICAST,<tx uuid>" or
                    // "EXTRTSP,<url>", which RECALLVIDEOPRESET later splits on the comma.
                    List<IPH.IPHManager.DeviceInfo> lst = Program.CopyList(Program.Device.DeviceRXlist);
                    foreach (IPH.IPHManager.DeviceInfo device in lst)
                    {
                        string rxIP = CharArrayToString(device.IP);
                        string rxUUID = CharArrayToString(device.UUID);
                        String retmsg = MyIPHManager.GetVideoSwitchState(rxIP);
                        ini.SetValue(presetid, rxUUID, retmsg);
                    }
                    lst.Clear();
                }

                // Success is sent after the lock is released. It does not reflect the results of
                // the individual SetValue calls.
                FeedBack(client, FeedbackStatus.Success, "SaveVideoPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RECALLVIDEOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // AUDIOFOLLOW counts only when it is the third of exactly three tokens. It is then
                // passed to every disconnect and switch the recall makes.
                bool audiofollow = false;
                if (cmdarr.Length == 3 && cmdarr[2].ToUpper() == "AUDIOFOLLOW")
                {
                    audiofollow = true;
                }
                string presetname = cmdarr[1];
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // Recall checks that VideoPreset.ini exists and answers No_LocalConfig when it
                // does not. The save branch makes no such check.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\VideoPreset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallVideoPreset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallVideoPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                lock (VideopresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\VideoPreset.ini");

                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RecallVideoPreset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();

                    // Both lists are fetched once for the whole recall. The TX list is used only
                    // to turn a stored transmitter UUID into that transmitter's current IP.
                    List<IPH.IPHManager.DeviceInfo> lsttx = Program.CopyList(Program.Device.DeviceTXlist);
                    List<IPH.IPHManager.DeviceInfo> lstrx = Program.CopyList(Program.Device.DeviceRXlist);
                    foreach (IPH.IPHManager.DeviceInfo rxdevice in lstrx)
                    {
                        string rxIP = CharArrayToString(rxdevice.IP);
                        string rxUUID = CharArrayToString(rxdevice.UUID);
                        string rxName = CharArrayToString(rxdevice.DevName);
                        // Every known receiver is disconnected first, including those with no
                        // entry in this preset. A receiver without an entry therefore gets only
                        // this disconnect from the recall.
                        MyIPHManager.VideoDisconnect(rxIP, audiofollow);
                        string valuestr = ini.GetValue(presetid, rxUUID);
                        // A missing value, an empty one, or a kind with no target ("UNICAST," or
                        // "MULTICAST,") means the receiver had no source when the preset was
                        // saved, so nothing more is done for it.
                        if (valuestr != null && valuestr != "" && valuestr != "UNICAST," && valuestr != "MULTICAST,")
                        {
                            string[] valuestrarr = valuestr.Split(',');
                            // Example: the value "MULTICAST,ab12" looks for the transmitter whose
                            // UUID is ab12. If no such transmitter is known now, txip stays empty
                            // and no switch is tried for this receiver.
                            if (valuestrarr[0] == "MULTICAST")
                            {
                                string txuuid = valuestrarr[1];
                                string txip = "";
                                foreach (IPH.IPHManager.DeviceInfo txdevice in lsttx)
                                {
                                    if (CharArrayToString(txdevice.UUID) == txuuid)
                                    {
                                        txip = CharArrayToString(txdevice.IP);
                                        break;
                                    }
                                }
                                if (txip != "")
                                {
                                    // A failed switch does not fail the command. Instead, a new
                                    // thread runs DelaySwitchVideo with the same arguments and
                                    // false as the last one, so the reply does not wait for it.
                                    // rxIP and txip are declared inside the loop body, so each
                                    // thread captures its own values.
                                    if (!MyIPHManager.SwitchVideoChanelMulticast(rxIP, txip, txuuid, audiofollow))
                                    {
                                        Thread thread = new Thread(() => { DelaySwitchVideo(rxIP, txip, txuuid, audiofollow, false); });
                                        thread.Start();
                                    }
                                }
                            }
                            else if (valuestrarr[0] == "UNICAST")
                            {
                                // The unicast path does the same TX lookup by UUID, but calls
                                // SwitchVideoChanelUnicast and passes true as the last
                                // DelaySwitchVideo argument.
                                string uuid = valuestrarr[1];
                                string txip = "";
                                foreach (IPH.IPHManager.DeviceInfo txtemp in lsttx)
                                {
                                    if (CharArrayToString(txtemp.UUID) == uuid)
                                    {
                                        txip = CharArrayToString(txtemp.IP);
                                        break;
                                    }
                                }
                                if (txip != "")
                                {
                                    if (!MyIPHManager.SwitchVideoChanelUnicast(rxIP, txip, uuid, audiofollow))
                                    {
                                        Thread thread = new Thread(() => { DelaySwitchVideo(rxIP, txip, uuid, audiofollow, true); });
                                        thread.Start();
                                    }
                                }
                            }

                            else if (valuestrarr[0] == "EXTRTSP")
                            {
                                // For EXTRTSP the second field is the stored URL and is applied at
                                // once. Its result is not checked and no delayed thread is started
                                // for it.
                                string rtspurl = valuestrarr[1];
                                MyIPHManager.SwitchVideoChanelExternal(rxIP, rtspurl);
                            }
                        }
                    }
                    // The lists are cleared before the lock is left. The reply is Success whenever
                    // the preset name was found, whatever each receiver's switch returned.
                    lstrx.Clear();
                    lsttx.Clear();
                }
                FeedBack(client, FeedbackStatus.Success, "RecallVideoPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("DELETEVIDEOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // Only CR and LF are trimmed from the name here. NAME is refused for the same
                // reason as in save.
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteVideoPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                // A missing file is answered No_LocalConfig before any IniFileHelper is created.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\VideoPreset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteVideoPreset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\VideoPreset.ini");
                var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                if (tmpkeys.Count() == 0)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteVideoPreset", presetname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                string presetid = tmpkeys.FirstOrDefault();
                // Only the id's own section of saved receiver states is removed. The id=name pair
                // in the NAME section is left as it was, so the name stays listed there.
                ini.RemoveSection(presetid);

                FeedBack(client, FeedbackStatus.Success, "DeleteVideoPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RENAMEVIDEOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // Both names are trimmed of CR, LF and spaces. Either name empty gives
                // Command_Missing; either name equal to NAME gives Error_Format.
                string oldname = cmdarr[1].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                string newname = cmdarr[2].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                if (oldname == "" || newname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameVideoPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (oldname == "NAME" || newname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameVideoPreset", oldname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }

                lock (VideopresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\VideoPreset.ini");
                    // Only the NAME section changes: the id keeps its section of saved states, and
                    // only the name shown for it is replaced. The new name is not checked against
                    // existing names, so two ids can end up sharing one, and later lookups take
                    // the first.
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == oldname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameVideoPreset", oldname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    // SetValue reports failure as false. That is answered Failed with
                    // ErrorType.Null from inside the lock, and the success reply is skipped.
                    if (!ini.SetValue("NAME", presetid, newname))
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameVideoPreset", oldname, ErrorType.Null, "\"Null\"");
                        return;
                    }
                }
                FeedBack(client, FeedbackStatus.Success, "RenameVideoPreset", oldname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SWITCHAUDIO"))
            {
                // Form: SWITCHAUDIO <tx> <word> <rx>, with token 2 unread. Unlike SWITCHVIDEO, no
                // disconnect runs first and there is no AUDIOFOLLOW option. The reply reflects the
                // multicast audio switch alone.
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchAudio", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string rxname = cmdarr[3];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ENC);
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;
                string rxipstr = rxip.IP;
                string txuuid = txip.UUID;
                if (txipstr == "" || rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchAudio", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.SwitchAudioChanelMulticast(rxipstr, txipstr, txuuid);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SwitchAudio", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETAUDIOSTATE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetAudioState", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                // The given name is resolved as a decoder, and the audio state is read from that
                // receiver.
                IPandUUID rxip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetAudioState", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                String retmsg = MyIPHManager.GetAudioSwitchState(rxipstr);
                String sendmsgjson = "null";
                string type = "UNICAST";
                string target = "";
                if (retmsg != null)
                {
                    // This is the same parsing as GETVIDEOSTATUS without the EXTRTSP kind.
                    // "UNICAST,", "MULTICAST," and "" give NONE; otherwise the first field sets
                    // Type and the second sets Target, and an unknown first field keeps the Type
                    // UNICAST.
                    if (retmsg == "UNICAST," || retmsg == "MULTICAST," || retmsg == "")
                    {
                        type = "NONE";
                    }
                    else
                    {
                        string[] retmsgarr = retmsg.Split(',');
                        if (retmsgarr[0] == "UNICAST")
                            type = "UNICAST";
                        else if (retmsgarr[0] == "MULTICAST")
                            type = "MULTICAST";
                        target = retmsgarr[1];
                    }
                    sendmsgjson = "{\"Type\":\"" + type + "\",\"Target\":\"" + target + "\"}";
                }
                FeedBack(client, retmsg != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetAudioState", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("DISCONNECTAUDIO"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectAudio", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectAudio", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The receiver is resolved as a decoder and only its own audio is disconnected; no
                // transmitter is touched.
                bool ret = MyIPHManager.AudioDisconnect(rxipstr);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "DisconnectAudio", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SAVEAUDIOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // This mirrors SAVEVIDEOPRESET on AudioPreset.ini under AudiopresetFlag. Here the
                // name is trimmed of CR and LF only, not of spaces.
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveAudioPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                lock (AudiopresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\AudioPreset.ini");
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SaveAudioPreset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    // The id's section is emptied and then refilled from the current receivers,
                    // each RX UUID mapped to its GetAudioSwitchState text.
                    ini.RemoveSection(presetid);

                    List<IPH.IPHManager.DeviceInfo> lst = Program.CopyList(Program.Device.DeviceRXlist);
                    foreach (IPH.IPHManager.DeviceInfo device in lst)
                    {
                        string rxIP = CharArrayToString(device.IP);
                        string rxUUID = CharArrayToString(device.UUID);
                        String retmsg = MyIPHManager.GetAudioSwitchState(rxIP);
                        ini.SetValue(presetid, rxUUID, retmsg);
                    }
                }
                FeedBack(client, FeedbackStatus.Success, "SaveAudioPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RECALLAUDIOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallAudioPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\AudioPreset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallAudioPreset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                // The audio recall has no AUDIOFOLLOW option. For each receiver, AudioDisconnect
                // runs first; then, for a MULTICAST or UNICAST entry whose transmitter UUID is
                // still known, the matching audio switch is made.
                lock (AudiopresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\AudioPreset.ini");

                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RecallAudioPreset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    List<IPH.IPHManager.DeviceInfo> lsttx = Program.CopyList(Program.Device.DeviceTXlist);
                    List<IPH.IPHManager.DeviceInfo> lstrx = Program.CopyList(Program.Device.DeviceRXlist);
                    foreach (IPH.IPHManager.DeviceInfo rxdevice in lstrx)
                    {
                        string rxIP = CharArrayToString(rxdevice.IP);
                        string rxUUID = CharArrayToString(rxdevice.UUID);
                        string rxName = CharArrayToString(rxdevice.DevName);
                        MyIPHManager.AudioDisconnect(rxIP);
                        string valuestr = ini.GetValue(presetid, rxUUID);
                        // There is no EXTRTSP branch for audio. Only MULTICAST and UNICAST values
                        // lead to a switch, and any other stored kind gets only the disconnect.
                        if (valuestr != null && valuestr != "" && valuestr != "UNICAST," && valuestr != "MULTICAST,")
                        {
                            string[] valuestrarr = valuestr.Split(',');
                            if (valuestrarr[0] == "MULTICAST")
                            {
                                string txuuid = valuestrarr[1];
                                string txip = "";
                                foreach (IPH.IPHManager.DeviceInfo txdevice in lsttx)
                                {
                                    if (CharArrayToString(txdevice.UUID) == txuuid)
                                    {
                                        txip = CharArrayToString(txdevice.IP);
                                        break;
                                    }
                                }
                                if (txip != "")
                                {
                                    // A failed multicast switch starts DelaySwitchAudio on a new
                                    // thread with false as its last argument. The unicast path
                                    // below passes true instead.
                                    if (!MyIPHManager.SwitchAudioChanelMulticast(rxIP, txip, txuuid))
                                    {
                                        Thread thread = new Thread(() => { DelaySwitchAudio(rxIP, txip, txuuid, false); });
                                        thread.Start();
                                    }
                                }
                            }
                            else if (valuestrarr[0] == "UNICAST")
                            {
                                string txuuid = valuestrarr[1];
                                string txip = "";
                                foreach (IPH.IPHManager.DeviceInfo txdevice in lsttx)
                                {
                                    if (CharArrayToString(txdevice.UUID) == txuuid)
                                    {
                                        txip = CharArrayToString(txdevice.IP);
                                        break;
                                    }
                                }
                                if (txip != "")
                                {
                                    if (!MyIPHManager.SwitchAudioChanelUnicast(rxIP, txip, txuuid))
                                    {
                                        Thread thread = new Thread(() => { DelaySwitchAudio(rxIP, txip, txuuid, true); });
                                        thread.Start();
                                    }
                                }
                            }
                        }
                    }
                    lstrx.Clear();
                    lsttx.Clear();
                }
                // As with video, Success only means the preset was found. Switch results for
                // individual receivers are not reported.
                FeedBack(client, FeedbackStatus.Success, "RecallAudioPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("DELETEAUDIOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteAudioPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\AudioPreset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteAudioPreset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\AudioPreset.ini");
                var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                if (tmpkeys.Count() == 0)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteAudioPreset", presetname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                string presetid = tmpkeys.FirstOrDefault();
                // Only the id's section of AudioPreset.ini is removed; its name stays listed under
                // NAME.
                ini.RemoveSection(presetid);
                FeedBack(client, FeedbackStatus.Success, "DeleteAudioPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RENAMEAUDIOPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string oldname = cmdarr[1].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                string newname = cmdarr[2].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                if (oldname == "" || newname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameAudioPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (oldname == "NAME" || newname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameAudioPreset", oldname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }

                lock (AudiopresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\AudioPreset.ini");
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == oldname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameAudioPreset", oldname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    // Rename writes only the name stored under NAME; the saved audio states under
                    // the id are kept.
                    if (!ini.SetValue("NAME", presetid, newname))
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameAudioPreset", oldname, ErrorType.Null, "\"Null\"");
                        return;
                    }
                }
                FeedBack(client, FeedbackStatus.Success, "RenameAudioPreset", oldname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SWITCHRS232"))
            {
                // Form: SWITCHRS232 <a> <word> <b>, with token 2 unread. Both names are resolved
                // with IPH400_ALL, so either end may be an encoder or a decoder.
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchRs232", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                string txname = cmdarr[3];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_ALL);
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string rxIP = rxip.IP;
                string txIP = txip.IP;
                string rxUUID = rxip.UUID;
                string txUUID = txip.UUID;

                if (rxIP == "" || txIP == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchRs232", txname + "," + rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The link is set from both sides: the device named in token 3 gets the UUID of
                // the device in token 1, and then the reverse. The second call comes before "&&
                // bret", so it runs even when the first one failed. Success needs both calls to
                // return true.
                bool bret = MyIPHManager.SwitchRs232Chanel(txIP, rxUUID);
                bret = MyIPHManager.SwitchRs232Chanel(rxIP, txUUID) && bret;
                // The reply names the pair as token 3 followed by token 1, joined by a comma.
                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SwitchRs232", txname + "," + rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETRS232STATE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRs232State", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID Ip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string ipstr = Ip.IP;
                if (ipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRs232State", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // Parsing matches GETAUDIOSTATE, plus a BORADCAST state, compared with that exact
                // spelling. A broadcast state is reported as Type BORADCAST with an empty Target.
                String retmsg = MyIPHManager.GetRS232SwitchInf(ipstr);
                String sendmsgjson = "null";
                string type = "UNICAST";
                string target = "";
                if (retmsg != null)
                {
                    if (retmsg == "UNICAST," || retmsg == "MULTICAST," || retmsg == "")
                    {
                        type = "NONE";
                    }
                    else if (retmsg == "BORADCAST")
                    {
                        type = "BORADCAST";
                    }
                    else
                    {
                        string[] retmsgarr = retmsg.Split(',');
                        if (retmsgarr[0] == "UNICAST")
                            type = "UNICAST";
                        else if (retmsgarr[0] == "MULTICAST")
                            type = "MULTICAST";
                        target = retmsgarr[1];
                    }
                    // This payload puts single quotes around keys and values, unlike the
                    // double-quoted payloads of GETVIDEOSTATUS, GETAUDIOSTATE and GETIRSTATE.
                    sendmsgjson = "{'Type':'" + type + "','Target':'" + target + "'}";
                }
                FeedBack(client, retmsg != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetRs232State", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("DISCONNECTRS232"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectRs232", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID Ip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string ipstr = Ip.IP;
                if (ipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectRs232", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The state is read before the disconnect so that, for a unicast link, the peer's
                // UUID is known. For a state of "UNICAST,<uuid>", the device with that UUID is
                // found in the ConcatList(null, null) result and disconnected too, and bret &=
                // keeps Failed if either disconnect fails. Other states disconnect only the named
                // device.
                String RetString = MyIPHManager.GetRS232SwitchInf(ipstr);
                bool bret = MyIPHManager.RS232Disconnect(ipstr);

                if (RetString != null && RetString != "" && RetString != "UNICAST," && RetString.Split(',')[0] == "UNICAST")
                {
                    string uuid = RetString.Split(',')[1];
                    List<IPH.IPHManager.DeviceInfo> alllist = Program.ConcatList(null, null);
                    foreach (IPH.IPHManager.DeviceInfo onedevice in alllist)
                    {
                        if (CharArrayToString(onedevice.UUID) == uuid)
                        {
                            bret &= MyIPHManager.RS232Disconnect(CharArrayToString(onedevice.IP));
                            break;
                        }
                    }
                    alllist.Clear();
                }
                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "DisconnectRs232", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SAVERS232PRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveRs232Preset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                lock (Rs232presetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\Rs232Preset.ini");
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SaveRs232Preset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    ini.RemoveSection(presetid);
                    // RS232 presets record every device in the ConcatList(null, null) result, not
                    // only receivers. Each device's GetRS232SwitchInf text is stored under its own
                    // UUID, because SWITCHRS232 sets a state on both ends of a link.
                    List<IPH.IPHManager.DeviceInfo> lst = Program.ConcatList(null, null);
                    foreach (IPH.IPHManager.DeviceInfo device in lst)
                    {
                        string rxIP = CharArrayToString(device.IP);
                        string rxUUID = CharArrayToString(device.UUID);
                        String retmsg = MyIPHManager.GetRS232SwitchInf(rxIP);
                        ini.SetValue(presetid, rxUUID, retmsg);
                    }
                }

                FeedBack(client, FeedbackStatus.Success, "SaveRs232Preset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RECALLRS232PRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallRs232Preset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\Rs232Preset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallRs232Preset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                lock (Rs232presetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\Rs232Preset.ini");

                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RecallRs232Preset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();

                    List<IPH.IPHManager.DeviceInfo> lst = Program.ConcatList(null, null);
                    foreach (IPH.IPHManager.DeviceInfo rxdevice in lst)
                    {
                        string rxIP = CharArrayToString(rxdevice.IP);
                        string rxUUID = CharArrayToString(rxdevice.UUID);
                        // Each listed device is disconnected before its stored state is applied. A
                        // device with a null or empty value gets only this disconnect.
                        MyIPHManager.RS232Disconnect(rxIP);

                        string valuestr = ini.GetValue(presetid, rxUUID);
                        if (valuestr != null && valuestr != "")
                        {
                            string[] valuestrarr = valuestr.Split(',');
                            if (valuestrarr[0] == "MULTICAST")
                            {
                                // A MULTICAST value carries an address and a port after the comma.
                                // For example, "MULTICAST,<addr>:5000" gives addr <addr> and port
                                // 5000, and the channel is then set by address and port rather
                                // than by a peer UUID.
                                string addr = valuestrarr[1].Split(':')[0];
                                int port = Convert.ToInt32(valuestrarr[1].Split(':')[1]);
                                if (!MyIPHManager.SwitchRs232Chanel(rxIP, addr, port))
                                {
                                    // On failure, DelaySwitchRs232 gets the device IP, an empty
                                    // UUID, false, and the address and port. The unicast case
                                    // below passes the UUID, true, an empty address and 0 instead.
                                    Thread th = new Thread(() => { DelaySwitchRs232(rxIP, "", false, addr, port); });
                                    th.Start();
                                }
                            }
                            else if (valuestrarr[0] == "UNICAST")
                            {
                                // For UNICAST the peer UUID is looked up in the same all-device
                                // list only to confirm that the peer is known. The switch itself
                                // is given the peer UUID, not its IP.
                                string uuid = valuestrarr[1];
                                string txip = string.Empty;
                                foreach (IPH.IPHManager.DeviceInfo txdevice in lst)
                                {
                                    if (uuid == CharArrayToString(txdevice.UUID))
                                    {
                                        txip = CharArrayToString(txdevice.IP);
                                        break;
                                    }
                                }
                                if (txip != "")
                                {
                                    if (!MyIPHManager.SwitchRs232Chanel(rxIP, uuid))
                                    {
                                        Thread th = new Thread(() => { DelaySwitchRs232(rxIP, uuid, true, "", 0); });
                                        th.Start();
                                    }
                                }
                            }
                            else if (valuestrarr[0] == "BORADCAST")
                            {
                                // A BORADCAST value puts the device into broadcast mode with no
                                // peer. Its result is not checked.
                                MyIPHManager.SwitchRS232ChanelBoradcast(rxIP);
                            }
                        }
                    }
                    lst.Clear();
                }

                // Success only means the preset was found; individual switch results are not
                // reported.
                FeedBack(client, FeedbackStatus.Success, "RecallRs232Preset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("DELETERS232PRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteRs232Preset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\Rs232Preset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteRs232Preset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\Rs232Preset.ini");
                var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                if (tmpkeys.Count() == 0)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteRs232Preset", presetname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                string presetid = tmpkeys.FirstOrDefault();
                // Only the id's section of Rs232Preset.ini is removed; the name stays listed under
                // NAME.
                ini.RemoveSection(presetid);

                FeedBack(client, FeedbackStatus.Success, "DeleteRs232Preset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RENAMERS232PRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string oldname = cmdarr[1].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                string newname = cmdarr[2].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                if (oldname == "" || newname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameRs232Preset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (oldname == "NAME" || newname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameRs232Preset", oldname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }

                lock (Rs232presetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\Rs232Preset.ini");
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == oldname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameRs232Preset", oldname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    // Only the name stored under NAME is replaced, under Rs232presetFlag; the
                    // saved states of the id are kept.
                    if (!ini.SetValue("NAME", presetid, newname))
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameRs232Preset", oldname, ErrorType.Null, "\"Null\"");
                        return;
                    }
                }
                FeedBack(client, FeedbackStatus.Success, "RenameRs232Preset", oldname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SWITCHIR"))
            {
                // Form: SWITCHIR <a> <word> <b>. As with SWITCHRS232, both ends are resolved with
                // IPH400_ALL and the link is set on both devices.
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchIR", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string rxname = cmdarr[3];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_ALL);
                string txIP = txip.IP;
                string rxIP = rxip.IP;
                string rxuuid = rxip.UUID;
                string txuuid = txip.UUID;
                if (txIP == "" || rxIP == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SwitchIR", rxname + "," + txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }

                // The device named in token 3 gets the UUID of the device in token 1, then the
                // device in token 1 gets the UUID of the one in token 3. Because the call sits
                // before "&& bret", both calls always run.
                bool bret = MyIPHManager.SwitchIRChanel(rxIP, txuuid);
                bret = MyIPHManager.SwitchIRChanel(txIP, rxuuid) && bret;
                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SwitchIR", rxname + "," + txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETIRSTATE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetIRState", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string ipstr = txip.IP;
                if (ipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetIRState", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // This uses the same parsing as GETRS232STATE, including BORADCAST, but this
                // payload is written with double quotes.
                String retmsg = MyIPHManager.GetIRSwitchInf(ipstr);
                String sendmsgjson = "null";
                string type = "UNICAST";
                string target = "";
                if (retmsg != null)
                {
                    if (retmsg == "UNICAST," || retmsg == "MULTICAST," || retmsg == "")
                    {
                        type = "NONE";
                    }
                    else if (retmsg == "BORADCAST")
                    {
                        type = "BORADCAST";
                    }
                    else
                    {
                        string[] retmsgarr = retmsg.Split(',');
                        if (retmsgarr[0] == "UNICAST")
                            type = "UNICAST";
                        else if (retmsgarr[0] == "MULTICAST")
                            type = "MULTICAST";
                        target = retmsgarr[1];
                    }
                    sendmsgjson = "{\"Type\":\"" + type + "\",\"Target\":\"" + target + "\"}";
                }
                FeedBack(client, retmsg != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetIRState", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("DISCONNECTIR"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectIR", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string ipstr = txip.IP;
                // The all-device list is fetched before the not-found check and is used only when
                // the state names a unicast peer. As in DISCONNECTRS232, the state is read before
                // the disconnect so that the peer UUID is known.
                List<IPH.IPHManager.DeviceInfo> alllist = Program.ConcatList(null, null);
                if (ipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DisconnectIR", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                String RetString = MyIPHManager.GetIRSwitchInf(ipstr);
                bool bret = MyIPHManager.IRDisconnect(ipstr);

                if (RetString != null && RetString != "" && RetString != "UNICAST," && RetString.Split(',')[0] == "UNICAST")
                {
                    string uuid = RetString.Split(',')[1];
                    foreach (IPH.IPHManager.DeviceInfo onedevice in alllist)
                    {
                        if (CharArrayToString(onedevice.UUID) == uuid)
                        {
                            bret &= MyIPHManager.IRDisconnect(CharArrayToString(onedevice.IP));
                            break;
                        }
                    }
                }
                alllist.Clear();
                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "DisconnectIR", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SAVEIRPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SaveIRPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                lock (IRpresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\IRPreset.ini");
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SaveIRPreset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    ini.RemoveSection(presetid);
                    // Like RS232, IR presets record every device, each UUID mapped to its
                    // GetIRSwitchInf text, after the id's old section has been removed.
                    List<IPH.IPHManager.DeviceInfo> lst = Program.ConcatList(null, null);
                    foreach (IPH.IPHManager.DeviceInfo device in lst)
                    {
                        string rxIP = CharArrayToString(device.IP);
                        string rxUUID = CharArrayToString(device.UUID);
                        String retmsg = MyIPHManager.GetIRSwitchInf(rxIP);
                        ini.SetValue(presetid, rxUUID, retmsg);
                    }
                }

                FeedBack(client, FeedbackStatus.Success, "SaveIRPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RECALLIRPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallIRPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\IRPreset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecallIRPreset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                lock (IRpresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\IRPreset.ini");

                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RecallIRPreset", presetname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();

                    // The IR recall follows the RS232 recall step by step with the IR calls. Each
                    // device is disconnected, then a MULTICAST value is applied by address and
                    // port, UNICAST by peer UUID, and BORADCAST with no peer.
                    List<IPH.IPHManager.DeviceInfo> lst = Program.ConcatList(null, null);

                    foreach (IPH.IPHManager.DeviceInfo rxdevice in lst)
                    {
                        string rxIP = CharArrayToString(rxdevice.IP);
                        string rxUUID = CharArrayToString(rxdevice.UUID);
                        MyIPHManager.IRDisconnect(rxIP);

                        string valuestr = ini.GetValue(presetid, rxUUID);
                        if (valuestr != null && valuestr != "")
                        {
                            string[] valuestrarr = valuestr.Split(',');
                            if (valuestrarr[0] == "MULTICAST")
                            {
                                string addr = valuestrarr[1].Split(':')[0];
                                int port = Convert.ToInt32(valuestrarr[1].Split(':')[1]);
                                if (!MyIPHManager.SwitchIRChanel(rxIP, addr, port))
                                {
                                    // A failed multicast IR switch starts DelaySwitchIR on a new
                                    // thread with an empty UUID, false, and the address and port;
                                    // the unicast case passes the UUID, true, an empty address and
                                    // 0.
                                    Thread th = new Thread(() => { DelaySwitchIR(rxIP, "", false, addr, port); });
                                    th.Start();
                                }
                            }
                            else if (valuestrarr[0] == "UNICAST")
                            {
                                string uuid = valuestrarr[1];
                                string txip = string.Empty;
                                foreach (IPH.IPHManager.DeviceInfo txdevice in lst)
                                {
                                    if (uuid == CharArrayToString(txdevice.UUID))
                                    {
                                        txip = CharArrayToString(txdevice.IP);
                                        break;
                                    }
                                }
                                if (txip != "")
                                {
                                    if (!MyIPHManager.SwitchIRChanel(rxIP, uuid))
                                    {
                                        Thread th = new Thread(() => { DelaySwitchIR(rxIP, uuid, true, "", 0); });
                                        th.Start();
                                    }
                                }
                            }
                            else if (valuestrarr[0] == "BORADCAST")
                            {
                                MyIPHManager.SwitchIRChanelBoradcast(rxIP);
                            }

                        }
                    }
                    lst.Clear();
                }

                FeedBack(client, FeedbackStatus.Success, "RecallIRPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("DELETEIRPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string presetname = cmdarr[1].Trim(new char[] { '\r', '\n' });
                if (presetname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (presetname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteIRPreset", presetname, ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config\\IRPreset.ini"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteIRPreset", "", ErrorType.No_LocalConfig, "\"Null\"");
                    return;
                }
                IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\IRPreset.ini");
                var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == presetname);
                if (tmpkeys.Count() == 0)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteIRPreset", presetname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                string presetid = tmpkeys.FirstOrDefault();
                // Only the id's section of IRPreset.ini is removed; the name stays listed under
                // NAME.
                ini.RemoveSection(presetid);

                FeedBack(client, FeedbackStatus.Success, "DeleteIRPreset", presetname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("RENAMEIRPRESET"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string oldname = cmdarr[1].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                string newname = cmdarr[2].Trim(new char[] { '\r', '\n' }).Trim(new char[] { ' ' });
                if (oldname == "" || newname == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameIRPreset", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                if (oldname == "NAME" || newname == "NAME")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RenameIRPreset", oldname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }

                lock (IRpresetFlag)
                {
                    IniFileHelper ini = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\IRPreset.ini");
                    var tmpkeys = ini.GetKeys("NAME").Where(key => ini.GetValue("NAME", key) == oldname);
                    if (tmpkeys.Count() == 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameIRPreset", oldname, ErrorType.No_Device, "\"Null\"");
                        return;
                    }
                    string presetid = tmpkeys.FirstOrDefault();
                    // Only the name stored under NAME is replaced, under IRpresetFlag; the saved
                    // IR states of the id are kept.
                    if (!ini.SetValue("NAME", presetid, newname))
                    {
                        FeedBack(client, FeedbackStatus.Failed, "RenameIRPreset", oldname, ErrorType.Null, "\"Null\"");
                        return;
                    }
                }
                FeedBack(client, FeedbackStatus.Success, "RenameIRPreset", oldname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("STARTRECODING"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "StartRecoding", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                // The recording commands act on decoders only. START passes true to Recoding and
                // STOP passes false; the command words must be spelt exactly as in these branches.
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "StartRecoding", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool bret = MyIPHManager.Recoding(rxipstr, true);

                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "StartRecoding", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("STOPRECODING"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "StopRecoding", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "StopRecoding", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool bret = MyIPHManager.Recoding(rxipstr, false);

                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "StopRecoding", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("CHECKRECODING"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "CheckRecoding", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "CheckRecoding", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The status code is mapped as follows: 0 gives 'Recoding' and 1 gives
                // 'NoRecoding', both with Success; -1 gives 'Error' with Failed. Any other code
                // leaves the payload empty and is also Failed.
                int iStatus = MyIPHManager.CheckRecoding(rxipstr);
                string strstatus = "";
                switch (iStatus)
                {
                    case 0:
                        strstatus = "'Recoding'"; break;
                    case 1:
                        strstatus = "'NoRecoding'"; break;
                    case -1:
                        strstatus = "'Error'"; break;
                }
                FeedBack(client, (iStatus == 0 || iStatus == 1) ? FeedbackStatus.Success : FeedbackStatus.Failed, "CheckRecoding", rxname, ErrorType.Null, strstatus);
            }
            else if (command.Contains("FORMATSTORAGE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "FormatStorage", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "FormatStorage", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // Once the decoder is found, StoreFormat is called directly, with no further
                // confirmation.
                bool bret = MyIPHManager.StoreFormat(rxipstr);

                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "FormatStorage", rxname, ErrorType.Null, "\"Null\"");
            }

            else if (command.Contains("SETRECORDMODE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRecordMode", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                // Form: SETRECORDMODE <rx> <word> <mode>. The mode is case-sensitive: COVER sets
                // recodeType 1, STOP sets 0, and anything else gives Command_Missing after the
                // device check. GETRECORDMODE maps the same numbers back.
                string mode = cmdarr[3].TrimEnd(new char[] { '\r', '\n' });
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRecordMode", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                IPH.IPHManager.RecordType rptype = new IPH.IPHManager.RecordType();
                if (mode == "COVER")
                {
                    rptype.recodeType = 1;
                }
                else if (mode == "STOP")
                {
                    rptype.recodeType = 0;
                }
                else
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRecordMode", rxname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                bool bret = MyIPHManager.SetRecordType(rxipstr, rptype);

                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetRecordMode", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETRECORDMODE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRecordMode", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRecordMode", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                object rtobj = MyIPHManager.GetRecordType(rxipstr);
                string sendmsgjson = "";
                if (rtobj != null)
                {
                    switch (((IPH.IPHManager.RecordType)rtobj).recodeType)
                    {
                        case 0:
                            sendmsgjson = "{\"Mode\":\"STOP\"}";
                            break;
                        case 1:
                            sendmsgjson = "{\"Mode\":\"COVER\"}";
                            break;
                    }
                }
                // The payload is the JSON text wrapped in single quotes, for example
                // '{"Mode":"COVER"}'. A recodeType other than 0 or 1 gives '' while still
                // reporting Success.
                FeedBack(client, rtobj != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetRecordMode", rxname, ErrorType.Null, "'"+sendmsgjson+"'");
            }
            else if (command.Contains("GETRECORDFILES"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRecordFiles", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRecordFiles", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                DateTime startDate = new DateTime(1970, 1, 1);
                // Both bounds are whole seconds counted from startDate. begintime is the fixed
                // start in the code, 1605052800 seconds, and endtime reaches one day past the
                // local current time, so files stamped slightly in the future are included.
                int begintime = (int)(new DateTime(2020, 11, 11) - startDate).TotalSeconds;
                if (begintime == 0)
                    begintime = 1;
                int endtime = (int)(DateTime.Now.AddDays(1) - startDate).TotalSeconds;
                // GetRecordList gets an empty second argument and the time window above. A null
                // list means the query failed; the payload then stays empty and the status is
                // Failed.
                List<IPH.IPHManager.RecordFile> rflist = MyIPHManager.GetRecordList(rxipstr, "", begintime, endtime);
                string sendmsgjson = "";
                if (rflist != null)
                {
                    sendmsgjson += "[";
                    foreach (IPH.IPHManager.RecordFile onefile in rflist)
                    {
                        // Each file becomes an object with FileName, Size, StartTime and EndTime,
                        // the times turned from seconds after startDate into text. As in
                        // GETDEVICES, the last comma is trimmed before "]", and an empty list
                        // gives "[]".
                        sendmsgjson += "{\"FileName\":\"" + CharArrayToString(onefile.Name) + "\",\"Size\":\"" + onefile.Size +
                            "\",\"StartTime\":\"" + startDate.AddSeconds(onefile.beginDateTime).ToString("yyyy/MM/dd HH:mm:ss") +
                            "\",\"EndTime\":\"" + startDate.AddSeconds(onefile.endDateTime).ToString("yyyy/MM/dd HH:mm:ss") + "\"},";
                    }
                    sendmsgjson = sendmsgjson.TrimEnd(new char[] { ',' });
                    sendmsgjson += "]";
                }
                FeedBack(client, rflist != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetRecordFiles", rxname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("DELETERECORDFILE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteRecordFile", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string rxname = cmdarr[1];
                IPandUUID rxip = CheckDevice(rxname, CheckDeviceType.IPH400_DEC);
                string rxipstr = rxip.IP;
                string filename = cmdarr[2].TrimEnd(new char[] { '\r', '\n' });
                if (rxipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "DeleteRecordFile", rxname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool bret = MyIPHManager.DeleteRecordFile(rxipstr, filename);

                FeedBack(client, bret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "DeleteRecordFile", rxname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SETNETCONFIG"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                // The device is found here by exact UUID or name among all devices, not through
                // CheckDevice. Whether it was found is judged only after the argument checks, so a
                // bad argument is reported as Error_Format or Command_Missing even for an unknown
                // device.
                List<IPH.IPHManager.DeviceInfo> alllist = Program.ConcatList(null, null);
                IPH.IPHManager.DeviceInfo onedevice = new IPH.IPHManager.DeviceInfo();
                string Rxip = "";
                foreach (IPH.IPHManager.DeviceInfo tx in alllist)
                {
                    if (CharArrayToString(tx.UUID) == txname || CharArrayToString(tx.DevName) == txname)
                    {
                        Rxip = CharArrayToString(tx.IP);
                        onedevice = tx;
                        break;
                    }
                }
                alllist.Clear();

                // The settings sit between the first '<' and the first '>' of the whole line,
                // separated by commas: <ip,mask,gateway,ON|OFF,hostname>. A missing bracket, or a
                // '>' before the '<', gives Command_Missing, and so does a field count other than
                // five.
                int first_pos = msg.IndexOf('<');
                int last_post = msg.IndexOf('>');
                if (first_pos == -1 || last_post == -1 || last_post <= first_pos)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string[] setnetconfig_strs = msg.Substring(first_pos + 1, last_post - first_pos - 1).Split(',');
                if (setnetconfig_strs.Length != 5)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string ip_str = setnetconfig_strs[0];
                string subnet_str = setnetconfig_strs[1];
                string gateway_str = setnetconfig_strs[2];
                string dhcp_str = setnetconfig_strs[3].ToUpper();
                string hostname_str = setnetconfig_strs[4];

                // The checks run in this order: ip, gateway, mask, host name, DHCP flag. The first
                // check that fails answers Error_Format.
                if (!IsIPV4(ip_str))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (!IsIPV4(gateway_str))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (!IsSubMask(subnet_str))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }

                // The host name must be 1 to 56 letters or digits. 56 is also the size of the
                // HostName buffer filled below, so an accepted name always fits.
                if (hostname_str == "" || hostname_str.Length > 56 || !Regex.IsMatch(hostname_str, @"^[0-9a-zA-Z]+$"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                // dhcp_str was upper-cased when it was read, so "on" and "Off" are accepted as
                // well.
                if (dhcp_str != "ON" && dhcp_str != "OFF")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (Rxip == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }

                // Each text field is copied into a fixed char array: 20 characters each for
                // gateway, ip and mask, and 56 for the host name. The unused tail of each array
                // stays '\0'. netMode is 1 for DHCP ON and 0 for OFF.
                IPH.IPHManager.NetConfig netconfig = new IPH.IPHManager.NetConfig();
                netconfig.GateWay = new char[20];
                gateway_str.Trim().ToCharArray().CopyTo(netconfig.GateWay, 0);
                netconfig.ip = new char[20];
                ip_str.Trim().ToCharArray().CopyTo(netconfig.ip, 0);
                netconfig.HostName = new char[56];
                hostname_str.Trim().ToCharArray().CopyTo(netconfig.HostName, 0);
                netconfig.subNetMask = new char[20];
                subnet_str.Trim().ToCharArray().CopyTo(netconfig.subNetMask, 0);
                netconfig.netMode = dhcp_str == "ON" ? 1 : 0;

                bool ret = MyIPHManager.SetNetWorkConfig(Rxip, netconfig);
                // After the set call, and whatever its result, the device record found above is
                // passed to Program.ContainsRemove, as REBOOT and FACTORY also do.
                Program.ContainsRemove(onedevice);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetNetconfig", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETNETCONFIG"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetNetconfig", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                // Any device type is accepted. The reply carries IP, SUBMASK, GATEWAY, DHCP (ON
                // when netMode is 1, otherwise OFF) and HOSTNAME, or the bare text null with
                // Failed when the query returns null.
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetNetconfig", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                object temp = MyIPHManager.GetNetWorkConfig(txipstr);
                String sendmsgjson = "null";
                if (temp != null)
                {
                    IPH.IPHManager.NetConfig netconfig = (IPH.IPHManager.NetConfig)temp;
                    string IPSTR = CharArrayToString(netconfig.ip);
                    string gatewaystr = CharArrayToString(netconfig.GateWay);
                    string maskstr = CharArrayToString(netconfig.subNetMask);
                    string hostnamestr = CharArrayToString(netconfig.HostName);
                    string dhcpstr = netconfig.netMode == 1 ? "ON" : "OFF";
                    sendmsgjson = "{\"IP\":\"" + IPSTR + "\",\"SUBMASK\":\"" + maskstr + "\",\"GATEWAY\":\"" + gatewaystr + "\",\"DHCP\":\"" + dhcpstr + "\",\"HOSTNAME\":\"" + hostnamestr + "\"}";
                }
                FeedBack(client, temp != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetNetconfig", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("SETRS232CONFIG"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;

                int first_pos = msg.IndexOf('<');
                int last_post = msg.IndexOf('>');
                if (first_pos == -1 || last_post == -1 || last_post <= first_pos)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                // The bracketed part must hold exactly four fields:
                // <baud,databits,stopbits,parity>. Each must match one of the texts in
                // BaudrateArr, DatabitArr, StopbitArr and ParityArr exactly, and the device check
                // comes only after all four pass.
                string[] strs = msg.Substring(first_pos + 1, last_post - first_pos - 1).Split(',');
                if (strs.Length != 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string baudrate = strs[0];
                string databit = strs[1];
                string stopbit = strs[2];
                string parity = strs[3];
                if (!BaudrateArr.Contains(baudrate))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (!DatabitArr.Contains(databit))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (!StopbitArr.Contains(stopbit))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (!ParityArr.Contains(parity))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }

                IPH.IPHManager.RS232Config rs232 = new IPH.IPHManager.RS232Config();

                // The position of the accepted text in its array picks the value sent. Baud
                // positions 0 to 6 give 2400, 4800, 9600, 19200, 38400, 57600 and 115200, so the
                // text at position 2 sends 9600. A position past 6 matches no case and leaves
                // baudrate at its default.
                int pos = BaudrateArr.ToList<string>().IndexOf(baudrate);
                switch (pos)
                {
                    case 0:
                        rs232.baudrate = 2400;
                        break;
                    case 1:
                        rs232.baudrate = 4800;
                        break;
                    case 2:
                        rs232.baudrate = 9600;
                        break;
                    case 3:
                        rs232.baudrate = 19200;
                        break;
                    case 4:
                        rs232.baudrate = 38400;
                        break;
                    case 5:
                        rs232.baudrate = 57600;
                        break;
                    case 6:
                        rs232.baudrate = 115200;
                        break;
                }
                // For data bits, position 0 sends 7 and position 1 sends 8.
                pos = DatabitArr.ToList<string>().IndexOf(databit);
                switch (pos)
                {
                    case 0:
                        rs232.databit = 7;
                        break;
                    case 1:
                        rs232.databit = 8;
                        break;
                }
                // For stop bits and parity, the position itself is sent, 0 to 2. GETRS232CONFIG
                // reads stop bits 0, 1, 2 as "1", "1.5", "2" and parity 0, 1, 2 as NONE, ODD,
                // EVEN.
                pos = StopbitArr.ToList<string>().IndexOf(stopbit);
                switch (pos)
                {
                    case 0:
                        rs232.stopbit = 0;
                        break;
                    case 1:
                        rs232.stopbit = 1;
                        break;
                    case 2:
                        rs232.stopbit = 2;
                        break;
                }
                pos = ParityArr.ToList<string>().IndexOf(parity);
                switch (pos)
                {
                    case 0:
                        rs232.parity = 0;
                        break;
                    case 1:
                        rs232.parity = 1;
                        break;
                    case 2:
                        rs232.parity = 2;
                        break;
                }
                bool ret = MyIPHManager.SetRS232Config(txipstr, rs232);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetRs232Config", txname, ErrorType.Null, "\"Null\"");

            }
            else if (command.Contains("GETRS232CONFIG"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRs232Config", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRs232Config", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                object Ret = MyIPHManager.GetRS232Config(txipstr);
                String sendmsgjson = "null";
                if (Ret != null)
                {
                    IPH.IPHManager.RS232Config rs232 = (IPH.IPHManager.RS232Config)Ret;
                    // The starting texts are fallbacks for codes the switches do not list: a
                    // databit other than 7 or 8 is reported as 7, an unknown stop-bit code as 1,
                    // and unknown parity as NONE. The baud text is always replaced by the number
                    // the device returned.
                    string strbaudrate = "9600";
                    string strdatabit = "7";
                    string strstopbit = "1";
                    string strparity = "NONE";
                    strbaudrate = rs232.baudrate.ToString();
                    switch (rs232.databit)
                    {
                        case 7:
                            strdatabit = "7";
                            break;
                        case 8:
                            strdatabit = "8";
                            break;
                    }
                    switch (rs232.stopbit)
                    {
                        case 0:
                            strstopbit = "1";
                            break;
                        case 1:
                            strstopbit = "1.5";
                            break;
                        case 2:
                            strstopbit = "2";
                            break;
                    }
                    switch (rs232.parity)
                    {
                        case 0:
                            strparity = "NONE";
                            break;
                        case 1:
                            strparity = "ODD";
                            break;
                        case 2:
                            strparity = "EVEN";
                            break;
                    }
                    sendmsgjson = "{\"Baudrate\":\"" + strbaudrate + "\",\"Databit\":\"" + strdatabit + "\",\"Stopbit\":\"" + strstopbit
                    + "\",\"Parity\":\"" + strparity + "\"}";
                }
                FeedBack(client, Ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetRs232Config", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("SETENCODEBITRATE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetEncodeBitrate", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string BitrateStr = cmdarr[2];

                // The encode bitrate is set on an encoder; the recording bitrate below is set on a
                // decoder.
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ENC);
                string txipstr = txip.IP;
                int bitrate = 0;
                try
                {
                    // The bitrate must parse as an integer from 1 to 30. "0" or "31" fail the
                    // range test, and "abc" throws in Convert.ToInt32 and lands in the catch. Both
                    // cases answer Error_Format before the device is checked.
                    bitrate = Convert.ToInt32(BitrateStr);
                    if (bitrate < 1 || bitrate > 30)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SetEncodeBitrate", txname, ErrorType.Error_Format, "\"Null\"");
                        return;
                    }
                }
                catch
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetEncodeBitrate", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetEncodeBitrate", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                IPH.IPHManager.BitRate bitr = new IPH.IPHManager.BitRate();
                bitr.Bitrate = bitrate;
                bool ret = MyIPHManager.SetTxBitrate(txipstr, bitr);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetEncodeBitrate", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETENCODEBITRATE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetEncodeBitrate", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ENC);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetEncodeBitrate", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // A null reply gives Failed with an empty payload. Otherwise the single BitRate
                // value is sent as text, for example {"BitRate":"12"}.
                object Ret = MyIPHManager.GetTxBitrate(txipstr);
                String sendmsgjson = "";
                if (Ret != null)
                {
                    IPH.IPHManager.BitRate bitrate = (IPH.IPHManager.BitRate)Ret;
                    sendmsgjson += "{\"BitRate\":\"" + bitrate.Bitrate.ToString() + "\"}";
                }
                FeedBack(client, Ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetEncodeBitrate", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("SETRECODINGBITRATE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRecodingBitrate", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;
                string BitrateStr = cmdarr[2];
                int bitrate = 0;
                try
                {
                    // The recording bitrate accepts only 1 to 10, against 1 to 30 for the encoder
                    // bitrate. Parse errors and out-of-range values both give Error_Format.
                    bitrate = Convert.ToInt32(BitrateStr);
                    if (bitrate < 1 || bitrate > 10)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SetRecodingBitrate", txname, ErrorType.Error_Format, "\"Null\"");
                        return;
                    }
                }
                catch
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRecodingBitrate", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetRecodingBitrate", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                IPH.IPHManager.BitRate bitr = new IPH.IPHManager.BitRate();
                bitr.Bitrate = bitrate;
                bool ret = MyIPHManager.SetRxBitrate(txipstr, bitr);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetRecodingBitrate", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETRECODINGBITRATE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRecodingBitrate", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetRecodingBitrate", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The reply has the same form as GETENCODEBITRATE but is read from the decoder
                // through GetRxBitrate.
                object Ret = MyIPHManager.GetRxBitrate(txipstr);
                String sendmsgjson = "";
                if (Ret != null)
                {
                    IPH.IPHManager.BitRate bitrate = (IPH.IPHManager.BitRate)Ret;
                    sendmsgjson += "{\"BitRate\":\"" + bitrate.Bitrate.ToString() + "\"}";
                }
                FeedBack(client, Ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetRecodingBitrate", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("REBOOT"))
            {
                // REBOOT ALL is found anywhere in the upper-cased line, so "reboot all" counts.
                // The reboot goes through Program.MainIph; the reply is sent first, then all four
                // device collections in Program.Device are emptied.
                if (msg.ToUpper().Contains("REBOOT ALL"))
                {
                    Program.MainIph.ReBootAll();
                    FeedBack(client, FeedbackStatus.Success, "Reboot ALL", "ALL", ErrorType.Null, "\"Null\"");
                    Program.Device.DeviceRXlist.Clear();
                    Program.Device.DeviceTXlist.Clear();
                    Program.Device.DevMapRX.Clear();
                    Program.Device.DevMapTX.Clear();
                    return;
                }
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "Reboot", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                // A single reboot finds the device by exact UUID or name. NameStr ends up holding
                // that device's IP, which is what ReBoot receives. The record is passed to
                // Program.ContainsRemove after the reply, whatever the result.
                List<IPH.IPHManager.DeviceInfo> alllist = Program.ConcatList(null, null);
                IPH.IPHManager.DeviceInfo onedevice = new IPH.IPHManager.DeviceInfo();
                string NameStr = "";
                foreach (IPH.IPHManager.DeviceInfo tx in alllist)
                {
                    if (CharArrayToString(tx.UUID) == txname || CharArrayToString(tx.DevName) == txname)
                    {
                        NameStr = CharArrayToString(tx.IP);
                        onedevice = tx;
                        break;
                    }
                }
                alllist.Clear();
                if (NameStr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "Reboot", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.ReBoot(NameStr);

                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "Reboot", txname, ErrorType.Null, "\"Null\"");
                Program.ContainsRemove(onedevice);
            }
            else if (command.Contains("FACTORY"))
            {
                if (msg.ToUpper().Contains("FACTORY ALL"))
                {
                    // FACTORY ALL follows the REBOOT ALL pattern: reset through Program.MainIph,
                    // reply, then empty the RX and TX lists and both device maps.
                    Program.MainIph.FactoryResetAll();
                    FeedBack(client, FeedbackStatus.Success, "Factory ALL", "ALL", ErrorType.Null, "\"Null\"");
                    Program.Device.DeviceRXlist.Clear();
                    Program.Device.DeviceTXlist.Clear();
                    Program.Device.DevMapRX.Clear();
                    Program.Device.DevMapTX.Clear();
                    return;
                }
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "Factory", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                List<IPH.IPHManager.DeviceInfo> alllist = Program.ConcatList(null, null);
                IPH.IPHManager.DeviceInfo onedevice = new IPH.IPHManager.DeviceInfo();
                string NameStr = "";
                foreach (IPH.IPHManager.DeviceInfo tx in alllist)
                {
                    if (CharArrayToString(tx.UUID) == txname || CharArrayToString(tx.DevName) == txname)
                    {
                        NameStr = CharArrayToString(tx.IP);
                        onedevice = tx;
                        break;
                    }
                }
                alllist.Clear();
                if (NameStr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "Factory", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The single factory reset looks up the device the same way as REBOOT. It passes
                // the IP to FactoryReset and hands the record to Program.ContainsRemove after the
                // reply.
                bool ret = MyIPHManager.FactoryReset(NameStr);

                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "Factory", txname, ErrorType.Null, "\"Null\"");
                Program.ContainsRemove(onedevice);
            }
            else if (command.Contains("RECORRECTTIME"))
            {
                if (msg.ToUpper().Contains("RECORRECTTIME ALL"))
                {
                    // The ALL form goes through Program.MainIph and, unlike REBOOT ALL and FACTORY
                    // ALL, leaves the device lists as they are.
                    Program.MainIph.RecorrectTimeAll();
                    FeedBack(client, FeedbackStatus.Success, "RecorrectTime ALL", "ALL", ErrorType.Null, "\"Null\"");
                    return;
                }
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecorrectTime", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID Ip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string ipstr = Ip.IP;
                if (ipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "RecorrectTime", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.RecorrectTime(ipstr);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "RecorrectTime", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SHOWOSD"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "ShowOSD", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID Ip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string ipstr = Ip.IP;
                if (ipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "ShowOSD", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // Any device type is accepted. SHOWOSD passes true to SetInfoOSDstatus, and
                // HIDEOSD below passes false.
                bool ret = MyIPHManager.SetInfoOSDstatus(ipstr, true);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "ShowOSD", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("HIDEOSD"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "HideOSD", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID Ip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string ipstr = Ip.IP;
                if (ipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "HideOSD", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.SetInfoOSDstatus(ipstr, false);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "HideOSD", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SETHDMIOUTPUT"))
            {
                string[] cmdarr = msg.Split(' ');
                // The line must split into exactly four space-separated tokens, so the bracketed
                // part cannot contain spaces. For example: SETHDMIOUTPUT rx1 =
                // <1080P60Hz,RGB444,10bit>. The bracket fields are resolution, colour mode and
                // depth.
                if (cmdarr.Length != 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetHDMIOutput", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                int first_pos = msg.IndexOf('<');
                int last_post = msg.IndexOf('>');
                if (first_pos == -1 || last_post == -1 || last_post <= first_pos)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetHDMIOutput", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string[] strs = msg.Substring(first_pos + 1, last_post - first_pos - 1).Split(',');
                if (strs.Length != 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetHDMIOutput", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string resolutionstr = strs[0];
                string videomodestr = strs[1];
                string deepcolorstr = strs[2];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;

                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetHDMIOutput", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }

                // Each field is upper-cased and matched to its enum. Unlisted text maps to the
                // UNDEFINED member, which the check after the three switches turns into
                // Command_Missing after the device has been found.
                IPH.IPHManager.RxHDMIinfo hdmiparam = new IPH.IPHManager.RxHDMIinfo();
                //=================Resolution======================
                switch (resolutionstr.ToUpper())
                {
                    case "1080P25HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_1080P_25;
                        break;
                    case "1080P30HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_1080P_30;
                        break;
                    case "1080P50HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_1080P_50;
                        break;
                    case "1080P60HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_1080P_60;
                        break;
                    case "1080I50HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_1080I_50;
                        break;
                    case "1080I60HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_1080I_60;
                        break;
                    case "720P50HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_720P_50;
                        break;
                    case "720P60HZ":
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_720P_60;
                        break;
                    default:
                        hdmiparam.Resolution = IPH.IPHManager.HDMIResolution.HDMI_RES_UNDEFINED;
                        break;
                }
                //=================Video Mode======================
                switch (videomodestr.ToUpper())
                {
                    case "RGB444":
                        hdmiparam.VideoMode = IPH.IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_RGB444;
                        break;
                    case "YCBCR444":
                        hdmiparam.VideoMode = IPH.IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_YCBCR444;
                        break;
                    default:
                        hdmiparam.VideoMode = IPH.IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_UNDEFINED;
                        break;
                }
                //=================Deep Color======================
                switch (deepcolorstr.ToUpper())
                {
                    // Depth is given per colour channel: 10BIT maps to the 30-bit member and 12BIT
                    // to the 36-bit one, three channels each. 8bit and OFF, which GETHDMIOUTPUT
                    // can report, are not accepted here, and neither is YCBCR422.
                    case "10BIT":
                        hdmiparam.DeepColor = IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_30BIT;
                        break;
                    case "12BIT":
                        hdmiparam.DeepColor = IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_36BIT;
                        break;
                    default:
                        hdmiparam.DeepColor = IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_UNDEFINED;
                        break;
                }
                if (hdmiparam.Resolution == IPH.IPHManager.HDMIResolution.HDMI_RES_UNDEFINED ||
                    hdmiparam.VideoMode == IPH.IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_UNDEFINED ||
                    hdmiparam.DeepColor == IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_UNDEFINED)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetHDMIOutput", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }

                bool ret = MyIPHManager.SetHDMIinfo(txipstr, hdmiparam);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetHDMIOutput", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETHDMIOUTPUT"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetHDMIOutput", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetHDMIOutput", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The payload is built in three parts that mirror the set command's texts, for
                // example {"Resolution":"1080P60Hz","ColorSpace":"RGB444","DeepColor":"10bit"}.
                // Values outside the listed members read Undefined. Because the set command
                // upper-cases its input, a reported resolution text can be sent back unchanged.
                object Ret = MyIPHManager.GetHDMIinfo(txipstr);
                String sendmsgjson = "";
                if (Ret != null)
                {
                    IPH.IPHManager.RxHDMIinfo hdmiinfo = (IPH.IPHManager.RxHDMIinfo)Ret;
                    sendmsgjson += "{\"Resolution\":";
                    switch (hdmiinfo.Resolution)
                    {
                        case IPH.IPHManager.HDMIResolution.HDMI_1080P_25:
                            sendmsgjson += "\"1080P25Hz\"";
                            break;
                        case IPH.IPHManager.HDMIResolution.HDMI_1080P_30:
                            sendmsgjson += "\"1080P30Hz\"";
                            break;
                        case IPH.IPHManager.HDMIResolution.HDMI_1080P_50:
                            sendmsgjson += "\"1080P50Hz\"";
                            break;
                        case IPH.IPHManager.HDMIResolution.HDMI_1080P_60:
                            sendmsgjson += "\"1080P60Hz\"";
                            break;
                        case IPH.IPHManager.HDMIResolution.HDMI_1080I_50:
                            sendmsgjson += "\"1080I50Hz\"";
                            break;
                        case IPH.IPHManager.HDMIResolution.HDMI_1080I_60:
                            sendmsgjson += "\"1080I60Hz\"";
                            break;
                        case IPH.IPHManager.HDMIResolution.HDMI_720P_50:
                            sendmsgjson += "\"720P50Hz\"";
                            break;
                        case IPH.IPHManager.HDMIResolution.HDMI_720P_60:
                            sendmsgjson += "\"720P60Hz\"";
                            break;
                        default:
                            sendmsgjson += "\"Undefined\"";
                            break;
                    }
                    sendmsgjson += ",\"ColorSpace\":";
                    switch (hdmiinfo.VideoMode)
                    {
                        case IPH.IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_RGB444:
                            sendmsgjson += "\"RGB444\"";
                            break;
                        case IPH.IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_YCBCR422:
                            sendmsgjson += "\"YCBCR422\"";
                            break;
                        case IPH.IPHManager.HDMIVdieoMode.HDMI_VIDEO_MODE_YCBCR444:
                            sendmsgjson += "\"YCBCR444\"";
                            break;
                        default:
                            sendmsgjson += "\"Undefined\"";
                            break;
                    }
                    sendmsgjson += ",\"DeepColor\":";
                    switch (hdmiinfo.DeepColor)
                    {
                        case IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_24BIT:
                            sendmsgjson += "\"8bit\"";
                            break;
                        case IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_30BIT:
                            sendmsgjson += "\"10bit\"";
                            break;
                        case IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_36BIT:
                            sendmsgjson += "\"12bit\"";
                            break;
                        case IPH.IPHManager.HDMIDeepColor.HDMI_DEEP_COLOR_OFF:
                            sendmsgjson += "\"OFF\"";
                            break;
                        default:
                            sendmsgjson += "\"Undefined\"";
                            break;
                    }
                    sendmsgjson += "}";
                }
                FeedBack(client, Ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetHDMIOutput", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("SETIMAGEPARAM"))
            {
                string[] cmdarr = msg.Split(' ');
                // Exactly four space-separated tokens are required, with
                // <luminance,contrast,hue,saturation> as one of them. Here the device is checked
                // before the values are parsed, so an unknown device gives No_Device even when the
                // values are bad.
                if (cmdarr.Length != 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetImageParam", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                int first_pos = msg.IndexOf('<');
                int last_post = msg.IndexOf('>');
                if (first_pos == -1 || last_post == -1 || last_post <= first_pos)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetImageParam", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string[] strs = msg.Substring(first_pos + 1, last_post - first_pos - 1).Split(',');
                if (strs.Length != 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetImageParam", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string Luminance = strs[0];
                string Contrast = strs[1];
                string Hue = strs[2];
                string Saturation = strs[3];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;

                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetImageParam", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }

                int Luminancei = 0, Contrasti = 0, Huei = 0, Saturationi = 0;
                try
                {
                    Luminancei = Convert.ToInt32(Luminance);
                    Contrasti = Convert.ToInt32(Contrast);
                    Huei = Convert.ToInt32(Hue);
                    Saturationi = Convert.ToInt32(Saturation);
                    // Each value must be an integer from 0 to 100 inclusive: <50,50,50,50> passes,
                    // while <50,101,50,50> or a non-number gives Error_Format.
                    if (Luminancei < 0 || Luminancei > 100 || Contrasti < 0 || Contrasti > 100
                        || Huei < 0 || Huei > 100 || Saturationi < 0 || Saturationi > 100)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SetImageParam", txname, ErrorType.Error_Format, "\"Null\"");
                        return;
                    }
                }
                catch
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetImageParam", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.SetHDMIparam(txipstr, Luminancei, Contrasti, Huei, Saturationi);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetImageParam", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETIMAGEPARAM"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetImageParam", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetImageParam", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                object Ret = MyIPHManager.GetHDMIparam(txipstr);
                String sendmsgjson = "";
                if (Ret != null)
                {
                    IPH.IPHManager.HDMIParam imageParam = (IPH.IPHManager.HDMIParam)Ret;
                    // The four image values are written as quoted numbers, for example
                    // {"Luminance":"50","Contrast":"50","Hue":"50","Saturation":"50"}.
                    sendmsgjson += "{\"Luminance\":\"" + imageParam.Luminance + "\",\"Contrast\":\"" + imageParam.Contrast + "\",\"Hue\":\"" + imageParam.Hue + "\",\"Saturation\":\"" + imageParam.Saturation + "\"}";
                }
                FeedBack(client, Ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetImageParam", txname, ErrorType.Null, sendmsgjson);
            }
            else if (command.Contains("SETANALOGAUDIO"))
            {
                string[] cmdarr = msg.Split(' ');
                // Exactly three tokens are required. The mode is case-sensitive ON or OFF, and
                // anything else gives Command_Missing. The enable field is set only to be turned
                // back into the bool passed to SetRxAnalogAudioState.
                if (cmdarr.Length != 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetAnalogAudio", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string modestr = cmdarr[2];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;

                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetAnalogAudio", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }

                IPH.IPHManager.RXanalogAudio trAudiomode = new IPH.IPHManager.RXanalogAudio();
                if (modestr == "ON")
                {
                    trAudiomode.enable = 1;
                }
                else if (modestr == "OFF")
                {
                    trAudiomode.enable = 0;
                }
                else
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetAnalogAudio", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.SetRxAnalogAudioState(txipstr, trAudiomode.enable == 1 ? true : false);

                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetAnalogAudio", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("GETANALOGAUDIO"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length != 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetAnalogAudio", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetAnalogAudio", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                object Ret = MyIPHManager.GetRxAnalogAudioState(txipstr);
                String sendmsgjson = "";
                if (Ret != null)
                {
                    switch (((IPH.IPHManager.RXanalogAudio)Ret).enable)
                    {
                        case 0:
                            sendmsgjson = "{\"Mode\":\"OFF\"}";
                            break;
                        case 1:
                            sendmsgjson = "{\"Mode\":\"ON\"}";
                            break;
                    }
                }
                // As in GETRECORDMODE, the JSON is wrapped in single quotes. An enable value other
                // than 0 or 1 gives '' with Success.
                FeedBack(client, Ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetAnalogAudio", txname, ErrorType.Null, "'"+sendmsgjson+"'");
            }
            else if (command.Contains("SHOWWALLSERIAL"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length != 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "ShowWallSerial", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string ttlstr = cmdarr[2];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;
                int ttl = 0;
                try
                {
                    // The ttl must parse as an integer above 0; 0, negative numbers and
                    // non-numbers all give Error_Format before the decoder is checked.
                    ttl = Convert.ToInt32(ttlstr);
                    if (ttl <= 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "ShowWallSerial", txname, ErrorType.Error_Format, "\"Null\"");
                        return;
                    }
                }
                catch
                {
                    FeedBack(client, FeedbackStatus.Failed, "ShowWallSerial", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "ShowWallSerial", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.ShowWallSerial(txipstr, ttl);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "ShowWallSerial", txname, ErrorType.Null, "\"Null\"");

            }
            else if (command.Contains("HIDEWALLSERIAL"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length != 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "HideWallSerial", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;

                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "HideWallSerial", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.HideWallSerial(txipstr);
                // Both outcomes here are sent with an empty payload, not the quoted Null text most
                // commands use; RESETVIDEOWALL does the same.
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "HideWallSerial", txname, ErrorType.Null, "");
            }
            else if (command.Contains("RESETVIDEOWALL"))
            {
                // This branch must stay ahead of SETVIDEOWALL, because the word RESETVIDEOWALL
                // contains SETVIDEOWALL and would otherwise be taken by that branch.
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length != 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "ReSetVideoWall", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;

                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "ReSetVideoWall", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.ReSetWallSplit(txipstr, true);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "ReSetVideoWall", txname, ErrorType.Null, "");

            }
            else if (command.Contains("SETVIDEOWALL"))
            {
                string[] cmdarr = msg.Split(' ');
                // Form: SETVIDEOWALL <rx> <left> <top> <width> <height>, exactly six tokens. Width
                // and height must be non-zero multiples of 4, and both offsets must be even. "0 0
                // 1920 1080" passes, while a left offset of 1 or a height of 1082 gives
                // Error_Format; non-numbers are caught and give the same error.
                if (cmdarr.Length != 6)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetVideoWall", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string left_offset_str = cmdarr[2];
                string top_height_str = cmdarr[3];

                string max_weight_str = cmdarr[4];
                string max_height_str = cmdarr[5];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_DEC);
                string txipstr = txip.IP;
                int left_offset = 0, top_height = 0, max_weight = 0, max_height = 0;
                try
                {
                    left_offset = Convert.ToInt32(left_offset_str);
                    top_height = Convert.ToInt32(top_height_str);
                    max_weight = Convert.ToInt32(max_weight_str);
                    max_height = Convert.ToInt32(max_height_str);
                    if (max_weight == 0 || max_height == 0 || left_offset % 2 != 0
                        || top_height % 2 != 0 || max_weight % 4 != 0 || max_height % 4 != 0)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SetVideoWall", txname, ErrorType.Error_Format, "\"Null\"");
                        return;
                    }
                }
                catch
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetVideoWall", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetVideoWall", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.SetWallSplit(txipstr, left_offset, top_height, max_weight, max_height, true);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetVideoWall", txname, ErrorType.Null, "\"Null\"");

            }
            else if (command.Contains("GETSOURCERESOLUTION"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length != 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetSourceResolution", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ENC);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetSourceResolution", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                // The source resolution is read from an encoder. Width and height are sent as
                // quoted numbers, or the payload stays empty with Failed when the query returns
                // null.
                object ret = MyIPHManager.GetTxInputResolution(txipstr);
                string sendmsgjson = "";
                if (ret != null)
                {
                    IPH.IPHManager.TxSignalResolution signalres = (IPH.IPHManager.TxSignalResolution)ret;
                    sendmsgjson += "{\"Width\":\"" + signalres.width.ToString() + "\",\"Height\":\"" + signalres.height.ToString() + "\"}";
                }

                FeedBack(client, ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetSourceResolution", txname, ErrorType.Null, sendmsgjson);

            }

            else if (command.Contains("SENDRS232MSG"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 4)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SendRs232Msg", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string ModeStr = cmdarr[2];
                // Form: SENDRS232MSG <dev> <MODE:END> <text...>. The payload is everything after
                // the third token, found by adding the three token lengths and their three
                // separating spaces, so spaces inside the text survive. For "SENDRS232MSG tx1
                // ASCII:CRLF power on", 12+3+10+3 gives 28 as the start, and msgstr is "power on".
                string msgstr = msg.Substring(cmdarr[0].Length + cmdarr[1].Length + cmdarr[2].Length + 3, msg.Length - (cmdarr[0].Length + cmdarr[1].Length + cmdarr[2].Length + 3));
                string[] modestrarr = ModeStr.Split(':');
                if (modestrarr.Length != 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SendRs232Msg", "", ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                // MODE must be ASCII or HEX, and END one of CR, LF, CRLF or NULL, in any case.
                // NULL adds no terminator.
                if ((modestrarr[0].ToUpper() != "ASCII" && modestrarr[0].ToUpper() != "HEX") || (modestrarr[1].ToUpper() != "CR" && modestrarr[1].ToUpper() != "LF"
                && modestrarr[1].ToUpper() != "CRLF" && modestrarr[1].ToUpper() != "NULL"))
                {
                    FeedBack(client, FeedbackStatus.Failed, "SendRs232Msg", "", ErrorType.Error_Format, "\"Null\"");
                    return;
                }

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ALL);
                string txipstr = txip.IP;

                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SendRs232Msg", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                byte[] sendbytes = new byte[0];
                if (modestrarr[0].ToUpper() == "HEX")
                {
                    // In HEX mode the terminator is appended as hex text (0D, 0A or 0D0A) before
                    // HexStringToByteArray converts the whole string. For example, "0102" with CR
                    // becomes "01020D". A null result or more than 400 bytes gives Error_Format.
                    switch (modestrarr[1].ToUpper())
                    {
                        case "NULL":
                            msgstr = msgstr + ("");
                            break;
                        case "CR":
                            msgstr = msgstr + ("0D");
                            break;
                        case "LF":
                            msgstr = msgstr + ("0A");
                            break;
                        case "CRLF":
                            msgstr = msgstr + ("0D0A");
                            break;
                    }
                    sendbytes = HexStringToByteArray(msgstr);
                    if (sendbytes == null || sendbytes.Length > 400)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SendRs232Msg", txname, ErrorType.Error_Format, "\"Null\"");
                        return;
                    }
                }
                else if (modestrarr[0].ToUpper() == "ASCII")
                {
                    // In ASCII mode the terminator characters are appended to the text itself, and
                    // the same 400-byte limit applies after encoding. Encoding.ASCII turns any
                    // character outside ASCII into '?'.
                    string endstr = "";
                    switch (modestrarr[1].ToUpper())
                    {
                        case "NULL":
                            endstr = endstr + ("");
                            break;
                        case "CR":
                            endstr = endstr + ("\r");
                            break;
                        case "LF":
                            endstr = endstr + ("\n");
                            break;
                        case "CRLF":
                            endstr = endstr + ("\r\n");
                            break;
                    }
                    sendbytes = Encoding.ASCII.GetBytes(msgstr + endstr);
                    if (sendbytes == null || sendbytes.Length > 400)
                    {
                        FeedBack(client, FeedbackStatus.Failed, "SendRs232Msg", txname, ErrorType.Error_Format, "\"Null\"");
                        return;
                    }
                }
                // The bytes go out through SendRS232AndCloseClient; its bool result alone decides
                // Success or Failed.
                bool ret = MyIPHManager.SendRS232AndCloseClient(txipstr, sendbytes);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SendRs232Msg", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SENDIRMSG"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length < 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SendIRMsg", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                // Form: SENDIRMSG <dev> <pronto text...>. The payload starts after the first two
                // tokens and their two spaces. The device is found by exact UUID or name among all
                // devices.
                string msgstr = msg.Substring(cmdarr[0].Length + cmdarr[1].Length + 2, msg.Length - (cmdarr[0].Length + cmdarr[1].Length + 2));
                string txip1 = "";
                List<IPH.IPHManager.DeviceInfo> alllist = Program.ConcatList(null, null);
                foreach (IPH.IPHManager.DeviceInfo tx in alllist)
                {
                    if (CharArrayToString(tx.UUID) == txname || CharArrayToString(tx.DevName) == txname)
                    {
                        txip1 = CharArrayToString(tx.IP);
                        break;
                    }
                }
                if (txip1 == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SendIRMsg", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                byte[] sendbuf = new byte[0];
                // ProntoTextToMsg must return a non-empty string. An empty result gives
                // Error_Format; otherwise the string is sent as ASCII bytes through
                // SendIRAndCloseClient.
                string sendstr = ProntoTextToMsg(msgstr);
                if (sendstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SendIRMsg", txname, ErrorType.Error_Format, "\"Null\"");
                    return;
                }
                sendbuf = Encoding.ASCII.GetBytes(sendstr);
                bool ret = MyIPHManager.SendIRAndCloseClient(txip1, sendbuf);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SendIRMsg", txname, ErrorType.Null, "\"Null\"");
            }
            else if (command.Contains("SETAUDIOMODE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length != 3)
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetAudioMode", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                string modestr = cmdarr[2];

                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ENC);
                string txipstr = txip.IP;

                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetAudioMode", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }

                IPH.IPHManager.AudioMode audiomode = new IPH.IPHManager.AudioMode();
                // The mode text is case-sensitive: Source sets status 0 and External sets status
                // 1, and the bool passed on is true for External. GETAUDIOMODE reports 0 and 1 as
                // SourceAudio and ExternalAudio.
                if (modestr == "Source")
                {
                    audiomode.status = 0;
                }
                else if (modestr == "External")
                {
                    audiomode.status = 1;
                }
                else
                {
                    FeedBack(client, FeedbackStatus.Failed, "SetAudioMode", txname, ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                bool ret = MyIPHManager.SetAudioMode(txipstr, audiomode.status == 1 ? true : false);
                FeedBack(client, ret == true ? FeedbackStatus.Success : FeedbackStatus.Failed, "SetAudioMode", txname, ErrorType.Null, "\"Null\"");

            }
            else if (command.Contains("GETAUDIOMODE"))
            {
                string[] cmdarr = msg.Split(' ');
                if (cmdarr.Length != 2)
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetAudioMode", "", ErrorType.Command_Missing, "\"Null\"");
                    return;
                }
                string txname = cmdarr[1];
                IPandUUID txip = CheckDevice(txname, CheckDeviceType.IPH400_ENC);
                string txipstr = txip.IP;
                if (txipstr == "")
                {
                    FeedBack(client, FeedbackStatus.Failed, "GetAudioMode", txname, ErrorType.No_Device, "\"Null\"");
                    return;
                }
                object Ret = MyIPHManager.GetAudioMode(txipstr);
                String sendmsgjson = "";
                if (Ret != null)
                {
                    switch (((IPH.IPHManager.AudioMode)Ret).status)
                    {
                        case 0:
                            sendmsgjson = "{\"Mode\":\"SourceAudio\"}";
                            break;
                        case 1:
                            sendmsgjson = "{\"Mode\":\"ExternalAudio\"}";
                            break;
                    }
                }
                // The JSON is wrapped in single quotes, as in GETANALOGAUDIO. A status other than
                // 0 or 1 gives '' with Success.
                FeedBack(client, Ret != null ? FeedbackStatus.Success : FeedbackStatus.Failed, "GetAudioMode", txname, ErrorType.Null, "'" + sendmsgjson + "'");
            }
            else
            {
                // Any first word that matches no branch, including a HELP followed by other words,
                // is answered Unknown_Command, with the whole trimmed line as the command field.
                FeedBack(client, FeedbackStatus.Failed, msg, "", ErrorType.Unknown_Command, "\"Null\"");
            }
        }
    }
}
