using System.Collections.Generic;

internal unsafe partial class Module1
{
    /// <summary>
    /// CDxReportTool's constructor after its control-object base: the factory slot at 104 gets an
    /// empty handle, which gvi fills on first use.
    /// </summary>
    internal static CDxReportTool* gvf(CDxReportTool* tool)
    {
        gvo((fa*)((nint)tool + 104));
        return tool;
    }

    /// <summary>
    /// Makes a report through the report library's factory, hands it the info's entries in key
    /// order, and prints it (wydruk nonzero) or shows its preview.
    /// </summary>
    internal static void gvj(CDxReportTool* tool, CDxReportInfo* info, int wydruk)
    {
        DxReport report = ((FmFactory)gvi(tool)).CreateReport();
        int end = *(int*)info;
        int it = *(int*)end;
        for (; grb((std.zq*)&it, (std.zq*)&end); ggd((std.zq*)&it))
        {
            std.zg* entry = grz((std.zq*)&it);
            report.Entries.Add(new KeyValuePair<string, string>(new string(kks((ATL.fq*)ghm(entry))),
                new string(kks((ATL.fq*)((nint)entry + 4)))));
        }
        if (wydruk != 0)
        {
            report.Print();
        }
        else
        {
            report.ShowPreview();
        }
    }

    /// <summary>CMxWinFormsView's initial update: the hosted control is redrawn.</summary>
    internal static void igs(CMxWinFormsView* self)
    {
        GetWinFormsDefaultControl((Microsoft.VisualC.MFC.CWinFormsView*)self)?.Invalidate();
    }

    /// <summary>CMxWinFormsObj's destructor: only its idle-object base is torn down.</summary>
    internal static void ihl(CMxWinFormsObj* self)
    {
        ksf((CCObjIdle*)self);
    }
}
