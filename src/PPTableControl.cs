/*
 * Makes the skinned tab control draw its own tabs as a fixed-size, multi-line strip along the left
 * edge. The selected tab is filled light sky blue and the others white, and each tab's text is
 * centered in black. The constructor's owner-draw setting is what makes the framework call
 * OnDrawItem for each tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IPH400
{
    public class PPTableControl : CCWin.SkinControl.SkinTabControl
    {
        public PPTableControl()
        {
            InitializeComponent();
            // OwnerDrawFixed routes tab painting to OnDrawItem, and Fixed size mode gives every
            // tab the same size whatever its text length.
            base.DrawMode = TabDrawMode.OwnerDrawFixed;
            base.Alignment = TabAlignment.Left;
            base.SizeMode = TabSizeMode.Fixed;
            base.Multiline = true;
            // Bitmap.Clone gives the control its own copy of the resource image rather than the
            // shared resource object.
            base.PageDown = (IPH400.Properties.Resources.ColorBlue.Clone()) as Bitmap;
        }
        /// <summary>
        /// 绘制选项卡
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            try
            {
                Graphics g = e.Graphics;
                // A new font and new brushes are created on every tab paint and disposed at the
                // end of the call.
                Font font = new Font("Aller", 10);
                Pen p = new Pen(System.Drawing.Color.Black, 2);
                SolidBrush brush = new SolidBrush(System.Drawing.Color.Black);
                SolidBrush selectbrush = new SolidBrush(Color.LightSkyBlue);
                SolidBrush brushback = new SolidBrush(System.Drawing.Color.White);
                // GetTabRect supplies the bounds used for both the background fill and the
                // centered text.
                RectangleF tabrect = GetTabRect(e.Index);
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                // Only the tab whose index matches SelectedIndex gets the highlight fill. Every
                // other tab is painted white, which covers whatever the base drawing left there.
                if (this.SelectedIndex == e.Index)
                {
                    g.FillRectangle(selectbrush, tabrect);
                }
                else
                {
                    g.FillRectangle(brushback, tabrect);
                }
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // The text comes from the child control at the tab's index, which for a tab
                // control is its tab page.
                g.DrawString(this.Controls[e.Index].Text, font, brush, tabrect, format);
                font.Dispose();
                p.Dispose();
                brush.Dispose();
                selectbrush.Dispose();
                brushback.Dispose();
                format.Dispose();
            }
            catch
            {

            }
        }
        #region Windows 窗体设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only when disposing explicitly, and the base
            // control is then disposed in every case.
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
