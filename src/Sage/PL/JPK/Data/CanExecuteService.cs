namespace Sage.PL.JPK.Data
{
    /// <summary>
    /// Tells the send screen which of its commands may run.
    /// </summary>
    public class CanExecuteService
    {
    }
}
