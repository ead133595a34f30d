namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// The JPK settings shared by the send screen's parts.
    /// </summary>
    public class JpkSettingsService
    {
        /// <summary>
        /// The folder that holds the JPK files.
        /// </summary>
        public string JpkFolder { get; set; }
    }
}
