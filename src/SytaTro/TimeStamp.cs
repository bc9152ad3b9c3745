/*
 * Returns the current time as whole seconds since the Unix epoch, measured in UTC.
 */
using System;

namespace SytaTro
{
    public class TimeStamp
    {
        public static double UnixTimeStampUTC()
        {
            DateTime currentTime = DateTime.Now;
            DateTime utcTime = currentTime.ToUniversalTime();
            var unixEpoch = new DateTime(1970, 1, 1);
            // Truncation drops the fraction, so 1.9 seconds after the epoch gives 1.
            return Math.Truncate((utcTime.Subtract(unixEpoch)).TotalSeconds);
        }
    }
}
