using System;
using Android.App;
using Android.Gms.Location;
using Xunit;

namespace VadodaraByFoot.Tests
{
    public class LocationTests : DeviceTest
    {
        [Fact]
        public void LocationOnStartsUpdatesThatReachTheActivity()
        {
            Activity.PerformCreate(null);
            Activity.PerformStart();
            // Plays the device's location fix. It reaches the activity only if start registered
            // the activity as a listener.
            LocationServices.FusedLocationApi.ReportLocation(new Android.Locations.Location());

            Assert.Contains("I/location-settings: All location settings are satisfied.", Logcat);
            Assert.Contains("I/location-settings: Location Changed", Logcat);
        }

        [Theory]
        [InlineData(true, "Location settings dialog started for request code 1")]
        [InlineData(false, "Location settings are inadequate, and cannot be fixed here. Dialog not created.")]
        public void LocationOffShowsTheSettingsDialogOnlyWhereItCanBeChanged(bool changeable, string expected)
        {
            LocationServices.SettingsApi.LocationOn = false;
            LocationServices.SettingsApi.LocationChangeable = changeable;
            Activity.PerformCreate(null);
            Activity.PerformStart();

            Assert.Contains(expected, Logcat);
            // Checks that the dialog starts in the changeable case alone, beyond the expected line
            // appearing.
            Assert.Equal(changeable, Logcat.Contains("dialog started"));
        }

        [Fact]
        public void OnlyOkForTheSettingsRequestIsLogged()
        {
            Activity.DispatchActivityResult(1, Result.Canceled, null);
            Activity.DispatchActivityResult(2, Result.Ok, null);
            Assert.Equal("", Logcat);

            Activity.DispatchActivityResult(1, Result.Ok, null);
            Assert.Equal("I/location-settings: User agreed to make required location settings changes." + Environment.NewLine, Logcat);
        }
    }
}
