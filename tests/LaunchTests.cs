using Android;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using VadodaraByFoot.Droid;
using VadodaraByFoot.Droid.DependencyService;
using Xamarin;
using Xamarin.Forms;
using Xunit;

namespace VadodaraByFoot.Tests
{
    public class LaunchTests : DeviceTest
    {
        [Fact]
        public void LaunchStylesTheWindowMeasuresTheScreenAndLoadsTheApp()
        {
            // The expected flags lack TranslucentStatus, so launch must clear it.
            Activity.Window.AddFlags(WindowManagerFlags.TranslucentStatus); // as a translucent theme sets it
            // Statics outlive each test, so clearing them shows that this launch sets each one.
            CrossSimpleAudioPlayer.Current = null;
            Device.PlatformServices = null;
            Application.Current = null;
            FormsMaps.IsInitialized = false;

            Activity.PerformCreate(null);

            var window = Activity.Window;
            Assert.Equal(WindowManagerFlags.KeepScreenOn | WindowManagerFlags.DrawsSystemBarBackgrounds, window.Flags);
            Assert.Equal(unchecked((int)0xFF018AB5), window.StatusBarColor.Argb);
            Assert.Equal(SoftInput.AdjustResize, window.SoftInputMode);
            // 1080 x 1920 px at density 3.0 gives 360 x 640 dp. 56 dp is the action bar height
            // that the stub theme resolves.
            Assert.Equal((360, 640, "xxhdpi", 56), (AppStatics.DeviceWidth, AppStatics.DeviceHeight, AppStatics.AndroidScreenResolutionType, AppStatics.ActionBarHeight));
            Assert.NotNull(CrossSimpleAudioPlayer.Current);
            Assert.NotNull(Device.PlatformServices);
            Assert.True(FormsMaps.IsInitialized);
            Assert.NotNull(Assert.IsType<App>(Application.Current).MainPage);
            Assert.True(App.VersionSDKCheck);
            Assert.Contains("Requesting android.permission.ACCESS_COARSE_LOCATION, android.permission.ACCESS_FINE_LOCATION (request code 0)", Logcat);
        }

        [Fact]
        public void NoLocationRequestWhenFineLocationIsGrantedOrBelowApi23()
        {
            Context.GrantedPermissions.Add(Manifest.Permission.AccessFineLocation);
            new MainActivity().PerformCreate(null);
            Context.GrantedPermissions.Clear();
            // Fine location is granted in the first launch and the API level is 22 in the second,
            // so neither launch may request permissions.
            Build.VERSION.SdkInt = (BuildVersionCodes)22;
            new MainActivity().PerformCreate(null);

            Assert.DoesNotContain("Requesting", Logcat);
        }

        [Fact]
        public void VersionSDKCheckIsFalseAboveApi23()
        {
            Build.VERSION.SdkInt = (BuildVersionCodes)24;
            Activity.PerformCreate(null);

            Assert.False(App.VersionSDKCheck);
        }

        [Fact]
        public void DensityBetweenTwoValuesTakesTheBucketBelow()
        {
            // The sentinel shows the value is overwritten. 2.625 lies between xhdpi (2.0) and
            // xxhdpi (3.0), and the lower bucket is expected.
            AppStatics.AndroidScreenResolutionType = "before";
            Resources.System.DisplayMetrics.Density = 2.625f;
            Activity.PerformCreate(null);

            Assert.Equal("xhdpi", AppStatics.AndroidScreenResolutionType);
        }
    }
}
