// Plain stand-in for the 4GL runtime's pointer array CTableauDeBuffer, as the .NET bridge
// (DotNetBridge) calls it: a growable array of pointers in native memory. It owns the array, not the
// objects the pointers reach. A zero-filled CTableauDeBuffer is empty.
namespace WDLRuntime
{
	public static unsafe partial class Runtime
	{
		public struct CTableauDeBuffer
		{
			public void** m_pElement;
			public int m_nNbElement;
			public int m_nTaille;
		}

		public static int CTableauDeBuffer_ajtrGetItemCount(CTableauDeBuffer* This)
		{
			return This->m_nNbElement;
		}

		public static void CTableauDeBuffer_ajtrAppendPointer<T>(CTableauDeBuffer* This, T** pElement, int nNombreElement) where T : unmanaged
		{
			if (This->m_nNbElement + nNombreElement > This->m_nTaille)
			{
				int nTaille = System.Math.Max(This->m_nNbElement + nNombreElement, 2 * This->m_nTaille);
				void** pNew = (void**)@new(nTaille * sizeof(void*));
				for (int i = 0; i < This->m_nNbElement; i++)
					pNew[i] = This->m_pElement[i];
				delete(This->m_pElement);
				This->m_pElement = pNew;
				This->m_nTaille = nTaille;
			}
			for (int i = 0; i < nNombreElement; i++)
				This->m_pElement[This->m_nNbElement++] = pElement[i];
		}

		public static void CTableauDeBuffer_ajtrNewAppendPointer<T>(CTableauDeBuffer* This, T** pElement) where T : unmanaged
		{
			CTableauDeBuffer_ajtrAppendPointer(This, pElement, 1);
		}

		// Empties the array without freeing what its pointers reach.
		public static void CTableauDeBuffer_ajtrForceClear(CTableauDeBuffer* This)
		{
			This->m_nNbElement = 0;
		}

		public static void CTableauDeBuffer_ajtrDestructor(CTableauDeBuffer* This)
		{
			delete(This->m_pElement);
			This->m_pElement = null;
			This->m_nNbElement = 0;
			This->m_nTaille = 0;
		}
	}
}
