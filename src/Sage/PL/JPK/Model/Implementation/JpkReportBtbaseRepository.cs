using Sage.PL.JPK.Model.Interface;
using SAGEPL.CRUNCHER;

namespace Sage.PL.JPK.Model.Implementation
{
    /// <summary>
    /// The JPK reports kept in the host's database.
    /// </summary>
    public class JpkReportBtbaseRepository : IJpkReportRepository
    {
        public JpkReportBtbaseRepository(CXBtbase btbase)
        {
            Btbase = btbase;
        }

        public CXBtbase Btbase { get; }
    }
}
