/*
 * The states a JpkReportState records in InternalState; None is zero.
 */
namespace Sage.PL.JPK.Model.Domain
{
    public enum JpkStatus
    {
        None,
        Prepared,
        Sent,
        Accepted,
        Rejected
    }
}
