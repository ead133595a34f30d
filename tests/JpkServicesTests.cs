/*
 * Tests for report status parsing, the JPK service for each application code, the report
 * repository and the send screen, all run through host commands. Status builds a jpk-status call
 * where only the sent date and the raw status change, so one test can check date parsing apart
 * from the state. The send-screen test makes its own temporary folder and deletes it at the end.
 */
using System;
using System.IO;
using Xunit;

/// <summary>Report status, the JPK services, the report repository and the send screen.</summary>
public class JpkServicesTests
{
    private static string Status(string sentDate, int status = 2)
    {
        // Fixed arguments: id 5, reference ABC-1, code 200, and the description and details texts.
        return HostRun.Run("jpk-status", "5", status.ToString(), sentDate, "ABC-1", "200", "Przyjety", "Brak uwag");
    }

    [Fact]
    public void ReportStatus()
    {
        // Status 2 prints as Sent, and the time of day is dropped from the sent date.
        Assert.Equal("Id 5\nInternalState Sent\nSentDate 2017-03-01\nReferenceNumber ABC-1\nCode 200\n"
            + "Description Przyjety\nDetails Brak uwag\n", Status("2017-03-01T10:15"));
    }

    [Fact]
    public void StatusDatesAndRawStatus()
    {
        // A day.month.year date is read too, while unreadable or empty text falls back to
        // 0001-01-01.
        Assert.Contains("SentDate 2017-03-01\n", Status("01.03.2017 08:00"));
        Assert.Contains("SentDate 0001-01-01\n", Status("bad"));
        Assert.Contains("SentDate 0001-01-01\n", Status(""));
        // A status with no named state prints as the raw number 9.
        Assert.Contains("InternalState 9\n", Status("2017-03-01", 9));
    }

    [Fact]
    public void ExportServiceWindows()
    {
        Environment.SetEnvironmentVariable("HOST_CLOSE_AFTER", "300");
        string configure = HostRun.Run("jpk-service", "SR_FK_APP", "configure");
        Assert.Contains("ReportTypeToShow Accounting\n", configure);
        // The configure run opens the export window and prints its close.
        Assert.Contains("ExportWindow JPK export\nExportWindow closed\n", configure);
        // With SR_ALL_APPS the params run returns code 0, and the params window ends with Cancel.
        Assert.EndsWith("CanShowParamsWindow True\nReportTypeToShow Accounting\nRunReport:\n  Code 0\nParamsWindow Cancel\n",
            HostRun.Run("jpk-service", "SR_ALL_APPS", "params"));
    }

    [Theory]
    [InlineData("SR_PRINT", "True", "Accounting")]
    [InlineData("SR_HM_APP", "False", "Trade")]
    [InlineData("SR_MK_APP", "False", "SmallAccounting")]
    [InlineData("99", "False", "None")]
    public void ApplicationCodes(string code, string canShow, string reportType)
    {
        Assert.Contains("CanCreateJpk True\nCanShowParamsWindow " + canShow + "\nReportTypeToShow " + reportType + "\n",
            HostRun.Run("jpk-service", code));
    }

    [Fact]
    public void NullService()
    {
        // With "none", the null service refuses everything, its report still returns code 0, and
        // it has no export window.
        Assert.Equal("Service JpkNullService\nCanCreateJpk False\nCanShowParamsWindow False\nReportTypeToShow None\n"
            + "RunReport:\n  Code 0\nExportWindow (null)\n", HostRun.Run("jpk-service", "none", "configure"));
    }

    [Fact]
    public void ReportRepository()
    {
        string folder = Path.GetTempPath();
        Assert.Equal("Repository JpkBtbaseRepository\nJpkReportRepository:\n  Btbase " + folder + "\nBtbase " + folder + "\n",
            HostRun.Run("jpk-repository", folder));
        // A folder that does not exist gives no repository, just as a missing argument does.
        Assert.Equal("Repository (null)\n", HostRun.Run("jpk-repository", Path.Combine(folder, Guid.NewGuid().ToString())));
        Assert.Equal("Repository (null)\n", HostRun.Run("jpk-repository"));
    }

    [Fact]
    public void SendScreen()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        File.WriteAllText(Path.Combine(folder, "JPK_VAT.xml"), "<JPK/>");
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
        // Only the .xml file is listed, not notes.txt. After the add, JPK_added.xml is listed
        // before JPK_VAT.xml.
        Assert.Equal("JpkReportServiceIsAvailable 1\nFiles JPK_VAT.xml\nSameViewModel True\nSameFileRepository True\n"
            + "Added JPK_added.xml\nFiles JPK_added.xml, JPK_VAT.xml\n", HostRun.Run("jpk-send-screen", folder));
        Directory.Delete(folder, true);
    }
}
