/*
 * Wraps a list-only ComboBox in the rounded box of PPControlBase and passes its selection members
 * straight through, so callers use it like a plain combo box. The box paints the fill and border,
 * and OnLayout places the list inside them, centred vertically.
 */
using System;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// A drop-down list inside a rounded box.
    /// </summary>
    public class PPCombobox : PPSkin.PPControlBase
    {
        readonly ComboBox comboBox = new ComboBox();

        public PPCombobox()
        {
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.FlatStyle = FlatStyle.Flat;
            // Raised with this wrapper as sender, so handlers see the outer control rather than
            // the inner list.
            comboBox.SelectedIndexChanged += (sender, e) => SelectedIndexChanged?.Invoke(this, e);
            Inner = comboBox;
            Radius = 20;
        }

        public event EventHandler SelectedIndexChanged;

        public System.Drawing.Color Basecolor
        {
            get { return BaseColor; }
            set { BaseColor = value; }
        }

        public int BorderWidth
        {
            get { return (int)borderWidth; }
            // Reads back truncated to whole pixels; a new width lays the list out again because
            // the inset depends on it.
            set { borderWidth = value; PerformLayout(); Invalidate(); }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return comboBox.Items; }
        }

        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
            set { comboBox.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return comboBox.SelectedItem; }
            set { comboBox.SelectedItem = value; }
        }

        public string SelectedText
        {
            get { return comboBox.SelectedText; }
            set { comboBox.SelectedText = value; }
        }

        public object SelectedValue
        {
            get { return comboBox.SelectedValue; }
            set { comboBox.SelectedValue = value; }
        }

        /// <summary>
        /// Set by the designers, which all turn it off; no tooltip is shown.
        /// </summary>
        public bool ShowToolTip { get; set; }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Example: BorderWidth 1, Radius 20 and Height 30 give 1 + 20/3 + 2 = 9, so a 150-wide
            // box leaves the list 132 wide; the Math.Max calls keep the top at 0 and the width at
            // 1 when the box is too small.
            int inset = (int)borderWidth + Math.Min(Radius, Height) / 3 + 2;
            comboBox.SetBounds(inset, Math.Max(0, (Height - comboBox.Height) / 2), Math.Max(1, Width - 2 * inset), comboBox.Height);
        }
    }
}
