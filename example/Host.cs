// The host stand-in: plays the accounting application that loads the library. It builds what the
// host would hold from the command line, calls the library's entry points and prints the result.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

internal static unsafe partial class Host
{
    /// <summary>
    /// Register creates the dictionary on first use, so it stays null until then; Main reads it
    /// without a null check, so at least one Register call must run before Main.
    /// </summary>
    private static Dictionary<string, Action<string[]>> commands;

    /// <summary>
    /// Indexer assignment lets a later registration under the same name replace the earlier one;
    /// the result is always true.
    /// </summary>
    private static bool Register(string name, Action<string[]> run)
    {
        (commands ??= new Dictionary<string, Action<string[]>>())[name] = run;
        return true;
    }

    internal static int Main(string[] args)
    {
        Action<string[]> run;
        // With no arguments or an unknown command, the usage line lists the registered names in
        // sorted order and the exit code is 2.
        if (args.Length == 0 || !commands.TryGetValue(args[0], out run))
        {
            Console.WriteLine("usage: Host.exe COMMAND ARGS...; commands: " + string.Join(", ", commands.Keys.OrderBy(k => k)));
            return 2;
        }
        // The handler receives the arguments after the command name. Any exception it throws
        // propagates out of Main; otherwise the exit code is 0.
        run(args.Skip(1).ToArray());
        return 0;
    }

    /// <summary>
    /// Builds a native record from OFFSET:TYPE=VALUE pairs: s CString, d FF_DATE (yyyy-MM-dd),
    /// f double, i int, h 16-bit, g GUID. Fields not given are zero.
    /// </summary>
    internal static byte* Record(IEnumerable<string> fields, uint size = 1024)
    {
        // Each field must hold ':' before '=', or the Substring calls throw. Its offset plus the
        // width of its type must lie within size. For example, "8:f=12.5" gives colon 1 and equals
        // 3, so the double 12.5 is written at record+8.
        byte* record = (byte*)Module1.@new(size);
        foreach (string field in fields)
        {
            int colon = field.IndexOf(':');
            int equals = field.IndexOf('=');
            int offset = int.Parse(field.Substring(0, colon), CultureInfo.InvariantCulture);
            string type = field.Substring(colon + 1, equals - colon - 1);
            string value = field.Substring(equals + 1);
            byte* at = record + offset;
            switch (type)
            {
            case "s":
                *(int*)at = Module1.NewCStringText(value);
                break;
            case "d":
                DateTime date = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                // The FF_DATE is constructed in place from the parsed year, month and day.
                Module1.FF_DATE_Ctor((FF_DATE*)at, date.Year, date.Month, date.Day);
                break;
            case "f":
                *(double*)at = double.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "i":
                *(int*)at = int.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "h":
                *(short*)at = short.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "g":
                // The 16 bytes are copied in Guid.ToByteArray order, in which the first three
                // groups are little-endian.
                byte[] bytes = Guid.Parse(value).ToByteArray();
                for (int i = 0; i < 16; i++)
                {
                    at[i] = bytes[i];
                }
                break;
            default:
                throw new ArgumentException("unknown field type " + type);
            }
        }
        return record;
    }

    /// <summary>Prints every public property of an object, nested objects indented.</summary>
    internal static void Print(object value, string indent = "")
    {
        if (value == null)
        {
            Console.WriteLine(indent + "(null)");
            return;
        }
        foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Indexed properties are skipped because GetValue without index arguments would throw
            // on them.
            if (property.GetIndexParameters().Length != 0)
            {
                continue;
            }
            object item = property.GetValue(value, null);
            // A plain value prints on one line. A collection prints one indented line per plain
            // element and recurses into the others. Any other object recurses under its property
            // name.
            if (IsPlain(item))
            {
                Console.WriteLine(indent + property.Name + " " + Format(item));
            }
            else if (item is IEnumerable list)
            {
                Console.WriteLine(indent + property.Name + ":");
                foreach (object element in list)
                {
                    if (IsPlain(element)) Console.WriteLine(indent + "  " + Format(element));
                    else Print(element, indent + "  ");
                }
            }
            else
            {
                Console.WriteLine(indent + property.Name + ":");
                Print(item, indent + "  ");
            }
        }
    }

    private static bool IsPlain(object item)
    {
        // Only non-enumerable types whose namespace starts with "Sage", and enumerables other than
        // string, count as not plain, so only those are expanded. A string is checked before
        // IEnumerable, so it is never walked character by character.
        return item == null || item is string || item.GetType().IsPrimitive || item.GetType().IsEnum
            || item is decimal || item is DateTime || item is Guid || !item.GetType().Namespace.StartsWith("Sage", StringComparison.Ordinal) && !(item is IEnumerable);
    }

    internal static string Format(object item)
    {
        switch (item)
        {
        case null:
            return "(null)";
        case DateTime date:
            // A value at midnight prints as the date alone; any other time adds HH:mm:ss.
            return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        case decimal amount:
            // The format "0.00####" keeps 2 to 6 decimals: 12.5 gives "12.50" and 1.2345678 gives
            // "1.234568".
            return amount.ToString("0.00####", CultureInfo.InvariantCulture);
        case double number:
            return number.ToString("0.00####", CultureInfo.InvariantCulture);
        // The double and decimal cases must come before this one, since both types are
        // IFormattable. Everything else formattable, ints and enums included, uses the invariant
        // culture.
        case IFormattable formattable:
            return formattable.ToString(null, CultureInfo.InvariantCulture);
        default:
            return item.ToString();
        }
    }

    /// <summary>
    /// Windows stay open until the user closes them; with HOST_CLOSE_AFTER=MS set, every open
    /// window is closed after that many milliseconds, so a run can end by itself.
    /// </summary>
    internal static void CloseWindowsLater()
    {
        int delay;
        // If the variable is unset or not an integer, nothing is scheduled.
        if (!int.TryParse(Environment.GetEnvironmentVariable("HOST_CLOSE_AFTER"), out delay))
        {
            return;
        }
        // Timer.Interval must be positive, so a delay of zero or less becomes 1 ms. A Windows
        // Forms timer ticks only while this thread's message loop runs.
        Timer timer = new Timer { Interval = Math.Max(delay, 1) };
        timer.Tick += (sender, e) =>
        {
            // The timer is stopped first so the close happens once.
            timer.Stop();
            // The open forms are copied with ToList because closing a form removes it from
            // OpenForms while the loop is still enumerating.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
            // This ends the message loop on the current thread, so the run can finish even if a
            // form stays open.
            Application.ExitThread();
        };
        timer.Start();
    }
}
