/*
 * WPF media player control over a VLC control. Setting MediaSource to a non-null Uri loads that
 * media through StartPlaying. The play button then toggles between play and pause. A shared
 * myPositionChanging flag coordinates the slider: mouse down sets it and detaches the position
 * listener, value changes seek while it is set, and mouse up seeks to the final value, reattaches
 * the listener and clears the flag. The time label is recomputed from the player's position and
 * the media duration.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops.Signatures;
using Vlc.DotNet.Core.Medias;
using Vlc.DotNet.Wpf;

namespace Helper.Controls {
    /// <summary> Interaction logic for VlcPlayer.xaml </summary>
    public partial class VlcPlayer : IDisposable {

        public static readonly DependencyProperty MediaSourceProperty =
            DependencyProperty.Register(
                "MediaSource",
                typeof( Uri ),
                typeof( VlcPlayer ),
                new PropertyMetadata(null, (o, e) => {
                    // Setting the property back to null does not stop or unload the current media,
                    // because only non-null values trigger loading.
                    if( e.NewValue != null && e.NewValue != DependencyProperty.UnsetValue ) {
                        (( VlcPlayer )o).StartPlaying();
                    }
                })
            );

        public Uri MediaSource {
            get {
                return ( Uri )GetValue( MediaSourceProperty );
            }
            set {
                SetValue( MediaSourceProperty, value );
            }
        }

        /// <summary>
        /// True while the user drags the slider. It stops player position updates from overwriting
        /// the slider and makes slider changes seek immediately.
        /// </summary>
        private bool myPositionChanging;

        public VlcPlayer() {
            // The VLC context is static, so only the first control constructed configures it from
            // a fixed install folder. Initialization errors are swallowed, so the control still
            // builds even if VLC failed to start.
            if( !VlcContext.IsInitialized ) {
                try {
                    VlcContext.LibVlcDllsPath = "C:\\Program Files (x86)\\VideoLAN\\VLC";
                    VlcContext.LibVlcPluginsPath = "C:\\Program Files (x86)\\VideoLAN\\VLC\\plugins";
                    VlcContext.StartupOptions.IgnoreConfig = true;
                    VlcContext.StartupOptions.LogOptions.LogInFile = false;
                    VlcContext.StartupOptions.LogOptions.ShowLoggerConsole = false;
                    VlcContext.StartupOptions.LogOptions.Verbosity = VlcLogVerbosities.None;

                    VlcContext.StartupOptions.AddOption( "--no-video-title-show" );
                    VlcContext.Initialize();
                }
                catch {
                }
            }

            InitializeComponent();

            myVlcControl.VideoProperties.Scale = 2;
            // Shows elapsed and total time as hh:mm:ss. Only the Hours component is used, so
            // 1:05:09 of 2:00:00 shows "01:05:09 / 02:00:00", but a 25-hour total would show 01.
            myVlcControl.TimeChanged += ( o, e ) => {
                if( myVlcControl.Media == null )
                    return;
                TimeSpan current = e.Data;
                TimeSpan end = myVlcControl.Media.Duration;
                durationText.Text = string.Format( "{0:00}:{1:00}:{2:00} / {3:00}:{4:00}:{5:00}",
                    current.Hours,
                    current.Minutes,
                    current.Seconds,
                    end.Hours,
                    end.Minutes,
                    end.Seconds );
            };
        }

        ~VlcPlayer() {
            myVlcControl.Stop();
            VlcContext.CloseAll();
        }

        /// <summary>
        /// Performs the same stop and context shutdown as the finalizer, then suppresses
        /// finalization so that cleanup is not repeated later.
        /// </summary>
        public void Dispose() {
            myVlcControl.Stop();
            VlcContext.CloseAll();
            GC.SuppressFinalize( this );
        }

        private LibVlc.Media.States PlayerState {
            get {
                return myVlcControl.State;
            }
        }

        /// <summary> Plays or pauses the player. If player playing - it pauses, if player paused or stopped -
        /// player starts playing. </summary>
        private void PlayOrPause() {
            // Only Playing leads to Pause. Paused, Stopped and every other state fall through to
            // Play.
            switch( PlayerState ) {
                case LibVlc.Media.States.Playing:
                myVlcControl.Pause();
                break;
                case LibVlc.Media.States.Paused:
                myVlcControl.Play();
                break;
                default:
                myVlcControl.Play();
                break;
            }
        }

        /// <summary> Starts playing the media source </summary>
        private void StartPlaying() {
            // The Uri is converted to a string path for PathMedia; OnClickPlay calls this only once
            // a source is set.
            myVlcControl.Media = new PathMedia( MediaSource.ToString() );
            // Duration is known only after parsing, so the label shows total length once parsing
            // completes. Each call creates a new media object with its own handler.
            myVlcControl.Media.ParsedChanged +=
                ( o, e ) => {
                    durationText.Text = string.Format( "Duration: {0:00}:{1:00}:{2:00}", myVlcControl.Media.Duration.Hours, myVlcControl.Media.Duration.Minutes, myVlcControl.Media.Duration.Seconds );
                };
            myVlcControl.PlaybackMode = LibVlc.MediaListPlayer.PlaybackModes.Repeat;
        }

        private void OnClickPlay( object sender, RoutedEventArgs e ) {
            // The first click with no media loaded only loads MediaSource through StartPlaying.
            // Later clicks toggle play and pause.
            if( myVlcControl.Media == null ) {
                if( MediaSource != null )
                    StartPlaying();
            } else {
                PlayOrPause();
            }
        }

        private void OnClickStop( object sender, RoutedEventArgs e ) {
            myVlcControl.Stop();
            // Resets the slider to the start, because Position is a fraction of the media length.
            position.Value = 0;
        }

        private void VlcControlOnPositionChanged( VlcControl sender, VlcEventArgs<float> e ) {

            // Ignores player updates during a drag, so the thumb stays where the user holds it.
            if( myPositionChanging )
                return;

            position.Value = e.Data;
        }

        private void SliderMouseLeftButtonUp( object sender, System.Windows.Input.MouseButtonEventArgs e ) {
            // Seeks to the released value before reattaching the listener, so the next player
            // update reflects the new position.
            myVlcControl.Position = ( float )position.Value;
            myVlcControl.PositionChanged += VlcControlOnPositionChanged;
            myPositionChanging = false;
        }

        private void SliderValueChanged( object sender, RoutedPropertyChangedEventArgs<double> e ) {
            if( myPositionChanging ) {
                myVlcControl.Position = ( float )e.NewValue;
            }

            // The label uses the player's Position rather than e.NewValue. With no media the
            // duration is zero and both halves read 00:00:00. For example, 10 minutes at 0.25
            // gives "00:02:30 / 00:10:00".
            var duration = myVlcControl.Media == null ? TimeSpan.Zero : myVlcControl.Media.Duration;
            var curr = TimeSpan.FromMilliseconds( duration.TotalMilliseconds * myVlcControl.Position );

            durationText.Text = string.Format( "{0:00}:{1:00}:{2:00} / {3:00}:{4:00}:{5:00}",
                    curr.Hours,
                    curr.Minutes,
                    curr.Seconds,
                    duration.Hours,
                    duration.Minutes,
                    duration.Seconds );
        }

        private void SliderMouseLeftButtonDown( object sender, System.Windows.Input.MouseButtonEventArgs e ) {
            myPositionChanging = true;
            // Detaches the listener so that player updates during the drag cannot move the thumb.
            myVlcControl.PositionChanged -= VlcControlOnPositionChanged;
        }
    }
}
