using System;
using System.Drawing;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// The program's message box, in the dialogs' skin: a modal dialog that may be shown from any
    /// STA thread, the workers included; while a mask is up, the mask's thread shows it over the
    /// mask. Without a caption it is titled "Notice".
    /// </summary>
    public class MyMessageBox : DialogForm
    {
        public readonly string Message;

        MyMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) : base(400, 170)
        {
            Message = text;
            SetCaption(caption);
            // Topmost, so the box stays above windows that are not topmost.
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            if (icon != MessageBoxIcon.None)
                Place(new PictureBox { Image = IconOf(icon).ToBitmap(), SizeMode = PictureBoxSizeMode.CenterImage }, 15, 50, 40, 40);
            Place(new Label { Text = text }, 65, 45, 320, 70);
            DialogResult[] results = ResultsOf(buttons);
            for (int i = 0; i < results.Length; i++)
            {
                DialogResult result = results[i];
                // Buttons are aligned right: the last sits at x 290 and each earlier one 105 to
                // its left (95 wide plus a 10 gap), so three buttons start at 80, 185 and 290.
                // Each button's text is the enum name, such as OK or Yes.
                PPButton button = Place(new PPButton { Text = result.ToString(), Cursor = Cursors.Hand }, 290 - (results.Length - 1 - i) * 105, 125, 95, 32);
                // Each pass declares its own result, so every handler sets its own value. Setting
                // DialogResult closes the modal box with that value.
                button.Click += (sender, e) => DialogResult = result;
                // The first button (OK, Yes, Retry or Abort) answers Enter.
                if (i == 0)
                    AcceptButton = button;
            }
        }

        static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return SystemIcons.Information;
            }
        }

        static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default: return new[] { DialogResult.OK };
            }
        }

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
            // While a mask is up, a call from another thread is marshalled to the thread that owns
            // the masked form and blocks until the box there is closed. On that thread
            // InvokeRequired is false, so the re-entered call shows the box directly.
            Form covered = MaskForm.Up?.Owner;
            if (covered != null && covered.InvokeRequired)
                return (DialogResult)covered.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons, icon)));
            // ShowDialog does not dispose the form when it closes, hence the using.
            using (MyMessageBox box = new MyMessageBox(text, caption, buttons, icon))
                return box.ShowDialog();
        }
    }
}
