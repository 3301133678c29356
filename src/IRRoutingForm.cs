/*
 * Fills a two-column grid showing how each device's IR switch is set: one row per TX or per RX, as
 * chosen by the direction combo, with the peer or peers it is routed to beside it. The two combo
 * boxes pick what the columns show (host names or IPs) and which direction is used. A change to
 * either combo, or the form becoming visible, runs comboBox_select_SelectedIndexChanged. That
 * handler stops any fill still running, clears the grid and starts ShowHostnameTable or
 * ShowIPTable on a new STA thread. The fill queries devices through IPHManager.GetIRSwitchInf and
 * passes every grid read and write through Program.OnUIThread.
 */
using IPH;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace IPH400
{

	public class IRRoutingForm : Form
	{

		/// <summary>
		/// Host-name fill worker, kept so a later refresh can abort and join it before the grid is
		/// cleared.
		/// </summary>
		private Thread thostname;

		/// <summary>
		/// IP fill worker, handled the same way as thostname.
		/// </summary>
		private Thread tip;

		private const int SB_HORZ = 0;

		private const int SB_VERT = 1;

		private const int SB_CTL = 2;

		private const int SB_BOTH = 3;

		private IContainer components;

		private Panel panel_Head;

		private Label label2;

		private PPCombobox comboBox_select;

		private PPSkinDataGridView DataGridView;

		private PPCombobox comboBox_TR;

		private DataGridViewTextBoxColumn Column1;

		private DataGridViewTextBoxColumn Column2;

		/// <summary>
		/// Source of the grid header texts: English by default, replaced by the zh-Hant set in the
		/// constructor.
		/// </summary>
		private System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("IPH400.Language.en", typeof(VideoSwitchForm).Assembly);

		public IRRoutingForm()
		{
			// Set before InitializeComponent so that ApplyResources there loads resources for the
			// chosen culture.
			Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
			if (Program.Security.language == "zh-Hant")
			{
				resManager = new System.Resources.ResourceManager("IPH400.Language.zh-Hant", typeof(VideoSwitchForm).Assembly);
			}
			InitializeComponent();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// Adds WS_EX_COMPOSITED, so Windows paints the form and its child controls
				// double-buffered.
				createParams.ExStyle |= 0x02000000;
				return createParams;
			}
		}

		private void IRRouting_Load(object sender, EventArgs e)
		{
			Column1.Width = 300;
			// The second column takes the rest of the grid minus 350 pixels; for example, a
			// 1000-pixel grid gives a 650-pixel column.
			Column2.Width = DataGridView.Width - 300 - 50;
			// The threads are only created here, not started, so the refresh handler finds
			// non-null threads whose IsAlive is false.
			thostname = new Thread(() =>
			{
				ShowHostnameTable();
			});
			thostname.SetApartmentState(ApartmentState.STA);
			tip = new Thread(() =>
			{
				ShowIPTable();
			});
			tip.SetApartmentState(ApartmentState.STA);
			// The localized items keep the same order, so index 0 still means host names and index
			// 1 IPs.
			if (Program.Security.language == "zh-Hant")
			{
				comboBox_select.Items.Clear();
				comboBox_select.Items.Add("主機名稱");
				comboBox_select.Items.Add("IP地址");
			}
		}

		private void IRRoutingForm_Shown(object sender, EventArgs e)
		{
			// Picks host-name mode and TX->RX direction, the two states the fill methods test as
			// index 0.
			comboBox_select.SelectedIndex = 0;
			comboBox_TR.SelectedIndex = 0;
		}

		private void IRRouting_SizeChanged(object sender, EventArgs e)
		{
			// Nothing happens when either size is zero. Otherwise the grid fills the area below
			// the 40-pixel header; for example, an 800x600 form gives an 800x560 grid with a
			// 450-pixel second column.
			if (this.Width != 0 && this.Height != 0)
			{
				DataGridView.Location = new Point(0, 40);
				DataGridView.Size = new Size(this.Width, this.Height - 40);
				Column1.Width = 300;
				Column2.Width = DataGridView.Width - 300 - 50;
				panel_Head.Width = this.Width;
				Invalidate();
			}
		}

		private void comboBox_select_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Any fill still running is stopped, and waited for, before the rows are cleared.
				// Otherwise two workers could add rows to the same grid.
				if (thostname.IsAlive)
				{
					thostname.Abort();
					thostname.Join();
				}
				if (tip.IsAlive)
				{
					tip.Abort();
					tip.Join();
				}
				DataGridView.Rows.Clear();
				// Index 0 fills host names and index 1 fills IPs; any other index, such as -1,
				// leaves the grid empty.
				switch (comboBox_select.SelectedIndex)
				{
				case 0:
					thostname = new Thread(() =>
					{
						ShowHostnameTable();
					});
					thostname.SetApartmentState(ApartmentState.STA);
					thostname.Start();
					break;
				case 1:
					tip = new Thread(() =>
					{
						ShowIPTable();
					});
					tip.SetApartmentState(ApartmentState.STA);
					tip.Start();
					break;
				}
			}
			catch
			{
			}
			// Moves keyboard focus off the combo boxes onto the header label.
			label2.Focus();
		}

		private void comboBox_TR_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A direction change reruns the same refresh, so the grid is rebuilt in the current
			// column mode.
			comboBox_select_SelectedIndexChanged(comboBox_select, e);
		}

		private void ShowHostnameTable()
		{
			IPHManager ipH = new IPHManager();
			// Devices searched to resolve a peer UUID to a name, or to test multicast membership,
			// in both directions.
			List<IPHManager.DeviceInfo> list = Program.ConcatList(null, null);
			// Read through the UI thread because this runs on a worker. Index 0 is TX->RX: rows
			// are TXs and the peers are the devices each one is routed to.
			if (Program.OnUIThread(this, () => comboBox_TR.SelectedIndex) == 0)
			{
				Program.OnUIThread(this, () =>
				{
					DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm1");
					DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm2");
				});
				// One row per TX, added in list order.
				List<IPHManager.DeviceInfo> txList = Program.CopyList(Program.Device.DeviceTXlist);
				foreach (IPHManager.DeviceInfo n in txList)
				{
					string tx_name = Program.CharArrayToString(n.DevName);
					string tx_uuid = Program.CharArrayToString(n.UUID);
					string tx_ip = Program.CharArrayToString(n.IP);
					string peers = "";
					// The switch reply sets the peer text. A null or empty reply shows null,
					// BORADCAST shows ALL, and any other reply is split on commas, with the mode
					// in the first field.
					string tx_to_rx = ipH.GetIRSwitchInf(tx_ip);
					if (tx_to_rx == null || tx_to_rx == "")
					{
						peers += "null";
					}
					else if (tx_to_rx == "BORADCAST")
					{
						peers += "ALL";
					}
					else
					{
						// For a reply such as UNICAST,ab12, the device whose UUID is ab12 supplies
						// the name, and Null is shown when none matches. A first field other than
						// UNICAST or MULTICAST leaves the peer cell empty.
						string[] route = tx_to_rx.Split(',');
						if (route[0] == "UNICAST")
						{
							string rxid = route[1];
							string rxname = "";
							foreach (IPHManager.DeviceInfo nn in list)
							{
								if (Program.CharArrayToString(nn.UUID) == rxid)
								{
									rxname = Program.CharArrayToString(nn.DevName);
									break;
								}
							}
							if (rxname == "")
							{
								rxname = "Null";
							}
							peers += rxname;
						}
						else if (route[0] == "MULTICAST")
						{
							// A second field of :0 skips the search, so the cell falls through to
							// Null.
							if (route[1] != ":0")
							{
								foreach (IPHManager.DeviceInfo nn in list)
								{
									// Membership means an exact string match of the whole route.
									// This costs one GetIRSwitchInf call per known device for
									// every multicast row.
									if (Program.CharArrayToString(nn.UUID) != tx_uuid && ipH.GetIRSwitchInf(Program.CharArrayToString(nn.IP)) == tx_to_rx)
									{
										peers = peers + Program.CharArrayToString(nn.DevName) + ";";
									}
								}
							}
							if (peers == "")
							{
								peers = "Null";
							}
						}
					}
					DataGridViewRow row = new DataGridViewRow();
					DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
					cell.Value = tx_name;
					row.Cells.Add(cell);
					cell = new DataGridViewTextBoxCell();
					// Drops the separator after the last multicast name; for example, A;B; becomes
					// A;B.
					cell.Value = peers.TrimEnd(';');
					row.Cells.Add(cell);
					row.Height = DataGridView.RowTemplate.Height;
					// Only the add is marshalled, once per device, so rows appear as each reply
					// arrives rather than all at the end.
					Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
				}
				txList.Clear();
				// Leaves no row highlighted once the fill is done.
				Program.OnUIThread(this, DataGridView.ClearSelection);
			}
			else
			{
				// RX->TX mode swaps the two header texts. Each row is an RX with the devices
				// routed to it, found the same way as in the TX branch, except that a miss shows
				// lowercase null.
				Program.OnUIThread(this, () =>
				{
					DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm2");
					DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm1");
				});
				List<IPHManager.DeviceInfo> rxList = Program.CopyList(Program.Device.DeviceRXlist);
				foreach (IPHManager.DeviceInfo n in rxList)
				{
					string rx_name = Program.CharArrayToString(n.DevName);
					string rx_uuid = Program.CharArrayToString(n.UUID);
					string rx_ip = Program.CharArrayToString(n.IP);
					string peers = "";
					string rx_to_tx = ipH.GetIRSwitchInf(rx_ip);
					if (rx_to_tx == null || rx_to_tx == "")
					{
						peers += "null";
					}
					else if (rx_to_tx == "BORADCAST")
					{
						peers += "ALL";
					}
					else
					{
						string[] route = rx_to_tx.Split(',');
						if (route[0] == "UNICAST")
						{
							string txid = route[1];
							string txname = "";
							foreach (IPHManager.DeviceInfo nn in list)
							{
								if (Program.CharArrayToString(nn.UUID) == txid)
								{
									txname = Program.CharArrayToString(nn.DevName);
									break;
								}
							}
							if (txname == "")
							{
								txname = "null";
							}
							peers += txname;
						}
						else if (route[0] == "MULTICAST")
						{
							if (route[1] != ":0")
							{
								foreach (IPHManager.DeviceInfo nn in list)
								{
									if (Program.CharArrayToString(nn.UUID) != rx_uuid && ipH.GetIRSwitchInf(Program.CharArrayToString(nn.IP)) == rx_to_tx)
									{
										peers = peers + Program.CharArrayToString(nn.DevName) + ";";
									}
								}
							}
							if (peers == "")
							{
								peers = "null";
							}
						}
					}
					DataGridViewRow row = new DataGridViewRow();
					DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
					cell.Value = rx_name;
					row.Cells.Add(cell);
					cell = new DataGridViewTextBoxCell();
					cell.Value = peers.TrimEnd(';');
					row.Cells.Add(cell);
					row.Height = DataGridView.RowTemplate.Height;
					Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
				}
				rxList.Clear();
				Program.OnUIThread(this, DataGridView.ClearSelection);
			}
			// Emptied only after both branches are done, because every row's lookups use it.
			list.Clear();
		}

		/// <summary>
		/// Runs the same walk as ShowHostnameTable, but the first column holds each device's own IP
		/// and the peer column lists peer IPs instead of names.
		/// </summary>
		private void ShowIPTable()
		{
			IPHManager ipH = new IPHManager();
			List<IPHManager.DeviceInfo> list = Program.ConcatList(null, null);
			if (Program.OnUIThread(this, () => comboBox_TR.SelectedIndex) == 0)
			{
				Program.OnUIThread(this, () =>
				{
					DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm1");
					DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm2");
				});
				List<IPHManager.DeviceInfo> txList = Program.CopyList(Program.Device.DeviceTXlist);
				foreach (IPHManager.DeviceInfo n in txList)
				{
					string tx_uuid = Program.CharArrayToString(n.UUID);
					string tx_ip = Program.CharArrayToString(n.IP);
					string peers = "";
					string tx_to_rx = ipH.GetIRSwitchInf(tx_ip);
					if (tx_to_rx == null || tx_to_rx == "")
					{
						peers += "null";
					}
					else if (tx_to_rx == "BORADCAST")
					{
						peers += "ALL";
					}
					else
					{
						string[] route = tx_to_rx.Split(',');
						if (route[0] == "UNICAST")
						{
							string rxid = route[1];
							string rxip = "";
							foreach (IPHManager.DeviceInfo nn in list)
							{
								if (Program.CharArrayToString(nn.UUID) == rxid)
								{
									// A unicast peer resolves to the matching device's IP; when no
									// UUID matches, the cell shows null.
									rxip = Program.CharArrayToString(nn.IP);
									break;
								}
							}
							if (rxip == "")
							{
								rxip = "null";
							}
							peers += rxip;
						}
						else if (route[0] == "MULTICAST")
						{
							if (route[1] != ":0")
							{
								foreach (IPHManager.DeviceInfo nn in list)
								{
									if (Program.CharArrayToString(nn.UUID) != tx_uuid && ipH.GetIRSwitchInf(Program.CharArrayToString(nn.IP)) == tx_to_rx)
									{
										// Multicast members are listed by IP and separated by
										// semicolons; the last semicolon is trimmed when the cell
										// is filled.
										peers = peers + Program.CharArrayToString(nn.IP) + ";";
									}
								}
							}
							if (peers == "")
							{
								peers = "null";
							}
						}
					}
					DataGridViewRow row = new DataGridViewRow();
					DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
					cell.Value = tx_ip;
					row.Cells.Add(cell);
					cell = new DataGridViewTextBoxCell();
					cell.Value = peers.TrimEnd(';');
					row.Cells.Add(cell);
					row.Height = DataGridView.RowTemplate.Height;
					Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
				}
				txList.Clear();
				Program.OnUIThread(this, DataGridView.ClearSelection);
			}
			else
			{
				Program.OnUIThread(this, () =>
				{
					DataGridView.Columns[0].HeaderText = resManager.GetString("IRRoutingForm2");
					DataGridView.Columns[1].HeaderText = resManager.GetString("IRRoutingForm1");
				});
				// In RX->TX mode each row is an RX, keyed by its own IP.
				List<IPHManager.DeviceInfo> rxList = Program.CopyList(Program.Device.DeviceRXlist);
				foreach (IPHManager.DeviceInfo n in rxList)
				{
					string rx_uuid = Program.CharArrayToString(n.UUID);
					string rx_ip = Program.CharArrayToString(n.IP);
					string peers = "";
					string rx_to_tx = ipH.GetIRSwitchInf(rx_ip);
					if (rx_to_tx == null || rx_to_tx == "")
					{
						peers += "null";
					}
					else if (rx_to_tx == "BORADCAST")
					{
						peers += "ALL";
					}
					else
					{
						string[] route = rx_to_tx.Split(',');
						if (route[0] == "UNICAST")
						{
							string txid = route[1];
							string txip = "";
							foreach (IPHManager.DeviceInfo nn in list)
							{
								if (Program.CharArrayToString(nn.UUID) == txid)
								{
									txip = Program.CharArrayToString(nn.IP);
									break;
								}
							}
							if (txip == "")
							{
								txip = "null";
							}
							peers += txip;
						}
						else if (route[0] == "MULTICAST")
						{
							if (route[1] != ":0")
							{
								foreach (IPHManager.DeviceInfo nn in list)
								{
									if (Program.CharArrayToString(nn.UUID) != rx_uuid && ipH.GetIRSwitchInf(Program.CharArrayToString(nn.IP)) == rx_to_tx)
									{
										peers = peers + Program.CharArrayToString(nn.IP) + ";";
									}
								}
							}
							if (peers == "")
							{
								peers = "null";
							}
						}
					}
					DataGridViewRow row = new DataGridViewRow();
					DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
					cell.Value = rx_ip;
					row.Cells.Add(cell);
					cell = new DataGridViewTextBoxCell();
					cell.Value = peers.TrimEnd(';');
					row.Cells.Add(cell);
					row.Height = DataGridView.RowTemplate.Height;
					Program.OnUIThread(this, () => DataGridView.Rows.Add(row));
				}
				rxList.Clear();
				Program.OnUIThread(this, DataGridView.ClearSelection);
			}
			list.Clear();
		}

		private void panel_Head_Paint(object sender, PaintEventArgs e)
		{
			// Draws a one-pixel gray rule on the panel's bottom row of pixels, at Height - 1,
			// across the full width, under the header controls.
			Graphics graphics = panel_Head.CreateGraphics();
			Pen pen = new Pen(Color.Gray, 1f);
			graphics.DrawLine(pen, new Point(0, panel_Head.Height - 1), new Point(panel_Head.Width, panel_Head.Height - 1));
			graphics.Dispose();
			pen.Dispose();
		}

		private void IRRoutingForm_VisibleChanged(object sender, EventArgs e)
		{
			// Rebuilds the grid each time the form is shown again, so the routes are re-queried
			// and not left stale.
			if (this.Visible)
			{
				comboBox_select_SelectedIndexChanged(comboBox_select, e);
			}
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			Panel panel = sender as Panel;
			int width = panel.Width - 4;
			int height = panel.Height - 4;
			Graphics graphics = e.Graphics;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			Pen pen = new Pen(Color.Gray, 1f);
			graphics.DrawLine(pen, new Point(height / 2 + 1, 2), new Point(width - height / 2 + 2 + 1, 2));
			graphics.DrawLine(pen, new Point(height / 2 + 1, height + 2), new Point(width - height / 2 + 2 + 1, height + 2));
			graphics.DrawArc(pen, new Rectangle(new Point(2, 2), new Size(height, height)), 90f, 180f);
			graphics.DrawArc(pen, new Rectangle(new Point(width - height + 2, 2), new Size(height, height)), 270f, 180f);
		}

		[DllImport("user32")]
		public static extern int ShowScrollBar(int hwnd, int wBar, int bShow);

		protected override void Dispose(bool disposing)
		{
			// Releases the designer components before the base form disposes its controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The combo handlers are attached only after SelectedIndex is set to -1, so building the
		/// form starts no fill.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPH400.IRRoutingForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.panel_Head = new System.Windows.Forms.Panel();
			this.comboBox_TR = new IPH400.PPCombobox();
			this.comboBox_select = new IPH400.PPCombobox();
			this.label2 = new System.Windows.Forms.Label();
			this.DataGridView = new IPH400.PPSkinDataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel_Head.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridView)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.panel_Head, "panel_Head");
			this.panel_Head.BackColor = System.Drawing.Color.White;
			this.panel_Head.Controls.Add(this.comboBox_TR);
			this.panel_Head.Controls.Add(this.comboBox_select);
			this.panel_Head.Controls.Add(this.label2);
			this.panel_Head.Name = "panel_Head";
			this.panel_Head.Paint += new System.Windows.Forms.PaintEventHandler(panel_Head_Paint);
			resources.ApplyResources(this.comboBox_TR, "comboBox_TR");
			this.comboBox_TR.BackColor = System.Drawing.Color.White;
			this.comboBox_TR.Basecolor = System.Drawing.Color.White;
			this.comboBox_TR.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.comboBox_TR.BorderWidth = 1;
			this.comboBox_TR.Cursor = System.Windows.Forms.Cursors.Hand;
			this.comboBox_TR.Items.AddRange(new object[] {
            "TX->RX",
            "RX->TX"});
			this.comboBox_TR.Name = "comboBox_TR";
			this.comboBox_TR.SelectedIndex = -1;
			this.comboBox_TR.SelectedItem = null;
			this.comboBox_TR.SelectedText = "";
			this.comboBox_TR.SelectedValue = null;
			this.comboBox_TR.ShowToolTip = false;
			this.comboBox_TR.SelectedIndexChanged += new System.EventHandler(comboBox_TR_SelectedIndexChanged);
			resources.ApplyResources(this.comboBox_select, "comboBox_select");
			this.comboBox_select.BackColor = System.Drawing.Color.White;
			this.comboBox_select.Basecolor = System.Drawing.Color.White;
			this.comboBox_select.BorderColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.comboBox_select.BorderWidth = 1;
			this.comboBox_select.Cursor = System.Windows.Forms.Cursors.Hand;
			this.comboBox_select.Items.AddRange(new object[] {
            "Host Name",
            "IP"});
			this.comboBox_select.Name = "comboBox_select";
			this.comboBox_select.SelectedIndex = -1;
			this.comboBox_select.SelectedItem = null;
			this.comboBox_select.SelectedText = "";
			this.comboBox_select.SelectedValue = null;
			this.comboBox_select.ShowToolTip = false;
			this.comboBox_select.SelectedIndexChanged += new System.EventHandler(comboBox_select_SelectedIndexChanged);
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.ForeColor = System.Drawing.Color.DodgerBlue;
			this.label2.Name = "label2";
			resources.ApplyResources(this.DataGridView, "DataGridView");
			this.DataGridView.AllowUserToAddRows = false;
			this.DataGridView.AllowUserToDeleteRows = false;
			this.DataGridView.AllowUserToResizeColumns = false;
			this.DataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(231, 246, 253);
			this.DataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			this.DataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
			this.DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DataGridView.ColumnFont = null;
			this.DataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(247, 246, 239);
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Aller", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
			this.DataGridView.ColumnSelectBackColor = System.Drawing.Color.DeepSkyBlue;
			this.DataGridView.ColumnSelectBackColorBegin = System.Drawing.Color.Cyan;
			this.DataGridView.ColumnSelectForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Aller", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(59, 188, 240);
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.DataGridView.DefaultCellStyle = dataGridViewCellStyle3;
			this.DataGridView.EnableHeadersVisualStyles = false;
			this.DataGridView.GridColor = System.Drawing.Color.Gray;
			this.DataGridView.HeadFont = new System.Drawing.Font("Aller", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.DataGridView.HeadSelectForeColor = System.Drawing.SystemColors.HighlightText;
			this.DataGridView.LineNumber = false;
			this.DataGridView.MultiSelect = false;
			this.DataGridView.Name = "DataGridView";
			this.DataGridView.ReadOnly = true;
			this.DataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.DataGridView.RowsDefaultCellStyle = dataGridViewCellStyle4;
			this.DataGridView.RowTemplate.Height = 25;
			this.DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DataGridView.SkinGridColor = System.Drawing.Color.Gray;
			this.DataGridView.TextAlign = IPH400.PPSkinDataGridView.textAlign.Center;
			this.DataGridView.TextAlignColumn = IPH400.PPSkinDataGridView.textAlign.Center;
			this.DataGridView.TitleBack = null;
			this.DataGridView.TitleBackColorBegin = System.Drawing.Color.LightSkyBlue;
			this.DataGridView.TitleBackColorEnd = System.Drawing.Color.DodgerBlue;
			resources.ApplyResources(this.Column1, "Column1");
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			resources.ApplyResources(this.Column2, "Column2");
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.DataGridView);
			this.Controls.Add(this.panel_Head);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "IRRoutingForm";
			this.Load += new System.EventHandler(IRRouting_Load);
			this.Shown += new System.EventHandler(IRRoutingForm_Shown);
			this.SizeChanged += new System.EventHandler(IRRouting_SizeChanged);
			this.VisibleChanged += new System.EventHandler(IRRoutingForm_VisibleChanged);
			this.panel_Head.ResumeLayout(false);
			this.panel_Head.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
