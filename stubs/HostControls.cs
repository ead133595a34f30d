// Stand-in for the host application's control objects (charts, chart list, table export) and their
// calls, its main window (MFC's AfxGetMainWnd and CWin32Window over it) and its string table.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

internal struct CChartsControlObj { }
internal struct CChartListControlObj { }

namespace Microsoft.VisualC.MFC
{
    /// <summary>A native window handle as an IWin32Window.</summary>
    internal unsafe class CWin32Window : IWin32Window
    {
        private readonly IntPtr handle;

        internal CWin32Window(HWND__* hwnd)
        {
            handle = (IntPtr)hwnd;
        }

        public IntPtr Handle
        {
            get { return handle; }
        }
    }
}

internal unsafe partial class Module1
{
    /// <summary>The charts the host holds: chart id to its rows (an XRows*, zero when it has none).</summary>
    internal static readonly Dictionary<uint, IntPtr> HostCharts = new Dictionary<uint, IntPtr>();

    /// <summary>The host's table-export control object (its export proxy at +104); null until set.</summary>
    internal static CTblExportControlObj* HostTblExportControl;

    private static CWnd* hostMainWnd;
    private static CChartsControlObj* chartsControl;
    private static CChartListControlObj* chartListControl;

    private static readonly Dictionary<uint, string> hostStrings = new Dictionary<uint, string>
    {
        { 40216, "The pivot chart window could not be opened." },
        { 40217, "The chart list could not be opened." },
        { 40218, "The charts component could not be started." },
        { 40220, "The host holds no rows for this chart." },
        { 40224, "The host refused to give this chart's data." },
    };

    /// <summary>Makes the form the host's main window: a CWnd block with its handle at +32.</summary>
    internal static void SetHostMainWindow(Form form)
    {
        hostMainWnd = (CWnd*)@new(36u);
        *(int*)((nint)hostMainWnd + 32) = (int)form.Handle;
    }

    internal static CWnd* AfxGetMainWnd()
    {
        return hostMainWnd;
    }

    internal static CTblExportControlObj* GetTblExportControlObject()
    {
        return HostTblExportControl;
    }

    internal static CChartsControlObj* GetChartsControlObject()
    {
        if (chartsControl == null)
        {
            chartsControl = (CChartsControlObj*)@new(4u);
        }
        return chartsControl;
    }

    internal static CChartListControlObj* GetChartListControlObject()
    {
        if (chartListControl == null)
        {
            chartListControl = (CChartListControlObj*)@new(4u);
        }
        return chartListControl;
    }

    /// <summary>
    /// Readies chart id's rows: 0 when the host holds that chart (kla then gives its rows), 1 when
    /// it refuses (a chart it does not hold).
    /// </summary>
    internal static int kld(CChartsControlObj* control, uint id)
    {
        IntPtr rows;
        if (!HostCharts.TryGetValue(id, out rows))
        {
            return 1;
        }
        *(int*)control = (int)rows;
        return 0;
    }

    internal static XRows* kla(CChartsControlObj* control)
    {
        return (XRows*)*(int*)control;
    }

    /// <summary>The chart list control previews (1) or prints (0) chart id; the stand-in says which.</summary>
    internal static void klk(CChartListControlObj* control, uint id, int preview)
    {
        Console.WriteLine((preview != 0 ? "Preview " : "Print ") + id);
    }

    /// <summary>Shows the user an error: its code and the string table's message.</summary>
    internal static void klb(CChartsControlObj* control, uint flags, int code, int messageId)
    {
        string text;
        hostStrings.TryGetValue((uint)messageId, out text);
        Console.WriteLine("HostError " + code + " " + messageId + " " + text);
    }

    /// <summary>Copies string id of the string table into the buffer; gives its length, 0 for none.</summary>
    internal static int AfxLoadString(uint id, sbyte* buffer, uint size)
    {
        string text;
        hostStrings.TryGetValue(id, out text);
        byte[] bytes = Encoding.Default.GetBytes(text ?? "");
        int length = Math.Min(bytes.Length, (int)size - 1);
        for (int i = 0; i < length; i++)
        {
            buffer[i] = (sbyte)bytes[i];
        }
        buffer[length] = 0;
        return length;
    }
}
