// Stand-in for the native types of MFC, ATL, the C++ standard library, Win32 and the host
// application that the module's code only points at: opaque, read by offset (see design.md).
using System.Runtime.InteropServices;

internal struct AFX_CLASSINIT { }
internal struct AFX_MSGMAP { }
internal struct CAmFirma { }
internal struct CArchive { }

internal struct CCObjIdle { }
internal struct CCmdTarget { }
internal struct CControlObject { }
internal struct CDataSetColData { }
internal struct CDumpContext { }
internal struct CDxReportInfo { }
internal struct CDxReportPreview { }
internal struct CDxReportTool { }
internal struct CLcollTraversal { }
internal struct CMapStringToOb { }
internal struct CMapWordToOb { }
internal struct CMoney { }
internal struct CMxWinFormsObj { }
internal struct CMxWinFormsView { }
internal struct CMxWinFormsViewField { }
internal struct CMxWpfControlAttach { }
internal struct CObject { }
internal struct CPlex { }
internal struct CPtrList { }
internal struct CPwcBtbaseRepository { }
internal struct CPwfBtbaseRepository { }
internal struct CPwfConfig { }
internal struct CPwfFileList { }
internal struct CPwfTaskList { }
/// <summary>
/// An empty struct here, unlike MFC's CRuntimeClass, which has fields. In MFC the class name comes
/// first and the object size follows it, so the layout that the stub's RuntimeClass helper writes
/// (+0 name, +4 base, +8 next) differs from MFC's.
/// </summary>
internal struct CRuntimeClass { }
internal struct CStringArray { }
internal struct CTblExportControlObj { }
internal struct CTblFieldInfo { }
internal struct CView { }
internal struct CViewControlAttach { }
internal struct CViewControlObj { }
internal struct CWaitDialog2 { }
internal struct CWnd { }

internal struct FOOL { }
internal struct FirmaTask { }
internal struct HKEY__ { }
internal struct HWND__ { }
internal struct IBIRow { }
internal struct IXRow { }
internal struct LanguageSupport { }
internal struct QFIELD { }
internal struct Rex { }
internal struct SAccCompany { }
internal struct SJpkDowodMagazynowy { }
internal struct SJpkDowodMagazynowyWiersz { }
internal struct SJpkDziennik { }
internal struct SJpkEwpWiersz { }
internal struct SJpkKontoZapis { }
internal struct SJpkKpirInfo { }
internal struct SJpkKpirSpis { }
internal struct SJpkKpirWiersz { }
internal struct SJpkPodmiot { }
internal struct SJpkRaport { }
internal struct SJpkSaldo { }
internal struct SJpkVatSprzedazWiersz { }
internal struct SJpkVatZakupWiersz { }
internal struct SJpkWyciagWiersz { }
internal struct SJpkZOiS { }
internal struct SPwfConfig { }
internal struct SPwfEdsParams { }
internal struct SPwfFile { }
internal struct SPwfKey { }
internal struct SPwfTask { }
internal struct XFactoryWrapper { }
internal struct YearMonth { }
internal struct _Iterator_base0 { }
/// <summary>
/// An empty struct here, while the compiler-support _variant_t wraps a whole VARIANT.
/// </summary>
internal struct _variant_t { }
internal struct ade { }
internal struct bfz { }
internal struct bje { }
internal struct ez { }
internal struct fa { }
internal struct go { }
internal struct gp { }
internal struct gz { }
internal struct ig { }
internal struct ih { }
internal struct ii { }
/// <summary>
/// An empty struct here, while the C runtime's tm holds nine int fields, from seconds through the
/// daylight-saving flag.
/// </summary>
internal struct tm { }
internal struct tt { }
internal struct uc { }
internal struct uj { }
internal struct uk { }
internal struct ul { }
internal struct um { }
internal struct ur { }
internal struct vr { }
internal struct vs { }
internal struct vt { }
internal struct vv { }
internal struct vw { }
internal struct vx { }
internal struct xp { }

namespace std
{
    internal struct _Container_base0 { }
    internal struct _Ignore { }
    internal struct _Iterator_base12 { }
    internal struct _Nil { }
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct aaa { }
    internal struct aab { }
    internal struct aac { }
    internal struct afa { }
    internal struct afb { }
    internal struct afc { }
    internal struct afd { }
    internal struct afe { }
    internal struct ano { }
    internal struct aoh { }
    internal struct aok { }
    internal struct axy { }
    internal struct axz { }
    internal struct aya { }
    internal struct ayb { }
    internal struct ayc { }
    internal struct ayd { }
    internal struct ayx { }
    internal struct bah { }
    internal struct bai { }
    internal struct baj { }
    internal struct bak { }
    internal struct bal { }
    internal struct error_category { }
    /// <summary>
    /// An empty struct here, while std::error_code holds an int value and a pointer to its
    /// error_category.
    /// </summary>
    internal struct error_code { }
    internal struct error_condition { }
    internal struct ex { }
    internal struct exception { }
    internal struct exception_ptr { }
    internal struct ey { }
    internal struct fc { }
    internal struct hs { }
    internal struct ht { }
    internal struct hu { }
    internal struct hx { }
    internal struct ie { }
    internal struct runtime_error { }
    internal struct system_error { }
    internal struct xn { }
    internal struct yv { }
    internal struct yw { }
    internal struct yx { }
    internal struct za { }
    internal struct zb { }
    internal struct zd { }
    internal struct zf { }
    internal struct zg { }
    internal struct zh { }
    internal struct zi { }
    internal struct zj { }
    internal struct zk { }
    internal struct zl { }
    internal struct zm { }
    internal struct zn { }
    internal struct zo { }
    internal struct zp { }
    internal struct zq { }
    internal struct zr { }
    internal struct zs { }
    internal struct zt { }
    internal struct zu { }
    internal struct zv { }
    internal struct zw { }
    internal struct zx { }
    internal struct zy { }
    internal struct zz { }
    internal struct ios_base { internal struct failure { } }
}

namespace ATL
{
    internal struct CAtlReleaseManagedClassFactories { }
    internal struct CAtlTransactionManager { }
    internal struct CComBSTR { }
    internal struct CComCriticalSection { }
    internal struct CComVariant { }
    internal struct CFileTimeSpan { }
    internal struct CHandle { }
    internal struct CRegKey { }
    internal struct IAtlStringMgr { }
    internal struct cf { }
    internal struct fq { }
}

namespace msclr.delegate_map.@internal
{
    internal struct sk { }
}

namespace Microsoft.VisualC.MFC
{
    internal struct CWinFormsControlSite { }
    internal struct CWinFormsView { }
}

namespace DIAGNOSTICS
{
    internal struct CTracerProxy { }
}

internal partial class Module1
{
    // The host's native repository classes; nested so that the managed SAGEPL.CRUNCHER classes of
    // the same names stay visible to the managed repositories.
    internal struct CBtbaseRepository { }
    internal struct CXBtbase { }
}
