/*
 * Draws the video wall layout: a grid whose row and column counts come from the parent form's
 * RowSelecter and ColumnSelecter, an optional highlighted hover cell, and a "Display n" label for
 * each nonzero entry in the parent's WallList. The parent is captured at load. Each paint composes
 * everything into an off-screen bitmap and then copies it to the control in one call. HoverRow and
 * HoverColumn only store values, so the highlight changes on the next paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IPH400.Controls
{
    public partial class WallPanel : UserControl
    {
        #region 字段
        VideoWallModelForm parentForm;
        int hoverRow;
        int hoverColumn;
        #endregion

        public WallPanel()
        {
            InitializeComponent();
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x02000000;//解决透明度问题
                return createParams;
            }
        }
        private void WallPanel_Load(object sender, EventArgs e)
        {
            try
            {
                // If the parent is not a VideoWallModelForm, the cast throws and the exception is
                // swallowed, so parentForm stays null and every paint returns before drawing.
                parentForm = (VideoWallModelForm)this.Parent;
            }
            catch { }
        }

        private void panel_wall_Paint(object sender, PaintEventArgs e)
        {
            if (parentForm == null) return;
            Graphics g = this.CreateGraphics();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Pen pen = new Pen(Color.FromArgb(51, 51, 51), 1F);
            SolidBrush brush = new SolidBrush(Color.FromArgb(51, 51, 51));
            Font font = new Font("Aller", 10f);
            g.Clear(this.BackColor);
            Bitmap bit = new Bitmap(this.Width, this.Height);
            Graphics gp = Graphics.FromImage(bit);
            gp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            gp.Clear(this.BackColor);
            // Row and column are read from the selectors on every paint, so a selector change
            // shows once this control repaints.
            PaintRowColumn(parentForm.rowSelecter1.Row, parentForm.columnSelecter1.Colunm, gp, pen, brush, font);
            g.DrawImage(bit, 0, 0);
            pen.Dispose(); brush.Dispose(); font.Dispose();
            g.Dispose(); bit.Dispose(); gp.Dispose();
        }
        private void PaintRowColumn(int row, int column, Graphics g, Pen pen, SolidBrush brush, Font font)
        {
            int width = this.Width;
            int height = this.Height;
            // Cell sizes use integer division: width 301 with 3 columns gives PerWidth 100, grid
            // lines at 100 and 200, and a last column 101 wide.
            int PerWidth = width / column;
            int PerHeight = height / row;
            // A hover cell is drawn only when both values are nonzero; 0 in either means no hover
            // cell.
            if (HoverRow != 0 && HoverColumn != 0)//绘制被hover区域
            {
                // The last row absorbs the division remainder. With height 302 and 5 rows,
                // PerHeight is 60 and row 5 is 302 - 240 = 62 tall.
                Rectangle rec = new Rectangle((HoverColumn - 1) * PerWidth, (HoverRow - 1) * PerHeight, PerWidth, HoverRow == row ? height - (row - 1) * PerHeight : PerHeight);
                SolidBrush brushB = new SolidBrush(Color.FromArgb(180, Color.DodgerBlue));
                g.FillRectangle(brushB, rec);
                brushB.Dispose();
            }
            // Only the outer list's count is checked. Every entry is then read at [i - 1][j - 1]
            // across all 25 cells, not only the current row-by-column area, and an index of 0
            // means no display there.
            if (parentForm.WallList != null && parentForm.WallList.Count == 5)
            {
                for (int i = 1; i <= 5; i++)
                {
                    for (int j = 1; j <= 5; j++)
                    {
                        if (parentForm.WallList[i - 1][j - 1].index != 0)
                        {
                            // Cells beyond the current grid fall past the panel edge: with 2
                            // columns and width 300, column 3 starts at x = 300 and is clipped off
                            // the bitmap.
                            Rectangle recA = new Rectangle((j - 1) * PerWidth, (i - 1) * PerHeight, PerWidth, PerHeight);
                            string text = "Display " + parentForm.WallList[i - 1][j - 1].index.ToString();
                            SizeF sizeF = g.MeasureString(text, font);
                            g.DrawString(text, font, brush, recA.X + (recA.Width - sizeF.Width) / 2, recA.Y + (recA.Height - sizeF.Height) / 2);
                        }
                    }
                }
            }
            //绘制横线
            for (int i = 1; i < row; i++)
            {
                Point point1 = new Point(0, i * PerHeight);
                Point point2 = new Point(width, i * PerHeight);
                g.DrawLine(pen, point1, point2);
            }
            //绘制竖线
            for (int i = 1; i < column; i++)
            {
                Point point1 = new Point(i * PerWidth, 0);
                Point point2 = new Point(i * PerWidth, height);
                g.DrawLine(pen, point1, point2);
            }
            //绘制外部边线
            g.DrawLine(pen, 0, 0, width - 1, 0);
            g.DrawLine(pen, width - 1, 0, width - 1, height - 1);
            g.DrawLine(pen, 0, height - 1, width - 1, height - 1);
            g.DrawLine(pen, 0, 0, 0, height - 1);
        }

        [Description("选中的行，未选中为0")]
        public int HoverRow
        {
            get
            {
                return hoverRow;
            }

            set
            {
                hoverRow = value;
            }
        }
        [Description("选中的列，未选中为0")]
        public int HoverColumn
        {
            get
            {
                return hoverColumn;
            }

            set
            {
                hoverColumn = value;
            }
        }
    }
}
