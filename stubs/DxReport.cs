// Stand-in for the report library: its factory (reached by the host through COM), the report it
// makes (a plain renderer: prints its entries to standard output, the printer here, or shows them
// in a preview window), the company info type, and the std::map internals the report info uses.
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

internal unsafe partial class Module1
{
    /// <summary>std::_Nil_obj, the tag passed to the tree's insert.</summary>
    internal static std._Nil cqp;

    /// <summary>std::_Tree::_Buyheadnode: a 24-byte head node linked to itself, black, nil.</summary>
    internal static int gsg(std.zt* self)
    {
        byte* node = (byte*)@new(24u);
        *(int*)node = (int)node;
        *(int*)(node + 4) = (int)node;
        *(int*)(node + 8) = (int)node;
        node[12] = 1;
        node[13] = 1;
        return (int)node;
    }
}
