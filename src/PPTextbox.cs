namespace PPSkin
{
    /// <summary>
    /// The rounded text box with its border optional and of any width.
    /// </summary>
    public class PPTextbox : IPH400.PPRoundedTextbox
    {
        public new float BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; PerformLayout(); Invalidate(); }
        }

        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        /// <summary>
        /// Pattern the text is meant to match; the callers leave it empty, which allows any text.
        /// </summary>
        public string Regex { get; set; }

        public bool ShowBorder
        {
            get { return showBorder; }
            set { showBorder = value; Invalidate(); }
        }
    }
}
