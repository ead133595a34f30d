/*
 * Tests that call the runtime support functions directly on memory from Module1.@new, with
 * pointers stored as 4-byte ints as on the 32-bit host. They cover DllMain state flags, module
 * load exceptions, GUID and date conversion, COM string and variant copies, ownership moves for
 * registry keys and handles, std::string and vector growth, error codes and allocator limits.
 * Several tests place objects side by side in one block. That way a copy or move can be checked on
 * both source and destination, and a field after them shows nothing beyond the objects was
 * written.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

/// <summary>The runtime support functions, called as the host's native code calls them, on
/// native memory laid out as the 32-bit host lays it out.</summary>
public unsafe class RuntimeTests
{
    /// <summary>
    /// Raw native memory of the given size, used for every host structure in these tests.
    /// </summary>
    private static byte* Block(uint size) => (byte*)Module1.@new(size);

    private static sbyte* Text(string text) => (sbyte*)Module1.NewCStringText(text);

    private static string Flags(params bool[] values) => string.Concat(Array.ConvertAll(values, v => v ? "T" : "F"));

    [Fact]
    public void ModuleLoadStateGuidsAndDates()
    {
        // __native_dllmain_reason is shared static state, so it is saved here and restored in
        // finally for the other tests.
        uint saved = Module1.__native_dllmain_reason;
        try
        {
            // reason: outside DllMain, process attach, process detach, thread attach
            uint[] reasons = { 0xFFFFFFFF, 1, 0, 2 };
            // Flags are in order: in DllMain, attach, detach, outside attach/detach. Reason 1
            // gives TTFF, and 0xFFFFFFFF sets only the last flag.
            string[] expected = { "FFFT", "TTFF", "TFTF", "TFFT" };
            for (int i = 0; i < reasons.Length; i++)
            {
                Module1.__native_dllmain_reason = reasons[i];
                Assert.Equal(expected[i], Flags(Module1.IsInDllMain(), Module1.IsInDllMainAttach(),
                    Module1.IsInDllMainDetach(), Module1.IsOutsideProcessAttachDetach()));
            }
        }
        finally
        {
            Module1.__native_dllmain_reason = saved;
        }
        Exception first = new InvalidOperationException("first");
        Exception second = new ArgumentException("second");
        Assert.Equal("no load", Assert.Throws<ModuleLoadException>(() => Module1.ThrowModuleLoadException("no load")).Message);
        // The two-argument form keeps the given exception as InnerException; the nested form keeps
        // both exceptions.
        Assert.Same(first, Assert.Throws<ModuleLoadException>(() => Module1.ThrowModuleLoadException("no load", first)).InnerException);
        var nested = Assert.Throws<ModuleLoadExceptionHandlerException>(() => Module1.ThrowNestedModuleLoadException(first, second));
        Assert.Same(first, nested.InnerException);
        Assert.Same(second, nested.NestedException);

        Guid guid = new Guid("ffffffff-0102-0304-0506-0708090a0b0c");
        byte* one = Block(16), other = Block(16);
        Marshal.Copy(guid.ToByteArray(), 0, (IntPtr)one, 16);
        Marshal.Copy(guid.ToByteArray(), 0, (IntPtr)other, 16);
        Assert.Equal(guid, Module1.ToManagedGuid((_GUID*)one));
        Assert.Equal(1, Module1.IsEqualGUID((_GUID*)one, (_GUID*)other));
        // Flipping one bit of the last byte is enough to make the GUIDs differ, so every byte is
        // compared.
        other[15] ^= 1;
        Assert.Equal(0, Module1.IsEqualGUID((_GUID*)one, (_GUID*)other));

        FF_DATE* date = (FF_DATE*)Block(4);
        Module1.FF_DATE_Ctor(date, 2017, 3, 1);
        Assert.Equal(new DateTime(2017, 3, 1), Module1.gkt(*date));
        Assert.Equal(0, Module1.gkq(date));
        // gkq gives 0 for 9999-12-31 and 1 for year 10000, one past DateTime's range.
        Assert.Equal(0, Module1.gkq(Module1.FF_DATE_Ctor(date, 9999, 12, 31)));
        Assert.Equal(1, Module1.gkq(Module1.FF_DATE_Ctor(date, 10000, 1, 1)));
    }

    [Fact]
    public void UninitializeHandlerRunsWhenTheModuleIsUnloaded()
    {
        string marker = Path.Combine(Path.GetTempPath(), "runtime-unload-" + Guid.NewGuid().ToString("N"));
        // A separate domain is needed so that unloading it triggers the handler, which runs in
        // that domain; the marker path reaches it through SetData.
        AppDomain domain = AppDomain.CreateDomain("module", null, AppDomain.CurrentDomain.SetupInformation);
        domain.SetData("marker", marker);
        domain.DoCallBack(RegisterHandler);
        Assert.False(File.Exists(marker));
        AppDomain.Unload(domain);
        // The marker file is the only way the handler's run shows up in this domain.
        Assert.Equal("unloaded", File.ReadAllText(marker));
        File.Delete(marker);
    }

    private static void RegisterHandler()
    {
        string marker = (string)AppDomain.CurrentDomain.GetData("marker");
        Module1.RegisterUninitializeHandler((sender, e) => File.WriteAllText(marker, "unloaded"));
    }

    [Fact]
    public void ComStringsVariantsAndSharedBstr()
    {
        // A host record with two BSTR members side by side: the first gets a copy of the second.
        byte* record = Block(8);
        // Five bytes with a zero inside, to show the copy goes by byte length and not up to the
        // first zero.
        byte[] bytes = { (byte)'a', 0, (byte)'b', (byte)'c', (byte)'d' };
        fixed (byte* source = bytes)
        {
            *(int*)(record + 4) = (int)Module1.SysAllocStringByteLen((sbyte*)source, 5);
        }
        // The copy gets its own buffer of the same five bytes, and the source stays unchanged.
        Module1.CComBSTR_operator_equal((ATL.CComBSTR*)record, (ATL.CComBSTR*)(record + 4));
        char* copy = (char*)*(int*)record, original = (char*)*(int*)(record + 4);
        Assert.True(copy != original && copy != null);
        Assert.Equal(5u, Module1.SysStringByteLen(copy));
        Assert.Equal("a\0bcd", new string((sbyte*)copy, 0, 5));
        Assert.Equal("a\0bcd", new string((sbyte*)original, 0, 5));
        Module1.CComBSTR_operator_equal((ATL.CComBSTR*)record, (ATL.CComBSTR*)Block(4));
        // After assigning from a separate 4-byte block, the destination pointer reads 0.
        Assert.Equal(0, *(int*)record);

        // VARIANTs: type at +0, value at +8.
        byte* from = Block(16), to = Block(16);
        *(short*)from = 3;
        *(int*)(from + 8) = 42;
        // Type 3 with 42: both the type and the value are copied as they are.
        Module1.CComVariant_operator_equal((ATL.CComVariant*)to, (ATL.CComVariant*)from);
        Assert.Equal(3, *(short*)to);
        Assert.Equal(42, *(int*)(to + 8));
        *(short*)from = 8;
        *(int*)(from + 8) = (int)original;
        Module1._variant_t_operator_equal((_variant_t*)to, (_variant_t*)from);
        Assert.Equal(8, *(short*)to);
        // For type 8, the string is copied into a new buffer rather than the pointer being shared.
        Assert.NotEqual((int)original, *(int*)(to + 8));
        Assert.Equal("a\0bcd", new string((sbyte*)*(int*)(to + 8), 0, 5));
        // An interface pointer is not copied here: the copy fails, the destination holds VT_ERROR.
        *(short*)from = 13;
        var error = Assert.Throws<COMException>(() => Module1.CComVariant_operator_equal((ATL.CComVariant*)to, (ATL.CComVariant*)from));
        // The failed copy throws, and the destination keeps type 10 with the same code as the
        // exception.
        Assert.Equal(unchecked((int)0x80020008), error.ErrorCode);
        Assert.Equal(10, *(short*)to);
        Assert.Equal(error.ErrorCode, *(int*)(to + 8));
        Assert.Throws<COMException>(() => Module1._variant_t_operator_equal((_variant_t*)to, (_variant_t*)from));

        // _bstr_t copies share one data block whose count is at +8.
        byte* data = Block(12), bstr = Block(4), shared = Block(4);
        *(int*)(data + 8) = 1;
        *(int*)bstr = (int)data;
        // The copy stores the same data pointer and raises its count from 1 to 2.
        Module1._bstr_t_copy((_bstr_t*)shared, (_bstr_t*)bstr);
        Assert.Equal((int)data, *(int*)shared);
        Module1._bstr_t__AddRef((_bstr_t*)shared);
        // _AddRef takes the count to 3, and Data_t_AddRef returns the new count, 4.
        Assert.Equal(4u, Module1._bstr_t_Data_t_AddRef((_bstr_t.Data_t*)data));
        Module1._bstr_t_copy((_bstr_t*)shared, (_bstr_t*)Block(4));
        // Copying from a separate block leaves shared holding 0.
        Assert.Equal(0, *(int*)shared);
        Assert.Equal(4, *(int*)(data + 8));
    }

    [Fact]
    public void RegistryKeysAndHandlesMoveTheirOwnership()
    {
        // Two CRegKeys (key, access mask, transaction manager) and a field after them.
        int* keys = (int*)Block(28);
        keys[0] = 0x1234;
        keys[1] = 0x100;
        keys[2] = 0x5678;
        keys[6] = 7;
        // The move copies all three fields into the second key and clears the first; keys[6] stays
        // 7, so nothing past the key is written.
        Module1.CRegKey_operatorequal((ATL.CRegKey*)(keys + 3), (ATL.CRegKey*)keys);
        Assert.Equal(new[] { 0, 0, 0, 0x1234, 0x100, 0x5678, 7 }, new[] { keys[0], keys[1], keys[2], keys[3], keys[4], keys[5], keys[6] });
        Assert.Equal(0x1234L, (long)Module1.CRegKey_Detach((ATL.CRegKey*)(keys + 3)));
        // Detach returns the key and clears all three fields, not only the handle.
        Assert.Equal(0, keys[3] | keys[4] | keys[5]);
        Module1.CRegKey_Attach((ATL.CRegKey*)keys, (HKEY__*)0x42);
        Assert.Equal(0x42, keys[0]);

        // Three CHandles side by side: the second takes the first's handle.
        int* handles = (int*)Block(12);
        handles[0] = 0x10;
        handles[1] = 0x20;
        handles[2] = 0x30;
        // The handle moves to the middle slot, the first slot is cleared, and the third is
        // untouched.
        Module1.CHandle_operatorequal((ATL.CHandle*)(handles + 1), (ATL.CHandle*)handles);
        Assert.Equal(new[] { 0, 0x10, 0x30 }, new[] { handles[0], handles[1], handles[2] });
        Assert.Equal(0x10L, (long)Module1.CHandle_Detach((ATL.CHandle*)(handles + 1)));
        Module1.CHandle_Attach((ATL.CHandle*)handles, (void*)0x40);
        // Attach writes only the first slot.
        Assert.Equal(new[] { 0x40, 0, 0x30 }, new[] { handles[0], handles[1], handles[2] });
    }

    [Fact]
    public void StdStringKeepsShortTextInsideAndLongTextApart()
    {
        std.ey* s = (std.ey*)Block(24);
        Module1.std_string_ctor(s, Text("hello"));
        Assert.Equal(5u, Module1.std_string_size(s));
        // "hello" is stored inside the object from offset 0, so the object itself reads as the
        // text.
        Assert.Equal("hello", new string((sbyte*)s));
        Assert.True(Module1.std_string_Inside(s, (sbyte*)s + 4));
        // s + 4 is the last character; s + 5 is past the size and counts as outside.
        Assert.False(Module1.std_string_Inside(s, (sbyte*)s + 5));

        Module1.std_string_assign(s, Text("a text longer than sixteen"));
        // The 26-character text no longer fits inside, so offset 0 now holds a pointer to a
        // separate buffer.
        sbyte* text = (sbyte*)*(int*)s;
        Assert.Equal(26u, Module1.std_string_size(s));
        Assert.Equal("a text longer than sixteen", new string(text));
        Assert.True(Module1.std_string_Inside(s, text + 25));
        Assert.False(Module1.std_string_Inside(s, (sbyte*)s + 4));
        // Assigning a part of its own text.
        Module1.std_string_assign(s, text + 7);
        Assert.Equal("longer than sixteen", new string((sbyte*)*(int*)s));

        std.ey* copy = (std.ey*)Block(24);
        Module1.fkj(copy, s);
        Assert.Equal("longer than sixteen", new string((sbyte*)*(int*)copy));
        // The copy gets its own buffer and does not share the pointer.
        Assert.NotEqual(*(int*)s, *(int*)copy);
        Module1.std_string_dctr(s);
        // After the destructor, the size reads 0.
        Assert.Equal(0u, Module1.std_string_size(s));
    }

    [Fact]
    public void VectorPushBackGrowsAndCopiesItsOwnElement()
    {
        // first, end and capacity end, each a 4-byte slot
        std.ano* vector = (std.ano*)Block(12);
        ATL.cf* first = (ATL.cf*)Block(4), second = (ATL.cf*)Block(4);
        *(int*)first = Module1.NewCStringText("first");
        *(int*)second = Module1.NewCStringText("second");
        // The first two pushes store each element in the next 4-byte slot.
        Module1.ivj(vector, first);
        Module1.ivj(vector, second);
        // Its own first element, while the push grows and moves the buffer.
        Module1.ivj(vector, (ATL.cf*)*(int*)vector);
        // ivo returns 3, the element count.
        Assert.Equal(3u, Module1.ivo(vector));
        byte* slots = (byte*)*(int*)vector;
        Assert.Equal(new[] { "first", "second", "first" }, new[] { 0, 4, 8 }.Select(at => new string(Module1.kks((ATL.fq*)(slots + at)))));
    }

    [Fact]
    public void ErrorCodesAndAllocatorLimits()
    {
        std.error_category* first = (std.error_category*)Block(4), second = (std.error_category*)Block(4);
        // Two error conditions (value, category) side by side.
        std.error_condition* conditions = (std.error_condition*)Block(16);
        std.error_condition* other = (std.error_condition*)((byte*)conditions + 8);
        Module1.std_make_error_condition(conditions, 5, first);
        Module1.std__Error_category__make_condition(second, other, 5);
        Assert.Equal(5, Module1.std__Error_condition__Val(other));
        // Both conditions hold 5, but with different categories, so they are not equal until the
        // other is remade with the first category.
        Assert.True(Module1.std__Error_condition__Cat(conditions) == first);
        Assert.True(Module1.std__Error_condition__Cat(other) == second);
        Assert.False(Module1.std__Error_condition__operator_equal(conditions, other));
        Module1.std__Error_category__make_condition(first, other, 5);
        Assert.True(Module1.std__Error_condition__operator_equal(conditions, other));
        Assert.False(Module1.std__Error_category__operator_equal(first, second));

        std.error_code* code = (std.error_code*)Block(8);
        *(int*)code = 2;
        *(int*)((byte*)code + 4) = (int)second;
        Assert.Equal(2, Module1.std__Error_code__Val(code));
        Assert.True(Module1.std__Error_code__Cat(code) == second);
        // A category matches the code only when it is the code's own category and the value is 2.
        Assert.True(Module1.std__Error_category__equivalent(second, code, 2));
        Assert.False(Module1.std__Error_category__equivalent(first, code, 2));

        // Zero elements give null, and ten give a block.
        Assert.True(Module1.std_hs_allocate(null, 0) == null);
        Assert.True(Module1.std_hs_allocate(null, 10) != null);
        // 4294967294 is 2^32 - 2.
        Assert.Equal(4294967294u, Module1.std_string_max_size(null));
        Assert.Equal(2147483647u, Module1.fvt(null));
        // fvt returns 2147483647, and fvs throws on one more than that.
        Assert.Throws<OutOfMemoryException>(() => Module1.fvs(null, 2147483648u));
        Assert.Throws<OutOfMemoryException>(() => Module1.fvu(null, 268435456u));
        Assert.Throws<OutOfMemoryException>(() => Module1.gfr(null, 178956971u));
    }
}
