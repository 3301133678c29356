using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// Changes another user's level and rights in config\User.ini; only an administrator may.
    /// </summary>
    public class ChangeSecurityForm : UserRightsForm
    {
        readonly string userName;
        bool changed;

        public ChangeSecurityForm(string userName, int level) : base(90)
        {
            this.userName = userName;
            SetTitle("ChangeSecurityForm4");
            Place(new Label { Text = resManager.GetString("LoginForm5") + ": " + userName, AutoSize = true }, 20, 55, 0, 0);
            // Level and Rights are set before the handlers below are attached, so loading the
            // stored values does not count as a change.
            Level = level;
            Rights = Program.GetDecryptValue(userName, users.GetValue(userName, "Right"));
            comboBox_level.SelectedIndexChanged += (sender, e) => changed = true;
            foreach (CheckBox box in checkBox_rights)
                box.CheckedChanged += (sender, e) => changed = true;
            PlaceButton("ChangeSecurityForm5", 320, 340, (sender, e) => { if (Save()) Close(); });
        }

        bool Save()
        {
            // Level 1 is the administrator. Anyone else is refused and the form stays open.
            if (Program.Security.level != 1)
            {
                MyMessageBox.Show(resManager.GetString("ChangeSecurityForm2"), "Warning", MessageBoxIcon.Warning);
                return false;
            }
            if (!SaveRights(userName))
            {
                MyMessageBox.Show(resManager.GetString("SecurityForm18"), "Error", MessageBoxIcon.Error);
                return false;
            }
            // This is cleared before Close runs, so OnClosing does not ask again.
            changed = false;
            MyMessageBox.Show(resManager.GetString("ChangeSecurityForm3"), "Notice", MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>
        /// Closing with changes not saved asks whether to save them.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Answering No closes without saving. A failed save cancels the close.
            if (changed && MyMessageBox.Show(resManager.GetString("ChangeSecurityForm1"), "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                e.Cancel = !Save();
            base.OnClosing(e);
        }
    }
}
