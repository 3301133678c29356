/*
 * Wraps a single-line TextBox in the rounded box and lays a grey Label over it as a watermark,
 * which UpdateWatermark shows or hides whenever the text or the inner box's focus changes. Key and
 * text events of the inner box are re-raised as this control's own, so handlers attached to the
 * wrapper see typing. The tooltip is attached to the inner box and set again by UpdateTip whenever
 * ShowTip or ToolTipText changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// A borderless TextBox inside a rounded box. WatermarkText shows, in grey, while the text is
    /// empty and the box is not being typed in; ToolTipText shows as a tooltip when ShowTip is on.
    /// </summary>
    public class PPRoundedTextbox : PPSkin.PPControlBase
    {
        protected readonly TextBox textBox = new TextBox();
        readonly Label watermark = new Label();
        readonly ToolTip tip = new ToolTip();
        string toolTipText;
        bool showTip;

        public PPRoundedTextbox()
        {
            textBox.BorderStyle = BorderStyle.None;
            textBox.TextChanged += (sender, e) => { UpdateWatermark(); OnTextChanged(e); };
            textBox.KeyPress += (sender, e) => OnKeyPress(e);
            textBox.KeyDown += (sender, e) => OnKeyDown(e);
            textBox.GotFocus += (sender, e) => UpdateWatermark();
            textBox.LostFocus += (sender, e) => UpdateWatermark();
            watermark.ForeColor = Color.Gray;
            watermark.TextAlign = ContentAlignment.MiddleLeft;
            // Set here because Inner only colours the inner box; OnBaseColorChanged keeps the
            // label matching afterwards.
            watermark.BackColor = BaseColor;
            watermark.Visible = false;
            // Clicking the label focuses the box beneath it, and that focus change then hides the
            // label.
            watermark.Click += (sender, e) => textBox.Focus();
            Controls.Add(watermark);
            Inner = textBox;
            // Inner adds the text box after the label, so the label is brought back on top to
            // cover it.
            watermark.BringToFront();
            // Radius and then Size each trigger a layout pass, placing both children for the 150
            // by 30 default.
            Radius = 20;
            Size = new Size(150, 30);
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public Color Basecolor
        {
            get { return BaseColor; }
            set { BaseColor = value; }
        }

        public int BorderWidth
        {
            get { return (int)borderWidth; }
            set { borderWidth = value; PerformLayout(); Invalidate(); }
        }

        public int MaxLength
        {
            get { return textBox.MaxLength; }
            set { textBox.MaxLength = value; }
        }

        public char PasswordChar
        {
            get { return textBox.PasswordChar; }
            set { textBox.PasswordChar = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return textBox.TextAlign; }
            set { textBox.TextAlign = value; }
        }

        public string WatermarkText
        {
            get { return watermark.Text; }
            set { watermark.Text = value; UpdateWatermark(); }
        }

        public bool ShowTip
        {
            get { return showTip; }
            set { showTip = value; UpdateTip(); }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set { toolTipText = value; UpdateTip(); }
        }

        public void Clear()
        {
            textBox.Clear();
        }

        public void Select(int start, int length)
        {
            textBox.Select(start, length);
        }

        protected override void OnBaseColorChanged()
        {
            base.OnBaseColorChanged();
            watermark.BackColor = BaseColor;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int inset = (int)borderWidth + Math.Min(Radius, Height) / 3 + 2;
            textBox.SetBounds(inset, Math.Max(0, (Height - textBox.Height) / 2), Math.Max(1, Width - 2 * inset), textBox.Height);
            // With Height 30, Radius 20 and BorderWidth 1 the inset is 9, so the label starts 4
            // pixels down and is 21 tall, lined up with the text box's left edge and width.
            watermark.SetBounds(textBox.Left, inset / 2, textBox.Width, Math.Max(1, Height - inset));
        }

        void UpdateWatermark()
        {
            watermark.Visible = textBox.Text == "" && !textBox.Focused && !string.IsNullOrEmpty(watermark.Text);
        }

        void UpdateTip()
        {
            // Passing null when ShowTip is off removes any tooltip from the box.
            tip.SetToolTip(textBox, showTip ? toolTipText : null);
        }
    }
}
