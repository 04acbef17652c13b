using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.OS;
using Plugin.Permissions;
using VadodaraByFoot.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VadodaraByFoot.Tests
{
    /// <summary>
    /// Gives each test a new stand-in device (1080 x 1920 px at density 3.0, API 23, nothing granted,
    /// Play services available, location on) and the log that the app writes on it.
    /// </summary>
    public abstract class DeviceTest : IDisposable
    {
        readonly TextWriter console = Console.Out;
        readonly StringWriter logcat = new StringWriter();
        protected readonly MainActivity Activity = new MainActivity();

        protected DeviceTest()
        {
            Resources.System = new Resources();
            Build.VERSION.SdkInt = (BuildVersionCodes)23;
            Context.GrantedPermissions = new HashSet<string>();
            GoogleApiAvailability.Instance = new GoogleApiAvailability();
            LocationServices.SettingsApi = new SettingsApi();
            LocationServices.FusedLocationApi = new FusedLocationProviderApi();
            PermissionsImplementation.Current = new PermissionsImplementation();
            Console.SetOut(logcat);
        }

        protected string Logcat => logcat.ToString();

        public void Dispose() => Console.SetOut(console);
    }
}
