/*
 * The Android entry activity styles the window and saves screen metrics into AppStatics. It then
 * prepares Google Play Services location: a GoogleApiClient, a high-accuracy LocationRequest, and
 * a settings request that wraps it. It asks for location permission and only then initializes
 * Xamarin.Forms and loads App. On start it connects the client and checks the device's location
 * settings. A satisfied check starts fused location updates with this activity as listener, while
 * a resolvable one shows the system dialog, whose answer comes back to OnActivityResult. Nearly
 * every method catches any exception and carries on without rethrowing.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Locations;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Runtime;
using Android.Gms.Location;
using Android.Content;
using Android.Views;
using Android.Media;
using Android.Graphics;
using VadodaraByFoot.Droid.DependencyService;
using Android.Support.V4.Widget;
using Android.Gms.Maps.Model;
using Android.Gms.Maps;
using Xamarin.Forms;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using System.Threading.Tasks;
using Android;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Java.Util;

namespace VadodaraByFoot.Droid
{
    /// <summary>
    /// Portrait only. Listing Orientation and ScreenSize in ConfigurationChanges makes Android hand
    /// those changes to the running activity instead of recreating it, so OnCreate's setup is not
    /// repeated on rotation or resize.
    /// </summary>
    [Activity(Label = "VadodaraByFoot", Icon = "@drawable/icon", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize))]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener, Android.Gms.Location.ILocationListener
    {
        /// <summary>
        /// Tag for the lifecycle log lines, kept apart from TAG, which the location and client
        /// messages use.
        /// </summary>
        readonly string logTag = "VBF";
        protected const string TAG = "location-settings";
        /// <summary>
        /// Passed to StartResolutionForResult and matched again in OnActivityResult; both places
        /// must use the same value for the settings dialog's answer to be recognised.
        /// </summary>
        protected const int REQUEST_CHECK_SETTINGS = 1;
        /// <summary>
        /// Ten seconds between requested fixes; the fastest interval below is derived as half of
        /// it, 10000 / 2 = 5000 ms, so the two stay proportional if this changes.
        /// </summary>
        public const long UPDATE_INTERVAL_IN_MILLISECONDS = 10000;
        public const long FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS = UPDATE_INTERVAL_IN_MILLISECONDS / 2;

        protected const string KEY_REQUESTING_LOCATION_UPDATES = "requesting-location-updates";
        protected const string KEY_LOCATION = "location";
        protected const string KEY_LAST_UPDATED_TIME_STRING = "last-updated-time-string";

        /// <summary>
        /// Built in OnCreate and connected in OnStart, which dereferences it; if building failed
        /// and was swallowed, OnStart's call throws and is caught there.
        /// </summary>
        protected GoogleApiClient mGoogleApiClient;
        protected LocationRequest mLocationRequest;
        protected LocationSettingsRequest mLocationSettingsRequest;
        protected Android.Locations.Location mCurrentLocation;
        /// <summary>
        /// False from OnCreate until StartLocationUpdates finishes its request; a failed request
        /// leaves it false.
        /// </summary>
        protected bool mRequestingLocationUpdates;

        /// <summary>
        /// Request code given to RequestPermissions; the answer arrives in
        /// OnRequestPermissionsResult, which forwards it to Plugin.Permissions.
        /// </summary>
        const int RequestLocationId = 0;
        /// <summary>
        /// Both coarse and fine location are requested together, though GetLocationPermissionAsync
        /// checks only the fine one to decide whether to ask.
        /// </summary>
        readonly string[] Permissions =
        {
            Manifest.Permission.AccessCoarseLocation,
            Manifest.Permission.AccessFineLocation
        };

        /// <summary>
        /// GetLocationPermissionAsync has no await inside, so its task is already complete when
        /// awaited; Forms initialization therefore runs in this same call without waiting for the
        /// user's answer to the permission prompt.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);           

            ActionBar.SetIcon(Android.Resource.Color.Transparent);
            var window = Window;
            // Clearing TranslucentStatus and enabling DrawsSystemBarBackgrounds lets the window
            // paint the status bar itself, which SetStatusBarColor needs to take effect.
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#018AB5"));
            base.TitleColor = Android.Graphics.Color.White;
            this.Window.SetSoftInputMode(SoftInput.AdjustResize);

            // Keeps the display awake for as long as this activity's window is visible.
            Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
            // Both helpers fill AppStatics before App is constructed, so the shared sizes are
            // ready when the Forms app loads.
            getDeviceSize();
            getActionbarHeight();
            CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();

            Xamarin.FormsMaps.Init(this, bundle);
            DisplayMetrics dm = Resources.DisplayMetrics;
            // Pixels divided by density, truncated by the cast: 1080 px at density 2.625 gives
            // 411.43, stored as 411 dp.
            int widthInDp = (int)((dm.WidthPixels) / dm.Density);
            int heightInDp = (int)((dm.HeightPixels) / dm.Density);

            // Initializations for First Time Foreground Service 
            mRequestingLocationUpdates = false;          
            // Building the GoogleApi client
            BuildGoogleApiClient();
            // Creating location request 
            CreateLocationRequest();
            // For LocationSettings 
            BuildLocationSettingsRequest();
            //checkPermission for Android Version greater than 6.0
            await GetLocationPermissionAsync();
            Xamarin.Forms.Forms.Init(this, bundle);
            // App receives the dp width and height computed above, plus a third argument of zero.
            LoadApplication(new App(widthInDp, heightInDp, 0));

            // For Material design Border color
            if ((int)Android.OS.Build.VERSION.SdkInt > 23)
            {
                App.VersionSDKCheck = false;
            }
            else
            {
                App.VersionSDKCheck = true;
            }

            this.Window.SetSoftInputMode(SoftInput.AdjustResize);
        }

        /// <summary>
        /// Connect returns without waiting for OnConnected, so the settings check is issued
        /// straight after it rather than from the connection callback.
        /// </summary>
        protected override async void OnStart()
        {
            try
            {
                base.OnStart();

                // Connect the client.
                mGoogleApiClient.Connect();
                await CheckLocationSettings();
            }
            catch (Exception ex)
            {
                // The message string is built and dropped, so any failure here is silently ignored
                // and the lifecycle continues.
                ex.Message.ToString();
            }
        }

        async protected override void OnResume()
        {
            try
            {
                Android.Util.Log.Debug(logTag, "OnResume: app is moving into foreground");
                base.OnResume();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        protected override void OnPause()
        {
            try
            {
                Android.Util.Log.Debug(logTag, "OnPause: app is moving to background");
                base.OnPause();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        } 

        protected override void OnDestroy()
        {
                       
            try
            {
                Android.Util.Log.Debug(logTag, "OnDestroy: app is becoming inactive");
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// True only when Play Services reports Success. A resolvable error is only logged, an
        /// unresolvable one also finishes this activity, and both cases return false, as does any
        /// exception.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            try
            {
                int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
                if (resultCode != ConnectionResult.Success)
                {
                    if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                        Log.Info("MainActivity", GoogleApiAvailability.Instance.GetErrorString(resultCode));
                    else
                    {
                        Log.Info("MainActivity", "Sorry, this device is not supported");
                        Finish();
                    }
                    return false;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// A density below 0.75 matches no branch, leaving AndroidScreenResolutionType at whatever
        /// it held before.
        /// </summary>
        public void getDeviceSize()
        {
            DisplayMetrics dm = Resources.DisplayMetrics;
            int widthInDp = (int)((dm.WidthPixels) / dm.Density);
            int heightInDp = (int)((dm.HeightPixels) / dm.Density);

            AppStatics.DeviceWidth = widthInDp;
            AppStatics.DeviceHeight = heightInDp;

            float den = Resources.DisplayMetrics.Density;
            // Each value that the density reaches overwrites the bucket before it, so a density
            // between two values, such as 2.625, takes the bucket of the value below it, as
            // densities 2.5, 3.5 and 4.5 do.
            if (den >= 0.75)
                AppStatics.AndroidScreenResolutionType = "ldpi";
            if (den >= 1)
                AppStatics.AndroidScreenResolutionType = "mdpi";
            if (den >= 1.5)
                AppStatics.AndroidScreenResolutionType = "hdpi";
            if (den >= 2)
                AppStatics.AndroidScreenResolutionType = "xhdpi";
            if (den >= 2.5)
                AppStatics.AndroidScreenResolutionType = "xhdpi";
            if (den >= 3)
                AppStatics.AndroidScreenResolutionType = "xxhdpi";
            if (den >= 3.5)
                AppStatics.AndroidScreenResolutionType = "xxhdpi";
            if (den >= 4)
                AppStatics.AndroidScreenResolutionType = "xxxhdpi";
            if (den >= 4.5)
                AppStatics.AndroidScreenResolutionType = "xxxhdpi";
        }
        
        public void getActionbarHeight()
        {
            DisplayMetrics dm = Resources.DisplayMetrics;
            TypedValue tv = new TypedValue();
            if (Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, tv, true))
            {
                // Resolves the theme's action bar size to pixels, then converts to dp: 168 px at
                // density 3.0 gives 56. If the attribute does not resolve, ActionBarHeight keeps
                // its earlier value.
                AppStatics.ActionBarHeight = (int)(TypedValue.ComplexToDimensionPixelSize(tv.Data, Resources.DisplayMetrics) / dm.Density);
            }
        }

        /// <summary>
        /// Only on API 23 and above, where runtime permissions exist; RequestPermissions returns at
        /// once, and the user's choice arrives later through OnRequestPermissionsResult.
        /// </summary>
        private async Task GetLocationPermissionAsync()
        {
            try
            {
                //check permission
                if((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
                        RequestPermissions(Permissions, RequestLocationId);
                }                
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /* To BUILD the GoogleApiClient */
        protected void BuildGoogleApiClient()
        {
            try
            {
                Log.Info(TAG, "Building GoogleApiClient");
                // Registers this activity for connection success, suspension and failure
                // callbacks, and adds the LocationServices API that the settings check and fused
                // updates use.
                mGoogleApiClient = new GoogleApiClient.Builder(this)
                    .AddConnectionCallbacks(this)
                    .AddOnConnectionFailedListener(this)
                    .AddApi(LocationServices.API).Build();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /* To CREATE a location Request */
        protected void CreateLocationRequest()
        {
            try
            {
                mLocationRequest = new LocationRequest();
                mLocationRequest.SetInterval(UPDATE_INTERVAL_IN_MILLISECONDS);
                mLocationRequest.SetFastestInterval(FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS);
                // High accuracy asks the fused provider for the most precise fixes, at the
                // intervals set above.
                mLocationRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        protected void BuildLocationSettingsRequest()
        {
            try
            {
                LocationSettingsRequest.Builder builder = new LocationSettingsRequest.Builder();
                // Reads mLocationRequest, so CreateLocationRequest must run first; OnCreate keeps
                // that order.
                builder.AddLocationRequest(mLocationRequest);
                // Marks location as needed for the app to continue, which shapes the resolution
                // dialog the settings check can produce.
                builder.SetAlwaysShow(true);
                mLocationSettingsRequest = builder.Build();
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Awaits the settings check for mLocationSettingsRequest and passes the result on, so
        /// location updates can only begin through HandleResult.
        /// </summary>
        protected async Task CheckLocationSettings()
        {
            try
            {
                // Check Settings are set for Location are correct
                var result = await
                    LocationServices.SettingsApi.CheckLocationSettingsAsync(
                        mGoogleApiClient, mLocationSettingsRequest);
                await HandleResult(result);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        public async Task HandleResult(LocationSettingsResult locationSettingsResult)
        {
            try
            {
                var status = locationSettingsResult.Status;
                // Only three status codes are handled; any other code matches no case and leaves
                // the method without action.
                switch (status.StatusCode)
                {
                    case LocationSettingsStatusCodes.Success:
                        Log.Info(TAG, "All location settings are satisfied.");
                        await StartLocationUpdates();
                        break;
                    // The dialog is only launched here; even if the user agrees, this branch
                    // starts no updates.
                    case LocationSettingsStatusCodes.ResolutionRequired:
                        Log.Info(TAG, "Location settings are not satisfied. Show the user a dialog toupgrade location settings ");
                        try
                        {
                            // Show the dialog by calling startResolutionForResult(), and check the result
                            // in onActivityResult().
                            status.StartResolutionForResult(this, REQUEST_CHECK_SETTINGS);
                        }
                        catch (IntentSender.SendIntentException)
                        {
                            Log.Info(TAG, "PendingIntent unable to execute request.");
                        }
                        break;
                    case LocationSettingsStatusCodes.SettingsChangeUnavailable:
                        Log.Info(TAG, "Location settings are inadequate, and cannot be fixed here. Dialog not created.");
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Only the settings-dialog request code is examined. Ok just logs and Canceled does
        /// nothing, so neither answer starts location updates.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                switch (requestCode)
                {
                    case REQUEST_CHECK_SETTINGS:
                        switch (resultCode)
                        {
                            case Result.Ok:
                                Log.Info(TAG, "User agreed to make required location settings changes.");
                                break;
                            case Result.Canceled:
                                break;
                        }
                        break;
                }
            }
            catch(Exception ex)
            {
                ex.Message.ToString();
            }
        }
               
        /// <summary>
        /// Connecting only logs; updates are not started from this callback but from the Success
        /// branch of HandleResult.
        /// </summary>
        public void OnConnected(Bundle connectionHint)
        {
            try
            {
                Log.Info(TAG, "Connected to GoogleApiClient");
            }
            catch(Exception ex)
            {
                ex.Message.ToString();
            }
        }

        public void OnConnectionSuspended(int cause)
        {
            Log.Info(TAG, "Connection suspended");           
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
            // Refer to the javadoc for ConnectionResult for more details.
            Log.Info(TAG, "Connection failed: ConnectionResult.getErrorCode() = " + result.ErrorCode);
        }

        /// <summary>
        /// Receives each fix from the fused provider registered in StartLocationUpdates; it logs
        /// the event and does not read the location argument.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {
            Log.Info(TAG, "Location Changed");
        }

        protected async Task StartLocationUpdates()
        {
            try
            {
                // This activity is passed as the listener, so fixes arrive in OnLocationChanged at
                // the request's intervals.
                await LocationServices.FusedLocationApi.RequestLocationUpdates(mGoogleApiClient, mLocationRequest, this);
                // Set only after the request completes; if it throws, control jumps to the catch
                // and the flag keeps its previous value.
                mRequestingLocationUpdates = true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum]Android.Content.PM.Permission[] grantResults)
        {
            // Forwards every permission result to Plugin.Permissions so its own pending requests
            // can complete; the base implementation is not called.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
