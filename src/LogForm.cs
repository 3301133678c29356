using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// SYSTEM LOGS: the lines Program.SystemLog wrote (time, user, type, text), newest first.
    /// They can be exported to a file of the user's choice and cleared.
    /// </summary>
    public class LogForm : PageForm
    {
        readonly PPSkinDataGridView grid_log;
        readonly Label label_empty = new Label();

        public LogForm() : base("LogForm3")
        {
            grid_log = NewGrid("LogForm9", "LogForm10", "LogForm11", "LogForm12");
            label_empty.Text = resManager.GetString("LogForm1");
            label_empty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label_empty.Dock = DockStyle.Fill;
            Panel body = new Panel();
            body.Controls.Add(label_empty);
            // The label is added first, so it sits in front of the grid in z-order. It is shown
            // only when the grid has no rows.
            body.Controls.Add(grid_log);
            grid_log.Dock = DockStyle.Fill;
            AddTools(NewButton("LogForm6", ppButton_export_Click), NewButton("LogForm7", ppButton_clear_Click));
            AddBody(body);
            VisibleChanged += (sender, e) => { if (Visible) LoadLog(); };
        }

        void LoadLog()
        {
            grid_log.Rows.Clear();
            if (File.Exists(Program.LogPath))
                foreach (string line in Enumerable.Reverse(File.ReadAllLines(Program.LogPath)))
                    grid_log.Rows.Add(line.Split('\t').Cast<object>().ToArray());
            // No row is left highlighted after a reload.
            grid_log.ClearSelection();
            label_empty.Visible = grid_log.Rows.Count == 0;
        }

        void ppButton_export_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "Log (*.log)|*.log|Text (*.txt)|*.txt" };
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // Rows are written in their shown order, newest first, tab-joined like the log
                // file. A null cell becomes an empty field.
                File.WriteAllLines(dialog.FileName, grid_log.Rows.Cast<DataGridViewRow>()
                    .Select(row => string.Join("\t", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))));
                MyMessageBox.Show(resManager.GetString("LogForm2"), "Notice", MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MyMessageBox.Show(string.Format(resManager.GetString("LogForm8"), ex.Message), "Error", MessageBoxIcon.Error);
            }
        }

        void ppButton_clear_Click(object sender, EventArgs e)
        {
            if (MyMessageBox.Show(resManager.GetString("LogForm4"), "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            // The file is emptied in place instead of deleted. When no log exists, none is
            // created.
            if (File.Exists(Program.LogPath))
                File.WriteAllText(Program.LogPath, "");
            LoadLog();
            MyMessageBox.Show(resManager.GetString("LogForm5"), "Notice", MessageBoxIcon.Information);
        }
    }
}
