// Stand-in for Mono.Android: a phone, as far as MainActivity uses one. Android runs only on a
// device and is not served, so this keeps the device's state in static members that example/
// and the tests set, and the Perform* and Dispatch* methods play the system's side.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android
{
    /// <summary>
    /// Manifest.Permission, ActionBarSize and Color.Transparent hold real constants, so this
    /// comment only covers where the stub differs from Android.
    /// </summary>
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }

    public static class Resource
    {
        public static class Attribute
        {
            public const int ActionBarSize = 0x010102eb;
        }

        public static class Color
        {
            public const int Transparent = 0x0106000d;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.OS
{
    public class Bundle { }
    public enum BuildVersionCodes { }

    public static class Build
    {
        public static class VERSION
        {
            // The device's API level.
            public static BuildVersionCodes SdkInt = (BuildVersionCodes)23;
        }
    }
}

namespace Android.Graphics
{
    public readonly record struct Color(int Argb)
    {
        public static Color White => new Color(-1);

        // Takes #RRGGBB or #AARRGGBB; the first is opaque.
        public static Color ParseColor(string colorString)
        {
            // Only the hex forms are handled here. Android's ParseColor also accepts color names
            // such as red, which this stub does not recognize.
            var argb = Convert.ToUInt32(colorString.Substring(1), 16);
            return new Color((int)(colorString.Length == 7 ? argb | 0xFF000000 : argb));
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to standard output, where Android's Log writes to logcat.
        /// </summary>
        public static void Debug(string tag, string msg) => Console.WriteLine($"D/{tag}: {msg}");
        public static void Info(string tag, string msg) => Console.WriteLine($"I/{tag}: {msg}");
    }

    public class DisplayMetrics
    {
        public int WidthPixels = 1080;
        public int HeightPixels = 1920;
        public float Density = 3.0f;
    }

    /// <summary>
    /// Data holds a plain dp count here. On Android it is a packed complex value carrying its unit,
    /// which ComplexToDimensionPixelSize decodes before scaling.
    /// </summary>
    public class TypedValue
    {
        // The resolved dimension, in dp.
        public int Data;

        // Rounds to the nearest pixel.
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => (int)(data * metrics.Density + 0.5f);
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        // The device's display.
        public static Resources System = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public class Theme
        {
            // The Material action bar is 56dp high; no other attribute resolves.
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
            {
                // Any other attribute gives false here, where Android resolves it from the theme.
                if (resid != Android.Resource.Attribute.ActionBarSize)
                    return false;
                outValue.Data = 56;
                return true;
            }
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        // The permissions granted to the app on this device.
        public static HashSet<string> GrantedPermissions = new HashSet<string>();

        public Resources Resources => Resources.System;

        public Resources.Theme Theme { get; } = new Resources.Theme();

        public Permission CheckSelfPermission(string permission) =>
            GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
    }

    public class Intent { }

    public class IntentSender
    {
        public class SendIntentException : Exception { }
    }
}

namespace Android.Locations
{
    public class Location { }
}

namespace Android.Media
{
    public class MediaPlayer { }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        TranslucentStatus = 0x04000000,
        DrawsSystemBarBackgrounds = int.MinValue
    }

    public enum SoftInput
    {
        AdjustResize = 0x10
    }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }
        public Graphics.Color StatusBarColor { get; private set; }
        public SoftInput SoftInputMode { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
        public void SetStatusBarColor(Graphics.Color color) => StatusBarColor = color;
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class ActionBar
    {
        /// <summary>
        /// Empty body: the icon is dropped here, where Android's ActionBar shows it.
        /// </summary>
        public void SetIcon(int resId) { }
    }

    public class Activity : Context
    {
        public ActionBar ActionBar { get; } = new ActionBar();
        public Window Window { get; } = new Window();
        public Graphics.Color TitleColor { get; set; }
        public bool IsFinishing { get; private set; }

        public void Finish() => IsFinishing = true;

        /// <summary>
        /// Only logs here. Android shows the permission dialog and later calls
        /// OnRequestPermissionsResult, which in this stub the caller must do.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Log.Info("PermissionController", $"Requesting {string.Join(", ", permissions)} (request code {requestCode})");

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        // The system's side, as Android's activity thread calls them.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformDestroy() => OnDestroy();
        public void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }
}

namespace Android.Support.V4.App { }
namespace Android.Support.V4.Content { }
namespace Android.Support.V4.Widget { }
namespace Java.Util { }
