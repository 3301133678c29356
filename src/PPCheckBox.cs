/*
 * Draws a flat on/off switch: a pill-shaped track filled with one of two colors, and a round knob
 * that sits at the left when off and at the right when on. Clicking flips the state. Both a click
 * and a change made through Checked raise CheckedChanged and repaint, and the color properties
 * also repaint when set. Size changes keep the control at least as wide as it is tall, so the
 * track geometry stays valid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

namespace IPH400
{
    [Description("平面形式checkbox，可自定义颜色")]
    public partial class PPCheckBox : UserControl
    {
        Boolean check = false;
        public PPCheckBox()
        {
            InitializeComponent();
            // Replaces the designer's 66×27 size with a 50×25 default.
            this.Size = new Size(50, 25);
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        /// <summary>
        /// Setting the same value again still repaints but does not raise CheckedChanged.
        /// </summary>
        public Boolean Checked
        {

            get { return check; }
            set
            {

                bool old = check;
                check = value;
                if (old != check)
                    if (CheckedChanged != null)
                        CheckedChanged(this, new EventArgs());
                this.Invalidate();
            }

        }
        public event System.EventHandler CheckedChanged;


        Color checkedBaseColor = Color.DodgerBlue;
        [Description("正常背景色")]
        public Color CheckedBaseColor
        {
            get { return checkedBaseColor; }
            set { checkedBaseColor = value; this.Invalidate(); }
        }
        Color unCheckedBaseColor = Color.Gray;

        [Description("正常边框色")]
        public Color UnCheckedBaseColor
        {
            get { return unCheckedBaseColor; }
            set { unCheckedBaseColor = value; this.Invalidate(); }
        }
        Color buttonColor = Color.White;
        [Description("正常文字色")]
        public Color ButtonColor
        {
            get { return buttonColor; }
            set { buttonColor = value; this.Invalidate(); }
        }
        /// <summary>
        /// Geometry for a 50×25 control: the track is a 25×25 rectangle at x=12, capped by 25×24
        /// circles at x=0 and x=24. The 17×17 knob (height minus 8) sits at (4,4) when off or at
        /// (29,4) when on, leaving a 4-pixel margin inside the track.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                int width = this.Width;
                int height = this.Height;

                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;

                SolidBrush baseBrush = check ? new SolidBrush(checkedBaseColor) : new SolidBrush(unCheckedBaseColor);
                SolidBrush buttonBrush = new SolidBrush(buttonColor);

                g.FillRectangle(baseBrush, new Rectangle(new Point(height / 2, 0), new Size(width - height, height)));

                g.FillEllipse(baseBrush, new Rectangle(new Point(0, 0), new Size(height, height - 1)));

                g.FillEllipse(baseBrush, new Rectangle(new Point(width - height - 1, 0), new Size(height, height - 1)));

                if (Checked)
                {
                    g.FillEllipse(buttonBrush, new Rectangle(new Point(width - height + 4, 4), new Size(height - 8, height - 8)));
                }
                else
                {
                    g.FillEllipse(buttonBrush, new Rectangle(new Point(4, 4), new Size(height - 8, height - 8)));
                }

                baseBrush.Dispose();
                buttonBrush.Dispose();
            }
            catch { }
            // Runs after the switch is drawn, so Paint handlers draw on top of it.
            base.OnPaint(e);
        }
        protected override void OnClick(EventArgs e)
        {
            // Flips the field directly rather than through Checked, so the event is raised here on
            // every click.
            check = !check;
            if (CheckedChanged != null)
                CheckedChanged(this, new EventArgs());
            this.Invalidate();
            base.OnClick(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // Widening inside this handler raises SizeChanged again, and the second pass sees
            // width equal to height and stops. This keeps width - height from going negative in
            // OnPaint.
            if (this.Height > this.Width)
                this.Width = this.Height;
            base.OnSizeChanged(e);
        }

    }
}
