/*
 * Tests for the document-exchange records, repositories, the file service and the service state.
 * Most run host commands and check lines in order. Two call the library directly to show what
 * building a PwfService does to the session parameters, and that a refresh with no control does
 * not throw. NewFolder gives each test a fresh temporary folder, with as many documents as it
 * needs.
 */
using System;
using System.IO;
using System.Linq;
using Sage.PL.PWF.ApplicationLayer;
using Xunit;

/// <summary>Document exchange (PWF) records, repositories, file service and service state.</summary>
public unsafe class PwfTests
{
    private static string[] Lines(params string[] args)
    {
        return HostRun.Run(args).Split('\n');
    }

    private static string NewFolder(int files)
    {
        // A GUID in the name keeps folders from different runs apart; the folders are not deleted.
        string folder = Path.Combine(Path.GetTempPath(), "pwf-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        for (int i = 0; i < files; i++)
        {
            File.WriteAllText(Path.Combine(folder, "doc" + i + ".xml"), "<d/>");
        }
        return folder;
    }

    [Fact]
    public void ConfigRecordUpdateTakesOnlyIdAndDates()
    {
        // Arguments after --update build a second record and apply it over the first.
        string[] lines = Lines("pwf-record", "config", "0:i=7", "4:i=3", "8:d=2020-01-02", "12:d=2020-02-03", "16:s=<cfg/>",
            "--update", "0:i=9", "4:i=99", "8:d=2021-05-06", "12:d=2021-07-08", "16:s=other");
        // Only Id and both dates take the update's values; CompanyId stays 3 and Configuration
        // stays <cfg/>.
        Assert.Equal(new[] { "Id 9", "CompanyId 3", "CreationDate 2021-05-06", "UpdateDate 2021-07-08", "Configuration <cfg/>" },
            lines.Take(5));
    }

    [Fact]
    public void RepositoriesNeedAnOpenDatabase()
    {
        string database = NewFolder(0);
        Assert.Equal(new[] { "ConfigRepository:", "  Btbase " + database, "SdFileRepository:", "  Btbase " + database },
            Lines("pwf-repository", database).Take(4));
        // With no database folder, neither repository is created.
        Assert.Equal(new[] { "ConfigRepository (null)", "SdFileRepository (null)" }, Lines("pwf-repository").Take(2));
    }

    [Fact]
    public void FileServiceCountsDocumentsOrIsTheDummyInTestMode()
    {
        string folder = NewFolder(2);
        // Both doc*.xml files count as ready to import, and the control is refreshed once.
        Assert.Equal(new[] { "DocumentService:", "  Folder " + folder, "FilesReadyToImportCount 2", "PwfControlRefreshes 1" },
            Lines("pwf-file-service", folder).Take(4));
        // With the test argument, there is no document service at all.
        Assert.Equal("DocumentService (none)", Lines("pwf-file-service", folder, "test")[0]);
    }

    [Fact]
    public void ServiceStateWithDriveLoginAndEdsCredentials()
    {
        string[] lines = Lines("pwf-service", "drive", NewFolder(0), "login", "jan", "eds", "user", "secret", "cert");
        // A drive folder that exists, a login and full EDS credentials set all four flags to 1.
        Assert.Equal(new[] { "Configured 1", "LoggedIn 1", "Initialised 1", "UseEDS 1" }, lines.Take(4));
        Assert.Contains("    SageDriveExtendedFunctionality False", lines);
        Assert.Contains("    Certificate cert", lines);
        Assert.Contains("PwfControlConnectionChanges 1", lines);
    }

    [Fact]
    public void FileAndTaskRecordsFollowThePackedLayout()
    {
        string guid = "0f8fad5b-d9cb-469f-a165-70867728950e";
        string[] file = Lines("pwf-record", "file", "0:i=5", "4:s=a.xml", "8:d=2020-01-01", "16:i=3", "24:h=2", "32:d=2020-03-04",
            "38:i=256", "42:d=2020-05-06", "54:g=" + guid, "--update", "0:i=6", "8:d=2022-01-01", "42:d=2022-02-02", "16:i=9");
        // From the update, only Id and the date at offset 42 are taken. State keeps 3 and the date
        // at offset 8 keeps 2020-01-01, although the update gave 9 and a 2022 date for them.
        Assert.Contains("Id 6", file);
        Assert.Contains("State 3", file);
        Assert.Contains("Version 2", file);
        Assert.Contains("HasElectronicForm True", file);
        Assert.Contains("DocumentGuid " + guid, file);
        Assert.Contains("FileCreationDate 2020-01-01", file);
        Assert.Contains("CreationDate 2022-02-02", file);
        string[] task = Lines("pwf-record", "task", "8:h=4", "10:s=Import", "22:f=0.75", "42:s=jan", "52:g=" + guid, "68:s=T1");
        foreach (string expected in new[] { "State 4", "Description Import", "Progress 0.75", "UserName jan", "GuidId " + guid, "TaskCode T1" })
        {
            Assert.Contains(expected, task);
        }
    }

    [Fact]
    public void ServiceWithoutDriveOrCompleteCredentialsReportsNothingAndExtendedStaysClosed()
    {
        // The empty certificate makes the credentials incomplete, and with no drive nothing is
        // set, not even LoggedIn.
        Assert.Equal(new[] { "Configured 0", "LoggedIn 0", "Initialised 0", "UseEDS 0" },
            Lines("pwf-service", "login", "jan", "eds", "user", "secret", "").Take(4));
        // A drive folder that does not exist leaves the service unconfigured, though the login
        // still counts.
        Assert.Equal(new[] { "Configured 0", "LoggedIn 1", "Initialised 0" }, Lines("pwf-service", "drive", "/no/such/folder", "login", "jan").Take(3));
        Pwf pwf = new Pwf(null);
        pwf.SessionParameters.SageDriveExtendedFunctionality = true;
        // Building a PwfService on 12 bytes and passing it to jay sets the extended drive flag
        // back to false.
        Module1.jay(Module1.PwfService_PwfService((PwfService*)Module1.@new(12u), pwf));
        Assert.False(pwf.SessionParameters.SageDriveExtendedFunctionality);
    }

    [Fact]
    public void MissingFolderCountsNoDocumentsAndRefreshWithoutControlIsSkipped()
    {
        Assert.Contains("FilesReadyToImportCount 0", Lines("pwf-file-service", "/no/such/folder"));
        Module1.PwfControlObject = null;
        // With PwfControlObject null, iva returns without throwing.
        Module1.iva();
    }
}
