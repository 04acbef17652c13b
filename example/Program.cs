// Plays Android's part for MainActivity on the stand-in device of stubs/: one visit to the app as
// a phone would make it. Arguments (optional): width and height in px, density, API level, and
// then Play services' status (0 available, else a ConnectionResult error code).
// Its output is the app's log.
using System;
using System.Globalization;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.OS;
using Plugin.Permissions;
using VadodaraByFoot;
using VadodaraByFoot.Droid;

var metrics = Resources.System.DisplayMetrics;
if (args.Length >= 4)
{
    metrics.WidthPixels = int.Parse(args[0]);
    metrics.HeightPixels = int.Parse(args[1]);
    metrics.Density = float.Parse(args[2], CultureInfo.InvariantCulture);
    Build.VERSION.SdkInt = (BuildVersionCodes)int.Parse(args[3]);
}
if (args.Length == 5)
    GoogleApiAvailability.Instance.Status = int.Parse(args[4]);
// Location is off on this phone until the user turns it on from the settings dialog.
LocationServices.SettingsApi.LocationOn = false;

var activity = new MainActivity();
activity.PerformCreate(null);
activity.PerformStart();
activity.PerformResume();
Console.WriteLine($"AppStatics: {AppStatics.DeviceWidth} x {AppStatics.DeviceHeight} dp, {AppStatics.AndroidScreenResolutionType}, action bar {AppStatics.ActionBarHeight} dp; App.VersionSDKCheck {App.VersionSDKCheck}");
Console.WriteLine($"IsPlayServicesAvailable: {activity.IsPlayServicesAvailable()}");
if (activity.IsFinishing)
{
    // The system closes a finished activity.
    activity.PerformPause();
    activity.PerformDestroy();
    return;
}

// The user grants location in the permission dialog.
string[] permissions = { Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation };
Context.GrantedPermissions.UnionWith(permissions);
activity.OnRequestPermissionsResult(0, permissions, new[] { Permission.Granted, Permission.Granted });
Console.WriteLine($"Plugin.Permissions holds: {string.Join(", ", PermissionsImplementation.Current.Results)}");

// The user turns location on in the settings dialog.
LocationServices.SettingsApi.LocationOn = true;
activity.DispatchActivityResult(1, Result.Ok, null);

// To the background and back: the settings check now passes and location updates start.
activity.PerformPause();
activity.PerformStart();
activity.PerformResume();
LocationServices.FusedLocationApi.ReportLocation(new Android.Locations.Location());
// Play services' process restarts, which suspends the client's connection (CAUSE_SERVICE_DISCONNECTED).
activity.OnConnectionSuspended(1);

activity.PerformPause();
activity.PerformDestroy();
