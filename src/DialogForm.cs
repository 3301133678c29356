using System;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace IPH400
{
    /// <summary>
    /// What the new dialogs share with the present ones: the strings of the chosen language, a
    /// borderless white window with a blue title bar and a close button.
    /// </summary>
    public class DialogForm : CCWin.CCSkinMain
    {
        protected ResourceManager resManager;
        readonly Label label_title = new Label();
        readonly PictureBox pictureBox_close = new PictureBox();

        protected DialogForm(int width, int height)
        {
            // This sets resManager before any derived constructor runs, since those call SetTitle,
            // PlaceLabel and PlaceButton.
            UseLanguage();
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(width, height);
            BackColor = Color.White;
            label_title.BackColor = Color.DodgerBlue;
            label_title.ForeColor = Color.White;
            label_title.Font = new Font("Aller", 13f);
            label_title.TextAlign = ContentAlignment.MiddleLeft;
            // The title takes the width left of the 30-pixel close button. A 360-wide dialog gets
            // a 330-wide title with the button at x 330.
            label_title.SetBounds(0, 0, width - 30, 30);
            pictureBox_close.BackColor = Color.DodgerBlue;
            pictureBox_close.Image = Properties.Resources.Formclose;
            pictureBox_close.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox_close.SetBounds(width - 30, 0, 30, 30);
            // The close button always reports Cancel, so callers see it as a dismissal.
            pictureBox_close.Click += (sender, e) => { DialogResult = DialogResult.Cancel; Close(); };
            pictureBox_close.MouseEnter += (sender, e) => pictureBox_close.BackColor = Color.Red;
            pictureBox_close.MouseLeave += (sender, e) => pictureBox_close.BackColor = Color.DodgerBlue;
            Controls.Add(label_title);
            Controls.Add(pictureBox_close);
        }

        /// <summary>
        /// Takes the strings of Program.Security.language: zh-Hant, or else English.
        /// </summary>
        protected void UseLanguage()
        {
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Program.Security.language);
            // Any language other than "zh-Hant" falls back to the English strings. The resources
            // come from the assembly that holds VideoSwitchForm.
            resManager = new ResourceManager(Program.Security.language == "zh-Hant" ? "IPH400.Language.zh-Hant" : "IPH400.Language.en", typeof(VideoSwitchForm).Assembly);
        }

        protected void SetTitle(string textKey)
        {
            SetCaption(resManager.GetString(textKey));
        }

        protected void SetCaption(string caption)
        {
            Text = caption;
            // The leading space keeps the caption off the left edge of the blue bar. Text keeps
            // the caption alone.
            label_title.Text = " " + caption;
        }

        /// <summary>
        /// This returns the control so callers can set further properties in the same statement.
        /// </summary>
        protected T Place<T>(T control, int x, int y, int width, int height) where T : Control
        {
            control.SetBounds(x, y, width, height);
            Controls.Add(control);
            return control;
        }

        protected Label PlaceLabel(string textKey, int x, int y)
        {
            // AutoSize replaces the zero size and fits the label to its text.
            return Place(new Label { Text = resManager.GetString(textKey), AutoSize = true }, x, y, 0, 0);
        }

        protected PPButton PlaceButton(string textKey, int x, int y, EventHandler click)
        {
            PPButton button = Place(new PPButton { Text = resManager.GetString(textKey), Cursor = Cursors.Hand }, x, y, 120, 34);
            button.Click += click;
            return button;
        }
    }
}
