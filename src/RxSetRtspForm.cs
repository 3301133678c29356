/*
 * Edits the external RTSP URL of one receiver device and keeps a local library of named URLs in
 * config\Rtsplib.csv under the application folder. On load the file is created if absent and read
 * into the grid. On Shown, a worker thread asks the device for its current URL while a modal mask
 * covers the form. Apply validates the text box, then on another worker calls VideoDisconnect and
 * SetRxExtRtsp. The add, edit and delete buttons change the grid through AddRtspLibForm and
 * Program.Rtsplib, and each change rewrites the whole file; clicking a row copies its URL into the
 * text box.
 */
using PPSkin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace IPH400
{
    public class RxSetRtspForm : CCWin.CCSkinMain
    {
        /// <summary>
        /// Set once in the constructor; IP and devname are decoded from its char arrays there and
        /// used for the title and for every device call.
        /// </summary>
        private IPH.IPHManager.DeviceInfo Dev;
        #region
        /// <summary>
        /// ReleaseCapture and SendMessage let the borderless form be dragged by its blue header
        /// panel.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwdn, int wMsg, int mParam, int lParam);

        /// <summary>
        /// SC_MOVE + HTCAPTION gives 0xF012, which starts the system move loop as if the caption
        /// bar were being dragged.
        /// </summary>
        public const Int32 WM_SYSCOMMAND = 0x112;
        public const Int32 SC_MOVE = 0xF010;
        public const Int32 HTCAPTION = 0x0002;
        #endregion
        private string IP = string.Empty;
        private string devname = string.Empty;
        /// <summary>
        /// Used only from the worker threads started in the Shown handler and in the Apply handler.
        /// </summary>
        IPH.IPHManager iph = new IPH.IPHManager();
        private ToolTip tip = new ToolTip();

        /// <summary>
        /// English strings by default; the constructor swaps in the zh-Hant set when that language
        /// is configured.
        /// </summary>
        ResourceManager resManager = new ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        /// <summary>
        /// The UI culture is set before InitializeComponent so that ApplyResources picks the
        /// matching localized layout and text.
        /// </summary>
        public RxSetRtspForm(IPH.IPHManager.DeviceInfo device)
        {
            //support chinese trandition
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            if (Program.Security.language == "zh-Hant")
            {
                resManager = new ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
            }

            InitializeComponent();
            Dev = device;
            IP = Program.CharArrayToString(Dev.IP);
            devname = Program.CharArrayToString(Dev.DevName);
        }
        //窗体加载
        private void RxSetRtspForm_Load(object sender, EventArgs e)
        {
            // An empty file is written so that getRtsplib's StreamReader has something to open;
            // the config folder itself must already exist.
            if (!System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "config\\Rtsplib.csv"))
            {
                System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + "config\\Rtsplib.csv", "");
            }

            // The list is loaded on the UI thread, which owns the grid that getRtsplib clears and
            // fills.
            getRtsplib();
        }
        // Mouse操作
        private void panel_head_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse capture held by the panel is released first so that the system move loop can
            // take the drag.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }
        #region // formheader_op
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox1.BackColor = Color.Red;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox1.BackColor = Color.Transparent;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void panel_head_Paint(object sender, PaintEventArgs e)
        {
            // The title is drawn into an off-screen bitmap and then copied onto the panel in one
            // DrawImage call.
            Graphics graphics = panel_head.CreateGraphics();
            Bitmap bmp = new Bitmap(panel_head.Width, panel_head.Height);
            Graphics memG = Graphics.FromImage(bmp);


            memG.Clear(panel_head.BackColor);

            memG.SmoothingMode = SmoothingMode.AntiAlias;

            System.Drawing.Font ff = new System.Drawing.Font("Aller", 13);
            System.Drawing.SolidBrush myBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);

            memG.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The title reads as the localized prefix followed by the device name and its IP in
            // parentheses; the same string becomes the window Text.
            memG.DrawString(resManager.GetString("RxSetRtspForm1") + devname + "(" + IP + ")", ff, myBrush, new PointF(0, 4));
            this.Text = resManager.GetString("RxSetRtspForm1") + devname + "(" + IP + ")";
            graphics.DrawImage(bmp, new Point(0, 0));

            memG.Dispose();
            bmp.Dispose();
            graphics.Dispose();
        }
        #endregion
        //窗口显示事件
        private void RxSetRtspForm_Shown(object sender, EventArgs e)
        {
            // The thread starts before ShowDialog, and ShowDialog returns only once GetURL calls
            // Close on the mask.
            MaskForm maskLayerForm = new MaskForm(this, null, 100, 100);
            Thread thread = new Thread(() =>
            {
                GetURL(maskLayerForm);
            });
            thread.Start();
            maskLayerForm.ShowDialog();
        }

        private void GetURL(MaskForm lf)
        {
            string ret = iph.GetRxExtRtsp(IP);
            // A null or empty answer leaves the text box as it was.
            if (ret != null && ret != "")
            {
                Program.OnUIThread(this, () =>
                {
                    textBox1.Text = ret;
                    // The caret is moved to the end so the tail of a long URL stays in view.
                    textBox1.Select(textBox1.Text.Length, 0);
                });
            }
            // Closes the mask whether or not a URL came back, which releases the Shown handler.
            lf.Close();
        }

        private void ppButton1_Click(object sender, EventArgs e)
        {
            if (this.textBox1.Text == "")
            {
                MyMessageBox.Show(resManager.GetString("RxSetRtspForm2"));
                return;
            }
            if (this.textBox1.Text.Length < 8)
            {
                MyMessageBox.Show(resManager.GetString("RxSetRtspForm3"));
                return;
            }
            if (Program.CharArrayToString(this.textBox1.Text.Skip(0).Take(7).ToArray()).ToUpper() != "RTSP://")
            {
                MyMessageBox.Show(resManager.GetString("RxSetRtspForm3"));
                return;
            }
            MaskForm maskLayerForm = new MaskForm(this, null, 100, 100);
            Thread thread = new Thread(() =>
            {
                SetURL(maskLayerForm);
            });
            thread.Start();
            maskLayerForm.ShowDialog();
        }

        private void SetURL(MaskForm lf)
        {
            // VideoDisconnect is called before the new URL is written.
            iph.VideoDisconnect(IP,true);

            // The text box belongs to the UI thread, so its trimmed text is read through
            // Program.OnUIThread. The mask is closed before either result message appears.
            if (iph.SetRxExtRtsp(IP, Program.OnUIThread(this, () => this.textBox1.Text.Trim())) == false)
            {
                lf.Close();
                MyMessageBox.Show(resManager.GetString("RxSetRtspForm6"));
                return;
            }
            lf.Close();
            MyMessageBox.Show(resManager.GetString("RxSetRtspForm7"));
        }

        private void textbox1_TextChanged(object sender, EventArgs e)
        {
            // Keeps the tooltip equal to the full text, so a URL too long for the box can still be
            // read.
            textBox1.ToolTipText = textBox1.Text;
        }

        private void getRtsplib()
        {
            string libFile = System.AppDomain.CurrentDomain.BaseDirectory + "config\\Rtsplib.csv";

            skinListView_list.Rows.Clear();
            // Encoding.Default matches what saveRtsplib writes, so both sides use the same code
            // page.
            StreamReader reader = new StreamReader(libFile, Encoding.Default);
            string tmpStrLine = string.Empty;
            string strs = string.Empty;
            do
            {
                tmpStrLine = reader.ReadLine();
                strs += tmpStrLine + "|";
            } while (tmpStrLine != null);
            reader.Close();
            if (strs == "") { return; }

            foreach (var rs in strs.Split('|'))
            {
                var fields = rs.Split(',');
                if (fields.Length == 2)
                {
                    var name = fields[0].Replace("※", ",");
                    var url = fields[1].Replace("※", ",");
                    System.Windows.Forms.DataGridViewRow dgvr = new System.Windows.Forms.DataGridViewRow();
                    System.Windows.Forms.DataGridViewTextBoxCell tc1;
                    tc1 = new System.Windows.Forms.DataGridViewTextBoxCell();
                    tc1.Value = name;
                    dgvr.Cells.Add(tc1);
                    tc1 = new System.Windows.Forms.DataGridViewTextBoxCell();
                    tc1.Value = url;
                    dgvr.Cells.Add(tc1);
                    dgvr.Height = skinListView_list.RowTemplate.Height;
                    skinListView_list.Rows.Add(dgvr);
                }
            }
            // Starts with no row selected, so the edit and delete buttons do nothing until the
            // user picks a row.
            skinListView_list.ClearSelection();
        }

        /// <summary>
        /// Truncates the file, then writes one "name,url" line for each grid row in grid order.
        /// Commas inside the cells are stored as "※" so that getRtsplib's split still finds exactly
        /// two fields.
        /// </summary>
        private void saveRtsplib()
        {
            string libFile = System.AppDomain.CurrentDomain.BaseDirectory + "config\\Rtsplib.csv";
            System.IO.File.WriteAllText(libFile, "");
            StreamWriter writer = new StreamWriter(libFile, true, Encoding.Default);
            string content;
            for (int i = 0; i < skinListView_list.Rows.Count; i++)
            {
                content = ((string)skinListView_list.Rows[i].Cells[0].Value).Replace(",", "※") + "," +
                    ((string)skinListView_list.Rows[i].Cells[1].Value).Replace(",", "※") + "\r\n";
                writer.Write(content);
            }
            writer.Flush();
            writer.Close();
        }
        private void ppButton_add_Click(object sender, EventArgs e)
        {
            AddRtspLibForm r = new AddRtspLibForm();
            // On OK the grid is reloaded from the file rather than from the dialog's values.
            if (r.ShowDialog() == DialogResult.OK)
            {
                skinListView_list.Rows.Clear();
                getRtsplib();
            }
        }

        private void ppButton_minus_Click(object sender, EventArgs e)
        {
            if (skinListView_list.SelectedRows.Count == 0)
            {
                return;
            }
            if (MyMessageBox.Show(resManager.GetString("RxSetRtspForm8"), "Notice", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            // MultiSelect is off, so at most one row is selected; after it is removed, the file is
            // rewritten from the remaining rows.
            skinListView_list.Rows.RemoveAt(skinListView_list.SelectedRows[0].Index);
            this.skinListView_list.Refresh();
            saveRtsplib();
        }

        private void ppButton_alter_Click(object sender, EventArgs e)
        {
            if (skinListView_list.SelectedRows.Count == 0)
            {
                return;
            }
            string strrurl = (string)skinListView_list.SelectedRows[0].Cells[1].Value;
            string strname = (string)skinListView_list.SelectedRows[0].Cells[0].Value;
            AddRtspLibForm r = new AddRtspLibForm(strrurl, strname);
            if (r.ShowDialog() == DialogResult.OK)
            {
                // The dialog returns the URL in Program.Rtsplib.data and the name in
                // Program.Rtsplib.remark; both are reset to empty after they are copied into the
                // row.
                skinListView_list.SelectedRows[0].Cells[1].Value = Program.Rtsplib.data;
                skinListView_list.SelectedRows[0].Cells[0].Value = Program.Rtsplib.remark;
                Program.Rtsplib.data = "";
                Program.Rtsplib.remark = "";
                saveRtsplib();
            }
        }

        private void skinListView_list_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click on a selected row copies that row's URL column into the text box.
            if (e.Button != MouseButtons.Left) { return; }
            if (skinListView_list.SelectedRows.Count == 0) { return; }
            textBox1.Text = (string)skinListView_list.SelectedRows[0].Cells[1].Value;
        }

        private void skinListView_list_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            // Clearing the selection means a later edit or delete needs a fresh row choice.
            skinListView_list.ClearSelection();
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column3 holds the name and Column2 the URL. The code reads these columns as Cells[0] and
        /// Cells[1], so their order in Columns.AddRange must stay the same.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RxSetRtspForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel_head = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.skinListView_list = new PPSkinDataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBox1 = new PPRoundedTextbox();
            this.ppButton_alter = new PPButton();
            this.ppButton1 = new PPButton();
            this.ppButton_minus = new PPButton();
            this.ppButton_add = new PPButton();
            this.panel_head.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.skinListView_list)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_head
            // 
            resources.ApplyResources(this.panel_head, "panel_head");
            this.panel_head.BackColor = System.Drawing.Color.DodgerBlue;
            this.panel_head.Controls.Add(this.pictureBox1);
            this.panel_head.Name = "panel_head";
            this.panel_head.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_head_Paint);
            this.panel_head.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_head_MouseDown);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::IPH400.Properties.Resources.Formclose;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.ppButton_alter);
            this.panel1.Controls.Add(this.ppButton1);
            this.panel1.Controls.Add(this.ppButton_minus);
            this.panel1.Controls.Add(this.ppButton_add);
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.skinListView_list);
            this.panel2.Name = "panel2";
            // 
            // skinListView_list
            // 
            resources.ApplyResources(this.skinListView_list, "skinListView_list");
            this.skinListView_list.AllowUserToAddRows = false;
            this.skinListView_list.AllowUserToDeleteRows = false;
            this.skinListView_list.AllowUserToResizeColumns = false;
            this.skinListView_list.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(231, 246, 253);
            this.skinListView_list.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.skinListView_list.BackgroundColor = System.Drawing.SystemColors.Window;
            this.skinListView_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.skinListView_list.ColumnFont = null;
            this.skinListView_list.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(247, 246, 239);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.skinListView_list.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.skinListView_list.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.skinListView_list.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column2});
            this.skinListView_list.ColumnSelectBackColor = System.Drawing.Color.DeepSkyBlue;
            this.skinListView_list.ColumnSelectBackColorBegin = System.Drawing.Color.Cyan;
            this.skinListView_list.ColumnSelectForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(59, 188, 240);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.skinListView_list.DefaultCellStyle = dataGridViewCellStyle3;
            this.skinListView_list.EnableHeadersVisualStyles = false;
            this.skinListView_list.GridColor = System.Drawing.Color.Gray;
            this.skinListView_list.HeadFont = new System.Drawing.Font("Aller", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.skinListView_list.HeadSelectForeColor = System.Drawing.SystemColors.HighlightText;
            this.skinListView_list.LineNumber = false;
            this.skinListView_list.MultiSelect = false;
            this.skinListView_list.Name = "skinListView_list";
            this.skinListView_list.ReadOnly = true;
            this.skinListView_list.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.skinListView_list.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.skinListView_list.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.skinListView_list.RowTemplate.Height = 25;
            this.skinListView_list.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.skinListView_list.SkinGridColor = System.Drawing.Color.Gray;
            this.skinListView_list.TextAlign = PPSkinDataGridView.textAlign.Left;
            this.skinListView_list.TextAlignColumn = PPSkinDataGridView.textAlign.Center;
            this.skinListView_list.TitleBack = null;
            this.skinListView_list.TitleBackColorBegin = System.Drawing.Color.LightSkyBlue;
            this.skinListView_list.TitleBackColorEnd = System.Drawing.Color.DodgerBlue;
            this.skinListView_list.SelectionChanged += new System.EventHandler(this.skinListView_list_SelectionChanged);
            this.skinListView_list.MouseClick += new System.Windows.Forms.MouseEventHandler(this.skinListView_list_MouseClick);
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.Basecolor = System.Drawing.Color.White;
            this.textBox1.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.textBox1.BorderWidth = 1;
            this.textBox1.MaxLength = 32767;
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '\0';
            this.textBox1.ShowTip = true;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.textBox1.WatermarkText = null;
            this.textBox1.TextChanged += new System.EventHandler(this.textbox1_TextChanged);
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            // 
            // ppButton_alter
            // 
            resources.ApplyResources(this.ppButton_alter, "ppButton_alter");
            this.ppButton_alter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ppButton_alter.IcoIn = null;
            this.ppButton_alter.IcoRegular = null;
            this.ppButton_alter.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_alter.LineWidth = 1;
            this.ppButton_alter.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_alter.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_alter.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_alter.Name = "ppButton_alter";
            this.ppButton_alter.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_alter.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_alter.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_alter.UseVisualStyleBackColor = true;
            this.ppButton_alter.Xoffset = 0;
            this.ppButton_alter.XoffsetIco = 0;
            this.ppButton_alter.Yoffset = 0;
            this.ppButton_alter.YoffsetIco = 0;
            this.ppButton_alter.Click += new System.EventHandler(this.ppButton_alter_Click);
            // 
            // ppButton1
            // 
            resources.ApplyResources(this.ppButton1, "ppButton1");
            this.ppButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ppButton1.IcoIn = null;
            this.ppButton1.IcoRegular = null;
            this.ppButton1.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton1.LineWidth = 1;
            this.ppButton1.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton1.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton1.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton1.Name = "ppButton1";
            this.ppButton1.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton1.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton1.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton1.UseVisualStyleBackColor = true;
            this.ppButton1.Xoffset = 0;
            this.ppButton1.XoffsetIco = 0;
            this.ppButton1.Yoffset = 0;
            this.ppButton1.YoffsetIco = 0;
            this.ppButton1.Click += new System.EventHandler(this.ppButton1_Click);
            // 
            // ppButton_minus
            // 
            resources.ApplyResources(this.ppButton_minus, "ppButton_minus");
            this.ppButton_minus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ppButton_minus.IcoIn = null;
            this.ppButton_minus.IcoRegular = null;
            this.ppButton_minus.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_minus.LineWidth = 1;
            this.ppButton_minus.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_minus.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_minus.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_minus.Name = "ppButton_minus";
            this.ppButton_minus.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_minus.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_minus.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_minus.UseVisualStyleBackColor = true;
            this.ppButton_minus.Xoffset = 0;
            this.ppButton_minus.XoffsetIco = 0;
            this.ppButton_minus.Yoffset = -1;
            this.ppButton_minus.YoffsetIco = 0;
            this.ppButton_minus.Click += new System.EventHandler(this.ppButton_minus_Click);
            // 
            // ppButton_add
            // 
            resources.ApplyResources(this.ppButton_add, "ppButton_add");
            this.ppButton_add.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ppButton_add.IcoIn = null;
            this.ppButton_add.IcoRegular = null;
            this.ppButton_add.IcoSize = new System.Drawing.Size(5, 5);
            this.ppButton_add.LineWidth = 1;
            this.ppButton_add.MouseInBaseColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.MouseInLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.MouseInTextColor = System.Drawing.Color.White;
            this.ppButton_add.Name = "ppButton_add";
            this.ppButton_add.RegularBaseColor = System.Drawing.Color.White;
            this.ppButton_add.RegularLineColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.RegularTextColor = System.Drawing.Color.DodgerBlue;
            this.ppButton_add.UseVisualStyleBackColor = true;
            this.ppButton_add.Xoffset = 0;
            this.ppButton_add.XoffsetIco = 0;
            this.ppButton_add.Yoffset = 0;
            this.ppButton_add.YoffsetIco = 0;
            this.ppButton_add.Click += new System.EventHandler(this.ppButton_add_Click);
            // 
            // RxSetRtspForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel_head);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MdiBorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Name = "RxSetRtspForm";
            this.Load += new System.EventHandler(this.RxSetRtspForm_Load);
            this.Shown += new System.EventHandler(this.RxSetRtspForm_Shown);
            this.panel_head.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.skinListView_list)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel_head;
        private System.Windows.Forms.PictureBox pictureBox1;
        private PPRoundedTextbox textBox1;
        private System.Windows.Forms.Label label1;
        private PPButton ppButton1;
        /// <summary>
        /// The grid is read-only with full-row single selection; rows change only through
        /// getRtsplib, the delete button and the edit dialog.
        /// </summary>
        private PPSkinDataGridView skinListView_list;
        private PPButton ppButton_add;
        private PPButton ppButton_minus;
        private PPButton ppButton_alter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        #endregion
    }
}
