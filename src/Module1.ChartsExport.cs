using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Sage.PL.Charts;
using Sage.PL.Charts.ClientFacade;
using Sage.PL.ExportDataToOfficeFile;

/// <summary>
/// The chart list view object (186 bytes, CCObjIdle first); its delegate map at +164 keeps, in the
/// slot at +168, the proxy through which the chart control's events reach it.
/// </summary>
internal struct CChartListViewObj
{
    /// <summary>Forwards the chart control's managed events to the native view object.</summary>
    internal unsafe class delegate_proxy_type
    {
        private readonly CChartListViewObj* target;

        internal delegate_proxy_type(CChartListViewObj* target)
        {
            this.target = target;
        }

        public SaveChartDataResult FetchChartData(object sender, ChartDataEventArgs e)
        {
            return Module1.CChartListViewObj_FetchChartData(target, sender, e);
        }

        public SaveChartDataResult GetChartData(object sender, ChartDataEventArgs e)
        {
            return Module1.fpe(target, sender, e);
        }

        public void PrintChartsControl(object sender, ChartDataEventArgs e)
        {
            Module1.CChartListViewObj_PrintChartsControl(target, sender, e);
        }
    }
}

internal unsafe partial class Module1
{
    /// <summary>
    /// CChartListProxy's constructor: the form list at +4 keeps its windows, the facade at +8
    /// sends the chart list's events to the host's chart controls.
    /// </summary>
    internal static CChartListProxy* fju(CChartListProxy* self)
    {
        FormListRoot_Assign(FormListRoot_Ctor((hm*)((nint)self + 4)), new List<Form>());
        ChartListClientFacade facade = new ChartListClientFacade();
        facade.PreviewChart += PreviewChartsControl;
        facade.PrintChart += PrintChartsControl;
        facade.FetchChartData += GetChartsControlData;
        ChartListFacadeRoot_Assign(ChartListFacadeRoot_Ctor((hn*)((nint)self + 8)), facade);
        return self;
    }

    /// <summary>CChartsProxy's constructor: the form list at +4, the charts facade at +8.</summary>
    internal static CChartsProxy* fsi(CChartsProxy* self)
    {
        FormListRoot_Assign(FormListRoot_Ctor((hm*)((nint)self + 4)), new List<Form>());
        ftg(fte((uq*)((nint)self + 8)), new ChartsClientFacade());
        return self;
    }

    /// <summary>CChartListViewObj's constructor after its base: readies the delegate proxy's slot.</summary>
    internal static CChartListViewObj* foz(CChartListViewObj* self)
    {
        fpm((sl*)((nint)self + 168));
        return self;
    }

    /// <summary>The result for a host message: its string table text and the given status.</summary>
    internal static SaveChartDataResult fmf(uint messageId, int status)
    {
        sbyte* text = stackalloc sbyte[256];
        AfxLoadString(messageId, text, 256u);
        return CreateErrorResult(new string(text), status);
    }

    /// <summary>The result carrying the host's rows as a DataSet, with the given status.</summary>
    internal static SaveChartDataResult fmf(XRows* rows, int status)
    {
        return new SaveChartDataResult { Data = new XRowsToDataSet().ToDataSet((CObject*)rows), Status = status };
    }

    /// <summary>
    /// Readies the host's table for the pivot, which sums numbers: a copy in which each column whose
    /// cells all read as numbers holds decimals takes the DataSet's place.
    /// </summary>
    internal static void fsw(CChartsProxy* self, ref DataSet dataSet)
    {
        if (dataSet == null || dataSet.Tables.Count == 0)
        {
            return;
        }
        DataTable table = dataSet.Tables[0];
        DataSet typed = dataSet.Clone();
        List<int> numericColumns = new List<int>();
        foreach (DataColumn column in typed.Tables[0].Columns)
        {
            if (table.Rows.Count > 0 && table.Rows.Cast<DataRow>().All(row => decimal.TryParse(row[column.Ordinal] as string, NumberStyles.Number, CultureInfo.InvariantCulture, out _)))
            {
                column.DataType = typeof(decimal);
                numericColumns.Add(column.Ordinal);
            }
        }
        foreach (DataRow row in table.Rows)
        {
            object[] values = row.ItemArray;
            foreach (int i in numericColumns)
            {
                values[i] = decimal.Parse((string)values[i], NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            typed.Tables[0].Rows.Add(values);
        }
        dataSet = typed;
    }

    /// <summary>The application's icon for the chart windows: the host main window's, if any.</summary>
    internal static Icon fsz()
    {
        CWnd* mainWnd = AfxGetMainWnd();
        Form form = mainWnd != null ? Control.FromHandle((IntPtr)(*(int*)((nint)mainWnd + 32))) as Form : null;
        return form != null ? form.Icon : null;
    }

    /// <summary>The host's export proxy, held by its table-export control object; null without one.</summary>
    internal static CTblExportProxy* kda()
    {
        CTblExportControlObj* control = GetTblExportControlObject();
        return control != null ? (CTblExportProxy*)GetTblExportProxy(control) : null;
    }

    /// <summary>CTblExportProxy's constructor: an empty converters' dictionary at +4.</summary>
    internal static CTblExportProxy* kdb(CTblExportProxy* self)
    {
        SetDataSetConvertersRoot(InitDataSetConvertersRoot((bkc*)((nint)self + 4)), new Dictionary<string, IMFCDataToDataSet>());
        return self;
    }

    /// <summary>
    /// The data as a DataSet through the converter registered for its runtime class, null when none
    /// is; with bExport nonzero the DataSet is also written to the default office file.
    /// </summary>
    internal static DataSet kdi(CTblExportProxy* self, CObject* data, uint bExport)
    {
        IMFCDataToDataSet converter;
        if (data == null || !ReadDataSetConvertersRoot((bkc*)((nint)self + 4)).TryGetValue(new string((sbyte*)*(int*)CObject_GetRuntimeClass(data)), out converter))
        {
            return null;
        }
        DataSet dataSet = converter.ToDataSet(data);
        if (bExport != 0)
        {
            DataSetToOfficeFile.Save(dataSet, null);
        }
        return dataSet;
    }

    /// <summary>
    /// Writes the data to an office file. pParams is the address of the export parameters (their
    /// file name first) or 0 for the default file; data without a converter throws.
    /// </summary>
    internal static void kdj(CTblExportProxy* self, CObject* data, uint pParams)
    {
        DataSet dataSet = kdi(self, data, 0u);
        if (dataSet == null)
        {
            throw new InvalidOperationException("no converter is registered for the data");
        }
        DataSetToOfficeFile.Save(dataSet, pParams != 0 ? new string(kks((ATL.fq*)pParams)) : null);
    }

    internal static DataSet kdk(CTblExportProxy* self, CObject* data, uint bExport)
    {
        return kdi(self, data, bExport);
    }
}
