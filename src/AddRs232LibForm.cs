/*
 * Dialog for adding or editing one RS-232 library entry, made of a format (ASCII or HEX), a data
 * string and a remark. The three-argument constructor puts the form in edit mode, and every
 * handler checks whether the Data field is non-empty to tell edit from add. On load the stored
 * values fill the controls, and while typing in HEX mode the data turns red if it does not parse
 * as hex bytes. On confirm, edit mode writes the values into Program.Rs232lib and closes with OK,
 * while add mode appends one line to config\rs232lib.csv and also closes with OK.
 */
using CCWin;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace IPH400
{
    public partial class AddRs232LibForm : CCSkinMain
    {
        #region 系统拖动
        /// <summary>
        /// Used only by panel_head_MouseDown to let the header drag the borderless form.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF012;
        public const int HTCAPTION = 0x0002;
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
        #endregion
        /// <summary>
        /// An empty Data means add mode; the same test decides the button text in Load, the title
        /// in the header paint and the save path on confirm.
        /// </summary>
        string Data = string.Empty;
        string Remark = string.Empty;
        string Format = string.Empty;

        /// <summary>
        /// English strings by default; both constructors switch to the zh-Hant set only when the
        /// language is exactly "zh-Hant".
        /// </summary>
        ResourceManager resManager = new ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        public AddRs232LibForm()
        {
            // The UI culture is set before InitializeComponent so that the designer's
            // ApplyResources calls load the layout and texts for that culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            { resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly); }


            InitializeComponent();
        }
        /// <summary>
        /// 修改状态，数据传进来
        /// </summary>
        /// <param name="format">格式</param>
        /// <param name="data">数据</param>
        /// <param name="remark">备注</param>
        public AddRs232LibForm(string format, string data, string remark)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            { resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly); }
            InitializeComponent();
            // Only stored here; AddRs232LibForm_Load copies them into the controls when the form
            // is shown.
            Data = data;
            Remark = remark;
            Format = format;
        }
        private void AddRs232LibForm_Load(object sender, EventArgs e)
        {
            //判断是添加还是修改状态
            if (Data != "")
            {
                // Only "HEX" selects index 1, and any other format falls back to 0 (ASCII). The
                // index is set before the text so that the TextChanged colour check already sees
                // the right format.
                if (Format == "HEX")
                {
                    comboBox1.SelectedIndex = 1;
                }
                else
                {
                    comboBox1.SelectedIndex = 0;
                }

                this.richTextBox1.Text = Data;
                this.textBox3.Text = Remark;
                // The button texts reuse the edit and add entries keyed under AddIrLibForm.
                ppButton_add.Text = resManager.GetString("AddIrLibForm3"); //"修改";
            }
            else
            {
                comboBox1.SelectedIndex = 0;
                ppButton_add.Text = resManager.GetString("AddIrLibForm4");// "添加";
            }
        }
        #region 绘制标题文字和关闭按钮
        private void panel_head_Paint(object sender, PaintEventArgs e)
        {
            // The header is drawn on an off-screen bitmap first and then copied to the panel in
            // one DrawImage call.
            Graphics g = this.panel_head.CreateGraphics();
            //新建显示内存
            Bitmap tmpbmp = new Bitmap(panel_head.Width, panel_head.Height);
            Graphics bmpGraphics = Graphics.FromImage(tmpbmp);
            bmpGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            bmpGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            //设置背景
            bmpGraphics.Clear(this.panel_head.BackColor);
            Font f = new Font("Aller", 13);
            SolidBrush drawbsh = new SolidBrush(Color.White);
            string title = string.Empty;
            // This is the same mode test as in Load: the title reads edit or add, and it is also
            // copied to the form's Text.
            if (Data != "")
            {
                title = resManager.GetString("AddRs232LibForm1"); // "修改Rs232库";
            }
            else
            {
                title = resManager.GetString("AddRs232LibForm2"); //"添加Rs232库";
            }
            bmpGraphics.DrawString(title, f, drawbsh, new PointF(0, 4));
            g.DrawImage(tmpbmp, new Point(0, 0));
            //设置标题栏字样
            this.Text = title;
            // Every GDI object created in this handler is disposed before it returns.
            g.Dispose();
            bmpGraphics.Dispose();
            tmpbmp.Dispose();
            f.Dispose();
            drawbsh.Dispose();
        }
        #endregion

        #region 系统拖动代码
        private void panel_head_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing the mouse capture and then sending WM_SYSCOMMAND to the form's own handle
            // lets Windows drag the form while the header is held down.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
        #endregion

        #region 窗体关闭
        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            // The close icon stays red only while the pointer is over it.
            pictureBox_close.BackColor = Color.Red;
        }
        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            pictureBox_close.BackColor = Color.Transparent;
        }
        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void pictureBox_add_Click(object sender, EventArgs e)
        {
            // Checks run in order: text that is only whitespace is refused first, and then in HEX
            // mode the trimmed text must parse. For example, "0A 1B" passes, while "ABC" or "GG"
            // yields null and is refused.
            if (richTextBox1.Text.Trim() == "")
            {
                MyMessageBox.Show(resManager.GetString("AddIrLibForm5"), "Error", MessageBoxIcon.Warning); // "数值内容不能为空！", "错误", MessageBoxIcon.Warning);
                return;
            }
            else if (comboBox1.SelectedIndex == 1 && HexStringToByteArray(richTextBox1.Text.Trim()) == null)
            {
                MyMessageBox.Show(resManager.GetString("AddRs232LibForm3"), "Error", MessageBoxIcon.Warning); // "数值内容不是HEX格式！", "错误", MessageBoxIcon.Warning);
                return;
            }

            //修改状态
            if (Data != "")
            {
                // Edit mode writes nothing to disk; the values go into Program.Rs232lib and the OK
                // result signals the change. Load always sets index 0 or 1, so one case matches.
                switch (this.comboBox1.SelectedIndex)
                {
                    case 0:
                        Program.Rs232lib.format = "ASCII";
                        break;
                    case 1:
                        Program.Rs232lib.format = "HEX";
                        break;

                }
                // The \n characters are dropped so the text stays on one line, but commas are kept
                // here, unlike in the add branch.
                Program.Rs232lib.data = richTextBox1.Text.Replace("\n", "");
                Program.Rs232lib.remark = textBox3.Text.Replace("\n", "");

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                // The file is opened in append mode with the system's default ANSI encoding. It is
                // created if missing, but the config folder must already exist or the constructor
                // throws.
                StreamWriter fss = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + @"config\rs232lib.csv", true, System.Text.Encoding.Default);//创建或者打开

                // Each record is format,data,remark with commas inside the fields replaced by ※,
                // so a line always has three fields. For example, ASCII with data "A,B" and remark
                // "x" writes "ASCII,A※B,x\r\n".
                string format = string.Empty;
                switch (this.comboBox1.SelectedIndex)
                {
                    case 0:
                        format = "ASCII";
                        break;
                    case 1:
                        format = "HEX";
                        break;

                }
                //换行显示，\n是换行符
                string line = format + "," + this.richTextBox1.Text.Replace("\n", "").Replace(",", "※") + "," + this.textBox3.Text.Replace("\n", "").Replace(",", "※") + "\r\n";

                fss.Write(line);
                fss.Flush();
                fss.Close();

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
        #endregion
        /// <summary>
        /// Both overrides only forward to the base form and add nothing of their own.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // Colour checking runs on the UI thread, which owns the text box.
            CheckSizeColor();
        }
        /// <summary>
        /// 检查文本颜色
        /// </summary>
        private void CheckSizeColor()
        {
            // In ASCII mode any text is accepted and stays black. In HEX mode the text is trimmed
            // at both ends and turns red when HexStringToByteArray returns null, while empty text
            // parses to an empty array and stays black.
            if (this.comboBox1.SelectedIndex == 0)
            {
                this.richTextBox1.ForeColor = Color.Black;
            }
            else
            {
                string str = this.richTextBox1.Text;
                str = str.TrimEnd();
                str = str.TrimStart();

                if (HexStringToByteArray(str) == null)
                {
                    this.richTextBox1.ForeColor = Color.Red;
                }
                else this.richTextBox1.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// 字符串转16进制字节数组
        /// </summary>
        public byte[] HexStringToByteArray(string s)
        {
            try
            {
                // Spaces are removed before pairing, so "0A 1B" becomes "0A1B" (length 4) and
                // fills a 2-byte buffer {0x0A, 0x1B}. An odd length such as "ABC" sizes the buffer
                // to 1, and then Substring(2, 2) throws; that case and any non-hex pair both end
                // in the catch and return null. Only spaces are removed, so tabs or line breaks
                // make parsing fail.
                s = s.Replace(" ", "");
                byte[] buffer = new byte[s.Length / 2];
                for (int i = 0; i < s.Length; i += 2)
                    buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
                return buffer;
            }
            catch
            {
                return null;
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The colour is re-checked only when HEX is chosen.
            if (comboBox1.SelectedIndex == 1)
            {
                CheckSizeColor();
            }
        }
    }
}
