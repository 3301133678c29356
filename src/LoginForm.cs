using IniFile;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// Log-in: checks the user name and password against config\User.ini and sets
    /// Program.Security for the user; the language chosen here is kept for the next start.
    /// </summary>
    public class LoginForm : CCWin.CCSkinMain
    {
        static readonly string[] languages = { "en", "zh-Hant" };
        readonly IniFileHelper users = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\User.ini");
        readonly IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\config.ini");
        readonly Label label_title = new Label();
        readonly PictureBox pictureBox_close = new PictureBox();
        readonly PPRoundedTextbox textBox_user = new PPRoundedTextbox();
        readonly PPRoundedTextbox textBox_password = new PPRoundedTextbox();
        readonly PPCombobox comboBox_language = new PPCombobox();
        readonly PPButton ppButton_login = new PPButton();
        ResourceManager resManager;
        bool languageUnknown;

        public LoginForm()
        {
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "config");
            if (!users.GetSectionNames().Contains("admin"))
            {
                users.SetValue("admin", "PSW", Program.GetEncryptValue("admin", "admin"));
                users.SetValue("admin", "LEVEL", Program.GetEncryptValue("admin", "1"));
                users.SetValue("admin", "Right", Program.GetEncryptValue("admin", "111111111111"));
            }
            string remembered = config.GetValue("Language", "Value");
            languageUnknown = remembered != "" && Array.IndexOf(languages, remembered) < 0;
            InitializeComponent();
            comboBox_language.SelectedIndex = Math.Max(0, Array.IndexOf(languages, remembered));
        }

        void InitializeComponent()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 280);
            BackColor = Color.White;
            label_title.BackColor = Color.DodgerBlue;
            label_title.ForeColor = Color.White;
            label_title.Font = new Font("Aller", 13f);
            label_title.TextAlign = ContentAlignment.MiddleLeft;
            label_title.SetBounds(0, 0, 330, 30);
            pictureBox_close.BackColor = Color.DodgerBlue;
            pictureBox_close.Image = Properties.Resources.Formclose;
            pictureBox_close.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox_close.SetBounds(330, 0, 30, 30);
            pictureBox_close.Click += (sender, e) => Close();
            textBox_user.SetBounds(40, 60, 280, 32);
            textBox_user.BorderColor = Color.FromArgb(51, 51, 51);
            textBox_password.SetBounds(40, 110, 280, 32);
            textBox_password.BorderColor = Color.FromArgb(51, 51, 51);
            textBox_password.PasswordChar = '*';
            comboBox_language.SetBounds(40, 160, 280, 32);
            comboBox_language.BorderColor = Color.FromArgb(51, 51, 51);
            comboBox_language.Items.AddRange(new object[] { "English", "繁體中文" });
            comboBox_language.SelectedIndexChanged += comboBox_language_SelectedIndexChanged;
            ppButton_login.SetBounds(120, 215, 120, 36);
            ppButton_login.Click += ppButton_login_Click;
            AcceptButton = ppButton_login;
            Controls.AddRange(new Control[] { label_title, pictureBox_close, textBox_user, textBox_password, comboBox_language, ppButton_login });
            Shown += LoginForm_Shown;
        }

        void LoginForm_Shown(object sender, EventArgs e)
        {
            if (languageUnknown)
                MyMessageBox.Show(resManager.GetString("LoginForm2"), "Notice", MessageBoxIcon.Warning);
        }

        void comboBox_language_SelectedIndexChanged(object sender, EventArgs e)
        {
            Program.Security.language = languages[comboBox_language.SelectedIndex];
            Program.Security.MyFontFamilyName = Program.Security.language == "zh-Hant" ? "Microsoft JhengHei" : "Aller";
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Program.Security.language);
            resManager = new ResourceManager(Program.Security.language == "zh-Hant" ? "IPH400.Language.zh-Hant" : "IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
            label_title.Text = " " + resManager.GetString("LoginForm1");
            Text = resManager.GetString("LoginForm1");
            ppButton_login.Text = resManager.GetString("LoginForm1");
            textBox_user.WatermarkText = resManager.GetString("LoginForm5");
            textBox_password.WatermarkText = resManager.GetString("LoginForm6");
        }

        /// <summary>
        /// Both entries need at least five characters. On success the user's name and level are
        /// kept in Program.Security, a level that matches none counting as a guest's.
        /// </summary>
        void ppButton_login_Click(object sender, EventArgs e)
        {
            string user = textBox_user.Text.Trim();
            string password = textBox_password.Text;
            if (user.Length < 5 || password.Length < 5)
            {
                MyMessageBox.Show(resManager.GetString("LoginForm4"), "Warning", MessageBoxIcon.Warning);
                return;
            }
            if (users.GetValue(user, "PSW") != Program.GetEncryptValue(user, password))
            {
                MyMessageBox.Show(resManager.GetString("LoginForm3"), "Warning", MessageBoxIcon.Warning);
                return;
            }
            string level = users.GetValue(user, "LEVEL");
            Program.Security.UserName = user;
            Program.Security.level = level == Program.GetEncryptValue(user, "1") ? 1 : level == Program.GetEncryptValue(user, "2") ? 2 : 3;
            config.SetValue("Language", "Value", Program.Security.language);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
