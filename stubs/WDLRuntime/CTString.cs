// Plain stand-in for the 4GL runtime's ANSI string CTString, with the calls the .NET bridge
// (DotNetBridge) makes: a zero-ended ANSI copy in native memory. A zero-filled CTString is empty.
using System;
using System.Runtime.InteropServices;

namespace WDLRuntime
{
	public static unsafe partial class Runtime
	{
		public struct CTString
		{
			public sbyte* m_pszBuffer;
			public int m_nLength;
		}

		static readonly sbyte* pszEmpty = (sbyte*)@new(1);

		public static int CTString_fIsEmpty(CTString* This)
		{
			return This->m_nLength == 0 ? 1 : 0;
		}

		public static void CTString_SetString(CTString* This, string s)
		{
			IntPtr psz = Marshal.StringToHGlobalAnsi(s);
			CTString_SetString(This, (sbyte*)psz);
			Marshal.FreeHGlobal(psz);
		}

		// A null pointer gives an empty string. The copy is made before the old buffer is freed, so
		// a string may be set from its own buffer.
		public static void CTString_SetString(CTString* This, sbyte* psz)
		{
			int nLength = 0;
			if (psz != null)
				while (psz[nLength] != 0)
					nLength++;
			sbyte* pszNew = (sbyte*)@new(nLength + 1);
			for (int i = 0; i < nLength; i++)
				pszNew[i] = psz[i];
			CTString_Destructor(This);
			This->m_pszBuffer = pszNew;
			This->m_nLength = nLength;
		}

		public static void CTString_CopyChainNotCat(CTString* This, sbyte* psz)
		{
			CTString_SetString(This, psz);
		}

		public static sbyte* CTString_GetString(CTString* This)
		{
			return This->m_pszBuffer != null ? This->m_pszBuffer : pszEmpty;
		}

		public static sbyte* CTString_GetStringBuffer(CTString* This)
		{
			return CTString_GetString(This);
		}

		// Position of the first c, from 0, or -1.
		public static int CTString_fGetPos(CTString* This, char c)
		{
			for (int i = 0; i < This->m_nLength; i++)
				if (This->m_pszBuffer[i] == (sbyte)c)
					return i;
			return -1;
		}

		public static void CTString_Destructor(CTString* This)
		{
			delete(This->m_pszBuffer);
			This->m_pszBuffer = null;
			This->m_nLength = 0;
		}
	}
}
