// The host's charts, table export and status code commands.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.PL.Charts;
using Sage.PL.ExportDataToOfficeFile;
using Sage.PL.PWF.Defs;

internal static unsafe partial class Host
{
    /// <summary>
    /// The chain runs when Host's static fields initialise. Because of &amp;&amp;, a Register call
    /// that returns false leaves every command after it in the chain unregistered.
    /// </summary>
    private static readonly bool chartsCommands = Register("charts-list", ChartsList) && Register("chart-event", ChartEvent)
        && Register("charts-pivot", ChartsPivot) && Register("export-table", ExportTable) && Register("status-check", StatusCheck);

    /// <summary>
    /// MainWindow keeps this window and builds a new one when the field is null or the form is
    /// disposed, so a command run after the window was closed gets a fresh one.
    /// </summary>
    private static Form mainWindow;

    /// <summary>The host's main window, shown, as AfxGetMainWnd hands it to the library.</summary>
    private static Form MainWindow()
    {
        if (mainWindow == null || mainWindow.IsDisposed)
        {
            mainWindow = new Form { Text = "Host", Width = 640, Height = 480 };
            // The window is shown before it is passed to SetHostMainWindow, so the library
            // receives a form that is already on screen.
            mainWindow.Show();
            Module1.SetHostMainWindow(mainWindow);
        }
        return mainWindow;
    }

    /// <summary>A host table object of the class from ROWs "Name=Value,Name=Value".</summary>
    private static CObject* Table(string className, IEnumerable<string> rows)
    {
        // Rows split on commas and cells on the first '=' only. For example, "A=x=y" gives column
        // A the value "x=y", and a cell without '=' gets "". A name repeated within one row makes
        // ToDictionary throw.
        List<Dictionary<string, string>> cells = rows.Select(row => row.Split(',').Select(cell => cell.Split(new[] { '=' }, 2))
            .ToDictionary(cell => cell[0], cell => cell.Length > 1 ? cell[1] : "")).ToList();
        // Columns are ordered by first appearance across all rows. Rows "A=1,B=2" and "C=3,A=4"
        // give columns A, B, C.
        List<string> columns = cells.SelectMany(row => row.Keys).Distinct().ToList();
        // Each row becomes an array aligned with the columns, with missing cells as "". The second
        // row of the example above becomes ["4", "", "3"].
        return Module1.NewHostTable(className, columns, cells.Select(row => columns.Select(c => row.TryGetValue(c, out string text) ? text : "").ToArray()).ToList());
    }

    private static void PrintDataSet(DataSet dataSet)
    {
        if (dataSet == null)
        {
            Console.WriteLine("DataSet (null)");
            return;
        }
        // For each table, the column names are printed with their CLR type names, then each row's
        // values through Format.
        foreach (DataTable table in dataSet.Tables)
        {
            Console.WriteLine("Table " + table.TableName);
            Console.WriteLine("Columns " + string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + ":" + c.DataType.Name)));
            foreach (DataRow row in table.Rows)
            {
                Console.WriteLine("Row " + string.Join(" | ", row.ItemArray.Select(Format)));
            }
        }
    }

    private static void PrintResult(SaveChartDataResult result)
    {
        Console.WriteLine("Status " + result.Status);
        Console.WriteLine("ErrorMessage " + Format(result.ErrorMessage));
        // PrintDataSet would print "DataSet (null)"; this check leaves that line out for results
        // that carry no data.
        if (result.Data != null)
        {
            PrintDataSet(result.Data);
        }
    }

    /// <summary>Prints the windows a proxy keeps in its form list at +4.</summary>
    private static void PrintForms(void* proxy)
    {
        // The list root is read four bytes into the proxy. Both ChartsList and ChartsPivot pass
        // their proxies here, each of a different type, relying on that offset.
        List<Form> forms = Module1.FormListRoot_Value((hm*)((nint)proxy + 4));
        Console.WriteLine("Kept " + forms.Count);
        foreach (Form form in forms)
        {
            Console.WriteLine("Window " + form.Text);
            Console.WriteLine("  Owner " + (form.Owner != null ? form.Owner.Text : "(none)"));
            foreach (ListView list in form.Controls.OfType<ListView>())
            {
                foreach (ListViewItem item in list.Items)
                {
                    // Each chart item needs a second sub-item; its text is printed after the
                    // item's own text.
                    Console.WriteLine("  Chart " + item.Text + " " + item.SubItems[1].Text);
                }
            }
            foreach (DataGridView grid in form.Controls.OfType<DataGridView>())
            {
                // The grid's DataSource must be a DataTable for this cast and the column listing
                // that follows.
                DataTable table = (DataTable)grid.DataSource;
                Console.WriteLine("  Columns " + string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + ":" + c.DataType.Name)));
                Console.WriteLine("  GridRows " + grid.Rows.Count);
            }
        }
    }

    /// <summary>Runs the windows until the main window closes (HOST_CLOSE_AFTER closes it by itself).</summary>
    private static void RunWindows(Form main)
    {
        // If the window was already closed before this point, no message loop runs and the command
        // simply returns.
        if (!main.IsDisposed)
        {
            Application.Run(main);
        }
    }

    private static void ChartsList(string[] args)
    {
        Form main = MainWindow();
        CChartListProxy* proxy = (CChartListProxy*)Module1.CreateChartListProxy();
        CloseWindowsLater();
        // args[0] goes to the library as a native string. A second argument of exactly "dialog"
        // passes 1, and anything else passes 0. The returned value is printed as it is.
        Console.WriteLine("Result " + Module1.CChartListProxy_ShowChartsList(proxy, (sbyte*)Module1.NewCStringText(args[0]), args.Length > 1 && args[1] == "dialog" ? 1 : 0));
        PrintForms(proxy);
        RunWindows(main);
    }

    /// <summary>
    /// chart-event preview|print|data ID [ROW...|refuse]: the host holds chart ID with the ROWs
    /// (none without ROWs, not at all with refuse); the chart list window and the view raise it.
    /// </summary>
    private static void ChartEvent(string[] args)
    {
        // The chart id must be an integer; int.Parse throws FormatException otherwise.
        int id = int.Parse(args[1]);
        // Clearing first means only the chart of this command is held, whatever an earlier command
        // stored.
        Module1.HostCharts.Clear();
        // There are three cases. With no ROWs, the id maps to IntPtr.Zero. With ROWs, it maps to
        // an XRows table built from them. With "refuse" as the third argument, no entry is made at
        // all. For example, "chart-event data 7 A=1" holds chart 7 with one column A.
        if (args.Length < 3 || args[2] != "refuse")
        {
            Module1.HostCharts[(uint)id] = args.Length > 2 ? (IntPtr)Table("XRows", args.Skip(2)) : IntPtr.Zero;
        }
        MainWindow();
        CChartListProxy* proxy = (CChartListProxy*)Module1.CreateChartListProxy();
        // The XML lists exactly one chart with the same id, so the window offers only the held
        // chart. The dialog flag is 0.
        Module1.CChartListProxy_ShowChartsList(proxy, (sbyte*)Module1.NewCStringText("<Charts><Chart Id=\"" + id + "\" Name=\"Chart " + id + "\"/></Charts>"), 0);
        // This assumes ShowChartsList kept a ChartListForm as the first form in the proxy's list.
        ChartListForm window = (ChartListForm)Module1.FormListRoot_Value((hm*)((nint)proxy + 4))[0];
        CChartListViewObj* view = (CChartListViewObj*)Module1.CChartListViewObj_CreateObject();
        // The view's address plus 164 is passed to fpk, which returns the view's delegate proxy.
        // Its handlers are then invoked directly below with a null sender.
        CChartListViewObj.delegate_proxy_type viewProxy = Module1.fpk((msclr.delegate_map.@internal.sk*)((nint)view + 164), view);
        ChartDataEventArgs e = new ChartDataEventArgs(id);
        Console.WriteLine("Window:");
        // Any other action word prints only "Window:" before the window is closed.
        switch (args[0])
        {
        case "preview":
            window.Preview(id);
            break;
        case "print":
            window.Print(id);
            Console.WriteLine("View:");
            // "print" raises the window's print first, then the view's print handler with the same
            // event arguments.
            viewProxy.PrintChartsControl(null, e);
            break;
        case "data":
            // "data" prints three results: the window's fetch, then the view's FetchChartData and
            // GetChartData for the same id.
            PrintResult(window.FetchData(id));
            Console.WriteLine("View:");
            PrintResult(viewProxy.FetchChartData(null, e));
            PrintResult(viewProxy.GetChartData(null, e));
            break;
        }
        // The window is closed directly, without a message loop having run for it.
        window.Close();
    }

    /// <summary>charts-pivot XML ROW...: the host's table in the pivot window, then its export.</summary>
    private static void ChartsPivot(string[] args)
    {
        Form main = MainWindow();
        CTblExportProxy* export = (CTblExportProxy*)Module1.CreateTblExportProxy();
        // Both host classes used by the tables below are registered with the export proxy before
        // the control record refers to it.
        Module1.RegisterDataToDataSet(export, Module1.HostRuntimeClass("CLcollTraversal"));
        Module1.RegisterDataToDataSet(export, Module1.HostRuntimeClass("XRows"));
        // The control record holds the export proxy's address as an int field at offset 104, as
        // written in the field spec.
        Module1.HostTblExportControl = (CTblExportControlObj*)Record(new[] { "104:i=" + (int)export });
        CChartsProxy* proxy = (CChartsProxy*)Module1.CreateChartsProxy();
        CloseWindowsLater();
        // fsx receives the XML layout and a CLcollTraversal table built from the ROWs.
        Console.WriteLine("Shown " + Module1.fsx(proxy, (sbyte*)Module1.NewCStringText(args[0]), (CLcollTraversal*)Table("CLcollTraversal", args.Skip(1))));
        PrintForms(proxy);
        // A second, separate table of class XRows is built from the same ROWs for the no-data
        // check and the export calls.
        XRows* rows = (XRows*)Table("XRows", args.Skip(1));
        Console.WriteLine("NoData " + Module1.fsv(proxy, rows));
        // The default export file is deleted first, so the File line below reflects only this
        // run's export.
        File.Delete(DataSetToOfficeFile.DefaultFile("XRows"));
        Console.WriteLine("Exported " + Module1.fsr(proxy, rows));
        Module1.fsq(proxy, rows);
        Console.WriteLine("File " + DataSetToOfficeFile.DefaultFile("XRows") + " " + File.Exists(DataSetToOfficeFile.DefaultFile("XRows")));
        Console.WriteLine("Layout " + Format(Module1.ftb(Module1.fta(args[0]))));
        // If the window is already gone, fsn is called once directly instead of from the closing
        // handler.
        if (main.IsDisposed)
        {
            Console.WriteLine("Closed " + Module1.fsn(proxy));
            return;
        }
        // On each close attempt fsn is called. A result of 0 cancels the close, so the window
        // stays open until fsn returns non-zero.
        main.FormClosing += (sender, e) =>
        {
            int closed = Module1.fsn(proxy);
            Console.WriteLine("Closed " + closed);
            e.Cancel = closed == 0;
        };
        RunWindows(main);
    }

    /// <summary>export-table CLASS ROW...: the host object of CLASS as a DataSet through the export proxy.</summary>
    private static void ExportTable(string[] args)
    {
        CTblExportProxy* proxy = (CTblExportProxy*)Module1.CreateTblExportProxy();
        // The registration result is printed before the conversion, so a failed registration shows
        // up next to an empty or null DataSet.
        Console.WriteLine("Registered " + Module1.RegisterDataToDataSet(proxy, Module1.HostRuntimeClass(args[0])));
        // kdk receives the export proxy, the table of the named class and 0u, and its DataSet is
        // printed.
        PrintDataSet(Module1.kdk(proxy, Table(args[0], args.Skip(1)), 0u));
    }

    private static void StatusCheck(string[] args)
    {
        int code = int.Parse(args[0]);
        // Both checks receive the same code, and each runs in its own PrintStatus, so an exception
        // in the first does not skip the second.
        PrintStatus("Check", () => BtrieveStatus.Check(code));
        PrintStatus("isq", () => Module1.isq(code));
    }

    /// <summary>
    /// Only BtrieveException and RepositoryException are caught; any other exception leaves the
    /// command. Printing e.GetType().Name shows a derived exception under its own name.
    /// </summary>
    private static void PrintStatus(string name, Func<int> check)
    {
        try
        {
            Console.WriteLine(name + " " + check());
        }
        catch (BtrieveException e)
        {
            Console.WriteLine(name + " " + e.GetType().Name + " " + e.ErrorCode + ": " + e.Message);
        }
        catch (RepositoryException e)
        {
            Console.WriteLine(name + " " + e.GetType().Name + " " + e.ErrorCode + ": " + e.Message);
        }
    }
}
