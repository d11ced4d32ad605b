/*
 * Exposes the Epoch conversions as extension methods on DateTime and int, each passing its
 * arguments on unchanged, so 0.FromUnix() equals Epoch.FromUnix(0).
 */
using System;

namespace Epoch.Extensions
{
    public static class EpochExtensions
    {
        public static int ToUnix(this DateTime dateTime)
        {
            return Epoch.ToUnix(dateTime);
        }

        public static DateTime FromUnix(this int secondsSinceEpoch)
        {
            return Epoch.FromUnix(secondsSinceEpoch);
        }

        public static DateTimeOffset FromUnix(this int secondsSinceEpoch, int timeZoneOffsetInMinutes)
        {
            return Epoch.FromUnix(secondsSinceEpoch, timeZoneOffsetInMinutes);
        }
    }
}
