using Android.Media;

namespace VadodaraByFoot.Droid.DependencyService
{
    /// <summary>
    /// The app's audio player, created before the shared app starts.
    /// </summary>
    public static class CrossSimpleAudioPlayer
    {
        public static MediaPlayer Current;

        public static void CreateSimpleAudioPlayer()
        {
            Current = new MediaPlayer();
        }
    }
}
