// Stand-in for the C++/CLI runtime: the module load exceptions, the uninitializer that runs the
// module's exit handlers, _atexit_m, and the DllMain and startup state the native side keeps.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal class ModuleLoadException : Exception
{
    internal ModuleLoadException(string message) : base(message)
    {
    }

    internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

internal class ModuleLoadExceptionHandlerException : ModuleLoadException
{
    internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
        : base(message, innerException)
    {
        NestedException = nestedException;
    }

    internal Exception NestedException { get; }
}

/// <summary>Runs the handlers added to it, last added first, when the module is unloaded.</summary>
internal sealed class ModuleUninitializer
{
    internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
    private readonly List<EventHandler> handlers = new List<EventHandler>();

    private ModuleUninitializer()
    {
        AppDomain.CurrentDomain.DomainUnload += Uninitialize;
        AppDomain.CurrentDomain.ProcessExit += Uninitialize;
    }

    internal void AddHandler(EventHandler handler)
    {
        lock (handlers)
        {
            handlers.Add(handler);
        }
    }

    internal void Uninitialize(object sender, EventArgs e)
    {
        EventHandler[] run;
        lock (handlers)
        {
            run = handlers.ToArray();
            handlers.Clear();
        }
        for (int i = run.Length - 1; i >= 0; i--)
        {
            run[i](sender, e);
        }
    }
}

/// <summary>The gcroot slot that holds LanguageSupport's error message.</summary>
internal struct bnp { }

internal unsafe partial class Module1
{
    /// <summary>The DllMain reason being run: 0xFFFFFFFF outside DllMain.</summary>
    internal static uint __native_dllmain_reason = 0xFFFFFFFFu;

    /// <summary>0 before native startup, 1 while it runs, 2 once done.</summary>
    internal static int __native_startup_state;

    /// <summary>Registers a function to run when the module is unloaded, last registered first.</summary>
    internal static int _atexit_m(delegate*<void> function)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler((sender, e) => function());
        return 0;
    }

    /// <summary>True in the process's default application domain.</summary>
    internal static bool kiw()
    {
        return AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    /// <summary>True in any other application domain.</summary>
    internal static bool kix()
    {
        return !AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    /// <summary>Keeps the message that describes the failure of the startup step now running.</summary>
    internal static void kjz(bnp* root, string message)
    {
        if (*(int*)root == 0)
        {
            *(int*)root = (int)(IntPtr)GCHandle.Alloc(message);
        }
        else
        {
            GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
            handle.Target = message;
        }
    }

    /// <summary>Completes the process-wide native startup.</summary>
    internal static void kja()
    {
        __native_startup_state = 2;
    }
}
