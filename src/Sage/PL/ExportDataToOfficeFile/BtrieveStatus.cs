/*
 * Passes Btrieve status codes 0, 4 and 9 back unchanged and throws BtrieveException for every
 * other code.
 */
namespace Sage.PL.ExportDataToOfficeFile
{
    public static class BtrieveStatus
    {
        internal static int Check(int errorCode)
        {
            switch (errorCode)
            {
            case 0:
            case 4:
            case 9:
                return errorCode;
            }
            throw new BtrieveException(errorCode);
        }
    }
}
