/*
 * Provides low-level helpers that read and write raw 32-bit fields of native structures. These
 * include position objects that hold one address, headers whose offset 0 points to a head node and
 * whose offset 4 holds an unsigned value, and nodes with pointer slots at offsets 0, 4 and 8, byte
 * fields at 12 and 13, and a value from offset 16. Allocators such as gfr reserve 24 bytes per
 * node, guarded copy helpers such as ggr and ghe fill slots, and delete releases memory. GCHandle
 * slots carry managed objects through native memory: gns stores a dictionary handle, gnu reads it
 * and gnt frees it, so they must run in that order. The rest compares GUIDs byte by byte,
 * registers exit callbacks and derives MD5-based codes from text and today's date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

internal partial class Module1
{
    /// <summary>
    /// Reads the first 32 bits at self as a GCHandle value and returns its Target cast to
    /// AccountanciesComponent.AccountanciesUserService. The slot must hold a handle that is still
    /// allocated, since converting a zero value to GCHandle throws, and a Target of another type
    /// makes the cast throw InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe AccountanciesComponent.AccountanciesUserService gcj(yy* self)
    {
        IntPtr ptr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)ptr;
        return (AccountanciesComponent.AccountanciesUserService) handle.Target;
    }

    /// <summary>
    /// Runs exactly the same steps as gcj, so either can read the same slot.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe AccountanciesComponent.AccountanciesUserService gck(yy* self)
    {
        IntPtr ptr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)ptr;
        return (AccountanciesComponent.AccountanciesUserService) handle.Target;
    }

    /// <summary>
    /// Copies the 32-bit address at offset 0 of self into result and returns result, leaving self
    /// unchanged.
    /// </summary>
    internal static unsafe std.yv* gcl(std.xn* self, std.yv* result)
    {
        *(int *)result = *(int *)self;
        return result;
    }

    /// <summary>
    /// Does the same as gcl but reads the value at offset 4 of self instead of offset 0.
    /// </summary>
    internal static unsafe std.yv* gcm(std.xn* self, std.yv* result)
    {
        *(int *)result = *(int *)((IntPtr)self + 4);
        return result;
    }

    /// <summary>
    /// Reinterprets the stored 32-bit value as an SAccCompany pointer with no check, so a zero slot
    /// yields a null pointer.
    /// </summary>
    internal static unsafe SAccCompany* gcn(std.yv* self)
    {
        return (SAccCompany *)*(int *)self;
    }

    /// <summary>
    /// Compares the two stored addresses and returns true when they differ; gcs is its exact
    /// negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gcp(std.yw* self, std.yw* _Right)
    {
        return *(int *)self != *(int *)_Right;
    }

    /// <summary>
    /// Stores the address of _Parg in self; _Pvector is never read.
    /// </summary>
    internal static unsafe std.yv* gcq(std.yv* self, SAccCompany* _Parg, std._Container_base0* _Pvector)
    {
        *(int *)self = (int)_Parg;
        return self;
    }

    internal static unsafe SAccCompany* gcr(std.yv* self)
    {
        return (SAccCompany *)*(int *)self;
    }

    /// <summary>
    /// Moves the stored address forward by 16 bytes in place, so 4096 becomes 4112, and returns
    /// self so calls can be chained; gcw does the same for std.yw.
    /// </summary>
    internal static unsafe std.yv* gco(std.yv* self)
    {
        *(int *)self = *(int *)self + 16;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gcs(std.yw* self, std.yw* _Right)
    {
        return *(int *)self == *(int *)_Right;
    }

    /// <summary>
    /// Returns its argument unchanged; gdf does the same.
    /// </summary>
    internal static unsafe SAccCompany* gct(SAccCompany* _Val)
    {
        return _Val;
    }

    internal static unsafe std.yw* gcu(std.yw* self, SAccCompany* _Parg, std._Container_base0* _Pvector)
    {
        *(int *)self = (int)_Parg;
        return self;
    }

    internal static unsafe SAccCompany* gcv(std.yw* self)
    {
        return (SAccCompany *)*(int *)self;
    }

    internal static unsafe std.yw* gcw(std.yw* self)
    {
        *(int *)self = *(int *)self + 16;
        return self;
    }

    /// <summary>
    /// Does nothing, so nothing is copied from other into self.
    /// </summary>
    internal static unsafe void gcx(std.yw* self, std.yw* other)
    {
        // empty
    }

    /// <summary>
    /// Writes *_Val1 to offset 0 and *_Val2 to offset 4, forming an 8-byte pair. The uint goes
    /// through an int cast, so its bits are stored unchanged; the fourth argument is ignored.
    /// </summary>
    internal static unsafe std.za* gdb(std.za* self, uint* _Val1, int* _Val2, void** unused)
    {
        *(int *)self = *(int *)_Val1;
        *(int *)((IntPtr)self + 4) = *_Val2;
        return self;
    }

    internal static unsafe SAccCompany* gdf(SAccCompany* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns the address 16 bytes past the node start, where the node's value begins; gdk, gep,
    /// gfi and grm use the same offset.
    /// </summary>
    internal static unsafe std.zg* gdj(std.zh* _Pnode)
    {
        return (std.zg *)((IntPtr)_Pnode + 16);
    }

    internal static unsafe std.zj* gdk(std.zk* _Pnode)
    {
        return (std.zj *)((IntPtr)_Pnode + 16);
    }

    /// <summary>
    /// Returns its argument unchanged, as do gdo, gdp, gdt and gdu for their pointer types.
    /// </summary>
    internal static unsafe uint* gdn(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* gdo(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.za* gdp(std.za* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ATL.cf* gdt(ATL.cf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.yx* gdu(std.yx* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeros the first 32-bit field of self and ignores the uint argument; gdz, gea, geb, gec and
    /// ged do the same for their types.
    /// </summary>
    internal static unsafe void gdy(std.zn* self, uint unused)
    {
        *(int *)self = 0;
    }

    internal static unsafe void gdz(std.zo* self, uint unused)
    {
        *(int *)self = 0;
    }

    internal static unsafe void gea(std.zp* self, uint unused)
    {
        *(int *)self = 0;
    }

    internal static unsafe void geb(std.zq* self, uint unused)
    {
        *(int *)self = 0;
    }

    internal static unsafe void gec(std.zr* self, uint unused)
    {
        *(int *)self = 0;
    }

    internal static unsafe void ged(std.zs* self, uint unused)
    {
        *(int *)self = 0;
    }

    /// <summary>
    /// Frees _Pnode with delete; self plays no part, so nothing in the container is unlinked here.
    /// </summary>
    internal static unsafe void gef(std.zm* self, std.zh* _Pnode)
    {
        delete(_Pnode);
    }

    /// <summary>
    /// Returns result untouched; self is not read.
    /// </summary>
    internal static unsafe std.zu* geg(std.zt* self, std.zu* result)
    {
        return result;
    }

    /// <summary>
    /// Returns the address of the byte at offset 12 of the node, and gei returns offset 13.
    /// Together with the pointer slots at 0, 4 and 8 and the value at 16, these offsets must fit
    /// within the 24 bytes that gfr allocates per node.
    /// </summary>
    internal static unsafe sbyte* geh(std.zh* _Pnode)
    {
        return (sbyte *)((IntPtr)_Pnode + 12);
    }

    internal static unsafe sbyte* gei(std.zh* _Pnode)
    {
        return (sbyte *)((IntPtr)_Pnode + 13);
    }

    /// <summary>
    /// Returns the node's own address as its pointer slot at offset 0; gek gives the slot at offset
    /// 8 and gft the slot at offset 4.
    /// </summary>
    internal static unsafe std.zh** gej(std.zh* _Pnode)
    {
        return (std.zh **)_Pnode;
    }

    internal static unsafe std.zh** gek(std.zh* _Pnode)
    {
        return (std.zh **)((IntPtr)_Pnode + 8);
    }

    internal static unsafe void gem(std.zb* self, std.zk* _Newnode)
    {
        delete(_Newnode);
    }

    /// <summary>
    /// Follows the head-node pointer stored at offset 0 of self and returns the address of that
    /// node's slot at offset 4. gfu gives the slot at offset 0 and ghr the slot at offset 8 of the
    /// same head node.
    /// </summary>
    internal static unsafe std.zk** gen(std.zb* self)
    {
        return (std.zk **)((byte *)*(int *)self + 4);
    }

    /// <summary>
    /// Treats the first 32 bits of the value as its unsigned key; gep reaches the same key from a
    /// node by stepping 16 bytes.
    /// </summary>
    internal static unsafe uint* geo(std.zb* self, std.zj* _Val)
    {
        return (uint *)_Val;
    }

    internal static unsafe uint* gep(std.zb* self, std.zk* _Pnode)
    {
        return (uint *)((IntPtr)_Pnode + 16);
    }

    /// <summary>
    /// Orders keys by unsigned comparison: 5 and 7 give true, 7 and 5 give false, and equal keys
    /// give false in both directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool geq(std.zv* self, uint* _Left, uint* _Right)
    {
        return *_Left < *_Right;
    }

    internal static unsafe std.zv* ger(std.zw* self, std.zv* result)
    {
        return result;
    }

    /// <summary>
    /// Frees _Pnode with delete and ignores self, like gef and gem.
    /// </summary>
    internal static unsafe void geu(std.zl* self, std.zk* _Pnode)
    {
        delete(_Pnode);
    }

    internal static unsafe std.zy* gev(std.zx* self, std.zy* result)
    {
        return result;
    }

    /// <summary>
    /// Returns the byte fields at offsets 12 and 13 of a std.zk node, matching the std.zh layout
    /// used by geh and gei.
    /// </summary>
    internal static unsafe sbyte* gew(std.zk* _Pnode)
    {
        return (sbyte *)((IntPtr)_Pnode + 12);
    }

    internal static unsafe sbyte* gex(std.zk* _Pnode)
    {
        return (sbyte *)((IntPtr)_Pnode + 13);
    }

    internal static unsafe std.zk** gey(std.zk* _Pnode)
    {
        return (std.zk **)_Pnode;
    }

    internal static unsafe std.zk** gez(std.zk* _Pnode)
    {
        return (std.zk **)((IntPtr)_Pnode + 8);
    }

    /// <summary>
    /// Stores _Pnode as the position held in self; _Plist is never read. gfl, gfz, ggc, ggk and ggm
    /// follow the same pattern.
    /// </summary>
    internal static unsafe std.zn* gfa(std.zn* self, std.zk* _Pnode, std.zi* _Plist)
    {
        *(int *)self = (int)_Pnode;
        return self;
    }

    /// <summary>
    /// Advances the position by handing the same memory to ggl as a std.zr, then returns self; gga
    /// does the same, while gfm and ggd use ggn.
    /// </summary>
    internal static unsafe std.zn* gfb(std.zn* self)
    {
        ggl((std.zr *)self);
        return self;
    }

    /// <summary>
    /// Returns true when both positions hold the same node address.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gfc(std.zp* self, std.zp* _Right)
    {
        return *(int *)self == *(int *)_Right;
    }

    /// <summary>
    /// Reads the node address stored in the position back out.
    /// </summary>
    internal static unsafe std.zk* gfd(std.zr* self)
    {
        return (std.zk *)*(int *)self;
    }

    /// <summary>
    /// Returns the address of the slot at offset 4 of the head node, like gen does for std.zb.
    /// </summary>
    internal static unsafe std.zh** gfg(std.zd* self)
    {
        return (std.zh **)((byte *)*(int *)self + 4);
    }

    internal static unsafe ATL.cf* gfh(std.zd* self, std.zg* _Val)
    {
        return (ATL.cf *)_Val;
    }

    internal static unsafe ATL.cf* gfi(std.zd* self, std.zh* _Pnode)
    {
        return (ATL.cf *)((IntPtr)_Pnode + 16);
    }

    /// <summary>
    /// Returns true when kma, applied to _Left and to kks of _Right, gives a negative result. gfp
    /// and grn use the same test, so all three produce one ordering.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gfj(std.zz* self, ATL.cf* _Left, ATL.cf* _Right)
    {
        return kma(_Left, kks((ATL.fq *)_Right)) < 0;
    }

    internal static unsafe std.zz* gfk(std.aaa* self, std.zz* result)
    {
        return result;
    }

    internal static unsafe std.zo* gfl(std.zo* self, std.zh* _Pnode, std.zf* _Plist)
    {
        *(int *)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.zo* gfm(std.zo* self)
    {
        ggn((std.zs *)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gfn(std.zq* self, std.zq* _Right)
    {
        return *(int *)self == *(int *)_Right;
    }

    internal static unsafe std.zh* gfo(std.zs* self)
    {
        return (std.zh *)*(int *)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool gfp(ATL.cf* str1, ATL.cf* str2)
    {
        return kma(str1, kks((ATL.fq *)str2)) < 0;
    }

    internal static unsafe std.zu* gfq(std.zu* self)
    {
        return self;
    }

    internal static unsafe std.zh* gfr(std.zu* self, uint _Count)
    {
        void* ptr = null;

        if (_Count != 0)
        {
            if (178956970 < _Count)
            {
                klr();
                return null;
            }

            ptr = @new(_Count * 24);

            if (ptr == null)
            {
                klr();
                return null;
            }
        }

        return (std.zh *)ptr;
    }

    /// <summary>
    /// Frees _Ptr with delete; _Count is ignored.
    /// </summary>
    internal static unsafe void gfs(std.zu* self, std.zh* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns the address of the node's pointer slot at offset 4.
    /// </summary>
    internal static unsafe std.zh** gft(std.zh* _Pnode)
    {
        return (std.zh **)((IntPtr)_Pnode + 4);
    }

    internal static unsafe std.zk** gfu(std.zb* self)
    {
        return (std.zk **)*(int *)self;
    }

    internal static unsafe std.zy* gfv(std.zy* self)
    {
        return self;
    }

    /// <summary>
    /// Uses the same zero, limit and null-result handling as gfr, but returns std.zk nodes.
    /// </summary>
    internal static unsafe std.zk* gfw(std.zy* self, uint _Count)
    {
        void* ptr = null;

        if (_Count != 0)
        {
            if (178956970 < _Count)
            {
                klr();
                return null;
            }

            ptr = @new(_Count * 24);

            if (ptr == null)
            {
                klr();
                return null;
            }
        }

        return (std.zk *)ptr;
    }

    internal static unsafe void gfx(std.zy* self, std.zk* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe std.zk** gfy(std.zk* _Pnode)
    {
        return (std.zk **)((IntPtr)_Pnode + 4);
    }

    internal static unsafe std.zp* gfz(std.zp* self, std.zk* _Pnode, std.zi* _Plist)
    {
        *(int *)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.zp* gga(std.zp* self)
    {
        ggl((std.zr *)self);
        return self;
    }

    /// <summary>
    /// Returns the head-node pointer at offset 0 of self as the address of that node's slot at
    /// offset 0.
    /// </summary>
    internal static unsafe std.zh** ggb(std.zd* self)
    {
        return (std.zh **)*(int *)self;
    }

    internal static unsafe std.zq* ggc(std.zq* self, std.zh* _Pnode, std.zf* _Plist)
    {
        *(int *)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.zq* ggd(std.zq* self)
    {
        ggn((std.zs *)self);
        return self;
    }

    internal static unsafe std.aab* gge(std.aab* self)
    {
        return self;
    }

    internal static unsafe void ggf(std.aab* self, std.zh* _Ptr, uint unused)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Allocates like gfr; ggj is the std.zk version, and ghn and gho do the same without a self
    /// argument.
    /// </summary>
    internal static unsafe std.zh* ggg(std.aab* self, uint _Count)
    {
        void* ptr = null;

        if (_Count != 0)
        {
            if (178956970 < _Count)
            {
                klr();
                return null;
            }

            ptr = @new(_Count * 24);

            if (ptr == null)
            {
                klr();
                return null;
            }
        }

        return (std.zh *)ptr;
    }

    internal static unsafe std.aac* ggh(std.aac* self)
    {
        return self;
    }

    internal static unsafe void ggi(std.aac* self, std.zk* _Ptr, uint unused)
    {
        delete(_Ptr);
    }

    internal static unsafe std.zk* ggj(std.aac* self, uint _Count)
    {
        void* ptr = null;

        if (_Count != 0)
        {
            if (178956970 < _Count)
            {
                klr();
                return null;
            }

            ptr = @new(_Count * 24);

            if (ptr == null)
            {
                klr();
                return null;
            }
        }

        return (std.zk *)ptr;
    }

    internal static unsafe std.zr* ggk(std.zr* self, std.zk* _Pnode, std.zi* _Plist)
    {
        *(int *)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.zs* ggm(std.zs* self, std.zh* _Pnode, std.zf* _Plist)
    {
        *(int *)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.zj* ggq(std.zj* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the 8-byte pair from _V0 into _Ptr when _Ptr is not null. The constructed flag is set
    /// only after the copy, so if the copy throws, finally calls delete on the target. With a null
    /// _Ptr nothing is written and constructed still becomes true, so nothing is freed. gid and gir
    /// work the same way.
    /// </summary>
    internal static unsafe void ggr(std.zy* self, std.zj* _Ptr, std.za* _V0)
    {
        std.zj* fReportInfo_Node = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
                *(int *)((IntPtr)_Ptr + 4) = *(int *)((IntPtr)_V0 + 4);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(fReportInfo_Node, _Ptr);
            }
        }
    }

    internal static unsafe std.zj* ggs(std.zj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zn* ggv(std.zn* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* ggw(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zg* ggx(std.zg* _Val)
    {
        return _Val;
    }

    internal static unsafe std.zg* ggz(std.zg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zo* ghc(std.zo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zh** ghd(std.zh** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Follows the same guarded pattern as ggr but copies a single 32-bit pointer; ghj, gik, gio,
    /// git and giw match it.
    /// </summary>
    internal static unsafe void ghe(std.zu* self, std.zh** _Ptr, std.zh** _V0)
    {
        std.zh** Pnode = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(Pnode, _Ptr);
            }
        }
    }

    /// <summary>
    /// Does nothing, so clearing a slot filled by ghe leaves its memory as it was; ghg, ghk, gil,
    /// gim, gip, giu, giv and gix are empty too.
    /// </summary>
    internal static unsafe void ghf(std.zu* self, std.zh** _Ptr)
    {
        // empty
    }

    internal static unsafe void ghg(std.zy* self, std.zj* _Ptr)
    {
        // empty
    }

    /// <summary>
    /// Returns the value's address as its unsigned key, matching geo.
    /// </summary>
    internal static unsafe uint* ghh(std.zj* _Val)
    {
        return (uint *)_Val;
    }

    internal static unsafe std.zk** ghi(std.zk** _Val)
    {
        return _Val;
    }

    internal static unsafe void ghj(std.zy* self, std.zk** _Ptr, std.zk** _V0)
    {
        std.zk** _Pnode = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(_Pnode, _Ptr);
            }
        }
    }

    internal static unsafe void ghk(std.zy* self, std.zk** _Ptr)
    {
        // empty
    }

    internal static unsafe ATL.cf* ghm(std.zg* _Val)
    {
        return (ATL.cf *)_Val;
    }

    internal static unsafe std.zh* ghn(uint _Count, std.zh* unused)
    {
        void* ptr = null;

        if (_Count != 0)
        {
            if (178956970 < _Count)
            {
                klr();
                return null;
            }

            ptr = @new(_Count * 24);

            if (ptr == null)
            {
                klr();
                return null;
            }
        }

        return (std.zh *)ptr;
    }

    internal static unsafe std.zk* gho(uint _Count, std.zk* unused)
    {
        void* ptr = null;

        if (_Count != 0)
        {
            if (178956970 < _Count)
            {
                klr();
                return null;
            }

            ptr = @new(_Count * 24);

            if (ptr == null)
            {
                klr();
                return null;
            }
        }

        return (std.zk *)ptr;
    }

    /// <summary>
    /// Returns the same 178956970 limit that the allocators check, so a size check against it
    /// agrees with when allocation would call klr; ght, ghx through gic and gth return it too.
    /// </summary>
    internal static unsafe uint ghp(std.zb* self)
    {
        return 178956970;
    }

    /// <summary>
    /// Returns the address of the slot at offset 8 of the head node reached from offset 0 of self;
    /// ghv does the same for std.zd.
    /// </summary>
    internal static unsafe std.zk** ghr(std.zb* self)
    {
        return (std.zk **)((byte *)*(int *)self + 8);
    }

    internal static unsafe uint ght(std.zd* self)
    {
        return 178956970;
    }

    internal static unsafe std.zh** ghv(std.zd* self)
    {
        return (std.zh **)((byte *)*(int *)self + 8);
    }

    internal static unsafe uint ghx(std.zu* self)
    {
        return 178956970;
    }

    internal static unsafe uint ghy(std.zy* self)
    {
        return 178956970;
    }

    internal static unsafe uint ghz(std.aab* _Al)
    {
        return 178956970;
    }

    internal static unsafe uint gia(std.aac* _Al)
    {
        return 178956970;
    }

    internal static unsafe uint gib(std.aab* self)
    {
        return 178956970;
    }

    internal static unsafe uint gic(std.aac* self)
    {
        return 178956970;
    }

    internal static unsafe void gid(std.aac* _Al, std.zj* _Ptr, std.za* _V0)
    {
        std.zj* fReportInfo_Node = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
                *(int *)((IntPtr)_Ptr + 4) = *(int *)((IntPtr)_V0 + 4);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(fReportInfo_Node, _Ptr);
            }
        }
    }

    /// <summary>
    /// Returns _Node as given; the value argument is ignored, and gih is the std.zd version.
    /// </summary>
    internal static unsafe std.zk* gie(std.zb* self, std.zk* _Node, std.zj* unused)
    {
        return _Node;
    }

    internal static unsafe std.zn* gif(std.zn* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zh* gih(std.zd* self, std.zh* _Node, std.zg* unused)
    {
        return _Node;
    }

    internal static unsafe std.zo* gii(std.zo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zh** gij(std.zh** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void gik(std.aab* _Al, std.zh** _Ptr, std.zh** _V0)
    {
        std.zh** Pnode = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(Pnode, _Ptr);
            }
        }
    }

    internal static unsafe void gil(std.aab* _Al, std.zh** _Ptr)
    {
        // empty
    }

    internal static unsafe void gim(std.aac* _Al, std.zj* _Ptr)
    {
        // empty
    }

    internal static unsafe std.zk** gin(std.zk** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void gio(std.aac* _Al, std.zk** _Ptr, std.zk** _V0)
    {
        std.zk** _Pnode = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(_Pnode, _Ptr);
            }
        }
    }

    internal static unsafe void gip(std.aac* _Al, std.zk** _Ptr)
    {
        // empty
    }

    internal static unsafe void gir(std.aac* self, std.zj* _Ptr, std.za* _V0)
    {
        std.zj* fReportInfo_Node = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
                *(int *)((IntPtr)_Ptr + 4) = *(int *)((IntPtr)_V0 + 4);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(fReportInfo_Node, _Ptr);
            }
        }
    }

    internal static unsafe void git(std.aab* self, std.zh** _Ptr, std.zh** _V0)
    {
        std.zh** Pnode = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(Pnode, _Ptr);
            }
        }
    }

    internal static unsafe void giu(std.aab* self, std.zh** _Ptr)
    {
        // empty
    }

    internal static unsafe void giv(std.aac* self, std.zj* _Ptr)
    {
        // empty
    }

    internal static unsafe void giw(std.aac* self, std.zk** _Ptr, std.zk** _V0)
    {
        std.zk** _Pnode = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int *)_Ptr = *(int *)_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(_Pnode, _Ptr);
            }
        }
    }

    internal static unsafe void gix(std.aac* self, std.zk** _Ptr)
    {
        // empty
    }

    /// <summary>
    /// Copies both 32-bit halves from _Right into self and returns self, matching the pair layout
    /// written by gdb.
    /// </summary>
    internal static unsafe std.zj* gjb(std.zj* self, std.za* _Right, void** unused)
    {
        *(int *)self = *(int *)_Right;
        *(int *)((IntPtr)self + 4) = *(int *)((IntPtr)_Right + 4);
        return self;
    }

    internal static unsafe uint* gjd(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* gje(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Compares the two GUIDs byte by byte and returns 0 at the first mismatch, otherwise 1. GUIDs
    /// that differ only in their last byte pass 15 comparisons and then return 0 at i = 15.
    /// </summary>
    internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        byte* left = (byte *)rguid1;
        byte* right = (byte *)rguid2;

        for (int i = 0; i < 16; i++)
        {
            if (left[i] != right[i])
                return 0;
        }

        return 1;
    }

    internal static unsafe int gjf(_GUID* guidOne, _GUID* guidOther)
    {
        return IsEqualGUID(guidOne, guidOther);
    }

    /// <summary>
    /// Passes the pointer straight to _localtime32 and returns whatever it gives.
    /// </summary>
    internal static unsafe tm* gjg(int* _Time)
    {
        return _localtime32(_Time);
    }

    /// <summary>
    /// Registers gkp with _atexit_m; gmd, gnl, gpb and gqj do the same for gme, gnm, gpc and gqk.
    /// </summary>
    internal static unsafe void gko()
    {
        _atexit_m(&gkp);
    }

    /// <summary>
    /// Reads the signed 16-bit value at byte offset 2 and returns 1 when it exceeds 9999: 10000
    /// gives 1, while 9999 and any negative value give 0.
    /// </summary>
    internal static unsafe int gkq(FF_DATE* self)
    {
        return *(short*)((IntPtr)self + 2) > 9999 ? 1 : 0;
    }

    internal static unsafe void gmd()
    {
        _atexit_m(&gme);
    }

    /// <summary>
    /// Produces a 4-character uppercase hex code that depends on the input text and today's local
    /// date, so the same input gives a different code on another day.
    /// </summary>
    internal static string CalculateSuper(string numer)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append(numer);

        System.DateTime now = System.DateTime.Today;
        // Formats the year as four digits and the month and day as two, joined by hyphens,
        // appending a 10-character date to the input.
        stringBuilder.AppendFormat("{0:d4}-{1:d2}-{2:d2}", now.Year, now.Month, now.Day);
        
        // ASCII encoding turns any character above 127 into '?', so inputs that differ only in
        // such characters hash alike.
        byte[] ascii = Encoding.ASCII.GetBytes(stringBuilder.ToString());
        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
        {
            byte[] hash = md5.ComputeHash(ascii);

            // The MD5 hash is 16 bytes, so the indices are Day % 16 and Month % 16. For example,
            // day 20 gives 4, day 4 also gives 4, and month 12 gives 12.
            int c = now.Day % hash.Length;
            int m = now.Month % hash.Length;

            // Formats the two chosen bytes as two uppercase hex digits each, so bytes 10 and 255
            // give "0AFF".
            return string.Format("{0:X2}{1:X2}", hash[c], hash[m]);
        }
    }

    /// <summary>
    /// Hashes the ASCII bytes of data with MD5 and returns the 16 raw hash bytes as text.
    /// </summary>
    internal static string CalculateHash(string data)
    {
        byte[] ascii = Encoding.ASCII.GetBytes(data);
        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
        {
            byte[] hash = md5.ComputeHash(ascii);
            // Decodes the raw hash bytes with Encoding.Default, so the characters returned depend
            // on the machine's default encoding.
            return Encoding.Default.GetString(hash);
        }
    }

    internal static unsafe void gnl()
    {
        _atexit_m(&gnm);
    }

    /// <summary>
    /// Allocates a normal GCHandle for t and stores its 32-bit value at self. The dictionary stays
    /// alive until gnt frees the handle, and gnu can read it in between.
    /// </summary>
    internal static unsafe ade* gns(ade* self, Dictionary<string, string> t)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(t);
        *(int*)self = (int)ptr.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the handle stored at self and zeros the slot. Calling it again on the zeroed slot
    /// throws when zero is converted to a GCHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void gnt(ade* self)
    {
        IntPtr ptr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Reads the dictionary back through the stored handle; this works only between gns and gnt.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Dictionary<string, string> gnu(ade* self)
    {
        IntPtr ptr = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)ptr;
        return (Dictionary<string, string>)handle.Target;
    }

    internal static unsafe void gpb()
    {
        _atexit_m(&gpc);
    }

    internal static unsafe void gqj()
    {
        _atexit_m(&gqk);
    }

    /// <summary>
    /// Gets the tool from GetDxReportTool and forwards info and wydruk to gvj. When no tool is
    /// returned, nothing happens and no error is reported.
    /// </summary>
    internal static unsafe void DxReportDrukuj(CDxReportInfo* info, int wydruk)
    {
        CDxReportTool* tool = GetDxReportTool();
        if (tool != null)
        {
            gvj(tool, info, wydruk);
        }
    }

    /// <summary>
    /// Zeros both 32-bit fields, then stores gsg's result at offset 0, treating self as std.zt, so
    /// offset 4 stays 0. gqu, gre, grx, gsa and gse initialise the same way.
    /// </summary>
    internal static unsafe CDxReportInfo* gql(CDxReportInfo* self)
    {
        *(int *)self = 0;
        *(int *)((IntPtr)self + 4) = 0;
        *(int *)self = gsg((std.zt *)self);
        return self;
    }

    /// <summary>
    /// Hands self to gqy, viewed as std.afb.
    /// </summary>
    internal static unsafe void gqr(CDxReportInfo* self)
    {
        gqy((std.afb *)self);
    }

    internal static unsafe std.afa* gqu(std.afa* self)
    {
        *(int *)self = 0;
        *(int *)((IntPtr)self + 4) = 0;
        *(int *)self = gsg((std.zt *)self);
        return self;
    }

    /// <summary>
    /// Copies the head-node address at offset 0 of self into result and returns result.
    /// </summary>
    internal static unsafe std.zo* gqx(std.afb* self, std.zo* result)
    {
        *(int *)result = *(int *)self;
        return result;
    }

    /// <summary>
    /// Returns the value part, 16 bytes into the node whose address the position holds; grr and grz
    /// compute the same address.
    /// </summary>
    internal static unsafe std.zg* gra(std.zo* self)
    {
        return (std.zg *)((byte *)*(int *)self + 16);
    }

    /// <summary>
    /// Returns true when the two positions hold different node addresses, the negation of gfn.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool grb(std.zq* self, std.zq* _Right)
    {
        return *(int *)self != *(int *)_Right;
    }

    /// <summary>
    /// Frees the block whose address sits at offset 0 of self; grd and grq do the same.
    /// </summary>
    internal static unsafe void grc(std.afc* self)
    {
        delete((void *)*(int *)self);
    }

    internal static unsafe void grd(std.zm* self)
    {
        delete((void *)*(int *)self);
    }

    internal static unsafe std.afb* gre(std.afb* self, std.afd* _Parg, std.afe* _Al)
    {
        *(int *)self = 0;
        *(int *)((IntPtr)self + 4) = 0;
        *(int *)self = gsg((std.zt *)self);
        return self;
    }

    /// <summary>
    /// Forwards everything to gsq along with cqp; _Where is passed by value, and result holds
    /// whatever gsq writes.
    /// </summary>
    internal static unsafe std.zo* grf(std.afb* self, std.zo* result, std.zq _Where, std.zg* _Val)
    {
        gsq(self, result, _Where, _Val, cqp);
        return result;
    }

    /// <summary>
    /// Stores grv's result for the key as the node address in result.
    /// </summary>
    internal static unsafe std.zo* grg(std.afb* self, std.zo* result, ATL.cf* _Keyval)
    {
        *(int *)result = grv(self, _Keyval);
        return result;
    }

    /// <summary>
    /// Returns the head-node pointer from offset 0 as the address of its slot at offset 0; grj
    /// gives slot 8 and grk slot 4.
    /// </summary>
    internal static unsafe std.zh** gri(std.afb* self)
    {
        return (std.zh **)*(int *)self;
    }

    internal static unsafe std.zh** grj(std.afb* self)
    {
        return (std.zh **)((byte *)*(int *)self + 8);
    }

    internal static unsafe std.zh** grk(std.afb* self)
    {
        return (std.zh **)((byte *)*(int *)self + 4);
    }

    internal static unsafe ATL.cf* grm(std.afb* self, std.zh* _Pnode)
    {
        return (ATL.cf *)((IntPtr)_Pnode + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool grn(std.afd* self, ATL.cf* _Left, ATL.cf* _Right)
    {
        return kma(_Left, kks((ATL.fq *)_Right)) < 0;
    }

    internal static unsafe std.afd* gro(std.afc* self, std.afd* result)
    {
        return result;
    }

    internal static unsafe std.afe* grp(std.afe* self)
    {
        return self;
    }

    internal static unsafe void grq(std.zt* self)
    {
        delete((void *)*(int *)self);
    }

    internal static unsafe std.zg* grr(std.zo* self)
    {
        return (std.zg *)((byte *)*(int *)self + 16);
    }

    internal static unsafe std.zg* grs(std.zg* _Val)
    {
        return _Val;
    }

    internal static unsafe ATL.cf* grw(std.afb* self, std.zg* _Val)
    {
        return (ATL.cf *)_Val;
    }

    internal static unsafe std.afc* grx(std.afc* self, std.afd* unused, std.afe* _Al)
    {
        *(int *)self = 0;
        *(int *)((IntPtr)self + 4) = 0;
        *(int *)self = gsg((std.zt *)self);
        return self;
    }

    internal static unsafe void gry(std.zt* self, std.zh* _Pnode)
    {
        delete(_Pnode);
    }

    internal static unsafe std.zg* grz(std.zq* self)
    {
        return (std.zg *)((byte *)*(int *)self + 16);
    }

    internal static unsafe std.zm* gsa(std.zm* self, std.afe* _Al)
    {
        *(int *)self = 0;
        *(int *)((IntPtr)self + 4) = 0;
        *(int *)self = gsg((std.zt *)self);
        return self;
    }

    internal static unsafe std.zt* gse(std.zt* self, std.afe* allocator)
    {
        *(int *)self = 0;
        *(int *)((IntPtr)self + 4) = 0;
        *(int *)self = gsg(self);
        return self;
    }

    internal static unsafe std.zq* gsb(std.zq* self)
    {
        gsi((std.zs *)self);
        return self;
    }

    /// <summary>
    /// Zeros both fields without calling gsg, unlike gql and its siblings.
    /// </summary>
    internal static unsafe std.zf* gsh(std.zf* self)
    {
        *(int *)self = 0;
        *(int *)((IntPtr)self + 4) = 0;
        return self;
    }

    internal static unsafe std.zg* gsp(std.zg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ATL.cf* gsr(std.zg* _Val)
    {
        return (ATL.cf *)_Val;
    }

    /// <summary>
    /// Swaps the two bytes through a temporary; passing the same pointer twice leaves the byte
    /// unchanged.
    /// </summary>
    internal static unsafe void gss(sbyte* _Left, sbyte* _Right)
    {
        sbyte t = *_Left;
        *_Left = *_Right;
        *_Right = t;
    }

    /// <summary>
    /// Reads the 32-bit value at offset 4 of self as unsigned; the gql-style initialisers leave it
    /// at 0.
    /// </summary>
    internal static unsafe uint gsw(std.afb* self)
    {
        return (uint)*(int *)((IntPtr)self + 4);
    }

    internal static unsafe void gsx(std.afb* self, std._Nil unused)
    {
        // empty
    }

    /// <summary>
    /// Zeros the position, unlike the overload that stores a given node.
    /// </summary>
    internal static unsafe std.zq* ggc(std.zq* self)
    {
        *(int *)self = 0;
        return self;
    }

    /// <summary>
    /// When self is not null, writes _value into it with sprintf_s using a 12-byte limit and a
    /// format from knn(4u, 1, 10). It returns self, which is null when nothing was written.
    /// </summary>
    internal static unsafe sbyte* gsy(Sage.PL.Sys.afh* self, int _value)
    {
        if (self != null)
            sprintf_s((sbyte *)self, 12u, knn(4u, 1, 10), _value);

        return (sbyte *)self;
    }

    /// <summary>
    /// Writes a zero byte at the start, leaving an empty C string.
    /// </summary>
    internal static unsafe Sage.PL.Sys.afh* gsz(Sage.PL.Sys.afh* self)
    {
        *(sbyte *)self = 0;
        return self;
    }

    internal static unsafe std.zs* ggm(std.zs* self)
    {
        *(int *)self = 0;
        return self;
    }

    /// <summary>
    /// Calls knn with the same first two arguments as gsy, but with the caller's base.
    /// </summary>
    internal static unsafe sbyte* gtc(int _base)
    {
        return knn(4u, 1, _base);
    }

    internal static unsafe ATL.cf* gtd(ATL.cf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* gtg(sbyte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Works like gsy but with the caller's buffer size and base; a null _buf is returned with
    /// nothing written.
    /// </summary>
    internal static unsafe sbyte* gsm(sbyte* _buf, uint _size, int _value, int _base)
    {
        if (_buf != null)
            sprintf_s(_buf, _size, knn(4u, 1, _base), _value);

        return _buf;
    }

    internal static unsafe uint gth(std.afb* self)
    {
        return 178956970;
    }

    /// <summary>
    /// Forwards _Val to gtj with self viewed as std.zm; the _Nil argument is ignored.
    /// </summary>
    internal static unsafe std.zh* gti(std.afb* self, std._Nil unused, std.zg* _Val)
    {
        return gtj((std.zm *)self, _Val);
    }
}
