/*
 * A radio button that cuts its text to a settable length and paints its own 18-pixel state image
 * over the left edge, with the text colour chosen by the checked state. Text is cut only when it
 * is assigned, so changing MaxLength later leaves the current text as it is.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using IPH400.Properties;
using System.Drawing.Imaging;
using Timer = System.Threading.Timer;
namespace IPH400
{
    public class PPRadioButton : RadioButton
    {
        private IContainer components;
        /// <summary>
        /// Default cap of 12 characters, read only by the Text setter.
        /// </summary>
        private int maxlength = 12;
        public PPRadioButton()
        {
            InitializeComponent();
        }
        public int MaxLength
        {
            get { return maxlength; }
            set { maxlength = value; }
        }
        public override string Text
        {
            get
            {
                return base.Text; 
            }
            set
            {
                 
                // For example, with maxlength 12 a 20-character value keeps its first 12
                // characters, while null or shorter values pass through unchanged.
                if (value != null && value.Length > maxlength)
                {
                    base.Text = value.Substring(0, maxlength);
                }
                else
                {
                    
                    base.Text = value;
                }
            
            }
        }
       
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            try
            {
                Graphics g = pevent.Graphics;

                // Centres an 18x18 box vertically; for example, a Height of 24 gives a top of 3.
                Rectangle imgRect = new Rectangle(0, (Height - 18) / 2, 18, 18);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Covers the glyph that base.OnPaint drew with a BackColor strip before the image
                // is drawn over it.
                using (SolidBrush back = new SolidBrush(BackColor))
                    g.FillRectangle(back, -1, 0, 18, Height);
                if (this.Checked)
                {
                 
                    // The using block disposes the clone, not the resource object.
                    using (Bitmap image = Resources.RadioChecked.Clone() as Bitmap)
                        g.DrawImage(image, imgRect);
                    // This colour is set after base.OnPaint has already drawn the text, so it
                    // shows on later paints.
                    ForeColor =  Color.DodgerBlue;
                }
                else
                {
                   
                    using (Bitmap image = Resources.RadioUnCheck.Clone() as Bitmap)
                        g.DrawImage(image, imgRect);
                    ForeColor = ColorTranslator.FromHtml("#333333");
                }
            }
            catch {
              }
        }
       
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
    }
}
