/*
 * Converts between whole Unix seconds and DateTime or DateTimeOffset values counted from midnight
 * 1970-01-01, which EpochExtensions forwards to.
 */
using System;

namespace Epoch
{
    public class Epoch
    {
        public static int ToUnix(DateTime dateTime)
        {
            // Subtraction ignores DateTimeKind, so a local-time input is counted as if it were
            // UTC, and the int cast truncates, so 1.9 s becomes 1.
            return (int)(dateTime - epochStart).TotalSeconds;
        }

        public static int Now
        {
            get
            {
                return (int)(DateTime.UtcNow - epochStart).TotalSeconds;
            }
        }

        public static DateTime FromUnix(int secondsSinceEpoch)
        {
            return epochStart.AddSeconds(secondsSinceEpoch);
        }

        public static DateTimeOffset FromUnix(int secondsSinceEpoch, int timeZoneOffsetInMinutes)
        {
            var utc = epochDateTimeOffset.AddSeconds(secondsSinceEpoch);
            var offset = TimeSpan.FromMinutes(timeZoneOffsetInMinutes);

            // Shifts the UTC clock time by the offset, so 0 seconds with 120 minutes gives
            // 1970-01-01 02:00 +02:00.
            return new DateTimeOffset(utc.DateTime.Add(offset), offset);
        }

        private static readonly DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0);
        private static readonly DateTimeOffset epochDateTimeOffset = new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero);
    }
}
