using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using evveVan.Engine;

internal partial class Module1
{
	/// <summary>
	/// Frees the handle and zeroes the slot so the slot no longer refers to a freed handle. Calling
	/// it again would pass a zero handle to the conversion.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void cqg(gk* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Assigns through the existing handle in self instead of allocating a new one; self must
	/// already hold a live handle.
	/// </summary>
	internal static unsafe gk* cqh(gk* self, gk* r)
	{
		DataSource dataSource = Module1.crb(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = dataSource;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe DataSource cqi(gk* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (DataSource)gCHandle.Target;
	}

	/// <summary>
	/// Allocates a handle with no target. Later calls assign the target through this same handle.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe go* cqj(go* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe go* cqj(go* self, IIndexStatusHandler t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Copy-construct: self gets its own new handle to the same target, so either one can be freed
	/// on its own.
	/// </summary>
	internal static unsafe go* cqj(go* self, go* r)
	{
		int num = *(int*)r;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		intPtr = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Each holder owns exactly one handle; freeing it twice or freeing a copied slot's source
	/// would break the other holder.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void cqk(go* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Copies only the target object, not the handle, so both holders keep separate handles.
	/// </summary>
	internal static unsafe go* cql(go* self, go* r)
	{
		IIndexStatusHandler indexStatusHandler = Module1.cqm(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = indexStatusHandler;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe IIndexStatusHandler cqm(go* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IIndexStatusHandler)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe IIndexStatusHandler cqn(go* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IIndexStatusHandler)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe gp* cqo(gp* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Pins the progress object behind a new handle. The handle must be freed with cqp, or the
	/// object stays reachable.
	/// </summary>
	internal static unsafe gp* cqo(gp* self, IndexProgressInfo t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void cqp(gp* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe gp* cqq(gp* self, IndexProgressInfo t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe gp* cqq(gp* self, gp* r)
	{
		IndexProgressInfo indexProgressInfo = Module1.cqr(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = indexProgressInfo;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe IndexProgressInfo cqr(gp* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IndexProgressInfo)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe IndexProgressInfo cqs(gp* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IndexProgressInfo)gCHandle.Target;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe gq* cqt(gq* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe gq* cqt(gq* self, IndexFileInfo t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void cqu(gq* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe gq* cqv(gq* self, IndexFileInfo t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe gq* cqv(gq* self, gq* r)
	{
		IndexFileInfo indexFileInfo = Module1.cqw(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = indexFileInfo;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe IndexFileInfo cqw(gq* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IndexFileInfo)gCHandle.Target;
	}

	/// <summary>
	/// Initializes the holder as empty before adopting p, so the release inside crc sees no owned
	/// pointer and frees nothing. Afterwards the holder owns p only when p is non-null.
	/// </summary>
	internal static unsafe gr* cqx(gr* self, InternalApiIndexJob.CJobStatus* p)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
		Module1.crc(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return self;
	}

	internal static unsafe void cqy(gr* self)
	{
		Module1.crc(self);
	}

	internal static unsafe InternalApiIndexJob.CJobStatus* cqz(gr* self)
	{
		return (InternalApiIndexJob.CJobStatus*)(*(int*)self);
	}

	internal static unsafe InternalApiIndexJob.CJobStatus* cra(gr* self)
	{
		return (InternalApiIndexJob.CJobStatus*)(*(int*)self);
	}

	[SecuritySafeCritical]
	internal static unsafe DataSource crb(gk* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (DataSource)gCHandle.Target;
	}

	/// <summary>
	/// Releases the held job status only when the ownership byte at offset 4 is set. The pointer
	/// field is cleared before the destructor and delete run, so a re-entrant call finds nothing
	/// left to free. Both fields are always zero on return.
	/// </summary>
	internal static unsafe void crc(gr* self)
	{
		if (*(byte*)((nint)self + 4) != 0)
		{
			InternalApiIndexJob.CJobStatus* ptr = (InternalApiIndexJob.CJobStatus*)(*(int*)self);
			*(int*)self = 0;
			if (ptr != null)
			{
				Module1.con(ptr);
				Module1.delete(ptr);
			}
		}
		*(int*)self = 0;
		*(sbyte*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Frees any status the holder already owns, then takes ownership of p. A null p leaves the
	/// holder empty and not owning.
	/// </summary>
	internal static unsafe InternalApiIndexJob.CJobStatus* crd(gr* self, InternalApiIndexJob.CJobStatus* p)
	{
		Module1.crc(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return p;
	}

	/// <summary>
	/// Drops the pointer and the ownership flag without freeing, so the caller becomes responsible
	/// for the status.
	/// </summary>
	internal static unsafe void cre(gr* self)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
	}

	/// <summary>
	/// Always runs the destructor; the memory is deleted only when bit 0 of flags is set. For
	/// example, flags 1 destroys and frees, flags 0 only destroys. The returned pointer is dangling
	/// once it has been deleted.
	/// </summary>
	internal static unsafe void* crf(InternalApiIndexJob.CJobStatus* self, uint flags)
	{
		Module1.con(self);
		bool flag = (flags & 1U) != 0U;
		if (flag)
		{
			Module1.delete(self);
		}
		return self;
	}

	/// <summary>
	/// Zeroes every field, then sizes storage to at least one element. For example, aSize 0 or a
	/// negative value becomes 1.
	/// </summary>
	internal static unsafe bx* crg(bx* self, int aSize)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 16) = 0;
		*(sbyte*)((nint)self + 20) = 0;
		int num = ((aSize >= 1) ? aSize : 1);
		aSize = num;
		Module1.axf(self, aSize);
		return self;
	}

	/// <summary>
	/// Releases the storage handle only when it is non-zero, then zeroes the size and count fields
	/// so the object reads as empty.
	/// </summary>
	internal static unsafe void crh(bx* self)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			Module1.DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Returns the index of the first set entry that equals s byte for byte, or -1 when the set is
	/// empty or has no match.
	/// </summary>
	internal static unsafe int cri(DStringSetProperty* self, sbyte* s)
	{
		bool flag = 0 < Module1.bng((DStringSet*)self);
		if (flag)
		{
			int num = 0;
			while (num < Module1.bng((DStringSet*)self))
			{
				sbyte* ptr = Module1.bnq((DStringSet*)self, num);
				sbyte b = *s;
				sbyte b2 = *ptr;
				bool flag2 = b >= b2;
				if (flag2)
				{
					// The offset between the two strings lets one advancing pointer read both of
					// them.
					int num2 = (int)((nint)s - (nint)ptr);
					// The inner loop keeps going only while the current bytes are equal. Reaching
					// the terminator while equal means a full match.
					while (b <= b2)
					{
						bool flag4 = b == 0;
						if (flag4) return num;
						ptr++;
						b = *(sbyte*)(num2 + (nint)ptr);
						b2 = *ptr;
						bool flag5 = b < b2;
						if (flag5) break;
					}
				}
				num++;
			}
		}
		return -1;
	}

	internal static unsafe void crj(DIndexMergeJob* self, int f)
	{
		*(int*)((nint)self + 224) = f;
	}

	internal static unsafe void crk(DIndexJob* self, int v)
	{
		*(int*)((nint)self + 3252) = v;
	}

	/// <summary>
	/// Stores any non-zero v as 1 in a 16-bit flag field; the other flag setters below do the same
	/// at their own offsets.
	/// </summary>
	internal static unsafe void crl(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1138) = (short)num;
	}

	internal static unsafe void crm(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1140) = (short)num;
	}

	internal static unsafe void crn(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1136) = (short)num;
	}

	internal static unsafe void cro(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1130) = (short)num;
	}

	internal static unsafe void crp(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1134) = (short)num;
	}

	internal static unsafe void crq(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1132) = (short)num;
	}

	internal static unsafe void crr(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1128) = (short)num;
	}

	internal static unsafe void crs(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1126) = (short)num;
	}

	internal static unsafe void crt(DIndexJob* self, int v)
	{
		*(int*)((nint)self + 3240) = v;
	}

	internal static unsafe void crw(DStringProperty* self, sbyte* s)
	{
		Module1.bgi(self, s);
	}

	internal static unsafe void bgg(DStringProperty* self, char* ws)
	{
		Module1.cng(self, ws);
	}

	/// <summary>
	/// When the value at offset 4 is 7, the count is read from offset 140 instead of offset 20.
	/// </summary>
	internal static unsafe int csb(dtsIndexProgressInfo* self)
	{
		bool flag = *(int*)((nint)self + 4) == 7;
		if (flag)
		{
			return *(int*)((nint)self + 140);
		}
		return *(int*)((nint)self + 20);
	}

	/// <summary>
	/// Must run only on a section that cse initialized, and only once.
	/// </summary>
	internal static unsafe void csd(DCriticalSection* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	internal static unsafe DCriticalSection* cse(DCriticalSection* self)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return self;
	}

	internal static unsafe void csf(DListIndexJob* self, int v)
	{
		*(int*)((nint)self + 288) = v;
	}

	internal static unsafe void csg(DListIndexJob* self, int v)
	{
		*(int*)((nint)self + 292) = v;
	}

	internal static unsafe dtsErrorInfo* csh(DJobBase* self)
	{
		return (dtsErrorInfo*)((nint)self + 8);
	}

	/// <summary>
	/// Same ownership scheme as the job status holder: the byte at offset 4 marks whether the held
	/// options are owned and must be freed.
	/// </summary>
	internal static unsafe gw* csi(gw* self, DOptions* p)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
		Module1.csl(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return self;
	}

	internal static unsafe void csj(gw* self)
	{
		Module1.csl(self);
	}

	internal static unsafe DOptions* csk(gw* self)
	{
		return (DOptions*)(*(int*)self);
	}

	/// <summary>
	/// Destroys and deletes the options only when they are owned. Both fields end up zero in every
	/// case.
	/// </summary>
	internal static unsafe void csl(gw* self)
	{
		if (*(byte*)((nint)self + 4) != 0)
		{
			DOptions* ptr = (DOptions*)(*(int*)self);
			*(int*)self = 0;
			if (ptr != null)
			{
				Module1.cnj(ptr);
				Module1.delete(ptr);
			}
		}
		*(int*)self = 0;
		*(sbyte*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Frees any owned options before adopting p; a null p leaves the holder not owning.
	/// </summary>
	internal static unsafe DOptions* csm(gw* self, DOptions* p)
	{
		Module1.csl(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return p;
	}

	/// <summary>
	/// Releases ownership without freeing the options.
	/// </summary>
	internal static unsafe void csn(gw* self)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
	}

	internal static unsafe uint* cso(br* self)
	{
		return (uint*)(*(int*)((nint)self + 8));
	}

	internal static unsafe int csp(br* self)
	{
		return *(int*)((nint)self + 4);
	}

	/// <summary>
	/// Same setup as crg: all fields start zeroed and the requested size is raised to at least 1.
	/// </summary>
	internal static unsafe br* csq(br* self, int aSize)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 16) = 0;
		*(sbyte*)((nint)self + 20) = 0;
		int num = ((aSize >= 1) ? aSize : 1);
		aSize = num;
		Module1.css(self, aSize);
		return self;
	}

	internal static unsafe void csr(br* self)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			Module1.DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Frees the storage but leaves the size and count fields as they were.
	/// </summary>
	internal static unsafe void cst(br* self)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			Module1.DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
	}

	/// <summary>
	/// Replaces the storage with tempNewArray and takes ownership of it; the old storage is freed
	/// first.
	/// </summary>
	internal static unsafe void csv(br* self, int aSize, uint* tempNewArray)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			Module1.DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
		*(int*)((nint)self + 8) = (int)tempNewArray;
		*(int*)self = aSize;
	}

	/// <summary>
	/// Passes the raw native handle through with no zero check, unlike the selection helpers below.
	/// </summary>
	internal static unsafe void* csx(dtsSearchFilter* self, int iIndex)
	{
		return dtsSF_GetIndexPath((void*)*(int*)self, iIndex);
	}

	internal static unsafe void* csy(dtsSearchFilter* self, int iIndex)
	{
		return dtsSF_GetItems((void*)*(int*)self, iIndex);
	}

	/// <summary>
	/// A zero filter handle gives -1 without calling native code.
	/// </summary>
	internal static unsafe int csz(dtsSearchFilter* self, sbyte* name)
	{
		uint num = (uint)(*(int*)self);
		return ((num == 0U) ? (-1) : dtsSF_Write((void*)num, name));
	}

	/// <summary>
	/// Frees any filter already held before reading a new one by name. The handle is cleared before
	/// the free, so a failed read leaves it zero rather than stale. Returns 0 when the read
	/// produced a filter and -1 otherwise; ~(-1) is 0.
	/// </summary>
	internal static unsafe int cta(dtsSearchFilter* self, sbyte* name)
	{
		uint num = (uint)(*(int*)self);
		bool flag = num != 0U;
		if (flag)
		{
			uint num2 = num;
			*(int*)self = 0;
			dtsSF_Free((void*)num2);
		}
		void* ptr = dtsSF_Read(name);
		*(int*)self = (int)ptr;
		int num3 = -1;
		bool flag2 = ptr != null;
		if (flag2)
		{
			num3 = ~num3;
		}
		return num3;
	}

	internal static unsafe int ctb(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		return dtsSF_Equals((void*)*(int*)self, (void*)*(int*)other);
	}

	internal static unsafe void ctc(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		dtsSF_Or((void*)*(int*)self, (void*)*(int*)other);
	}

	internal static unsafe void ctd(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		dtsSF_AndNot((void*)*(int*)self, (void*)*(int*)other);
	}

	internal static unsafe void cte(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		dtsSF_And((void*)*(int*)self, (void*)*(int*)other);
	}

	internal static unsafe dtsSearchJob* ctf(DSearchJob* self)
	{
		return (dtsSearchJob*)((nint)self + 460);
	}

	/// <summary>
	/// Selection calls are skipped silently when the filter handle is zero.
	/// </summary>
	internal static unsafe void ctg(dtsSearchFilter* self, int iIndex, dtsSearchJob* searchJob, int fSelected)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectItemsBySearch((void*)num, iIndex, searchJob, fSelected);
		}
	}

	internal static unsafe void cth(DSearchJob* self, int v)
	{
		*(int*)((nint)self + 3716) = v;
	}

	internal static unsafe void cti(dtsSearchFilter* self, int iIndex, uint* idList, uint idCount, int fSelected)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SetSelections((void*)num, iIndex, idList, idCount, fSelected);
		}
	}

	internal static unsafe void ctj(dtsSearchFilter* self, int iIndex, uint firstId, uint lastId, int fSelected)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectItems((void*)num, iIndex, firstId, lastId, fSelected);
		}
	}

	internal static unsafe void ctk(dtsSearchFilter* self, int iIndex)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectNone((void*)num, iIndex);
		}
	}

	internal static unsafe void ctl(dtsSearchFilter* self, int iIndex)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectAll((void*)num, iIndex);
		}
	}

	/// <summary>
	/// Frees the current filter, then stores a copy of the other filter, so the two never share one
	/// native handle.
	/// </summary>
	internal static unsafe void ctm(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		uint num = (uint)(*(int*)self);
		bool flag = num != 0U;
		if (flag)
		{
			uint num2 = num;
			*(int*)self = 0;
			dtsSF_Free((void*)num2);
		}
		*(int*)self = (int)dtsSF_Copy((void*)*(int*)other);
	}

	/// <summary>
	/// Copy-constructs the filter: the handle starts at zero, so nothing is freed before the copy
	/// is stored.
	/// </summary>
	internal static unsafe dtsSearchFilter* chh(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		*(int*)self = 0;
		*(int*)self = (int)dtsSF_Copy((void*)*(int*)other);
		return self;
	}

	internal static unsafe int ctn(dtsSearchFilter* self)
	{
		return dtsSF_GetIndexCount((void*)*(int*)self);
	}

	internal static unsafe void* cto(dtsIndexCache* self)
	{
		return (void*)(*(int*)((nint)self + 4));
	}

	internal static unsafe void cts(SearchJobStatus* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	internal static unsafe void ctu(NetSearchJob* self, dtsMessage* msg)
	{
		Module1.cbf((DSearchJob*)self, msg);
	}

	/// <summary>
	/// Records the running totals, then, only when a search status handler is present, wraps the
	/// native item and passes it to OnFound.
	/// </summary>
	internal static unsafe void ctv(NetSearchJob* self, int totalFiles, int totalHits, sbyte* name, int hitsInFile, dtsSearchResultsItem* item)
	{
		*(int*)((nint)self + 3780) = totalFiles;
		*(int*)((nint)self + 3784) = totalHits;
		// The status handler's handle sits at offset 4048 and the result item's handle at offset
		// 4052 within the job.
		NetSearchJob* tempHandle = (NetSearchJob*)((nint)self + 4048);
		bool flag = Module1.cuf((gx*)tempHandle) != null;
		if (flag)
		{
			NetSearchJob* tempHandle2 = (NetSearchJob*)((nint)self + 4052);
			Module1.cuj((gz*)tempHandle2, Converters.MakeResultsItem(item));
			// The veto flag is reset before each callback, so a veto from an earlier item does not
			// carry over.
			Module1.cul((gz*)tempHandle2).VetoThisItem = false;
			Module1.cug((gx*)tempHandle).OnFound(Module1.cuk((gz*)tempHandle2));
			bool vetoThisItem = Module1.cul((gz*)tempHandle2).VetoThisItem;
			// A veto from the handler sets the byte at offset 3752. It is never cleared here, so
			// later items do not undo it.
			if (vetoThisItem)
			{
				*(sbyte*)((nint)self + 3752) = 1;
			}
		}
	}

	/// <summary>
	/// Forwards the file name to the handler only when one is set; the counts are not passed on.
	/// </summary>
	internal static unsafe void ctw(NetSearchJob* self, sbyte* file, int toSearch, int searched)
	{
		NetSearchJob* tempHandle = (NetSearchJob*)((nint)self + 4048);
		bool flag = Module1.cuf((gx*)tempHandle) != null;
		if (flag)
		{
			Module1.cug((gx*)tempHandle).OnSearchingFile(Module1.ToNetString(file));
		}
	}

	internal static unsafe void ctx(NetSearchJob* self, sbyte* indexPath)
	{
		NetSearchJob* tempHandle = (NetSearchJob*)((nint)self + 4048);
		bool flag = Module1.cuf((gx*)tempHandle) != null;
		if (flag)
		{
			Module1.cug((gx*)tempHandle).OnSearchingIndex(Module1.ToNetString(indexPath));
		}
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe gx* cuc(gx* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe gx* cuc(gx* self, ISearchStatusHandler t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Creates an independent handle to the same handler, as the other copy constructors do.
	/// </summary>
	internal static unsafe gx* cuc(gx* self, gx* r)
	{
		int num = *(int*)r;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		intPtr = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void cud(gx* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe gx* cue(gx* self, ISearchStatusHandler t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe gx* cue(gx* self, gx* r)
	{
		ISearchStatusHandler searchStatusHandler = Module1.cuf(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = searchStatusHandler;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler cuf(gx* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler cug(gx* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler)gCHandle.Target;
	}

	/// <summary>
	/// The item handle starts with no target; ctv fills it for each result.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe gz* cuh(gz* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void cui(gz* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe gz* cuj(gz* self, SearchResultsItem t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe SearchResultsItem cuk(gz* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (SearchResultsItem)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe SearchResultsItem cul(gz* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (SearchResultsItem)gCHandle.Target;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe gy* cum(gy* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe gy* cum(gy* self, ISearchStatusHandler2 t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe gy* cum(gy* self, gy* r)
	{
		int num = *(int*)r;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		intPtr = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void cun(gy* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe gy* cuo(gy* self, ISearchStatusHandler2 t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe gy* cuo(gy* self, gy* r)
	{
		ISearchStatusHandler2 searchStatusHandler = Module1.cup(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = searchStatusHandler;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler2 cup(gy* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler2)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler2 cuq(gy* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler2)gCHandle.Target;
	}

	/// <summary>
	/// Stores the cache pointer as a 32-bit value, so this layout assumes a 32-bit process.
	/// </summary>
	internal static unsafe void cur(DSearchJob* self, void* hCache)
	{
		*(int*)((nint)self + 3702) = (int)hCache;
	}

	internal static unsafe void cus(DSearchJob* self, void* hFilter)
	{
		*(int*)((nint)self + 3670) = (int)hFilter;
	}

	internal static unsafe void cut(DSearchJob* self, int v)
	{
		*(int*)((nint)self + 3740) = v;
	}

	internal static unsafe void cuu(DSearchJob* self, int v)
	{
		*(int*)((nint)self + 3662) = v;
	}

	internal static unsafe void cuv(DSearchJob* self, short v)
	{
		*(short*)((nint)self + 3656) = v;
	}
}
