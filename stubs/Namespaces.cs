// Stand-in for the namespaces of other libraries (DevExpress, the Sys and Common libraries, MFC's
// interop and the native code's helper namespaces) that the code names in using lines without
// using a type of them, and the Sys library's native identifier and number-text structs.
using System.Runtime.InteropServices;

namespace C { }
namespace c { }
namespace D { }
namespace H { }
namespace n { }
namespace P { }
namespace S { }
namespace b { }
namespace MFCMIFC80 { }
namespace DevExpress.Mvvm { }
namespace DevExpress.XtraCharts { }
namespace DevExpress.XtraEditors.Repository { }
namespace DevExpress.XtraPrinting { }
namespace DevExpress.XtraReports.UI { }
namespace Sage.PL.Common.UI.Controls { }
namespace Sage.PL.Sys.Forms { }
namespace Sage.PL.Sys.Forms.UI.Controls { }
namespace Sage.PL.Sys.Forms.UI.Resources { }
namespace Sage.PL.Sys.Forms.UI.Views.Base { }
namespace Sage.PL.Sys.Forms.UI.Views.Reports { }

namespace Sage.PL.Sys
{
    /// <summary>SysIdentifier: the id in 4 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct gl { }

    /// <summary>SysIdentifierEx: the id in 4 bytes.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct gm { }

    /// <summary>The 12-byte text buffer of an int.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct afh { }
}
