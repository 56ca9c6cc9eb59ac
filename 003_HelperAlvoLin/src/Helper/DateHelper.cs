using System;

namespace Helper
{
    /// <summary>
    /// Times as milliseconds since 1970-01-01 UTC, as the sync API and the bookmark/history JSON
    /// carry them.
    /// </summary>
    public static class DateHelper
    {
        static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long Timestamp(DateTime time)
        {
            return (long)(time.ToUniversalTime() - epoch).TotalMilliseconds;
        }
        /// <summary>
        /// Local time of a Timestamp value.
        /// </summary>
        public static DateTime ToDateTime(this long timestamp)
        {
            return epoch.AddMilliseconds(timestamp).ToLocalTime();
        }
        /// <summary>
        /// Seconds from time until now.
        /// </summary>
        public static double getTimeSpanSeconds(DateTime time)
        {
            return (DateTime.Now - time).TotalSeconds;
        }
    }

    public static class HardwareInfoHelper
    {
        /// <summary>
        /// This machine's id for the sync API: the device guid kept in the settings.
        /// </summary>
        public static string DeviceId
        {
            get { return CommonSettings.DeviceGuid; }
        }
    }
}
