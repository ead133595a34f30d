// Stand-in for the C runtime and the C++ runtime's support functions the module calls: memory
// moves, formatting, local time, the standard exceptions' helpers and the unwinding helper.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

internal unsafe partial class Module1
{
    private static tm* localTime;
    private static readonly Dictionary<string, IntPtr> formats = new Dictionary<string, IntPtr>();

    /// <summary>Copies count bytes; the ranges may overlap.</summary>
    internal static void* memmove(void* destination, void* source, uint count)
    {
        byte* to = (byte*)destination;
        byte* from = (byte*)source;
        if (to < from)
        {
            for (uint i = 0; i < count; i++)
            {
                to[i] = from[i];
            }
        }
        else
        {
            for (uint i = count; i > 0; i--)
            {
                to[i - 1] = from[i - 1];
            }
        }
        return destination;
    }

    /// <summary>The printf format of an integer of the given byte size, signedness and base.</summary>
    internal static sbyte* knn(uint size, int isSigned, int radix)
    {
        string format = "%" + (size == 8 ? "I64" : "") + (radix == 16 ? "x" : radix == 8 ? "o" : isSigned != 0 ? "d" : "u");
        lock (formats)
        {
            IntPtr text;
            if (!formats.TryGetValue(format, out text))
            {
                formats[format] = text = (IntPtr)NewCStringText(format);
            }
            return (sbyte*)text;
        }
    }

    /// <summary>
    /// Formats one integer into the buffer; on a result longer than the buffer the buffer is left
    /// empty and -1 comes back.
    /// </summary>
    internal static int sprintf_s(sbyte* buffer, uint size, sbyte* format, int value)
    {
        StringBuilder text = new StringBuilder();
        for (sbyte* p = format; *p != 0; p++)
        {
            if (*p != '%')
            {
                text.Append((char)(byte)*p);
                continue;
            }
            p++;
            while (*p == 'I' || *p == '6' || *p == '4' || *p == 'l' || *p == 'h')
            {
                p++;
            }
            switch ((char)*p)
            {
            case 'd':
            case 'i':
                text.Append(value);
                break;
            case 'u':
                text.Append((uint)value);
                break;
            case 'x':
                text.Append(((uint)value).ToString("x"));
                break;
            case 'X':
                text.Append(((uint)value).ToString("X"));
                break;
            case 'o':
                text.Append(Convert.ToString(value, 8));
                break;
            default:
                text.Append((char)(byte)*p);
                break;
            }
        }
        byte[] bytes = Encoding.Default.GetBytes(text.ToString());
        if (bytes.Length >= size)
        {
            if (size != 0)
            {
                *buffer = 0;
            }
            return -1;
        }
        Marshal.Copy(bytes, 0, (IntPtr)buffer, bytes.Length);
        buffer[bytes.Length] = 0;
        return bytes.Length;
    }

    /// <summary>
    /// Local time of a time_t into the runtime's one shared tm (9 ints: sec, min, hour, mday, mon,
    /// year - 1900, wday, yday, isdst); a negative time gives null.
    /// </summary>
    internal static tm* _localtime32(int* time)
    {
        if (*time < 0)
        {
            return null;
        }
        if (localTime == null)
        {
            localTime = (tm*)@new(36u);
        }
        DateTime local = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(*time).ToLocalTime();
        int* fields = (int*)localTime;
        fields[0] = local.Second;
        fields[1] = local.Minute;
        fields[2] = local.Hour;
        fields[3] = local.Day;
        fields[4] = local.Month - 1;
        fields[5] = local.Year - 1900;
        fields[6] = (int)local.DayOfWeek;
        fields[7] = local.DayOfYear - 1;
        fields[8] = TimeZoneInfo.Local.IsDaylightSavingTime(local) ? 1 : 0;
        return localTime;
    }

    /// <summary>std::exception's destructor: frees the message text (slot at +4) if it owns it (+8).</summary>
    internal static void klq(std.exception* exception)
    {
        if (*(int*)((nint)exception + 8) != 0)
        {
            delete((void*)*(int*)((nint)exception + 4));
        }
        *(int*)((nint)exception + 4) = 0;
    }

    /// <summary>Raises the standard library's allocation failure.</summary>
    internal static void klr()
    {
        throw new OutOfMemoryException("bad allocation");
    }

    /// <summary>
    /// exception_ptr copy: the slot holds a handle of the exception; the destination gets its own
    /// handle on the source's exception and lets go of the one it held.
    /// </summary>
    internal static void __ExceptionPtrCopy(void* destination, void* source)
    {
        if (destination == source)
        {
            return;
        }
        int held = *(int*)destination;
        int copy = 0;
        if (*(int*)source != 0)
        {
            copy = (int)(IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target);
        }
        *(int*)destination = copy;
        if (held != 0)
        {
            ((GCHandle)new IntPtr(held)).Free();
        }
    }

    /// <summary>Runs the deleting destructor on an object whose construction was unwound.</summary>
    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> destructor, void* instance)
    {
        destructor(instance);
    }
}
