using SytaTro;

namespace PririNix.Welbelor.Helpers
{
    public static class WelbelorHelper
    {
        /// <summary>
        /// Ids are name, Unix UTC seconds and an eight-digit random number; two calls in the same
        /// second differ only by the random part.
        /// </summary>
        public static string GenerateNamedId(string name)
        {
            System.Random random = new System.Random();
            return $"{name}-{TimeStamp.UnixTimeStampUTC()}-{random.Next(10000000, 99999999)}";
        }

        public static string GenerateMessageId()
        {
            System.Random random = new System.Random();
            return $"MID-{TimeStamp.UnixTimeStampUTC()}-1-{random.Next(10000000, 99999999)}";
        }

        public static string GenerateConversationId()
        {
            System.Random random = new System.Random();
            return $"CID-{TimeStamp.UnixTimeStampUTC()}-1-{random.Next(10000000, 99999999)}";
        }

        public static string GenerateEchoToken()
        {
            System.Random random = new System.Random();
            // No separators, so the token is "RIT" followed by the timestamp digits and then eight
            // random digits.
            return $"RIT{TimeStamp.UnixTimeStampUTC()}{random.Next(10000000, 99999999)}";
        }

        public static string GenerateUniqueID()
        {
            System.Random random = new System.Random();
            return $"{TimeStamp.UnixTimeStampUTC()}{random.Next(10000000, 99999999)}";
        }
    }
}
