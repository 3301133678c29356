using System.Collections.Generic;
using System.Windows.Forms;
namespace IPH400
{
    public class VideoSwitchForm : Form { public List<DevicePanel> panelRX = new List<DevicePanel>(); }
    public class AudioSwitchForm : Form { public List<DevicePanel> panelRX = new List<DevicePanel>(); }
    public class VideoViewForm : Form { }
    public class VideoWallForm : Form { }
    public class Rs232SwitchForm : Form { }
    public class IRSwitchForm : Form { }
    public class LogForm : Form { }
    public class GroupControlForm : Form { }
    public class VideoRoutingForm : Form { }
    public class AudioRoutingForm : Form { }
    public class SettingForm : Form { }
    public class AddUserForm : Form { }
    public class ChangeSecurityForm : Form { public ChangeSecurityForm(string u, int l) { } }
    public class VideoWallModelForm : Form
    {
        public struct DevRX { public IPH.IPHManager.DeviceInfo Dev; public int index; }
        public List<List<DevRX>> WallList;
        public Controls.RowSelecter rowSelecter1;
        public Controls.ColumnSelecter columnSelecter1;
    }
}
