/*
 * A vertical picker for a row count from 1 to 5: a strip of labels slides inside a 150-pixel
 * window made of three 50-pixel slots, with the current row in the middle slot. Once a move
 * settles, the strip's Y offset is -50 * (row - 1), and painting reads that offset back to pick
 * the label to highlight. Clicking the top or bottom slot only raises RowMinusClicked or
 * RowAddClicked. The row itself changes only through RowAdd, RowMinus, SetRow or SetRowM, and each
 * of them raises RowChanged when it does.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PPSkin;

namespace IPH400.Controls
{
    public partial class RowSelecter : UserControl
    {
        #region 属性
        public int Row
        {
            get { return row; }
        }
        #endregion
        #region 字段
        /// <summary>
        /// Starts at 2 to match the strip's designer offset of -50, which puts label 2 in the
        /// middle slot.
        /// </summary>
        int row = 2;
        Animation anim;
        #endregion
        public RowSelecter()
        {
            InitializeComponent();
            anim = new Animation(panel_rows);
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
        protected override void OnResize(EventArgs e)
        {
            // Any resize is forced back to 65 wide and three 50-pixel slots high, the heights that
            // the click regions in panel_rows_MouseClick assume.
            Width = 50 + 15;
            Height = 50 * 3;
        }

        private void panel_rows_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = panel_rows.CreateGraphics();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font font = new Font(Program.Security.MyFontFamilyName, 12F);
            Bitmap bit = new Bitmap(panel_rows.Width, 50);
            Graphics gp = Graphics.FromImage(bit);
            int indexNow = 0;
            // Reads the highlighted label back from the offset; for example, Y = -100 gives 3.
            // Offsets in the middle of an animation match no case and leave indexNow at 0, so
            // nothing is highlighted.
            switch (panel_rows.Location.Y)
            {
                case -50 * 4:
                    indexNow = 5;
                    break;
                case -50 * 3:
                    indexNow = 4;
                    break;
                case -50 * 2:
                    indexNow = 3;
                    break;
                case -50 * 1:
                    indexNow = 2;
                    break;
                case 0:
                    indexNow = 1;
                    break;
                default:
                    break;
            }
            SolidBrush brush = new SolidBrush(Color.FromArgb(151, 151, 151));
            for (int i = 1; i <= 5; i++)
            {
                // The previous label's brush is released before the next one is made.
                brush.Dispose();
                if (indexNow == i)
                {
                    brush = new SolidBrush(Color.DodgerBlue);
                }
                else
                {
                    brush = new SolidBrush(Color.FromArgb(151, 151, 151));
                }
                string txt = i.ToString() + (Program.Security.language == "zh-Hant" ? " 行" : " row");
                Size sizeF = TextRenderer.MeasureText(txt, font);
                gp.Clear(panel_rows.BackColor);
                gp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gp.DrawString(txt, font, brush, new Point((bit.Width - sizeF.Width) / 2, (bit.Height - sizeF.Height) / 2));
                // Label i sits at i * 50 on the 350-high strip and shows at 50 * (i - row + 1) in
                // the control, so the current row fills the middle slot. The blank bands at 0 and
                // 300 are what show beside rows 1 and 5.
                g.DrawImage(bit, 0, i * 50);
            }
            brush.Dispose();
            gp.Dispose();
            bit.Dispose();
            font.Dispose();
            g.Dispose();
        }
        public event EventHandler RowChanged;
        /// <summary>
        /// 通过加减号更改行号
        /// </summary>
        public void RowAdd()
        {
            // Steps only from rows 1 to 4; at 5 nothing moves and no event fires. Example: from 4
            // the row becomes 5 and the strip slides to -200.
            if (row < 5 && row >= 1)
            {
                row += 1;
                anim.MoveControlY(-50 * (row - 1), 200);
                RowChanged?.Invoke(this, new EventArgs());
            }
        }
        public void RowMinus()
        {
            // Steps down only from rows 2 to 5; at 1 nothing moves and no event fires.
            if (row > 1 && row <= 5)
            {
                row -= 1;
                anim.MoveControlY(-50 * (row - 1), 200);
                RowChanged?.Invoke(this, new EventArgs());
            }
        }
        public event EventHandler RowAddClicked;
        public event EventHandler RowMinusClicked;
        /// <summary>
        /// 直接设置行号,无动画
        /// </summary>
        /// <param name="r"></param>
        [Description("直接设置row，无动画")]
        public void SetRow(int r)
        {
            // Out-of-range values are ignored without an event; a value equal to the current row
            // still raises RowChanged.
            if (r < 1 || r > 5) return;
            row = r;
            // Jumps to the final offset without animation, so the next paint already finds a
            // matching case.
            panel_rows.Location = new Point(0, -50 * (row - 1));
            RowChanged?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// 设置行号,有动画
        /// </summary>
        /// <param name="r"></param>
        [Description("设置row，有动画")]
        public void SetRowM(int r)
        {
            if (r < 1 || r > 5) return;
            row = r;
            anim.MoveControlY(-50 * (row - 1), 200);
            RowChanged?.Invoke(this, new EventArgs());
        }

        private void panel_rows_MouseClick(object sender, MouseEventArgs e)
        {
            int y = e.Y;
            if (panel_rows.Location.Y <= 0)
            {
                // y plus the offset gives the click height in control coordinates. The top slot
                // (strictly between 0 and 50) asks for minus and the bottom slot (100 to 150) asks
                // for add; the middle slot and the exact boundaries raise nothing, and the row
                // stays unchanged.
                if (y + panel_rows.Location.Y > 0 && y + panel_rows.Location.Y < 50)
                {
                    RowMinusClicked?.Invoke(this, new EventArgs());
                }
                else if (y + panel_rows.Location.Y > 100 && y + panel_rows.Location.Y < 150)
                {
                    RowAddClicked?.Invoke(this, new EventArgs());
                }
            }
        }
        public event MouseEventHandler Wheel;
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Passes each wheel message on to Wheel subscribers with its original arguments.
            Wheel?.Invoke(this, e);
        }
    }
}
