/*
 * Converts date text to DateTime by cutting any time part at the first space or 'T', then trying
 * yyyy-MM-dd and then dd.MM.yyyy.
 */
using System;
using System.Globalization;

namespace Sage.PL.JPK.Model.Implementation
{
    public static class JpkDateParser
    {
        internal static string RemoveTimePart(string str)
        {
            int index = str.IndexOfAny(new[] { ' ', 'T' });
            // An index of 0 leaves the string whole.
            if (0 < index)
            {
                str = str.Substring(0, index);
            }
            return str;
        }

        internal static DateTime ParseDate(string str)
        {
            str = RemoveTimePart(str);
            DateTime date;
            if (DateTime.TryParseExact(str, "yyyy-MM-dd", null, DateTimeStyles.None, out date))
            {
                return date;
            }
            if (DateTime.TryParseExact(str, "dd.MM.yyyy", null, DateTimeStyles.None, out date))
            {
                return date;
            }
            // MinValue marks text that neither format accepts.
            return DateTime.MinValue;
        }
    }
}
