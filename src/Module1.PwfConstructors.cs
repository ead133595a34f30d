using System;
using System.Runtime.InteropServices;
using System.Security;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;

internal unsafe partial class Module1
{
	/// <summary>
	/// The base part keeps the host's database at +4; the config repository over that database is
	/// rooted at +8, where iqt reads it.
	/// </summary>
	internal static PwfConfigBtbaseRepository* iqp(PwfConfigBtbaseRepository* self, CXBtbase* pBtbase)
	{
		IPwfConfigRepository repository = new PwfRepository(new SAGEPL.CRUNCHER.CXBtbase(new string(kks((ATL.fq*)pBtbase))));
		*(int*)((byte*)self + 4) = (int)pBtbase;
		iqw(iqu((awc*)((byte*)self + 8)), repository);
		return self;
	}

	internal static PwfFileBtbaseRepository* jrr(PwfFileBtbaseRepository* self, CXBtbase* pBtbase)
	{
		ISdFileRepository repository = new PwfRepository(new SAGEPL.CRUNCHER.CXBtbase(new string(kks((ATL.fq*)pBtbase))));
		*(int*)((byte*)self + 4) = (int)pBtbase;
		SetSdFileRepositoryRoot(InitSdFileRepositoryRoot((bga*)((byte*)self + 8)), repository);
		return self;
	}

	internal static PwfFileDummyService* ktg(PwfFileDummyService* self)
	{
		return self;
	}

	/// <summary>
	/// The document service at +4 works on the Pwf object of the base service.
	/// </summary>
	internal static PwfFileService* iuk(PwfFileService* self, IPwfService* baseService)
	{
		ivg(ive((aye*)((byte*)self + 4)), new DocumentService(izx((PwfService*)baseService)));
		return self;
	}

	/// <summary>
	/// Roots the Pwf object at +4 and its drive controller at +8; connection state changes of the
	/// drive go to jao.
	/// </summary>
	internal static PwfService* PwfService_PwfService(PwfService* self, Pwf pwf)
	{
		*(int*)((byte*)self + 4) = (int)(IntPtr)GCHandle.Alloc(pwf);
		*(int*)((byte*)self + 8) = (int)(IntPtr)GCHandle.Alloc(pwf.DriveController);
		if (pwf.DriveController != null)
		{
			pwf.DriveController.ConnectionStateChanged += jao;
		}
		return self;
	}

	[SecuritySafeCritical]
	internal static Pwf jbg(ayf* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (Pwf)handle.Target;
	}

	internal static Pwf jbh(ayf* self) => jbg(self);

	[SecuritySafeCritical]
	internal static DriveController jbl(bam* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (DriveController)handle.Target;
	}

	internal static DriveController jbm(bam* self) => jbl(self);
}
