/*
 * Connects native chart-list and charts-proxy objects to managed WinForms chart windows, and holds
 * the small fixed-layout helpers those objects use. Managed objects stay reachable from native
 * memory through GCHandles whose value is stored as a 32-bit integer in the first word of a native
 * slot. The fpm–fpq, fte–fti and gcg–gci groups must run in order: allocate an empty handle, set
 * its target, read it, then free it once. CreateChartsProxy builds the native proxy. fsx shows a
 * pivot-grid-with-chart form and records it in a list at offset 4 of that proxy, and fsn later
 * walks that list to close the forms. fta and ftb convert between XML text and UTF-8 memory
 * streams; the rest are offset accessors, zeroing teardown routines, overflow-capped allocators
 * and key comparisons.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using ATL;
using AccountanciesComponent;
using Microsoft.VisualC.MFC;
using Sage.PL.Charts;
using Sage.PL.Charts.ClientFacade;
using std;

internal unsafe partial class Module1
{
    /// <summary>
    /// Forwards the chart-data event unchanged to GetChartsControlData, so the result depends only
    /// on sender and e and not on the native object passed as self.
    /// </summary>
    internal static unsafe SaveChartDataResult fpe(CChartListViewObj* self, object sender, ChartDataEventArgs e)
    {
        return GetChartsControlData(sender, e);
    }

    /// <summary>
    /// Only the first four bytes of the slot are read, so the stored handle value must fit in 32
    /// bits. Casting it back to a GCHandle yields the object set as its target, and a null target
    /// returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper fpg(go* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (CWinFormsEventsHelper)handle.Target;
    }

    /// <summary>
    /// Performs the same read as fpg: it rebuilds the handle from the slot's first word and casts
    /// its target to CWinFormsEventsHelper.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper fph(go* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (CWinFormsEventsHelper)handle.Target;
    }

    /// <summary>
    /// Lazily creates the delegate proxy for a native chart-list object. The handle slot sits four
    /// bytes into the holder, so fpm must already have allocated a handle there. The first call
    /// stores a new proxy wrapping pNativeTarget, and later calls return that same instance.
    /// </summary>
    internal static unsafe CChartListViewObj.delegate_proxy_type fpk(msclr.delegate_map.@internal.sk* self,
        CChartListViewObj* pNativeTarget)
    {
        msclr.delegate_map.@internal.sk* proxyHolder = (msclr.delegate_map.@internal.sk*)((nint)self + 4);
        // A null result means the handle exists but has no target yet, which is the state fpm
        // leaves it in.
        if (fpp((sl*)proxyHolder) == null)
        {
            fpo((sl*)proxyHolder, new CChartListViewObj.delegate_proxy_type(pNativeTarget));
        }

        return fpp((sl*)proxyHolder);
    }

    /// <summary>
    /// Allocates a normal (unpinned) GCHandle with no target and writes its value into the slot.
    /// Whatever fpo later stores stays rooted until fpn frees the handle, so each fpm needs exactly
    /// one matching fpn.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe sl* fpm(sl* self)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, so later code finds zero rather than a freed handle
    /// value. A second call would cast zero to a GCHandle, and GCHandle throws
    /// InvalidOperationException for that, so this must run once per allocation.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void fpn(sl* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Replaces the handle's target while leaving the handle value in the slot unchanged, so every
    /// reader of the same slot sees the new proxy.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe sl* fpo(sl* self, CChartListViewObj.delegate_proxy_type t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Returns null until fpo has set a target; fpk uses that null to decide whether a proxy must
    /// be created.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CChartListViewObj.delegate_proxy_type fpp(sl* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (CChartListViewObj.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Reads the handle target and casts it to the delegate proxy type, exactly as fpp does.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CChartListViewObj.delegate_proxy_type fpq(sl* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (CChartListViewObj.delegate_proxy_type)handle.Target;
    }

    internal static unsafe Control fpr(ez* self)
    {
        // The object keeps a control-site pointer at byte offset 108. Zero there means no control
        // is hosted, and the method returns null without calling GetControlFromSite.
        CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((nint)self + 108));
        Control result = null;
        if (site != null)
        {
            result = GetControlFromSite(site);
        }

        return result;
    }

    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        // The left shift turns a count of 16-bit characters into bytes, e.g. 5 characters become
        // 10 bytes. memmove copies correctly even when the two ranges overlap.
        return (char*)memmove(_S1, _S2, _N << 1);
    }

    internal static unsafe int fqz(CArchive* self)
    {
        // Inverts the word at offset 24 and keeps bit 0, so the result is 1 when that bit is clear
        // and 0 when it is set. For example, word 6 (binary 110) gives 1 and word 7 gives 0.
        return ~*(int*)((nint)self + 24) & 1;
    }

    internal static unsafe void fra()
    {
        // Registers frb to run when the process exits.
        _atexit_m(&frb);
    }

    internal static unsafe void* frc(CPlex* self)
    {
        // Returns the address just past the four-byte field at the start of the block.
        return (void*)((nint)self + 4);
    }

    internal static unsafe char* fre(char* _First1, char* _First2, uint _Count)
    {
        // A zero count returns the destination at once without calling memmove. Otherwise the
        // count is doubled to bytes, as in wmemmove.
        return (_Count != 0u) ? ((char*)memmove(_First1, _First2, _Count << 1))
            : _First1;
    }

    /// <summary>
    /// Copies exactly one 16-bit character from _Right to _Left.
    /// </summary>
    internal static unsafe void frf(char* _Left, char* _Right)
    {
        *(short*)_Left = *(short*)_Right;
    }

    internal static unsafe void frg(_Iterator_base0* self, void* unused)
    {
    }

    /// <summary>
    /// The XRows pointer is kept as a 32-bit word at offset 12; frs clears that word.
    /// </summary>
    internal static unsafe XRows* frl(IBIRow* self)
    {
        return (XRows*)(*(int*)((nint)self + 12));
    }

    internal static unsafe void fro(CDataSetColData* self)
    {
        // Runs klx on each of the two four-byte members, first the one at offset 0 and then the
        // one at offset 4.
        klx((fq*)self);
        klx((fq*)((nint)self + 4));
    }

    internal static unsafe void frr(IBIRow* self)
    {
        klh((IXRow*)self);
    }

    /// <summary>
    /// Clears the words at offsets 8 and 12 and does not read flags. Afterwards frl returns null
    /// for this object.
    /// </summary>
    internal static unsafe void frs(IBIRow* self, uint flags)
    {
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 12) = 0;
    }

    /// <summary>
    /// Zeroes the first word so the slot no longer refers to anything; flags has no effect. The
    /// methods from fru through fry and gbw/gbx follow the same pattern.
    /// </summary>
    internal static unsafe void frt(tt* self, uint flags)
    {
        *(int*)self = 0;
    }

    internal static unsafe void fru(uj* self, uint flags)
    {
        *(int*)self = 0;
    }

    internal static unsafe void frv(uk* self, uint flags)
    {
        *(int*)self = 0;
    }

    internal static unsafe void frw(uc* self, uint flags)
    {
        *(int*)self = 0;
    }

    internal static unsafe void frx(ul* self, uint flags)
    {
        *(int*)self = 0;
    }

    internal static unsafe void fry(um* self, uint flags)
    {
        *(int*)self = 0;
    }

    /// <summary>
    /// Clears three consecutive words at offsets 0, 4 and 8; flags has no effect.
    /// </summary>
    internal static unsafe void frz(CTblFieldInfo* self, uint flags)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }

    internal static unsafe uint fsd(cf* _key)
    {
        // When klz reports true for the key, the result is 0 and neither kks nor kmr runs.
        return (!klz((fq*)_key))
            ? ((uint)kmr(kks((fq*)_key)))
            : 0u;
    }

    /// <summary>
    /// Copies only the first 32-bit word from _X and returns self so that calls can be chained.
    /// </summary>
    internal static unsafe FOOL* fse(FOOL* self, FOOL* _X)
    {
        *(int*)self = *(int*)_X;
        return self;
    }

    /// <summary>
    /// Initializes the amount to 0.0; the overload below copies the eight-byte double from another
    /// instance.
    /// </summary>
    internal static unsafe CMoney* fsf(CMoney* self)
    {
        *(double*)self = 0.0;
        return self;
    }

    internal static unsafe CMoney* fsf(CMoney* self, CMoney* other)
    {
        *(double*)self = *(double*)other;
        return self;
    }

    /// <summary>
    /// Copies six bytes: the 32-bit word at offset 0 and the 16-bit value at offset 4.
    /// </summary>
    internal static unsafe QFIELD* fsg(QFIELD* self, QFIELD* r)
    {
        *(int*)self = *(int*)r;
        *(ushort*)((nint)self + 4) = *(ushort*)((nint)r + 4);
        return self;
    }

    internal static unsafe sbyte* fsh(CAmFirma* self)
    {
        // Passes the member at offset 24 of the object to kks and returns its result.
        return kks((fq*)((nint)self + 24));
    }

    /// <summary>
    /// Allocates 12 bytes, which covers the three words the proxy code uses: the form list at
    /// offset 4 and the facade handle at offset 8. The constructed flag and finally block free the
    /// raw block only when fsi throws. Any exception is then reported through klb with -3011 and
    /// 40218, and null is returned. On success the caller owns the proxy.
    /// </summary>
    internal static unsafe IChartsProxy* CreateChartsProxy()
    {
        try
        {
            CChartsProxy* memory = (CChartsProxy*)@new(12u);
            CChartsProxy* proxy = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    proxy = fsi(memory);
                }

                // This flag is also set when @new returned null, so the finally block never
                // deletes a null block and the method returns null without reporting an error.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)memory);
                }
            }

            return (IChartsProxy*)proxy;
        }
        catch (Exception)
        {
            klb(GetChartsControlObject(), 0u, -3011, 40218);
        }

        return null;
    }

    /// <summary>
    /// Closes the recorded forms in list order and reads Count again on each pass. If a form is
    /// still undisposed after Close, for example because its closing handler cancelled, the method
    /// returns 0 at once and leaves later forms open. It returns 1 when the list is empty or every
    /// non-null form was disposed; null entries are skipped.
    /// </summary>
    internal static unsafe int fsn(CChartsProxy* self)
    {
        int index = 0;
        CChartsProxy* formsHolder = (CChartsProxy*)((nint)self + 4);
        if (0 < FormListRoot_Arrow((hm*)formsHolder).Count)
        {
            do
            {
                Form form = FormListRoot_Arrow((hm*)formsHolder)[index];
                if (form != null)
                {
                    form.Close();
                    if (!form.IsDisposed)
                    {
                        return 0;
                    }
                }

                index++;
            } while (index < FormListRoot_Arrow((hm*)formsHolder).Count);
        }

        return 1;
    }

    /// <summary>
    /// Passes the chart to kdk with flag 1 and discards the returned data. A missing export proxy
    /// makes this do nothing, and any exception is swallowed.
    /// </summary>
    internal static unsafe void fsq(CChartsProxy* self, XRows* pChart)
    {
        try
        {
            CTblExportProxy* exportProxy = kda();
            if (exportProxy != null)
            {
                kdk(exportProxy, (CObject*)pChart, 1u);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns 1 only when an export proxy exists and kdj returns without throwing. A missing proxy
    /// or any exception gives 0.
    /// </summary>
    internal static unsafe int fsr(CChartsProxy* self, XRows* pChart)
    {
        try
        {
            CTblExportProxy* exportProxy = kda();
            if (exportProxy != null)
            {
                kdj(exportProxy, (CObject*)pChart, 0u);
                return 1;
            }
        }
        catch (Exception)
        {
        }

        return 0;
    }

    /// <summary>
    /// Performs no action for any chart.
    /// </summary>
    internal static unsafe void fss(CChartsProxy* self, XRows* pChart)
    {
    }

    /// <summary>
    /// Returns 1 for "no data". The result is 0 only when kdk yields a data set whose first table
    /// has rows. A missing proxy, a null data set, zero tables or an exception all give 1; for
    /// example, a first table with 3 rows gives 0 and one with no rows gives 1.
    /// </summary>
    internal static unsafe int fsv(CChartsProxy* self, XRows* pChart)
    {
        try
        {
            CTblExportProxy* exportProxy = kda();
            if (exportProxy != null)
            {
                DataSet dataSet = kdk(exportProxy, (CObject*)pChart, 0u);
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    return (dataSet.Tables[0].Rows.Count == 0) ? 1 : 0;
                }
            }
        }
        catch (Exception)
        {
        }

        return 1;
    }

    /// <summary>
    /// Takes the data set from kdi for the traversal and hands it to fsw by reference, so fsw may
    /// replace it. A non-null result is shown as a pivot grid with a chart, built from the layout
    /// XML, an icon and new session data. The new form is added to the list at offset 4 so fsn can
    /// close it later. Returns 1 when a form was shown and 0 otherwise; exceptions are reported
    /// through klb with -3011 and 40216.
    /// </summary>
    internal static unsafe int fsx(CChartsProxy* self, sbyte* xml, CLcollTraversal* traversal)
    {
        DataSet dataSet = null;
        try
        {
            CTblExportProxy* exportProxy = kda();
            if (exportProxy == null)
            {
                return 0;
            }

            dataSet = kdi(exportProxy, (CObject*)traversal, 0u);
            fsw(self, ref dataSet);
            if (null != dataSet)
            {
                // xml must be a null-terminated byte string. An empty string makes fta return
                // null.
                MemoryStream memoryStream = fta(new string(xml));
                Icon icon = fsz();
                // A null stream means the layout XML was empty. That fact is passed to newSessionData
                // as its flag.
                AppSessionData appSession = newSessionData(memoryStream == null);
                // The ChartsClientFacade handle slot is at offset 8 of the proxy and is managed by
                // the fte–fti helpers.
                fti((uq*)((nint)self + 8));
                CWnd* mainWnd = AfxGetMainWnd();
                // Reads the window handle stored at offset 32 of the main window object. Without a
                // main window, the new form gets a null owner handle.
                HWND__* value = mainWnd != null ? (HWND__*)(*(int*)((nint)mainWnd + 32)) : null;
                FormListRoot_Arrow((hm*)((nint)self + 4)).Add(ChartsClientFacade.ShowPivotGridWithChart(new CWin32Window(value),
                    new ChartData(dataSet, memoryStream), appSession, icon));
                return 1;
            }

            return 0;
        }
        catch (Exception)
        {
            klb(GetChartsControlObject(), 0u, -3011, 40216);
        }

        return 0;
    }

    /// <summary>
    /// Encodes the text as UTF-8 without adding a byte-order mark; for example, "&lt;a/&gt;"
    /// becomes 4 bytes. Empty text gives zero bytes and a null result. The stream's capacity equals
    /// the byte count, and the stream is rewound to position 0 so readers start at the first byte.
    /// A null argument makes GetBytes throw ArgumentNullException.
    /// </summary>
    internal static MemoryStream fta(string xml)
    {
        MemoryStream result = null;
        byte[] bytes = new UTF8Encoding().GetBytes(xml);
        if (bytes != null)
        {
            int length = bytes.Length;
            if (length > 0)
            {
                result = new MemoryStream(length);
                result.Write(bytes, 0, bytes.Length);
                result.Seek(0L, SeekOrigin.Begin);
            }
        }

        return result;
    }

    /// <summary>
    /// Rewinds to 0 first, so the whole stream is read whatever its current position. Disposing the
    /// StreamReader also closes the MemoryStream passed in, so callers cannot read it again
    /// afterwards. A null stream returns null.
    /// </summary>
    internal static string ftb(MemoryStream data)
    {
        StreamReader streamReader = null;
        string result = null;
        if (null != data)
        {
            try
            {
                data.Seek(0L, SeekOrigin.Begin);
                streamReader = new StreamReader(data, Encoding.UTF8);
                result = streamReader.ReadToEnd();
            }
            finally
            {
                if (null != streamReader)
                {
                    streamReader.Dispose();
                }
            }
        }

        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ftd(cf* str1, cf* str2)
    {
        // True when kma returns non-zero, which is the reverse of fyc and fxu.
        return kma(str1, kks((fq*)str2)) != 0;
    }

    /// <summary>
    /// The same handle lifecycle as fpm–fpq, here for a ChartsClientFacade; fsx reads this slot at
    /// offset 8 of the proxy.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe uq* fte(uq* self)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the facade handle and zeroes the slot; it must run once per fte.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void ftf(uq* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe uq* ftg(uq* self, ChartsClientFacade t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical]
    internal static unsafe ChartsClientFacade fth(uq* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (ChartsClientFacade)handle.Target;
    }

    /// <summary>
    /// Rebuilds the handle from the slot and casts its target to ChartsClientFacade, just as fth
    /// does.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ChartsClientFacade fti(uq* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (ChartsClientFacade)handle.Target;
    }

    /// <summary>
    /// Clears both words, then stores at offset 0 the node that fvo returns for (0, 0). Offset 4
    /// stays 0, so ftn reports true right after this runs.
    /// </summary>
    internal static unsafe tt* ftj(tt* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)fvo((ul*)self, 0u, 0u);
        return self;
    }

    internal static unsafe ur* ftm(tt* self, ur* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ftn(tt* self)
    {
        // True exactly when the word at offset 4 is zero.
        return *(int*)((nint)self + 4) == 0;
    }

    /// <summary>
    /// Compares only the stored node words; fua returns the opposite result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ftq(uj* self, uj* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    /// <summary>
    /// Adds 8 to the stored node address to reach its payload. For example, a node at 0x1000 has
    /// its payload at 0x1008; fub and fuo compute it the same way.
    /// </summary>
    internal static unsafe CDataSetColData* ftr(uc* self)
    {
        return (CDataSetColData*)(*(int*)self + 8);
    }

    /// <summary>
    /// Calls fuf with true and 0.
    /// </summary>
    internal static unsafe void fts(gz* self)
    {
        fuf(self, true, 0u);
    }

    /// <summary>
    /// Frees the block whose address is in the first word without clearing that word, so the slot
    /// must not be freed twice.
    /// </summary>
    internal static unsafe void ftt(uk* self)
    {
        delete((void*)*(int*)self);
    }

    /// <summary>
    /// Zeroes the words at offsets 16 and 20 before flc and fla run. fla receives start 0 and count
    /// uint.MaxValue, which takes all of _Right.
    /// </summary>
    internal static unsafe ey* fkj(ey* self, ey* _Right)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        flc(self, false, 0u);
        fla(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    internal static unsafe vr* ftu(tt* self, vr* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe void ftv(tt* self)
    {
        ful(self);
    }

    /// <summary>
    /// Initializes the object the same way as ftj; the allocator argument is not read.
    /// </summary>
    internal static unsafe uk* ftw(uk* self, vs* _Al)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)fvo((ul*)self, 0u, 0u);
        return self;
    }

    internal static unsafe vs* ftx(vs* self)
    {
        return self;
    }

    internal static unsafe void fty(ul* self)
    {
        delete((void*)*(int*)self);
    }

    internal static unsafe vt** ftz(vt* _Pnode)
    {
        return (vt**)_Pnode;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fua(uj* self, uj* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe CDataSetColData* fub(uc* self)
    {
        return (CDataSetColData*)(*(int*)self + 8);
    }

    internal static unsafe ur* fuc(ur* self, vt* _Pnode, um* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    /// <summary>
    /// Zeroes the length word (offset 16) and the word at offset 20 that fus compares with 8, then
    /// calls fuf and then fuq. fuq receives start 0 and count uint.MaxValue, which takes all of
    /// _Right.
    /// </summary>
    internal static unsafe gz* fud(gz* self, gz* _Right)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        fuf(self, false, 0u);
        fuq(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    /// <summary>
    /// Returns the length word at offset 16, the value fus writes.
    /// </summary>
    internal static unsafe uint fue(gz* self)
    {
        return (uint)(*(int*)((nint)self + 16));
    }

    internal static unsafe ie* flr(ie* self)
    {
        return self;
    }

    internal static unsafe ig* fug(ig* self, ie* allocator)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        return self;
    }

    internal static unsafe ii* fuh(ig* self, ii* result)
    {
        return result;
    }

    internal static unsafe CDataSetColData* fuj(CDataSetColData* _Val)
    {
        return _Val;
    }

    internal static unsafe hu* fuk(hu* self, hu* result)
    {
        return result;
    }

    /// <summary>
    /// Initializes the object the same way as ftj, with the first word set from fvo(self, 0, 0).
    /// </summary>
    internal static unsafe ul* fum(ul* self, vs* allocator)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)fvo(self, 0u, 0u);
        return self;
    }

    internal static unsafe void fun(ul* self, vt* _Pnode)
    {
        // Frees a single node; the owning object is not touched.
        delete((void*)_Pnode);
    }

    /// <summary>
    /// A node's payload starts at byte offset 8. ftz returns the field at offset 0 and fvg the
    /// field at offset 4.
    /// </summary>
    internal static unsafe CDataSetColData* fuo(vt* _Pnode)
    {
        return (CDataSetColData*)((nint)_Pnode + 8);
    }

    internal static unsafe uj* fup(uj* self, vt* _Pnode, um* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    /// <summary>
    /// Stores the new length at offset 16, then writes a zero 16-bit terminator at index _Newsize.
    /// When the word at offset 20 is 8 or more, the characters live in a heap buffer addressed by
    /// the first word; otherwise they start inline at offset 0. For example, with 7 at offset 20
    /// and a new size of 3, the zero goes into bytes 6–7 of the object.
    /// </summary>
    internal static unsafe void fus(gz* self, uint _Newsize)
    {
        *(int*)((nint)self + 16) = (int)_Newsize;
        ushort* ptr = ((uint)(*(int*)((nint)self + 20)) >= 8u)
            ? ((ushort*)(*(int*)self))
            : ((ushort*)self);
        ptr[_Newsize] = 0;
    }

    internal static unsafe ii* fuv(ii* self, ii* result)
    {
        return result;
    }

    internal static unsafe ii* fuw(ii* self)
    {
        return self;
    }

    /// <summary>
    /// Frees the buffer; _Count is not used to decide anything.
    /// </summary>
    internal static unsafe void fux(ii* self, char* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Zeroes the words at offsets 16 and 20, the same ones fug and fud clear.
    /// </summary>
    internal static unsafe ih* fuy(ih* self)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        return self;
    }

    internal static unsafe vr* fuz(vr* self, vt* _Pnode, um* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe hu* flk(hu* self, hs* _Right)
    {
        return self;
    }

    internal static unsafe hs* fva(hs* self, hs* _Al)
    {
        return self;
    }

    /// <summary>
    /// Asks fvo for a node using arguments (0, 0), as the constructors above do.
    /// </summary>
    internal static unsafe vt* fvc(ul* self)
    {
        return fvo(self, 0u, 0u);
    }

    internal static unsafe vv* fvd(ul* self, vv* result)
    {
        return result;
    }

    internal static unsafe void fve(vv* self, vt* _Ptr, uint _Count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe um* fvf(um* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe vt** fvg(vt* _Pnode)
    {
        return (vt**)((nint)_Pnode + 4);
    }

    internal static unsafe uc* fvh(uc* self, vt* _Pnode, um* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe uint fvi(gz* self)
    {
        return 2147483646u;
    }

    internal static unsafe void fvl(ie* self, char* _Ptr, uint unused)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe ii* fuw(ii* self, ie* _Right)
    {
        return self;
    }

    internal static unsafe ie* fvm(ie* self, ie* _Al)
    {
        return self;
    }

    internal static unsafe hs* fvn(hs* self, hs* result)
    {
        return result;
    }

    internal static unsafe vv* fvp(vv* self)
    {
        return self;
    }

    internal static unsafe void fvq(vw* self, vt* _Ptr, uint unused)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe ie* fvr(ie* self, ie* result)
    {
        return result;
    }

    internal static unsafe char* fvs(ii* self, uint _Count)
    {
        void* result = null;
        if (_Count != 0 && (_Count > 2147483647u || (result = @new(_Count << 1)) == null))
        {
            klr();
            return null;
        }

        return (char*)result;
    }

    internal static unsafe uint fvt(ii* self)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Allocates for 16-byte nodes. The cap 268435455 keeps _Count &lt;&lt; 4 within 32 bits
    /// (268435455 × 16 = 4294967280); a zero count returns null.
    /// </summary>
    internal static unsafe vt* fvu(vv* self, uint _Count)
    {
        void* result = null;
        if (_Count != 0 && (_Count > 268435455u || (result = @new(_Count << 4)) == null))
        {
            klr();
            return null;
        }

        return (vt*)result;
    }

    internal static unsafe vw* fvv(vw* self)
    {
        return self;
    }

    internal static unsafe char* fvw(ie* self, uint _Count)
    {
        void* result = null;
        if (_Count != 0 && (_Count > 2147483647u || (result = @new(_Count << 1)) == null))
        {
            klr();
            return null;
        }

        return (char*)result;
    }

    internal static unsafe uint fvx(ie* _Al)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Applies the same 16-byte node sizing and cap as fvu.
    /// </summary>
    internal static unsafe vt* fvy(vw* self, uint _Count)
    {
        void* result = null;
        if (_Count != 0 && (_Count > 268435455u || (result = @new(_Count << 4)) == null))
        {
            klr();
            return null;
        }

        return (vt*)result;
    }

    internal static unsafe uint fvz(ie* self)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Builds a result object that carries msg and status through SetError.
    /// </summary>
    internal static UndoChangesChartDataResult fwg(string msg, int status)
    {
        UndoChangesChartDataResult undoChangesChartDataResult = new UndoChangesChartDataResult();
        undoChangesChartDataResult.SetError(msg, status);
        return undoChangesChartDataResult;
    }

    /// <summary>
    /// Copies the pointer value from *_V0 into *_Ptr when _Ptr is non-null. The flag makes the
    /// finally block call delete only when that store throws. fwq, fxl, fxq, fxw and fya follow the
    /// same pattern.
    /// </summary>
    internal static unsafe void fwi(ii* self, char** _Ptr, char** _V0)
    {
        char** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_V0;
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void fwj(ii* self, char** _Ptr)
    {
    }

    internal static unsafe char* fwk(char* _Val)
    {
        return _Val;
    }

    internal static unsafe CDataSetColData* fwl(CDataSetColData* _Val)
    {
        return _Val;
    }

    internal static unsafe vt** fwm(vt** _Val)
    {
        return _Val;
    }

    internal static unsafe void fwn(vv* self, vt** _Ptr)
    {
    }

    internal static unsafe CDataSetColData* fwo(CDataSetColData* _Val)
    {
        return _Val;
    }

    internal static unsafe void fwq(vv* self, vt** _Ptr, vt** _V0)
    {
        vt** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_V0;
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Sizes the allocation like fvs; the hint argument has no effect.
    /// </summary>
    internal static unsafe char* fwr(uint _Count, char* hint)
    {
        void* result = null;
        if (_Count != 0 && (_Count > 2147483647u || (result = @new(_Count << 1)) == null))
        {
            klr();
            return null;
        }

        return (char*)result;
    }

    /// <summary>
    /// Sizes the allocation like fvu; the hint argument has no effect.
    /// </summary>
    internal static unsafe vt* fws(uint _Count, vt* hint)
    {
        void* result = null;
        if (_Count != 0 && (_Count > 268435455u || (result = @new(_Count << 4)) == null))
        {
            klr();
            return null;
        }

        return (vt*)result;
    }

    /// <summary>
    /// Returns the node address held in the first word; fwy adds no offset, unlike ftr.
    /// </summary>
    internal static unsafe vt* fwy(uc* self)
    {
        return (vt*)(*(int*)self);
    }

    internal static unsafe uint fwz(tt* self)
    {
        return 268435455u;
    }

    internal static unsafe uint fxa(vv* self)
    {
        return 268435455u;
    }

    internal static unsafe uint fxb(vw* _Al)
    {
        return 268435455u;
    }

    internal static unsafe uint fxc(vw* self)
    {
        return 268435455u;
    }

    /// <summary>
    /// Finds the entry for key through fxt and assigns newValue to it through kkv.
    /// </summary>
    internal static unsafe void fxf(vx* self, cf* key, cf* newValue)
    {
        kkv(fxt(self, key), newValue);
    }

    internal static unsafe CDataSetColData* fxi(CDataSetColData* _Arg)
    {
        return _Arg;
    }

    internal static unsafe char** fxk(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void fxl(ie* _Al, char** _Ptr, char** _V0)
    {
        char** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_V0;
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void fxm(ie* _Al, char** _Ptr)
    {
    }

    internal static unsafe void fxn(vw* _Al, vt** _Ptr)
    {
    }

    internal static unsafe vt** fxp(vt** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void fxq(vw* _Al, vt** _Ptr, vt** _V0)
    {
        vt** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_V0;
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Throws through AfxThrowInvalidArgException when either argument is null. Otherwise it
    /// returns 1 exactly when kma gives zero, matching fyc and the reverse of ftd.
    /// </summary>
    internal static unsafe int fxu(cf* pElement1, cf* pElement2)
    {
        if (pElement1 == null || pElement2 == null)
        {
            AfxThrowInvalidArgException();
        }

        return (kma(pElement1, kks((fq*)pElement2)) == 0) ? 1 : 0;
    }

    internal static unsafe void fxw(ie* self, char** _Ptr, char** _V0)
    {
        char** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_V0;
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void fxx(ie* self, char** _Ptr)
    {
    }

    internal static unsafe void fxy(vw* self, vt** _Ptr)
    {
    }

    internal static unsafe void fya(vw* self, vt** _Ptr, vt** _V0)
    {
        vt** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_V0;
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// True when kma returns zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool fyc(cf* str1, cf* str2)
    {
        return kma(str1, kks((fq*)str2)) == 0;
    }

    /// <summary>
    /// Registers fzr to run when the process exits.
    /// </summary>
    internal static unsafe void fzq()
    {
        _atexit_m(&fzr);
    }

    /// <summary>
    /// Registers gaz to run when the process exits.
    /// </summary>
    internal static unsafe void gay()
    {
        _atexit_m(&gaz);
    }

    internal static unsafe int gbd(AccNullService* self)
    {
        return 0;
    }

    /// <summary>
    /// Like the other null-service calls below, this passes the first argument to kku and returns
    /// 0, leaving the output arguments unwritten.
    /// </summary>
    internal static unsafe int gbf(AccNullService* self, cf* argument, xn* output)
    {
        kku(argument);
        return 0;
    }

    internal static unsafe int gbg(AccNullService* self, cf* argument, cf* second, cf* third)
    {
        kku(argument);
        return 0;
    }

    internal static unsafe int gbj(AccNullService* self, cf* argument, FirmaTask* task)
    {
        kku(argument);
        return 0;
    }

    internal static unsafe int gbl(AccNullService* self, cf* argument, xp* output)
    {
        kku(argument);
        return 0;
    }

    /// <summary>
    /// Returns a constant 1, while AccNullService's gbd returns 0.
    /// </summary>
    internal static unsafe int gbt(AccService* self)
    {
        return 1;
    }

    internal static unsafe void gbw(yv* self, uint flags)
    {
        *(int*)self = 0;
    }

    internal static unsafe void gbx(yw* self, uint flags)
    {
        *(int*)self = 0;
    }

    /// <summary>
    /// The same handle lifecycle as fpm–fpq, here for an AccountanciesUserService: gcg allocates,
    /// gci sets the target, and gch frees the handle and zeroes the slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe yy* gcg(yy* self)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr.ToPointer();
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void gch(yy* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe yy* gci(yy* self, AccountanciesUserService t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }
}
