/*
 * Wraps a CXBtbase in a repository that also exposes a JPK report repository through a read-only
 * property.
 */
using Sage.PL.JPK.Data;
using Sage.PL.JPK.Model.Interface;
using System;
using SAGEPL.CRUNCHER;

namespace Sage.PL.JPK.Model.Implementation
{
    public partial class JpkBtbaseRepository : CBtbaseRepository
    {
        private IJpkReportRepository jpkReportRepository;

        public IJpkReportRepository JpkReportRepository
        {
            get { return jpkReportRepository; }
        }

        public static CBtbaseRepository CreateJpkBtbaseRepository(CXBtbase pBtbase)
        {
            // Any exception from the constructor is swallowed, so callers get null instead and
            // must check for it.
            try
            {
                return new JpkBtbaseRepository(pBtbase);
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
