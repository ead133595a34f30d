/*
 * Connects native objects, laid out as raw memory, to managed services for declarations, file
 * repositories, table export and tracing. Native structures hold managed objects through GCHandle
 * slots. Each slot is a 32-bit field at a fixed offset that an Init method fills with an empty
 * handle, or a Create method fills with a handle to a given object. Set replaces the target, Get
 * and Read return it, and Free releases the handle and zeroes the field. Factory methods allocate
 * raw blocks with @new, run a constructor-like call, and free the block if that call throws. The
 * rest builds JpkReportService objects lazily, forwards tracing to one static tracer, reports the
 * stored DllMain reason, raises module load errors and clears static fields.
 */
using C;
using c;
using D;
using H;
using n;
using P;
using S;
using std;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using ATL;
using b;
using DIAGNOSTICS;
using MFCMIFC80;
using DevExpress.Mvvm;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Sage.PL.Charts.Definitions;
using Sage.PL.Common.UI.Controls;
using Sage.PL.EDK.Activation;
using Sage.PL.EDK.UI.ViewModels;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;
using Sage.PL.Sys.Forms.UI.Controls;
using Sage.PL.Sys.Forms.UI.Resources;
using Sage.PL.Sys.Forms.UI.Views.Base;
using Sage.PL.Sys.Forms.UI.Views.Reports;

internal unsafe partial class Module1
{
    /// <summary>
    /// Hands the address of jrj to _atexit_m so it runs with the module's exit handlers. The other
    /// RegisterStaticCleanup methods do the same for their own functions.
    /// </summary>
    internal static void RegisterStaticCleanup1()
    {
        _atexit_m(&jrj);
    }

    internal static void DestroySingleLock(bfz* self)
    {
        // Counterpart of InitSingleLock: both treat the same bfz storage as a CSingleLock.
        kpu((CSingleLock*)self);
    }

    /// <summary>
    /// Zeroes the first two 32-bit fields; flags is unused.
    /// </summary>
    internal static void ResetSingleLock(bfz* self, uint flags)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
    }

    internal static CBtbaseRepository* CreatePwfFileBtbaseRepository(CXBtbase* pBtbase)
    {
        PwfFileBtbaseRepository* memory;
        PwfFileBtbaseRepository* repository;
        try
        {
            // The 12 bytes cover the fields this code touches: offset 4, which is zeroed below,
            // and offset 8, the handle slot that GetPwfFileSdFileRepository reads.
            memory = (PwfFileBtbaseRepository*)(@new(12u));
            bool constructed = false;
            try
            {
                // A null block skips construction and yields a null result without any exception,
                // so a null return has more than one cause.
                if (memory != null)
                {
                    *(int*)((nint)memory + 4) = 0;
                    // The offset 4 field is cleared before jrr runs, so jrr always starts from
                    // zero there. The caller receives jrr's return value, not the raw block.
                    repository = jrr(memory, pBtbase);
                }
                else
                {
                    repository = default;
                }

                // constructed turns true only once jrr has returned. If jrr throws, the finally block
                // frees the raw block, and the outer catch then turns the failure into a null result.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(memory);
                }
            }

            return (CBtbaseRepository*)repository;
        }
        catch (Exception)
        {
        }

        // Reached only through the catch. Any exception from @new or jrr becomes a null return, so
        // the caller cannot tell an allocation failure from a construction failure.
        return null;
    }

    /// <summary>
    /// Only the field at offset 4 is zeroed; flags is unused.
    /// </summary>
    internal static void ResetPwfFileBtbaseRepository(PwfFileBtbaseRepository* self, uint flags)
    {
        *(int*)((nint)self + 4) = 0;
    }

    /// <summary>
    /// Clears only the field at offset 4 and ignores flags, matching ResetPwfFileBtbaseRepository
    /// for this type.
    /// </summary>
    internal static void ResetPwfBtbaseRepository(CPwfBtbaseRepository* self, uint flags)
    {
        *(int*)((nint)self + 4) = 0;
    }

    internal static void DestroyPwfBtbaseRepository(CPwfBtbaseRepository* self)
    {
        // Hands the repository to kqf as its CBtbaseRepository base.
        kqf((CBtbaseRepository*)self);
    }

    internal static global::Sage.PL.PWF.Defs.ISdFileRepository GetPwfFileSdFileRepository(PwfFileBtbaseRepository* self)
    {
        // The repository handle slot sits at offset 8. If no target was ever set the result is
        // null. If the slot was freed and zeroed, converting it throws InvalidOperationException.
        return GetSdFileRepositoryRoot((bga*)((nint)self + 8));
    }

    internal static void DestroyPwfAllQuery(QPwfAll* self)
    {
        // The records slot is at offset 4 here but at offset 12 in QPwfByState, so each destroy
        // method must match its type's layout. After either runs, the slot holds zero.
        FreeSdFileRecordsRoot((bgb*)((nint)self + 4));
    }

    internal static void DestroyPwfByStateQuery(QPwfByState* self)
    {
        FreeSdFileRecordsRoot((bgb*)((nint)self + 12));
    }

    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static bga* InitSdFileRepositoryRoot(bga* self)
    {
        // An empty Normal handle keeps nothing alive yet; a Set call supplies the target later.
        // The IntPtr is stored as a 32-bit int at the start of the slot, and every accessor
        // rebuilds the IntPtr from that int.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static void FreeSdFileRepositoryRoot(bga* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        // After Free the slot is zeroed, so a later Get, Set or Free on it fails on the zero
        // IntPtr with InvalidOperationException instead of touching a released handle.
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static bga* SetSdFileRepositoryRoot(bga* self, global::Sage.PL.PWF.Defs.ISdFileRepository t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        // Replaces the target of the existing handle in place, so the slot value does not change
        // and anyone reading the slot sees the new object. Passing null drops the reference
        // without freeing the handle.
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.PWF.Defs.ISdFileRepository GetSdFileRepositoryRoot(bga* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        // Returns null while no target is set. The cast throws InvalidCastException if the target
        // is of another type.
        return (global::Sage.PL.PWF.Defs.ISdFileRepository)handle.Target;
    }

    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static bgb* InitSdFileRecordsRoot(bgb* self)
    {
        // Uses the same empty-handle pattern as InitSdFileRepositoryRoot, here for the list of
        // SdFileRecord entries that the query destroy methods free.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static void FreeSdFileRecordsRoot(bgb* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static bgb* SetSdFileRecordsRoot(bgb* self, global::System.Collections.Generic.IList<SdFileRecord> t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::System.Collections.Generic.IList<SdFileRecord> GetSdFileRecordsRoot(bgb* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::System.Collections.Generic.IList<SdFileRecord>)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static global::System.Collections.Generic.IList<SdFileRecord> ReadSdFileRecordsRoot(bgb* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        // Has the same effect as GetSdFileRecordsRoot: it rebuilds the handle from the slot and
        // casts its target.
        return (global::System.Collections.Generic.IList<SdFileRecord>)handle.Target;
    }

    internal static bfz* InitSingleLock(bfz* self)
    {
        // The lock object comes from jsp, and the third argument 1 is passed to kpt as is.
        // Returning self lets the caller use the result as the initialized pointer.
        kpt((CSingleLock*)self, (CSyncObject*)jsp(), 1);
        return self;
    }

    internal static void RegisterStaticCleanup2()
    {
        _atexit_m(&jtb);
    }

    internal static void RegisterStaticCleanup3()
    {
        _atexit_m(&juo);
    }

    internal static void RegisterStaticCleanup4()
    {
        _atexit_m(&jvw);
    }

    internal static int NullServiceGetResult(TaxReportFileNullService* self)
    {
        // TaxReportFileNullService answers every call with no effect: the result and view attach
        // report 0, and Open, Close and Refresh do nothing.
        return 0;
    }

    internal static void NullServiceOpen(TaxReportFileNullService* self)
    {
    }

    internal static void NullServiceClose(TaxReportFileNullService* self)
    {
    }

    internal static int NullServiceAttachView(TaxReportFileNullService* self, CViewControlObj* view)
    {
        return 0;
    }

    internal static void NullServiceRefresh(TaxReportFileNullService* self)
    {
    }

    internal static int NullServiceProcessFile(TaxReportFileNullService* self, cf* argument, cf* second)
    {
        // The first argument is still handed to kku before 0 is returned; second is never read.
        kku(argument);
        return 0;
    }

    internal static int GetStoredValue()
    {
        return fdv;
    }

    internal static void ShowWaitDialog(CWaitDialog2* self, int bShow)
    {
        // Offset 8 records the last applied state and offset 4 must be nonzero for anything to
        // happen. Example: with offset 8 at 0 and offset 4 at 5, ShowWaitDialog(self, 1) calls kva
        // and stores 1, and a repeat call with 1 does nothing. The comparison is on exact ints, so
        // a later call with 2 acts again.
        if (*(int*)((nint)self + 8) != bShow && 0 != *(int*)((nint)self + 4))
        {
            // Showing passes to kva what kks returns for the dialog object itself. Hiding calls
            // kuz with no arguments.
            if (0 != bShow)
            {
                kva(kks((fq*)self));
            }
            else
            {
                kuz();
            }

            *(int*)((nint)self + 8) = bShow;
        }
    }

    /// <summary>
    /// Calls CCObjIdle_CCObjIdle with 0, then zeroes the field at offset 160.
    /// </summary>
    internal static void ResetTaxReportFileList(CTaxReportFileList* self, uint flags)
    {
        CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
        *(int*)((nint)self + 160) = 0;
    }

    internal static CRuntimeClass* GetTaxReportFileListRuntimeClass()
    {
        // Ignores any instance and returns whatever ihb gives.
        return ihb();
    }

    internal static AFX_MSGMAP* GetTaxReportFileListMessageMap(CTaxReportFileList* self)
    {
        // self is not used; the map comes from jxb alone.
        return jxb();
    }

    internal static void DestroyTaxReportFileList(CTaxReportFileList* self)
    {
        // Passes the list to ihl as a CMxWinFormsObj.
        ihl((CMxWinFormsObj*)self);
    }

    internal static int TaxDeclarationServiceIsAvailable(TaxDeclarationService* self)
    {
        // Reports availability unconditionally, as JpkReportServiceIsAvailable below also does.
        return 1;
    }

    internal static int JpkReportServiceIsAvailable(JpkReportService* self)
    {
        return 1;
    }

    internal static global::Sage.PL.JPK.UI.ViewModels.SendJpkViewModel GetSendJpkViewModel(JpkReportService* self)
    {
        // The view model is built once and cached in the handle slot at offset 12, and later calls
        // return the cached object. The settings service is read from offset 4 and the repository
        // from offset 16.
        JpkReportService* viewModelRoot = (JpkReportService*)((nint)self + 12);
        if (null != GetSendJpkViewModelRoot((bib*)viewModelRoot))
        {
            return GetSendJpkViewModelRoot((bib*)viewModelRoot);
        }

        JpkReportService* settingsRoot = (JpkReportService*)((nint)self + 4);
        // Construction order matters: GetJpkFileRepository runs first and may itself create and
        // cache the repository. After that, one settings service instance goes both into a new
        // SendManager and directly into the view model. Example: with both slots empty, the first
        // call fills offset 16, then offset 12, and a second call fills neither.
        SetSendJpkViewModelRoot((bib*)viewModelRoot, new global::Sage.PL.JPK.UI.ViewModels.SendJpkViewModel(GetJpkFileRepository(self),
            new global::Sage.PL.JPK.Model.Domain.SendManager(GetJpkSettingsServiceRoot((bia*)settingsRoot)), GetJpkSettingsServiceRoot((bia*)settingsRoot),
            new global::Sage.PL.JPK.Data.CanExecuteService(), new EdkActivation()));
        return GetSendJpkViewModelRoot((bib*)viewModelRoot);
    }

    internal static global::Sage.PL.JPK.Data.JpkFileRepository GetJpkFileRepository(JpkReportService* self)
    {
        // The repository is created lazily in the slot at offset 16 and reused after that, so the
        // view model and any other caller share one instance.
        JpkReportService* repositoryRoot = (JpkReportService*)((nint)self + 16);
        if (null != GetJpkFileRepositoryRoot((bic*)repositoryRoot))
        {
            return GetJpkFileRepositoryRoot((bic*)repositoryRoot);
        }

        // jxz(self) supplies the second constructor argument. The settings service comes from the
        // slot at offset 4, so that slot must already hold a target for the repository to receive
        // a non-null one.
        SetJpkFileRepositoryRoot((bic*)repositoryRoot, new global::Sage.PL.JPK.Data.JpkFileRepository(GetJpkSettingsServiceRoot((bia*)((nint)self + 4)), jxz(self)));
        return GetJpkFileRepositoryRoot((bic*)repositoryRoot);
    }

    internal static void RefreshSendJpkViewModel(JpkReportService* self)
    {
        JpkReportService* viewModelRoot = (JpkReportService*)((nint)self + 12);
        // Never creates the view model: if GetSendJpkViewModel has not run yet, nothing is
        // refreshed. Execute is given null as its parameter.
        if (null != GetSendJpkViewModelRoot((bib*)viewModelRoot))
        {
            ReadSendJpkViewModelRoot((bib*)viewModelRoot).RefreshCommand.Execute(null);
        }
    }

    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static bhy* InitClientContextRoot(bhy* self)
    {
        // Empty-handle setup for the ClientContext slot. SetClientContextRoot later points the
        // handle at the context.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static void FreeClientContextRoot(bhy* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static bhy* SetClientContextRoot(bhy* self, global::Sage.PL.JPK.Model.Domain.ClientContext t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.JPK.Model.Domain.ClientContext GetClientContextRoot(bhy* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.JPK.Model.Domain.ClientContext)handle.Target;
    }

    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static bhz* InitDeclarationViewModelRoot(bhz* self)
    {
        // Empty-handle setup for the DeclarationViewModel slot, filled later by
        // SetDeclarationViewModelRoot.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static void FreeDeclarationViewModelRoot(bhz* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static bhz* SetDeclarationViewModelRoot(bhz* self, global::Sage.PL.EDK.UI.ViewModels.DeclarationViewModel t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.EDK.UI.ViewModels.DeclarationViewModel GetDeclarationViewModelRoot(bhz* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.EDK.UI.ViewModels.DeclarationViewModel)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.EDK.UI.ViewModels.DeclarationViewModel ReadDeclarationViewModelRoot(bhz* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.EDK.UI.ViewModels.DeclarationViewModel)handle.Target;
    }

    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static bia* InitJpkSettingsServiceRoot(bia* self)
    {
        // Empty-handle setup for the JpkSettingsService slot. GetJpkFileRepository and
        // GetSendJpkViewModel read this slot at offset 4 of the service.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static void FreeJpkSettingsServiceRoot(bia* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static bia* SetJpkSettingsServiceRoot(bia* self, global::Sage.PL.JPK.Model.Domain.JpkSettingsService t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.JPK.Model.Domain.JpkSettingsService GetJpkSettingsServiceRoot(bia* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.JPK.Model.Domain.JpkSettingsService)handle.Target;
    }

    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static bib* InitSendJpkViewModelRoot(bib* self)
    {
        // Empty-handle setup for the SendJpkViewModel slot. GetSendJpkViewModel treats a null
        // target here as not yet built.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static void FreeSendJpkViewModelRoot(bib* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static bib* SetSendJpkViewModelRoot(bib* self, global::Sage.PL.JPK.UI.ViewModels.SendJpkViewModel t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.JPK.UI.ViewModels.SendJpkViewModel GetSendJpkViewModelRoot(bib* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.JPK.UI.ViewModels.SendJpkViewModel)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.JPK.UI.ViewModels.SendJpkViewModel ReadSendJpkViewModelRoot(bib* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.JPK.UI.ViewModels.SendJpkViewModel)handle.Target;
    }

    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static bic* InitJpkFileRepositoryRoot(bic* self)
    {
        // Empty-handle setup for the JpkFileRepository slot. A null target makes
        // GetJpkFileRepository build the repository.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static void FreeJpkFileRepositoryRoot(bic* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static bic* SetJpkFileRepositoryRoot(bic* self, global::Sage.PL.JPK.Data.JpkFileRepository t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.JPK.Data.JpkFileRepository GetJpkFileRepositoryRoot(bic* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.JPK.Data.JpkFileRepository)handle.Target;
    }

    internal static bie* CreateDeclarationControlRoot(bie* self, global::Sage.PL.EDK.UI.Controls.DeclarationControl t)
    {
        // Unlike the Init methods, this allocates the handle with the control already as its
        // target, so this slot has no Set step. Freeing it lets the control be collected if
        // nothing else references it.
        nint handlePtr = (nint)GCHandle.Alloc(t);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static void FreeDeclarationControlRoot(bie* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.EDK.UI.Controls.DeclarationControl GetDeclarationControlRoot(bie* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.EDK.UI.Controls.DeclarationControl)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.EDK.UI.Controls.DeclarationControl ReadDeclarationControlRoot(bie* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.EDK.UI.Controls.DeclarationControl)handle.Target;
    }

    internal static bif* CreateSendJpkControlRoot(bif* self, global::Sage.PL.JPK.UI.Controls.SendJpkControl t)
    {
        // Same create-with-target pattern as CreateDeclarationControlRoot, for the SendJpkControl
        // slot.
        nint handlePtr = (nint)GCHandle.Alloc(t);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [SecurityCritical()]
    [DebuggerStepThrough()]
    internal static void FreeSendJpkControlRoot(bif* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.JPK.UI.Controls.SendJpkControl GetSendJpkControlRoot(bif* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.JPK.UI.Controls.SendJpkControl)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static global::Sage.PL.JPK.UI.Controls.SendJpkControl ReadSendJpkControlRoot(bif* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::Sage.PL.JPK.UI.Controls.SendJpkControl)handle.Target;
    }

    internal static void RegisterStaticCleanup5()
    {
        _atexit_m(&kbe);
    }

    internal static void RegisterStaticCleanup6()
    {
        _atexit_m(&kcu);
    }

    internal static ITblExportProxy* GetTblExportProxy(CTblExportControlObj* self)
    {
        // Reads the 32-bit value at offset 104 of the control object and reinterprets it as the
        // proxy pointer. Nothing is checked, so a zero field yields a null pointer.
        return (ITblExportProxy*)(*((uint*)((nint)self + 104)));
    }

    internal static ITblExportProxy* CreateTblExportProxy()
    {
        CTblExportProxy* proxy;
        CTblExportProxy* memory;
        try
        {
            // The 8-byte block is passed to kdb. As in CreatePwfFileBtbaseRepository, a null block
            // or any exception gives a null result, and the block is freed if kdb throws.
            memory = (CTblExportProxy*)(@new(8u));
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    proxy = kdb(memory);
                }
                else
                {
                    proxy = default;
                }

                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(memory);
                }
            }

            return (ITblExportProxy*)proxy;
        }
        catch (Exception)
        {
        }

        return null;
    }

    internal static IMFCDataToDataSet CreateDataToDataSet(CTblExportProxy* self, System.String name)
    {
        // Names are compared with ordinal, case-sensitive equality, so "xrows" gets no converter.
        // Each call creates a new converter object.
        if (name == "XRows")
        {
            return new XRowsToDataSet();
        }

        if (name == "CLcollTbl")
        {
            return new CLcollTblToDataSet();
        }

        if (name == "CTableColl")
        {
            return new CTableCollToDataSet();
        }

        if (name == "CLcollTraversal")
        {
            return new CLcollTraversalToDataSet();
        }

        // Any other name, null included, returns null, and RegisterDataToDataSet then reports 0.
        return null;
    }

    internal static int RegisterDataToDataSet(CTblExportProxy* self, CRuntimeClass* pRuntimeClass)
    {
        // A null runtime class is rejected before its first field is read.
        if (!(null != pRuntimeClass))
        {
            return 0;
        }

        // The first 32-bit field of the runtime class is read as a pointer to a zero-terminated
        // 8-bit string. That string selects the converter and also becomes the dictionary key.
        System.String className = new System.String((sbyte*)*(int*)pRuntimeClass);
        IMFCDataToDataSet converter = CreateDataToDataSet(self, className);
        if (converter == null)
        {
            return 0;
        }

        // The indexer adds or overwrites, so registering the same name twice keeps the second
        // converter and still returns 1. Example: a name of CTableColl stores a new
        // CTableCollToDataSet under that key, while CFoo returns 0 above and leaves the dictionary
        // unchanged. The slot at offset 4 must already hold the dictionary.
        ReadDataSetConvertersRoot((bkc*)((nint)self + 4))[className] = converter;
        return 1;
    }

    internal static void DestroyTblExportParams(CTblExportSys32DataToOfficeFileParams* self)
    {
        // Passes the parameter block to kku as a cf, the same call NullServiceProcessFile makes on
        // its first argument.
        kku((cf*)self);
    }

    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static bkc* InitDataSetConvertersRoot(bkc* self)
    {
        // Empty-handle setup for the converter dictionary that RegisterDataToDataSet fills at
        // offset 4 of the proxy.
        nint handlePtr = (nint)GCHandle.Alloc(null);
        *(int*)self = (int)handlePtr;
        return self;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static void FreeDataSetConvertersRoot(bkc* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static bkc* SetDataSetConvertersRoot(bkc* self, global::System.Collections.Generic.Dictionary<System.String, IMFCDataToDataSet> t)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return self;
    }

    [SecuritySafeCritical()]
    internal static global::System.Collections.Generic.Dictionary<System.String, IMFCDataToDataSet> GetDataSetConvertersRoot(bkc* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::System.Collections.Generic.Dictionary<System.String, IMFCDataToDataSet>)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static global::System.Collections.Generic.Dictionary<System.String, IMFCDataToDataSet> ReadDataSetConvertersRoot(bkc* self)
    {
        nint handlePtr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)handlePtr;
        return (global::System.Collections.Generic.Dictionary<System.String, IMFCDataToDataSet>)handle.Target;
    }

    internal static ITblExportProxy* GetTblExportProxyPointer(bje* self)
    {
        // Reads the first 32-bit value of the bje storage as the proxy pointer, the same unchecked
        // reinterpretation that GetTblExportProxy does at offset 104.
        return (ITblExportProxy*)(*((uint*)self));
    }

    internal static void RegisterStaticCleanup7()
    {
        _atexit_m(&kfh);
    }

    internal static void EmptyHandler()
    {
    }

    internal static void RegisterStaticCleanup8()
    {
        _atexit_m(&kgq);
    }

    internal static global::DIAGNOSTICS.CTracer GetTracer()
    {
        // All trace methods below write to this same static instance, so every proxy shares one
        // output.
        return global::DIAGNOSTICS.CTracer.m_Tracer;
    }

    internal static global::DIAGNOSTICS.CTracerProxy* ConstructTracerProxy(global::DIAGNOSTICS.CTracerProxy* self, cf* strTraceSource)
    {
        // Initializes the static tracer from the source name each time a proxy is constructed.
        // self carries no state, and DestructTracerProxy leaves everything as is.
        global::DIAGNOSTICS.CTracer.Initialize(new System.String(kks((fq*)strTraceSource)));
        return self;
    }

    internal static void DestructTracerProxy(global::DIAGNOSTICS.CTracerProxy* self)
    {
    }

    internal static void SetTracerListener(global::DIAGNOSTICS.CTracerProxy* self, cf* strListenerName, cf* strListenerFile)
    {
        // Sets the listener on the static tracer; which proxy is passed makes no difference.
        global::DIAGNOSTICS.CTracer.m_Tracer.SetListener(new System.String(kks((fq*)strListenerName)),
            new System.String(kks((fq*)strListenerFile)));
    }

    internal static void TraceError(global::DIAGNOSTICS.CTracerProxy* self, cf* strError)
    {
        System.String message = new System.String(kks((fq*)strError));
        // Each level method builds the text the same way and passes event id 0. Only the
        // TraceEventType differs between TraceError, TraceInformation, TraceWarning and
        // TraceCritical.
        global::DIAGNOSTICS.CTracer.m_Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message);
    }

    internal static void TraceInformation(global::DIAGNOSTICS.CTracerProxy* self, cf* strInfo)
    {
        System.String message = new System.String(kks((fq*)strInfo));
        global::DIAGNOSTICS.CTracer.m_Tracer.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, message);
    }

    internal static void TraceWarning(global::DIAGNOSTICS.CTracerProxy* self, cf* strWarning)
    {
        System.String message = new System.String(kks((fq*)strWarning));
        global::DIAGNOSTICS.CTracer.m_Tracer.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, message);
    }

    internal static void TraceCritical(global::DIAGNOSTICS.CTracerProxy* self, cf* strCritical)
    {
        System.String message = new System.String(kks((fq*)strCritical));
        global::DIAGNOSTICS.CTracer.m_Tracer.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0, message);
    }

    internal static global::DIAGNOSTICS.CTracerProxy* CreateTracerProxy(cf* strTraceSource)
    {
        // The 1-byte block only gives the proxy an address, because no proxy method reads from it.
        global::DIAGNOSTICS.CTracerProxy* memory = (global::DIAGNOSTICS.CTracerProxy*)(@new(1u));
        bool constructed = false;
        global::DIAGNOSTICS.CTracerProxy* proxy;
        try
        {
            if (memory != null)
            {
                global::DIAGNOSTICS.CTracer.Initialize(new System.String(kks((fq*)strTraceSource)));
                proxy = memory;
            }
            else
            {
                proxy = default;
            }

            // If Initialize throws, constructed stays false and the block is freed before the exception
            // propagates. Unlike the other factories, this one does not catch the exception.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory);
            }
        }

        // A null block returns null without initializing the tracer. Otherwise the raw block
        // itself is the proxy.
        return proxy;
    }

    internal static void RegisterStaticCleanup9()
    {
        _atexit_m(&kih);
    }

    internal static global::System.Object GetFactoryObject(XFactoryWrapper* self)
    {
        return gvr((fa*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        // 0xFFFFFFFF is the value treated as meaning no DllMain call is in progress. Any other
        // value, including 0 and 1, counts as inside.
        return __native_dllmain_reason != 0xFFFFFFFF;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMainAttach()
    {
        // True exactly when the stored reason is 1.
        return 1u == __native_dllmain_reason;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMainDetach()
    {
        // True exactly when the stored reason is 0.
        return 0u == __native_dllmain_reason;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOutsideProcessAttachDetach()
    {
        // True for 0xFFFFFFFF and for every value other than 0 and 1, so only 0 and 1 give false.
        // For example, 2 gives true and 1 gives false.
        return 0xFFFFFFFFu == __native_dllmain_reason || 1u != __native_dllmain_reason && 0u != __native_dllmain_reason;
    }

    internal static void ThrowNestedModuleLoadException(global::System.Exception innerException, global::System.Exception nestedException)
    {
        // Carries both the first exception and the one raised while handling it, under a fixed
        // message.
        throw new ModuleLoadExceptionHandlerException(
            "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n",
            innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(global::System.String errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(global::System.String errorMessage, global::System.Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializeHandler(global::System.EventHandler handler)
    {
        // Adds the handler to the shared ModuleUninitializer instance.
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [SecuritySafeCritical()]
    internal static global::System.Guid ToManagedGuid(_GUID* guid)
    {
        // Reads the 16-byte native GUID field by field: a 32-bit value at 0, two 16-bit values at
        // 4 and 6, then eight single bytes at 8 to 15. The unchecked casts keep the bit patterns,
        // so a first field of 0xFFFFFFFF becomes -1 and still prints as ffffffff.
        return new global::System.Guid(
            unchecked((int)(*(uint*)guid)), unchecked((short)(*((ushort*)((nint)guid + 4)))),
            unchecked((short)(*((ushort*)((nint)guid + 6)))), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9),
            *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13),
            *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    [SecuritySafeCritical()]
    internal static int KeepAliveCallback(void* cookie)
    {
        // The cookie is ignored and the method returns 0 in every case.
        global::System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldInitialize()
    {
        // && binds tighter than ||, so this is true when kiw() holds and fcm is false, or when
        // kix() holds, fco is false and the startup state is 0. Example: kiw() false, kix() true,
        // fco false and state 1 gives false.
        return kiw() && !fcm || kix() && !fco && 0 == __native_startup_state;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetInitializationFlag()
    {
        return fcn;
    }

    internal static void ResetCounterA()
    {
        // This and each Reset method below write zero or false to one static field and do nothing
        // else.
        fce = 0;
    }

    internal static void ResetCounterB()
    {
        fbu = 0;
    }

    internal static void ResetFlag()
    {
        fbz = false;
    }

    internal static void ResetProgressStateA()
    {
        fch = 0;
    }

    internal static void ResetProgressStateB()
    {
        fcc = 0;
    }

    internal static void ResetProgressStateC()
    {
        fck = 0;
    }

    internal static void ResetProgressStateD()
    {
        fbx = 0;
    }

    [SecurityCritical()]
    internal static void InitializeDefaultDomain(LanguageSupport* self)
    {
        // kjz receives self and the fixed failure message before kja runs.
        kjz((bnp*)self,
            "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        kja();
    }
}
