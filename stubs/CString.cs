// Stand-in for ATL/MFC CString (ATL.cf, base ATL.fq): a 4-byte slot holding a 32-bit pointer to
// NUL-terminated text in Encoding.Default, 0 meaning empty (see design.md).
using System.Text;

internal unsafe partial class Module1
{
    private static sbyte* emptyText;

    /// <summary>Copies managed text into a new native block; null or empty gives 0.</summary>
    internal static int NewCStringText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        byte[] bytes = Encoding.Default.GetBytes(text);
        byte* block = (byte*)@new((uint)bytes.Length + 1);
        for (int i = 0; i < bytes.Length; i++)
        {
            block[i] = bytes[i];
        }
        return (int)block;
    }

    private static int CopyCStringText(sbyte* text)
    {
        return text == null || *text == 0 ? 0 : NewCStringText(new string(text, 0, (int)std__Traits_char__length(text), Encoding.Default));
    }

    internal static sbyte* kks(ATL.fq* str)
    {
        if (*(int*)str != 0)
        {
            return (sbyte*)*(int*)str;
        }
        if (emptyText == null)
        {
            emptyText = (sbyte*)@new(1u);
        }
        return emptyText;
    }

    internal static ATL.cf* kkt(ATL.cf* str)
    {
        *(int*)str = 0;
        return str;
    }

    internal static ATL.cf* kkt(ATL.cf* str, ATL.cf* source)
    {
        *(int*)str = CopyCStringText(kks((ATL.fq*)source));
        return str;
    }

    internal static ATL.cf* kkv(ATL.cf* str, ATL.cf* source)
    {
        int copy = CopyCStringText(kks((ATL.fq*)source));
        delete((void*)*(int*)str);
        *(int*)str = copy;
        return str;
    }

    internal static void kku(ATL.cf* str)
    {
        klx((ATL.fq*)str);
    }

    internal static void klx(ATL.fq* str)
    {
        delete((void*)*(int*)str);
        *(int*)str = 0;
    }

    internal static int kma(ATL.cf* str, sbyte* other)
    {
        byte* left = (byte*)kks((ATL.fq*)str);
        byte* right = (byte*)other;
        while (*left != 0 && *left == *right)
        {
            left++;
            right++;
        }
        return *left - *right;
    }

    internal static bool klz(ATL.fq* str)
    {
        return *kks(str) == 0;
    }

    internal static uint kmr(sbyte* text)
    {
        // The element hash of MFC's maps: each character shifted into the running value.
        uint hash = 0;
        for (byte* p = (byte*)text; *p != 0; p++)
        {
            hash = (hash << 5) + hash + *p;
        }
        return hash;
    }
}
