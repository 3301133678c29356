// Stand-in for the EasyPlayer RTSP player (namespace EasyPlayerManager), a video renderer that
// can't be had here: it keeps what it was asked to play and reports it, and draws nothing.
using System;

namespace EasyPlayerManager
{
    public class EasyPlayer
    {
        /// <summary>The address playing, or null.</summary>
        public string Url { get; private set; }

        public bool StartPlay(string url, IntPtr hwnd, int mode)
        {
            Url = url;
            return true;
        }

        public void StopPlay()
        {
            Url = null;
        }

        public bool IsPlaying()
        {
            return Url != null;
        }

        public bool IsBlink()
        {
            return false;
        }
    }
}
