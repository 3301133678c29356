/*
 * Two owner-drawn WinForms controls are defined here: a list view that paints its column headers,
 * items and subitems itself, and a tree view drawn as a dark section menu. The list view fills
 * each cell with a configurable color, outlines it and centers its text. In the tree view,
 * top-level nodes get an expand arrow and a section icon picked by node Name, and child nodes get
 * connector lines and a selected or hovered highlight. Hover is tracked in currentNode:
 * OnMouseMove repaints the newly hovered node as Hot and the previous one as Default, and
 * OnMouseLeave restores the last one. NamedTreeNode restores Name on deserialization so the icon
 * switch can match it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
namespace IPH400
{
    public class NewListView : ListView
    {
        /// <summary>
        /// Public color fields read on every paint, so a change shows from the next repaint on; the
        /// header fields color headers only, the Item fields rows and subitems.
        /// </summary>
        public Color HeadBackColor = Color.Black;
        public Color HeadFontColor = Color.White;
        /// <summary>
        /// Fill used instead of ItemBackColor for the cells of a selected row.
        /// </summary>
        public Color ItemSeleteColor = System.Drawing.ColorTranslator.FromHtml("#abd1f3");
        public Color ItemBackColor = Color.White;
        public Color ItemFontColor = Color.Black;
        public Color HeadlineColor = Color.White;
        public Color ItemLineColor = Color.Black;

        /// <summary>
        /// Used only for column headers; rows and subitems are measured and drawn with the
        /// control's own Font.
        /// </summary>
        public Font HeadFont = new System.Drawing.Font(
           "Aller", 14F, System.Drawing.FontStyle.Bold);

        public NewListView()
        {
            InitializeComponent();
            // With OwnerDraw set, the three OnDraw overrides below replace the default painting of
            // headers, items and subitems.
            this.OwnerDraw = true;
        }
        private System.ComponentModel.IContainer components = null;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ORs one extended window style bit into the base creation parameters; NewTreeView
                // sets the same bit.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// Fills the header cell with HeadBackColor, outlines it with HeadlineColor and draws the
        /// header text centered in HeadFont.
        /// </summary>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            Rectangle r = new Rectangle();

            System.Drawing.Point p = new System.Drawing.Point();
            var sFont = HeadFont;
           
            SolidBrush bkB = new SolidBrush(HeadBackColor);
            SolidBrush fontB;
            Pen pen = new Pen(HeadlineColor, 1f);

            fontB = new SolidBrush(HeadFontColor);
            r = e.Bounds;
            Size siz = TextRenderer.MeasureText(e.Header.Text, sFont);
            // Centers the text: for a header at X 0 and 100 wide with text 40 wide, p.X = 0 + 50 -
            // 20 = 30.
            p.X = r.X + r.Width / 2 - siz.Width / 2;
            p.Y = r.Y + r.Height / 2 - siz.Height / 2;
            e.Graphics.FillRectangle(bkB, r);
            e.Graphics.DrawRectangle(pen, r);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            e.Graphics.DrawString(e.Header.Text, sFont, fontB, p);
            e.Graphics.Dispose();
            bkB.Dispose();
            fontB.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Draws the item's own cell: the fill depends on the Selected state, then a 1-pixel
        /// ItemLineColor border and the item text centered like the header.
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            Rectangle r = new Rectangle();
            var sFont = this.Font;
           
            SolidBrush bkB = new SolidBrush(ItemBackColor);
            SolidBrush bkBSelect = new SolidBrush(ItemSeleteColor);
            SolidBrush fontB = new SolidBrush(ItemFontColor);
            Pen pen = new Pen(ItemLineColor, 1f);
            System.Drawing.Point p = new System.Drawing.Point();
            r = e.Bounds;
            Size siz = TextRenderer.MeasureText(e.Item.Text, sFont);
            p.X = r.X + r.Width / 2 - siz.Width / 2;
            p.Y = r.Y + r.Height / 2 - siz.Height / 2;
            
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(bkBSelect, r);
            }
            else
            {
                e.Graphics.FillRectangle(bkB, r);
            }

            e.Graphics.DrawRectangle(pen, r);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            e.Graphics.DrawString(e.Item.Text, sFont, fontB, p);
            e.Graphics.Dispose();
            bkB.Dispose();
            bkBSelect.Dispose();
            fontB.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Same steps as OnDrawItem for each subitem, with selection read from the owning item so
        /// every cell of a selected row gets the selected fill.
        /// </summary>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            Rectangle r = new Rectangle();
            var sFont = this.Font;
            
            SolidBrush bkB = new SolidBrush(ItemBackColor);
            SolidBrush bkBSelect = new SolidBrush(ItemSeleteColor);
            SolidBrush fontB = new SolidBrush(ItemFontColor);
            Pen pen = new Pen(ItemLineColor, 1f);
            System.Drawing.Point p = new System.Drawing.Point();
            r = e.Bounds;
            Size siz = TextRenderer.MeasureText(e.SubItem.Text, sFont);
            // Centered like the header, then shifted 5 pixels right: a 100-wide cell at X 200 with
            // text 40 wide gives 200 + 50 - 20 + 5 = 235.
            p.X = r.X + r.Width / 2 - siz.Width / 2+5;
            p.Y = r.Y + r.Height / 2 - siz.Height / 2;
            
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(bkBSelect, r);
            }
            else
            {
                e.Graphics.FillRectangle(bkB, r);
            }

            e.Graphics.DrawRectangle(pen, r);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            e.Graphics.DrawString(e.SubItem.Text, sFont, fontB, p);
            e.Graphics.Dispose();
            bkB.Dispose();
            bkBSelect.Dispose();
            fontB.Dispose();
            pen.Dispose();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Only suspends and resumes layout; no child components are created.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// The tree's nodes as MainForm.resx holds them. Mono's TreeNode does not read the Name back
    /// from the resource, and the pages are found by Name, so this node reads it.
    /// </summary>
    [Serializable]
    public class NamedTreeNode : TreeNode
    {
        protected NamedTreeNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // The base constructor reads the rest of the node; GetString throws if the serialized
            // data holds no "Name" entry.
            Name = info.GetString("Name");
        }
    }
    public class NewTreeView : TreeView
    {
        private Image icon;
        private Image headicon;
        /// <summary>
        /// Node last painted as hovered by OnMouseMove, or null when the pointer is over no node or
        /// has left the control.
        /// </summary>
        TreeNode currentNode;
        private System.ComponentModel.IContainer components = null;

        Color backColor = ColorTranslator.FromHtml("#333333");
        /// <summary>
        /// Bold font for top-level nodes and the control Font; foreFonts is the regular weight for
        /// child nodes.
        /// </summary>
        Font foreFont = new Font(Program.Security.MyFontFamilyName,12, FontStyle.Bold);
        Font foreFonts = new Font(Program.Security.MyFontFamilyName, 12);
        /// <summary>
        /// White text for unselected child nodes; foreBrush2 draws top-level text in DodgerBlue.
        /// </summary>
        Brush foreBrush = new SolidBrush(Color.White);
        Brush foreBrush2 = new SolidBrush(Color.DodgerBlue);

        /// <summary>
        /// Row fill and text color of the selected child node.
        /// </summary>
        Brush recBrush = new SolidBrush(Color.DimGray);
        Brush recSelectedBrush = new SolidBrush(Color.White);
        Pen recPen = new Pen(new SolidBrush(Color.Gray));
        Pen recHoverPen = new Pen(new SolidBrush(ColorTranslator.FromHtml("#333333")));
        /// <summary>
        /// Pen for the connector lines drawn beside child nodes.
        /// </summary>
        Pen linePen = new Pen(ColorTranslator.FromHtml("#333333"), 1);

        public NewTreeView()
        {
            InitializeComponent();
            // OwnerDrawAll makes OnDrawNode paint every row; the 30-pixel ItemHeight matches the
            // fixed offsets 7, 11, 15 and 30 used there.
            this.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.ItemHeight = 30;
            this.BackColor = backColor;
            this.ShowLines = true;
            this.HotTracking = true;
            this.Indent = 20;
            this.Scrollable = true;
            this.BorderStyle = BorderStyle.None;
            this.Font = foreFont;
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// Level-0 nodes are drawn as section headers; any deeper node is drawn as a menu entry,
        /// and one with empty bounds is skipped.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                // The images of the previous draw are released as they are replaced.
                icon?.Dispose();
                // The old section icon is kept so it is disposed only once a new one has replaced
                // it; if Name matches no case, headicon equals previous and is kept.
                Image previous = headicon;
                if (!e.Node.IsExpanded)
                {
                    // Right arrow when collapsed, down arrow when expanded; the clone is a
                    // separate Bitmap, so disposing it on the next draw leaves the resource image
                    // alone.
                    icon = Properties.Resources.rightBlue.Clone() as Bitmap;
                }
                else
                {
                    icon = Properties.Resources.downBlue.Clone() as Bitmap;
                }

                // Names must match exactly, including case and the "&"; a node with any other Name
                // reuses the icon of the previous header drawn.
                switch (e.Node.Name)
                {
                    case "VIDEO":
                        headicon = Properties.Resources.video_icon.Clone() as Bitmap;
                        break;
                    case "AUDIO":
                        headicon = Properties.Resources.audio_icon.Clone() as Bitmap;
                        break;
                    case "IR&RS232":
                        headicon = Properties.Resources.IR_RS232_icon.Clone() as Bitmap;
                        break;
                    case "SYSTEM MANAGEMENT":
                        headicon = Properties.Resources.system_icon.Clone() as Bitmap;
                        break;
                    case "ROUTING TABLE":
                        headicon = Properties.Resources.routing_icon.Clone() as Bitmap;
                        break;
                }
                if (headicon != previous)
                    previous?.Dispose();

                try
                {
                    // The fill is 2 pixels wider than the row bounds.
                    using (SolidBrush back = new SolidBrush(ColorTranslator.FromHtml("#333333")))
                        e.Graphics.FillRectangle(back, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width + 2, e.Bounds.Height));
                    // Arrow sits 15 pixels in from the control's right edge and 11 below the node
                    // top; the section icon is a square 18 pixels left of the text, 20 by 20 for a
                    // 30-high node.
                    e.Graphics.DrawImage(icon, this.Width - 15, e.Node.Bounds.Y + 11);
                    e.Graphics.DrawImage(headicon, new Rectangle(new Point(e.Node.Bounds.X - 18,e.Node.Bounds.Y + 7), new Size(e.Node.Bounds.Height - 10, e.Node.Bounds.Height - 10)));

                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    e.Graphics.DrawString(e.Node.Text, foreFont, foreBrush2, (e.Node.Bounds.Left + 10), e.Node.Bounds.Top + 8);
                }
                catch { }
            }
            else if (!e.Bounds.IsEmpty)
            {
                try
                {
                    // The lines form an elbow at mid-row, Y + 15, from 15 pixels right of the text
                    // bounds to 30 pixels left of them, up to the row top, and down to Y + 30 only
                    // when a sibling follows.
                    e.Graphics.FillRectangle(Brushes.Black, e.Bounds);
                    Point point = new Point(e.Node.Bounds.X + 15,
                      e.Node.Bounds.Y + 15);
                    Point point2 = new Point(e.Node.Bounds.X - 30,
                       e.Node.Bounds.Y + 15);
                    Point point3 = new Point(e.Node.Bounds.X - 30,
                      e.Node.Bounds.Y);
                    Point point4 = new Point(e.Node.Bounds.X - 30,
                     e.Node.Bounds.Y + 30);

                    e.Graphics.DrawLine(linePen, point, point2);
                    e.Graphics.DrawLine(linePen, point2, point3);
                    if (e.Node.NextNode != null)
                    {
                        e.Graphics.DrawLine(linePen, point2, point4);
                    }

                    // The highlight runs from the row's left edge across the full control width.
                    Rectangle rect = new Rectangle(e.Bounds.Left, e.Bounds.Top, this.Width, e.Bounds.Height);

                    if (e.Node.IsSelected)
                    {
                        e.Graphics.FillRectangle(recBrush, rect);
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        e.Graphics.DrawString(e.Node.Text, foreFonts, recSelectedBrush, (e.Node.Bounds.Left - 10), e.Node.Bounds.Top + 6);
                    }
                    else
                    {
                        // Hot comes from hot tracking or from the Hot state OnMouseMove passes.
                        if ((e.State & TreeNodeStates.Hot) != 0)
                        {
                            using (SolidBrush hot = new SolidBrush(Color.Gray))
                                e.Graphics.FillRectangle(hot, rect);
                        }
                        else
                        {
                            using (SolidBrush back = new SolidBrush(ColorTranslator.FromHtml("#333333")))
                                e.Graphics.FillRectangle(back, rect);
                        }

                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                        e.Graphics.DrawString(e.Node.Text, foreFonts, foreBrush, (e.Node.Bounds.Left - 10), e.Node.Bounds.Top + 6);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Only left clicks are handled, and base.OnMouseClick is raised only for them.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                base.OnMouseClick(e);
                TreeNode node = this.GetNodeAt(e.Location);
                if (node == null)
                {
                    return;
                }
                // Top-level section nodes are never selected by a click; they only expand or
                // collapse.
                if (node.Level != 0)
                {
                    this.SelectedNode = node;
                }
                
                // The toggle area is the node's text bounds moved 11 pixels right, so a click in
                // the first 11 pixels of the text selects but does not toggle.
                Rectangle selectRect = new Rectangle(node.Bounds.Left + 11,node.Bounds.Y, node.Bounds.Width, node.Bounds.Height);
                if (node != null && selectRect.Contains(e.Location))
                {
                    if (!node.IsExpanded)
                        node.Expand();
                    else
                        node.Collapse();
                }
            }
        }

        /// <summary>
        /// Repaints only when the hovered node changes: the new node is drawn Hot, then the old one
        /// Default, both with a row rectangle from X 0 to 4 pixels short of the control width.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TreeNode node = this.GetNodeAt(e.Location);
            Graphics g = this.CreateGraphics();
            if (currentNode != node)
            {
                if (node != null)
                {
                    this.OnDrawNode(new DrawTreeNodeEventArgs(g, node, new Rectangle(0, node.Bounds.Y, this.Width - 4, node.Bounds.Height), TreeNodeStates.Hot));
                }

                if (currentNode != null)
                {
                    this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode, new Rectangle(0, currentNode.Bounds.Y, this.Width - 4, currentNode.Bounds.Height), TreeNodeStates.Default));
                }
            }

            // The hand cursor shows over level-1 nodes; over empty space the cursor is left as it
            // was.
            if (node != null)
            {
                if (node.Level == 1)
                {
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            currentNode = node;
            g.Dispose();
        }

        /// <summary>
        /// Repaints the last hovered node in its Default state and clears currentNode, so the next
        /// OnMouseMove treats any node as newly hovered.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.currentNode != null)
            {
                Graphics g = this.CreateGraphics();
                this.OnDrawNode(new DrawTreeNodeEventArgs(g, currentNode, new Rectangle(0, currentNode.Bounds.Y, this.Width - 4, currentNode.Bounds.Height), TreeNodeStates.Default));
                currentNode = null;
                g.Dispose();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);   
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
