namespace VadodaraByFoot
{
    /// <summary>
    /// Values of the device that the shared app reads, set by the Android activity.
    /// </summary>
    public static class AppStatics
    {
        public static int DeviceWidth;
        public static int DeviceHeight;
        public static int ActionBarHeight;
        public static string AndroidScreenResolutionType;
    }
}
