using System.Linq;
using System.Windows.Forms;
using IPH;

namespace IPH400
{
    /// <summary>
    /// VIDEO SWITCHING: drag an encoder's card onto a decoder's to show it there. A decoder
    /// card's gear sets an external RTSP source. Record notices and upgrade statuses that the
    /// devices announce reach the matching cards, and record notices also the TCP clients.
    /// </summary>
    public class VideoSwitchForm : DeviceSwitchForm
    {
        public VideoSwitchForm() : base(DevicePanel.SwitchType.VIDEO, "VideoSwitchForm2", "VideoSwitchForm3", "VideoSwitchForm6")
        {
            Program.MainIph.GetRecordStatus(RecordStatusReceived);
            Program.MainIph.GetUpgrdeStatus(UpgradeStatusReceived);
        }

        void RecordStatusReceived(IPHManager.RecoredNotify notify)
        {
            string uuid = Program.CharArrayToString(notify.Uuid);
            // 0 is the recording state, as CheckRecoding reports it.
            bool recording = notify.recordMgr.u8Mgr == 0;
            foreach (DevicePanel card in panelRX.ToArray().Where(card => Program.CharArrayToString(card.deviceInfo.UUID) == uuid))
                card.SetRecordStatus(recording);
            Program.mainForm.SetRecordState(uuid, recording);
        }

        void UpgradeStatusReceived(IPHManager.UpgradeStatus status)
        {
            string uuid = Program.CharArrayToString(status.UUID);
            foreach (DevicePanel card in panelTX.Concat(panelRX).ToArray().Where(card => Program.CharArrayToString(card.deviceInfo.UUID) == uuid))
                card.SetUpgradeStatus(status.status);
        }

        protected override void OnSettingClicked(DevicePanel card)
        {
            if (panelRX.Contains(card))
                new RxSetRtspForm(card.deviceInfo).ShowDialog();
        }
    }
}
