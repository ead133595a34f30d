using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs one host stand-in command as the README does and returns what it printed.</summary>
internal static class HostRun
{
    internal static string Run(params string[] args)
    {
        TextWriter saved = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Host.Main(args);
        }
        finally
        {
            Console.SetOut(saved);
        }
        return output.ToString().Replace("\r\n", "\n");
    }
}
