/*
 * Dialog for adding or editing one RTSP library entry made of a data string and a remark. The
 * two-argument constructor puts the form in edit mode, and every handler checks whether the Data
 * field is non-empty to tell edit from add. On confirm, edit mode writes the values into
 * Program.Rtsplib and closes with OK, while add mode appends one remark,data line to
 * config\Rtsplib.csv and also closes with OK.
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
    public partial class AddRtspLibForm : CCSkinMain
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
        /// An empty Data means add mode in Load, in the header paint and on confirm.
        /// </summary>
        string Data = string.Empty;
        string Remark = string.Empty;

        /// <summary>
        /// English strings by default; they are replaced by the zh-Hant set only when the language
        /// matches exactly.
        /// </summary>
        ResourceManager resManager = new ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        public AddRtspLibForm()
        {
            // The culture is set before InitializeComponent so that ApplyResources picks the
            // matching localised layout.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            { resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly); }


            InitializeComponent();
        }
        /// <summary>
        /// 修改状态，数据传进来
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="remark">备注</param>
        public AddRtspLibForm(string data, string remark)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            { resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly); }
            InitializeComponent();
            // Only stored here; AddRtspLibForm_Load puts them into the controls when the form is
            // shown.
            Data = data;
            Remark = remark;
        }
        private void AddRtspLibForm_Load(object sender, EventArgs e)
        {
            //判断是添加还是修改状态
            if (Data != "")
            {
                // Edit mode shows the stored data and remark, and the button uses the edit text
                // keyed under AddIrLibForm.
                this.richTextBox_data.Text = Data;
                this.textBox3.Text = Remark;
                ppButton_add.Text = resManager.GetString("AddIrLibForm3"); //"修改";
            }
            else
            {
                ppButton_add.Text = resManager.GetString("AddIrLibForm4");// "添加";
            }
        }
        #region 绘制标题文字和关闭按钮
        private void panel_head_Paint(object sender, PaintEventArgs e)
        {
            // The header is drawn off-screen first and then copied to the panel in one step.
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
            // The title depends on the mode and is also copied to the form's Text.
            if (Data != "")
            {
                title = resManager.GetString("AddRtspLibForm1"); // "修改Rtsp库";
            }
            else
            {
                title = resManager.GetString("AddRtspLibForm2"); //"添加Rtsp库";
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
            // lets Windows drag the form from the header.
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
            // Only exactly empty text is refused; the data is not trimmed first, so text made only
            // of spaces passes.
            if (richTextBox_data.Text == "")
            {
                MyMessageBox.Show(resManager.GetString("AddIrLibForm5"), "Warning", MessageBoxIcon.Warning); // "数值内容不能为空！", "警告", MessageBoxIcon.Warning);
                return;
            }
            //修改状态
            if (Data != "")
            {
                // Edit mode writes nothing to disk; with \n removed, the values go into
                // Program.Rtsplib and the OK result signals the change.
                Program.Rtsplib.data = richTextBox_data.Text.Replace("\n", "");
                Program.Rtsplib.remark = textBox3.Text.Replace("\n", "");

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                // The file is opened in append mode with the default ANSI encoding. It is created
                // if missing, but the config folder must already exist or this throws.
                StreamWriter fss = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + @"config\Rtsplib.csv", true, System.Text.Encoding.Default);//创建或者打开


                //换行显示，\n是换行符
                string line = this.textBox3.Text.Replace("\n", "").Replace(",", "※") + "," + this.richTextBox_data.Text.Replace("\n", "").Replace(",", "※") + "\r\n";

                // The field order is remark first and then data, the reverse of the RS-232 file,
                // and commas become ※. For example, remark "cam 1" with data "a,b" writes "cam
                // 1,a※b\r\n".
                fss.Write(line);
                fss.Flush();
                fss.Close();

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
        #endregion

        private void textBox_data_TextChanged(object sender, EventArgs e)
        {

        }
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

    }
}
