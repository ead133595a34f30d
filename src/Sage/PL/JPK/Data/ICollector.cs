namespace Sage.PL.JPK.Data
{
    /// <summary>
    /// Gathers the repository parameters a JPK service reports.
    /// </summary>
    public interface ICollector
    {
    }
}
