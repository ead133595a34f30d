internal unsafe partial class Module1
{
    // The module's state, kept by its native startup and shutdown code.
    internal static int fbu;
    internal static int fbx;
    internal static bool fbz;
    internal static int fcc;
    internal static int fce;
    internal static int fch;
    internal static int fck;
    internal static bool fcm;
    internal static bool fcn;
    internal static bool fco;
    internal static int fdv;

    private static CSyncObject* moduleSyncObject;
    private static int mxWinFormsObjClass;
    private static int mxWinFormsObjMap;
    private static int chartListViewObjMap;
    private static int taxReportFileListMap;
    private static int pwfConfigMap;
    private static int dxReportPreviewMap;

    /// <summary>The module's sync object that its static lock is built over.</summary>
    internal static CSyncObject* jsp()
    {
        if (moduleSyncObject == null)
        {
            moduleSyncObject = NewSyncObject();
        }
        return moduleSyncObject;
    }

    internal static CRuntimeClass* ihb()
    {
        return RuntimeClass(ref mxWinFormsObjClass, "CMxWinFormsObj", krv());
    }

    internal static AFX_MSGMAP* ihf()
    {
        return MessageMap(ref mxWinFormsObjMap, null);
    }

    internal static AFX_MSGMAP* foy()
    {
        return MessageMap(ref chartListViewObjMap, ihf());
    }

    internal static AFX_MSGMAP* jxb()
    {
        return MessageMap(ref taxReportFileListMap, ihf());
    }

    internal static AFX_MSGMAP* iov()
    {
        return MessageMap(ref pwfConfigMap, ihf());
    }

    internal static AFX_MSGMAP* ijy()
    {
        return MessageMap(ref dxReportPreviewMap, ihf());
    }

    // The static-cleanup targets passed to _atexit_m, run when the module unloads. Where a unit's
    // static is its class's runtime class or message map, or the lock's sync object, the target
    // releases that block; the other units' static is ATL's, whose constructor does nothing
    // (CAtlReleaseManagedClassFactories_ctor), and fgd releases the string manager ATL shares.
    internal static void fgd()
    {
        if (stringManager != 0)
        {
            delete((void*)stringManager);
            stringManager = 0;
        }
    }

    internal static void fod() => ReleaseStaticBlock(ref chartListViewObjMap, false);

    internal static void gyp()
    {
        ReleaseStaticBlock(ref mxWinFormsObjClass, true);
        ReleaseStaticBlock(ref mxWinFormsObjMap, false);
    }

    internal static void ijq() => ReleaseStaticBlock(ref dxReportPreviewMap, false);

    internal static void iol() => ReleaseStaticBlock(ref pwfConfigMap, false);

    internal static void jvw() => ReleaseStaticBlock(ref taxReportFileListMap, false);

    internal static void jrj()
    {
        if (moduleSyncObject != null)
        {
            ReleaseSyncObject(moduleSyncObject);
            moduleSyncObject = null;
        }
    }

    internal static void frb() => fgd();
    internal static void fzr() => fgd();
    internal static void gaz() => fgd();
    internal static void gkp() => fgd();
    internal static void gme() => fgd();
    internal static void gnm() => fgd();
    internal static void gpc() => fgd();
    internal static void gqk() => fgd();
    internal static void guw() => fgd();
    internal static void gxh() => fgd();
    internal static void ilr() => fgd();
    internal static void ina() => fgd();
    internal static void iqi() => fgd();
    internal static void isn() => fgd();
    internal static void ity() => fgd();
    internal static void ixx() => fgd();
    internal static void izo() => fgd();
    internal static void jtb() => fgd();
    internal static void juo() => fgd();
    internal static void kbe() => fgd();
    internal static void kcu() => fgd();
    internal static void kfh() => fgd();
    internal static void kgq() => fgd();
    internal static void kih() => fgd();
}
