// The host's other services: tracing, the service password, accountancies, report printing, tax
// reports, the wait dialog and Windows Forms controls in its views.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal static unsafe partial class Host
{
    /// <summary>
    /// Registration happens when the static field initialises; &amp;&amp; skips later commands if
    /// one Register returns false.
    /// </summary>
    private static readonly bool servicesCommands = Register("trace", Trace) && Register("service-password", ServicePassword)
        && Register("hash", Hash) && Register("acc-service", AccServices) && Register("dx-report-print", DxReportPrint)
        && Register("tax-report", TaxReport) && Register("wait-dialog", WaitDialog) && Register("view-host", ViewHost);

    private static ATL.cf* Text(string text)
    {
        ATL.cf* slot = (ATL.cf*)Module1.@new(4u);
        *(int*)slot = Module1.NewCStringText(text);
        return slot;
    }

    /// <summary>trace SOURCE LISTENER FILE LEVEL MESSAGE: LEVEL error, information, warning or critical.</summary>
    private static void Trace(string[] args)
    {
        DIAGNOSTICS.CTracerProxy* proxy = Module1.CreateTracerProxy(Text(args[0]));
        Module1.SetTracerListener(proxy, Text(args[1]), Text(args[2]));
        bool known = true;
        // ToLowerInvariant makes the level case-insensitive, so "Warning" and "WARNING" both
        // match.
        switch (args[3].ToLowerInvariant())
        {
        case "error": Module1.TraceError(proxy, Text(args[4])); break;
        case "information": Module1.TraceInformation(proxy, Text(args[4])); break;
        case "warning": Module1.TraceWarning(proxy, Text(args[4])); break;
        case "critical": Module1.TraceCritical(proxy, Text(args[4])); break;
        // An unknown level still reaches the proxy's destruction below, but the file is not read.
        default: Console.WriteLine("Level unknown " + args[3]); known = false; break;
        }
        // The proxy is destroyed and freed before the log file is opened.
        Module1.DestructTracerProxy(proxy);
        Module1.delete(proxy);
        if (!known)
        {
            return;
        }
        // FileShare.ReadWrite lets the file open even while another handle still holds it open for
        // writing.
        using (StreamReader reader = new StreamReader(new FileStream(args[2], FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
        {
            Console.WriteLine("File " + args[2]);
            for (string line; (line = reader.ReadLine()) != null;)
            {
                Console.WriteLine("Line " + line);
            }
        }
    }

    /// <summary>The host's check of a service password; the code itself is never shown.</summary>
    private static void ServicePassword(string[] args)
    {
        // The comparison is ordinal and exact. Only "accepted" or "refused" is printed, never the
        // computed value.
        bool accepted = string.Equals(args[1], Module1.CalculateSuper(args[0]), StringComparison.Ordinal);
        Console.WriteLine("Number " + args[0]);
        Console.WriteLine("Password " + (accepted ? "accepted" : "refused"));
    }

    private static void Hash(string[] args)
    {
        string hash = Module1.CalculateHash(args[0]);
        Console.WriteLine("Length " + hash.Length);
        // Each character is printed as its four-digit hexadecimal UTF-16 code, so 'A' prints as
        // 0041.
        Console.WriteLine("Hash " + string.Join(" ", hash.Select(c => ((int)c).ToString("X4"))));
    }

    /// <summary>
    /// After a call, the answer is printed along with whether the first int of the slot passed as
    /// its first argument is now 0.
    /// </summary>
    private static void Released(string name, int answer, ATL.cf* argument)
    {
        Console.WriteLine(name + " " + answer);
        Console.WriteLine(name + ".ArgumentReleased " + (*(int*)argument == 0));
    }

    private static void AccServices(string[] args)
    {
        AccNullService* none = (AccNullService*)Module1.@new(4u);
        ATL.cf* argument;
        Console.WriteLine("AccNullService.gbd " + Module1.gbd(none));
        // Because C# evaluates arguments left to right, argument is assigned before the call runs.
        // Released then checks the very slot that was passed.
        Released("AccNullService.gbf", Module1.gbf(none, argument = Text("company"), (std.xn*)Module1.@new(16u)), argument);
        Released("AccNullService.gbg", Module1.gbg(none, argument = Text("company"), Text("b"), Text("c")), argument);
        Released("AccNullService.gbj", Module1.gbj(none, argument = Text("company"), (FirmaTask*)Module1.@new(64u)), argument);
        Released("AccNullService.gbl", Module1.gbl(none, argument = Text("company"), (xp*)Module1.@new(16u)), argument);
        Console.WriteLine("AccService.gbt " + Module1.gbt((AccService*)Module1.@new(4u)));
    }

    /// <summary>dx-report-print [preview] [KEY=VALUE...]: the entries fill the report info.</summary>
    private static void DxReportPrint(string[] args)
    {
        // Only an exact "preview" as the first argument turns on preview mode; every remaining
        // argument is a KEY=VALUE entry.
        bool preview = args.Length > 0 && args[0] == "preview";
        Module1.hostReportTool = (CDxReportTool*)Module1.guz();
        CDxReportInfo* info = Module1.gql((CDxReportInfo*)Module1.@new(8u));
        foreach (string entry in args.Skip(preview ? 1 : 0))
        {
            // An entry without '=' makes Substring throw. "K=a=b" splits at the first '=', giving
            // key K and value "a=b".
            int equals = entry.IndexOf('=');
            // The pair is two 4-byte string slots, the key at +0 and the value at +4. After grf
            // inserts it into info, both slots go through kku.
            ATL.cf* pair = (ATL.cf*)Module1.@new(8u);
            *(int*)pair = Module1.NewCStringText(entry.Substring(0, equals));
            *(int*)((byte*)pair + 4) = Module1.NewCStringText(entry.Substring(equals + 1));
            int result;
            Module1.grf((std.afb*)info, (std.zo*)&result, default, (std.zg*)pair);
            Module1.kku(pair);
            Module1.kku((ATL.cf*)((byte*)pair + 4));
        }
        // In preview, the window printing and closing are scheduled before DxReportDrukuj. The
        // second argument passes 0 for preview and 1 otherwise.
        if (preview)
        {
            ShowWindowsSoon();
            CloseWindowsLater();
        }
        Module1.DxReportDrukuj(info, preview ? 0 : 1);
        Module1.gqr(info);
    }

    /// <summary>Prints each open window's title and the text it shows, once it is on screen.</summary>
    private static void ShowWindowsSoon()
    {
        // A Windows Forms timer ticks on the UI thread only while a message loop runs. It stops on
        // its first tick, so the windows are printed once, about 200 ms after the loop starts.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            timer.Stop();
            foreach (Form form in Application.OpenForms)
            {
                Console.WriteLine("Window " + form.Text);
                foreach (Control control in form.Controls)
                {
                    // Each control's text is split on Environment.NewLine, so multi-line text
                    // prints one indented line per line.
                    foreach (string line in control.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None))
                    {
                        Console.WriteLine("  " + line);
                    }
                }
            }
        };
        timer.Start();
    }

    private static void TaxReport(string[] args)
    {
        TaxReportFileNullService* service = (TaxReportFileNullService*)Module1.@new(4u);
        // The calls go open, result, attach view, process file, refresh, close. The attached view
        // is a bare 168-byte block.
        Module1.NullServiceOpen(service);
        Console.WriteLine("TaxReportFileNullService.GetResult " + Module1.NullServiceGetResult(service));
        Console.WriteLine("TaxReportFileNullService.AttachView " + Module1.NullServiceAttachView(service, (CViewControlObj*)Module1.@new(168u)));
        ATL.cf* first = Text("declaration.xml");
        ATL.cf* second = Text("receipt.xml");
        // Released checks the first file slot. The next line reads the second slot's text back
        // through kks after the call.
        Released("TaxReportFileNullService.ProcessFile", Module1.NullServiceProcessFile(service, first, second), first);
        Console.WriteLine("TaxReportFileNullService.ProcessFile.SecondArgument " + new string(Module1.kks((ATL.fq*)second)));
        Module1.NullServiceRefresh(service);
        Module1.NullServiceClose(service);
        Console.WriteLine("TaxDeclarationService.IsAvailable " + Module1.TaxDeclarationServiceIsAvailable((TaxDeclarationService*)Module1.@new(4u)));
    }

    /// <summary>Shows, shows again, hides, then disables the dialog and shows it once more.</summary>
    private static void WaitDialog(string[] args)
    {
        // The dialog block holds the title string at +0 and an int at +4. The int starts at 1, and
        // the "disable" step clears it.
        byte* dialog = (byte*)Module1.@new(12u);
        *(int*)dialog = Module1.NewCStringText(args[0]);
        *(int*)(dialog + 4) = 1;
        // Two shows in a row test repeated showing. The final show runs with +4 at 0, and the
        // counters after each step show which calls took effect.
        foreach (string step in new[] { "show", "show", "hide", "disable", "show" })
        {
            if (step == "disable")
            {
                *(int*)(dialog + 4) = 0;
            }
            else
            {
                // "hide" passes 0 and "show" passes 1.
                Module1.ShowWaitDialog((CWaitDialog2*)dialog, step == "show" ? 1 : 0);
            }
            Console.WriteLine("Call " + step);
            // hostWaitDialog can still be null here, hence the null-conditional reads and the
            // false default.
            Console.WriteLine("  Visible " + (Module1.hostWaitDialog?.Visible ?? false));
            Console.WriteLine("  Text " + Module1.hostWaitDialog?.Text);
            Console.WriteLine("  Shows " + Module1.hostWaitDialogShows);
            Console.WriteLine("  Hides " + Module1.hostWaitDialogHides);
        }
    }

    /// <summary>view-host [refuse]: refuse makes the host's view manager turn down attaching.</summary>
    private static void ViewHost(string[] args)
    {
        Form frame = new Form { Text = "Host view", Width = 400, Height = 300 };
        Panel panel = new Panel { AutoScroll = true, AutoScrollMinSize = new System.Drawing.Size(800, 600), BackColor = System.Drawing.Color.White };
        TextBox other = new TextBox { Dock = DockStyle.Bottom };
        frame.Controls.Add(panel);
        frame.Controls.Add(other);
        frame.Show();
        // The text box takes focus first, so focusing the panel later is a real change of focus;
        // DoEvents lets the frame show and the focus settle before the view calls.
        other.Focus();
        Application.DoEvents();

        byte* view = (byte*)Module1.@new(264u);
        Module1.ihv((CMxWinFormsViewField*)view, 0u);
        Module1.CreateWinFormsControlSite((Microsoft.VisualC.MFC.CWinFormsView*)view, panel);
        // The site's address is read from +236 of the view. Later, its int at +8 is printed as
        // focus state and its int at +12 as a validation count.
        byte* site = (byte*)*(int*)(view + 236);
        Control control = Module1.GetWinFormsDefaultControl((Microsoft.VisualC.MFC.CWinFormsView*)view);
        Console.WriteLine("GetWinFormsDefaultControl " + (control == panel ? "the hosted panel" : Format(control)));

        string before = panel.Width + "x" + panel.Height;
        // The panel's size is captured before igt runs with 320 by 180, so the printed line shows
        // the change it made.
        Module1.igt((CMxWinFormsView*)view, 0u, 320, 180);
        Console.WriteLine("igt.ControlSize " + before + " -> " + panel.Width + "x" + panel.Height);

        Module1.igu((CMxWinFormsView*)view, 1, (CView*)view, null);
        // DoEvents processes the focus messages before ContainsFocus is read.
        Application.DoEvents();
        Console.WriteLine("igu.ControlFocused " + panel.ContainsFocus);
        Console.WriteLine("igu.SiteHasFocus " + *(int*)(site + 8));
        Console.WriteLine("igu.ActiveView " + (Module1.hostActiveView == (CView*)view ? "this view" : "other"));
        // Moving focus back to the text box shows whether leaving the panel counted a validation
        // on the site.
        other.Focus();
        Application.DoEvents();
        Console.WriteLine("FocusLeft.SiteValidations " + *(int*)(site + 12));

        // AutoScroll and its minimum size are captured before iic, so the line shows what iic
        // changed from true with 800x600.
        before = panel.AutoScroll + ", " + panel.AutoScrollMinSize.Width + "x" + panel.AutoScrollMinSize.Height;
        Module1.iic((CMxWinFormsViewField*)view);
        Console.WriteLine("iic.AutoScroll " + before + " -> " + panel.AutoScroll + ", " + panel.AutoScrollMinSize.Width + "x" + panel.AutoScrollMinSize.Height);

        *(int*)Module1.ksy() = args.Contains("refuse") ? 0 : 1;
        // The int behind ksy is set to 0 with "refuse" and 1 otherwise before attaching. The
        // config block keeps an attached flag at +164 and a window pointer at +160.
        byte* config = (byte*)Module1.@new(168u);
        Module1.iop((CPwfConfig*)config, 0u);
        Module1.ihn((CMxWinFormsObj*)config, 1);
        Console.WriteLine("ihn.Attached " + *(int*)(config + 164));
        Module1.ioz((CPwfConfig*)config, 0);
        Console.WriteLine("ioz.Detached " + (*(int*)(config + 164) == 0));
        Module1.ioz((CPwfConfig*)config, 1);
        Console.WriteLine("ioz.AttachedWithoutWindow " + *(int*)(config + 164));
        Module1.ioz((CPwfConfig*)config, 0);
        *(int*)(config + 160) = (int)Module1.@new(128u);
        Module1.ioz((CPwfConfig*)config, 1);
        Console.WriteLine("ioz.AttachedWithWindow " + *(int*)(config + 164));
        Module1.ioy((CPwfConfig*)config);

        // The close is scheduled before Application.Run, which keeps the frame open until it
        // closes.
        CloseWindowsLater();
        Application.Run(frame);
    }
}
