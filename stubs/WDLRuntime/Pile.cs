// Plain stand-in for the 4GL runtime's value stack as the .NET bridge (DotNetBridge) meets it: a stack
// level CSLevel (its values, their count, and the type of the last value returned), the operation
// record STOperationDotNet, CTypeCommun, CRv_proDotNet that pushes a .NET value, and the place where
// the bridge reports a .NET error. The values are kept as they are (boxed .NET values); no 4GL
// conversion happens here.
using System;
using System.Runtime.InteropServices;

namespace WDLRuntime
{
	public static unsafe partial class Runtime
	{
		// Status of CRv_proDotNet when the level has no room left.
		public const ushort RVB_PILE_PLEINE = 0x48;

		public struct CTypeCommun
		{
			public ushort m_wType;
			public int m_bValide;
		}

		public struct STOperationDotNet
		{
			public ushort m_wPileVersNumero;
			public int m_nTypePileVals;
		}

		public struct CSLevel
		{
			public int m_nNombreElementPile;
			public CTypeCommun m_tcRetour;
			public int m_hElementPile;
		}

		static string sErreurDotNet;

		public static void CSLevel_Constructor(CSLevel* This, int nTaille)
		{
			This->m_hElementPile = GCHandle.ToIntPtr(GCHandle.Alloc(new object[nTaille])).ToInt32();
			This->m_nNombreElementPile = 0;
		}

		public static void CSLevel_Destructor(CSLevel* This)
		{
			GCHandle.FromIntPtr(new IntPtr(This->m_hElementPile)).Free();
			This->m_hElementPile = 0;
		}

		static object[] CSLevel_tabElement(CSLevel* This)
		{
			return (object[])GCHandle.FromIntPtr(new IntPtr(This->m_hElementPile)).Target;
		}

		// The value at nIndice, from the bottom of the level (0).
		public static object CSLevel_GetElementPile(CSLevel* This, int nIndice)
		{
			return CSLevel_tabElement(This)[nIndice];
		}

		// Pushes pObj at *pnNombreElementPile and counts it. Returns the type code of the value pushed
		// (the .NET TypeCode here), or RVB_PILE_PLEINE when the level is full.
		public static ushort CRv_proDotNet(object pObj, ushort wPileVersNumero, int nTypePileVals, CSLevel* pclPile, int* pnNombreElementPile)
		{
			object[] tabElement = CSLevel_tabElement(pclPile);

			if (*pnNombreElementPile >= tabElement.Length)
				return RVB_PILE_PLEINE;
			tabElement[(*pnNombreElementPile)++] = pObj;
			return (ushort)Type.GetTypeCode(pObj?.GetType());
		}

		public static void CTypeCommun_SetValid(CTypeCommun* This, ushort wType)
		{
			This->m_wType = wType;
			This->m_bValide = 1;
		}

		public static void CRv_SetErreurDotNet(int nTypePileVals, sbyte* pszMessage)
		{
			sErreurDotNet = Marshal.PtrToStringAnsi((IntPtr)pszMessage);
		}

		// The last error the bridge reported, read by the runtime when a call fails.
		public static string CRv_GetErreurDotNet()
		{
			return sErreurDotNet;
		}
	}
}
