/*
 * Shows a fixed-size thumbnail: a list of rectangles, given as percentages, is scaled onto a 48×27
 * drawing panel and outlined in the current pen colour, with a remark shown below in a read-only
 * text box. Double-clicking the drawing with the left button makes this control the checked one
 * among its sibling PPSamplePanels, turning the outline and text blue. Double-clicking the text
 * box, when allowed, enters or cancels editing, and Enter commits the text and raises
 * RemarkModify.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace IPH400
{
    public partial class PPSamplePanel : UserControl
    {
        /// <summary>
        /// Backing field for Checked; the setter is what keeps the colours and the sibling
        /// exclusivity in step with it.
        /// </summary>
        bool check = false;
        public event EventHandler CheckedChanged;
        Color penColor = System.Drawing.ColorTranslator.FromHtml("#333333");
        /// <summary>
        /// 手动修改了备注事件
        /// </summary>
        [System.ComponentModel.Description("手动修改了备注事件")]
        public event EventHandler RemarkModify;
        /// <summary>
        /// Every element must be a PointInfo, because the paint handler casts each item to that
        /// struct.
        /// </summary>
        ArrayList info = new ArrayList();
        string remark = "";
        string sectionName = "";
        bool canChangeRemark = true;
        public PPSamplePanel()
        {
            InitializeComponent();
            textBox1.BackColor = Color.White;
        }

        public Color PenColor
        {
            get { return penColor; }
            set { penColor = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public ArrayList Infos
        {
            get { return info; }
            set
            {
                // Repainting happens only when a new list is assigned; changing the list returned
                // by the getter does not redraw.
                info = value;
                this.panel_paintbase.Invalidate();
            }
        }

        public string Remark
        {
            get { return remark; }
            set
            {
                // Pushes the value into the text box without raising RemarkModify, which only the
                // Enter key does.
                remark = value;
                this.textBox1.Text = remark;
            }
        }

        public string SectionName
        {
            get { return sectionName; }
            set { sectionName = value; }
        }
        /// <summary>
        /// 是否可以双击修改名称
        /// </summary>
        [System.ComponentModel.Description("是否可以双击修改名称")]
        [System.ComponentModel.Browsable(true)]
        public bool CanChangeRemark
        {
            get { return canChangeRemark; }
            set { canChangeRemark = value; }
        }

        /// <summary>
        /// 自定义坐标点信息结构体
        /// </summary>
        public struct PointInfo
        {
            /// <summary>
            /// The four fields are read as percentages of the drawing area by RatioToX and
            /// RatioToY.
            /// </summary>
            public int x; //X坐标
            public int y; //Y坐标
            public int width;//宽
            public int height;//高
        }

        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool Checked
        {
            get { return check; }
            set
            {
                // Every sibling PPSamplePanel, this one included, is unchecked first. So
                // re-checking a panel that is already checked sets it false and then true again,
                // raising CheckedChanged twice.
                if (value && this.Parent != null)
                {
                    foreach (Control c in this.Parent.Controls)
                    {
                        if (c is PPSamplePanel)
                            (c as PPSamplePanel).Checked = false;
                    }
                }
                if (check != value)
                {
                    check = value;
                    // Handlers run before the colours below are switched.
                    if (CheckedChanged != null)
                        CheckedChanged(this, new EventArgs());
                    if (value)
                    {
                        penColor = Color.DodgerBlue;
                        textBox1.ForeColor = Color.DodgerBlue;
                    }
                    else
                    {
                        penColor = System.Drawing.ColorTranslator.FromHtml("#333333");
                        textBox1.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
                    }
                    // The outline is drawn by the child panel, so it is repainted too.
                    this.Invalidate(true);
                }
            }
        }

        #region 事件
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the edit: Remark is updated, then RemarkModify is raised, and the box
            // returns to read-only.
            if (e.KeyChar == '\r')
            {
                Remark = textBox1.Text;
                if (RemarkModify != null)
                    RemarkModify(this, new EventArgs());
                // Focus leaves the text box before it is made read-only again.
                this.panel_paintbase.Focus();
                textBox1.ReadOnly = true;
            }
        }

        private void panel_paintbase_Paint(object sender, PaintEventArgs e)
        {
            //绘制
            try
            {
                Graphics g = e.Graphics;
                g.Clear(panel_paintbase.BackColor);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Pen p = new Pen(penColor, 1);
                // The bitmap matches the designer size of the drawing panel and is then stretched
                // onto the panel's actual bounds.
                Bitmap bmp = new Bitmap(48, 27);
                Graphics bmpgrap = System.Drawing.Graphics.FromImage(bmp);
                foreach (PointInfo pi in info)
                {
                    // Example: a PointInfo with x=50, y=50 starts at pixel (24, 13), because
                    // 50×48/100=24 and 50×27/100=13.5, which truncates to 13.
                    Rectangle rect = new Rectangle(new Point(RatioToX(pi.x), RatioToY(pi.y)), new Size(RatioToX(pi.width), RatioToY(pi.height)));
                    bmpgrap.DrawRectangle(p, rect);
                }
                // The frame uses Width−1 and Height−1 so the right and bottom edges fall inside
                // the bitmap.
                bmpgrap.DrawRectangle(p, new Rectangle(0, 0, panel_paintbase.Width - 1, panel_paintbase.Height - 1));
                g.DrawImage(bmp, new Rectangle(0, 0, panel_paintbase.Width, panel_paintbase.Height));
                bmp.Dispose();
                bmpgrap.Dispose();
                g.Dispose();
                p.Dispose();
            }
            catch
            {
            }
        }

        private int RatioToX(int X)
        {
            // The cast truncates toward zero, so fractional pixels are dropped.
            float a = X * 48f;
            return (int)(a / 100f);
        }
        private int RatioToY(int Y)
        {
            float a = Y * 27f;
            return (int)(a / 100f);
        }

        private void textBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // With editing allowed, the first double-click unlocks the box. A second one cancels
            // the edit by restoring the stored Remark.
            if (canChangeRemark)
            {
                if (textBox1.ReadOnly == true)
                {
                    textBox1.ReadOnly = false;
                }
                else
                {
                    textBox1.Text = Remark;
                    textBox1.ReadOnly = true;
                    this.panel_paintbase.Focus();
                }
            }
        }

        private void textBox1_ReadOnlyChanged(object sender, EventArgs e)
        {
            // The grey background marks the editable state.
            if (textBox1.ReadOnly)
                textBox1.BackColor = Color.White;
            else
                textBox1.BackColor = Color.LightGray;
        }

        private void panel_paintbase_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click selects this panel.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.Checked = true;
            }
            // Raises this control's own MouseDoubleClick event, so subscribers to the user control
            // also receive double-clicks on the drawing.
            base.OnMouseDoubleClick(e);
        }
        #endregion
    }
}
