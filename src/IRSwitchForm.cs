namespace IPH400
{
    /// <summary>
    /// IR SWITCHING: drag one device's card onto another's to route their IR ports to each other.
    /// </summary>
    public class IRSwitchForm : DeviceSwitchForm
    {
        public IRSwitchForm() : base(DevicePanel.SwitchType.IR, "IRSwitchForm1", "IRSwitchForm2", "IRSwitchForm3")
        {
        }
    }
}
