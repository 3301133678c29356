// Stand-in for the CSkin WinForms skin library (namespace CCWin.SkinControl): the skinned
// controls the program derives from or places. The program's own subclasses do the painting
// (PPSkinDataGridView, PPTableControl), so the skin properties here are plain.
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class SkinPictureBox : PictureBox
    {
    }

    public class SkinTabControl : TabControl
    {
        public Image PageDown { get; set; }
    }

    public class SkinDataGridView : DataGridView
    {
        public Color ColumnSelectBackColor { get; set; }
        public Color ColumnSelectForeColor { get; set; }
        public Color DefaultCellBackColor { get; set; } = Color.White;
        public bool LineNumber { get; set; }
        public Color TitleBackColorBegin { get; set; }
        public Color TitleBackColorEnd { get; set; }
        public Font ColumnFont { get; set; }
        public Font HeadFont { get; set; }
        public Color HeadSelectForeColor { get; set; }
        public Color SkinGridColor { get; set; }
        public Image TitleBack { get; set; }
    }
}
