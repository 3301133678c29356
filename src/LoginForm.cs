using IniFile;
using System;
using System.IO;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// Log-in: checks the user name and password against config\User.ini and sets
    /// Program.Security for the user; the language chosen here is kept for the next start.
    /// </summary>
    public class LoginForm : DialogForm
    {
        static readonly string[] languages = { "en", "zh-Hant" };
        readonly IniFileHelper users = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\User.ini");
        readonly IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\config.ini");
        readonly PPRoundedTextbox textBox_user = new PPRoundedTextbox();
        readonly PPRoundedTextbox textBox_password = new PPRoundedTextbox();
        readonly PPCombobox comboBox_language = new PPCombobox();
        readonly PPButton ppButton_login = new PPButton();
        bool languageUnknown;

        public LoginForm() : base(360, 280)
        {
            // The folder must exist before the INI helpers write to User.ini or config.ini.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "config");
            // Without an admin section, an admin account is seeded with the fixed values below:
            // level 1 and all twelve rights.
            if (!users.GetSectionNames().Contains("admin"))
            {
                users.SetValue("admin", "PSW", Program.GetEncryptValue("admin", "admin"));
                users.SetValue("admin", "LEVEL", Program.GetEncryptValue("admin", "1"));
                users.SetValue("admin", "Right", Program.GetEncryptValue("admin", "111111111111"));
            }
            string remembered = config.GetValue("Language", "Value");
            // An empty value means no language was saved yet and raises no warning. Any other
            // value not in languages does raise one.
            languageUnknown = remembered != "" && Array.IndexOf(languages, remembered) < 0;
            InitializeComponent();
            // An unknown or missing language gives index -1, which Math.Max turns into 0, English.
            // Setting the index after InitializeComponent fires the change handler, which loads
            // the strings, title and watermarks.
            comboBox_language.SelectedIndex = Math.Max(0, Array.IndexOf(languages, remembered));
        }

        void InitializeComponent()
        {
            StartPosition = FormStartPosition.CenterScreen;
            Place(textBox_user, 40, 60, 280, 32);
            Place(textBox_password, 40, 110, 280, 32).PasswordChar = '*';
            Place(comboBox_language, 40, 160, 280, 32);
            comboBox_language.Items.AddRange(new object[] { "English", "繁體中文" });
            comboBox_language.SelectedIndexChanged += comboBox_language_SelectedIndexChanged;
            Place(ppButton_login, 120, 215, 120, 36).Click += ppButton_login_Click;
            AcceptButton = ppButton_login;
            Shown += LoginForm_Shown;
        }

        void LoginForm_Shown(object sender, EventArgs e)
        {
            // The warning is raised on Shown rather than in the constructor, so it appears over
            // the visible form in the chosen strings.
            if (languageUnknown)
                MyMessageBox.Show(resManager.GetString("LoginForm2"), "Notice", MessageBoxIcon.Warning);
        }

        void comboBox_language_SelectedIndexChanged(object sender, EventArgs e)
        {
            Program.Security.language = languages[comboBox_language.SelectedIndex];
            Program.Security.MyFontFamilyName = Program.Security.language == "zh-Hant" ? "Microsoft JhengHei" : "Aller";
            UseLanguage();
            SetTitle("LoginForm1");
            ppButton_login.Text = resManager.GetString("LoginForm1");
            textBox_user.WatermarkText = resManager.GetString("LoginForm5");
            textBox_password.WatermarkText = resManager.GetString("LoginForm6");
        }

        /// <summary>
        /// The level User.ini keeps for the user: 1 administrator, 2 user, and 3 guest, which is
        /// also what a level that matches none counts as.
        /// </summary>
        public static int StoredLevel(string user)
        {
            string level = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\User.ini").GetValue(user, "LEVEL");
            // The encrypted forms are compared instead of decrypting LEVEL. A missing or unmatched
            // value gives 3.
            return level == Program.GetEncryptValue(user, "1") ? 1 : level == Program.GetEncryptValue(user, "2") ? 2 : 3;
        }

        /// <summary>
        /// Both entries need at least five characters. On success the user's name and level are
        /// kept in Program.Security.
        /// </summary>
        void ppButton_login_Click(object sender, EventArgs e)
        {
            string user = textBox_user.Text.Trim();
            string password = textBox_password.Text;
            // This is the same five-character minimum that AddUserForm enforces. The name is
            // trimmed; the password is not.
            if (user.Length < 5 || password.Length < 5)
            {
                MyMessageBox.Show(resManager.GetString("LoginForm4"), "Warning", MessageBoxIcon.Warning);
                return;
            }
            // The typed password is encrypted with the name and compared with the stored PSW, so
            // the stored value is never decrypted.
            if (users.GetValue(user, "PSW") != Program.GetEncryptValue(user, password))
            {
                MyMessageBox.Show(resManager.GetString("LoginForm3"), "Warning", MessageBoxIcon.Warning);
                return;
            }
            Program.Security.UserName = user;
            Program.Security.level = StoredLevel(user);
            // The language is remembered only after a successful log-in.
            config.SetValue("Language", "Value", Program.Security.language);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
