// Stand-in for the report library: its factory (reached by the host through COM), the report it
// makes (a plain renderer: prints its entries to standard output, the printer here, or shows them
// in a preview window) and the company info type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Sage.PL.Sys.Forms.UI
{
    public class FirmaInfo
    {
    }
}

public class FmFactory
{
    public DxReport CreateReport()
    {
        return new DxReport();
    }
}

public class DxReport
{
    public List<KeyValuePair<string, string>> Entries { get; } = new List<KeyValuePair<string, string>>();

    private IEnumerable<string> Lines()
    {
        return Entries.Select(entry => entry.Key + " " + entry.Value);
    }

    public void Print()
    {
        Console.WriteLine("Printed report");
        foreach (string line in Lines())
        {
            Console.WriteLine("  " + line);
        }
    }

    public void ShowPreview()
    {
        using (Form form = new Form { Text = "Report preview", Width = 480, Height = 320 })
        {
            form.Controls.Add(new TextBox
            {
                Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical,
                Text = string.Join(Environment.NewLine, Lines())
            });
            form.ShowDialog();
        }
    }
}
