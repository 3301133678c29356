namespace IPH400
{
    /// <summary>
    /// AUDIO SWITCHING: drag an encoder's card onto a decoder's to play its audio there.
    /// </summary>
    public class AudioSwitchForm : DeviceSwitchForm
    {
        public AudioSwitchForm() : base(DevicePanel.SwitchType.AUDIO, "AudioSwitchForm1", "AudioSwitchForm2", "AudioSwitchForm5")
        {
        }
    }
}
