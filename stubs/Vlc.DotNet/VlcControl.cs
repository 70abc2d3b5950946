// Stand-in for the Vlc.DotNet WPF control, which can't be had here: it keeps the player's state and shows nothing.
using System;
using System.Windows;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops.Signatures;
using Vlc.DotNet.Core.Medias;

namespace Vlc.DotNet.Wpf
{
    public class VlcVideoProperties
    {
        public float Scale { get; set; }
    }

    public class VlcControl : FrameworkElement
    {
        public PathMedia Media { get; set; }
        public LibVlc.Media.States State { get; private set; }
        public float Position { get; set; }
        public LibVlc.MediaListPlayer.PlaybackModes PlaybackMode { get; set; }
        public VlcVideoProperties VideoProperties { get; } = new VlcVideoProperties();

        public event VlcEventHandler<VlcControl, TimeSpan> TimeChanged;
        public event VlcEventHandler<VlcControl, float> PositionChanged;

        /// <summary>
        /// This stub only sets State and never raises TimeChanged or PositionChanged. The library's
        /// control raises them while media plays.
        /// </summary>
        public void Play()
        {
            State = LibVlc.Media.States.Playing;
        }

        public void Pause()
        {
            State = LibVlc.Media.States.Paused;
        }

        public void Stop()
        {
            State = LibVlc.Media.States.Stopped;
        }
    }
}
