// Part of the device stand-in (see Simulator.cs): the message format, taken from
// src/IPH/iphManager.cs so that the protocol is written in one place. The message numbers and
// the SSID function are private there and are read by reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using IPH;

namespace DeviceSim
{
    public static class Wire
    {
        public const int HeadSize = 80;
        static readonly IPHManager manager = new IPHManager();
        static readonly MethodInfo ssid = typeof(IPHManager).GetMethod("GetSSID", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Message names without their MSG_TYPE_ prefix, by number.
        /// </summary>
        public static readonly Dictionary<short, string> Names = typeof(IPHManager)
            .GetFields(BindingFlags.NonPublic | BindingFlags.Static)
            .Where(f => f.Name.StartsWith("MSG_TYPE_"))
            .ToDictionary(f => (short)f.GetValue(null), f => f.Name.Substring("MSG_TYPE_".Length));

        public static short Type(string name)
        {
            return Names.First(n => n.Value == name).Key;
        }

        public static string SSID(string timeStamp)
        {
            return (string)ssid.Invoke(manager, new object[] { timeStamp });
        }

        public static byte[] Bytes(object value)
        {
            return manager.StructToBytes(value);
        }

        /// <summary>
        /// The struct at the start of the bytes; missing bytes count as zero.
        /// </summary>
        public static T Struct<T>(byte[] bytes, int offset = 0)
        {
            byte[] buffer = new byte[Marshal.SizeOf(typeof(T))];
            Array.Copy(bytes, offset, buffer, 0, Math.Max(0, Math.Min(buffer.Length, bytes.Length - offset)));
            return (T)manager.BytesToStruct(buffer, typeof(T));
        }

        public static string Text(char[] chars)
        {
            return manager.CharArrayToString(chars);
        }

        public static char[] Chars(string text, int size)
        {
            char[] chars = new char[size];
            text = text ?? "";
            text.CopyTo(0, chars, 0, Math.Min(size, text.Length));
            return chars;
        }

        /// <summary>
        /// Length of the body that follows a request header. A few requests state a size that
        /// differs from the body they carry.
        /// </summary>
        public static int BodyLength(string name, int msgSize)
        {
            switch (name)
            {
                case "GET_SWH_CHN": return msgSize == 0 ? Marshal.SizeOf(typeof(IPHManager.AVSwitchDevice)) : msgSize;
                case "SEBD_SRL_DATA": return Marshal.SizeOf(typeof(IPHManager.RS232Send));
                case "SEBD_IR_DATA": return Marshal.SizeOf(typeof(IPHManager.IRSend));
                case "STORE_FORMAT": return Marshal.SizeOf(typeof(IPHManager.storeFormat));
                case "SET_VIDEO_TIMEOUT": return Marshal.SizeOf(typeof(IPHManager.VideoTimeOut));
                default: return msgSize;
            }
        }

        /// <summary>
        /// A message: the header (with the given SSID pair, or a fresh one) and the body.
        /// </summary>
        public static byte[] Message(string name, string destAddr, int askFlag, object body, string timeStamp = null, string ssidText = null)
        {
            if (timeStamp == null)
            {
                timeStamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                ssidText = SSID(timeStamp);
            }
            byte[] bodyBytes = body == null ? new byte[0] : body as byte[] ?? Bytes(body);
            IPHManager.iph400MsgHead head = new IPHManager.iph400MsgHead
            {
                msgType = Type(name),
                msgSize = bodyBytes.Length,
                ask_flag = askFlag,
                destAddr = Chars(destAddr, 20),
                ssid = Chars(ssidText, 33),
                timeStamp = Chars(timeStamp, 15)
            };
            return Bytes(head).Concat(bodyBytes).ToArray();
        }

        public static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read <= 0)
                    return null;
                done += read;
            }
            return buffer;
        }
    }
}
