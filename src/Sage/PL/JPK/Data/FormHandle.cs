namespace Sage.PL.JPK.Data
{
    /// <summary>
    /// A window of the host handed to a JPK service.
    /// </summary>
    public class FormHandle
    {
    }
}
