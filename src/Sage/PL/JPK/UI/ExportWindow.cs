/*
 * Builds a small form that lists every NJpkRaport value and closes on its button or on Escape.
 */
using System;
using System.Windows.Forms;
using Sage.PL.JPK.Model.Domain;

namespace Sage.PL.JPK.UI
{
    /// <summary>
    /// The JPK export window: the kinds of report to export.
    /// </summary>
    public class ExportWindow : Form
    {
        public ExportWindow()
        {
            Text = "JPK export";
            ClientSize = new System.Drawing.Size(320, 240);
            ListBox reports = new ListBox { Left = 10, Top = 10, Width = 300, Height = 180 };
            // Enum.GetValues yields every kind in declaration order. Each value is boxed because
            // AddRange takes objects, and the list shows it by its enum name.
            reports.Items.AddRange(Array.ConvertAll((NJpkRaport[])Enum.GetValues(typeof(NJpkRaport)), kind => (object)kind));
            Button close = new Button { Text = "Close", Left = 230, Top = 205 };
            close.Click += (sender, e) => Close();
            Controls.Add(reports);
            Controls.Add(close);
            CancelButton = close;
        }
    }
}
