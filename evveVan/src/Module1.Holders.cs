/*
 * Bridges managed objects and native engine structures that keep them in raw memory. Each ...Root
 * slot is a four-byte cell that holds a GCHandle value. Init allocates the handle, Assign
 * retargets it in place, Get reads its target, and Free releases it and zeroes the cell, so each
 * Init must be matched by one Free. The ...Ptr holders pair a native pointer at offset 0 with an
 * ownership byte at offset 4, and Reset destroys and deletes the object only while that byte is
 * set. The other methods read and write fixed offsets in native jobs, arrays and filters, wrap a
 * filter handle for the dtsSF_ functions, and pass native search callbacks on to a managed handler
 * held in a root slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using evveVan.Engine;

internal partial class Module1
{
	/// <summary>
	/// Releases the handle stored in the slot and writes 0 back, so a later read sees an empty slot
	/// rather than a freed handle value. It must run once for each initialized slot.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDataSourceRoot(DataSourceRoot* self)
	{
		// The slot stores the handle as a 32-bit int. Widening it back to an IntPtr and casting to
		// GCHandle recovers the same handle only while handle values fit in 32 bits.
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Copies the target of r into the handle that self already holds. No new handle is allocated,
	/// and r keeps its own handle, so both slots still need their own Free.
	/// </summary>
	internal static unsafe DataSourceRoot* AssignDataSourceRoot(DataSourceRoot* self, DataSourceRoot* r)
	{
		DataSource dataSource = GetDataSourceRootTarget(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = dataSource;
		return self;
	}

	/// <summary>
	/// Returns the same object as GetDataSourceRootTarget. Both read the target of the stored
	/// handle and return null when the handle has no target.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe DataSource GetDataSourceRootValue(DataSourceRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (DataSource)gCHandle.Target;
	}

	/// <summary>
	/// Allocates a handle with no target, so the slot is ready to Assign into later. The handle
	/// itself still has to be freed even though it points at nothing.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe IndexStatusHandlerRoot* InitIndexStatusHandlerRoot(IndexStatusHandlerRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// GCHandle.Alloc with the default Normal type keeps t reachable for as long as the handle
	/// lives, even while only native memory refers to it.
	/// </summary>
	internal static unsafe IndexStatusHandlerRoot* InitIndexStatusHandlerRoot(IndexStatusHandlerRoot* self, IIndexStatusHandler t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Copy-initializes self from r by allocating a second, independent handle to r's current
	/// target. Afterwards self and r each own a handle, and retargeting or freeing one leaves the
	/// other untouched.
	/// </summary>
	internal static unsafe IndexStatusHandlerRoot* InitIndexStatusHandlerRoot(IndexStatusHandlerRoot* self, IndexStatusHandlerRoot* r)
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
	internal static unsafe void FreeIndexStatusHandlerRoot(IndexStatusHandlerRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Retargets self to r's current target without allocating. This follows the same ownership
	/// rule as the DataSource variant: both slots are still freed separately.
	/// </summary>
	internal static unsafe IndexStatusHandlerRoot* AssignIndexStatusHandlerRoot(IndexStatusHandlerRoot* self, IndexStatusHandlerRoot* r)
	{
		IIndexStatusHandler indexStatusHandler = GetIndexStatusHandlerRootTarget(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = indexStatusHandler;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe IIndexStatusHandler GetIndexStatusHandlerRootTarget(IndexStatusHandlerRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IIndexStatusHandler)gCHandle.Target;
	}

	/// <summary>
	/// Target and Value return the same object. The cast throws InvalidCastException if the handle
	/// holds an object that does not implement IIndexStatusHandler.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IIndexStatusHandler GetIndexStatusHandlerRootValue(IndexStatusHandlerRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IIndexStatusHandler)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe IndexProgressInfoRoot* InitIndexProgressInfoRoot(IndexProgressInfoRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// Pins the progress object behind a new handle. The handle must be freed with FreeIndexProgressInfoRoot, or the
	/// object stays reachable.
	/// </summary>
	internal static unsafe IndexProgressInfoRoot* InitIndexProgressInfoRoot(IndexProgressInfoRoot* self, IndexProgressInfo t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeIndexProgressInfoRoot(IndexProgressInfoRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Replaces the handle's target with t and drops the hold on the previous target. Passing null
	/// leaves the slot allocated but empty, so Free is still required.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe IndexProgressInfoRoot* AssignIndexProgressInfoRoot(IndexProgressInfoRoot* self, IndexProgressInfo t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe IndexProgressInfoRoot* AssignIndexProgressInfoRoot(IndexProgressInfoRoot* self, IndexProgressInfoRoot* r)
	{
		IndexProgressInfo indexProgressInfo = GetIndexProgressInfoRootTarget(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = indexProgressInfo;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe IndexProgressInfo GetIndexProgressInfoRootTarget(IndexProgressInfoRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IndexProgressInfo)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe IndexProgressInfo GetIndexProgressInfoRootValue(IndexProgressInfoRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IndexProgressInfo)gCHandle.Target;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe IndexFileInfoRoot* InitIndexFileInfoRoot(IndexFileInfoRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe IndexFileInfoRoot* InitIndexFileInfoRoot(IndexFileInfoRoot* self, IndexFileInfo t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeIndexFileInfoRoot(IndexFileInfoRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Same in-place retargeting as the progress-info overload. The handle value in the slot never
	/// changes, so code that copied the slot sees the new target too.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe IndexFileInfoRoot* AssignIndexFileInfoRoot(IndexFileInfoRoot* self, IndexFileInfo t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe IndexFileInfoRoot* AssignIndexFileInfoRoot(IndexFileInfoRoot* self, IndexFileInfoRoot* r)
	{
		IndexFileInfo indexFileInfo = GetIndexFileInfoRootTarget(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = indexFileInfo;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe IndexFileInfo GetIndexFileInfoRootTarget(IndexFileInfoRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (IndexFileInfo)gCHandle.Target;
	}

	/// <summary>
	/// Initializes the holder as empty before adopting p, so the release inside ResetJobStatusPtr sees no owned
	/// pointer and frees nothing. Afterwards the holder owns p only when p is non-null.
	/// </summary>
	internal static unsafe JobStatusPtr* InitJobStatusPtr(JobStatusPtr* self, InternalApiIndexJob.CJobStatus* p)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
		ResetJobStatusPtr(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return self;
	}

	/// <summary>
	/// Destroying the holder is the same as resetting it. An owned status object is destroyed and
	/// deleted, and an unowned one is left alone.
	/// </summary>
	internal static unsafe void DestroyJobStatusPtr(JobStatusPtr* self)
	{
		ResetJobStatusPtr(self);
	}

	/// <summary>
	/// Get and Deref both return the raw pointer without transferring ownership. The holder still
	/// frees the object on its next Reset or Destroy.
	/// </summary>
	internal static unsafe InternalApiIndexJob.CJobStatus* GetJobStatus(JobStatusPtr* self)
	{
		return (InternalApiIndexJob.CJobStatus*)(*(int*)self);
	}

	internal static unsafe InternalApiIndexJob.CJobStatus* DerefJobStatus(JobStatusPtr* self)
	{
		return (InternalApiIndexJob.CJobStatus*)(*(int*)self);
	}

	[SecuritySafeCritical]
	internal static unsafe DataSource GetDataSourceRootTarget(DataSourceRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (DataSource)gCHandle.Target;
	}

	/// <summary>
	/// Releases the held status object only when the ownership byte at offset 4 is set. The pointer
	/// slot is cleared before DestroyJobStatus and delete run, so the holder never refers to an
	/// object that is being torn down. Both fields end at zero in every case, leaving an empty,
	/// non-owning holder.
	/// </summary>
	internal static unsafe void ResetJobStatusPtr(JobStatusPtr* self)
	{
		if (*(byte*)((nint)self + 4) != 0)
		{
			InternalApiIndexJob.CJobStatus* ptr = (InternalApiIndexJob.CJobStatus*)(*(int*)self);
			*(int*)self = 0;
			if (ptr != null)
			{
				DestroyJobStatus(ptr);
				delete(ptr);
			}
		}
		*(int*)self = 0;
		*(sbyte*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Takes ownership of p after releasing whatever the holder owned before, and returns p. p must
	/// not be the pointer the holder already owns, because Reset deletes that object before p is
	/// stored. Passing null leaves the holder empty with a flag of 0.
	/// </summary>
	internal static unsafe InternalApiIndexJob.CJobStatus* SetJobStatus(JobStatusPtr* self, InternalApiIndexJob.CJobStatus* p)
	{
		ResetJobStatusPtr(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return p;
	}

	/// <summary>
	/// Drops the pointer and the ownership flag without destroying the object. Use this instead of
	/// Reset when the object must outlive the holder; the caller then has to free it.
	/// </summary>
	internal static unsafe void ClearJobStatusPtr(JobStatusPtr* self)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
	}

	/// <summary>
	/// Always runs DestroyJobStatus, and frees the memory only when bit 0 of flags is set. For
	/// example, flags 1 destroys and deletes, while flags 0 only destroys. It returns self either
	/// way, so after a call with bit 0 set the returned address must not be dereferenced.
	/// </summary>
	internal static unsafe void* DeleteJobStatus(InternalApiIndexJob.CJobStatus* self, uint flags)
	{
		DestroyJobStatus(self);
		bool flag = (flags & 1U) != 0U;
		if (flag)
		{
			delete(self);
		}
		return self;
	}

	/// <summary>
	/// Zeroes every field so that ReserveJobArray sees an array with no buffer, then reserves room
	/// for at least one element. For example, aSize 0 or -3 becomes 1, and aSize 8 stays 8.
	/// </summary>
	internal static unsafe JobArray* InitJobArray(JobArray* self, int aSize)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 16) = 0;
		*(sbyte*)((nint)self + 20) = 0;
		aSize = ((aSize >= 1) ? aSize : 1);
		ReserveJobArray(self, aSize);
		return self;
	}

	/// <summary>
	/// Frees the buffer at offset 8 only when one exists and clears that slot, then zeroes the
	/// fields at offsets 0 and 4. An array whose buffer is already null goes through without a
	/// DeleteArray call.
	/// </summary>
	internal static unsafe void DestroyJobArray(JobArray* self)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Searches linearly for an entry equal to the NUL-terminated string s and returns its index,
	/// or -1 if there is none. An empty set skips the loop and returns -1. The count is read again
	/// on every pass.
	/// </summary>
	internal static unsafe int StringSetPropertyIndexOf(DStringSetProperty* self, sbyte* s)
	{
		bool flag = 0 < StringSetCount((DStringSet*)self);
		if (flag)
		{
			int num = 0;
			while (num < StringSetCount((DStringSet*)self))
			{
				sbyte* ptr = StringSetAt((DStringSet*)self, num);
				sbyte b = *s;
				sbyte b2 = *ptr;
				// Entries whose first byte is greater than the first byte of s are skipped at
				// once; otherwise the inner loop walks both strings.
				bool flag2 = b >= b2;
				if (flag2)
				{
					// num2 is the distance from the entry to s. Adding it to ptr reads the
					// matching byte of s while only ptr is advanced.
					int num2 = (int)((nint)s - (nint)ptr);
					// The loop continues only while both bytes are equal: b > b2 fails the loop
					// condition and b < b2 breaks out. Reaching a shared 0 means both strings
					// ended together. For example, s "ab" against the entry "ac" breaks at 'b' <
					// 'c', and against "ab" it reaches 0 and returns the index.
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

	internal static unsafe void SetMergeFlags(DIndexMergeJob* self, int f)
	{
		*(int*)((nint)self + 224) = f;
	}

	internal static unsafe void SetStartingDocId(DIndexJob* self, int v)
	{
		*(int*)((nint)self + 3252) = v;
	}

	/// <summary>
	/// The flag setters turn any nonzero v into 1 before storing it in a 16-bit field. So v = 5 or
	/// -1 is stored as 1, and only 0 stores 0.
	/// </summary>
	internal static unsafe void SetCreateAccentSensitive(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1138) = (short)num;
	}

	internal static unsafe void SetCreateRelativePaths(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1140) = (short)num;
	}

	internal static unsafe void SetCreateCaseSensitive(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1136) = (short)num;
	}

	internal static unsafe void SetActionRemoveListed(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1130) = (short)num;
	}

	internal static unsafe void SetActionCompress(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1134) = (short)num;
	}

	internal static unsafe void SetActionRemoveDeleted(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1132) = (short)num;
	}

	internal static unsafe void SetActionAdd(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1128) = (short)num;
	}

	internal static unsafe void SetActionCreate(DIndexJob* self, int v)
	{
		int num = (v != 0) ? 1 : 0;
		*(short*)((nint)self + 1126) = (short)num;
	}

	internal static unsafe void SetIndexingFlags(DIndexJob* self, int v)
	{
		*(int*)((nint)self + 3240) = v;
	}

	/// <summary>
	/// The narrow and wide overloads choose the matching assign routine by the pointer type of the
	/// argument.
	/// </summary>
	internal static unsafe void SetStringPropertyText(DStringProperty* self, sbyte* s)
	{
		StringPropertyAssign(self, s);
	}

	internal static unsafe void SetStringPropertyText(DStringProperty* self, char* ws)
	{
		StringPropertyAssignWide(self, ws);
	}

	/// <summary>
	/// Returns the raw counter from the native structure as it is. The value at offset 4 decides
	/// whether offset 140 or offset 20 is read, and no clamping is applied here.
	/// </summary>
	internal static unsafe int GetFilePercentDone(dtsIndexProgressInfo* self)
	{
		bool flag = *(int*)((nint)self + 4) == 7;
		if (flag)
		{
			return *(int*)((nint)self + 140);
		}
		return *(int*)((nint)self + 20);
	}

	/// <summary>
	/// Must run only on a section that InitCriticalSection initialized, and only once.
	/// </summary>
	internal static unsafe void DestroyCriticalSection(DCriticalSection* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	/// <summary>
	/// Must run before the section is used for locking, and must be paired with exactly one
	/// DestroyCriticalSection.
	/// </summary>
	internal static unsafe DCriticalSection* InitCriticalSection(DCriticalSection* self)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return self;
	}

	internal static unsafe void SetListIndexOutputToString(DListIndexJob* self, int v)
	{
		*(int*)((nint)self + 288) = v;
	}

	internal static unsafe void SetListIndexOutputStringMaxSize(DListIndexJob* self, int v)
	{
		*(int*)((nint)self + 292) = v;
	}

	/// <summary>
	/// Returns an address inside the job at offset 8, not a copy. The error info is valid only
	/// while the job lives, and it reflects any later changes to the job.
	/// </summary>
	internal static unsafe dtsErrorInfo* GetErrorInfo(DJobBase* self)
	{
		return (dtsErrorInfo*)((nint)self + 8);
	}

	/// <summary>
	/// Uses the same holder scheme as InitJobStatusPtr. Clearing first makes the inner Reset do
	/// nothing, then p is adopted and owned only when it is non-null.
	/// </summary>
	internal static unsafe OptionsPtr* InitOptionsPtr(OptionsPtr* self, DOptions* p)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
		ResetOptionsPtr(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return self;
	}

	internal static unsafe void DestroyOptionsPtr(OptionsPtr* self)
	{
		ResetOptionsPtr(self);
	}

	internal static unsafe DOptions* GetOptions(OptionsPtr* self)
	{
		return (DOptions*)(*(int*)self);
	}

	/// <summary>
	/// Follows the same order as ResetJobStatusPtr: the slot is cleared before DestroyOptions and
	/// delete run, and only an owned pointer is released.
	/// </summary>
	internal static unsafe void ResetOptionsPtr(OptionsPtr* self)
	{
		if (*(byte*)((nint)self + 4) != 0)
		{
			DOptions* ptr = (DOptions*)(*(int*)self);
			*(int*)self = 0;
			if (ptr != null)
			{
				DestroyOptions(ptr);
				delete(ptr);
			}
		}
		*(int*)self = 0;
		*(sbyte*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Replaces the owned options and returns p. p must differ from the pointer already held,
	/// because Reset deletes that one before the new value is stored.
	/// </summary>
	internal static unsafe DOptions* SetOptions(OptionsPtr* self, DOptions* p)
	{
		ResetOptionsPtr(self);
		*(int*)self = (int)p;
		int num = (p != null) ? 1 : 0;
		*(sbyte*)((nint)self + 4) = (sbyte)num;
		return p;
	}

	/// <summary>
	/// Forgets the pointer without destroying it. The options object must then be freed by whoever
	/// took it over.
	/// </summary>
	internal static unsafe void ClearOptionsPtr(OptionsPtr* self)
	{
		*(sbyte*)((nint)self + 4) = 0;
		*(int*)self = 0;
	}

	/// <summary>
	/// Returns the buffer pointer stored at offset 8. It is null after FreeUIntArrayData or
	/// DestroyUIntArray.
	/// </summary>
	internal static unsafe uint* GetUIntArrayData(UIntArray* self)
	{
		return (uint*)(*(int*)((nint)self + 8));
	}

	internal static unsafe int GetUIntArrayCount(UIntArray* self)
	{
		return *(int*)((nint)self + 4);
	}

	/// <summary>
	/// Same setup as InitJobArray: all fields start zeroed and the requested size is raised to at least 1.
	/// </summary>
	internal static unsafe UIntArray* InitUIntArray(UIntArray* self, int aSize)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 16) = 0;
		*(sbyte*)((nint)self + 20) = 0;
		aSize = ((aSize >= 1) ? aSize : 1);
		ReserveUIntArray(self, aSize);
		return self;
	}

	internal static unsafe void DestroyUIntArray(UIntArray* self)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
	}

	/// <summary>
	/// Unlike DestroyUIntArray, this releases only the buffer; the fields at offsets 0 and 4 keep
	/// their old values.
	/// </summary>
	internal static unsafe void FreeUIntArrayData(UIntArray* self)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
	}

	/// <summary>
	/// Frees the current buffer, then adopts tempNewArray, which the array now owns and later frees
	/// through DeleteArray. Offset 0 receives aSize, but the value GetUIntArrayCount reads at
	/// offset 4 is left unchanged, so a caller that changes the number of elements must update it
	/// separately.
	/// </summary>
	internal static unsafe void ReplaceUIntArrayData(UIntArray* self, int aSize, uint* tempNewArray)
	{
		uint num = (uint)(*(int*)((nint)self + 8));
		if (num != 0U)
		{
			DeleteArray((void*)num);
			*(int*)((nint)self + 8) = 0;
		}
		*(int*)((nint)self + 8) = (int)tempNewArray;
		*(int*)self = aSize;
	}

	/// <summary>
	/// These calls pass the handle as it is. The Select methods below instead skip the native call
	/// when the handle is 0.
	/// </summary>
	internal static unsafe void* SearchFilterGetIndexPath(dtsSearchFilter* self, int iIndex)
	{
		return dtsSF_GetIndexPath((void*)*(int*)self, iIndex);
	}

	internal static unsafe void* SearchFilterGetItems(dtsSearchFilter* self, int iIndex)
	{
		return dtsSF_GetItems((void*)*(int*)self, iIndex);
	}

	/// <summary>
	/// Returns -1 without calling dtsSF_Write when the filter holds no handle; otherwise it returns
	/// the result of the write.
	/// </summary>
	internal static unsafe int SearchFilterWrite(dtsSearchFilter* self, sbyte* name)
	{
		uint num = (uint)(*(int*)self);
		return ((num == 0U) ? (-1) : dtsSF_Write((void*)num, name));
	}

	/// <summary>
	/// Replaces any existing filter with one read from name. The slot is zeroed before dtsSF_Free,
	/// so it never holds a freed handle.
	/// </summary>
	internal static unsafe int SearchFilterRead(dtsSearchFilter* self, sbyte* name)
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
		// On success ~(-1) gives 0. On failure the result stays -1 and the slot is left holding
		// null.
		int num3 = -1;
		bool flag2 = ptr != null;
		if (flag2)
		{
			num3 = ~num3;
		}
		return num3;
	}

	/// <summary>
	/// Equals and the set operations below pass both handles straight through to the dtsSF_
	/// functions.
	/// </summary>
	internal static unsafe int SearchFilterEquals(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		return dtsSF_Equals((void*)*(int*)self, (void*)*(int*)other);
	}

	internal static unsafe void SearchFilterOr(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		dtsSF_Or((void*)*(int*)self, (void*)*(int*)other);
	}

	internal static unsafe void SearchFilterAndNot(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		dtsSF_AndNot((void*)*(int*)self, (void*)*(int*)other);
	}

	internal static unsafe void SearchFilterAnd(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		dtsSF_And((void*)*(int*)self, (void*)*(int*)other);
	}

	/// <summary>
	/// Returns an address inside the job at offset 460. It aliases the job's memory and shares its
	/// lifetime.
	/// </summary>
	internal static unsafe dtsSearchJob* GetSearchJobStruct(DSearchJob* self)
	{
		return (dtsSearchJob*)((nint)self + 460);
	}

	/// <summary>
	/// Each Select method does nothing when the filter holds no handle, so a call on an empty
	/// filter has no effect.
	/// </summary>
	internal static unsafe void SearchFilterSelectItemsBySearch(dtsSearchFilter* self, int iIndex, dtsSearchJob* searchJob, int fSelected)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectItemsBySearch((void*)num, iIndex, searchJob, fSelected);
		}
	}

	internal static unsafe void SetUnindexedSearchFlags(DSearchJob* self, int v)
	{
		*(int*)((nint)self + 3716) = v;
	}

	internal static unsafe void SearchFilterSetSelections(dtsSearchFilter* self, int iIndex, uint* idList, uint idCount, int fSelected)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SetSelections((void*)num, iIndex, idList, idCount, fSelected);
		}
	}

	internal static unsafe void SearchFilterSelectItems(dtsSearchFilter* self, int iIndex, uint firstId, uint lastId, int fSelected)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectItems((void*)num, iIndex, firstId, lastId, fSelected);
		}
	}

	internal static unsafe void SearchFilterSelectNone(dtsSearchFilter* self, int iIndex)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectNone((void*)num, iIndex);
		}
	}

	internal static unsafe void SearchFilterSelectAll(dtsSearchFilter* self, int iIndex)
	{
		uint num = (uint)(*(int*)self);
		if (num != 0U)
		{
			dtsSF_SelectAll((void*)num, iIndex);
		}
	}

	/// <summary>
	/// Frees self's filter first, zeroing the slot before the free, then stores a copy of other's
	/// filter. Afterwards self and other hold separate handles, and each is freed on its own.
	/// </summary>
	internal static unsafe void SearchFilterAssign(dtsSearchFilter* self, dtsSearchFilter* other)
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
	/// Used for construction: self holds nothing yet, so nothing is freed before the copy is
	/// stored.
	/// </summary>
	internal static unsafe dtsSearchFilter* SearchFilterCopyConstruct(dtsSearchFilter* self, dtsSearchFilter* other)
	{
		*(int*)self = 0;
		*(int*)self = (int)dtsSF_Copy((void*)*(int*)other);
		return self;
	}

	internal static unsafe int SearchFilterGetIndexCount(dtsSearchFilter* self)
	{
		return dtsSF_GetIndexCount((void*)*(int*)self);
	}

	internal static unsafe void* GetIndexCacheHandle(dtsIndexCache* self)
	{
		return (void*)(*(int*)((nint)self + 4));
	}

	/// <summary>
	/// Deletes the critical section at the start of the status structure and leaves its other
	/// fields as they are.
	/// </summary>
	internal static unsafe void DestroySearchJobStatus(SearchJobStatus* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
	}

	/// <summary>
	/// Passes the message to the base search-job handler. The cast requires NetSearchJob to begin
	/// with the DSearchJob layout.
	/// </summary>
	internal static unsafe void OnSearchJobMessage(NetSearchJob* self, dtsMessage* msg)
	{
		HandleSearchJobMessage((DSearchJob*)self, msg);
	}

	/// <summary>
	/// Records the running totals at offsets 3780 and 3784 on every call, even when no managed
	/// handler is attached.
	/// </summary>
	internal static unsafe void OnFound(NetSearchJob* self, int totalFiles, int totalHits, sbyte* name, int hitsInFile, dtsSearchResultsItem* item)
	{
		*(int*)((nint)self + 3780) = totalFiles;
		*(int*)((nint)self + 3784) = totalHits;
		// Offset 4048 holds the handler root and offset 4052 the item root; both are four-byte
		// handle slots inside the job.
		NetSearchJob* tempHandle = (NetSearchJob*)((nint)self + 4048);
		bool flag = GetSearchStatusHandlerRootTarget((SearchStatusHandlerRoot*)tempHandle) != null;
		if (flag)
		{
			NetSearchJob* tempHandle2 = (NetSearchJob*)((nint)self + 4052);
			// The item handle is retargeted in place to a new managed wrapper for each result, so
			// the previous item is no longer reachable through this slot.
			AssignSearchResultsItemRoot((SearchResultsItemRoot*)tempHandle2, Converters.MakeResultsItem(item));
			// Veto is reset to false before the callback, so a handler that does nothing lets the
			// item through.
			GetSearchResultsItemRootValue((SearchResultsItemRoot*)tempHandle2).VetoThisItem = false;
			GetSearchStatusHandlerRootValue((SearchStatusHandlerRoot*)tempHandle).OnFound(GetSearchResultsItemRootTarget((SearchResultsItemRoot*)tempHandle2));
			bool vetoThisItem = GetSearchResultsItemRootValue((SearchResultsItemRoot*)tempHandle2).VetoThisItem;
			// A veto sets the byte at offset 3752. This method only ever sets that byte to 1 and
			// never back to 0.
			if (vetoThisItem)
			{
				*(sbyte*)((nint)self + 3752) = 1;
			}
		}
	}

	/// <summary>
	/// Converts the native file name to a managed string and passes it on only when a handler
	/// target is attached; with no handler the call does nothing.
	/// </summary>
	internal static unsafe void OnSearchingFile(NetSearchJob* self, sbyte* file, int toSearch, int searched)
	{
		NetSearchJob* tempHandle = (NetSearchJob*)((nint)self + 4048);
		bool flag = GetSearchStatusHandlerRootTarget((SearchStatusHandlerRoot*)tempHandle) != null;
		if (flag)
		{
			GetSearchStatusHandlerRootValue((SearchStatusHandlerRoot*)tempHandle).OnSearchingFile(ToNetString(file));
		}
	}

	internal static unsafe void OnSearchingIndex(NetSearchJob* self, sbyte* indexPath)
	{
		NetSearchJob* tempHandle = (NetSearchJob*)((nint)self + 4048);
		bool flag = GetSearchStatusHandlerRootTarget((SearchStatusHandlerRoot*)tempHandle) != null;
		if (flag)
		{
			GetSearchStatusHandlerRootValue((SearchStatusHandlerRoot*)tempHandle).OnSearchingIndex(ToNetString(indexPath));
		}
	}

	/// <summary>
	/// Creates the handler slot empty. The callbacks above check for a null target before calling,
	/// so an empty slot simply turns the callbacks off.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe SearchStatusHandlerRoot* InitSearchStatusHandlerRoot(SearchStatusHandlerRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe SearchStatusHandlerRoot* InitSearchStatusHandlerRoot(SearchStatusHandlerRoot* self, ISearchStatusHandler t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe SearchStatusHandlerRoot* InitSearchStatusHandlerRoot(SearchStatusHandlerRoot* self, SearchStatusHandlerRoot* r)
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
	internal static unsafe void FreeSearchStatusHandlerRoot(SearchStatusHandlerRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Setting a new handler in place takes effect from the next callback, without reallocating the
	/// handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe SearchStatusHandlerRoot* AssignSearchStatusHandlerRoot(SearchStatusHandlerRoot* self, ISearchStatusHandler t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe SearchStatusHandlerRoot* AssignSearchStatusHandlerRoot(SearchStatusHandlerRoot* self, SearchStatusHandlerRoot* r)
	{
		ISearchStatusHandler searchStatusHandler = GetSearchStatusHandlerRootTarget(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = searchStatusHandler;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler GetSearchStatusHandlerRootTarget(SearchStatusHandlerRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler GetSearchStatusHandlerRootValue(SearchStatusHandlerRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler)gCHandle.Target;
	}

	/// <summary>
	/// The item handle starts with no target; OnFound fills it for each result.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe SearchResultsItemRoot* InitSearchResultsItemRoot(SearchResultsItemRoot* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeSearchResultsItemRoot(SearchResultsItemRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe SearchResultsItemRoot* AssignSearchResultsItemRoot(SearchResultsItemRoot* self, SearchResultsItem t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe SearchResultsItem GetSearchResultsItemRootTarget(SearchResultsItemRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (SearchResultsItem)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe SearchResultsItem GetSearchResultsItemRootValue(SearchResultsItemRoot* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (SearchResultsItem)gCHandle.Target;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe SearchStatusHandler2Root* InitSearchStatusHandler2Root(SearchStatusHandler2Root* self)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	internal static unsafe SearchStatusHandler2Root* InitSearchStatusHandler2Root(SearchStatusHandler2Root* self, ISearchStatusHandler2 t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)intPtr.ToPointer();
		return self;
	}

	/// <summary>
	/// The second handler interface uses the same slot scheme as the first. Copying allocates an
	/// independent handle, and each slot is freed on its own.
	/// </summary>
	internal static unsafe SearchStatusHandler2Root* InitSearchStatusHandler2Root(SearchStatusHandler2Root* self, SearchStatusHandler2Root* r)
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
	internal static unsafe void FreeSearchStatusHandler2Root(SearchStatusHandler2Root* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe SearchStatusHandler2Root* AssignSearchStatusHandler2Root(SearchStatusHandler2Root* self, ISearchStatusHandler2 t)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return self;
	}

	internal static unsafe SearchStatusHandler2Root* AssignSearchStatusHandler2Root(SearchStatusHandler2Root* self, SearchStatusHandler2Root* r)
	{
		ISearchStatusHandler2 searchStatusHandler = GetSearchStatusHandler2RootTarget(r);
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = searchStatusHandler;
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler2 GetSearchStatusHandler2RootTarget(SearchStatusHandler2Root* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler2)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ISearchStatusHandler2 GetSearchStatusHandler2RootValue(SearchStatusHandler2Root* self)
	{
		int num = *(int*)self;
		IntPtr intPtr = new IntPtr(num);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (ISearchStatusHandler2)gCHandle.Target;
	}

	/// <summary>
	/// These setters write straight into the job at fixed offsets. Handles are stored as 32-bit
	/// values without any checks.
	/// </summary>
	internal static unsafe void SetIndexCacheHandle(DSearchJob* self, void* hCache)
	{
		*(int*)((nint)self + 3702) = (int)hCache;
	}

	internal static unsafe void SetSearchFilterHandle(DSearchJob* self, void* hFilter)
	{
		*(int*)((nint)self + 3670) = (int)hFilter;
	}

	internal static unsafe void SetWantResultsAsFilter(DSearchJob* self, int v)
	{
		*(int*)((nint)self + 3740) = v;
	}

	internal static unsafe void SetTimeoutSeconds(DSearchJob* self, int v)
	{
		*(int*)((nint)self + 3662) = v;
	}

	/// <summary>
	/// The limit field is 16 bits wide, so the value arrives as a short and must be narrowed before
	/// the call.
	/// </summary>
	internal static unsafe void SetAutoStopLimit(DSearchJob* self, short v)
	{
		*(short*)((nint)self + 3656) = v;
	}
}
