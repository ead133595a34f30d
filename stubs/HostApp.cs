// Stand-in for the host application's utilities (its application code, CString to managed text)
// and the SJpkStatus record it hands over.
using System.Runtime.InteropServices;

/// <summary>The host's applications; the numbers are the stand-in's own.</summary>
public enum APPCODE
{
    SR_PRINT = 1,
    SR_FK_APP,
    SR_HM_APP,
    SR_HMF_APP,
    SR_MK_APP,
    SR_ALL_APPS
}

public static class CStringUtils
{
    /// <summary>The running application's code, as the host sets it when it starts.</summary>
    public static APPCODE AppCode { get; set; }

    public static APPCODE AppGetAppCode()
    {
        return AppCode;
    }

    internal static unsafe string ToNetString(ATL.cf* str)
    {
        return new string(Module1.kks((ATL.fq*)str));
    }
}

/// <summary>The host's report status record (32-bit layout; text fields are CString slots).</summary>
[StructLayout(LayoutKind.Explicit, Size = 28)]
internal struct SJpkStatus
{
    [FieldOffset(0)] public int nId;
    [FieldOffset(4)] public int nStatus;
    [FieldOffset(8)] public ATL.cf SentDate;
    [FieldOffset(12)] public ATL.cf sReferenceNumber;
    [FieldOffset(16)] public int nCode;
    [FieldOffset(20)] public ATL.cf sDescription;
    [FieldOffset(24)] public ATL.cf sDetails;
}
