// TEMPORARY skeleton (JPK services helper): move each type to its proper file, then delete this file.
namespace Sage.PL.EDK.Activation { public class EdkActivation { } }
namespace Sage.PL.EDK.UI.ViewModels { public class DeclarationViewModel { } }
namespace Sage.PL.EDK.UI.Controls { public class DeclarationControl { } }
namespace Sage.PL.JPK.Model.Domain { public class ClientContext { } public class JpkSettingsService { } public class SendManager { } public class JpkReportState { } public enum JpkStatus { } public struct JpkResultCode { } public enum NJpkRaport { } public enum ReportTypeToShow { None, Accounting, Trade, SmallAccounting } }
namespace Sage.PL.JPK.Model.Interface { public interface IJpkService { } public interface IJpkReportRepository { } }
namespace Sage.PL.JPK.Data { public class CanExecuteService { } public class JpkFileRepository { } public class FormHandle { } public interface ICollector { } }
namespace Sage.PL.JPK.UI { public class ExportManager { } public class ExportDataContainer { } }
namespace Sage.PL.JPK.UI.ViewModels { public class SendJpkViewModel { } }
namespace Sage.PL.JPK.UI.Controls { public class SendJpkControl { } }
namespace SAGEPL.CRUNCHER { public class CBtbaseRepository { } public class CXBtbase { } }
internal struct SJpkStatus { }
