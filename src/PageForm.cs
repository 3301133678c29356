using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// What the tree's new pages share: the strings of the chosen language, a borderless white
    /// form with a 40-pixel head that shows the page title over a grey rule, and the grid and
    /// button styles of the present pages.
    /// </summary>
    public class PageForm : Form
    {
        protected ResourceManager resManager = new ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        protected readonly Panel panel_Head = new Panel();
        readonly Label label_title = new Label();

        protected PageForm(string titleKey)
        {
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
                resManager = new ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            Text = resManager.GetString(titleKey);
            panel_Head.Dock = DockStyle.Top;
            panel_Head.Height = 40;
            panel_Head.Padding = new Padding(0, 0, 10, 1);
            panel_Head.Paint += (sender, e) => e.Graphics.DrawLine(Pens.Gray, 0, panel_Head.Height - 1, panel_Head.Width, panel_Head.Height - 1);
            label_title.SetBounds(20, 8, 400, 24);
            label_title.Font = new Font(Program.Security.MyFontFamilyName, 12F, FontStyle.Bold);
            label_title.ForeColor = Color.DodgerBlue;
            label_title.Text = Text;
            panel_Head.Controls.Add(label_title);
            Controls.Add(panel_Head);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parms = base.CreateParams;
                parms.ExStyle |= 0x02000000;
                return parms;
            }
        }

        /// <summary>
        /// Fills the rest of the page, below the head.
        /// </summary>
        protected void AddBody(Control body)
        {
            body.Dock = DockStyle.Fill;
            Controls.Add(body);
            body.BringToFront();
        }

        /// <summary>
        /// Lays the controls out from the head's right end, leaving its rule in sight.
        /// </summary>
        protected void AddTools(params Control[] controls)
        {
            FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Right, Width = controls.Sum(control => control.Width + 6), Padding = new Padding(0, 3, 0, 0) };
            tools.Controls.AddRange(controls);
            panel_Head.Controls.Add(tools);
        }

        protected PPButton NewButton(string textKey, EventHandler click)
        {
            PPButton button = new PPButton();
            button.Text = resManager.GetString(textKey);
            button.Size = new Size(100, 32);
            button.Cursor = Cursors.Hand;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Runs the work on a worker while the mask keeps the window from input.
        /// </summary>
        protected void RunMasked(Action work)
        {
            MaskForm mask = new MaskForm(Program.mainForm, null, 100, 100);
            new Thread(() =>
            {
                work();
                mask.Close();
            }) { IsBackground = true }.Start();
            mask.ShowDialog();
        }

        /// <summary>
        /// A read-only grid, one row selected at a time, in the colours of the present pages.
        /// </summary>
        protected PPSkinDataGridView NewGrid(params string[] headerKeys)
        {
            PPSkinDataGridView grid = new PPSkinDataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.ReadOnly = true;
            grid.MultiSelect = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = Color.White;
            grid.BorderStyle = BorderStyle.None;
            grid.GridColor = Color.Gray;
            grid.EnableHeadersVisualStyles = false;
            grid.ColumnHeadersHeight = 30;
            grid.RowTemplate.Height = 25;
            grid.TitleBackColorBegin = Color.LightSkyBlue;
            grid.TitleBackColorEnd = Color.DodgerBlue;
            grid.ColumnSelectBackColor = Color.DeepSkyBlue;
            grid.ColumnSelectBackColorBegin = Color.Cyan;
            grid.TextAlign = PPSkinDataGridView.textAlign.Left;
            foreach (string key in headerKeys)
                grid.Columns.Add(key, resManager.GetString(key));
            return grid;
        }
    }
}
