// Stand-in for Xamarin's Android platform (Xamarin.Forms.Platform.Android), Xamarin.Forms.Maps and
// Plugin.Permissions, which run only on Android and are not served. Forms.Init gives the real
// Xamarin.Forms package what the Android platform gives the shared code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin
{
    public static class FormsMaps
    {
        public static bool IsInitialized { get; set; }

        public static void Init(Context activity, Bundle bundle) => IsInitialized = true;
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Sets up only platform services and the resources provider. Xamarin's Forms.Init does far
        /// more, such as loading the Android renderers.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            /// <summary>
            /// Runs the action inline, where Xamarin posts it to the Android main thread.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
            public Color GetNamedColor(string name) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : global::Android.App.Activity
    {
        /// <summary>
        /// Only sets Application.Current. Xamarin's LoadApplication also builds the platform and
        /// shows the main page.
        /// </summary>
        protected void LoadApplication(Application application) => Application.Current = application;
    }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current = new PermissionsImplementation();

        // The last result of each permission.
        public readonly Dictionary<string, Permission> Results = new Dictionary<string, Permission>();

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            for (int i = 0; i < permissions.Length; i++)
                Results[permissions[i]] = grantResults[i];
        }
    }
}

namespace Plugin.Permissions.Abstractions { }
