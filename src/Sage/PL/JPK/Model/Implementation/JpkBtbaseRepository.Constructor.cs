/*
 * Passes the same CXBtbase both to the base class and to the report repository that it creates.
 */
using SAGEPL.CRUNCHER;

namespace Sage.PL.JPK.Model.Implementation
{
    public partial class JpkBtbaseRepository
    {
        public JpkBtbaseRepository(CXBtbase pBtbase)
            : base(pBtbase)
        {
            jpkReportRepository = new JpkReportBtbaseRepository(pBtbase);
        }
    }
}
