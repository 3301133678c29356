/*
 * Draws a pill-shaped button whose fill, border, text color and icon switch among regular, hover
 * and pressed sets as the mouse moves. Each set is kept in its own fields, and the mouse overrides
 * copy the right set into the current BaseColor, LineColor, TextColor and ico fields. OnPaint
 * reads only those current fields. Every property setter and every mouse override calls
 * Invalidate, so each change is repainted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/************************
***************描述***************

自定义按钮；

*************************************/

namespace IPH400
{
    public class PPButton : Button
    {
        // 字符偏移量
        int xoffset = 0;
        int yoffset = 0;
        
        // 当前的图标
        Image ico = null;
        /// <summary>
        /// Icons for each mouse state; any of them may be null, and a null current icon is simply
        /// not drawn.
        /// </summary>
        Image icoRegular = null;
        Image icoIn = null;
        Image icoDown = null;

        // 图标偏移量
        int xoffsetIco = 0;
        int yoffsetIco = 0;

        private IContainer components = null;

        // 正常状态下的颜色
        Color regularBaseColor = System.Drawing.Color.White;
        Color regularLineColor = System.Drawing.Color.DodgerBlue;
        Color regularTextColor = System.Drawing.Color.DodgerBlue;

        // 鼠标选中时的颜色
        Color mouseInBaseColor = System.Drawing.Color.DodgerBlue;
        Color mouseInLineColor = System.Drawing.Color.DodgerBlue;
        Color mouseInTextColor = System.Drawing.Color.White;
        
        // 鼠标按下时的颜色
        Color mouseDownBaseColor = System.Drawing.Color.DodgerBlue;
        Color mouseDownLineColor = System.Drawing.Color.DodgerBlue;
        Color mouseDownTextColor = System.Drawing.Color.White;

        // 当前显示的颜色
        Color BaseColor = System.Drawing.Color.White;
        Color LineColor = System.Drawing.Color.DodgerBlue;
        Color TextColor = System.Drawing.Color.DodgerBlue;

        int lineWidth = 1;              // 边框宽度
        int radius = 0;                 // 圆角半径
        Size icoSize = new Size(5, 5);  // 图标大小
        
        /// <summary>
        /// InitializeComponent must run here so the components container exists for Dispose.
        /// </summary>
        public PPButton()
        {
            InitializeComponent();
        }

        [Description("边框宽度,只能是奇数")]
        public int LineWidth
        {
            get { return lineWidth; }
            // Even values are bumped up by one, so 2 becomes 3 and 0 becomes 1, keeping the border
            // centred on whole pixels.
            set { lineWidth = value % 2 == 0 ? value + 1 : value; this.Invalidate(); }
        }

        [Description("字符串x方向偏移量，为正向右，为负向左")]
        public int Xoffset
        {
            get { return xoffset; }
            set { xoffset = value; this.Invalidate(); }
        }

        [Description("字符串y方向偏移量，为正向下，为负向上")]
        public int Yoffset
        {
            get { return yoffset; }
            set { yoffset = value; this.Invalidate(); }
        }

        [Description("正常背景色")]
        public Color RegularBaseColor
        {
            get { return regularBaseColor; }
            // Writes the current color as well, so a change made while the mouse is outside shows
            // at once.
            set { regularBaseColor = value; BaseColor = regularBaseColor; this.Invalidate(); }
        }

        [Description("正常边框色")]
        public Color RegularLineColor
        {
            get { return regularLineColor; }
            set { regularLineColor = value; LineColor = regularLineColor; this.Invalidate(); }
        }

        [Description("正常文字色")]
        public Color RegularTextColor
        {
            get { return regularTextColor; }
            set { regularTextColor = value; TextColor = regularTextColor; this.Invalidate(); }
        }

        [Description("鼠标选中背景色")]
        public Color MouseInBaseColor
        {
            // Stored only; it is copied into the current color when the mouse next enters or is
            // released.
            get { return mouseInBaseColor; }
            set { mouseInBaseColor = value; this.Invalidate(); }
        }

        [Description("鼠标选中边框色")]
        public Color MouseInLineColor
        {
            get { return mouseInLineColor; }
            set { mouseInLineColor = value; this.Invalidate(); }
        }

        [Description("鼠标选中字符色")]
        public Color MouseInTextColor
        {
            get { return mouseInTextColor; }
            set { mouseInTextColor = value; this.Invalidate(); }
        }

        [Description("鼠标按下背景色")]
        public Color MouseDownBaseColor
        {
            get { return mouseDownBaseColor; }
            set { mouseDownBaseColor = value; this.Invalidate(); }
        }

        [Description("鼠标按下边框色")]
        public Color MouseDownLineColor
        {
            get { return mouseDownLineColor; }
            set { mouseDownLineColor = value; this.Invalidate(); }
        }

        [Description("鼠标按下字符色")]
        public Color MouseDownTextColor
        {
            get { return mouseDownTextColor; }
            set { mouseDownTextColor = value; this.Invalidate(); }
        }

        [Description("圆角半径")]
        public int Radius
        {
            get { return radius; }
            set { radius = value; this.Invalidate(); }
        }

        public Image IcoRegular
        {
            get { return icoRegular; }
            // Also sets the icon currently shown, so the regular icon appears without waiting for
            // a mouse event.
            set { icoRegular = value; ico = icoRegular; this.Invalidate(); }
        }

        public Image IcoIn
        {
            get { return icoIn; }
            // Read only by OnMouseEnter and OnMouseUp, and by OnMouseDown when no pressed icon is
            // set.
            set { icoIn = value; this.Invalidate(); }
        }

        public Image IcoDown
        {
            get { return icoDown; }
            set { icoDown = value; this.Invalidate(); }
        }

        /// <summary>
        /// Width and height of the drawn icon, whatever the image's own size.
        /// </summary>
        public Size IcoSize
        {
            get { return icoSize; }
            set { icoSize = value; this.Invalidate(); }
        }

        /// <summary>
        /// The icon's top-left corner in client pixels, measured from the control's top-left and
        /// not from its centre.
        /// </summary>
        public int XoffsetIco
        {
            get { return xoffsetIco; }
            set { xoffsetIco = value; this.Invalidate(); }
        }

        public int YoffsetIco
        {
            get { return yoffsetIco; }
            set { yoffsetIco = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                int width = this.Width;
                int height = this.Height;

                // Rounds half the border width up: a width of 3 gives 2, and 1 gives 1.
                int halfLineWidth = (lineWidth % 2 == 0) ? (lineWidth / 2) : (lineWidth / 2 + 1);   // 边框的半宽

                Graphics gra = e.Graphics;
                // Clears to the control's BackColor so the corners outside the pill keep the
                // parent-facing color.
                gra.Clear(this.BackColor);

                gra.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;   // 抗锯齿

                Pen p = new Pen(LineColor, lineWidth);  // 画笔
                SolidBrush sbrBase = new SolidBrush(BaseColor); // 背景色刷
                SolidBrush sbrText = new SolidBrush(TextColor);

                // Fills the straight middle band, starting half the height in from the left and
                // spanning width minus height.
                gra.FillRectangle(sbrBase, new System.Drawing.Rectangle(new Point(height / 2, lineWidth), new Size(width - height, height)));
                // The two ellipses round off the left and right ends. Each is roughly height by
                // height, so the ends are semicircles of half the height.
                gra.FillEllipse(sbrBase, new System.Drawing.Rectangle(new Point(1, halfLineWidth), new Size(height - lineWidth, height - lineWidth - 1)));
                gra.FillEllipse(sbrBase, new System.Drawing.Rectangle(new Point(width - height - 1, halfLineWidth), new Size(height - lineWidth, height - lineWidth - 1)));

                // Top and bottom border lines run between the two end caps, inset by half the
                // border width so the pen stays inside the control.
                gra.DrawLine(p, new Point(height / 2 - 1, halfLineWidth), new Point(width - height / 2 + 1, halfLineWidth));
                gra.DrawLine(p, new Point(height / 2 - 1, height - halfLineWidth), new Point(width - height / 2 + 1, height - halfLineWidth));
                // The left arc runs from 90 to 270 degrees, giving the left half of a circle. The
                // next arc starts at 270 to draw the right half.
                gra.DrawArc(p, new System.Drawing.Rectangle(new Point(halfLineWidth, halfLineWidth), new Size(height - lineWidth - 1, height - lineWidth - 1)), 90, 180);
                gra.DrawArc(p, new System.Drawing.Rectangle(new Point(width - height, halfLineWidth), new Size(height - lineWidth - 1, height - lineWidth - 1)), 270, 180);

                // 计算文字宽度
                Size size = TextRenderer.MeasureText(this.Text, this.Font);

                // Example of the centring below: Width 100 and text width 40 give x = 50 - 20 + 2
                // = 32 before Xoffset is added. The y position uses Font.Height, not the measured
                // height.
                gra.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // 写字符串 + 2为右移补偿量
                gra.DrawString(this.Text, this.Font, sbrText, new PointF(
                    this.Width / 2 - size.Width / 2 + 2 + xoffset,
                    this.Height / 2 - this.Font.Height / 2 + yoffset));

                // 画Ico
                if (ico != null)
                {
                    // The icon is drawn after the text, so it paints over any text it overlaps.
                    gra.DrawImage(ico, new System.Drawing.Rectangle(
                        new Point(xoffsetIco, yoffsetIco),
                        icoSize
                        ));
                }

                // Disposed only when drawing gets this far. An exception earlier lands in the
                // empty catch and skips these calls.
                p.Dispose();
                sbrBase.Dispose();
                sbrText.Dispose();
            }
            catch { }
        }

        // 鼠标经过
        protected override void OnMouseEnter(EventArgs e)
        {
            // Hover set. The current icon becomes icoIn even if it is null, which hides the icon
            // while hovering.
            BaseColor = mouseInBaseColor;
            LineColor = mouseInLineColor;
            TextColor = mouseInTextColor;
            ico = icoIn;
            this.Invalidate();

            base.OnMouseEnter(e);
        }

        // 鼠标按下
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The pressed palette and icon show until the button is released; a button with no
            // pressed icon keeps its hover icon.
            BaseColor = mouseDownBaseColor;
            LineColor = mouseDownLineColor;
            TextColor = mouseDownTextColor;
            ico = icoDown ?? icoIn;
            this.Invalidate();

            base.OnMouseDown(e);
        }

        // 鼠标松开
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Back to the hover palette, as the pointer is still over the button.
            BaseColor = mouseInBaseColor;
            LineColor = mouseInLineColor;
            TextColor = mouseInTextColor;
            ico = icoIn;
            this.Invalidate();

            base.OnMouseUp(e);
        }

        // 鼠标离开
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving restores the regular set, whichever state came before.
            BaseColor = regularBaseColor;
            LineColor = regularLineColor;
            TextColor = regularTextColor;
            ico = icoRegular;
            this.Invalidate();

            base.OnMouseLeave(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the container made in InitializeComponent is released here. Icons assigned
            // through the properties are not disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
