// TEMPORARY skeleton (runtime helper): move each type to its proper file, then delete this file.
namespace C { } namespace c { } namespace D { } namespace H { } namespace n { } namespace P { } namespace S { } namespace b { }
namespace MFCMIFC80 { }
namespace DevExpress.Mvvm { } namespace DevExpress.XtraCharts { } namespace DevExpress.XtraEditors.Repository { } namespace DevExpress.XtraPrinting { } namespace DevExpress.XtraReports.UI { }
namespace Sage.PL.Common.UI.Controls { }
namespace Sage.PL.Sys { internal struct gl { } internal struct gm { } internal struct afh { } }
namespace Sage.PL.Sys.Forms { }
namespace Sage.PL.Sys.Forms.UI.Controls { } namespace Sage.PL.Sys.Forms.UI.Resources { } namespace Sage.PL.Sys.Forms.UI.Views.Base { } namespace Sage.PL.Sys.Forms.UI.Views.Reports { }
internal struct _bstr_t { internal struct Data_t { } }
internal struct _GUID { }
