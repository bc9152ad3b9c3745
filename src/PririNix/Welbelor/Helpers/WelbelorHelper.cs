/*
 * Builds identifier strings from the current UTC Unix timestamp and a random eight-digit number,
 * with a different prefix or separator for each kind.
 */
using SytaTro;

namespace PririNix.Welbelor.Helpers
{
    public static class WelbelorHelper
    {
        /// <summary>
        /// One generator for the process: fresh time-seeded ones made within the same tick would
        /// all give the same number.
        /// </summary>
        static readonly System.Random random = new System.Random();

        public static string GenerateNamedId(string name)
        {
            // Next(10000000, 99999999) excludes its upper bound, giving 10000000 to 99999998; for
            // name "Res" the result looks like "Res-<timestamp>-<digits>".
            return $"{name}-{TimeStamp.UnixTimeStampUTC()}-{random.Next(10000000, 99999999)}";
        }

        public static string GenerateMessageId()
        {
            return $"MID-{TimeStamp.UnixTimeStampUTC()}-1-{random.Next(10000000, 99999999)}";
        }

        public static string GenerateConversationId()
        {
            return $"CID-{TimeStamp.UnixTimeStampUTC()}-1-{random.Next(10000000, 99999999)}";
        }

        public static string GenerateEchoToken()
        {
            // Unlike the other ids, this one joins prefix, timestamp and digits with no
            // separators.
            return $"RIT{TimeStamp.UnixTimeStampUTC()}{random.Next(10000000, 99999999)}";
        }

        public static string GenerateUniqueID()
        {
            return $"{TimeStamp.UnixTimeStampUTC()}{random.Next(10000000, 99999999)}";
        }
    }
}
