using System;
using System.Linq;
using System.Windows.Forms;
using IniFile;

namespace IPH400
{
    /// <summary>
    /// A user's level and rights in config\User.ini, as the add and change dialogs show them:
    /// an administrator has every right, a guest none, and a user the rights ticked. Right n is
    /// flag n-1 of the Right entry.
    /// </summary>
    public class UserRightsForm : DialogForm
    {
        /// <summary>The rights' names, by right number from 1.</summary>
        static readonly string[] rightKeys = { "SecurityForm6", "SecurityForm7", "SecurityForm8", "SecurityForm9", "SecurityForm10", "SecurityForm11",
            "SecurityForm12", "SecurityForm13", "SecurityForm14", "SecurityForm15", "SecurityForm16", "SecurityForm20" };
        protected readonly IniFileHelper users = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\User.ini");
        protected readonly PPCombobox comboBox_level = new PPCombobox();
        protected readonly CheckBox[] checkBox_rights;

        protected UserRightsForm(int top) : base(460, top + 300)
        {
            Place(comboBox_level, 20, top, 200, 32);
            comboBox_level.Items.AddRange(new object[] { resManager.GetString("SecurityForm3"), resManager.GetString("SecurityForm4"), resManager.GetString("SecurityForm5") });
            checkBox_rights = rightKeys.Select((key, i) => Place(new CheckBox { Text = resManager.GetString(key).Trim('.', ' ') }, 20 + i % 2 * 210, top + 45 + i / 2 * 30, 200, 26)).ToArray();
            comboBox_level.SelectedIndexChanged += (sender, e) => Array.ForEach(checkBox_rights, box => box.Enabled = Level == 2);
        }

        /// <summary>1 administrator, 2 user, 3 guest.</summary>
        protected int Level
        {
            get { return comboBox_level.SelectedIndex + 1; }
            set { comboBox_level.SelectedIndex = value - 1; }
        }

        protected string Rights
        {
            get { return Level == 1 ? new string('1', rightKeys.Length) : Level == 3 ? new string('0', rightKeys.Length) : new string(checkBox_rights.Select(box => box.Checked ? '1' : '0').ToArray()); }
            set { for (int i = 0; i < checkBox_rights.Length; i++) checkBox_rights[i].Checked = i < value.Length && value[i] == '1'; }
        }

        protected bool SaveRights(string user)
        {
            return users.SetValue(user, "LEVEL", Program.GetEncryptValue(user, Level.ToString()))
                & users.SetValue(user, "Right", Program.GetEncryptValue(user, Rights));
        }
    }
}
