/*
 * A horizontal picker for a column count from 1 to 5: a strip of labels slides inside a 288-pixel
 * window made of three 96-pixel slots, with the current count in the middle slot. Once a move
 * settles, the strip's X offset is -96 * (column - 1), and painting reads that offset back to pick
 * the label to highlight. Clicking a side slot only raises ColumnMinusClicked or ColumnAddClicked.
 * The count itself changes only through ColumnAdd, ColumnMinus, SetColumn or SetColumnM, and each
 * of them raises ColumnChanged when it does.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PPSkin;
namespace IPH400.Controls
{
    public partial class ColumnSelecter : UserControl
    {
        #region 属性
        public int Colunm
        {
            get { return column; }
        }

        #endregion
        #region 字段
        /// <summary>
        /// Starts at 2 to match the strip's designer offset of -96, which puts label 2 in the
        /// middle slot.
        /// </summary>
        int column = 2;
        Animation anim;
        #endregion
        public ColumnSelecter()
        {
            InitializeComponent();
            anim = new Animation(panel_columns);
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
            // Any resize is forced back to three 96-pixel slots by 34, the width that the click
            // regions in panel_columns_MouseClick assume.
            Width = 96 * 3;
            Height = 34;
        }

        private void panel_columns_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = panel_columns.CreateGraphics();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font font = new Font(Program.Security.MyFontFamilyName, 12F);
            Bitmap bit = new Bitmap(96, panel_columns.Height);
            Graphics gp = Graphics.FromImage(bit);
            int indexNow = 0;
            SolidBrush brush;
            // Maps the strip offset back to the label to highlight; for example, X = -192 gives 3.
            // Offsets in the middle of an animation match no case, so indexNow stays 0 and no
            // label is blue.
            switch (panel_columns.Location.X)
            {
                case -96 * 4:
                    indexNow = 5;
                    break;
                case -96 * 3:
                    indexNow = 4;
                    break;
                case -96 * 2:
                    indexNow = 3;
                    break;
                case -96 * 1:
                    indexNow = 2;
                    break;
                case 0:
                    indexNow = 1;
                    break;
                default:
                    break;
            }
            brush = new SolidBrush(Color.FromArgb(151, 151, 151));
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
                string txt = i.ToString() + (Program.Security.language == "zh-Hant" ? " 列" : " column");
                Size sizeF = TextRenderer.MeasureText(txt, font);
                gp.Clear(panel_columns.BackColor);
                gp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gp.DrawString(txt, font, brush, new Point((bit.Width - sizeF.Width) / 2, (bit.Height - sizeF.Height) / 2));
                // Label i sits at i * 96 on the strip, so it shows at 96 * (i - column + 1) in the
                // control, which puts label column at 96, the middle slot. The strip is 672 wide,
                // so the blank bands at 0 and 576 are what show beside label 1 and label 5.
                g.DrawImage(bit, i * 96, 0);
            }
            brush.Dispose();
            gp.Dispose();
            bit.Dispose();
            font.Dispose();
            g.Dispose();

        }
        public event EventHandler ColumnChanged;
        public void ColumnAdd()
        {
            // Stops at 5; at the limit nothing moves and no event fires. Example: from 2 the
            // column becomes 3 and the strip slides to -192.
            if (column < 5)
            {
                column += 1;
                anim.MoveControlX(-96 * (column - 1), 200);
                ColumnChanged?.Invoke(this, new EventArgs());
            }
        }
        public void ColumnMinus()
        {
            if (column > 1)
            {
                column -= 1;
                anim.MoveControlX(-96 * (column - 1), 200);
                ColumnChanged?.Invoke(this, new EventArgs());
            }
        }
        /// <summary>
        /// 通过加减号更改列号
        /// </summary>

        public event EventHandler ColumnAddClicked;
        public event EventHandler ColumnMinusClicked;
        /// <summary>
        /// 直接设置列号,无动画
        /// </summary>
        /// <param name="c"></param>
        public void SetColumn(int c)
        {
            // Out-of-range values are dropped without an event; an in-range value raises
            // ColumnChanged even when it equals the current column.
            if (c < 1 || c > 5) return;
            column = c;
            // Jumps straight to the final offset, so the next paint already highlights the new
            // label.
            panel_columns.Location = new Point(-96 * (column - 1), 0);
            ColumnChanged?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// 设置列号,有动画
        /// </summary>
        /// <param name="c"></param>
        public void SetColumnM(int c)
        {
            if (c < 1 || c > 5) return;
            column = c;
            anim.MoveControlX(-96 * (column - 1), 200);
            ColumnChanged?.Invoke(this, new EventArgs());
        }

        private void panel_columns_MouseClick(object sender, MouseEventArgs e)
        {
            int x = e.X;
            if (panel_columns.Location.X <= 0)
            {
                // x plus the strip offset gives the click position in the control's own
                // coordinates. The left slot (strictly between 0 and 96) asks for minus and the
                // right slot (192 to 288) asks for add; the middle slot and the exact boundaries
                // raise nothing, and the column stays unchanged either way.
                if (x + panel_columns.Location.X > 0 && x + panel_columns.Location.X < 96)
                {
                    ColumnMinusClicked?.Invoke(this, new EventArgs());
                }
                else if (x + panel_columns.Location.X > 192 && x + panel_columns.Location.X < 288)
                {
                    ColumnAddClicked?.Invoke(this, new EventArgs());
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
