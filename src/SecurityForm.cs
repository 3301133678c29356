/*
 * Lists the user accounts stored as sections of config\User.ini in a three-column grid of name,
 * level and rights, and lets users edit accounts from it. SetInfo rebuilds the grid each time the
 * form becomes visible. It reads each section's LEVEL by matching the stored value against
 * encrypted forms of "1", "2" and "3", and for level 2 it turns the decrypted Right flags into a
 * numbered list. Each button handler opens a dialog or removes an ini section, then calls the
 * visibility handler again to rebuild the grid. Display strings come from one of two resource
 * tables chosen in the constructor, and the change handler depends on the grid's level text
 * matching that same table.
 */
using IniFile;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace IPH400
{
    public partial class SecurityForm : Form
    {
        [DllImport("user32", EntryPoint = "ShowScrollBar")]
        public static extern int ShowScrollBar(int hwnd, int wBar, int bShow);
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;
        private const int SB_CTL = 2;
        private const int SB_BOTH = 3;

        /// <summary>
        /// Defaults to the English string table; the constructor replaces it only for "zh-Hant", so
        /// any other language setting shows English text from this table.
        /// </summary>
        System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        public SecurityForm()
        {
            // The UI culture must be set before InitializeComponent, because
            // ComponentResourceManager.ApplyResources picks the localized layout and captions from
            // CurrentUICulture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
                resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);

            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds extended style bit 0x02000000 to the window the form creates; the bitwise
                // OR keeps every style the base class already set.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        private void SecurityForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws a one-pixel gray line along the header's bottom edge. Its y is Height - 1 because
        /// the last visible pixel row of a panel 40 high is row 39.
        /// </summary>
        private void panel_rxHead_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = this.panel_Head.CreateGraphics();
            Pen p = new Pen(Color.Gray, 1);
            SolidBrush sb = new SolidBrush(Color.DodgerBlue);
            g.DrawLine(p, new Point(0, this.panel_Head.Height - 1), new Point(this.panel_Head.Width, this.panel_Head.Height - 1));
            g.Dispose();
            p.Dispose();
            sb.Dispose();
        }

        private void SecurityForm_SizeChanged(object sender, EventArgs e)
        {
            // A zero width or height leaves nothing to lay out, and Column3's sum below would go
            // negative, so the handler stops early.
            if (this.Width == 0 || this.Height == 0)
                return;

            this.panel_Head.Location = new Point(0, 0);
            // The header always spans the full form width at a fixed height of 40.
            this.panel_Head.Size = new Size(this.Width, 40);

            this.Column1.Width = 130;
            this.Column2.Width = 130;
            // Column 3 takes the width left over. For example, a grid 600 wide gives 600 - 130 -
            // 130 - 50 = 290.
            // It keeps at least its minimum width when the grid is narrower than 310 + minimum.
            this.Column3.Width = Math.Max(this.Column3.MinimumWidth, this.DataGridView1.Width - 130 - 130 - 50);
            // Repaints the form so the header line is redrawn at the new width.
            this.Invalidate();
        }

        /// <summary>
        /// Maps a user's stored LEVEL value to 1, 2 or 3. Each candidate digit is encrypted with
        /// the user name and compared as a string. For example, a value equal to
        /// GetEncryptValue(user, "2") gives 2. A missing, unmatched or tampered value falls through
        /// to 3.
        /// </summary>
        private int GetLevelFormEncrypt(string user)
        {
            IniFileHelper iniConfig = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\User.ini");

            string value = iniConfig.GetValue(user, "LEVEL");

            if (Program.GetEncryptValue(user, "1") == value)
                return 1;
            else if (Program.GetEncryptValue(user, "2") == value)
                return 2;
            else if (Program.GetEncryptValue(user, "3") == value)
                return 3;
            else
                return 3;
        }

        private void SecurityForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // The table is reloaded from User.ini, on the UI thread, each time the form becomes
                // visible. The button handlers call this handler directly to reload after an edit.
                SetInfo();
            }
        }

        /// <summary>
        /// Rebuilds the grid with one row per section of User.ini, in the order GetSectionNames
        /// returns them. The cells are added in the same order as Column1 to Column3: name, level
        /// text, rights text.
        /// </summary>
        private void SetInfo()
        {
            this.DataGridView1.Rows.Clear();
            IniFileHelper iniConfig = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\User.ini");

            List<string> nameArray = iniConfig.GetSectionNames();

            for (int i = 0; i < nameArray.Count; i++)
            {
                string level = string.Empty;
                string right = string.Empty;

                // Only level 2 gets a per-user rights list. Levels 1 and 3 each show one fixed
                // rights string from the table.
                switch (GetLevelFormEncrypt(nameArray[i]))
                {
                    case 1:
                        level = resManager.GetString("SecurityForm3");
                        right = resManager.GetString("SecurityForm1");
                        break;
                    case 2:
                        level = resManager.GetString("SecurityForm4");
                        right = GetRightText(nameArray[i]); ;
                        break;
                    case 3:
                        level = resManager.GetString("SecurityForm5");
                        right = resManager.GetString("SecurityForm2");
                        break;
                }

                DataGridViewRow dgRow = new DataGridViewRow();
                DataGridViewTextBoxCell cell;

                cell = new DataGridViewTextBoxCell();
                cell.Value = nameArray[i];
                dgRow.Cells.Add(cell);
                cell = new DataGridViewTextBoxCell();
                cell.Value = level;
                dgRow.Cells.Add(cell);
                cell = new DataGridViewTextBoxCell();
                cell.Value = right;
                dgRow.Cells.Add(cell);

                // A height of 60 overrides the template's 50, which leaves room for the two-line
                // rights text GetRightText can produce.
                dgRow.Height = 60;

                this.DataGridView1.Rows.Add(dgRow);
            }

            // No row starts out selected, so the change and delete buttons do nothing until the
            // user picks a row.
            this.DataGridView1.ClearSelection();
        }

        /// <summary>
        /// Builds a numbered list of the rights granted by the decrypted Right string, one flag per
        /// character, where '1' grants the right and any other character does not.
        /// </summary>
        private string GetRightText(string username)
        {
            IniFileHelper iniConfig = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\User.ini");
            string rightEncrypt = iniConfig.GetValue(username, "Right");
            string right = Program.GetDecryptValue(username, rightEncrypt);
            // A decrypted string shorter than 11 characters shows no rights at all.
            if (right.Length < 11)
                return "";
            string str = string.Empty;
            // num counts the entries written so far. Each entry is numbered num + 1, so numbers
            // stay consecutive even when flags are skipped.
            int num = 0;
            if (right[0] == '1')
            {
                str += (num + 1).ToString() + resManager.GetString("SecurityForm6");
                num++;
            }
            if (right[1] == '1')
            {
                str += (num + 1).ToString() + resManager.GetString("SecurityForm7");
                num++;
            }
            if (right[2] == '1')
            {
                str += (num + 1).ToString() + resManager.GetString("SecurityForm8");
                num++;
            }
            if (right[3] == '1')
            {
                str += (num + 1).ToString() + resManager.GetString("SecurityForm9");
                num++;
            }
            if (right[4] == '1')
            {
                str += (num + 1).ToString() + resManager.GetString("SecurityForm10");
                num++;
            }
            if (right[5] == '1')
            {
                // A line break goes before the 6th and the 11th entries, which is when num is a
                // nonzero multiple of 5. For example, "11111110000" gives entries 1 to 5, then a
                // break, then 6 and 7. Positions 0 to 4 never need this check because num is at
                // most 4 there.
                if ((num % 5) == 0 && num != 0)
                    str += "\r\n";
                str += (num + 1).ToString() + resManager.GetString("SecurityForm11");
                num++;
            }
            if (right[6] == '1')
            {
                if ((num % 5) == 0 && num != 0)
                    str += "\r\n";
                str += (num + 1).ToString() + resManager.GetString("SecurityForm12");
                num++;
            }
            if (right[7] == '1')
            {
                if ((num % 5) == 0 && num != 0)
                    str += "\r\n";
                str += (num + 1).ToString() + resManager.GetString("SecurityForm13");
                num++;
            }
            if (right[8] == '1')
            {
                if ((num % 5) == 0 && num != 0)
                    str += "\r\n";
                str += (num + 1).ToString() + resManager.GetString("SecurityForm14");
                num++;
            }
            if (right[9] == '1')
            {
                if ((num % 5) == 0 && num != 0)
                    str += "\r\n";
                str += (num + 1).ToString() + resManager.GetString("SecurityForm15");
                num++;
            }
            if (right[10] == '1')
            {
                if ((num % 5) == 0 && num != 0)
                    str += "\r\n";
                str += (num + 1).ToString() + resManager.GetString("SecurityForm16");
                num++;
            }
            // The twelfth flag is optional. An 11-character string has no index 11, so the
            // exception is caught and the list ends after the first eleven flags.
            try
            {
                if (right[11] == '1')
                {
                    if ((num % 5) == 0 && num != 0)
                        str += "\r\n";
                    str += (num + 1).ToString() + resManager.GetString("SecurityForm20");
                    num++;
                }
            }
            catch
            {
            }
            return str;
        }

        private void Button_add_Click(object sender, EventArgs e)
        {
            // Only a level-1 user may add accounts. The level number rises as rights fall.
            if (Program.Security.level > 1)
            {
                MyMessageBox.Show("No operation permission!", "Warning", MessageBoxIcon.Warning);
                return;
            }

            AddUserForm form = new AddUserForm();

            // Rebuilds the grid only when the dialog confirms a change.
            if (form.ShowDialog() == DialogResult.OK)
                SecurityForm_VisibleChanged(this, e);
        }

        private void Button_change_Click(object sender, EventArgs e)
        {
            if (this.DataGridView1.SelectedRows.Count > 0)
            {
                // Any user may change their own password, whatever their level. Editing another
                // account requires level 1.
                if ((string)this.DataGridView1.SelectedRows[0].Cells[0].Value == Program.Security.UserName)
                {
                    ChangePasswordForm form = new ChangePasswordForm();

                    if (form.ShowDialog() == DialogResult.OK)
                        SecurityForm_VisibleChanged(this, e);
                }
                else
                {
                    if (Program.Security.level > 1)
                    {
                        MyMessageBox.Show("No operation permission!", "Warning", MessageBoxIcon.Warning);
                        return;
                    }
                    string username = (string)this.DataGridView1.SelectedRows[0].Cells[0].Value;
                    // The level text is the one SetInfo showed, in the language of the string
                    // table. If it matches none of the cases, level stays 9.
                    int level = 9;

                    // The level text shown in the grid is matched back to its number. This works
                    // only because SetInfo and this switch read the same resManager.
                    switch ((string)this.DataGridView1.SelectedRows[0].Cells[1].Value)
                    {
                        case string text when text == resManager.GetString("SecurityForm3"):
                            level = 1;
                            break;
                        case string text when text == resManager.GetString("SecurityForm4"):
                            level = 2;
                            break;
                        case string text when text == resManager.GetString("SecurityForm5"):
                            level = 3;
                            break;
                    }

                    // Passes 9 when the level text matched nothing.
                    ChangeSecurityForm form = new ChangeSecurityForm(username, level);

                    if (form.ShowDialog() == DialogResult.OK)
                        SecurityForm_VisibleChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Deletion needs level 1, a selected row, a name other than "admin", and a Yes answer,
        /// checked in that order.
        /// </summary>
        private void Button_Delete_Click(object sender, EventArgs e)
        {
            if (Program.Security.level > 1)
            {
                MyMessageBox.Show("No operation permission!", "Warning", MessageBoxIcon.Warning);
                return;
            }

            if (this.DataGridView1.SelectedRows.Count > 0)
            {
                string username = (string)this.DataGridView1.SelectedRows[0].Cells[0].Value;

                if (username == "admin")
                {
                    MyMessageBox.Show("User '" + username + "' cannot be deleted!", "Notice", MessageBoxIcon.Warning);
                    return;
                }


                if (MyMessageBox.Show("Are you sure to delete User '" + username + "'?", "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    IniFileHelper iniConfig = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + "config\\User.ini");

                    // RemoveSection's result chooses the message. On success the grid is rebuilt
                    // before the notice appears, so the deleted row is already gone.
                    if (iniConfig.RemoveSection(username))
                    {
                        SecurityForm_VisibleChanged(this, e);
                        MyMessageBox.Show("User '" + username + "' delete success.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MyMessageBox.Show("User '" + username + "' delete failed.", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }
    }
}
