/*
 * Declares an empty public class with no members or behaviour.
 */
namespace Sage.PL.JPK.Model.Interface
{
    public class JpkParametersAttendant
    {
    }
}
