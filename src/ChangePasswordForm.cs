/*
 * Lets the signed-in user change their password in a borderless dialog. On load it shows the user
 * name and level from Program.Security. On save it checks the three boxes, encodes the typed old
 * password with Program.GetEncryptValue and compares it with the PSW value stored under the user's
 * section of config\User.ini, then writes the encoded new password back there. A successful save
 * closes with DialogResult.OK, and the close picture closes with Cancel. The UI language is fixed
 * in the constructor before any control is built, and the header panel both paints the title and
 * acts as the drag handle through user32 calls.
 */
namespace IPH400
{
    using CCWin;
    using IniFile;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public class ChangePasswordForm : CCSkinMain
    {
        private IContainer components;
        private Panel panel_base;
        private Panel panel_head;
        private Label label_level;
        private Label label7;
        private Label label_UserName;
        private PPRoundedTextbox textBox_checkpsw;
        private PPRoundedTextbox textBox_newpsw;
        private PPRoundedTextbox textBox_oldpsw;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label1;
        private PictureBox pictureBox_close;
        private PPButton ppButton_save;
        /// <summary>
        /// Starts with the English table; the constructor swaps it for zh-Hant when that language
        /// is selected. The assembly of VideoSwitchForm is only used to locate the embedded
        /// resources.
        /// </summary>
        private ResourceManager resManager = new ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        /// <summary>
        /// These Win32 values are only used by panel_head_MouseDown to start a window move.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xf010;
        public const int HTCAPTION = 2;

        public ChangePasswordForm()
        {
            // This must run before InitializeComponent, because
            // ComponentResourceManager.ApplyResources reads CurrentUICulture to choose which
            // localized layout and texts to apply.
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
                resManager = new ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            this.InitializeComponent();
        }

        private void ChangePasswordForm_Load(object sender, EventArgs e)
        {
            if (Program.Security.UserName != "")
            {
                this.label_UserName.Text = Program.Security.UserName;
            }
            else
            {
                this.label_UserName.Text = "error!";
            }
            string str = string.Empty;
            // Levels 1, 2 and 3 map to localized names. Any other level leaves str empty, so a
            // level of 4 shows a blank label, while a level of 9 is caught below and shows
            // "error!".
            switch (Program.Security.level)
            {
                case 1:
                    str = resManager.GetString("SecurityForm3");
                    break;

                case 2:
                    str = resManager.GetString("SecurityForm4");
                    break;

                case 3:
                    str = resManager.GetString("SecurityForm5");
                    break;
            }
            if (Program.Security.level != 9)
            {
                this.label_level.Text = str;
            }
            else
            {
                this.label_level.Text = "error!";
            }
            // Load runs after InitializeComponent, so these settings override the '\0' the
            // designer code assigns and mask all three boxes.
            this.textBox_oldpsw.PasswordChar = '*';
            this.textBox_newpsw.PasswordChar = '*';
            this.textBox_checkpsw.PasswordChar = '*';
        }

        private void panel_head_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            // SC_MOVE plus HTCAPTION lets the borderless form be dragged by its header;
            // ReleaseCapture must come first so the mouse capture from this MouseDown does not
            // block the move.
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        private void panel_head_Paint(object sender, PaintEventArgs e)
        {
            // The title is composed off-screen in a bitmap with antialiasing, then copied onto the
            // panel in one DrawImage call. Every graphics object, brush, font and bitmap created
            // here is disposed before returning.
            Graphics graphics = this.panel_head.CreateGraphics();
            Bitmap image = new Bitmap(this.panel_head.Width, this.panel_head.Height);
            Graphics bmpGraphics = Graphics.FromImage(image);
            bmpGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            bmpGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            bmpGraphics.Clear(this.panel_head.BackColor);
            SolidBrush brush = new SolidBrush(Color.White);
            Font font = new Font("Aller", 13f);
            bmpGraphics.DrawString(resManager.GetString("ChangePasswordForm6"), font, brush, new Point(0, 4));
            graphics.DrawImage(image, new Point(0, 0));
            graphics.Dispose();
            bmpGraphics.Dispose();
            image.Dispose();
            brush.Dispose();
            font.Dispose();
        }

        private void pictureBox_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void pictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_close.BackColor = Color.Red;
        }

        private void pictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_close.BackColor = Color.Transparent;
        }

        private void pictureBox_save_Click(object sender, EventArgs e)
        {
            // Rejected when any box is empty or when the new and confirm texts differ exactly. In
            // that case the boxes keep their contents, unlike every branch below.
            if (!((this.textBox_oldpsw.Text != "") && ((this.textBox_newpsw.Text != "") && ((this.textBox_checkpsw.Text != "") && (this.textBox_newpsw.Text == this.textBox_checkpsw.Text)))))
            {
                MyMessageBox.Show(resManager.GetString("ChangePasswordForm1"), MessageBoxIcon.Exclamation);
            }
            else
            {
                // The user's section is named after Program.Security.UserName and holds the
                // encoded password under the key PSW.
                IniFileHelper helper = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\User.ini");
                string str = helper.GetValue(Program.Security.UserName, "PSW");
                // An empty stored value means no password can be checked, so the change is refused
                // and all boxes are cleared.
                if (str == "")
                {
                    MyMessageBox.Show(resManager.GetString("ChangePasswordForm2"), "Notice", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBox_oldpsw.Clear();
                    this.textBox_newpsw.Clear();
                    this.textBox_checkpsw.Clear();
                }
                else if (str == Program.GetEncryptValue(Program.Security.UserName, this.textBox_oldpsw.Text))
                {
                    // The stored value matched the encoding of the typed old password. The new one
                    // is encoded the same way, keyed by user name, so it can be verified by this
                    // same comparison later.
                    string s = Program.GetEncryptValue(Program.Security.UserName, this.textBox_newpsw.Text);
                    // Only a successful write closes the form with OK. A failed write shows a
                    // message and leaves the dialog open with cleared boxes.
                    if (helper.SetValue(Program.Security.UserName, "PSW", s))
                    {
                        MyMessageBox.Show(resManager.GetString("ChangePasswordForm3"), "Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.textBox_oldpsw.Clear();
                        this.textBox_newpsw.Clear();
                        this.textBox_checkpsw.Clear();
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MyMessageBox.Show(resManager.GetString("ChangePasswordForm4"), "Notice", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.textBox_oldpsw.Clear();
                        this.textBox_newpsw.Clear();
                        this.textBox_checkpsw.Clear();
                    }
                }
                else
                {
                    MyMessageBox.Show(resManager.GetString("ChangePasswordForm5"), "Notice", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.textBox_oldpsw.Clear();
                    this.textBox_newpsw.Clear();
                    this.textBox_checkpsw.Clear();
                }
            }
        }

        private void textBox_checkpsw_TextChanged(object sender, EventArgs e)
        {
            // Colours the confirm box red while it differs from the new password after trimming.
            // This is only a visual hint; the save check compares the untrimmed texts.
            if (this.textBox_checkpsw.Text.Trim() != this.textBox_newpsw.Text.Trim())
            {
                this.textBox_checkpsw.ForeColor = Color.Red;
            }
            else
            {
                this.textBox_checkpsw.ForeColor = Color.Black;
            }
        }

        private void textBox_newpsw_TextChanged(object sender, EventArgs e)
        {
            // Repeats the confirm-box check when the new password changes, so the colour stays
            // correct whichever box is edited last.
            if (this.textBox_checkpsw.Text.Trim() != this.textBox_newpsw.Text.Trim())
            {
                this.textBox_checkpsw.ForeColor = Color.Red;
            }
            else
            {
                this.textBox_checkpsw.ForeColor = Color.Black;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Only forwards to the base class and adds no behaviour.
            base.OnVisibleChanged(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created containers and can be null when none were created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. Layout is suspended until every control is added, and the
        /// sizes, positions and texts come from the culture-specific resources through
        /// ApplyResources. The save button's Click is wired to pictureBox_save_Click, and the
        /// header's Paint and MouseDown events are wired to the painting and drag handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangePasswordForm));
            this.panel_base = new Panel();
            this.ppButton_save = new PPButton();
            this.panel_head = new Panel();
            this.pictureBox_close = new PictureBox();
            this.label_level = new Label();
            this.label7 = new Label();
            this.label_UserName = new Label();
            this.textBox_checkpsw = new PPRoundedTextbox();
            this.textBox_newpsw = new PPRoundedTextbox();
            this.textBox_oldpsw = new PPRoundedTextbox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.panel_base.SuspendLayout();
            this.panel_head.SuspendLayout();
            ((ISupportInitialize)this.pictureBox_close).BeginInit();
            this.SuspendLayout();
            this.panel_base.BackColor = Color.White;
            this.panel_base.Controls.Add(this.ppButton_save);
            this.panel_base.Controls.Add(this.panel_head);
            this.panel_base.Controls.Add(this.label_level);
            this.panel_base.Controls.Add(this.label7);
            this.panel_base.Controls.Add(this.label_UserName);
            this.panel_base.Controls.Add(this.textBox_checkpsw);
            this.panel_base.Controls.Add(this.textBox_newpsw);
            this.panel_base.Controls.Add(this.textBox_oldpsw);
            this.panel_base.Controls.Add(this.label5);
            this.panel_base.Controls.Add(this.label4);
            this.panel_base.Controls.Add(this.label3);
            this.panel_base.Controls.Add(this.label1);
            resources.ApplyResources(this.panel_base, "panel_base");
            this.panel_base.Name = "panel_base";
            this.ppButton_save.Cursor = Cursors.Hand;
            resources.ApplyResources(this.ppButton_save, "ppButton_save");
            this.ppButton_save.IcoIn = null;
            this.ppButton_save.IcoRegular = null;
            this.ppButton_save.IcoSize = new Size(5, 5);
            this.ppButton_save.LineWidth = 1;
            this.ppButton_save.MouseInBaseColor = Color.DodgerBlue;
            this.ppButton_save.MouseInLineColor = Color.DodgerBlue;
            this.ppButton_save.MouseInTextColor = Color.White;
            this.ppButton_save.Name = "ppButton_save";
            this.ppButton_save.RegularBaseColor = Color.White;
            this.ppButton_save.RegularLineColor = Color.DodgerBlue;
            this.ppButton_save.RegularTextColor = Color.DodgerBlue;
            this.ppButton_save.UseVisualStyleBackColor = true;
            this.ppButton_save.Xoffset = 0;
            this.ppButton_save.XoffsetIco = 0;
            this.ppButton_save.Yoffset = 0;
            this.ppButton_save.YoffsetIco = 0;
            this.ppButton_save.Click += new EventHandler(this.pictureBox_save_Click);
            resources.ApplyResources(this.panel_head, "panel_head");
            this.panel_head.BackColor = Color.DodgerBlue;
            this.panel_head.Controls.Add(this.pictureBox_close);
            this.panel_head.Name = "panel_head";
            this.panel_head.Paint += new PaintEventHandler(this.panel_head_Paint);
            this.panel_head.MouseDown += new MouseEventHandler(this.panel_head_MouseDown);
            this.pictureBox_close.Image = IPH400.Properties.Resources.Formclose;
            resources.ApplyResources(this.pictureBox_close, "pictureBox_close");
            this.pictureBox_close.Name = "pictureBox_close";
            this.pictureBox_close.TabStop = false;
            this.pictureBox_close.Click += new EventHandler(this.pictureBox_close_Click);
            this.pictureBox_close.MouseEnter += new EventHandler(this.pictureBox_close_MouseEnter);
            this.pictureBox_close.MouseLeave += new EventHandler(this.pictureBox_close_MouseLeave);
            resources.ApplyResources(this.label_level, "label_level");
            this.label_level.Name = "label_level";
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            resources.ApplyResources(this.label_UserName, "label_UserName");
            this.label_UserName.Name = "label_UserName";
            this.textBox_checkpsw.BackColor = Color.White;
            this.textBox_checkpsw.Basecolor = Color.White;
            this.textBox_checkpsw.BorderColor = Color.FromArgb(51, 51, 51);
            this.textBox_checkpsw.BorderWidth = 1;
            resources.ApplyResources(this.textBox_checkpsw, "textBox_checkpsw");
            this.textBox_checkpsw.MaxLength = 32767;
            this.textBox_checkpsw.Name = "textBox_checkpsw";
            this.textBox_checkpsw.PasswordChar = '\0';
            this.textBox_checkpsw.ShowTip = true;
            this.textBox_checkpsw.TextAlign = HorizontalAlignment.Left;
            this.textBox_checkpsw.WatermarkText = null;
            this.textBox_checkpsw.TextChanged += new EventHandler(this.textBox_checkpsw_TextChanged);
            this.textBox_newpsw.BackColor = Color.White;
            this.textBox_newpsw.Basecolor = Color.White;
            this.textBox_newpsw.BorderColor = Color.FromArgb(51, 51, 51);
            this.textBox_newpsw.BorderWidth = 1;
            resources.ApplyResources(this.textBox_newpsw, "textBox_newpsw");
            this.textBox_newpsw.MaxLength = 32767;
            this.textBox_newpsw.Name = "textBox_newpsw";
            this.textBox_newpsw.PasswordChar = '\0';
            this.textBox_newpsw.ShowTip = true;
            this.textBox_newpsw.TextAlign = HorizontalAlignment.Left;
            this.textBox_newpsw.WatermarkText = null;
            this.textBox_newpsw.TextChanged += new EventHandler(this.textBox_newpsw_TextChanged);
            this.textBox_oldpsw.BackColor = Color.White;
            this.textBox_oldpsw.Basecolor = Color.White;
            this.textBox_oldpsw.BorderColor = Color.FromArgb(51, 51, 51);
            this.textBox_oldpsw.BorderWidth = 1;
            resources.ApplyResources(this.textBox_oldpsw, "textBox_oldpsw");
            this.textBox_oldpsw.MaxLength = 32767;
            this.textBox_oldpsw.Name = "textBox_oldpsw";
            this.textBox_oldpsw.PasswordChar = '\0';
            this.textBox_oldpsw.ShowTip = true;
            this.textBox_oldpsw.TextAlign = HorizontalAlignment.Left;
            this.textBox_oldpsw.WatermarkText = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel_base);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ChangePasswordForm";
            this.Special = false;
            this.Load += new EventHandler(this.ChangePasswordForm_Load);
            this.panel_base.ResumeLayout(false);
            this.panel_base.PerformLayout();
            this.panel_head.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox_close).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// ReleaseCapture and SendMessage are imported from user32 so the header drag can hand a
        /// system move command to the window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint="SendMessage")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);
    }
}
