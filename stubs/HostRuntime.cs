// Stand-in for the host application's numeric helpers and the FF_DATE record it passes.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FF_DATE { }

internal unsafe partial class Module1
{
    /// <summary>The host's rounding: to the given decimals, half away from zero.</summary>
    internal static double ROUND(double value, int decimals)
    {
        return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
    }
}
