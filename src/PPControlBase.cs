using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PPSkin
{
    /// <summary>
    /// Container that paints a rounded box: filled with BaseColor and outlined in BorderColor.
    /// A control placed in it is laid out inside the border with the same fill behind it.
    /// </summary>
    public class PPControlBase : UserControl
    {
        Color baseColor = Color.White;
        Color borderColor = Color.DodgerBlue;
        int radius = 10;
        protected float borderWidth = 1F;
        protected bool showBorder = true;
        Control inner;

        public PPControlBase()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; OnBaseColorChanged(); Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Size of the square each corner arc is drawn in, as IPH400.Program.GetRoundedRectPath takes it.
        /// </summary>
        public int Radius
        {
            get { return radius; }
            set { radius = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>
        /// The control laid inside the box: it takes the fill colour and the focus.
        /// </summary>
        protected Control Inner
        {
            get { return inner; }
            set { inner = value; inner.BackColor = baseColor; Controls.Add(inner); }
        }

        protected virtual void OnBaseColorChanged()
        {
            if (inner != null)
                inner.BackColor = baseColor;
        }

        /// <summary>
        /// The control laid inside the box takes the text colour too.
        /// </summary>
        protected override void OnForeColorChanged(System.EventArgs e)
        {
            base.OnForeColorChanged(e);
            if (inner != null)
                inner.ForeColor = ForeColor;
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            if (inner != null)
                inner.Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(BackColor);
            int inset = (int)System.Math.Ceiling(borderWidth / 2);
            Rectangle rect = new Rectangle(inset, inset, Width - 2 * inset - 1, Height - 2 * inset - 1);
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (GraphicsPath path = IPH400.Program.GetRoundedRectPath(rect, System.Math.Max(1, System.Math.Min(radius, System.Math.Min(rect.Width, rect.Height)))))
            using (SolidBrush brush = new SolidBrush(baseColor))
            using (Pen pen = new Pen(borderColor, borderWidth))
            {
                g.FillPath(brush, path);
                if (showBorder && borderWidth > 0)
                    g.DrawPath(pen, path);
            }
        }
    }
}
