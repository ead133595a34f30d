/*
 * Holds a settable list of JPK report records, storing the list passed to the constructor by
 * reference rather than copying it.
 */
using System.Collections.Generic;
using Sage.PL.JPK.Data;
using Sage.PL.JPK.Model.Domain;
using Sage.PL.JPK.Model.Interface;

namespace Sage.PL.JPK.Model.Implementation
{
    public class QJpkAll
    {
        public IList<JpkReportRecord> JpkReports { get; set; }

        public QJpkAll(IList<JpkReportRecord> jpkReports)
        {
            JpkReports = jpkReports;
        }
    }
}
