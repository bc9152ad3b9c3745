/*
 * Lenient conversions from strings to numbers and dates that return a fallback instead of
 * throwing, plus formatting of doubles in en-US culture. The decimal-places helpers scale by
 * powers of ten, so stored integers and decimal amounts can be converted both ways.
 */
using System;
using System.Globalization;

namespace SytaTro
{
    public static class StringExtension
    {
        /// <summary>
        /// Returns defaultValue for null, empty or non-integer text and for values outside the int
        /// range.
        /// </summary>
        public static int StrToIntDef(this string value, int defaultValue)
        {
            int result;
            return int.TryParse(value, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Requires an exact match of the format, parsed with the invariant culture. When
        /// defaultValue is omitted the fallback is DateTime.MinValue.
        /// </summary>
        public static DateTime StrToDateTimeDef(this string value, string format, DateTime defaultValue = default(DateTime))
        {
            DateTime result;
            return DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Commas become decimal points before parsing with en-US rules, so "12,5" gives 12.5. A
        /// value with both separators, such as "1,234.5", becomes "1.234.5", fails and returns the
        /// default. Null fails the type test and also returns the default.
        /// </summary>
        public static double StrToDoubleDef(this string value, double defaultValue)
        {
            if (value is string)
            {
                double result;
                CultureInfo enCulture = CultureInfo.CreateSpecificCulture("en-US");
                var strConv = value.Replace(",", ".");

                Double.TryParse(strConv, out result);
                if (Double.TryParse(strConv, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, enCulture, out result))
                    return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// Parses as StrToDoubleDef does, then divides by 10^decimalPlaces, or multiplies when
        /// multiply is true. Example: "1250" with 2 places gives 12.5, or 125000 when multiplying.
        /// </summary>
        public static double StrToDoubleDecimalPlacesDef(this string value, int decimalPlaces, bool multiply = false, double defaultValue = 0d)
        {
            if (value is string)
            {
                double result;
                CultureInfo enCulture = CultureInfo.CreateSpecificCulture("en-US");
                var strConv = value.Replace(",", ".");

                Double.TryParse(strConv, out result);
                if (Double.TryParse(strConv, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, enCulture, out result))
                {
                    double divider = Math.Pow(10, decimalPlaces);
                    return multiply ? result * divider : result / divider;
                }
            }
            return defaultValue;
        }
    }

    public static class DoubleExtension
    {
        /// <summary>
        /// Always two decimals with a point, so 3.5 gives "3.50" whatever the current culture.
        /// </summary>
        public static string ToEnString(this double input)
        {
            return String.Format(CultureInfo.CreateSpecificCulture("en-US"), "{0:0.00}", input);
        }

        /// <summary>
        /// Scales by 10^decimalPlaces, then the "0" format rounds to a whole number. Example: 12.5
        /// with 2 places and multiply true gives "1250".
        /// </summary>
        public static string ToDecimalPlacesString(this double input, int decimalPlaces, bool multiply)
        {
            double divider = Math.Pow(10, decimalPlaces);
            double output = multiply ? input * divider : input / divider;
            return String.Format(CultureInfo.CreateSpecificCulture("en-US"), "{0:0}", output);          
        }
    }
}
