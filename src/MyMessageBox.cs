using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// The program's message box: a modal dialog that may be shown from any STA thread, the
    /// workers included. Without a caption it is titled "Notice".
    /// </summary>
    public static class MyMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "Notice", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, MessageBoxIcon icon)
        {
            return Show(text, "Notice", MessageBoxButtons.OK, icon);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons)
        {
            return Show(text, "Notice", buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, "Notice", buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxIcon icon)
        {
            return Show(text, caption, MessageBoxButtons.OK, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
