// Stand-in for the host application's document-exchange side: its PWF control object, the
// synchronisation test setting, the activity check, the base repository's destructor, and
// Win32 PostMessageA.
using System;
using System.Reflection;
using System.Windows.Forms;

/// <summary>The host's PWF control: +0 refresh requests, +4 connection state notices.</summary>
internal struct CPwfControlObj { }

internal enum eFunActivityType { SageDriveExtended }

internal unsafe partial class Module1
{
    /// <summary>The host's open PWF control (null when its view is closed).</summary>
    internal static CPwfControlObj* PwfControlObject;

    /// <summary>The host's synchronisation test setting (nonzero: on).</summary>
    internal static int PwfSynchronizationTestSetting;

    internal static CPwfControlObj* GetPwfControlObject()
    {
        return PwfControlObject;
    }

    internal static void ktk(CPwfControlObj* self)
    {
        (*(int*)self)++;
    }

    internal static void ktq(CPwfControlObj* self)
    {
        (*(int*)((byte*)self + 4))++;
    }

    internal static int SynchronizacjaPwfTest()
    {
        return PwfSynchronizationTestSetting;
    }

    /// <summary>The licence activity check stays closed: nothing is active.</summary>
    internal static int ktl(eFunActivityType type)
    {
        return 0;
    }

    /// <summary>The host's base repository lets go of its database (+4).</summary>
    internal static void kqf(CBtbaseRepository* self)
    {
        *(int*)((byte*)self + 4) = 0;
    }

    /// <summary>Queues the message to the window's procedure; 0 when there is no such window.</summary>
    internal static int PostMessageA(int hWnd, uint message, uint wParam, int lParam)
    {
        Control control = Control.FromHandle(new IntPtr(hWnd));
        if (control == null)
        {
            return 0;
        }
        Message posted = Message.Create(control.Handle, (int)message, new IntPtr(wParam), new IntPtr(lParam));
        MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
        control.BeginInvoke(new Action(() => wndProc.Invoke(control, new object[] { posted })));
        return 1;
    }
}
