namespace Sage.PL.JPK.Model.Interface
{
    /// <summary>
    /// Where the JPK reports are kept.
    /// </summary>
    public interface IJpkReportRepository
    {
    }
}
