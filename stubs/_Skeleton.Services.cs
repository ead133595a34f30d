// TEMPORARY skeleton (services helper): move each type to its proper file, then delete this file.
namespace Sage.PL.Sys.Forms.UI { public class FirmaInfo { } }
namespace AccountanciesComponent { public class AccountanciesUserService { } }
namespace DIAGNOSTICS { public class CTracer { } }
public class CWinFormsEventsHelper { }
public class DxReport { }
