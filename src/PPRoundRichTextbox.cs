/*
 * Wraps a RichTextBox in the rounded box and forwards its text, read-only, scroll bar and
 * selection members. It re-raises the inner TextChanged as this control's own, and fills the box
 * with the editor less an inset taken from Radius.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// A borderless RichTextBox inside a rounded box.
    /// </summary>
    public class PPRoundRichTextbox : PPSkin.PPControlBase
    {
        readonly RichTextBox richTextBox = new RichTextBox();

        public PPRoundRichTextbox()
        {
            richTextBox.BorderStyle = BorderStyle.None;
            richTextBox.TextChanged += (sender, e) => OnTextChanged(e);
            Inner = richTextBox;
        }

        /// <summary>
        /// Shown in the property grid and written into designer code, while the text itself lives
        /// in the inner box.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return richTextBox.Text; }
            set { richTextBox.Text = value; }
        }

        public bool ReadOnly
        {
            get { return richTextBox.ReadOnly; }
            set { richTextBox.ReadOnly = value; }
        }

        public RichTextBoxScrollBars ScrollBars
        {
            get { return richTextBox.ScrollBars; }
            set { richTextBox.ScrollBars = value; }
        }

        public System.Drawing.Color SelectionColor
        {
            get { return richTextBox.SelectionColor; }
            set { richTextBox.SelectionColor = value; }
        }

        public int SelectionStart
        {
            get { return richTextBox.SelectionStart; }
            set { richTextBox.SelectionStart = value; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Unlike the single-line boxes, this inset ignores the border width: Radius 10 gives
            // 5, so a 100 by 50 box holds a 90 by 40 editor.
            int inset = Radius / 3 + 2;
            richTextBox.SetBounds(inset, inset, System.Math.Max(1, Width - 2 * inset), System.Math.Max(1, Height - 2 * inset));
        }
    }
}
