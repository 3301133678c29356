using IniFile;
using IPH;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace IPH400
{
    public static class Program
    {
        /// <summary>
        /// The signed-in user and the choices made at log-in.
        /// </summary>
        public class SecurityInfo
        {
            public string language = "en";
            public int level = 9;
            public string UserName = "";
            public string MyFontFamilyName = "Aller";
            public string Version = Application.ProductVersion;
        }

        /// <summary>
        /// Devices found by discovery, with the time each was last heard from by UUID.
        /// </summary>
        public class DeviceStore
        {
            public List<IPHManager.DeviceInfo> DeviceTXlist = new List<IPHManager.DeviceInfo>();
            public List<IPHManager.DeviceInfo> DeviceRXlist = new List<IPHManager.DeviceInfo>();
            public Dictionary<string, DateTime> DevMapTX = new Dictionary<string, DateTime>();
            public Dictionary<string, DateTime> DevMapRX = new Dictionary<string, DateTime>();
        }

        /// <summary>
        /// One line of config\rs232lib.csv, handed back by AddRs232LibForm when it edits.
        /// </summary>
        public struct Rs232libInfo
        {
            public string format;
            public string data;
            public string remark;
        }

        /// <summary>
        /// One line of config\Rtsplib.csv, handed back by AddRtspLibForm when it edits.
        /// </summary>
        public struct RtsplibInfo
        {
            public string data;
            public string remark;
        }

        public enum operationType
        {
            VideoSwitch,
            AudioSwitch,
            Rs232Switch,
            IrSwitch,
            VideoView
        }

        public class ListUUIDComparer : IEqualityComparer<IPHManager.DeviceInfo>
        {
            public bool Equals(IPHManager.DeviceInfo x, IPHManager.DeviceInfo y)
            {
                return CharArrayToString(x.UUID) == CharArrayToString(y.UUID);
            }

            public int GetHashCode(IPHManager.DeviceInfo obj)
            {
                return CharArrayToString(obj.UUID).GetHashCode();
            }
        }

        public static SecurityInfo Security = new SecurityInfo();
        public static DeviceStore Device = new DeviceStore();
        public static Rs232libInfo Rs232lib;
        public static RtsplibInfo Rtsplib;
        public static MainForm mainForm;
        public static IPHManager MainIph = new IPHManager();
        public static NetWorkHelper.TcpServer MyServer = new NetWorkHelper.TcpServer();
        static readonly object logLock = new object();

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (new LoginForm().ShowDialog() != DialogResult.OK)
                return;
            mainForm = new MainForm();
            mainForm.Init();
            Application.Run(mainForm);
        }

        /// <summary>
        /// Level 1 has every right; any other user has right n when flag n-1 of the Right entry
        /// in User.ini is '1'.
        /// </summary>
        public static bool checkRight(int right)
        {
            if (Security.level == 1)
                return true;
            IniFileHelper users = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\User.ini");
            string flags = GetDecryptValue(Security.UserName, users.GetValue(Security.UserName, "Right"));
            return right >= 1 && right <= flags.Length && flags[right - 1] == '1';
        }

        public static string CharArrayToString(char[] charArray)
        {
            return MainIph.CharArrayToString(charArray);
        }

        /// <summary>
        /// A copy taken under the list's lock, safe to walk while discovery changes the list.
        /// </summary>
        public static List<IPHManager.DeviceInfo> CopyList(List<IPHManager.DeviceInfo> list)
        {
            lock (list)
                return new List<IPHManager.DeviceInfo>(list);
        }

        /// <summary>
        /// Encoders then decoders, each list defaulting to all that discovery found.
        /// </summary>
        public static List<IPHManager.DeviceInfo> ConcatList(List<IPHManager.DeviceInfo> txList, List<IPHManager.DeviceInfo> rxList)
        {
            return CopyList(txList ?? Device.DeviceTXlist).Concat(CopyList(rxList ?? Device.DeviceRXlist)).ToList();
        }

        /// <summary>
        /// Runs a worker's work with a control on the control's thread and returns its result;
        /// work still waiting there when its worker has been stopped is dropped, and so is work
        /// for a control that has closed before its worker was done.
        /// </summary>
        public static T OnUIThread<T>(Control control, Func<T> work)
        {
            System.Threading.Thread worker = System.Threading.Thread.CurrentThread;
            try
            {
                return (T)control.Invoke(new Func<T>(() => worker.IsAlive ? work() : default(T)));
            }
            catch (Exception e) when (control.IsDisposed && (e is ObjectDisposedException || e is InvalidOperationException))
            {
                return default(T);
            }
        }

        public static void OnUIThread(Control control, MethodInvoker work)
        {
            OnUIThread(control, () => { work(); return true; });
        }

        /// <summary>
        /// Forgets a device (after a reboot, a reset or a new address) until it announces itself
        /// again.
        /// </summary>
        public static void ContainsRemove(IPHManager.DeviceInfo dev)
        {
            string uuid = CharArrayToString(dev.UUID);
            lock (Device.DeviceTXlist)
                Device.DeviceTXlist.RemoveAll(d => CharArrayToString(d.UUID) == uuid);
            lock (Device.DeviceRXlist)
                Device.DeviceRXlist.RemoveAll(d => CharArrayToString(d.UUID) == uuid);
            Device.DevMapTX.Remove(uuid);
            Device.DevMapRX.Remove(uuid);
        }

        /// <summary>
        /// The file that SystemLog writes and the logs page reads: one line per event, its time,
        /// user, type and text separated by tabs.
        /// </summary>
        public static string LogPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + @"Log\System.log"; }
        }

        public static void SystemLog(operationType type, string msg)
        {
            lock (logLock)
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Log");
                File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + Security.UserName + "\t" + type + "\t" + msg + Environment.NewLine);
            }
        }

        /// <summary>
        /// True when both bitmaps have the same size and the same pixels.
        /// </summary>
        public static bool ImageCompare(Bitmap a, Bitmap b)
        {
            if (a.Size != b.Size)
                return false;
            Rectangle rect = new Rectangle(Point.Empty, a.Size);
            BitmapData da = a.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData db = b.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                byte[] pa = new byte[da.Stride * da.Height];
                byte[] pb = new byte[db.Stride * db.Height];
                Marshal.Copy(da.Scan0, pa, 0, pa.Length);
                Marshal.Copy(db.Scan0, pb, 0, pb.Length);
                return pa.SequenceEqual(pb);
            }
            finally
            {
                a.UnlockBits(da);
                b.UnlockBits(db);
            }
        }

        /// <summary>
        /// Encrypts a value of User.ini with a key made from the user name: the same user and
        /// value always give the same text, and GetDecryptValue gives the value back.
        /// </summary>
        public static string GetEncryptValue(string key, string value)
        {
            using (ICryptoTransform encryptor = UserCipher(key).CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// The value GetEncryptValue encrypted for this user, or "" when the text is not such a value.
        /// </summary>
        public static string GetDecryptValue(string key, string value)
        {
            try
            {
                using (ICryptoTransform decryptor = UserCipher(key).CreateDecryptor())
                {
                    byte[] cipher = Convert.FromBase64String(value);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                return "";
            }
        }

        static Aes UserCipher(string user)
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(user));
            Aes aes = Aes.Create();
            aes.Key = hash;
            aes.IV = hash.Take(16).ToArray();
            return aes;
        }

        public static byte[] FileToBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Clips the control to a rectangle with rounded corners.
        /// </summary>
        public static void SetPanelRegion(Control control)
        {
            control.Region = new Region(GetRoundedRectPath(new Rectangle(0, 0, control.Width, control.Height), 10));
        }

        public static GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            return MainForm.GetRoundedRectPath(rect, radius);
        }
    }
}
