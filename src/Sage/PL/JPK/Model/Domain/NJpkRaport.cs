namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// The kinds of JPK report.
    /// </summary>
    public enum NJpkRaport
    {
        JPK_VAT,
        JPK_KR,
        JPK_WB,
        JPK_MAG,
        JPK_PKPIR,
        JPK_EWP
    }
}
