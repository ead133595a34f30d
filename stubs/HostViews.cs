// Stand-in for the host's views and dialogs and the MFC parts under them: the Windows Forms
// control site with its events helper, the view base calls, the host's attach approval, its wait
// dialog, and its report tool with the report library's factory behind COM.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;

internal struct COleControlSite { }

public class CWinFormsEventsHelper
{
    public Control m_pControl;
}

internal unsafe partial class Module1
{
    // Control site block: +8 has focus, +12 validations seen, +236 the handlers' sink, +240 the
    // events helper's root.
    /// <summary>CWinFormsView's control creation: a site for the control at the view's +236.</summary>
    internal static void CreateWinFormsControlSite(CWinFormsView* view, Control control)
    {
        byte* site = (byte*)@new(244u);
        *(int*)(site + 240) = (int)(IntPtr)GCHandle.Alloc(new CWinFormsEventsHelper { m_pControl = control });
        CWinFormsControlSite* sink = (CWinFormsControlSite*)(site + 236);
        control.Enter += (sender, e) => Microsoft_VisualC_MFC_CWinFormsControlSite_Control_Enter(sink, sender, e);
        control.Validated += (sender, e) => Microsoft_VisualC_MFC_CWinFormsControlSite_OnControlValidated(sink, sender, e);
        *(int*)((nint)view + 236) = (int)site;
    }

    /// <summary>COleControlSite's focus notice: the site now holds the focus.</summary>
    internal static void klf(COleControlSite* site)
    {
        *(int*)((nint)site + 8) = 1;
    }

    /// <summary>CWinFormsControlSite's validation notice: the site counts it.</summary>
    internal static void klu(CWinFormsControlSite* site)
    {
        (*(int*)((nint)site + 12))++;
    }

    /// <summary>CWinFormsView::OnSize: the hosted control fills the new client size.</summary>
    internal static void ksl(CWinFormsView* view, uint nType, int cx, int cy)
    {
        Control control = GetWinFormsDefaultControl(view);
        if (control != null)
        {
            control.Size = new Size(cx, cy);
        }
    }

    internal static CView* hostActiveView;

    /// <summary>CView::OnActivateView: the host's frame records its active view.</summary>
    internal static void ksi(CWinFormsView* view, int bActivate, CView* pActivateView, CView* pDeactiveView)
    {
        hostActiveView = bActivate != 0 ? pActivateView : hostActiveView == pDeactiveView ? null : hostActiveView;
    }

    /// <summary>CCObjIdle's destructor: its embedded map (+104) and list (+132) are emptied.</summary>
    internal static void ksf(CCObjIdle* self)
    {
        CMapWordToOb_CMapWordToOb((CMapWordToOb*)((nint)self + 104), 0u);
        CPtrList_CPtrList((CPtrList*)((nint)self + 132), 0u);
    }

    /// <summary>The host's view manager: +0 nonzero while it lets objects attach their windows.</summary>
    internal static CCmdTarget* hostViewManager;

    internal static CCmdTarget* ksy()
    {
        if (hostViewManager == null)
        {
            hostViewManager = (CCmdTarget*)@new(4u);
            *(int*)hostViewManager = 1;
        }
        return hostViewManager;
    }

    internal static int ksz(CCmdTarget* manager, CViewControlObj* obj)
    {
        return *(int*)manager != 0 ? 1 : 0;
    }

    internal static Form hostWaitDialog;
    internal static int hostWaitDialogShows;
    internal static int hostWaitDialogHides;

    /// <summary>The host's wait dialog: shown (modeless) with the text.</summary>
    internal static void kva(sbyte* text)
    {
        if (hostWaitDialog == null)
        {
            hostWaitDialog = new Form { Width = 320, Height = 100, FormBorderStyle = FormBorderStyle.FixedDialog, ControlBox = false };
            hostWaitDialog.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
        hostWaitDialog.Text = hostWaitDialog.Controls[0].Text = new string(text);
        hostWaitDialog.Show();
        hostWaitDialog.Refresh();
        hostWaitDialogShows++;
    }

    internal static void kuz()
    {
        hostWaitDialog?.Hide();
        hostWaitDialogHides++;
    }

    /// <summary>The host's report tool; null while the host has none.</summary>
    internal static CDxReportTool* hostReportTool;

    internal static FmFactory hostFmFactory;

    internal static CDxReportTool* GetDxReportTool()
    {
        return hostReportTool;
    }

    /// <summary>The report library's factory as the host hands it out: a COM IUnknown.</summary>
    internal static void* GetFmFactory()
    {
        return (void*)Marshal.GetIUnknownForObject(hostFmFactory ??= new FmFactory());
    }

    /// <summary>The factory interface seen as its IUnknown (the same pointer).</summary>
    internal static void* kno(void* factory)
    {
        return factory;
    }
}
