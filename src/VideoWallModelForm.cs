using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IPH;
using IPH400.Controls;

namespace IPH400
{
    /// <summary>
    /// The video wall's layout: a grid of up to 5 x 5 cells sized with the row and column
    /// selectors, and a numbered tile per decoder, whose screen shows the same number. A tile
    /// dragged onto a cell puts that decoder there.
    /// </summary>
    public class VideoWallModelForm : Form
    {
        /// <summary>
        /// A decoder and its tile number; number 0 marks an empty cell.
        /// </summary>
        public struct DevRX
        {
            public IPHManager.DeviceInfo Dev;
            public int index;
        }

        /// <summary>The decoder in each cell, by row then column, always 5 x 5.</summary>
        public List<List<DevRX>> WallList = Enumerable.Range(0, 5).Select(row => new List<DevRX>(new DevRX[5])).ToList();
        public RowSelecter rowSelecter1 = new RowSelecter();
        public ColumnSelecter columnSelecter1 = new ColumnSelecter();
        readonly WallPanel wallPanel = new WallPanel();
        readonly FlowLayoutPanel flowPanel_decoders = new FlowLayoutPanel();

        public VideoWallModelForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            columnSelecter1.Location = new Point(130, 10);
            rowSelecter1.Location = new Point(40, 60);
            wallPanel.SetBounds(130, 60, 480, 300);
            wallPanel.BackColor = Color.White;
            wallPanel.AllowDrop = true;
            flowPanel_decoders.SetBounds(20, 380, 860, 110);
            flowPanel_decoders.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            flowPanel_decoders.AutoScroll = true;
            rowSelecter1.RowAddClicked += (sender, e) => rowSelecter1.RowAdd();
            rowSelecter1.RowMinusClicked += (sender, e) => rowSelecter1.RowMinus();
            rowSelecter1.Wheel += (sender, e) => { if (e.Delta > 0) rowSelecter1.RowMinus(); else rowSelecter1.RowAdd(); };
            rowSelecter1.RowChanged += (sender, e) => wallPanel.Invalidate();
            columnSelecter1.ColumnAddClicked += (sender, e) => columnSelecter1.ColumnAdd();
            columnSelecter1.ColumnMinusClicked += (sender, e) => columnSelecter1.ColumnMinus();
            columnSelecter1.Wheel += (sender, e) => { if (e.Delta > 0) columnSelecter1.ColumnMinus(); else columnSelecter1.ColumnAdd(); };
            columnSelecter1.ColumnChanged += (sender, e) => wallPanel.Invalidate();
            wallPanel.DragEnter += (sender, e) => e.Effect = e.Data.GetDataPresent(typeof(DevRX)) ? DragDropEffects.Copy : DragDropEffects.None;
            wallPanel.DragOver += (sender, e) => Hover(CellAt(new Point(e.X, e.Y)));
            wallPanel.DragLeave += (sender, e) => Hover(Point.Empty);
            wallPanel.DragDrop += (sender, e) => Place((DevRX)e.Data.GetData(typeof(DevRX)), CellAt(new Point(e.X, e.Y)));
            Controls.AddRange(new Control[] { columnSelecter1, rowSelecter1, wallPanel, flowPanel_decoders });
        }

        /// <summary>
        /// The cell (column, row), both from 1, under a point on the screen.
        /// </summary>
        Point CellAt(Point screen)
        {
            Point p = wallPanel.PointToClient(screen);
            int column = Math.Max(1, Math.Min(columnSelecter1.Colunm, p.X / (wallPanel.Width / columnSelecter1.Colunm) + 1));
            int row = Math.Max(1, Math.Min(rowSelecter1.Row, p.Y / (wallPanel.Height / rowSelecter1.Row) + 1));
            return new Point(column, row);
        }

        void Hover(Point cell)
        {
            wallPanel.HoverColumn = cell.X;
            wallPanel.HoverRow = cell.Y;
            wallPanel.Invalidate();
        }

        /// <summary>
        /// Puts the decoder in the cell; a decoder takes one cell only, so it leaves any other.
        /// </summary>
        public void Place(DevRX decoder, Point cell)
        {
            foreach (List<DevRX> row in WallList)
                for (int i = 0; i < row.Count; i++)
                    if (row[i].index == decoder.index)
                        row[i] = new DevRX();
            WallList[cell.Y - 1][cell.X - 1] = decoder;
            Hover(Point.Empty);
        }

        /// <summary>
        /// A tile per decoder, numbered from 1; the cells keep their decoders under the new numbers
        /// and drop decoders that are gone.
        /// </summary>
        public void ShowDecoders(List<IPHManager.DeviceInfo> decoders)
        {
            foreach (Control tile in flowPanel_decoders.Controls.Cast<Control>().ToArray())
                tile.Dispose();
            List<string> uuids = decoders.Select(dev => Program.CharArrayToString(dev.UUID)).ToList();
            for (int i = 0; i < decoders.Count; i++)
                flowPanel_decoders.Controls.Add(new DeviceVideoWallRX(decoders[i], i + 1));
            foreach (List<DevRX> row in WallList)
                for (int i = 0; i < row.Count; i++)
                    if (row[i].index != 0)
                    {
                        int index = uuids.IndexOf(Program.CharArrayToString(row[i].Dev.UUID)) + 1;
                        row[i] = index == 0 ? new DevRX() : new DevRX { Dev = decoders[index - 1], index = index };
                    }
            wallPanel.Invalidate();
        }
    }
}
