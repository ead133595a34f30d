// TEMPORARY skeleton (charts helper): move each type to its proper file, then delete this file.
namespace Sage.PL.Charts { public class ChartDataEventArgs { } public class SaveChartDataResult { } public class UndoChangesChartDataResult { } public class BaseDataResult { } public class AppSessionData { public AppSessionData(bool b) { } public bool IsDialog { get; set; } public bool WidocznyPrzyciskWykonajDlaZaznaczonych { get; set; } } public class ChartData { } public class ChartListData { } }
namespace Sage.PL.Charts.ClientFacade { public class ChartListClientFacade { } public class ChartsClientFacade { } }
namespace Sage.PL.Charts.Definitions { }
public interface IMFCDataToDataSet { }
internal struct CChartListViewObj { internal class delegate_proxy_type { } }
internal struct XRows { internal struct Iterator { } }
