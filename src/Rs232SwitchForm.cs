/*
 * Adds to the device switching page a right-hand panel listing the RS232 command library, read
 * afresh from the CSV each time the page becomes visible. Add and edit go through AddRs232LibForm:
 * after an add the file is read again, while an edit writes the dialog's result, held in
 * Program.Rs232lib, into the row and saves the whole grid back. Send turns the selected row into
 * bytes and sends them to the IP of the selected device card.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IPH;

namespace IPH400
{
    /// <summary>
    /// RS232 SWITCHING: drag one device's card onto another's to route their serial ports to
    /// each other. Beside the cards, the RS232 command library (config\rs232lib.csv, kept by
    /// AddRs232LibForm): a chosen command is sent to the chosen card's device.
    /// </summary>
    public class Rs232SwitchForm : DeviceSwitchForm
    {
        static string LibraryPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + @"config\rs232lib.csv"; }
        }

        readonly PPSkinDataGridView grid_library;

        public Rs232SwitchForm() : base(DevicePanel.SwitchType.RS232, "Rs232SwitchForm1", "Rs232SwitchForm2", "Rs232SwitchForm3")
        {
            grid_library = NewGrid("Rs232SwitchForm6", "Rs232SwitchForm7", "Rs232SwitchForm8");
            grid_library.Dock = DockStyle.Fill;
            Label caption = new Label { Text = resManager.GetString("Rs232SwitchForm4"), Dock = DockStyle.Top, Height = 28, Padding = new Padding(0, 6, 0, 0) };
            caption.Font = new System.Drawing.Font(Program.Security.MyFontFamilyName, 10F, System.Drawing.FontStyle.Bold);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44 };
            buttons.Controls.AddRange(new Control[] {
                NewButton("AddIrLibForm4", ppButton_add_Click), NewButton("AddIrLibForm3", ppButton_edit_Click), NewButton("Rs232SwitchForm5", ppButton_send_Click) });
            Panel panel_library = new Panel { Dock = DockStyle.Right, Width = 340, Padding = new Padding(10, 0, 10, 0) };
            panel_library.Controls.AddRange(new Control[] { grid_library, caption, buttons });
            panel_body.Controls.Add(panel_library);
            VisibleChanged += (sender, e) => { if (Visible) LoadLibrary(); };
        }

        /// <summary>
        /// The library's lines "format,data,remark", with "※" standing for a comma in a field.
        /// </summary>
        void LoadLibrary()
        {
            grid_library.Rows.Clear();
            if (!File.Exists(LibraryPath))
                return;
            // Lines that do not split into exactly three fields are skipped, so a format, data or
            // remark holding a comma reads back only if it was escaped on saving.
            foreach (string[] fields in File.ReadAllLines(LibraryPath, Encoding.Default).Select(line => line.Split(',')).Where(fields => fields.Length == 3))
                grid_library.Rows.Add(fields.Select(field => field.Replace("※", ",")).ToArray<object>());
            // Leaves no row selected, so edit does nothing and send warns until the user picks a
            // row.
            grid_library.ClearSelection();
        }

        void SaveLibrary()
        {
            // Rewrites the whole file from the grid in its current order, escaping commas the way
            // LoadLibrary undoes them, in the same system default encoding.
            File.WriteAllLines(LibraryPath, grid_library.Rows.Cast<DataGridViewRow>()
                .Select(row => string.Join(",", row.Cells.Cast<DataGridViewCell>().Select(cell => ((string)cell.Value).Replace(",", "※")))), Encoding.Default);
        }

        void ppButton_add_Click(object sender, EventArgs e)
        {
            if (new AddRs232LibForm().ShowDialog() == DialogResult.OK)
                LoadLibrary();
        }

        void ppButton_edit_Click(object sender, EventArgs e)
        {
            if (grid_library.SelectedRows.Count == 0)
                return;
            DataGridViewRow row = grid_library.SelectedRows[0];
            if (new AddRs232LibForm((string)row.Cells[0].Value, (string)row.Cells[1].Value, (string)row.Cells[2].Value).ShowDialog() != DialogResult.OK)
                return;
            // The dialog leaves its result in Program.Rs232lib; it is copied into the row first so
            // that SaveLibrary writes the edited line.
            row.SetValues(Program.Rs232lib.format, Program.Rs232lib.data, Program.Rs232lib.remark);
            SaveLibrary();
        }

        /// <summary>
        /// Sends the chosen command to the chosen card's device: ASCII as its characters, HEX as
        /// the bytes its digit pairs spell.
        /// </summary>
        void ppButton_send_Click(object sender, EventArgs e)
        {
            if (selectedPanel == null || grid_library.SelectedRows.Count == 0)
            {
                MyMessageBox.Show(resManager.GetString("Rs232SwitchForm9"), "Notice", MessageBoxIcon.Warning);
                return;
            }
            DataGridViewRow row = grid_library.SelectedRows[0];
            string data = (string)row.Cells[1].Value;
            // The first column picks the conversion: only the exact text HEX is parsed as hex
            // digits, and any other format is sent as ASCII.
            byte[] bytes = (string)row.Cells[0].Value == "HEX" ? Program.mainForm.HexStringToByteArray(data) : Encoding.ASCII.GetBytes(data);
            // A null result is taken as data that could not be parsed as hex.
            if (bytes == null)
            {
                MyMessageBox.Show(resManager.GetString("AddRs232LibForm3"), "Error", MessageBoxIcon.Warning);
                return;
            }
            // Commands over 400 bytes are refused before anything is sent.
            if (bytes.Length > 400)
            {
                MyMessageBox.Show(resManager.GetString("Rs232SwitchForm11"), "Error", MessageBoxIcon.Warning);
                return;
            }
            // A new IPHManager sends to the card's IP, and a false result is reported to the user
            // as a failed send.
            if (!new IPHManager().SendRS232AndCloseClient(Program.CharArrayToString(selectedPanel.deviceInfo.IP), bytes))
                MyMessageBox.Show(resManager.GetString("Rs232SwitchForm10"), "Error", MessageBoxIcon.Error);
        }
    }
}
