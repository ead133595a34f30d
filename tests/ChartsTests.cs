/*
 * Tests for the charts list, chart events, the pivot window, table export registration and status
 * checks. Most tests run one command through HostRun and compare the printed lines in order, so
 * each line both names a value and pins its position. The close-refusal and registration tests
 * instead call the library directly on native objects. A charts proxy finds its table export
 * through the record assigned to HostTblExportControl, so that record has to be set before the
 * charts proxy is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>Charts, table export and status codes through the host stand-in.</summary>
public unsafe class ChartsTests
{
    public ChartsTests()
    {
        // Runs before every test in this class, so each host run sees the same HOST_CLOSE_AFTER
        // value; JpkServicesTests sets the same value before its window test.
        Environment.SetEnvironmentVariable("HOST_CLOSE_AFTER", "300");
    }

    private static string[] Lines(params string[] args)
    {
        return HostRun.Run(args).Split('\n');
    }

    [Fact]
    public void ChartListOpensOwnedByTheMainWindowAndIsKept()
    {
        string[] lines = Lines("charts-list", "<Charts><Chart Id=\"1\" Name=\"Sales\"/><Chart Id=\"2\" Name=\"Costs\"/></Charts>");
        // The window is owned by Host and lists the charts in the order the XML gives them; Result
        // and Kept both report 1 for good input.
        Assert.Equal(new[] { "Result 1", "Kept 1", "Window Charts", "  Owner Host", "  Chart 1 Sales", "  Chart 2 Costs" }, lines.Take(6));
        // Unclosed XML makes the host report error -3011 40217 before Result and Kept drop to 0.
        Assert.Equal(new[] { "HostError -3011 40217 The chart list could not be opened.", "Result 0", "Kept 0" },
            Lines("charts-list", "<Charts>").Take(3));
    }

    [Fact]
    public void ChartEventsReachTheHostsChartControls()
    {
        Assert.Equal(new[] { "Window:", "Preview 3" }, Lines("chart-event", "preview", "3").Take(2));
        // Print reaches both the window and the view, while preview reaches only the window.
        Assert.Equal(new[] { "Window:", "Print 3", "View:", "Print 3" }, Lines("chart-event", "print", "3").Take(4));
        string[] data = Lines("chart-event", "data", "3", "Region=North,Amount=10", "Region=South,Amount=5");
        string[] table = { "Status 1", "ErrorMessage (null)", "Table XRows", "Columns Region:String | Amount:String", "Row North | 10", "Row South | 5" };
        // The data event prints its six-line table once under Window:, once under View:, and then
        // a third time, so 1 + 6 + 1 + 6 + 6 = 20 lines are checked. Every column comes out as
        // String, even Amount.
        Assert.Equal(new[] { "Window:" }.Concat(table).Concat(new[] { "View:" }).Concat(table).Concat(table), data.Take(20));
    }

    [Fact]
    public void ChartDataRefusedOrMissingGivesTheHostsMessages()
    {
        // A refused request gives status 0 with the host's message; with no rows, status stays 1
        // but the host still supplies a message.
        Assert.Equal(new[] { "Window:", "Status 0", "ErrorMessage The host refused to give this chart's data.", "View:", "Status 0" },
            Lines("chart-event", "data", "8", "refuse").Take(5));
        Assert.Equal(new[] { "Window:", "Status 1", "ErrorMessage The host holds no rows for this chart.", "View:", "Status 1" },
            Lines("chart-event", "data", "8").Take(5));
    }

    [Fact]
    public void PivotShowsTheTypedTableExportsAndCloses()
    {
        string[] lines = Lines("charts-pivot", "<Layout rows=\"Region\"/>", "Region=North,Amount=100.5", "Region=South,Amount=20");
        // Unlike chart-event data, the pivot keeps its types here: Amount is Decimal because its
        // values parse as numbers.
        Assert.Equal(new[] { "Shown 1", "Kept 1", "Window Pivot chart - CLcollTraversal", "  Owner Host",
            "  Columns Region:String | Amount:Decimal", "  GridRows 2", "NoData 0", "Exported 1" }, lines.Take(8));
        // Only the end of the export path is fixed, since the folder it is written to varies.
        Assert.EndsWith("XRows.xml True", lines[8]);
        Assert.Equal(new[] { "Layout <Layout rows=\"Region\"/>", "Closed 1" }, lines.Skip(9).Take(2));
        // With no row arguments, the pivot reports NoData 1 instead of showing a grid.
        Assert.Contains("NoData 1", Lines("charts-pivot", "<L/>"));
    }

    [Fact]
    public void PivotCloseIsRefusedWhileAWindowStaysOpen()
    {
        CTblExportProxy* export = (CTblExportProxy*)Module1.CreateTblExportProxy();
        Module1.RegisterDataToDataSet(export, Module1.HostRuntimeClass("CLcollTraversal"));
        // A host record whose int at offset 104 points to the export proxy; the charts proxy
        // created next finds the export through it.
        Module1.HostTblExportControl = (CTblExportControlObj*)Host.Record(new[] { "104:i=" + (int)export });
        CChartsProxy* proxy = (CChartsProxy*)Module1.CreateChartsProxy();
        CObject* table = Module1.NewHostTable("CLcollTraversal", new[] { "A" }, new List<string[]> { new[] { "1" } });
        // fsx returns 1 once it has shown the single pivot window for this layout and table.
        Assert.Equal(1, Module1.fsx(proxy, (sbyte*)Module1.NewCStringText("<L/>"), (CLcollTraversal*)table));
        // The proxy's list of open forms is read at offset 4, and it holds exactly one form.
        Form form = Module1.FormListRoot_Value((hm*)((nint)proxy + 4)).Single();
        FormClosingEventHandler refuse = (sender, e) => e.Cancel = true;
        form.FormClosing += refuse;
        // While FormClosing cancels, fsn returns 0 and the form stays alive; after the handler is
        // removed, the same call returns 1 and disposes it.
        Assert.Equal(0, Module1.fsn(proxy));
        Assert.False(form.IsDisposed);
        form.FormClosing -= refuse;
        Assert.Equal(1, Module1.fsn(proxy));
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void ExportTableGivesTheRegisteredClassAsADataSet()
    {
        Assert.Equal(new[] { "Registered 1", "Table CTableColl", "Columns Name:String | Qty:String", "Row A | 1", "Row B | " },
            Lines("export-table", "CTableColl", "Name=A,Qty=1", "Name=B").Take(5));
        Assert.Equal(new[] { "Registered 0", "DataSet (null)" }, Lines("export-table", "CMap", "Name=A").Take(2));
    }

    [Fact]
    public void OnlyTheFourHostTableClassesRegister()
    {
        CTblExportProxy* proxy = (CTblExportProxy*)Module1.CreateTblExportProxy();
        foreach (string name in new[] { "XRows", "CLcollTbl", "CTableColl", "CLcollTraversal" })
        {
            Assert.Equal(1, Module1.RegisterDataToDataSet(proxy, Module1.HostRuntimeClass(name)));
        }
        // Class names are matched with case: "xrows" is refused where "XRows" registers.
        Assert.Equal(0, Module1.RegisterDataToDataSet(proxy, Module1.HostRuntimeClass("xrows")));
        Assert.Equal(0, Module1.RegisterDataToDataSet(proxy, null));
        // A table of a class that was never registered gives no DataSet.
        Assert.Null(Module1.kdi(proxy, Module1.NewHostTable("xrows", new[] { "A" }, new List<string[]>()), 0u));
    }

    [Fact]
    public void StatusCodesPassOrThrowWithTheCode()
    {
        Assert.Equal(new[] { "Check 9", "isq 9" }, Lines("status-check", "9").Take(2));
        // For status 3, each check throws its own exception type, and the message carries the
        // code.
        Assert.Equal(new[] { "Check BtrieveException 3: Btrieve status 3", "isq RepositoryException 3: Repository status 3" },
            Lines("status-check", "3").Take(2));
    }
}
