// Stand-in for the Vlc.DotNet player library, which can't be had here: it loads no VLC and decodes nothing.
using System;
using System.Collections.Generic;

namespace Vlc.DotNet.Core
{
    public enum VlcLogVerbosities
    {
        None
    }

    public class VlcLogOptions
    {
        public bool LogInFile { get; set; }
        public bool ShowLoggerConsole { get; set; }
        public VlcLogVerbosities Verbosity { get; set; }
    }

    public class VlcStartupOptions
    {
        private readonly List<string> options = new List<string>();

        public bool IgnoreConfig { get; set; }
        public VlcLogOptions LogOptions { get; } = new VlcLogOptions();

        public void AddOption(string option)
        {
            options.Add(option);
        }
    }

    /// <summary>
    /// The process-wide player context: it only remembers its paths, its options and whether it was
    /// initialized.
    /// </summary>
    public static class VlcContext
    {
        public static bool IsInitialized { get; private set; }
        public static string LibVlcDllsPath { get; set; }
        public static string LibVlcPluginsPath { get; set; }
        public static VlcStartupOptions StartupOptions { get; } = new VlcStartupOptions();

        public static void Initialize()
        {
            IsInitialized = true;
        }

        public static void CloseAll()
        {
            IsInitialized = false;
        }
    }

    public class VlcEventArgs<TData> : EventArgs
    {
        public VlcEventArgs(TData data)
        {
            Data = data;
        }

        public TData Data { get; private set; }
    }

    public delegate void VlcEventHandler<TSender, TData>(TSender sender, VlcEventArgs<TData> e);
}

namespace Vlc.DotNet.Core.Interops.Signatures
{
    public static class LibVlc
    {
        public static class Media
        {
            public enum States
            {
                Stopped,
                Playing,
                Paused
            }
        }

        public static class MediaListPlayer
        {
            public enum PlaybackModes
            {
                Default,
                Repeat
            }
        }
    }
}

namespace Vlc.DotNet.Core.Medias
{
    /// <summary>
    /// A media file by its path. Nothing parses it, so its duration stays zero.
    /// </summary>
    public class PathMedia
    {
        public PathMedia(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
        public TimeSpan Duration { get; private set; }

        public event VlcEventHandler<PathMedia, bool> ParsedChanged;
    }
}
