using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// Adds a user to config\User.ini: name, password typed twice, level, and for a user the
    /// rights.
    /// </summary>
    public class AddUserForm : UserRightsForm
    {
        readonly PPRoundedTextbox textBox_user = new PPRoundedTextbox();
        readonly PPRoundedTextbox textBox_password = new PPRoundedTextbox();
        readonly PPRoundedTextbox textBox_confirm = new PPRoundedTextbox();

        public AddUserForm() : base(190)
        {
            SetTitle("AddUserForm7");
            Place(textBox_user, 20, 50, 300, 32).WatermarkText = resManager.GetString("LoginForm5");
            Place(textBox_password, 20, 95, 300, 32).WatermarkText = resManager.GetString("LoginForm6");
            Place(textBox_confirm, 20, 140, 300, 32).WatermarkText = resManager.GetString("AddUserForm8");
            textBox_password.PasswordChar = textBox_confirm.PasswordChar = '*';
            Level = 2;
            PlaceButton("AddIrLibForm4", 320, 440, ppButton_add_Click);
        }

        /// <summary>
        /// Five or more letters, digits or symbols, without the characters an INI file reserves.
        /// </summary>
        static bool ValidName(string name)
        {
            // [!-~] admits only printable ASCII without the space, so "ab cd" fails. The second
            // test keeps out brackets, '=', ';' and '#', which an INI file reads as section, key
            // or comment marks.
            return Regex.IsMatch(name, @"^[!-~]{5,}$") && name.IndexOfAny("[]=;#".ToCharArray()) < 0;
        }

        /// <summary>
        /// Five or more characters of at least two kinds: upper-case, lower-case, digits, symbols.
        /// </summary>
        static bool StrongPassword(string password)
        {
            // Each test is one kind of character, and at least two kinds must occur. "abcde" has
            // one kind and fails; "abcd1" has two and passes. Any character that is not a letter
            // or digit counts as a symbol, a space included.
            return password.Length >= 5 && new Func<char, bool>[] { char.IsUpper, char.IsLower, char.IsDigit, c => !char.IsLetterOrDigit(c) }
                .Count(kind => password.Any(kind)) >= 2;
        }

        void ppButton_add_Click(object sender, EventArgs e)
        {
            // The name is trimmed but the password is not, so spaces in a password count.
            string user = textBox_user.Text.Trim();
            // The first failing check decides the message. A taken name is reported before a
            // mismatch, and a mismatch before a weak password.
            string message = !ValidName(user) ? "AddUserForm1"
                : users.GetSectionNames().Contains(user) ? "AddUserForm2"
                : textBox_password.Text != textBox_confirm.Text ? "AddUserForm3"
                : !StrongPassword(textBox_password.Text) ? "AddUserForm4" : null;
            if (message != null)
            {
                MyMessageBox.Show(resManager.GetString(message), "Warning", MessageBoxIcon.Warning);
                return;
            }
            // The single & runs SaveRights even when the password write fails. The error shows if
            // either returns false.
            if (!(users.SetValue(user, "PSW", Program.GetEncryptValue(user, textBox_password.Text)) & SaveRights(user)))
            {
                MyMessageBox.Show(string.Format(resManager.GetString("AddUserForm6"), user), "Error", MessageBoxIcon.Error);
                return;
            }
            MyMessageBox.Show(string.Format(resManager.GetString("AddUserForm5"), user), "Notice", MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
