namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// The purpose code of a stored report, cast from the host's 16-bit field; no value is named
    /// here, so any code prints as its number.
    /// </summary>
    public enum JpkSubmittingPurpose
    {
    }
}
