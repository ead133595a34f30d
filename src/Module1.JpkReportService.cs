using Sage.PL.JPK.Model.Domain;

internal unsafe partial class Module1
{
    /// <summary>
    /// Builds the native JpkReportService (20 bytes): roots for the settings service (offset 4), the
    /// client context (8), the send view model (12) and the file repository (16); the last two
    /// start empty and are filled on first use.
    /// </summary>
    internal static JpkReportService* JpkReportService_JpkReportService(JpkReportService* self, JpkSettingsService settingsService, ClientContext clientContext)
    {
        SetJpkSettingsServiceRoot(InitJpkSettingsServiceRoot((bia*)((nint)self + 4)), settingsService);
        SetClientContextRoot(InitClientContextRoot((bhy*)((nint)self + 8)), clientContext);
        InitSendJpkViewModelRoot((bib*)((nint)self + 12));
        InitJpkFileRepositoryRoot((bic*)((nint)self + 16));
        return self;
    }

    internal static ClientContext jxz(JpkReportService* self)
    {
        return GetClientContextRoot((bhy*)((nint)self + 8));
    }
}
