using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IPH400.Properties;
using CCWin;
using System.Management;


namespace IPH400
{
    public partial class MainForm : CCSkinMain
    {
        private void FeedBack(NetWorkHelper.IClient client, FeedbackStatus status, string type, string ask_dev, ErrorType error = ErrorType.Null, string result = "\"Null\"")
        {
            // Stays empty for any status other than Success or Failed, giving "status":"".
            string state = string.Empty;
            switch (status)
            {
                case FeedbackStatus.Success:
                    state = "Success"; break;
                case FeedbackStatus.Failed:
                    state = "Failed"; break;
            }
            // The reply is one JSON object built by hand with no escaping, so type and ask_dev
            // must not contain quotes or backslashes. result is inserted raw and must already be
            // valid JSON, hence the quoted "\"Null\"" default.
            string feedback_status = "{\"status\":\"" + state +
                "\",\"msg_type\":\"" + type +
                "\",\"ask_dev\":\"" + ask_dev +
                "\",\"result\":" + result +
                ",\"error\":\"" + error + "\"}";

            // Each reply ends with CRLF, which clients can use to split messages; non-ASCII
            // characters become '?'.
            Program.MyServer.SendData(client, Encoding.ASCII.GetBytes(feedback_status + "\r\n"));
        }

        /// <summary>
        /// Sends the same recording notice to every connected client; with no clients, nothing is
        /// sent.
        /// </summary>
        public void SetRecordState(string uuid, bool recoding)
        {
            foreach (var client in Program.MyServer.ClientSocketList)
            {
                // The send is marshalled to the UI thread with BeginInvoke, so this method returns
                // before any reply is sent.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    FeedBack(client, FeedbackStatus.Success, (recoding == true) ? "StartRecoding" : "StopRecoding", uuid,
                    ErrorType.Null, "\"Null\"");
                }));


            }

        }

        private enum CheckDeviceType
        {
            IPH400_DEC = 0,
            IPH400_ENC = 1,
            IPH400_ALL = 2,
        }

        private enum FeedbackStatus
        {
            Success,
            Failed
        }

        private enum ErrorType
        {
            Null,
            No_Device,
            Command_Missing,
            No_Response,
            Error_Format,
            No_LocalConfig,
            Unknown_Command
        }

        private struct DeviceMoreInfo
        {
            public string UUID;
            public string IP;
            public string NAME;
            public string TYPE;
            public string FIRMWARE;
            public NetConfig NETCONFIG;
            public HDMIInfo HDMIINFO;
            public HDMIParam IMAGEPARAM;
        }

        private struct IPandUUID
        {
            public string IP;
            public string UUID;
        }

       

       

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resource keys in ApplyResources set layout and text per control; tree nodes come from
        /// the resource file in index order.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            panel_head = new Panel();
            pictureBox_min = new PictureBox();
            pictureBox_size = new PictureBox();
            pictureBox_close = new PictureBox();
            panel_table = new Panel();
            panel_workArea = new Panel();
            timer_GCclear = new System.Windows.Forms.Timer(components);
            contextMenuStrip_notify = new ContextMenuStrip(components);
            closeToolStripMenuItem = new ToolStripMenuItem();
            ppButton_setting = new PPButton();
            treeView = new NewTreeView();

            

            
            panel_head.SuspendLayout();
            ((ISupportInitialize)pictureBox_min).BeginInit();
            ((ISupportInitialize)pictureBox_size).BeginInit();
            ((ISupportInitialize)pictureBox_close).BeginInit();
            panel_table.SuspendLayout();
            contextMenuStrip_notify.SuspendLayout();
            SuspendLayout();
            // 
            // panel_head
            // 
            resources.ApplyResources(panel_head, "panel_head");
            panel_head.BackColor = System.Drawing.Color.White;
            panel_head.Controls.Add(pictureBox_min);
            panel_head.Controls.Add(pictureBox_size);
            panel_head.Controls.Add(pictureBox_close);
            panel_head.Cursor = Cursors.Default;
            panel_head.Name = "panel_head";
            panel_head.Paint += new PaintEventHandler(panel_head_Paint);
            panel_head.MouseDown += new MouseEventHandler(panel_head_MouseDown);
            // 
            // pictureBox_min
            // 
            resources.ApplyResources(pictureBox_min, "pictureBox_min");
            pictureBox_min.Image = Resources.FormMinBlack;
            pictureBox_min.Name = "pictureBox_min";
            pictureBox_min.TabStop = false;
            pictureBox_min.Click += new EventHandler(pictureBox_min_Click);
            pictureBox_min.MouseEnter += new EventHandler(pictureBox_min_MouseEnter);
            pictureBox_min.MouseLeave += new EventHandler(pictureBox_min_MouseLeave);
            // 
            // pictureBox_size
            // 
            resources.ApplyResources(pictureBox_size, "pictureBox_size");
            pictureBox_size.Image = Resources.FormMaxBlack;
            pictureBox_size.Name = "pictureBox_size";
            pictureBox_size.TabStop = false;
            pictureBox_size.Click += new EventHandler(pictureBox_size_Click);
            pictureBox_size.MouseEnter += new EventHandler(pictureBox_size_MouseEnter);
            pictureBox_size.MouseLeave += new EventHandler(pictureBox_size_MouseLeave);
            // 
            // pictureBox_close
            // 
            resources.ApplyResources(pictureBox_close, "pictureBox_close");
            pictureBox_close.Image = Resources.FormcloseBlack;
            pictureBox_close.Name = "pictureBox_close";
            pictureBox_close.TabStop = false;
            pictureBox_close.Click += new EventHandler(pictureBox_close_Click);
            pictureBox_close.MouseEnter += new EventHandler(pictureBox_close_MouseEnter);
            pictureBox_close.MouseLeave += new EventHandler(pictureBox_close_MouseLeave);
            // 
            // panel_table
            // 
            resources.ApplyResources(panel_table, "panel_table");
            panel_table.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            panel_table.Controls.Add(ppButton_setting);
            panel_table.Controls.Add(treeView);
            panel_table.Name = "panel_table";
            panel_table.Paint += new PaintEventHandler(panel_table_Paint);
            panel_table.MouseDown += new MouseEventHandler(panel_table_MouseDown);
            // 
            // panel_workArea
            // 
            resources.ApplyResources(panel_workArea, "panel_workArea");
            panel_workArea.Name = "panel_workArea";
            // 
            // timer_GCclear
            // 
            timer_GCclear.Enabled = true;
            timer_GCclear.Interval = 10000;
            timer_GCclear.Tick += new EventHandler(timer_GCclear_Tick);
            // 
            // contextMenuStrip_notify
            // 
            contextMenuStrip_notify.Items.AddRange(new ToolStripItem[] {
            closeToolStripMenuItem});
            contextMenuStrip_notify.Name = "contextMenuStrip_notify";
            resources.ApplyResources(contextMenuStrip_notify, "contextMenuStrip_notify");
            // 
            // closeToolStripMenuItem
            // 
            resources.ApplyResources(closeToolStripMenuItem, "closeToolStripMenuItem");
            closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            closeToolStripMenuItem.Click += new EventHandler(closeToolStripMenuItem_Click);
            // 
            // ppButton_setting
            // 
            resources.ApplyResources(ppButton_setting, "ppButton_setting");
            ppButton_setting.Cursor = Cursors.Hand;
            ppButton_setting.IcoIn = Resources.setting;
            ppButton_setting.IcoRegular = Resources.settingBlue;
            ppButton_setting.IcoSize = new Size(25, 25);
            ppButton_setting.LineWidth = 1;
            ppButton_setting.MouseInBaseColor = Color.DodgerBlue;
            ppButton_setting.MouseInLineColor = Color.FromArgb(51, 51, 51);
            ppButton_setting.MouseInTextColor = Color.FromArgb(51, 51, 51);
            ppButton_setting.Name = "ppButton_setting";
            ppButton_setting.RegularBaseColor = Color.FromArgb(51, 51, 51);
            ppButton_setting.RegularLineColor = Color.FromArgb(51, 51, 51);
            ppButton_setting.RegularTextColor = Color.DodgerBlue;
            ppButton_setting.UseVisualStyleBackColor = true;
            ppButton_setting.Xoffset = 5;
            ppButton_setting.XoffsetIco = 5;
            ppButton_setting.Yoffset = 1;
            ppButton_setting.YoffsetIco = 8;
            ppButton_setting.Click += new EventHandler(ppButton_setting_Click);
            // 
            // treeView
            // 
            resources.ApplyResources(treeView, "treeView");
            treeView.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            treeView.BorderStyle = BorderStyle.None;
            treeView.Cursor = Cursors.Default;
            treeView.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            treeView.ForeColor = Color.Black;
            treeView.HotTracking = true;
            treeView.ItemHeight = 30;
            treeView.Name = "treeView";
            treeView.Nodes.AddRange(new TreeNode[] {
            ((TreeNode)(resources.GetObject("treeView.Nodes"))),
            ((TreeNode)(resources.GetObject("treeView.Nodes1"))),
            ((TreeNode)(resources.GetObject("treeView.Nodes2"))),
            ((TreeNode)(resources.GetObject("treeView.Nodes3"))),
            ((TreeNode)(resources.GetObject("treeView.Nodes4")))});
            treeView.Scrollable = false;
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
            // 
            // MainForm
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            resources.ApplyResources(this, "$this");
            Controls.Add(panel_workArea);
            Controls.Add(panel_table);
            Controls.Add(panel_head);
            DropBack = false;
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "MainForm";
            SkinOpacity = 5D;
            Special = false;
            FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            Load += new EventHandler(MainForm_Load);
            Shown += new EventHandler(MainForm_Shown);
            SizeChanged += new EventHandler(MainForm_SizeChanged);
            KeyDown += new KeyEventHandler(MainForm_KeyDown);
            Resize += new EventHandler(MainForm_Resize);
            panel_head.ResumeLayout(false);
            ((ISupportInitialize)pictureBox_min).EndInit();
            ((ISupportInitialize)pictureBox_size).EndInit();
            ((ISupportInitialize)pictureBox_close).EndInit();
            panel_table.ResumeLayout(false);
            contextMenuStrip_notify.ResumeLayout(false);
            ResumeLayout(false);
        }

       

        private struct HDMIInfo
        {
            public string RESOLUTION;
            public string VIDEOMODE;
            public string DEEPCOLOR;
        }


        private struct HDMIParam
        {
            public int Luminance;
            public int Contrast;
            public int Hue;
            public int Saturation;
        }



        private struct NetConfig
        {
            public string NAME;
            public string IP;
            public string SUBMASK;
            public string GATEWAY;
            public string IPMODE;
        }
    }
}
