using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sage.PL.JPK.Model.Domain;

namespace Sage.PL.JPK.Data
{
    /// <summary>
    /// The JPK files (*.xml) in the folder that the settings name.
    /// </summary>
    public class JpkFileRepository
    {
        private readonly JpkSettingsService settingsService;
        private readonly ClientContext clientContext;

        public JpkFileRepository(JpkSettingsService settingsService, ClientContext clientContext)
        {
            this.settingsService = settingsService;
            this.clientContext = clientContext;
        }

        /// <summary>
        /// The file names, sorted; none when the folder is not set or does not exist.
        /// </summary>
        public IList<string> GetFiles()
        {
            string folder = settingsService == null ? null : settingsService.JpkFolder;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(folder, "*.xml").Select(Path.GetFileName).OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
