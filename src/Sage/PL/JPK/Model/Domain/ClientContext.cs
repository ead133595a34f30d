namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// The client (company) that the host has open; handed to the file repository.
    /// </summary>
    public class ClientContext
    {
    }
}
