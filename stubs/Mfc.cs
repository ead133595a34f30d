// Stand-in for the MFC parts the module calls: runtime classes and message maps, AfxClassInit,
// the string manager, the Afx exceptions, CSingleLock over a sync object, and CMap's operator[].
// Also the runtime classes of the host's and MFC's base classes (CControlObject, CCObjIdle,
// CWinFormsView).
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal struct CSyncObject { }
internal struct CSingleLock { }

internal unsafe partial class Module1
{
    private static int firstRegisteredClass;
    private static int stringManager;
    private static int controlObjectClass;
    private static int objIdleClass;
    private static int winFormsViewClass;

    /// <summary>A runtime class block made once: +0 class name, +4 base class, +8 next registered.</summary>
    private static CRuntimeClass* RuntimeClass(ref int slot, string name, CRuntimeClass* baseClass)
    {
        if (slot == 0)
        {
            int* block = (int*)@new(12u);
            block[0] = NewCStringText(name);
            block[1] = (int)baseClass;
            slot = (int)block;
        }
        return (CRuntimeClass*)slot;
    }

    /// <summary>A message map block made once: +0 base map, +4 entries (only the end marker).</summary>
    private static AFX_MSGMAP* MessageMap(ref int slot, AFX_MSGMAP* baseMap)
    {
        if (slot == 0)
        {
            int* block = (int*)@new(32u);
            block[0] = (int)baseMap;
            block[1] = (int)(block + 2);
            slot = (int)block;
        }
        return (AFX_MSGMAP*)slot;
    }

    /// <summary>Frees a block made by RuntimeClass or MessageMap (and a class's name).</summary>
    private static void ReleaseStaticBlock(ref int slot, bool runtimeClass)
    {
        if (slot != 0 && runtimeClass)
        {
            delete((void*)*(int*)slot);
        }
        delete((void*)slot);
        slot = 0;
    }

    /// <summary>Adds the class to the module's list of registered classes.</summary>
    internal static void AfxClassInit(CRuntimeClass* newClass)
    {
        *(int*)((nint)newClass + 8) = firstRegisteredClass;
        firstRegisteredClass = (int)newClass;
    }

    internal static ATL.IAtlStringMgr* AfxGetStringManager()
    {
        if (stringManager == 0)
        {
            stringManager = (int)@new(4u);
        }
        return (ATL.IAtlStringMgr*)stringManager;
    }

    internal static void AfxThrowInvalidArgException()
    {
        throw new ArgumentException("Invalid argument.");
    }

    internal static void AfxThrowMemoryException()
    {
        throw new OutOfMemoryException();
    }

    internal static void AfxThrowOleException(int sc)
    {
        throw new COMException("OLE error 0x" + sc.ToString("X8"), sc);
    }

    /// <summary>A sync object: +4 holds the handle of the managed object locked on.</summary>
    private static CSyncObject* NewSyncObject()
    {
        int* block = (int*)@new(8u);
        block[1] = (int)(IntPtr)GCHandle.Alloc(new object());
        return (CSyncObject*)block;
    }

    private static void ReleaseSyncObject(CSyncObject* syncObject)
    {
        ((GCHandle)new IntPtr(*(int*)((nint)syncObject + 4))).Free();
        delete(syncObject);
    }

    /// <summary>CSingleLock(object, initialLock): +0 object, +4 unused, +8 acquired.</summary>
    internal static CSingleLock* kpt(CSingleLock* singleLock, CSyncObject* syncObject, int initialLock)
    {
        *(int*)singleLock = (int)syncObject;
        *(int*)((nint)singleLock + 4) = 0;
        *(int*)((nint)singleLock + 8) = 0;
        if (initialLock != 0)
        {
            Monitor.Enter(((GCHandle)new IntPtr(*(int*)((nint)syncObject + 4))).Target);
            *(int*)((nint)singleLock + 8) = 1;
        }
        return singleLock;
    }

    /// <summary>~CSingleLock: unlocks when it holds the lock.</summary>
    internal static void kpu(CSingleLock* singleLock)
    {
        if (*(int*)((nint)singleLock + 8) != 0)
        {
            Monitor.Exit(((GCHandle)new IntPtr(*(int*)(*(int*)singleLock + 4))).Target);
            *(int*)((nint)singleLock + 8) = 0;
        }
    }

    /// <summary>
    /// CMap&lt;CString, CString&gt;::operator[]: the value of the key, added empty when missing.
    /// Map: +4 bucket table, +8 table size (17 when 0), +12 count. Entry: next, hash, key, value.
    /// </summary>
    internal static ATL.cf* fxt(vx* self, ATL.cf* key)
    {
        byte* map = (byte*)self;
        uint hash = fsd(key);
        if (*(int*)(map + 4) == 0)
        {
            if (*(int*)(map + 8) == 0)
            {
                *(int*)(map + 8) = 17;
            }
            *(int*)(map + 4) = (int)@new(*(uint*)(map + 8) * 4u);
        }
        int* bucket = (int*)*(int*)(map + 4) + hash % *(uint*)(map + 8);
        for (byte* entry = (byte*)*bucket; entry != null; entry = (byte*)*(int*)entry)
        {
            if (*(uint*)(entry + 4) == hash && kma((ATL.cf*)(entry + 8), kks((ATL.fq*)key)) == 0)
            {
                return (ATL.cf*)(entry + 12);
            }
        }
        byte* added = (byte*)@new(16u);
        *(int*)added = *bucket;
        *(uint*)(added + 4) = hash;
        kkt((ATL.cf*)(added + 8), key);
        kkt((ATL.cf*)(added + 12));
        *bucket = (int)added;
        *(int*)(map + 12) += 1;
        return (ATL.cf*)(added + 12);
    }

    /// <summary>The host's CControlObject class.</summary>
    internal static CRuntimeClass* knr()
    {
        return RuntimeClass(ref controlObjectClass, "CControlObject", null);
    }

    /// <summary>The host's CCObjIdle class.</summary>
    internal static CRuntimeClass* krv()
    {
        return RuntimeClass(ref objIdleClass, "CCObjIdle", knr());
    }

    /// <summary>MFC's CWinFormsView class.</summary>
    internal static CRuntimeClass* ksg()
    {
        return RuntimeClass(ref winFormsViewClass, "CWinFormsView", null);
    }
}
