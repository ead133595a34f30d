using System;

namespace Sage.PL.ExportDataToOfficeFile
{
    /// <summary>A Btrieve status other than 0, 4 and 9, carrying that status.</summary>
    public class BtrieveException : Exception
    {
        public BtrieveException(int errorCode) : base("Btrieve status " + errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
