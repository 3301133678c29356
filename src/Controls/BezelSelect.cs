/*
 * A rounded numeric entry that holds an integer from 0 to 20 and shows it in a two-character
 * textbox. Key presses let only digits and backspace through and mark the next text change as
 * typed. The text-change handler then clamps the parsed value and stores it through Bezel, which
 * rewrites the text, moves the caret to the end and raises BezelChanged.
 */
using PPSkin;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace IPH400.Controls
{
    public partial class BezelSelect : PPControlBase
    {
        int bezel = 0;
        /// <summary>
        /// 机框号
        /// </summary>
        public int Bezel
        {
            get { return bezel; }
            set
            {
                bezel = value;
                Textbox_bezel.Text = bezel.ToString();
                Textbox_bezel.Select(Textbox_bezel.Text.Length, 0);
                if (BezelChanged != null)
                {
                    BezelChanged(this, new EventArgs());
                }
            }
        }


        [Description("数值变化事件")]
        public event EventHandler BezelChanged;

        public BezelSelect()
        {
            InitializeComponent();
        }

        private void Textbox_bezel_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character code 8 is backspace; any other non-digit is swallowed by setting Handled.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
            {
                pressed = true;
            }
            else
            {
                e.Handled = true;
            }
        }

        bool pressed = false;
        private void Textbox_bezel_TextChanged(object sender, EventArgs e)
        {
            if (pressed)
            {
                // Cleared before Bezel is set, so the text assignments that follow re-enter this
                // handler without clamping again.
                pressed = false;
                if (Textbox_bezel.Text == "")
                {
                    Bezel = 0;
                }
                else
                {
                    // The text holds at most two digits, so the number is 0 to 99; typing "25"
                    // stores 20.
                    int number = Convert.ToInt32(Textbox_bezel.Text);
                    if (number <= 20 && number >= 0)
                    {
                        Bezel = number;
                    }
                    else if (number > 20)
                    {
                        Bezel = 20;
                    }
                    else if (number < 0)
                    {
                        Bezel = 0;
                    }
                }
                Textbox_bezel.Text = bezel.ToString();
                Textbox_bezel.Select(Textbox_bezel.Text.Length, 0);
            }
        }

        /// <summary>
        /// Restores the shown text from the stored value in case it was changed without a key
        /// press.
        /// </summary>
        private void Textbox_bezel_Leave(object sender, EventArgs e)
        {
            Textbox_bezel.Text = bezel.ToString();
        }
    }
}
