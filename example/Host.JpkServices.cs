// JPK services: the host's report status record, its application code and the JPK service it picks
// for it, the report repository over its database, and the send screen's native service.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.PL.JPK.Model.Domain;
using Sage.PL.JPK.Model.Implementation;
using Sage.PL.JPK.Model.Interface;
using Sage.PL.JPK.UI;
using Sage.PL.JPK.UI.Converters;
using Sage.PL.JPK.UI.Export;
using Sage.PL.JPK.UI.ViewModels;
using SAGEPL.CRUNCHER;

internal static unsafe partial class Host
{
    /// <summary>
    /// Registration happens when the static field initialises.
    /// </summary>
    private static readonly bool jpkServicesCommands = Register("jpk-status", JpkStatusCommand)
        && Register("jpk-service", JpkServiceCommand) && Register("jpk-repository", JpkRepositoryCommand)
        && Register("jpk-send-screen", JpkSendScreenCommand);

    /// <summary>jpk-status ID STATUS SENTDATE REFERENCE CODE DESCRIPTION DETAILS</summary>
    private static void JpkStatusCommand(string[] args)
    {
        // The seven arguments fill seven 4-byte fields at offsets 0 to 24. "i" is used for ID,
        // STATUS and CODE, and "s" for the others. The explicit size 28 is seven times four. Fewer
        // than seven arguments throws IndexOutOfRangeException.
        byte* record = Record(new[] { "0:i=" + args[0], "4:i=" + args[1], "8:s=" + args[2], "12:s=" + args[3], "16:i=" + args[4], "20:s=" + args[5], "24:s=" + args[6] }, 28);
        Print(new JpkStatusConverter().ConvertJpkStatusStructureToJpkReportState((SJpkStatus*)record));
    }

    /// <summary>jpk-service APPCODE|none [configure|params]</summary>
    private static void JpkServiceCommand(string[] args)
    {
        // "none" keeps the null service. Any other value must parse as an APPCODE name or number,
        // else Enum.Parse throws.
        IJpkService service = new JpkNullService();
        if (args[0] != "none")
        {
            // The application code is a static setting assigned before the JpkService is created,
            // so every later call on that service runs with it set.
            CStringUtils.AppCode = (APPCODE)Enum.Parse(typeof(APPCODE), args[0]);
            service = new JpkService();
        }
        // Initialize comes before the queries, and Uninitialize at the end is reached only if
        // nothing in between throws.
        service.Initialize();
        Console.WriteLine("Service " + service.GetType().Name);
        Console.WriteLine("CanCreateJpk " + Format(service.CanCreateJpk()));
        Console.WriteLine("CanShowParamsWindow " + Format(service.CanShowParamsWindow()));
        Console.WriteLine("ReportTypeToShow " + Format(service.ReportTypeToShow));
        Console.WriteLine("RunReport:");
        Print(service.RunReport(NJpkRaport.JPK_VAT), "  ");
        string mode = args.Length > 1 ? args[1] : "";
        if (mode == "configure")
        {
            service.Configure();
            // The first open form is taken as the window Configure opened, so no other form should
            // be open at this point.
            Form window = Application.OpenForms.Cast<Form>().FirstOrDefault();
            Console.WriteLine("ExportWindow " + Format(window?.Text));
            if (window != null)
            {
                // The close is scheduled before Application.Run blocks on the window.
                CloseWindowsLater();
                Application.Run(window);
                Console.WriteLine("ExportWindow closed");
            }
        }
        // The params window is shown only when the service reports it can be shown.
        if (mode == "params" && service.CanShowParamsWindow())
        {
            CloseWindowsLater();
            ((JpkService)service).ShowParamsWindow();
            // The outcome is read from the ExportManager singleton after the window has returned.
            Console.WriteLine("ParamsWindow " + Format(ExportManager.Instance.ParamsWindowResult));
        }
        service.Uninitialize();
    }

    /// <summary>jpk-repository [DATABASE]: a database is open when its path exists.</summary>
    private static void JpkRepositoryCommand(string[] args)
    {
        // Without an argument, a null database is passed. A null repository prints "(null)"-style
        // output through Format and is not printed further.
        CBtbaseRepository repository = JpkBtbaseRepository.CreateJpkBtbaseRepository(args.Length > 0 ? new CXBtbase(args[0]) : null);
        Console.WriteLine("Repository " + Format(repository?.GetType().Name));
        if (repository != null)
        {
            Print(repository);
        }
    }

    /// <summary>
    /// jpk-send-screen FOLDER: lists the folder's JPK files, adds JPK_added.xml to it, refreshes,
    /// lists again and removes the added file (a missing FOLDER lists nothing).
    /// </summary>
    private static void JpkSendScreenCommand(string[] args)
    {
        // The native service is built in a 20-byte block from a settings object with JpkFolder set
        // to the folder and a new client context.
        JpkReportService* service = Module1.JpkReportService_JpkReportService((JpkReportService*)Module1.@new(20), new JpkSettingsService { JpkFolder = args[0] }, new ClientContext());
        Console.WriteLine("JpkReportServiceIsAvailable " + Module1.JpkReportServiceIsAvailable(service));
        SendJpkViewModel model = Module1.GetSendJpkViewModel(service);
        Console.WriteLine("Files " + string.Join(", ", model.Files));
        // ReferenceEquals against a second call shows whether the service keeps one view model;
        // the next line checks the same for the file repository.
        Console.WriteLine("SameViewModel " + Format(ReferenceEquals(model, Module1.GetSendJpkViewModel(service))));
        Console.WriteLine("SameFileRepository " + Format(ReferenceEquals(Module1.GetJpkFileRepository(service), Module1.GetJpkFileRepository(service))));
        // For a missing folder, nothing is written; only the first listing and the two identity
        // checks are printed.
        if (!Directory.Exists(args[0]))
        {
            return;
        }
        string added = Path.Combine(args[0], "JPK_added.xml");
        File.WriteAllText(added, "<JPK/>");
        Console.WriteLine("Added " + Path.GetFileName(added));
        // The refresh is followed by a listing of the same model instance fetched earlier, so the
        // second Files line shows whether the refresh updated that instance in place.
        Module1.RefreshSendJpkViewModel(service);
        Console.WriteLine("Files " + string.Join(", ", model.Files));
        // The added file is removed only when everything before it succeeded.
        File.Delete(added);
    }
}
