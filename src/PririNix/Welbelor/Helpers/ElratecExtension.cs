/*
 * Maps a status to its Elratec form, ignoring case: BOOK, CANCEL and MODIFY become Initiate,
 * Cancel and Modify; other values, including null, return unchanged.
 */
using System;

namespace PririNix.Welbelor.Helpers
{
    public static class ElratecExtension
    {
        public static string ToElratecResStatus(this string resStatus)
        {
            switch ((resStatus ?? "").ToUpper())
            {
                case "BOOK":
                    return "Initiate";
                case "CANCEL":
                    return "Cancel";
                case "MODIFY":
                    return "Modify";
                default:
                    return resStatus;
            }
        }
    }
}
