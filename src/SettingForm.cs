/*
 * Builds the settings dialog, fills it from config\config.ini, and writes it back on Save. The
 * page list is filled from pageKeys in order, so the selected index is the number stored under
 * [InitialPage]. Save checks the address range and the preview interval first and stops with a
 * warning if either fails. It then writes all eight keys and closes with OK only if every write
 * succeeded. The upgrade button opens its own dialog and saves nothing.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using IniFile;

namespace IPH400
{
    /// <summary>
    /// The settings in config\config.ini that the program reads: the TCP command server (read at
    /// start), the first page, the device address range, the video cards' preview snapshots and
    /// audio following video. It also opens the firmware upgrade.
    /// </summary>
    public class SettingForm : DialogForm
    {
        /// <summary>
        /// The pages by [InitialPage] number, named by the right or page they stand for.
        /// </summary>
        static readonly string[] pageKeys = { "SecurityForm6", "SecurityForm7", "SecurityForm8", "SecurityForm9", "SecurityForm10", "SecurityForm17",
            "SecurityForm11", "SecurityForm16", "SecurityForm12", "SecurityForm13", "SecurityForm14", "SecurityForm15", "SecurityForm20" };
        /// <summary>
        /// The path is relative to the program's folder, not the working directory.
        /// </summary>
        readonly IniFileHelper config = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\config.ini");
        readonly PPCheckBox checkBox_server = new PPCheckBox();
        readonly PPCombobox comboBox_page = new PPCombobox();
        readonly PPCheckBox checkBox_range = new PPCheckBox();
        readonly PPRoundedTextbox textBox_start = new PPRoundedTextbox();
        readonly PPRoundedTextbox textBox_end = new PPRoundedTextbox();
        readonly PPCheckBox checkBox_preview = new PPCheckBox();
        readonly PPRoundedTextbox textBox_interval = new PPRoundedTextbox();
        readonly PPCheckBox checkBox_audio = new PPCheckBox();

        public SettingForm() : base(520, 420)
        {
            SetTitle("SettingForm1");
            PlaceLabel("SettingForm2", 20, 55);
            Place(checkBox_server, 420, 50, 50, 25);
            PlaceLabel("SettingForm3", 20, 100);
            Place(comboBox_page, 270, 92, 220, 32);
            // The item order matches pageKeys, so index n shows page n. Trim drops leading and
            // trailing dots and spaces from the resource text, so "Video Switch.. " shows as
            // "Video Switch".
            comboBox_page.Items.AddRange(pageKeys.Select(key => (object)resManager.GetString(key).Trim('.', ' ')).ToArray());
            PlaceLabel("SettingForm4", 20, 145);
            Place(checkBox_range, 420, 140, 50, 25);
            PlaceLabel("SettingForm5", 40, 185);
            Place(textBox_start, 90, 177, 160, 32);
            PlaceLabel("SettingForm6", 270, 185);
            Place(textBox_end, 330, 177, 160, 32);
            PlaceLabel("SettingForm7", 20, 235);
            Place(checkBox_preview, 420, 230, 50, 25);
            PlaceLabel("SettingForm8", 40, 275);
            Place(textBox_interval, 270, 267, 100, 32);
            PlaceLabel("SettingForm9", 20, 320);
            Place(checkBox_audio, 420, 315, 50, 25);
            PlaceButton("SettingForm10", 20, 368, (sender, e) => new UpGradeLocalForm().ShowDialog());
            PlaceButton("SettingForm11", 380, 368, ppButton_save_Click);

            // Only the exact text "1" ticks a box; any other stored value leaves it unticked.
            checkBox_server.Checked = config.GetValue("Server", "Enable") == "1";
            int page;
            // An unreadable or out-of-range page falls back to the first. With 13 entries, "13" or
            // "-1" both give index 0.
            comboBox_page.SelectedIndex = int.TryParse(config.GetValue("InitialPage", "Page"), out page) && page >= 0 && page < pageKeys.Length ? page : 0;
            checkBox_range.Checked = config.GetValue("IPRestrictions", "Enable") == "1";
            textBox_start.Text = config.GetValue("IPRestrictions", "Start");
            textBox_end.Text = config.GetValue("IPRestrictions", "End");
            checkBox_preview.Checked = config.GetValue("Preview", "Enable") == "1";
            // An empty stored interval shows 5 seconds.
            textBox_interval.Text = config.GetValue("Preview", "Interval") == "" ? "5" : config.GetValue("Preview", "Interval");
            checkBox_audio.Checked = config.GetValue("AUDIO", "WITH") == "1";
        }

        /// <summary>
        /// A range in use needs two IPv4 addresses, the first not after the last; the interval is
        /// a whole number of seconds from 1.
        /// </summary>
        void ppButton_save_Click(object sender, EventArgs e)
        {
            // The trimmed text is what gets saved, so stray spaces never reach the file.
            string start = textBox_start.Text.Trim(), end = textBox_end.Text.Trim();
            // The range is checked only while it is enabled; otherwise the two addresses are saved
            // as typed. Short-circuiting means IPAddress.Parse runs only after both texts pass
            // IsIPV4, so it never sees an invalid address here.
            if (checkBox_range.Checked && !(Program.mainForm.IsIPV4(start) && Program.mainForm.IsIPV4(end)
                && Program.mainForm.IP2Long(IPAddress.Parse(start)) <= Program.mainForm.IP2Long(IPAddress.Parse(end))))
            {
                MyMessageBox.Show(resManager.GetString("SettingForm12"), "Warning", MessageBoxIcon.Warning);
                return;
            }
            int interval;
            // Text such as "0", "-3", "abc" or an empty box is rejected. There is no upper limit
            // other than the range of int.
            if (!int.TryParse(textBox_interval.Text.Trim(), out interval) || interval < 1)
            {
                MyMessageBox.Show(resManager.GetString("SettingForm13"), "Warning", MessageBoxIcon.Warning);
                return;
            }
            // The non-short-circuit & makes every key get written even after one write fails.
            // saved is true only if all eight writes succeed.
            bool saved = config.SetValue("Server", "Enable", checkBox_server.Checked ? "1" : "0")
                & config.SetValue("InitialPage", "Page", comboBox_page.SelectedIndex.ToString())
                & config.SetValue("IPRestrictions", "Enable", checkBox_range.Checked ? "1" : "0")
                & config.SetValue("IPRestrictions", "Start", start)
                & config.SetValue("IPRestrictions", "End", end)
                & config.SetValue("Preview", "Enable", checkBox_preview.Checked ? "1" : "0")
                & config.SetValue("Preview", "Interval", interval.ToString())
                & config.SetValue("AUDIO", "WITH", checkBox_audio.Checked ? "1" : "0");
            // On failure the dialog stays open. Keys written before the failing one remain in the
            // file.
            if (!saved)
            {
                MyMessageBox.Show(resManager.GetString("SettingForm14"), "Error", MessageBoxIcon.Error);
                return;
            }
            // Setting OK tells the caller that the settings were stored.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
