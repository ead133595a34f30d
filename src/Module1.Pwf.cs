/*
 * Provides the low-level helpers behind the workflow views, configuration objects, repositories
 * and services. Each helper takes a raw pointer and reads or writes fields at fixed byte offsets.
 * Initializers zero fields and chain to base initializers such as igh or CCObjIdle_CCObjIdle. View
 * handlers call the base handler first, then act on the hosted WinForms control found through the
 * site pointer at offset 236. Managed objects live inside native structs as GCHandle values in a
 * 32-bit slot, with allocate, set, get and free helpers; record converters copy packed native
 * structs into managed records, and vector helpers for 4-byte elements share one element limit.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC.MFC;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;
using Sage.PL.Sys.Forms.UI;

internal partial class Module1
{
	/// <summary>
	/// Zeroes twelve 32-bit fields of the window object, including offset 32, which is the handle
	/// izp posts to. The second argument is not read.
	/// </summary>
	internal unsafe static void igh(CWnd* self, uint unused)
	{
		*(int*)((byte*)self + 28) = 0;
		*(int*)((byte*)self + 32) = 0;
		*(int*)((byte*)self + 40) = 0;
		*(int*)((byte*)self + 44) = 0;
		*(int*)((byte*)self + 80) = 0;
		*(int*)((byte*)self + 84) = 0;
		*(int*)((byte*)self + 92) = 0;
		*(int*)((byte*)self + 100) = 0;
		*(int*)((byte*)self + 104) = 0;
		*(int*)((byte*)self + 108) = 0;
		*(int*)((byte*)self + 112) = 0;
		*(int*)((byte*)self + 8) = 0;
	}

	internal unsafe static CRuntimeClass* igi()
	{
		return ksg();
	}

	/// <summary>
	/// Clears the fields at offsets 4 and 16; the second argument is not read.
	/// </summary>
	internal unsafe static void igo(Rex* self, uint unused)
	{
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 4) = 0;
	}

	/// <summary>
	/// The base handler ksl sizes the view before the hosted control is examined.
	/// </summary>
	internal unsafe static void igt(CMxWinFormsView* self, uint nType, int cx, int cy)
	{
		ksl((CWinFormsView*)self, nType, cx, cy);
		// The control site pointer lives at offset 236. It is null until a control is attached, so
		// the lookup below is guarded.
		CWinFormsControlSite* site = (CWinFormsControlSite*)*(int*)((byte*)self + 236);
		System.Windows.Forms.Control control = null;
		if (site != null)
		{
			control = GetControlFromSite(site);
		}
		// The as-cast gives null both when no control was found and when the control is not
		// scrollable, so one check covers both cases.
		System.Windows.Forms.ScrollableControl scrollableControl = control as System.Windows.Forms.ScrollableControl;
		if (scrollableControl != null)
		{
			System.Drawing.Rectangle rectangle = scrollableControl.DisplayRectangle;
			System.Drawing.Size preferredSize = scrollableControl.PreferredSize;
			preferredSize.Width = rectangle.Width;
			System.Drawing.Rectangle displayRectangle = scrollableControl.DisplayRectangle;
			preferredSize = scrollableControl.PreferredSize;
			preferredSize.Height = displayRectangle.Height;
		}
	}

	/// <summary>
	/// The base activation runs first. Focus moves to the hosted control only on activation, and
	/// only when the control exists and reports CanFocus.
	/// </summary>
	internal unsafe static void igu(CMxWinFormsView* self, int bActivate, CView* pActivateView, CView* pDeactiveView)
	{
		ksi((CWinFormsView*)self, bActivate, pActivateView, pDeactiveView);
		if (bActivate != 0)
		{
			CWinFormsControlSite* site = (CWinFormsControlSite*)*(int*)((byte*)self + 236);
			System.Windows.Forms.Control control = ((site != null) ? GetControlFromSite(site) : null);
			if (control != null && control.CanFocus)
			{
				control.Focus();
			}
		}
	}

	internal unsafe static CRuntimeClass* iha()
	{
		return krv();
	}

	internal unsafe static AFX_MSGMAP* ihe(CMxWinFormsObj* self)
	{
		return ihf();
	}

	internal unsafe static void ihj(CViewControlObj* self)
	{
		ksf((CCObjIdle*)self);
	}

	/// <summary>
	/// Stores the attach flag at offset 164 without checks; ioz decides whether a CPwfConfig may
	/// reach this call.
	/// </summary>
	internal unsafe static void ihn(CMxWinFormsObj* self, int bAttached)
	{
		*(int*)((byte*)self + 164) = bAttached;
	}

	/// <summary>
	/// Initializes the view object and a second window part embedded at offset 128, both through
	/// igh, then clears 116, 248 and 256. The embedded igh clears 128+108 = 236, the site slot read
	/// by igt, igu and iic, so a fresh view starts with no hosted control.
	/// </summary>
	internal unsafe static void ihv(CMxWinFormsViewField* self, uint unused)
	{
		igh((CWnd*)self, 0u);
		*(int*)((byte*)self + 116) = 0;
		igh((CWnd*)((byte*)self + 128), 0u);
		*(int*)((byte*)self + 248) = 0;
		*(int*)((byte*)self + 256) = 0;
	}

	/// <summary>
	/// After igs, a hosted scrollable control has its minimum scroll size set to 0×0 and AutoScroll
	/// turned off. Other controls are left alone.
	/// </summary>
	internal unsafe static void iic(CMxWinFormsViewField* self)
	{
		igs((CMxWinFormsView*)self);
		CWinFormsControlSite* site = (CWinFormsControlSite*)*(int*)((byte*)self + 236);
		System.Windows.Forms.Control control = null;
		if (site != null)
		{
			control = GetControlFromSite(site);
		}
		System.Windows.Forms.ScrollableControl scrollableControl = control as System.Windows.Forms.ScrollableControl;
		if (scrollableControl != null)
		{
			scrollableControl.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			scrollableControl.AutoScroll = false;
		}
	}

	/// <summary>
	/// Allocates a normal GCHandle that keeps t alive and stores its value in the first 32 bits of
	/// the slot. iie must be called later, or the Type stays rooted.
	/// </summary>
	internal unsafe static gp* iid(gp* self, Type t)
	{
		GCHandle handle = GCHandle.Alloc(t);
		*(int*)self = (int)(IntPtr)handle;
		return self;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot. Converting a zero IntPtr to GCHandle throws
	/// InvalidOperationException, so iif must not be called on the slot after this until iid fills
	/// it again.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void iie(gp* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Swaps the target of the existing handle in place instead of allocating a new one, so the
	/// slot must already hold a live handle from iid.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static gp* iif(gp* self, Type t)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return self;
	}

	/// <summary>
	/// Registers ijq with _atexit_m so it runs at shutdown; ilq, imz, iok, iqh, ism, itx, ixw and
	/// izn do the same for their own functions.
	/// </summary>
	internal unsafe static void ijp()
	{
		_atexit_m(&ijq);
	}

	/// <summary>
	/// Runs the CCObjIdle base initializer first, then clears the fields this type adds at 160 and
	/// 172.
	/// </summary>
	internal unsafe static void ijs(CDxReportPreview* self, uint unused)
	{
		CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
		*(int*)((byte*)self + 160) = 0;
		*(int*)((byte*)self + 172) = 0;
	}

	/// <summary>
	/// ijt and ioq both return ihb's runtime class.
	/// </summary>
	internal unsafe static CRuntimeClass* ijt()
	{
		return ihb();
	}

	internal unsafe static AFX_MSGMAP* ijx(CDxReportPreview* self)
	{
		return ijy();
	}

	/// <summary>
	/// Creates a handle with a null target so the slot is valid before any report exists. ikh later
	/// sets the target, and ikg frees it.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static asg* ikf(asg* self)
	{
		GCHandle handle = GCHandle.Alloc(null);
		*(int*)self = (int)(IntPtr)handle;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void ikg(asg* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)self = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static asg* ikh(asg* self, DxReport t)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return self;
	}

	/// <summary>
	/// Returns null while no report has been stored through ikh.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static DxReport iki(asg* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (DxReport)handle.Target;
	}

	internal unsafe static void ilq()
	{
		_atexit_m(&ilr);
	}

	internal unsafe static void imz()
	{
		_atexit_m(&ina);
	}

	internal unsafe static void iok()
	{
		_atexit_m(&iol);
	}

	internal unsafe static void iop(CPwfConfig* self, uint unused)
	{
		CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
		*(int*)((byte*)self + 160) = 0;
	}

	internal unsafe static CRuntimeClass* ioq()
	{
		return ihb();
	}

	internal unsafe static AFX_MSGMAP* iou(CPwfConfig* self)
	{
		return iov();
	}

	internal unsafe static void ioy(CPwfConfig* self)
	{
		ihl((CMxWinFormsObj*)self);
	}

	/// <summary>
	/// Detaching is always passed through. Attaching is passed through only when the flag at 160 is
	/// zero or ksz(ksy(), self) returns nonzero; otherwise the call does nothing and the attach
	/// state stays as it was.
	/// </summary>
	internal unsafe static void ioz(CPwfConfig* self, int bAttached)
	{
		if (bAttached == 0 || *(int*)((byte*)self + 160) == 0 || ksz(ksy(), (CViewControlObj*)self) != 0)
		{
			ihn((CMxWinFormsObj*)self, bAttached);
		}
	}

	internal unsafe static void iqh()
	{
		_atexit_m(&iqi);
	}

	/// <summary>
	/// Zero-initializes a config struct: two 32-bit ids at 0 and 4, and two date structs at 8 and
	/// 12, each written as two bytes and a 16-bit value.
	/// </summary>
	internal unsafe static SPwfConfig* iql(SPwfConfig* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		FF_DATE* creationDate = (FF_DATE*)((byte*)self + 8);
		*(sbyte*)creationDate = 0;
		*(sbyte*)((byte*)creationDate + 1) = 0;
		*(short*)((byte*)creationDate + 2) = 0;
		FF_DATE* updateDate = (FF_DATE*)((byte*)self + 12);
		*(sbyte*)updateDate = 0;
		*(sbyte*)((byte*)updateDate + 1) = 0;
		*(short*)((byte*)updateDate + 2) = 0;
		// kkt initializes the string member at offset 16; iqm releases it with kku, so the two
		// must be paired.
		kkt((ATL.cf*)((byte*)self + 16));
		return self;
	}

	internal unsafe static void iqm(SPwfConfig* self)
	{
		kku((ATL.cf*)((byte*)self + 16));
	}

	internal unsafe static CBtbaseRepository* CreatePwfConfigBtbaseRepository(CXBtbase* pBtbase)
	{
		try
		{
			// Allocates the 12-byte repository object. Its field at 4 is cleared before iqp runs.
			PwfConfigBtbaseRepository* memory = (PwfConfigBtbaseRepository*)@new(12u);
			bool constructed = false;
			CBtbaseRepository* result;
			try
			{
				PwfConfigBtbaseRepository* repository;
				if (memory != null)
				{
					*(int*)((byte*)memory + 4) = 0;
					repository = iqp(memory, pBtbase);
				}
				else
				{
					repository = null;
				}
				constructed = true;
				result = (CBtbaseRepository*)repository;
			}
			finally
			{
				// If iqp throws, constructed is still false, so the raw memory is released here
				// before the outer catch swallows the exception.
				if (!constructed)
				{
					delete(memory);
				}
			}
			return result;
		}
		catch (Exception)
		{
		}
		// Reached only after an exception, so callers get null both on allocation failure and on
		// construction failure.
		return null;
	}

	internal unsafe static void iqn(PwfConfigBtbaseRepository* self, uint unused)
	{
		*(int*)((byte*)self + 4) = 0;
	}

	internal unsafe static void iqo(CPwcBtbaseRepository* self, uint unused)
	{
		*(int*)((byte*)self + 4) = 0;
	}

	internal unsafe static void iqr(CPwcBtbaseRepository* self)
	{
		kqf((CBtbaseRepository*)self);
	}

	/// <summary>
	/// Returns the managed repository held in the GCHandle slot at offset 8; this is null if
	/// nothing was stored through iqw.
	/// </summary>
	internal unsafe static IPwfConfigRepository iqt(PwfConfigBtbaseRepository* self)
	{
		return iqx((awc*)((byte*)self + 8));
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static awc* iqu(awc* self)
	{
		GCHandle handle = GCHandle.Alloc(null);
		*(int*)self = (int)(IntPtr)handle;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void iqv(awc* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)self = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static awc* iqw(awc* self, IPwfConfigRepository t)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static IPwfConfigRepository iqx(awc* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (IPwfConfigRepository)handle.Target;
	}

	internal unsafe static void ism()
	{
		_atexit_m(&isn);
	}

	/// <summary>
	/// Returns 0, 4 and 9 unchanged to the caller. Any other code is turned into a
	/// RepositoryException carrying that code.
	/// </summary>
	internal static int isq(int errorCode)
	{
		if (errorCode == 0 || 4 == errorCode || 9 == errorCode)
		{
			return errorCode;
		}
		throw new RepositoryException(errorCode);
	}

	internal unsafe static void itx()
	{
		_atexit_m(&ity);
	}

	internal unsafe static IPwfFileService* CreatePwfFileService(IPwfService* baseService)
	{
		// When SynchronizacjaPwfTest returns nonzero, a dummy service built by ktg is returned
		// instead of the real one.
		if (SynchronizacjaPwfTest() != 0)
		{
			PwfFileDummyService* dummyMemory = (PwfFileDummyService*)@new(12u);
			bool dummyConstructed = false;
			PwfFileDummyService* dummyService;
			try
			{
				if (dummyMemory != null)
				{
					*(int*)((byte*)dummyMemory + 4) = 0;
					dummyService = ktg(dummyMemory);
				}
				else
				{
					dummyService = null;
				}
				dummyConstructed = true;
			}
			finally
			{
				if (!dummyConstructed)
				{
					delete(dummyMemory);
				}
			}
			// The dummy path is outside the try/catch, so an exception from ktg propagates after
			// its memory is deleted. The real path below returns null instead.
			return (IPwfFileService*)dummyService;
		}
		try
		{
			PwfFileService* memory = (PwfFileService*)@new(12u);
			bool constructed = false;
			IPwfFileService* result;
			try
			{
				PwfFileService* fileService;
				if (memory != null)
				{
					// Only the real service receives baseService, through iuk.
					fileService = iuk(memory, baseService);
				}
				else
				{
					fileService = null;
				}
				constructed = true;
				result = (IPwfFileService*)fileService;
			}
			finally
			{
				if (!constructed)
				{
					delete(memory);
				}
			}
			return result;
		}
		catch (Exception)
		{
		}
		return null;
	}

	internal unsafe static void iud(PwfFileDummyService* self, uint unused)
	{
		*(int*)((byte*)self + 4) = 0;
	}

	internal unsafe static void iue(std.axy* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void iuf(std.axz* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void iug(std.aya* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void iuh(std.ayb* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void iui(std.ayc* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void iuj(std.ayd* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void iuq(CMxWpfControlAttach* self, uint unused)
	{
		*(int*)((byte*)self + 4) = 0;
	}

	internal unsafe static void iur(CViewControlAttach* self, uint unused)
	{
		*(int*)((byte*)self + 4) = 0;
	}

	/// <summary>
	/// Asks the managed DocumentService in the slot at offset 4 how many files are ready to import.
	/// </summary>
	internal unsafe static int iuv(PwfFileService* self)
	{
		try
		{
			aye* documentService = (aye*)((byte*)self + 4);
			// ivh is the null check; ivi then reads the same handle again to make the call.
			if (null != ivh(documentService))
			{
				return ivi(documentService).FilesReadyToImportCount();
			}
		}
		catch (Exception)
		{
		}
		// Returns 0 both when no DocumentService is stored and when the call throws, so callers
		// cannot tell these apart from an empty import list.
		return 0;
	}

	/// <summary>
	/// Calls ktk only when a PWF control object exists.
	/// </summary>
	internal unsafe static void iva()
	{
		CPwfControlObj* pwfControlObject = GetPwfControlObject();
		if (pwfControlObject != null)
		{
			ktk(pwfControlObject);
		}
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static aye* ive(aye* self)
	{
		GCHandle handle = GCHandle.Alloc(null);
		*(int*)self = (int)(IntPtr)handle;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void ivf(aye* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)self = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static aye* ivg(aye* self, DocumentService t)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static DocumentService ivh(aye* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (DocumentService)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static DocumentService ivi(aye* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (DocumentService)handle.Target;
	}

	/// <summary>
	/// Appends a copy of *_Val at the end pointer (offset 4), growing through ivl when end equals
	/// the capacity end (offset 8), then advances end by one 4-byte element.
	/// </summary>
	internal unsafe static void ivj(std.ano* self, ATL.cf* _Val)
	{
		uint end = (uint)(*(int*)((byte*)self + 4));
		// Checks whether the value being appended lives inside this vector's own buffer, between
		// begin (offset 0) and end.
		bool insideVector = (uint)_Val < end && (uint)(*(int*)self) <= (uint)_Val;
		if (insideVector)
		{
			// Saves the element's index rather than its address, because ivl may reallocate the
			// buffer. Example: begin 0x1000 and _Val 0x100C give index 3.
			int index = (int)_Val - *(int*)self >> 2;
			if (end == (uint)(*(int*)((byte*)self + 8)))
			{
				ivl(self, 1u);
			}
			// Rebuilds the source address from the saved index against the current begin, so the
			// copy reads from the buffer as it is after any growth.
			ATL.cf* source = (ATL.cf*)(index * 4 + *(int*)self);
			ATL.cf* slot = (ATL.cf*)*(int*)((byte*)self + 4);
			bool constructed = false;
			try
			{
				if (slot != null)
				{
					kkt(slot, source);
				}
				constructed = true;
			}
			finally
			{
				// If kkt throws, end is not advanced, because the advance after this block is
				// skipped by the exception.
				if (!constructed)
				{
					delete(slot, slot);
				}
			}
		}
		else
		{
			if (end == (uint)(*(int*)((byte*)self + 8)))
			{
				ivl(self, 1u);
			}
			ATL.cf* slot = (ATL.cf*)*(int*)((byte*)self + 4);
			bool constructed = false;
			try
			{
				if (slot != null)
				{
					kkt(slot, _Val);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(slot, slot);
				}
			}
		}
		*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ivk(std.ano* self, ATL.cf* _Ptr)
	{
		// True when _Ptr lies in [begin, end), the live elements; unused capacity past end does
		// not count.
		return (uint)_Ptr < (uint)(*(int*)((byte*)self + 4)) && (uint)(*(int*)self) <= (uint)_Ptr;
	}

	internal unsafe static void ivm(std.ano* self, ATL.cf* first, ATL.cf* last)
	{
	}

	internal unsafe static uint ivn(std.ano* self)
	{
		// Free capacity in elements: (capacity end − end) / 4.
		return (uint)(*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4) >> 2);
	}

	internal unsafe static uint ivo(std.ano* self)
	{
		// Element count: (end − begin) / 4.
		return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 2);
	}

	internal unsafe static uint ivp(std.ano* self)
	{
		// 1073741823 is the largest count whose byte size, count << 2, still fits in 32 bits
		// (1073741823 × 4 = 4294967292).
		return 1073741823u;
	}

	/// <summary>
	/// Growth policy: the new capacity is the current capacity plus half of it, but never less than
	/// _Count. Example: capacity 10 gives 15; with _Count 20 the result is 20.
	/// </summary>
	internal unsafe static uint ivq(std.ano* self, uint _Count)
	{
		uint capacity = (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 2);
		uint half = capacity >> 1;
		// If adding the half would pass the element limit, the 1.5× size is dropped to 0, so
		// _Count alone decides the result.
		uint newCapacity = ((1073741823u - half < capacity) ? 0u : (half + capacity));
		if (newCapacity < _Count)
		{
			newCapacity = _Count;
		}
		return newCapacity;
	}

	internal unsafe static uint ivt(std.ano* self)
	{
		// Total capacity in elements: (capacity end − begin) / 4.
		return (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 2);
	}

	/// <summary>
	/// Allocates room for _Count 4-byte elements. A zero count returns null without allocating.
	/// </summary>
	internal unsafe static ATL.cf* ivu(std.aok* self, uint _Count)
	{
		void* memory = null;
		if (_Count != 0)
		{
			// Counts above the limit skip the allocation, so they take the same failure path as an
			// allocation that returned null.
			if (1073741823u >= _Count)
			{
				memory = @new(_Count << 2);
			}
			if (memory == null)
			{
				// On failure, klr is called and null is returned.
				klr();
				return null;
			}
		}
		return (ATL.cf*)memory;
	}

	internal unsafe static uint ivv(std.aok* self)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Follows the same allocation rules as ivu for the other allocator type; iwe also applies them
	/// with an ignored hint.
	/// </summary>
	internal unsafe static ATL.cf* ivw(std.aoh* self, uint _Count)
	{
		void* memory = null;
		if (_Count != 0)
		{
			if (1073741823u >= _Count)
			{
				memory = @new(_Count << 2);
			}
			if (memory == null)
			{
				klr();
				return null;
			}
		}
		return (ATL.cf*)memory;
	}

	internal unsafe static uint ivx(std.aoh* _Al)
	{
		return 1073741823u;
	}

	internal unsafe static uint ivy(std.aoh* self)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Copy-constructs one element at _Ptr from _V0 through kkt. A null _Ptr constructs nothing,
	/// and delete runs only if kkt throws. iwk and iwm repeat this.
	/// </summary>
	internal unsafe static void iwc(std.aok* self, ATL.cf* _Ptr, ATL.cf* _V0)
	{
		ATL.cf* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				kkt(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, _Ptr);
			}
		}
	}

	internal unsafe static ATL.cf* iwe(uint _Count, ATL.cf* hint)
	{
		void* memory = null;
		if (_Count != 0)
		{
			if (1073741823u >= _Count)
			{
				memory = @new(_Count << 2);
			}
			if (memory == null)
			{
				klr();
				return null;
			}
		}
		return (ATL.cf*)memory;
	}

	internal unsafe static void iwk(std.aoh* _Al, ATL.cf* _Ptr, ATL.cf* _V0)
	{
		ATL.cf* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				kkt(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, _Ptr);
			}
		}
	}

	/// <summary>
	/// Forwards to iwo with a default non-scalar iterator tag and a null fifth argument.
	/// </summary>
	internal unsafe static ATL.cf* iwl(ATL.cf* _First, ATL.cf* _Last, ATL.cf* _Dest, std.aok* _Al)
	{
		std._Nonscalar_ptr_iterator_tag iteratorTag = default(std._Nonscalar_ptr_iterator_tag);
		return iwo(_First, _Last, _Dest, _Al, null, iteratorTag);
	}

	internal unsafe static void iwm(std.aoh* self, ATL.cf* _Ptr, ATL.cf* _V0)
	{
		ATL.cf* target = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				kkt(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, _Ptr);
			}
		}
	}

	internal unsafe static ATL.cf* iwn(ATL.cf* pointer)
	{
		return null;
	}

	/// <summary>
	/// _localtime32 returns a pointer to a CRT buffer that the next call on the same thread
	/// overwrites, so callers must copy the result before calling again.
	/// </summary>
	internal unsafe static tm* iwp(int* _Time)
	{
		return _localtime32(_Time);
	}

	internal unsafe static void ixw()
	{
		_atexit_m(&ixx);
	}

	/// <summary>
	/// Writes the 16-bit type at offset 0 and the 32-bit id at offset 2. The layout is packed, so
	/// the id is not 4-byte aligned.
	/// </summary>
	internal unsafe static SPwfKey* iya(SPwfKey* self, ushort wType, uint dwId)
	{
		*(ushort*)self = wType;
		*(int*)((byte*)self + 2) = (int)dwId;
		return self;
	}

	/// <summary>
	/// Builds a new managed record from a config struct: ids from 0 and 4, dates converted by gkt
	/// from 8 and 12, and the configuration text from the string at 16.
	/// </summary>
	internal unsafe static PwfConfigRecord iyb(SPwfConfig* source)
	{
		PwfConfigRecord pwfConfigRecord = new PwfConfigRecord();
		pwfConfigRecord.Id = *(int*)source;
		pwfConfigRecord.CompanyId = *(int*)((byte*)source + 4);
		DateTime creationDate = gkt(*(FF_DATE*)((byte*)source + 8));
		pwfConfigRecord.CreationDate = creationDate;
		DateTime updateDate = gkt(*(FF_DATE*)((byte*)source + 12));
		pwfConfigRecord.UpdateDate = updateDate;
		pwfConfigRecord.Configuration = new string(kks((ATL.fq*)((byte*)source + 16)));
		return pwfConfigRecord;
	}

	/// <summary>
	/// Copies back only the id and the two dates from the struct; CompanyId and Configuration on
	/// target are left untouched.
	/// </summary>
	internal unsafe static void iyc(SPwfConfig* source, PwfConfigRecord target)
	{
		target.Id = *(int*)source;
		DateTime creationDate = gkt(*(FF_DATE*)((byte*)source + 8));
		target.CreationDate = creationDate;
		DateTime updateDate = gkt(*(FF_DATE*)((byte*)source + 12));
		target.UpdateDate = updateDate;
	}

	/// <summary>
	/// Maps a packed file struct to a new managed record. Offsets follow one another without
	/// padding, for example the 32-bit flag at 38 followed directly by a date at 42.
	/// </summary>
	internal unsafe static SdFileRecord iyd(SPwfFile* source)
	{
		SdFileRecord sdFileRecord = new SdFileRecord();
		sdFileRecord.Id = *(int*)source;
		sdFileRecord.FileName = new string(kks((ATL.fq*)((byte*)source + 4)));
		sdFileRecord.DocumentNumber = new string(kks((ATL.fq*)((byte*)source + 28)));
		DateTime documentDate = gkt(*(FF_DATE*)((byte*)source + 32));
		sdFileRecord.DocumentDate = documentDate;
		sdFileRecord.DocumentKind = (short)(*(ushort*)((byte*)source + 36));
		// Any nonzero 32-bit value counts as having an electronic form.
		bool hasElectronicForm = 0 != *(int*)((byte*)source + 38);
		sdFileRecord.HasElectronicForm = hasElectronicForm;
		// State and InternalState are read as 32-bit values and truncated to short; for example
		// 70000 becomes 4464.
		sdFileRecord.State = (short)(*(int*)((byte*)source + 16));
		sdFileRecord.InternalState = (short)(*(int*)((byte*)source + 20));
		DateTime fileCreationDate = gkt(*(FF_DATE*)((byte*)source + 8));
		sdFileRecord.FileCreationDate = fileCreationDate;
		DateTime fileUpdateDate = gkt(*(FF_DATE*)((byte*)source + 12));
		sdFileRecord.FileUpdateDate = fileUpdateDate;
		DateTime creationDate = gkt(*(FF_DATE*)((byte*)source + 42));
		sdFileRecord.CreationDate = creationDate;
		DateTime updateDate = gkt(*(FF_DATE*)((byte*)source + 46));
		sdFileRecord.UpdateDate = updateDate;
		DateTime synchronizationDate = gkt(*(FF_DATE*)((byte*)source + 50));
		sdFileRecord.SynchronizationDate = synchronizationDate;
		sdFileRecord.CompanyId = *(int*)((byte*)source + 76);
		sdFileRecord.DocumentId = *(int*)((byte*)source + 72);
		sdFileRecord.DocumentType = (short)(*(ushort*)((byte*)source + 70));
		// The 16-byte GUID occupies 54–69, directly before DocumentType at 70.
		Guid documentGuid = ToManagedGuid((_GUID*)((byte*)source + 54));
		sdFileRecord.DocumentGuid = documentGuid;
		sdFileRecord.Version = (short)(*(ushort*)((byte*)source + 24));
		sdFileRecord.AcceptedVersion = (short)(*(ushort*)((byte*)source + 26));
		sdFileRecord.RealName = new string(kks((ATL.fq*)((byte*)source + 80)));
		return sdFileRecord;
	}

	/// <summary>
	/// Like the config overload, this refreshes only the id and the CreationDate/UpdateDate pair
	/// taken from 42 and 46.
	/// </summary>
	internal unsafe static void iyc(SPwfFile* source, SdFileRecord target)
	{
		target.Id = *(int*)source;
		DateTime creationDate = gkt(*(FF_DATE*)((byte*)source + 42));
		target.CreationDate = creationDate;
		DateTime updateDate = gkt(*(FF_DATE*)((byte*)source + 46));
		target.UpdateDate = updateDate;
	}

	/// <summary>
	/// Maps a packed task struct to a new managed record; Progress is a double read unaligned at
	/// offset 22.
	/// </summary>
	internal unsafe static PwfTaskRecord iye(SPwfTask* source)
	{
		PwfTaskRecord pwfTaskRecord = new PwfTaskRecord();
		pwfTaskRecord.Id = *(int*)source;
		pwfTaskRecord.CompanyId = *(int*)((byte*)source + 4);
		pwfTaskRecord.State = (short)(*(ushort*)((byte*)source + 8));
		pwfTaskRecord.Description = new string(kks((ATL.fq*)((byte*)source + 10)));
		DateTime startDate = gkt(*(FF_DATE*)((byte*)source + 14));
		pwfTaskRecord.StartDate = startDate;
		DateTime endDate = gkt(*(FF_DATE*)((byte*)source + 18));
		pwfTaskRecord.EndDate = endDate;
		pwfTaskRecord.Progress = (double)(*(double*)((byte*)source + 22));
		DateTime creationDate = gkt(*(FF_DATE*)((byte*)source + 30));
		pwfTaskRecord.CreationDate = creationDate;
		DateTime updateDate = gkt(*(FF_DATE*)((byte*)source + 34));
		pwfTaskRecord.UpdateDate = updateDate;
		pwfTaskRecord.SessionId = *(int*)((byte*)source + 38);
		pwfTaskRecord.UserName = new string(kks((ATL.fq*)((byte*)source + 42)));
		pwfTaskRecord.SdFileId = *(int*)((byte*)source + 46);
		// The GUID occupies 52–67, between TypeTask at 50 and the TaskCode string at 68.
		Guid guidId = ToManagedGuid((_GUID*)((byte*)source + 52));
		pwfTaskRecord.GuidId = guidId;
		pwfTaskRecord.TypeTask = (short)(*(ushort*)((byte*)source + 50));
		pwfTaskRecord.TaskCode = new string(kks((ATL.fq*)((byte*)source + 68)));
		return pwfTaskRecord;
	}

	/// <summary>
	/// Refreshes only the id and the dates at 30 and 34; every other field of target is kept.
	/// </summary>
	internal unsafe static void iyc(SPwfTask* source, PwfTaskRecord target)
	{
		target.Id = *(int*)source;
		DateTime creationDate = gkt(*(FF_DATE*)((byte*)source + 30));
		target.CreationDate = creationDate;
		DateTime updateDate = gkt(*(FF_DATE*)((byte*)source + 34));
		target.UpdateDate = updateDate;
	}

	internal unsafe static void izn()
	{
		_atexit_m(&izo);
	}

	/// <summary>
	/// Posts asynchronously to the window handle stored at offset 32; the result is PostMessage's
	/// nonzero-on-success value.
	/// </summary>
	internal unsafe static int izp(CWnd* self, uint message, uint wParam, int lParam)
	{
		return PostMessageA(*(int*)((byte*)self + 32), message, wParam, lParam);
	}

	internal unsafe static int izv(IPwfService* self)
	{
		return 0;
	}

	/// <summary>
	/// Returns the Pwf object held in the GCHandle slot at offset 4, read through jbg.
	/// </summary>
	internal unsafe static Pwf izx(PwfService* self)
	{
		return jbg((ayf*)((byte*)self + 4));
	}

	/// <summary>
	/// Like jac, this runs the CCObjIdle base initializer, then clears the flag at 160.
	/// </summary>
	internal unsafe static void jab(CPwfTaskList* self, uint unused)
	{
		CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
		*(int*)((byte*)self + 160) = 0;
	}

	internal unsafe static void jac(CPwfFileList* self, uint unused)
	{
		CCObjIdle_CCObjIdle((CCObjIdle*)self, 0u);
		*(int*)((byte*)self + 160) = 0;
	}

	internal unsafe static void jah(std.ayx* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void jai(std.bah* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void jaj(std.bai* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void jak(std.baj* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void jal(std.bak* self, uint unused)
	{
		*(int*)self = 0;
	}

	internal unsafe static void jam(std.bal* self, uint unused)
	{
		*(int*)self = 0;
	}

	/// <summary>
	/// The state argument is not read; the control object is passed to ktq.
	/// </summary>
	internal unsafe static void jao(StateSdConnection state)
	{
		ktq(GetPwfControlObject());
	}

	/// <summary>
	/// The controller sits in the slot at offset 8. jar, jau and jav each return 0 when it is
	/// missing, and otherwise 1 or 0 from their own query.
	/// </summary>
	internal unsafe static int jar(PwfService* self)
	{
		bam* controller = (bam*)((byte*)self + 8);
		if (null != jbl(controller))
		{
			return (jbm(controller).IsSdConfigured() ? 1 : 0);
		}
		return 0;
	}

	internal unsafe static int jau(PwfService* self)
	{
		bam* controller = (bam*)((byte*)self + 8);
		if (null != jbl(controller))
		{
			return (jbm(controller).IsLoggedIn() ? 1 : 0);
		}
		return 0;
	}

	internal unsafe static int jav(PwfService* self)
	{
		bam* controller = (bam*)((byte*)self + 8);
		if (null != jbl(controller))
		{
			return (jbm(controller).IsSdInitialised() ? 1 : 0);
		}
		return 0;
	}

	/// <summary>
	/// Unlike the controller queries, this reads the object at offset 4 without a null check.
	/// </summary>
	internal unsafe static int jaw(PwfService* self)
	{
		return (jbh((ayf*)((byte*)self + 4)).ConfigurationInfo.UseEDS ? 1 : 0);
	}

	/// <summary>
	/// Builds EdsCredentials from the three strings at offsets 0, 4 and 8 of the params struct, in
	/// that order.
	/// </summary>
	internal unsafe static void jax(PwfService* self, SPwfEdsParams* @params)
	{
		jbh((ayf*)((byte*)self + 4)).SetEdsCredentials(new EdsCredentials(new string(kks((ATL.fq*)@params)), new string(kks((ATL.fq*)((byte*)@params + 4))), new string(kks((ATL.fq*)((byte*)@params + 8)))));
	}

	/// <summary>
	/// Sets the extended-functionality flag on the session parameters from whether ktl reports that
	/// activity as nonzero.
	/// </summary>
	internal unsafe static void jay(PwfService* self)
	{
		SessionParameters sessionParameters = jbh((ayf*)((byte*)self + 4)).SessionParameters;
		bool sageDriveExtendedFunctionality = ktl(eFunActivityType.SageDriveExtended) != 0;
		sessionParameters.SageDriveExtendedFunctionality = sageDriveExtendedFunctionality;
	}

	/// <summary>
	/// Creates the empty handle slot for the object that jbg and jbh read later.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static ayf* jbd(ayf* self)
	{
		GCHandle handle = GCHandle.Alloc(null);
		*(int*)self = (int)(IntPtr)handle;
		return self;
	}
}
