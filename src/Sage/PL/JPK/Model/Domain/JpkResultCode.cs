namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// The outcome of a report run; the default (0) is what a service that runs nothing gives.
    /// </summary>
    public struct JpkResultCode
    {
        public int Code { get; set; }
    }
}
