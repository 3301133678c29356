// Stand-in for the CSkin WinForms skin library (namespace CCWin): the skinned form base class,
// with the properties the program's forms set. The forms draw themselves, so these are plain.
using System.Windows.Forms;

namespace CCWin
{
    public class CCSkinMain : Form
    {
        public bool DropBack { get; set; }
        public double SkinOpacity { get; set; }
        public bool Special { get; set; }
        public BorderStyle MdiBorderStyle { get; set; }
    }
}
