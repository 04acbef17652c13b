// Stand-in for Google Play services (base and location), which run only on an Android device and
// are not served. The device's Play services status and location setting are static members
// that example/ and the tests set; ReportLocation plays the device's location provider.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Util;

namespace Android.Gms.Common
{
    public class ConnectionResult
    {
        public const int Success = 0;

        public ConnectionResult(int errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public class GoogleApiAvailability
    {
        public static GoogleApiAvailability Instance = new GoogleApiAvailability();

        // The device's Play services status: Success or an error code.
        public int Status = ConnectionResult.Success;

        public int IsGooglePlayServicesAvailable(Context context) => Status;

        // SERVICE_MISSING, SERVICE_VERSION_UPDATE_REQUIRED, SERVICE_DISABLED and SERVICE_INVALID.
        public bool IsUserResolvableError(int errorCode) => errorCode is 1 or 2 or 3 or 9;
        /// <summary>
        /// Fixed text with the code here. Android's GetErrorString returns the status name, such as
        /// SERVICE_MISSING.
        /// </summary>
        public string GetErrorString(int errorCode) => $"Google Play services error {errorCode}";
    }
}

namespace Android.Gms.Common.Apis
{
    public class Api { }

    public class Status
    {
        public Status(int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }

        /// <summary>
        /// Only logs here. Play services shows the settings dialog and later delivers its result to
        /// OnActivityResult, which in this stub the caller dispatches.
        /// </summary>
        public void StartResolutionForResult(Activity activity, int requestCode) =>
            Log.Info("GmsSettings", $"Location settings dialog started for request code {requestCode}");
    }

    public class GoogleApiClient
    {
        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(ConnectionResult result);
        }

        readonly List<IConnectionCallbacks> callbacks = new List<IConnectionCallbacks>();
        readonly List<IOnConnectionFailedListener> failedListeners = new List<IOnConnectionFailedListener>();

        /// <summary>
        /// Calls back at once and on every call. The real client connects asynchronously and does
        /// nothing when it is already connected or connecting.
        /// </summary>
        public void Connect()
        {
            int status = GoogleApiAvailability.Instance.Status;
            if (status == ConnectionResult.Success)
                callbacks.ForEach(c => c.OnConnected(null));
            else
                failedListeners.ForEach(l => l.OnConnectionFailed(new ConnectionResult(status)));
        }

        public class Builder
        {
            readonly GoogleApiClient client = new GoogleApiClient();

            public Builder(Context context) { }

            public Builder AddConnectionCallbacks(IConnectionCallbacks listener)
            {
                client.callbacks.Add(listener);
                return this;
            }

            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener)
            {
                client.failedListeners.Add(listener);
                return this;
            }

            /// <summary>
            /// Ignores the API, where the real builder adds it to the client.
            /// </summary>
            public Builder AddApi(Api api) => this;
            public GoogleApiClient Build() => client;
        }
    }
}

namespace Android.Gms.Location
{
    public interface ILocationListener
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public class LocationRequest
    {
        public const int PriorityHighAccuracy = 100;

        /// <summary>
        /// Empty bodies: the request keeps no interval or priority, unlike Play services'
        /// LocationRequest.
        /// </summary>
        public void SetInterval(long millis) { }
        public void SetFastestInterval(long millis) { }
        public void SetPriority(int priority) { }
    }

    public class LocationSettingsRequest
    {
        public class Builder
        {
            public void AddLocationRequest(LocationRequest request) { }
            public void SetAlwaysShow(bool show) { }
            public LocationSettingsRequest Build() => new LocationSettingsRequest();
        }
    }

    public class LocationSettingsResult
    {
        public Status Status { get; set; }
    }

    public static class LocationSettingsStatusCodes
    {
        public const int Success = 0;
        public const int ResolutionRequired = 6;
        public const int SettingsChangeUnavailable = 8502;
    }

    public class SettingsApi
    {
        // The device's location setting, and whether the user can turn it on from a dialog.
        public bool LocationOn = true;
        public bool LocationChangeable = true;

        public Task<LocationSettingsResult> CheckLocationSettingsAsync(GoogleApiClient client, LocationSettingsRequest locationSettingsRequest)
        {
            int code = LocationOn ? LocationSettingsStatusCodes.Success
                : LocationChangeable ? LocationSettingsStatusCodes.ResolutionRequired
                : LocationSettingsStatusCodes.SettingsChangeUnavailable;
            return Task.FromResult(new LocationSettingsResult { Status = new Status(code) });
        }
    }

    public class FusedLocationProviderApi
    {
        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        // A listener already kept has its earlier request replaced, so it is kept once.
        public Task RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener)
        {
            if (!listeners.Contains(listener))
                listeners.Add(listener);
            return Task.CompletedTask;
        }

        // A location fix from the device, reported to every listener.
        public void ReportLocation(Android.Locations.Location location) => listeners.ForEach(l => l.OnLocationChanged(location));
    }

    public static class LocationServices
    {
        public static Api API = new Api();
        public static SettingsApi SettingsApi = new SettingsApi();
        public static FusedLocationProviderApi FusedLocationApi = new FusedLocationProviderApi();
    }
}

namespace Android.Gms.Maps { }
namespace Android.Gms.Maps.Model { }
