/*
 * Helpers that act on ATL, MFC, COM-support and std structures by reading and writing raw fields
 * at fixed byte offsets, plus the managed bridge that opens the charts list and answers its
 * events. Pointer and handle fields are read and written as 32-bit ints, so the offsets here
 * follow a 32-bit layout and have to stay in step with the native structures they touch. Handle
 * and registry-key assignments move ownership by zeroing the source, while _bstr_t copies share
 * one data block and raise its reference count. The charts path runs CreateChartListProxy and then
 * CChartListProxy_ShowChartsList, which parents a managed form to the MFC main window and keeps it
 * referenced in a List<Form> held through a GCHandle. Failures on that path are caught and
 * reported through klb with fixed codes, or turned into an error SaveChartDataResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;
using Sage.PL.Charts;
using Sage.PL.Charts.ClientFacade;

internal unsafe partial class Module1 {

    /// <summary>
    /// Placement form: no memory is allocated; the caller's address is returned unchanged, so
    /// construction happens in storage the caller already owns.
    /// </summary>
    internal static void* @new(uint size, void* where) {
        return where;
    }

    /// <summary>
    /// Matching placement release; it frees nothing, which is why the construct helpers below can
    /// call it from their cleanup paths without touching the storage.
    /// </summary>
    internal static void delete(void* pointer, void* place) {
    }

    /// <summary>
    /// Maps one HRESULT to an MFC memory exception and every other value to an OLE exception
    /// carrying hr; AfxThrowMemoryException raises an exception, so the last call is reached only
    /// for other codes.
    /// </summary>
    internal static void AtlThrow(int hr) {
        if (hr == -2147024882) {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static int CComCriticalSection_Term(ATL.CComCriticalSection* section) {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return 0;
    }

    /// <summary>
    /// Points the destination's BSTR slot at a fresh copy of the source string. A null source gives
    /// a null copy without an error, but a non-null source whose copy comes back null is treated as
    /// out of memory and thrown through AtlThrow.
    /// </summary>
    internal static ATL.CComBSTR* CComBSTR_operator_equal(ATL.CComBSTR* bstr, ATL.CComBSTR* bstrSrc) {
        char* copy = CComBSTR_Copy(bstrSrc);
        *(int*)bstr = (int)copy;
        if (*(int*)bstrSrc != 0 && copy == null) {
            AtlThrow(-2147024882);
        }
        return bstr;
    }

    /// <summary>
    /// Copies by byte length instead of by terminating character, so a BSTR with embedded zero
    /// characters is duplicated whole; a null source returns null and allocates nothing.
    /// </summary>
    internal static char* CComBSTR_Copy(ATL.CComBSTR* bstr) {
        char* source = (char*)*(int*)bstr;
        if (source == null) {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }

    /// <summary>
    /// True when the stored BSTR pointer is zero, that is, when no string is held.
    /// </summary>
    internal static bool CComBSTR_op_b(ATL.CComBSTR* bstr) {
        return *(int*)bstr == 0;
    }

    /// <summary>
    /// The type tag in the first 16 bits is set to 0 so VariantCopy sees an empty destination
    /// before copying. On failure the destination is left tagged as an error with the HRESULT in
    /// the data field at offset 8, and then AtlThrow raises it.
    /// </summary>
    internal static ATL.CComVariant* CComVariant_operator_equal(ATL.CComVariant* variant, ATL.CComVariant* varSrc) {
        *(short*)variant = 0;
        int hr = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
        if (hr < 0) {
            *(short*)variant = 10; // VT_ERROR
            *(int*)((nint)variant + 8) = hr;
            AtlThrow(hr);
        }
        return variant;
    }

    /// <summary>
    /// Unlike the other two assignment forms, this one reports a failed copy only through the
    /// returned HRESULT and does not throw.
    /// </summary>
    internal static int CComVariant_operator_equal2(ATL.CComVariant* variant, tagVARIANT* pSrc) {
        return VariantCopy((tagVARIANT*)variant, pSrc);
    }

    /// <summary>
    /// Same failure handling as CComVariant_operator_equal, but the destination's type tag is not
    /// reset first and nothing is returned.
    /// </summary>
    internal static void CComVariant_operator_equal3(ATL.CComVariant* variant, tagVARIANT* pSrc) {
        int hr = VariantCopy((tagVARIANT*)variant, pSrc);
        if (hr < 0) {
            *(short*)variant = 10; // VT_ERROR
            *(int*)((nint)variant + 8) = hr;
            AtlThrow(hr);
        }
    }

    /// <summary>
    /// The span is a single 64-bit value, so assignment is one 8-byte copy.
    /// </summary>
    internal static ATL.CFileTimeSpan* CFileTimeSpan_operator_equal(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span) {
        *(long*)self = *(long*)span;
        return self;
    }

    internal static int _AfxInitManaged() {
        return 0;
    }

    internal static CObject* CObject_ctor(CObject* self) {
        return self;
    }

    internal static void CObject_dtor(CObject* self) {
    }

    internal static void CObject_Serialize(CObject* self, CArchive* ar) {
    }

    internal static void CObject_operator_delete(void* pointer) {
        delete(pointer);
    }

    internal static void CObject_AssertValid(CObject* self) {
    }

    internal static void CObject_Dump(CObject* self, CDumpContext* dc) {
    }

    /// <summary>
    /// Nothing is read from arSrc; the only action is passing the address 20 bytes into self to
    /// kkt.
    /// </summary>
    internal static CArchive* CArchive_operatorequal(CArchive* self, CArchive* arSrc) {
        kkt((ATL.cf*)((nint)self + 20));
        return self;
    }

    internal static CDumpContext* CDumpContext_operatorequal(CDumpContext* self, CDumpContext* dcSrc) {
        return self;
    }

    /// <summary>
    /// Ownership moves: the source slot is zeroed before the handle is stored in self, so only self
    /// holds it afterwards.
    /// </summary>
    internal static ATL.CHandle* CHandle_operatorequal(ATL.CHandle* self, ATL.CHandle* h) {
        void* handle = (void*)*(int*)h;
        *(int*)h = 0;
        *(int*)self = (int)handle;
        return self;
    }

    internal static void CHandle_Attach(ATL.CHandle* self, void* h) {
        *(int*)self = (int)h;
    }

    /// <summary>
    /// Returns the handle and clears the slot, so the caller becomes its sole owner.
    /// </summary>
    internal static void* CHandle_Detach(ATL.CHandle* self) {
        void* h = (void*)*(int*)self;
        *(int*)self = 0;
        return h;
    }

    internal static ATL.CAtlReleaseManagedClassFactories* CAtlReleaseManagedClassFactories_ctor(ATL.CAtlReleaseManagedClassFactories* factories) {
        return factories;
    }

    internal static void RegisterReleaseManagedClassFactoriesExit() {
        _atexit_m(&fgd);
    }

    /// <summary>
    /// Moves all three fields (key handle at offset 0, WOW64 access flags at 4, transaction manager
    /// at 8) into self and zeroes each in the source, leaving the source as an empty key.
    /// </summary>
    internal static ATL.CRegKey* CRegKey_operatorequal(ATL.CRegKey* self, ATL.CRegKey* key) {
        uint samWOW64 = (uint)*(int*)((nint)key + 4);
        ATL.CAtlTransactionManager* transactionManager = (ATL.CAtlTransactionManager*)*(int*)((nint)key + 8);
        HKEY__* hKey = (HKEY__*)*(int*)key;
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = (int)samWOW64;
        *(int*)((nint)self + 8) = (int)transactionManager;
        return self;
    }

    /// <summary>
    /// Clears all three fields, not only the handle, so the detached key keeps no access flags or
    /// transaction manager.
    /// </summary>
    internal static HKEY__* CRegKey_Detach(ATL.CRegKey* key) {
        HKEY__* hKey = (HKEY__*)*(int*)key;
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        return hKey;
    }

    /// <summary>
    /// Taking a raw handle resets the access flags and transaction manager to 0.
    /// </summary>
    internal static void CRegKey_Attach(ATL.CRegKey* key, HKEY__* hKey) {
        *(int*)key = (int)hKey;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
    }

    /// <summary>
    /// A null window object yields a null handle rather than a fault; otherwise the handle is read
    /// from offset 32, the same slot CChartListProxy_ShowChartsList reads from the main window.
    /// </summary>
    internal static HWND__* CWnd_get_safe_hwnd(CWnd* self) {
        return self != null ? (HWND__*)*(int*)((nint)self + 32) : null;
    }

    internal static std.exception_ptr* std__Exception_ptr_assign(std.exception_ptr* self, std.exception_ptr* _Rhs) {
        __ExceptionPtrCopy((void*)self, (void*)_Rhs);
        return self;
    }

    /// <summary>
    /// Counts bytes up to the first zero. An empty string returns 0 at once; for "abc" the pointer
    /// moves three bytes before reaching the zero, so the result is 3.
    /// </summary>
    internal static uint std__Traits_char__length(sbyte* _First) {
        if (*_First == 0) {
            return 0;
        } else {
            sbyte* copy = _First;
            do {
                copy++;
            } while (*copy != 0);
            return (uint)(copy - _First);
        }
    }

    /// <summary>
    /// A zero count returns the destination without calling memmove; otherwise memmove copies,
    /// which allows the two ranges to overlap.
    /// </summary>
    internal static sbyte* std__Traits_char__move(sbyte* _First1, sbyte* _First2, uint _Count) {
        if (_Count == 0) {
            return _First1;
        } else {
            return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
        }
    }

    internal static void std__Traits_char__assign(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }

    /// <summary>
    /// Both words of self are zeroed before fgq runs, so fgq always starts from a cleared iterator.
    /// </summary>
    internal static std._Iterator_base12* std__Iterator_base12_copy(std._Iterator_base12* self, std._Iterator_base12* _Right) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        fgq(self, _Right);
        return self;
    }

    internal static void std__Iterator_base12__Orphan_me(std._Iterator_base12* self) {
    }

    internal static std.ex* std_ex_copy(std.ex* self, std.ex* other) {
        return self;
    }

    internal static void std__Runtime_error__Runtime_error(std.runtime_error* self) {
        klq((std.exception*)self);
    }

    /// <summary>
    /// The handler receives a pointer 236 bytes into the object and passes klu the address 236
    /// bytes earlier; sender and e are not used.
    /// </summary>
    internal static void Microsoft_VisualC_MFC_CWinFormsControlSite_OnControlValidated(Microsoft.VisualC.MFC.CWinFormsControlSite* self, object sender, EventArgs e) {
        klu((Microsoft.VisualC.MFC.CWinFormsControlSite*)((nint)self - 236));
    }

    /// <summary>
    /// Same 236-byte step back as OnControlValidated, but the adjusted pointer goes to klf as a
    /// COleControlSite.
    /// </summary>
    internal static void Microsoft_VisualC_MFC_CWinFormsControlSite_Control_Enter(Microsoft.VisualC.MFC.CWinFormsControlSite* self, object sender, EventArgs e) {
        klf((COleControlSite*)((nint)self - 236));
    }

    internal static std._Ignore* std__Ignore_ctor(std._Ignore* self) {
        return self;
    }

    internal static std.fc* std_fc_copy(std.fc* self, std.fc* other) {
        return self;
    }

    /// <summary>
    /// Layout: day in byte 0, month in byte 1, year in the 16-bit word at offset 2. Each value is
    /// truncated to its field, so day 31 and month 12 fit, while a year above 32767 wraps.
    /// </summary>
    internal static FF_DATE* FF_DATE_Ctor(FF_DATE* self, int aYear, int aMonth, int aDay) {
        *(sbyte*)self = (sbyte)aDay;
        *(sbyte*)((nint)self + 1) = (sbyte)aMonth;
        *(short*)((nint)self + 2) = (short)aYear;
        return self;
    }

    /// <summary>
    /// Two 16-bit fields, copied one after another.
    /// </summary>
    internal static YearMonth* YEAR_MONTH_copy(YearMonth* self, YearMonth* r) {
        *(ushort*)self = *(ushort*)r;
        *(ushort*)((nint)self + 2) = *(ushort*)((nint)r + 2);
        return self;
    }

    /// <summary>
    /// Categories are compared by address, so two category objects with the same contents are still
    /// different.
    /// </summary>
    internal static bool std__Error_category__operator_equal(std.error_category* self, std.error_category* _Right) {
        return self == _Right;
    }

    /// <summary>
    /// An error_code and an error_condition share one layout: the int value at offset 0 and the
    /// category pointer at offset 4, as the accessors below read them.
    /// </summary>
    internal static int std__Error_code__Val(std.error_code* self) {
        return *(int*)self;
    }

    internal static std.error_category* std__Error_code__Cat(std.error_code* self) {
        return (std.error_category*)*(int*)((nint)self + 4);
    }

    internal static std.error_condition* std_make_error_condition(std.error_condition* self, int _Val, std.error_category* _Cat) {
        *(int*)self = _Val;
        *(int*)((nint)self + 4) = (int)_Cat;
        return self;
    }

    internal static int std__Error_condition__Val(std.error_condition* self) {
        return *(int*)self;
    }

    internal static std.error_category* std__Error_condition__Cat(std.error_condition* self) {
        return (std.error_category*)*(int*)((nint)self + 4);
    }

    /// <summary>
    /// Equal only when both the category pointer and the value match; the cheaper pointer check
    /// comes first.
    /// </summary>
    internal static bool std__Error_condition__operator_equal(std.error_condition* self, std.error_condition* _Right) {
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4) && *(int*)self == *(int*)_Right;
    }

    /// <summary>
    /// The condition is built from this category and the given value, so the result always names
    /// self as its category.
    /// </summary>
    internal static std.error_condition* std__Error_category__make_condition(std.error_category* self, std.error_condition* condition, int value) {
        *(int*)condition = value;
        *(int*)((nint)condition + 4) = (int)self;
        return condition;
    }

    /// <summary>
    /// True only when the code belongs to this exact category object and its value equals _Errval;
    /// no mapping between categories is attempted.
    /// </summary>
    internal static bool std__Error_category__equivalent(std.error_category* self, std.error_code* _Code, int _Errval) {
        return self == (std.error_category*)*(int*)((nint)_Code + 4) && *(int*)_Code == _Errval;
    }

    internal static void std__System_error__System_error(std.system_error* self) {
        klq((std.exception*)self);
    }

    internal static void std__Iostream_error_category__failure__failure(std.ios_base.failure* self) {
        klq((std.exception*)self);
    }

    internal static XRows.Iterator* XRows_Iterator_copy(XRows.Iterator* self, XRows.Iterator* _src) {
        *(int*)self = *(int*)_src;
        *(int*)((nint)self + 4) = *(int*)((nint)_src + 4);
        return self;
    }

    /// <summary>
    /// Only negative HRESULTs count as failures; success codes of any value, including S_FALSE,
    /// pass without a call.
    /// </summary>
    internal static void _com_util_CheckError(int hr) {
        if (hr < 0) {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// Both wrappers end up sharing one data block, whose reference count sits 8 bytes into it and
    /// is raised atomically; a null source makes self null and touches no count.
    /// </summary>
    internal static _bstr_t* _bstr_t_copy(_bstr_t* self, _bstr_t* source) {
        int data = *(int*)source;
        *(int*)self = data;
        if (data != 0) {
            InterlockedIncrement((int*)(data + 8));
        }
        return self;
    }

    internal static void _bstr_t__AddRef(_bstr_t* self) {
        uint data = (uint)*(int*)self;
        if (data != 0) {
            InterlockedIncrement((int*)(data + 8u));
        }
    }

    /// <summary>
    /// Returns the count as read back from memory after the atomic increment.
    /// </summary>
    internal static uint _bstr_t_Data_t_AddRef(_bstr_t.Data_t* self) {
        int* refCount = (int*)((nint)self + 8);
        InterlockedIncrement(refCount);
        return (uint)*refCount;
    }

    /// <summary>
    /// VariantInit sets self to empty before the copy, so any value it held is not cleared by
    /// VariantCopy; a failing HRESULT is raised through _com_issue_error.
    /// </summary>
    internal static _variant_t* _variant_t_operator_equal(_variant_t* self, _variant_t* varSrc) {
        VariantInit((tagVARIANT*)self);
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0) {
            _com_issue_error(hr);
        }
        return self;
    }

    /// <summary>
    /// Allocates 12 bytes and initializes them through fju. If fju throws, bSucceeded is still
    /// false, so the finally block frees the storage before the exception reaches the outer
    /// handler, which reports codes -3011 and 40218 through klb and returns null. A null allocation
    /// returns null without a report.
    /// </summary>
    internal static IChartListProxy* CreateChartListProxy() {
        try {
            CChartListProxy* proxy = (CChartListProxy*)@new(12u);

            bool bSucceeded = false;
            CChartListProxy* result;
            try {
                if (proxy != null) result = fju(proxy);
                else result = null;
                bSucceeded = true;
            } finally {
                // jesli ctor rzucil -> bSucceeded == false
                if (!bSucceeded) delete((void*)proxy);
            }
            return (IChartListProxy*)result;
        } catch (Exception) {
            klb(GetChartsControlObject(), 0, -3011, 40218);
        }
        return null;
    }

    /// <summary>
    /// The xml bytes are read up to their terminating zero and turned into a stream for
    /// ChartListData. Only an isDialog value of exactly 1 means dialog; 2, for example, gives
    /// false. The form is parented to the main window's handle at offset 32, or to a null handle
    /// when there is no main window, and is added to the list held at self+4 so it stays
    /// referenced. Returns 1 on success; any exception is reported with codes -3011 and 40217 and
    /// gives 0.
    /// </summary>
    internal static int CChartListProxy_ShowChartsList(CChartListProxy* self, sbyte* xml, int isDialog) {
        try {
            MemoryStream stream = fta(new string(xml));
            Icon appIcon = fsz();
            bool isDialogBool = isDialog == 1;
            AppSessionData session = newSessionData(isDialogBool);
            ChartListFacadeRoot_Arrow((hn*)((nint)self + 8));
            CWnd* mainWnd = AfxGetMainWnd();
            HWND__* safeHwnd = (mainWnd != null) ? (HWND__*)*(int*)((nint)mainWnd + 32) : null;
            FormListRoot_Arrow((hm*)((nint)self + 4)).Add(ChartListClientFacade.ShowChartsList(new CWin32Window(safeHwnd), new ChartListData((System.Data.DataSet)null, stream), session, appIcon));
        } catch (Exception) {
            klb(GetChartsControlObject(), 0, -3011, 40217);
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// The chart ID from the event goes to klk with flag 1; PrintChartsControl passes the same ID
    /// with flag 0, and that flag is the only difference between the two.
    /// </summary>
    internal static void PreviewChartsControl(object sender, ChartDataEventArgs e) {
        klk(GetChartListControlObject(), (uint)e.ID, 1);
    }

    internal static void PrintChartsControl(object sender, ChartDataEventArgs e) {
        klk(GetChartListControlObject(), (uint)e.ID, 0);
    }

    /// <summary>
    /// Three outcomes: a nonzero result from kld gives fmf(40224, 0); otherwise rows from kla give
    /// fmf(rows, 1); and no rows gives fmf(40220, 1). Any exception becomes an error result
    /// carrying its message with status 1, built the same way as in CreateErrorResult.
    /// </summary>
    internal static SaveChartDataResult GetChartsControlData(object sender, ChartDataEventArgs e) {
        try {
            if (kld(GetChartsControlObject(), (uint)e.ID) != 0) return fmf(40224u, 0);

            XRows* rows = kla(GetChartsControlObject());

            if (rows != null) return fmf(rows, 1);

            return fmf(40220u, 1);
        } catch (Exception exception) {
            string message = exception.Message;
            SaveChartDataResult result = new SaveChartDataResult();
            ((BaseDataResult)result).SetError(message, 1);
            return result;
        }
    }

    internal static AppSessionData newSessionData(bool dialog) {
        return
            new AppSessionData(false) {
                // przypisujemy czy jest dialogiem
                IsDialog = dialog,
                // ustawiamy na false ze nie mozemy wykonac dla zaznaczonych
                WidocznyPrzyciskWykonajDlaZaznaczonych = false
            };
    }

    /// <summary>
    /// Size (offset 16) and reserved capacity (offset 20) are zeroed before flc and fla run, so
    /// both start from an empty string; the text is then stored with its byte length measured as in
    /// std__Traits_char__length.
    /// </summary>
    internal static std.ey* std_string_ctor(std.ey* p_string, sbyte* p_char) {
        *(int*)((nint)p_string + 16) = 0;
        *(int*)((nint)p_string + 20) = 0;

        flc(p_string, false, 0u);

        uint p_char_length = std__Traits_char__length(p_char);

        fla(p_string, p_char, p_char_length);

        return p_string;
    }

    /// <summary>
    /// Release goes through flc with true where the constructor passed false.
    /// </summary>
    internal static void std_string_dctr(std.ey* p_string) {
        flc(p_string, true, 0u);
    }

    internal static Sage.PL.Sys.gl* SysIdentifier_Ctor(Sage.PL.Sys.gl* identifier, int id) {
        *(int*)identifier = id;
        return identifier;
    }

    internal static Sage.PL.Sys.gm* SysIdentifierEx_Ctor(Sage.PL.Sys.gm* identifier, int id) {
        *(int*)identifier = id;
        return identifier;
    }

    /// <summary>
    /// GCHandle.Alloc(null) gives a normal handle with no target yet, and its value is stored in
    /// the first word of root. Assign, Value and Arrow all rebuild the handle from that word, so
    /// this must run first.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static hm* FormListRoot_Ctor(hm* root) {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Frees the handle and zeroes the word; after this, rebuilding a GCHandle from 0 and reading
    /// its Target throws, so no accessor may run again until a new Ctor.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FormListRoot_Dtor(hm* root) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        gch.Free();
        *(int*)root = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static hm* FormListRoot_Assign(hm* root, List<Form> forms) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        gch.Target = forms;
        return root;
    }

    [SecuritySafeCritical]
    internal static List<Form> FormListRoot_Value(hm* root) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        return (List<Form>)gch.Target;
    }

    /// <summary>
    /// Identical to FormListRoot_Value; CChartListProxy_ShowChartsList uses this form to reach the
    /// list it adds forms to.
    /// </summary>
    [SecuritySafeCritical]
    internal static List<Form> FormListRoot_Arrow(hm* root) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        return (List<Form>)gch.Target;
    }

    /// <summary>
    /// Same handle pattern as FormListRoot_Ctor, with a ChartListClientFacade as the target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static hn* ChartListFacadeRoot_Ctor(hn* root) {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ChartListFacadeRoot_Dtor(hn* root) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        gch.Free();
        *(int*)root = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static hn* ChartListFacadeRoot_Assign(hn* root, ChartListClientFacade facade) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        gch.Target = facade;
        return root;
    }

    [SecuritySafeCritical]
    internal static ChartListClientFacade ChartListFacadeRoot_Value(hn* root) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        return (ChartListClientFacade)gch.Target;
    }

    [SecuritySafeCritical]
    internal static ChartListClientFacade ChartListFacadeRoot_Arrow(hn* root) {
        GCHandle gch = (GCHandle)new IntPtr(*(int*)root);
        return (ChartListClientFacade)gch.Target;
    }

    internal static ATL.IAtlStringMgr* AtlGetStringManager() {
        return AfxGetStringManager();
    }

    /// <summary>
    /// Measures the text and passes its pointer and byte length to fla, the same call
    /// std_string_ctor ends with.
    /// </summary>
    internal static std.ey* std_string_assign(std.ey* p_value, sbyte* p_char) {
        uint p_ch_len = std__Traits_char__length(p_char);
        return fla(p_value, p_char, p_ch_len);
    }

    /// <summary>
    /// The size lives at offset 16, the slot std_string_ctor zeroes.
    /// </summary>
    internal static uint std_string_size(std.ey* p_string) {
        return (uint)*(int*)((nint)p_string + 16);
    }

    internal static std.hs* std_hs_allocator_ctor(std.hs* allocator) {
        return allocator;
    }

    internal static std.ht* std_String_val_ctor(std.ht* value, std.hs* allocator) {
        *(int*)((nint)value + 16) = 0;
        *(int*)((nint)value + 20) = 0;
        return value;
    }

    internal static std.hu* std_String_val_Getal(std.ht* value, std.hu* result) {
        return result;
    }

    internal static std.hu* std_hu_allocator_ctor(std.hu* allocator) {
        return allocator;
    }

    internal static void std_hu_deallocate(std.hu* allocator, sbyte* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }

    internal static std.hx* std_hx_ctor(std.hx* value) {
        *(int*)((nint)value + 16) = 0;
        *(int*)((nint)value + 20) = 0;
        return value;
    }

    /// <summary>
    /// When reserved capacity (offset 20) is 16 or more, the characters live in a separate buffer
    /// whose address is in the first word; otherwise they sit inside the object itself. The test is
    /// start &lt;= _Ptr &lt; start + size, so with 5 inline characters, p_string+4 is inside but
    /// p_string+5 is not. A null _Ptr returns false.
    /// </summary>
    internal static bool std_string_Inside(std.ey* p_string, sbyte* _Ptr) {
        if (_Ptr != null) {
            uint reserved = (uint)*(int*)((nint)p_string + 20);
            sbyte* start = 16u <= reserved ? (sbyte*)*(int*)p_string : (sbyte*)p_string;
            if ((nuint)_Ptr >= (nuint)start) {
                if ((nuint)(*(int*)((nint)p_string + 16) + (nint)start) > (nuint)_Ptr) {
                    return true;
                }
            }
        }
        return false;
    }

    internal static std.hs* std_hs_allocator_assign(std.hs* allocator, std.hs* other) {
        return allocator;
    }

    internal static void std_hs_deallocate(std.hs* allocator, sbyte* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }

    internal static std.ie* std_ie_assign(std.ie* self, std.ie* other) {
        return self;
    }

    internal static uint std_string_max_size(std.ey* p_string) {
        return 4294967294u;
    }

    internal static sbyte* std_hu_allocate(std.hu* allocator, uint _Count) {
        void* ptr = null;
        if (_Count != 0) {
            ptr = @new(_Count);
            if (ptr == null) {
                klr();
                return null;
            }
        }
        return (sbyte*)ptr;
    }

    internal static uint std_hu_max_size(std.hu* allocator) {
        return uint.MaxValue;
    }

    internal static sbyte* std_hs_allocate(std.hs* allocator, uint _Count) {
        void* ptr = null;
        if (_Count != 0) {
            ptr = @new(_Count);
            if (ptr == null) {
                klr();
                return null;
            }
        }
        return (sbyte*)ptr;
    }

    internal static uint std_hs_traits_max_size(std.hs* _Al) {
        return uint.MaxValue;
    }

    internal static uint std_hs_max_size(std.hs* allocator) {
        return uint.MaxValue;
    }

    internal static SaveChartDataResult CreateErrorResult(string msg, int status) {
        SaveChartDataResult result = new SaveChartDataResult();
        ((BaseDataResult)result).SetError(msg, status);
        return result;
    }

    /// <summary>
    /// Stores the source pointer value into the slot when the slot is non-null. The finally block
    /// calls the placement delete only if that store throws, and that delete releases nothing.
    /// </summary>
    internal static void std_hu_construct(std.hu* allocator, sbyte** _Ptr, sbyte** _V0) {
        sbyte** place = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *_Ptr = *_V0;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)place, (void*)_Ptr);
            }
        }
    }

    internal static void std_hu_destroy(std.hu* allocator, sbyte** _Ptr) {
    }

    internal static sbyte* std_forward(sbyte* _Val) {
        return _Val;
    }

    internal static sbyte* std_Allocate(uint _Count, sbyte* typeTag) {
        void* ptr = null;
        if (_Count != 0) {
            ptr = @new(_Count);
            if (ptr == null) {
                klr();
                return null;
            }
        }
        return (sbyte*)ptr;
    }

    /// <summary>
    /// The id argument is not stored; only the words at offsets 8 and 12 are cleared.
    /// </summary>
    internal static void IXRow_Ctor(IXRow* row, uint id) {
        *(int*)((nint)row + 8) = 0;
        *(int*)((nint)row + 12) = 0;
    }

    internal static sbyte** std_forward_pointer(sbyte** _Arg) {
        return _Arg;
    }

    internal static void std_hs_traits_construct(std.hs* _Al, sbyte** _Ptr, sbyte** _V0) {
        sbyte** place = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *_Ptr = *_V0;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)place, (void*)_Ptr);
            }
        }
    }

    internal static void std_hs_traits_destroy(std.hs* _Al, sbyte** _Ptr) {
    }

    internal static void std_hs_construct(std.hs* allocator, sbyte** _Ptr, sbyte** _V0) {
        sbyte** place = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *_Ptr = *_V0;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)place, (void*)_Ptr);
            }
        }
    }

    internal static void std_hs_destroy(std.hs* allocator, sbyte** _Ptr) {
    }

    /// <summary>
    /// Registers the runtime class with MFC through AfxClassInit when the object is constructed;
    /// the class-init object itself is returned unchanged.
    /// </summary>
    internal static AFX_CLASSINIT* AFX_CLASSINIT_Ctor(AFX_CLASSINIT* classInit, CRuntimeClass* pNewClass) {
        AfxClassInit(pNewClass);
        return classInit;
    }

    internal static void* operator_new(uint nSize) {
        return @new(nSize);
    }

    internal static void RegisterStaticCleanup() {
        _atexit_m(&fod);
    }

    /// <summary>
    /// The control root sits 240 bytes into the site. If fpg returns null or the control from fph
    /// is null, AfxThrowInvalidArgException is called instead of a null being returned.
    /// </summary>
    internal static Control GetControlFromSite(Microsoft.VisualC.MFC.CWinFormsControlSite* site) {
        go* controlRoot = (go*)((nint)site + 240);
        Control control = fph(controlRoot).m_pControl;
        if (fpg(controlRoot) == null || control == null) {
            AfxThrowInvalidArgException();
        }
        return control;
    }

    /// <summary>
    /// The site pointer is read from offset 236 of the view. A view with no site returns null
    /// without throwing, while a site with no control throws through GetControlFromSite.
    /// </summary>
    internal static Control GetWinFormsDefaultControl(Microsoft.VisualC.MFC.CWinFormsView* view) {
        Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)*(int*)((nint)view + 236);

        Control controlToReturn = null;

        if (site != null) {
            controlToReturn = GetControlFromSite(site);
        }

        return controlToReturn;
    }

    /// <summary>
    /// Offset 160 is the slot the CMxWinFormsObj and CChartListViewObj constructors set to 0, so
    /// this is null until something stores a window there.
    /// </summary>
    internal static CWnd* CMxWinFormsObj_GetCWnd(CMxWinFormsObj* self) => (CWnd*)*(int*)((nint)self + 160);

    /// <summary>
    /// Allocates 186 bytes and builds the object in place: the CCObjIdle base, then the word at
    /// offset 160 cleared, then foz. If any step throws, the finally block frees the storage
    /// through CObject_operator_delete. A null allocation returns null.
    /// </summary>
    internal static CObject* CChartListViewObj_CreateObject() {
        CChartListViewObj* chartListViewObj = (CChartListViewObj*)@new(186u);
        bool constructed = false;
        CChartListViewObj* result;
        try {
            if (chartListViewObj != null) {
                CCObjIdle_CCObjIdle((CCObjIdle*)chartListViewObj, 0u);
                *(int*)((nint)chartListViewObj + 160) = 0;
                result = foz(chartListViewObj);
            } else {
                result = null;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                ___CxxCallUnwindDelDtor(&CObject_operator_delete, (void*)chartListViewObj);
            }
        }
        return (CObject*)result;
    }

    /// <summary>
    /// The id argument is ignored and the base is always built with 0, a pattern shared by every
    /// constructor below.
    /// </summary>
    internal static void CChartListViewObj_CChartListViewObj(CChartListViewObj* self, uint id) {
        CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
        *(int*)((nint)self + 160) = 0;
    }

    internal static void CMxWinFormsObj_CMxWinFormsObj(CMxWinFormsObj* self, uint id) {
        CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
        *(int*)((nint)self + 160) = 0;
    }

    internal static void CViewControlObj_CViewControlObj(CViewControlObj* self, uint id) {
        CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
    }

    /// <summary>
    /// Calls the CControlObject constructor first, then clears two embedded blocks: at 104 it
    /// zeroes offsets 4, 16 and 20, the same ones CMapWordToOb_CMapWordToOb clears, and at 132
    /// offsets 4, 8, 16 and 20, matching CPtrList_CPtrList.
    /// </summary>
    internal static void CCObjIdle_CCObjIdle(CCObjIdle* self, uint id) {
        CControlObject_CControlObject((CControlObject*)self, 0u);
        *(int*)((nint)self + 104 + 4) = 0;
        *(int*)((nint)self + 104 + 16) = 0;
        *(int*)((nint)self + 104 + 20) = 0;
        *(int*)((nint)self + 132 + 4) = 0;
        *(int*)((nint)self + 132 + 8) = 0;
        *(int*)((nint)self + 132 + 16) = 0;
        *(int*)((nint)self + 132 + 20) = 0;
    }

    /// <summary>
    /// Offsets 8 and 28 match CCmdTarget_CCmdTarget, and the block at 44 has the same 4, 16 and 20
    /// pattern as the map constructors.
    /// </summary>
    internal static void CControlObject_CControlObject(CControlObject* self, uint id) {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 28) = 0;
        *(int*)((nint)self + 32) = 0;
        *(int*)((nint)self + 40) = 0;
        *(int*)((nint)self + 44 + 4) = 0;
        *(int*)((nint)self + 44 + 16) = 0;
        *(int*)((nint)self + 44 + 20) = 0;
        *(int*)((nint)self + 76) = 0;
        *(int*)((nint)self + 88) = 0;
    }

    internal static void CMapWordToOb_CMapWordToOb(CMapWordToOb* self, uint id) {
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    internal static void CPtrList_CPtrList(CPtrList* self, uint id) {
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    internal static void CCmdTarget_CCmdTarget(CCmdTarget* self, uint id) {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 28) = 0;
    }

    internal static void CMapStringToOb_CMapStringToOb(CMapStringToOb* self, uint id) {
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    internal static void CStringArray_CStringArray(CStringArray* self, uint id) {
        *(int*)((nint)self + 4) = 0;
    }

    internal static CRuntimeClass* CChartListViewObj_GetThisClass() {
        return ihb();
    }

    internal static AFX_MSGMAP* CChartListViewObj_GetMessageMap(CChartListViewObj* self) {
        return foy();
    }

    /// <summary>
    /// The view object pointer is not used; the request is answered entirely by
    /// GetChartsControlData.
    /// </summary>
    internal static SaveChartDataResult CChartListViewObj_FetchChartData(CChartListViewObj* p_chartListViewObj, object sender, ChartDataEventArgs e) {
        return GetChartsControlData(sender, e);
    }

    /// <summary>
    /// Forwards to PrintChartsControl, so the chart ID reaches klk with flag 0.
    /// </summary>
    internal static void CChartListViewObj_PrintChartsControl(CChartListViewObj* p_chartListViewObj, object sender, ChartDataEventArgs e) => PrintChartsControl(sender, e);
}
