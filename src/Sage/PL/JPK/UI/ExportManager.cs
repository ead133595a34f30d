using System.Windows.Forms;

namespace Sage.PL.JPK.UI
{
    /// <summary>
    /// Opens and closes the JPK windows; one for the whole host.
    /// </summary>
    public class ExportManager
    {
        private static readonly ExportManager instance = new ExportManager();
        private ExportWindow exportWindow;

        public static ExportManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The answer the report filter window gave when it last closed.
        /// </summary>
        public DialogResult ParamsWindowResult { get; private set; }

        /// <summary>
        /// Opens the export window, or brings the open one to the front.
        /// </summary>
        public void ShowExportWindow()
        {
            if (exportWindow == null || exportWindow.IsDisposed)
            {
                exportWindow = new ExportWindow();
            }
            exportWindow.Show();
            exportWindow.Activate();
        }

        /// <summary>
        /// Shows the report filter window and waits until it closes.
        /// </summary>
        public void ShowParamsWindow()
        {
            using (ParamsWindow paramsWindow = new ParamsWindow())
            {
                ParamsWindowResult = paramsWindow.ShowDialog();
            }
        }
    }
}
