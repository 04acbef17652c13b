using Android;
using Android.Content.PM;
using Android.Gms.Common;
using Plugin.Permissions;
using Xunit;

namespace VadodaraByFoot.Tests
{
    public class CallbackTests : DeviceTest
    {
        [Fact]
        public void PermissionResultReachesThePlugin()
        {
            Activity.OnRequestPermissionsResult(0, new[] { Manifest.Permission.AccessFineLocation }, new[] { Permission.Denied });

            Assert.Equal(Permission.Denied, PermissionsImplementation.Current.Results[Manifest.Permission.AccessFineLocation]);
        }

        /// <summary>
        /// Only Success counts as available. Only a code that the stub's IsUserResolvableError
        /// rejects (18 here, not 1, 2, 3 or 9) finishes the activity.
        /// </summary>
        [Theory]
        [InlineData(ConnectionResult.Success, true, false)]
        [InlineData(2, false, false)] // SERVICE_VERSION_UPDATE_REQUIRED, which the user can resolve
        [InlineData(18, false, true)] // SERVICE_UPDATING, which the user cannot
        public void PlayServicesCheckFinishesOnlyOnAnErrorTheUserCannotResolve(int status, bool available, bool finishing)
        {
            GoogleApiAvailability.Instance.Status = status;

            Assert.Equal(available, Activity.IsPlayServicesAvailable());
            Assert.Equal(finishing, Activity.IsFinishing);
        }

        [Fact]
        public void ConnectionCallbacksLog()
        {
            Activity.PerformCreate(null);
            Activity.PerformStart();
            Assert.Contains("I/location-settings: Connected to GoogleApiClient", Logcat);

            // A non-zero status makes the stub's Connect report failure with that code, so the
            // second start logs it.
            GoogleApiAvailability.Instance.Status = 1;
            Activity.PerformStart();
            Assert.Contains("I/location-settings: Connection failed: ConnectionResult.getErrorCode() = 1", Logcat);

            Activity.OnConnectionSuspended(1);
            Assert.Contains("I/location-settings: Connection suspended", Logcat);
        }

        [Fact]
        public void LifecycleLogs()
        {
            Activity.PerformResume();
            Activity.PerformPause();
            Activity.PerformDestroy();

            // An exact match, so these calls may log nothing else. Carriage returns are dropped so
            // the check also holds with Windows line endings.
            Assert.Equal("D/VBF: OnResume: app is moving into foreground\nD/VBF: OnPause: app is moving to background\nD/VBF: OnDestroy: app is becoming inactive\n", Logcat.Replace("\r", ""));
        }
    }
}
