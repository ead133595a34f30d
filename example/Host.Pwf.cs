// Host commands of the document exchange (PWF): records, repositories, file service, service state.
using System;
using System.Linq;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;

internal static unsafe partial class Host
{
    /// <summary>
    /// Registration happens when the static field initialises.
    /// </summary>
    private static readonly bool pwfCommands = Register("pwf-record", PwfRecordCommand) && Register("pwf-repository", PwfRepositoryCommand)
        && Register("pwf-file-service", PwfFileServiceCommand) && Register("pwf-service", PwfServiceCommand);

    /// <summary>pwf-record config|file|task FIELD... [--update FIELD...]: the fields after --update make the record iyc applies.</summary>
    private static void PwfRecordCommand(string[] args)
    {
        // The fields between the kind and --update build the main record, and those after --update
        // build the update. For "config 0:i=1 --update 0:i=2", split is 2, so the record gets
        // ["0:i=1"] and the update gets ["0:i=2"]. Without --update, every field after the kind
        // goes to the record.
        int split = Array.IndexOf(args, "--update");
        byte* record = Record(args.Skip(1).Take((split < 0 ? args.Length : split) - 1));
        // With no --update, update stays null and each branch skips iyc.
        byte* update = split < 0 ? null : Record(args.Skip(split + 1));
        // The kind chooses both the native struct type and the call that builds the managed
        // record; iyc is called through a different overload in each branch.
        switch (args[0])
        {
        case "config":
            PwfConfigRecord config = Module1.iyb((SPwfConfig*)record);
            if (update != null) Module1.iyc((SPwfConfig*)update, config);
            Print(config);
            break;
        case "file":
            SdFileRecord file = Module1.iyd((SPwfFile*)record);
            if (update != null) Module1.iyc((SPwfFile*)update, file);
            Print(file);
            break;
        case "task":
            PwfTaskRecord task = Module1.iye((SPwfTask*)record);
            if (update != null) Module1.iyc((SPwfTask*)update, task);
            Print(task);
            break;
        default:
            // An unknown kind throws only after both records have been built.
            throw new ArgumentException("record kind: config, file or task");
        }
    }

    /// <summary>pwf-repository [DATABASE]: the host's database object holds the path of its open database at +0.</summary>
    private static void PwfRepositoryCommand(string[] args)
    {
        // The path becomes a string field at offset 0. With no argument, Take(1) yields nothing,
        // so the record gets no fields.
        Module1.CXBtbase* database = (Module1.CXBtbase*)Record(args.Take(1).Select(path => "0:s=" + path));
        Module1.CBtbaseRepository* config = Module1.CreatePwfConfigBtbaseRepository(database);
        Module1.CBtbaseRepository* files = Module1.CreatePwfFileBtbaseRepository(database);
        // Both repositories come from the same database object. Each may be null, and PrintPwfItem
        // then prints "(null)".
        PrintPwfItem("ConfigRepository", config == null ? null : Module1.iqt((PwfConfigBtbaseRepository*)config));
        PrintPwfItem("SdFileRepository", files == null ? null : Module1.GetPwfFileSdFileRepository((PwfFileBtbaseRepository*)files));
    }

    /// <summary>pwf-file-service FOLDER [test]: test turns on the host's synchronisation test setting.</summary>
    private static void PwfFileServiceCommand(string[] args)
    {
        // The test setting is 1 only when the second argument is exactly "test", and it is set
        // before the service is built.
        Module1.PwfSynchronizationTestSetting = args.Length > 1 && args[1] == "test" ? 1 : 0;
        // The control object is an 8-byte block. The int at +0 is printed as its refresh count,
        // and the int at +4 is printed by PwfServiceCommand as its connection changes.
        Module1.PwfControlObject = (CPwfControlObj*)Module1.@new(8u);
        PwfService* service = Module1.PwfService_PwfService((PwfService*)Module1.@new(12u), new Pwf(args[0]));
        IPwfFileService* files = Module1.CreatePwfFileService((IPwfService*)service);
        // A zero at +4 of the file service means no document service, and the command stops before
        // querying it.
        if (*(int*)((byte*)files + 4) == 0)
        {
            Console.WriteLine("DocumentService (none)");
            return;
        }
        PrintPwfItem("DocumentService", Module1.ivh((aye*)((byte*)files + 4)));
        Console.WriteLine("FilesReadyToImportCount " + Format(Module1.iuv((PwfFileService*)files)));
        // iva is called between the count and the refresh read, so the printed refresh count
        // includes whatever iva did to the control object.
        Module1.iva();
        Console.WriteLine("PwfControlRefreshes " + Format(*(int*)Module1.PwfControlObject));
    }

    /// <summary>pwf-service [drive FOLDER] [login USER] [eds USER PASSWORD CERTIFICATE]</summary>
    private static void PwfServiceCommand(string[] args)
    {
        // option(name, index) returns the argument index places after name, or null when name is
        // absent. A name given last with nothing after it throws.
        Func<string, int, string> option = (name, index) => Array.IndexOf(args, name) < 0 ? null : args[Array.IndexOf(args, name) + index];
        Module1.PwfControlObject = (CPwfControlObj*)Module1.@new(8u);
        // Without "drive", the Pwf is built with a null folder.
        Pwf pwf = new Pwf(option("drive", 1));
        PwfService* service = Module1.PwfService_PwfService((PwfService*)Module1.@new(12u), pwf);
        if (option("login", 1) != null)
        {
            // A null DriveController skips the login silently.
            pwf.DriveController?.LogIn(option("login", 1));
        }
        if (option("eds", 1) != null)
        {
            // The three EDS values go into string fields at offsets 0, 4 and 8.
            Module1.jax(service, (SPwfEdsParams*)Record(new[] { "0:s=" + option("eds", 1), "4:s=" + option("eds", 2), "8:s=" + option("eds", 3) }));
        }
        // jay runs before the four state queries, so they report the state after it.
        Module1.jay(service);
        Console.WriteLine("Configured " + Format(Module1.jar(service)));
        Console.WriteLine("LoggedIn " + Format(Module1.jau(service)));
        Console.WriteLine("Initialised " + Format(Module1.jav(service)));
        Console.WriteLine("UseEDS " + Format(Module1.jaw(service)));
        PrintPwfItem("Pwf", Module1.izx(service));
        Console.WriteLine("PwfControlConnectionChanges " + Format(*(int*)((byte*)Module1.PwfControlObject + 4)));
    }

    /// <summary>
    /// An item is printed as its name with ":" followed by the item indented; a null item prints as
    /// its name with "(null)".
    /// </summary>
    private static void PrintPwfItem(string name, object item)
    {
        Console.WriteLine(name + (item == null ? " (null)" : ":"));
        if (item != null)
        {
            Print(item, "  ");
        }
    }
}
