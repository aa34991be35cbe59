// Plain stand-in for the 4GL runtime's memory and object basics that the .NET bridge (DotNetBridge)
// calls: new and delete over the process heap (zero-filled blocks), the reference count
// CAddRefRelease, and the interfaces IDotNetAssembly and IDotNetInstance by which the runtime
// holds the bridge's objects (only their interface pointer; this stand-in makes no call through it).
using System;
using System.Runtime.InteropServices;

namespace WDLRuntime
{
	public static unsafe partial class Runtime
	{
		public struct IDotNetAssembly
		{
			public void* m_pVTable;
		}

		public struct IDotNetInstance
		{
			public void* m_pVTable;
		}

		public struct CAddRefRelease
		{
			public int m_nRefCount;
		}

		public static void* @new(int nSize)
		{
			byte* p = (byte*)Marshal.AllocHGlobal(nSize);
			for (int i = 0; i < nSize; i++)
				p[i] = 0;
			return p;
		}

		public static void delete(void* p)
		{
			Marshal.FreeHGlobal((IntPtr)p);
		}

		public static void CAddRefRelease_alfIncRef(CAddRefRelease* This)
		{
			This->m_nRefCount++;
		}
	}
}
