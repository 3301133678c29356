using System;
using System.Linq;
using System.Windows.Forms;
using IniFile;
using IPH;

namespace IPH400
{
    /// <summary>
    /// VIDEO VIEW: nine tiles that play a device's stream, beside the video cards of the devices.
    /// A card dropped on a tile plays that device there; the tile's controls stop it or show the
    /// tile alone. Each tile's device is kept in config\videoPreview.ini and played again when
    /// the page is shown.
    /// </summary>
    public class VideoViewForm : DeviceSwitchForm
    {
        const int columns = 3;
        readonly Panel panel_tiles = new Panel();
        readonly VideoPlayBase[] tiles;
        VideoPlayBase maxTile;

        public VideoViewForm() : base(DevicePanel.SwitchType.VIDEO, "VideoViewForm1", "VideoSwitchForm3", "VideoSwitchForm6")
        {
            tiles = Enumerable.Range(0, columns * columns).Select(i => new VideoPlayBase { Index = i }).ToArray();
            foreach (VideoPlayBase tile in tiles)
                tile.MaxClick += (sender, e) => ToggleMax(tile);
            panel_tiles.Controls.AddRange(tiles);
            panel_tiles.Dock = DockStyle.Right;
            panel_tiles.SizeChanged += (sender, e) => LayoutTiles();
            panel_body.Controls.Add(panel_tiles);
            panel_body.SizeChanged += (sender, e) => panel_tiles.Width = panel_body.Width * 2 / 3;
            VisibleChanged += (sender, e) => { if (Visible) Restore(); };
        }

        void ToggleMax(VideoPlayBase tile)
        {
            maxTile = maxTile == tile ? null : tile;
            tile.SetMax(maxTile == tile);
            LayoutTiles();
        }

        void LayoutTiles()
        {
            int width = panel_tiles.Width / columns, height = panel_tiles.Height / columns;
            foreach (VideoPlayBase tile in tiles)
            {
                tile.Visible = maxTile == null || maxTile == tile;
                if (maxTile == tile)
                    tile.SetBounds(0, 0, panel_tiles.Width, panel_tiles.Height);
                else
                    tile.SetBounds(tile.Index % columns * width + 2, tile.Index / columns * height + 2, width - 4, height - 4);
                tile.RefreshPaint();
            }
        }

        /// <summary>
        /// Plays again on each empty tile the device kept for it, when discovery knows it.
        /// </summary>
        void Restore()
        {
            IniFileHelper preview = new IniFileHelper(AppDomain.CurrentDomain.BaseDirectory + @"config\videoPreview.ini");
            foreach (VideoPlayBase tile in tiles.Where(tile => tile.DevInfo == null))
            {
                string uuid = preview.GetValue(tile.Index.ToString(), "UUID");
                foreach (IPHManager.DeviceInfo dev in Program.ConcatList(null, null).Where(dev => uuid != "" && Program.CharArrayToString(dev.UUID) == uuid).Take(1))
                {
                    tile.PlayVideo(dev);
                }
            }
        }
    }
}
