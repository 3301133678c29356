namespace NetWorkHelper
{
    using System;
    using System.Net;
    using System.Text;
    #region 规则常规方法

    /// <summary>
    /// 一些.net 实用常用的静态方法
    /// </summary>
    public class CommonMethod
    {
        #region 类型转换
        /// <summary>
        /// 将域名转换成IP
        /// </summary>
        /// <param name="hostname"></param>
        /// <returns></returns>
        internal static string HostnameToIp(string hostname)
        {
            try
            {
                IPAddress address;
                // Literal addresses come back normalised without a DNS lookup.
                if (IPAddress.TryParse(hostname, out address))
                {
                    return address.ToString();
                }
                else
                {
                    // Takes the first resolved address, which may be IPv6; lookup errors propagate
                    // to the caller.
                    return Dns.GetHostEntry(hostname).AddressList[0].ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 16进制字符串转16进制字节数组
        /// </summary>
        /// <param name="s">16进制字符串</param>
        /// <returns></returns>
        public static byte[] StringToHexByteArray(string s)
        {
            try
            {
                s = s.Replace(" ", "");
                if ((s.Length % 2) != 0)
                {
                    s += " ";
                }
                byte[] returnBytes = new byte[s.Length / 2];
                for (int i = 0; i < returnBytes.Length; i++)
                {
                    // Each two-character pair is parsed as base 16, e.g. "0A 1B" gives {0x0A,
                    // 0x1B}.
                    // The space that pads an odd length is trimmed, so the last digit is a byte
                    // of its own: "A1B" gives {0xA1, 0x0B}.
                    returnBytes[i] = Convert.ToByte(s.Substring(i * 2, 2).Trim(), 16);
                }
                return returnBytes;
            }
            catch
            {
                // Any failure, including null input, yields an empty array instead of an
                // exception.
                return new byte[] { };
            }
        }


        /// <summary>
        /// 16进制字节数组转16进制字符串
        /// </summary>
        /// <param name="data">16进制字节数组</param>
        /// <param name="intervalChar">两个16进制之间所间隔的字符</param>
        /// <returns></returns>
        public static string HexByteArrayToString(byte[] data, char intervalChar = ' ')
        {
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(data.Length * 3);
                foreach (byte b in data)
                {
                    // Each byte becomes two digits plus the separator, e.g. {0x0A, 0xFF} gives "0A
                    // FF " with a trailing separator.
                    sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, intervalChar));
                }
                return sb.ToString().ToUpper();
            }
            catch
            {
                // Null input yields an empty string.
                return "";
            }
        }
        #endregion
    }
    #endregion
}
