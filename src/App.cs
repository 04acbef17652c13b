using Xamarin.Forms;

namespace VadodaraByFoot
{
    /// <summary>
    /// The shared Xamarin.Forms app. It receives the screen size in dp.
    /// </summary>
    public class App : Application
    {
        // For Material design Border color
        public static bool VersionSDKCheck;

        public App(int width, int height, int value)
        {
            AppStatics.DeviceWidth = width;
            AppStatics.DeviceHeight = height;
            MainPage = new ContentPage();
        }
    }
}
