/*
 * These tests drive the host through HostRun.Run with a command word and its arguments, split the
 * printed text into lines, and compare those lines with expected output. Some tests also call
 * Module1 members directly or read and set its static fields, such as hostReportTool and the
 * wait-dialog counters. That state is shared with the host runs in the same process, so expected
 * values are taken relative to what earlier runs left behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

/// <summary>Tracing, service password and hash, accountancies, report printing, tax reports and
/// the wait dialog, Windows Forms controls in the host's views.</summary>
public class ServicesTests
{
    /// <summary>
    /// Trailing newlines are trimmed before splitting, so the final printed line does not add an
    /// empty entry.
    /// </summary>
    private static string[] Lines(params string[] args)
    {
        return HostRun.Run(args).TrimEnd('\n').Split('\n');
    }

    [Fact]
    public void TraceLandsInTheListenerFile()
    {
        string file = Path.GetTempFileName();
        // Both runs trace into the same temporary file. The second run's output still contains the
        // Ledger line, so the listener file keeps entries from earlier runs.
        Lines("trace", "Ledger", "ledgerfile", file, "warning", "disk low");
        string[] lines = Lines("trace", "Sales", "salesfile", file, "critical", "stopped");
        Assert.Equal(new[] { "File " + file, "Line Ledger Warning: 0 : disk low", "Line Sales Critical: 0 : stopped" }, lines);
    }

    [Fact]
    public void ServicePasswordIsCheckedAndHashGivesTheDigestBytesAsText()
    {
        string code = Module1.CalculateSuper("1234");
        string accepted = HostRun.Run("service-password", "1234", code);
        Assert.Contains("Password accepted", accepted);
        // The typed serial is removed first, so only an echo of the expected code itself makes
        // this fail.
        Assert.DoesNotContain(code, accepted.Replace("1234", ""));
        // A lowercased code with an extra trailing digit must be refused.
        Assert.Contains("Password refused", HostRun.Run("service-password", "1234", code.ToLowerInvariant() + "0"));
        Assert.Contains("Password refused", HostRun.Run("service-password", "1235", code));

        byte[] md5OfAbc = { 0x90, 0x01, 0x50, 0x98, 0x3c, 0xd2, 0x4f, 0xb0, 0xd6, 0x96, 0x3f, 0x7d, 0x28, 0xe1, 0x7f, 0x72 };
        // The digest bytes are turned into characters with the default encoding. The expected text
        // gives each character's code as four hex digits, separated by spaces.
        string text = Encoding.Default.GetString(md5OfAbc);
        Assert.Contains("Hash " + string.Join(" ", text.Select(c => ((int)c).ToString("X4"))), Lines("hash", "abc"));
    }

    [Fact]
    public void SuperCodePicksTheDigestBytesOfTodayByDayAndMonth()
    {
        DateTime today = DateTime.Today;
        byte[] hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes("77" + today.ToString("yyyy-MM-dd")));
        // The code is two hex bytes of the digest, at index Day % 16 and at index Month. On 31
        // March, for example, the indices are 31 % 16 = 15 and 3. Month is at most 12, so it stays
        // inside the 16-byte digest.
        Assert.Equal(hash[today.Day % 16].ToString("X2") + hash[today.Month].ToString("X2"), Module1.CalculateSuper("77"));
    }

    [Fact]
    public void AccountanciesServicesAnswer()
    {
        string[] lines = Lines("acc-service");
        Assert.Equal("AccNullService.gbd 0", lines[0]);
        foreach (string name in new[] { "gbf", "gbg", "gbj", "gbl" })
        {
            Assert.Contains("AccNullService." + name + " 0", lines);
            Assert.Contains("AccNullService." + name + ".ArgumentReleased True", lines);
        }
        Assert.Equal("AccService.gbt 1", lines.Last());
    }

    [Fact]
    public void ReportIsPrintedWithTheInfoEntriesInKeyOrder()
    {
        // Title appears twice but Invoice is kept, so the first value wins. The entries come out
        // sorted by key.
        Assert.Equal(new[] { "Printed report", "  Author Anna", "  Copies 2", "  Title Invoice" },
            Lines("dx-report-print", "Title=Invoice", "Copies=2", "Author=Anna", "Title=Again"));
    }

    [Fact]
    public unsafe void WithoutAReportToolNothingIsPrinted()
    {
        // The earlier run sets up the host before the report tool is cleared. Console.Out is
        // restored in finally so that later tests are not left writing into the redirect.
        Lines("dx-report-print", "Title=Invoice");
        Module1.hostReportTool = null;
        CDxReportInfo* info = Module1.gql((CDxReportInfo*)Module1.@new(8u));
        TextWriter saved = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Module1.DxReportDrukuj(info, 1);
        }
        finally
        {
            Console.SetOut(saved);
        }
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void TaxReportNullServiceAndWaitDialog()
    {
        Assert.Equal(new[] { "TaxReportFileNullService.GetResult 0", "TaxReportFileNullService.AttachView 0",
            "TaxReportFileNullService.ProcessFile 0", "TaxReportFileNullService.ProcessFile.ArgumentReleased True",
            "TaxReportFileNullService.ProcessFile.SecondArgument receipt.xml", "TaxDeclarationService.IsAvailable 1" }, Lines("tax-report"));

        // The counters are static and keep growing across runs, so they are read first and the
        // expected lines are offset from them.
        int shows = Module1.hostWaitDialogShows;
        int hides = Module1.hostWaitDialogHides;
        string[] lines = Lines("wait-dialog", "Please wait");
        Assert.Equal(new[] { "Call show", "  Visible True", "  Text Please wait", "  Shows " + (shows + 1), "  Hides " + hides }, lines.Take(5));
        // The four state lines printed after show appear again unchanged further down; the same
        // check is made for the lines after hide.
        Assert.Equal(lines.Skip(1).Take(4), lines.Skip(6).Take(4));
        Assert.Equal(new[] { "Call hide", "  Visible False", "  Text Please wait", "  Shows " + (shows + 1), "  Hides " + (hides + 1) },
            lines.Skip(10).Take(5));
        Assert.Equal(lines.Skip(11).Take(4), lines.Skip(21).Take(4));
    }

    [Fact]
    public void ViewHostsTheControl()
    {
        Environment.SetEnvironmentVariable("HOST_CLOSE_AFTER", "300");
        Assert.Equal(new[] { "GetWinFormsDefaultControl the hosted panel", "igt.ControlSize 200x100 -> 320x180",
            "igu.ControlFocused True", "igu.SiteHasFocus 1", "igu.ActiveView this view", "FocusLeft.SiteValidations 1",
            "iic.AutoScroll True, 800x600 -> False, 0x0", "ihn.Attached 1", "ioz.Detached True", "ioz.AttachedWithoutWindow 1",
            "ioz.AttachedWithWindow 1" }, Lines("view-host"));
        // With the refuse argument, the last line reports zero attachments with a window.
        Assert.Equal("ioz.AttachedWithWindow 0", Lines("view-host", "refuse").Last());
    }
}
