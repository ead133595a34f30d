using Sage.PL.JPK.Model.Domain;

namespace Sage.PL.JPK.Model.Interface
{
    /// <summary>
    /// What the host asks of a JPK service, whether the application supports JPK or not.
    /// </summary>
    public interface IJpkService
    {
        void Initialize();

        void Configure();

        void Uninitialize();

        JpkResultCode RunReport(NJpkRaport type);

        bool CanCreateJpk();

        bool CanShowParamsWindow();

        ReportTypeToShow ReportTypeToShow { get; }
    }
}
