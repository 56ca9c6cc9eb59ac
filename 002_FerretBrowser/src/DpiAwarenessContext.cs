/*
 * Integer constants -1 to -5 for the Windows DPI awareness contexts, from unaware to GDI-scaled.
 */
namespace FerretBrowser
{
    public static class DpiAwarenessContext
    {
        public const int UNAWARE = -1;
        public const int SYSTEM_AWARE = -2;
        public const int PER_MONITOR_AWARE = -3;
        public const int PER_MONITOR_AWARE_V2 = -4;
        public const int UNAWARE_GDISCALED = -5;
    }
}
