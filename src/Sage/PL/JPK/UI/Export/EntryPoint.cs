using Sage.PL.JPK.Model.Domain;
using Sage.PL.JPK.Model.Interface;
using Sage.PL.JPK.UI;
using Sage.PL.Sys;
using Sage.PL.Sys.Forms;

namespace Sage.PL.JPK.UI.Export
{
    /// <summary>
    /// Service for applications that support the export window.
    /// </summary>
    public class JpkService : IJpkService
    {
        /// <summary>
        /// Configure opens the export window.
        /// </summary>
        public void Configure()
        {
            ExportManager.Instance.ShowExportWindow();
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Returns a default-constructed result code without running a report.
        /// </summary>
        public unsafe JpkResultCode RunReport(NJpkRaport type)
        {
            return new JpkResultCode();
        }

        /// <summary>
        /// Always true here.
        /// </summary>
        public bool CanCreateJpk()
        {
            return true;
        }

        /// <summary>
        /// Checks whether the JPK report filter can be shown. The filter window can
        /// be shown in <c>SR_PRINT</c>, <c>SR_FK_APP</c> and <c>SR_ALL_APPS</c> applications only.
        /// </summary>
        /// <returns><c>false</c> if JPK report selection filter windows cannot be shown
        /// within the current application, <c>true</c> otherwise.</returns>
        public bool CanShowParamsWindow()
        {
            // Must list the same application codes as the Accounting case of ReportTypeToShow, or
            // the window could open with no report type to offer.
            switch (CStringUtils.AppGetAppCode())
            {
            case APPCODE.SR_PRINT:
            case APPCODE.SR_FK_APP:
            case APPCODE.SR_ALL_APPS:
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the kind of JPK reports offered within the current application.
        /// </summary>
        public ReportTypeToShow ReportTypeToShow
        {
            get
            {
                // Any application code not listed yields None.
                switch (CStringUtils.AppGetAppCode())
                {
                case APPCODE.SR_PRINT:
                case APPCODE.SR_FK_APP:
                case APPCODE.SR_ALL_APPS:
                    return ReportTypeToShow.Accounting;
                case APPCODE.SR_HM_APP:
                case APPCODE.SR_HMF_APP:
                    return ReportTypeToShow.Trade;
                case APPCODE.SR_MK_APP:
                    return ReportTypeToShow.SmallAccounting;
                }
                return ReportTypeToShow.None;
            }
        }

        #region Temporal implementations

        public void Uninitialize()
        {
        }

        /// <summary>
        /// Opens the modal form containing the JPK report filters which are
        /// selected by a user.
        /// </summary>
        public void ShowParamsWindow()
        {
            ExportManager.Instance.ShowParamsWindow();
        }
        #endregion
    }

    /// <summary>
    /// Holds the export data container.
    /// </summary>
    public class JpkContainer
    {
        public ExportDataContainer DataContainer { get; set; }
    }
}
