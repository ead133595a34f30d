using System;

namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>A report stored by the host: its file, form, period, purpose and tax payer.</summary>
    public class JpkReportRecord
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FormCode { get; set; }
        public string Module { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public JpkSubmittingPurpose SubmittingPurpose { get; set; }
        public string TaxPayerName { get; set; }
        public string TaxPayerNip { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
