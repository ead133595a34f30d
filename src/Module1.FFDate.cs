using System;

internal unsafe partial class Module1
{
    /// <summary>
    /// Turns a native FF_DATE (day byte 0, month byte 1, year 16 bits at 2) into a DateTime; an
    /// all-zero date gives DateTime.MinValue.
    /// </summary>
    internal static DateTime gkt(FF_DATE date)
    {
        byte* bytes = (byte*)&date;
        int year = *(short*)(bytes + 2);
        if (bytes[0] == 0 && bytes[1] == 0 && year == 0)
        {
            return DateTime.MinValue;
        }
        return new DateTime(year, bytes[1], bytes[0]);
    }
}
