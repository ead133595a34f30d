using System;

namespace Sage.PL.JPK.Model.Domain
{
    /// <summary>
    /// The state of a sent report as the host records it.
    /// </summary>
    public class JpkReportState
    {
        public int Id { get; set; }

        public JpkStatus InternalState { get; set; }

        public DateTime SentDate { get; set; }

        public string ReferenceNumber { get; set; }

        public int Code { get; set; }

        public string Description { get; set; }

        public string Details { get; set; }
    }
}
