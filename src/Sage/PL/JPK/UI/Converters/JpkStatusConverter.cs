/*
 * Copies a native SJpkStatus structure, read through a pointer, into a new managed JpkReportState,
 * converting its date and text fields.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.PL.JPK.Model.Domain;

namespace Sage.PL.JPK.UI.Converters
{
    public partial class JpkStatusConverter
    {
        /// <summary>
        /// source is dereferenced unchecked, so it must point to a valid structure.
        /// </summary>
        internal unsafe JpkReportState ConvertJpkStatusStructureToJpkReportState(SJpkStatus* source)
        {
            JpkReportState jpkReportState = new JpkReportState();
            jpkReportState.Id = source->nId;
            // Casting to JpkStatus does not validate, so unknown status numbers pass through
            // unchanged.
            jpkReportState.InternalState = (JpkStatus)source->nStatus;
            jpkReportState.SentDate = ParseJpkDate(source->SentDate);
            jpkReportState.ReferenceNumber = CStringUtils.ToNetString(&source->sReferenceNumber);
            jpkReportState.Code = source->nCode;
            jpkReportState.Description = CStringUtils.ToNetString(&source->sDescription);
            jpkReportState.Details = CStringUtils.ToNetString(&source->sDetails);
            return jpkReportState;
        }
    }
}
