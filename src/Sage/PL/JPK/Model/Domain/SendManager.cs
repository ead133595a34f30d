namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// Sends JPK files as the settings direct.
    /// </summary>
    public class SendManager
    {
        private readonly JpkSettingsService settingsService;

        public SendManager(JpkSettingsService settingsService)
        {
            this.settingsService = settingsService;
        }
    }
}
