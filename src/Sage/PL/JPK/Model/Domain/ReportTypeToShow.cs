namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// The kind of JPK reports an application offers.
    /// </summary>
    public enum ReportTypeToShow
    {
        None,
        Accounting,
        Trade,
        SmallAccounting
    }
}
