/*
 * Plays a looping audio asset through one shared MediaPlayer, registered as the Xamarin.Forms
 * dependency for IAudio. PlayAudioFile releases any earlier player before building a new one,
 * StopAudioFile stops it, and restart either prepares the existing player again or builds one if
 * none exists.
 */
using Android.App;
using Android.Content.Res;
using Android.Media;
using FormsWithCocosSharp;

[assembly: Xamarin.Forms.Dependency(typeof(AudioPlayEx.Droid.AudioService))]

namespace AudioPlayEx.Droid {
    /// <summary>
    /// AudioService is Android Dependency Serviceが必要とするIAudioインターフェースを実装。
    /// </summary>
    public class AudioService : IAudio {
        MediaPlayer player;
        public AudioService() {
        }
        public void PlayAudioFile(string fileName) {
            if (player != null) player.Release();
            player = new MediaPlayer();
            AssetFileDescriptor fd = Application.Context.Assets.OpenFd(fileName);
            player.Looping = true;

            // The handler is attached before Prepare so that the Prepared event starts playback.
            player.Prepared += (s, e) => { player.Start(); };

            player.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
            fd.Close();
            player.Prepare();
        }

        public void StopAudioFile() {
            if (player != null) player.Stop();
        }

        public void restart(string fileName) {
            if (player != null) {
                // A stopped player must be prepared again before it can play, and doing so fires
                // the Prepared handler, which calls Start.
                if (!player.IsPlaying)
                    player.Prepare();
            } else {
                player = new MediaPlayer();
                AssetFileDescriptor fd = Application.Context.Assets.OpenFd(fileName);
                player.Looping = true;

                player.Prepared += (s, e) => { player.Start(); };

                player.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
                fd.Close();
                player.Prepare();
            }
        }
    }

}
