/*
 * Paints every part of a data grid by hand. The top-left corner shows the fixed label "Num.",
 * column headers show their header value, row headers show the one-based row number, and body
 * cells show their value as text. Headers use a two-part vertical gradient built from the
 * inherited title colors. Selected row headers and body cells use a gradient from
 * ColumnSelectBackColorBegin to the inherited selection color, and unselected ones get a flat fill
 * of the default cell color. TextAlignColumn positions the corner and column header text, and
 * TextAlign positions row header and body text. Setting either property, or the selection start
 * color, invalidates the control so the next paint uses the new value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// The base grid's own line numbering is switched off and hidden, because the row header branch
    /// of OnCellPainting draws the row numbers itself.
    /// </summary>
    public class PPSkinDataGridView : CCWin.SkinControl.SkinDataGridView
    {
        #region 文字对齐方式
        /// <summary>
        /// 文字对齐方式
        /// </summary>
        private textAlign textalign;
        /// <summary>
        /// 标题栏对齐方式
        /// </summary>
        private textAlign textaligncolumn = textAlign.Center;
        #endregion

        #region 主体选中部分渐进色起始色
        /// <summary>
        /// 主体选中部分渐进色起始色
        /// </summary>
        private Color ColumnSelectBackColorbegin = Color.White;
        #endregion

        public PPSkinDataGridView()
        {
            InitializeComponent();
            // This goes through the hiding LineNumber property below, whose setter forces the base
            // flag to false whatever value is passed.
            LineNumber = false;
        }

        #region 文字对齐方向
        /// <summary>
        /// 文字对齐方向
        /// </summary>
        [Description("文字对齐方向")]
        public textAlign TextAlign
        {
            get { return this.textalign; }
            set
            {
                this.textalign = value;
                // Invalidate schedules a repaint, so row headers and body cells are redrawn with
                // the new alignment.
                this.Invalidate();
            }
        }
        #endregion

        #region 标题栏文字对齐方式
        /// <summary>
        /// 标题栏文字对齐方式
        /// </summary>
        [Description("标题栏文字对齐方向")]
        public textAlign TextAlignColumn
        {
            get { return this.textaligncolumn; }
            set
            {
                this.textaligncolumn = value;
                // Only the top-left corner and the column headers read this value, so only they
                // change on the repaint.
                this.Invalidate();
            }
        }
        #endregion

        #region 是否显示行编号
        /// <summary>
        /// 是否显示行编号
        /// </summary>

        [System.ComponentModel.Browsable(false)]
        new public bool LineNumber
        {
            // The getter always reports false, and the setter ignores its value and keeps the base
            // flag off. Browsable(false) keeps the property out of the designer's property grid.
            get { return false; }
            set { base.LineNumber = false; }
        }
        #endregion

        #region 主体选中渐进色起始色
        /// <summary>
        /// 主体选中渐进色起始色
        /// </summary>
        [Description("主体选中渐进色起始色")]
        public Color ColumnSelectBackColorBegin
        {
            get { return ColumnSelectBackColorbegin; }

            set
            {
                ColumnSelectBackColorbegin = value;
                // The repaint matters only for selected cells and row headers, which are the only
                // ones that use this color.
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Base handlers run first, then the cell is classified by its indices: -1 for both is the
        /// top-left corner, row -1 alone is a column header, column -1 alone is a row header, and
        /// anything else is a body cell. Every branch sets e.Handled, so the grid's default
        /// painting does not draw over the custom drawing.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            try
            {
                #region 绘制左上角
                if (e.ColumnIndex == -1 && e.RowIndex == -1)
                {
                    Rectangle r = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    // r1 is the lower half of the cell. For a cell at Y=0 with Height=23, r1
                    // starts at Y=11 and is 12 high, so an odd height gives the extra pixel to the
                    // lower half.
                    Rectangle r1 = new Rectangle(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height / 2, e.CellBounds.Width, e.CellBounds.Height - e.CellBounds.Height / 2);

                    // The whole cell is filled top to bottom from TitleBackColorBegin to
                    // TitleBackColorEnd. The lower half is then repainted from End back to Begin,
                    // so the two halves run in opposite directions.
                    LinearGradientBrush b = new LinearGradientBrush(r, base.TitleBackColorBegin, base.TitleBackColorEnd, LinearGradientMode.Vertical);
                    LinearGradientBrush b1 = new LinearGradientBrush(r1, base.TitleBackColorEnd, base.TitleBackColorBegin, LinearGradientMode.Vertical);

                    e.Graphics.FillRectangle(b, r);
                    e.Graphics.FillRectangle(b1, r1);

                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // The label is measured only to work out its horizontal offset and to center
                    // it vertically.
                    Size size = TextRenderer.MeasureText("Num.", this.Font);

                    float x = 0f;
                    switch (textaligncolumn)
                    {
                        case textAlign.Left:
                            x = 0;
                            break;
                        case textAlign.Center:
                            // This is integer division before the result is stored in the float. A
                            // 60-pixel cell with 35-pixel text gives (60-35)/2 = 12. Text wider
                            // than the cell gives a negative offset, so it starts left of the cell
                            // edge.
                            x = (e.CellBounds.Width - size.Width) / 2;
                            break;
                        case textAlign.Right:
                            x = e.CellBounds.Width - size.Width;
                            break;
                    }
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                        e.Graphics.DrawString("Num.", this.Font, brush, e.CellBounds.X + x, e.CellBounds.Y + (e.CellBounds.Height - size.Height) / 2);
                    Rectangle rect = e.CellBounds;
                    // DrawRectangle covers Width+1 pixels, so shifting the rectangle by one pixel
                    // up and left puts the right and bottom lines on the cell's last pixel. For
                    // X=10 and Width=50, the outline spans x=9 to x=59.
                    rect.Offset(new Point(-1, -1));
                    using (Pen pen = new Pen(base.GridColor, 1))
                        e.Graphics.DrawRectangle(pen, rect);
                    // Of the four branches, only the top-left corner also asks the grid to paint
                    // the cell's content part over the custom drawing.
                    e.PaintContent(e.CellBounds);
                    e.Handled = true;
                    b.Dispose();
                    b1.Dispose();
                }
                #endregion
                #region 绘制列标题
                else if (e.RowIndex == -1)
                {
                    Rectangle r = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    Rectangle r1 = new Rectangle(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height / 2, e.CellBounds.Width, e.CellBounds.Height - e.CellBounds.Height / 2);

                    LinearGradientBrush b = new LinearGradientBrush(r, base.TitleBackColorBegin, base.TitleBackColorEnd, LinearGradientMode.Vertical);
                    LinearGradientBrush b1 = new LinearGradientBrush(r1, base.TitleBackColorEnd, base.TitleBackColorBegin, LinearGradientMode.Vertical);

                    e.Graphics.FillRectangle(b, r);
                    e.Graphics.FillRectangle(b1, r1);

                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // The header value is cast straight to string, so a non-string header value
                    // throws here, before anything after the two gradient fills is drawn.
                    Size size = TextRenderer.MeasureText((string)e.Value, this.Font);

                    float x = 0f;
                    // Column headers follow TextAlignColumn, the same setting as the corner, not
                    // the TextAlign setting used for row headers and body cells.
                    switch (textaligncolumn)
                    {
                        case textAlign.Left:
                            x = 0;
                            break;
                        case textAlign.Center:
                            x = (e.CellBounds.Width - size.Width) / 2;
                            break;
                        case textAlign.Right:
                            x = e.CellBounds.Width - size.Width;
                            break;
                    }
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                        e.Graphics.DrawString((string)e.Value, this.Font, brush, e.CellBounds.X + x, e.CellBounds.Y + (e.CellBounds.Height - size.Height) / 2);
                    Rectangle rect = e.CellBounds;
                    rect.Offset(new Point(-1, -1));
                    using (Pen pen = new Pen(base.GridColor, 1))
                        e.Graphics.DrawRectangle(pen, rect);
                    e.Handled = true;
                    b.Dispose();
                    b1.Dispose();
                }
                #endregion
                #region 绘制行头
                else if (e.ColumnIndex == -1)
                {
                    // The Selected flag is tested bitwise, because State can combine several
                    // element states at once.
                    if ((e.State & DataGridViewElementStates.Selected) != 0)
                    {
                        Rectangle r = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                        Rectangle r1 = new Rectangle(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height / 2, e.CellBounds.Width, e.CellBounds.Height - e.CellBounds.Height / 2);
                        // The selection gradient runs from the start color held in this class to
                        // the inherited ColumnSelectBackColor, and the lower half again runs in
                        // reverse.
                        LinearGradientBrush b = new LinearGradientBrush(r, ColumnSelectBackColorbegin, base.ColumnSelectBackColor, LinearGradientMode.Vertical);
                        LinearGradientBrush b1 = new LinearGradientBrush(r1, base.ColumnSelectBackColor, ColumnSelectBackColorbegin, LinearGradientMode.Vertical);
                        e.Graphics.FillRectangle(b, r);
                        e.Graphics.FillRectangle(b1, r1);
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                        // Row indices start at 0, so the first row shows "1" and row 9 shows "10".
                        string text = (e.RowIndex + 1).ToString();
                        Size size = TextRenderer.MeasureText(text, this.Font);
                        float x = 0f;

                        switch (textalign)
                        {
                            case textAlign.Left:
                                x = 0;
                                break;
                            case textAlign.Center:
                                x = (e.CellBounds.Width - size.Width) / 2;
                                break;
                            case textAlign.Right:
                                x = e.CellBounds.Width - size.Width;
                                break;
                        }
                        using (SolidBrush brush = new SolidBrush(this.ForeColor))
                            e.Graphics.DrawString(text, this.Font, brush, e.CellBounds.X + x, e.CellBounds.Y + (e.CellBounds.Height - size.Height) / 2);
                        Rectangle rect = e.CellBounds;
                        rect.Offset(new Point(-1, -1));
                        using (Pen pen = new Pen(base.GridColor, 1))
                            e.Graphics.DrawRectangle(pen, rect);
                        e.Handled = true;
                        b.Dispose();
                        b1.Dispose();
                    }
                    else
                    {
                        // Unselected row headers get a flat fill in the same color as unselected
                        // body cells, so they do not stand out from the data.
                        SolidBrush b1 = new SolidBrush(base.DefaultCellBackColor);
                        e.Graphics.FillRectangle(b1, e.CellBounds);
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        string text = (e.RowIndex + 1).ToString();
                        Size size = TextRenderer.MeasureText(text, this.Font);

                        float x = 0F;
                        switch (textalign)
                        {
                            case textAlign.Left:
                                x = 0;
                                break;
                            case textAlign.Center:
                                x = (e.CellBounds.Width - size.Width) / 2;
                                break;
                            case textAlign.Right:
                                x = e.CellBounds.Width - size.Width;
                                break;
                        }
                        using (SolidBrush brush = new SolidBrush(this.ForeColor))
                            e.Graphics.DrawString(text, this.Font, brush, e.CellBounds.X + x, e.CellBounds.Y + (e.CellBounds.Height - size.Height) / 2);
                        Rectangle rect = e.CellBounds;
                        rect.Offset(new Point(-1, -1));
                        using (Pen pen = new Pen(base.GridColor, 1))
                            e.Graphics.DrawRectangle(pen, rect);
                        e.Handled = true;
                        b1.Dispose();
                    }
                }
                #endregion
                #region 绘制主体
                else
                {
                    // Body cells skip measuring the text. Instead they draw into the whole cell
                    // rectangle and let a StringFormat handle alignment and trimming.
                    if ((e.State & DataGridViewElementStates.Selected) != 0)
                    {
                        Rectangle r = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                        Rectangle r1 = new Rectangle(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height / 2, e.CellBounds.Width, e.CellBounds.Height - e.CellBounds.Height / 2);
                        LinearGradientBrush b = new LinearGradientBrush(r, ColumnSelectBackColorbegin, base.ColumnSelectBackColor, LinearGradientMode.Vertical);
                        LinearGradientBrush b1 = new LinearGradientBrush(r1, base.ColumnSelectBackColor, ColumnSelectBackColorbegin, LinearGradientMode.Vertical);
                        e.Graphics.FillRectangle(b, r);
                        e.Graphics.FillRectangle(b1, r1);
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        // Any value, null included, is drawn as its text.
                        string text = System.Convert.ToString(e.Value);
                        StringFormat drawFormat = new StringFormat();
                        // LineAlignment centers the text vertically. LineLimit draws only lines
                        // that fit completely, and EllipsisCharacter ends cut-off text with "…".
                        drawFormat.LineAlignment = StringAlignment.Center;
                        drawFormat.FormatFlags = StringFormatFlags.LineLimit;
                        drawFormat.Trimming = StringTrimming.EllipsisCharacter;

                        // Left, Center and Right map to Near, Center and Far, so the text is
                        // placed inside CellBounds without any manual offset.
                        switch (textalign)
                        {
                            case textAlign.Left:
                                drawFormat.Alignment = StringAlignment.Near;
                                break;
                            case textAlign.Center:
                                drawFormat.Alignment = StringAlignment.Center;
                                break;
                            case textAlign.Right:
                                drawFormat.Alignment = StringAlignment.Far;
                                break;
                        }
                        Brush brush = new SolidBrush(this.ForeColor);
                        // Passing CellBounds as the layout rectangle is what makes the trimming
                        // and alignment above work, because text is clipped to the cell.
                        e.Graphics.DrawString(text, this.Font, brush, e.CellBounds, drawFormat);
                        brush.Dispose();
                        drawFormat.Dispose();
                        Rectangle rect = e.CellBounds;
                        rect.Offset(new Point(-1, -1));
                        using (Pen pen = new Pen(base.GridColor, 1))
                            e.Graphics.DrawRectangle(pen, rect);
                        e.Handled = true;
                        b.Dispose();
                        b1.Dispose();
                    }
                    else
                    {
                        // The unselected body branch repeats the selected one, except that it uses
                        // a single flat fill of DefaultCellBackColor instead of the two gradients.
                        SolidBrush b1 = new SolidBrush(base.DefaultCellBackColor);
                        e.Graphics.FillRectangle(b1, e.CellBounds);
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        string text = System.Convert.ToString(e.Value);
                        StringFormat drawFormat = new StringFormat();
                        drawFormat.LineAlignment = StringAlignment.Center;
                        drawFormat.FormatFlags = StringFormatFlags.LineLimit;
                        drawFormat.Trimming = StringTrimming.EllipsisCharacter;
                        switch (textalign)
                        {
                            case textAlign.Left:
                                drawFormat.Alignment = StringAlignment.Near;
                                break;
                            case textAlign.Center:
                                drawFormat.Alignment = StringAlignment.Center;
                                break;
                            case textAlign.Right:
                                drawFormat.Alignment = StringAlignment.Far;
                                break;
                        }
                        Brush brush = new SolidBrush(this.ForeColor);
                        e.Graphics.DrawString(text, this.Font, brush, e.CellBounds, drawFormat);
                        brush.Dispose();
                        drawFormat.Dispose();
                        Rectangle rect = e.CellBounds;
                        rect.Offset(new Point(-1, -1));
                        using (Pen pen = new Pen(base.GridColor, 1))
                            e.Graphics.DrawRectangle(pen, rect);
                        e.Handled = true;
                        b1.Dispose();
                    }
                }
                #endregion
            }
            catch
            {

            }
        }
        /// <summary>
        /// Left is the first member, so it is the value of the textalign field until TextAlign is
        /// set. A value outside the three matches no switch case, which leaves x at 0 or the
        /// alignment at its default Near.
        /// </summary>
        public enum textAlign
        {
            Left, Center, Right
        }

        #region Windows 窗体设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            // The components container is created in InitializeComponent and is disposed only on
            // an explicit Dispose, before the base grid releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
