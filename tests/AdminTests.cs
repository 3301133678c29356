/*
 * Drives the admin pages and dialogs through the shared App fixture. Each form is built on the UI
 * thread with app.Run, its controls are filled and its buttons clicked, and app.Answering answers
 * every message box raised meanwhile with the given result and returns their texts. The helpers
 * AddUser, ChangeLevelOnAChinesePage, SaveSettings and Upgrade each return those texts so the
 * facts can compare them with expected strings. The tests share global state in Program (the
 * logged-in user, the device lists, the main form) and files under App.Dir, so facts that change a
 * login or a setting put it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IniFile;
using IPH;
using Xunit;

namespace IPH400.Tests
{
    /// <summary>
    /// The security and logs pages, and the settings and upgrade dialogs.
    /// </summary>
    [Collection("app")]
    public class AdminTests
    {
        /// <summary>
        /// The fixture shared by every class in the "app" collection; it holds the running
        /// application, so these tests run one after another against one instance.
        /// </summary>
        readonly App app;

        public AdminTests(App app)
        {
            this.app = app;
        }

        /// <summary>
        /// Builds the dialog on the UI thread, then fills the first three rounded text boxes in
        /// order as name, password and confirmation, picks the level by combo index, ticks the
        /// right boxes, clicks the dialog's only button and disposes it.
        /// </summary>
        List<string> AddUser(string user, string password, int levelIndex, params int[] rights)
        {
            AddUserForm add = app.Run(() => new AddUserForm());
            return app.Answering(DialogResult.OK, () =>
            {
                add.Show();
                PPRoundedTextbox[] boxes = App.Find<PPRoundedTextbox>(add).ToArray();
                boxes[0].Text = user;
                boxes[1].Text = password;
                boxes[2].Text = password;
                App.Find<PPCombobox>(add).Single().SelectedIndex = levelIndex;
                CheckBox[] flags = App.Find<CheckBox>(add).ToArray();
                foreach (int right in rights)
                    flags[right - 1].Checked = true;
                App.Find<PPButton>(add).Single().PerformClick();
                add.Dispose();
            });
        }

        /// <summary>
        /// Asks Program.checkRight about each right 1 to 12 for whoever is logged in and keeps the
        /// granted ones, e.g. { 1, 9 } for a user added with rights 1 and 9.
        /// </summary>
        static int[] Rights()
        {
            return Enumerable.Range(1, 12).Where(Program.checkRight).ToArray();
        }

        [Fact]
        public void SecurityAddsAUserAndChangesTheirLevelAndPassword()
        {
            try
            {
                // The first add reports the name-formatted message; adding the same name again
                // gives a different message and leaves the first password working, as the login
                // below shows.
                Assert.Equal(new[] { string.Format(App.Text("AddUserForm5"), "operator") }, AddUser("operator", "Op3rator", 1, 1, 9));
                Assert.Equal(new[] { App.Text("AddUserForm2") }, AddUser("operator", "Other5pass", 2));
                Assert.Equal(DialogResult.OK, app.LogIn("operator", "Op3rator").Result);
                Assert.Equal(new[] { 1, 9 }, Rights());

                // Only the admin account is used to change another user's level, so it logs in
                // again first.
                app.LogIn("admin", "admin");
                // Level index 1 becomes 2; afterwards Security.level reads 3, one more than the
                // combo index, and the rights ticked at creation are gone.
                Assert.Equal(new[] { App.Text("ChangeSecurityForm3") }, ChangeLevelOnAChinesePage("operator", 1, 2));
                Assert.Equal(DialogResult.OK, app.LogIn("operator", "Op3rator").Result);
                Assert.Equal(3, Program.Security.level);
                Assert.Empty(Rights());

                // The password dialog acts on whoever is logged in, here the operator, so the old
                // password must be the operator's.
                ChangePasswordForm password = app.Run(() => new ChangePasswordForm());
                Assert.Equal(new[] { App.Text("ChangePasswordForm3") }, app.Answering(DialogResult.OK, () =>
                {
                    password.Show();
                    App.Field<PPRoundedTextbox>(password, "textBox_oldpsw").Text = "Op3rator";
                    App.Field<PPRoundedTextbox>(password, "textBox_newpsw").Text = "N3wPass";
                    App.Field<PPRoundedTextbox>(password, "textBox_checkpsw").Text = "N3wPass";
                    App.Field<PPButton>(password, "ppButton_save").PerformClick();
                }));
                // Once changed, the old password is refused and only the new one logs in.
                Assert.NotEqual(DialogResult.OK, app.LogIn("operator", "Op3rator").Result);
                Assert.Equal(DialogResult.OK, app.LogIn("operator", "N3wPass").Result);
            }
            finally
            {
                // Restores the admin login even when an assert fails, so later tests start as
                // admin.
                app.LogIn("admin", "admin");
            }
        }

        /// <summary>
        /// The security page as a zh-Hant user sees it, in a narrow window: its table is filled
        /// on the UI thread, and Change opens the user's level, which is changed and saved.
        /// </summary>
        List<string> ChangeLevelOnAChinesePage(string user, int levelIndex, int newLevelIndex)
        {
            // The language is switched only while the page is constructed and reset right after,
            // so later tests still see English text.
            Program.Security.language = "zh-Hant";
            bool offThread = false;
            (Form window, SecurityForm page) = app.Run(() => (new Form { Width = 250 }, new SecurityForm { TopLevel = false, Dock = DockStyle.Fill }));
            Program.Security.language = "en";
            PPSkinDataGridView grid = App.Field<PPSkinDataGridView>(page, "DataGridView1");
            // ORs in InvokeRequired for every row added, so a single add off the grid's own thread
            // leaves the flag set.
            grid.RowsAdded += (sender, e) => offThread |= grid.InvokeRequired;
            app.Run(() =>
            {
                window.Controls.Add(page);
                window.Show();
                page.Show();
            });
            // Polls the row count on the UI thread until the table holds two rows.
            Assert.True(App.Until(() => app.Run(() => grid.Rows.Count) == 2));
            Assert.False(offThread);
            Assert.Empty(app.Errors);
            // Change opens its dialog while the clicking thread is held inside Answering, so a
            // separate task waits for the dialog, reads its preselected level on the dialog's
            // thread, sets the new index and clicks its only button.
            System.Threading.Tasks.Task<int> shown = System.Threading.Tasks.Task.Run(() =>
            {
                Assert.True(App.Until(() => App.OpenForms().OfType<ChangeSecurityForm>().Any(form => form.Visible)));
                ChangeSecurityForm change = App.OpenForms().OfType<ChangeSecurityForm>().Single();
                PPCombobox level = App.Find<PPCombobox>(change).Single();
                return (int)change.Invoke(new Func<int>(() =>
                {
                    int before = level.SelectedIndex;
                    level.SelectedIndex = newLevelIndex;
                    App.Find<PPButton>(change).Single().PerformClick();
                    return before;
                }));
            });
            List<string> messages = app.Answering(DialogResult.OK, () =>
            {
                // Single throws unless exactly one row's first cell equals the user name.
                grid.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[0].Value == user).Selected = true;
                App.Field<PPButton>(page, "Button_change").PerformClick();
                // Disposing the window disposes the page it contains as well.
                window.Dispose();
            });
            // Result waits for the task, then checks that the dialog opened showing the user's
            // current level.
            Assert.Equal(levelIndex, shown.Result);
            return messages;
        }

        [Fact]
        public void LogsPageListsASwitchAndClears()
        {
            VideoSwitchForm video = Program.mainForm.vsForm;
            app.Reload(video);
            // Dropping the second TX card's device onto the first RX card makes a switch, which
            // the log should record.
            app.Answering(DialogResult.OK, () => App.Drop(video.panelRX[0], video.panelTX[1].deviceInfo));
            LogForm page = App.Field<LogForm>(Program.mainForm, "lgForm");
            app.Reload(page);
            PPSkinDataGridView grid = App.Find<PPSkinDataGridView>(page).Single();
            // Reads the newest row, skipping its first cell, as user, event and switch text.
            string[] newest = app.Run(() => grid.Rows[0].Cells.Cast<DataGridViewCell>().Skip(1).Select(cell => (string)cell.Value).ToArray());
            Assert.Equal(new[] { "admin", "VideoSwitch", "RX-A>>TX-B" }, newest);
            // The label showing the LogForm1 text is hidden while the log has rows.
            Label empty = App.Find<Label>(page).Single(label => label.Text == App.Text("LogForm1"));
            Assert.False(app.Run(() => empty.Visible));
            // Clear is answered Yes; two messages follow, the grid empties and the empty label
            // shows again.
            Assert.Equal(new[] { App.Text("LogForm4"), App.Text("LogForm5") }, app.Answering(DialogResult.Yes,
                () => App.Find<PPButton>(page).Single(b => b.Text == App.Text("LogForm7")).PerformClick()));
            Assert.Equal(0, app.Run(() => grid.Rows.Count));
            Assert.True(app.Run(() => empty.Visible));
        }

        /// <summary>
        /// Sets the range check box and the start and end addresses, then clicks the button
        /// labelled with the SettingForm11 text.
        /// </summary>
        List<string> SaveSettings(bool range, string start, string end)
        {
            SettingForm settings = app.Run(() => new SettingForm());
            return app.Answering(DialogResult.OK, () =>
            {
                settings.Show();
                App.Field<PPCheckBox>(settings, "checkBox_range").Checked = range;
                App.Field<PPRoundedTextbox>(settings, "textBox_start").Text = start;
                App.Field<PPRoundedTextbox>(settings, "textBox_end").Text = end;
                App.Find<PPButton>(settings).Single(b => b.Text == App.Text("SettingForm11")).PerformClick();
                settings.Dispose();
            });
        }

        [Fact]
        public void SettingsKeepDevicesOutsideTheAddressRangeOffTheLists()
        {
            // A start above the end (.4 to .2) is refused with a message, so nothing is saved and
            // this call needs no undoing.
            Assert.Equal(new[] { App.Text("SettingForm12") }, SaveSettings(true, "127.0.0.4", "127.0.0.2"));
            try
            {
                // A valid range saves with no message and is written to config.ini as Enable "1"
                // plus the two addresses.
                Assert.Empty(SaveSettings(true, "127.0.0.2", "127.0.0.4"));
                IniFileHelper config = new IniFileHelper(App.Dir + @"config\config.ini");
                Assert.Equal(new[] { "1", "127.0.0.2", "127.0.0.4" }, new[] { "Enable", "Start", "End" }.Select(key => config.GetValue("IPRestrictions", key)));
                // The restriction is applied to the live list, so only the RX device whose UUID
                // reads RX400A remains.
                Assert.True(App.Until(() => Program.Device.DeviceRXlist.Count == 1));
                Assert.Equal("RX400A", Program.CharArrayToString(Program.Device.DeviceRXlist[0].UUID));
            }
            finally
            {
                // Turns the restriction off with empty addresses and waits until both RX devices
                // are listed again.
                SaveSettings(false, "", "");
                Assert.True(App.Until(() => Program.Device.DeviceRXlist.Count == 2));
            }
        }

        /// <summary>
        /// Fills the file path, picks the firmware type by combo index and submits; 2000 is passed
        /// to Answering along with the action.
        /// </summary>
        List<string> Upgrade(string file, int typeIndex)
        {
            UpGradeLocalForm upgrade = app.Run(() => new UpGradeLocalForm());
            return app.Answering(DialogResult.OK, () =>
            {
                upgrade.Show();
                App.Field<PPRoundedTextbox>(upgrade, "ppRoundedTextbox_address").Text = file;
                App.Field<PPCombobox>(upgrade, "ppCombobox_type").SelectedIndex = typeIndex;
                App.Field<PPButton>(upgrade, "ppButton_submit").PerformClick();
                upgrade.Dispose();
            }, 2000);
        }

        /// <summary>
        /// Settings opens the upgrade dialog; Submit with no file warns from its worker. As on a
        /// slower machine, the mask's modal start waits for the warning to open first.
        /// </summary>
        [Fact]
        public void UpgradeWarningOverTheMaskTakesAClickAndTheMaskCloses()
        {
            SettingForm settings = app.Run(() => new SettingForm());
            app.Run(() => settings.Show());
            // Clicking Upgrade in Settings shows the upgrade dialog and does not return until it
            // closes, so the click is queued with BeginInvoke and ended only after the dialog is
            // closed.
            IAsyncResult opened = settings.BeginInvoke(new Action(() => App.Find<PPButton>(settings).Single(b => b.Text == App.Text("SettingForm10")).PerformClick()));
            Assert.True(App.Until(() => App.OpenForms().OfType<UpGradeLocalForm>().Any(form => form.Visible)));
            UpGradeLocalForm upgrade = App.OpenForms().OfType<UpGradeLocalForm>().Single();
            Func<MyMessageBox> notice = () => App.OpenForms().OfType<MyMessageBox>().FirstOrDefault(form => form.Visible);
            // The flag makes the hook act once: on the first disable, when the mask begins, it
            // holds the UI thread for up to 1500 until the warning box is visible.
            bool held = false;
            upgrade.EnabledChanged += (sender, e) =>
            {
                if (!held && !upgrade.Enabled)
                {
                    held = true;
                    App.Until(() => notice() != null, 1500);
                }
            };
            // Submitted with an empty address, which makes the worker raise the missing-file
            // warning.
            upgrade.BeginInvoke(new Action(() => App.Field<PPButton>(upgrade, "ppButton_submit").PerformClick()));
            Assert.True(App.Until(() => notice() != null));
            MyMessageBox warning = notice();
            Assert.Equal("File dose not exist!", warning.Message);
            // Lets the mask finish opening over the warning before the warning's button is
            // clicked.
            System.Threading.Thread.Sleep(500);
            App.Click(App.Find<PPButton>(warning).Single());
            Assert.True(App.Until(() => !App.OpenForms().OfType<MaskForm>().Any() && notice() == null, 5000));
            // Closing the dialog on its own thread lets the queued Settings click return, so
            // EndInvoke does not wait for ever.
            upgrade.Invoke(new Action(upgrade.Close));
            settings.EndInvoke(opened);
            app.Run(() => settings.Dispose());
        }

        [Fact]
        public void UpgradeRefusesOtherFilesAndSendsFirmwareToItsModel()
        {
            string file = Path.Combine(Path.GetTempPath(), "dec400.bin");
            // The test file is 100 filler bytes followed by two text lines.
            File.WriteAllBytes(file, Encoding.ASCII.GetBytes(new string('x', 100) + "772F1B0A-9B64-4A4C-9F20-9EF657EEF990" + "\n" + "35044FEA-21D7-4EE6-9623-A54282C6624A" + "\n"));
            // Type index 2 refuses this file with a single message.
            Assert.Equal(new[] { "File type dose not match!" }, Upgrade(file, 2));
            VideoSwitchForm video = Program.mainForm.vsForm;
            app.Reload(video);
            // Type index 0 accepts it, shows two messages and copies the file into the firmware
            // folder under App.Dir.
            Assert.Equal(new[] { "Please close the firewall before upgrading!", "The upgrade instruction has been sent. Please wait." }, Upgrade(file, 0));
            Assert.True(File.Exists(App.Dir + "firmware/dec400.bin"));
            // The firmware folder's own copy, chosen again, is sent as it is.
            Assert.Equal(new[] { "Please close the firewall before upgrading!", "The upgrade instruction has been sent. Please wait." }, Upgrade(App.Dir + "firmware/dec400.bin", 0));
            // The copy keeps the original's length.
            Assert.Equal(new FileInfo(file).Length, new FileInfo(App.Dir + "firmware/dec400.bin").Length);
            DevicePanel card = video.panelRX.Single(c => Program.CharArrayToString(c.deviceInfo.UUID) == "RX400A");
            // Only the RX400A card reaches the success status; the other RX card stays UNDEFINE.
            Assert.True(App.Until(() => App.Field<IPHManager.BatchUpgStatus>(card, "UpgradeSta") == IPHManager.BatchUpgStatus.UPGRADSUCC_em));
            DevicePanel other = video.panelRX.Single(c => c != card);
            Assert.Equal(IPHManager.BatchUpgStatus.UNDEFINE, App.Field<IPHManager.BatchUpgStatus>(other, "UpgradeSta"));
            // The icon is shown by the UI thread, which its window then belongs to.
            CCWin.SkinControl.SkinPictureBox icon = App.Field<CCWin.SkinControl.SkinPictureBox>(card, "upgradePic");
            // The icon shows only on the upgraded card, and InvokeRequired is false when it is
            // read on the UI thread.
            Assert.True(app.Run(() => icon.Visible && !icon.InvokeRequired));
            Assert.False(app.Run(() => App.Field<CCWin.SkinControl.SkinPictureBox>(other, "upgradePic").Visible));
        }
    }
}
