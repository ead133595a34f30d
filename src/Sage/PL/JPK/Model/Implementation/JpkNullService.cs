using Sage.PL.JPK.Data;
using Sage.PL.JPK.Model.Interface;
using System.Runtime.InteropServices;
using Sage.PL.JPK.Model.Domain;

namespace Sage.PL.JPK.Model.Implementation
{
    public unsafe class JpkNullService : IJpkService
    {
        /// <summary>
        /// Always reads null; assigned values are discarded.
        /// </summary>
        public FormHandle ParentForm
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The pointer overload is hidden from COM, leaving only the FormHandle overload visible
        /// there.
        /// </summary>
        [ComVisible(false)]
        public void SetCancelFormHandle(void* formHandle)
        {
        }

        /// <summary>
        /// Runs JPK report.
        /// </summary>
        /// <returns>Returns the default result code, because this plugin do not support this feature.</returns>
        public JpkResultCode RunReport(NJpkRaport type)
        {
            // Returns a default value without running a report.
            return default(JpkResultCode);
        }

        public void SetCancelFormHandle(FormHandle formHandle)
        {
        }

        /// <summary>
        /// Always null, so callers must handle a missing icon.
        /// </summary>
        public string IconPath
        {
            get { return null; }
        }

        /// <summary>
        /// Specifies if the adapter can prepare JPK report. <c>true</c> means that module is able to do it.
        /// </summary>
        /// <returns></returns>
        public bool CanCreateJpk()
        {
            // Always false, so this service never creates a report.
            return false;
        }

        /// <summary>
        /// Specifies if JPK parameters window can be shown within current application.
        /// </summary>
        public bool CanShowParamsWindow()
        {
            // Always false, so the parameters window never opens through this service.
            return false;
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public void InitializeJpkCreation(IJpkReportRepository jpkRepository)
        {
        }

        /// <summary>
        /// Returns repository parameters on which JPK is located.
        /// </summary>
        public void GetRepositoryParameters(ICollector collector)
        {
        }

        /// <summary>
        /// Strats logic of JPK file.
        /// </summary>
        public void Initialize()
        {
        }

        public void Configure()
        {
        }

        public void Uninitialize()
        {
        }

        public ReportTypeToShow ReportTypeToShow
        {
            // None, so no report type is offered.
            get { return ReportTypeToShow.None; }
        }
    }
}
