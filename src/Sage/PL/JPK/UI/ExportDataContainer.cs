namespace Sage.PL.JPK.UI
{
    /// <summary>
    /// The data an export gathers.
    /// </summary>
    public class ExportDataContainer
    {
    }
}
