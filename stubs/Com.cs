// Stand-in for the Win32/COM functions and types the module calls: BSTRs (length prefix before the
// text), VARIANTs (type at +0, value at +8), GUIDs, _bstr_t's data block, _com_issue_error,
// InterlockedIncrement and critical sections.
using System;
using System.Runtime.InteropServices;
using System.Threading;

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct tagVARIANT { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID { }

/// <summary>_bstr_t: one slot pointing at its shared Data_t (wide BSTR +0, narrow copy +4, count +8).</summary>
internal struct _bstr_t
{
    internal struct Data_t { }
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _RTL_CRITICAL_SECTION { }

internal unsafe partial class Module1
{
    private const short VT_BSTR = 8;

    /// <summary>A BSTR of length bytes copied from text (or left zero when text is null).</summary>
    internal static char* SysAllocStringByteLen(sbyte* text, uint length)
    {
        byte* block = (byte*)@new(length + 6u);
        if (block == null)
        {
            return null;
        }
        *(uint*)block = length;
        if (text != null)
        {
            memmove(block + 4, text, length);
        }
        return (char*)(block + 4);
    }

    internal static uint SysStringByteLen(char* bstr)
    {
        return bstr == null ? 0u : *(uint*)((byte*)bstr - 4);
    }

    private static void SysFreeString(char* bstr)
    {
        if (bstr != null)
        {
            delete((byte*)bstr - 4);
        }
    }

    internal static void VariantInit(tagVARIANT* variant)
    {
        *(short*)variant = 0;
    }

    /// <summary>
    /// Clears the destination and copies the source: scalar types by value, a BSTR into a new one.
    /// Object, array and by-reference types are not held in this process: DISP_E_BADVARTYPE.
    /// </summary>
    internal static int VariantCopy(tagVARIANT* destination, tagVARIANT* source)
    {
        if (destination == source)
        {
            return 0;
        }
        ushort type = *(ushort*)source;
        if (type > 23 || type == 9 || type == 12 || type == 13 || type == 15)
        {
            return unchecked((int)0x80020008);
        }
        if (*(short*)destination == VT_BSTR)
        {
            SysFreeString((char*)*(int*)((byte*)destination + 8));
        }
        *(short*)destination = 0;
        char* copy = null;
        if (type == VT_BSTR)
        {
            char* text = (char*)*(int*)((byte*)source + 8);
            copy = SysAllocStringByteLen((sbyte*)text, SysStringByteLen(text));
            if (text != null && copy == null)
            {
                return unchecked((int)0x8007000E);
            }
        }
        for (int i = 0; i < 16; i++)
        {
            ((byte*)destination)[i] = ((byte*)source)[i];
        }
        if (type == VT_BSTR)
        {
            *(int*)((byte*)destination + 8) = (int)copy;
        }
        return 0;
    }

    /// <summary>Raises the COM error of the HRESULT.</summary>
    internal static void _com_issue_error(int hr)
    {
        throw new COMException("COM error 0x" + hr.ToString("X8"), hr);
    }

    internal static int InterlockedIncrement(int* value)
    {
        return Interlocked.Increment(ref *value);
    }

    /// <summary>Releases the section; it must be initialized again before another use.</summary>
    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section)
    {
        for (int i = 0; i < 24; i++)
        {
            ((byte*)section)[i] = 0;
        }
    }
}
