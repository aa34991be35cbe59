/*
 * Exposes an object held by the SollaNor.WDL library to C# callers, with read and write access to
 * its oData member and two matter search routines. Every call follows one sequence: PrepareAppel,
 * AddParam for each argument in order, the call through m_clClasseWDL, then reading the results
 * back. The static identifier is set once per type and is used when the public constructor
 * allocates the library-side instance.
 */
using System;
using System.Runtime.InteropServices;



namespace QUARANIA
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public class MatSearch : WDClasse
	{
		static MatSearch()
		{
			// Runs once before the type is first used, so m_nIdentifier is set before any public
			// constructor passes it to AlloueInstance.
			m_nIdentifier = CClasseWDL.nInitWDL("", "SollaNor.WDL", 0, 9);
		}
		protected internal static int m_nIdentifier;

		public object oData
		{
			get
			{
				CClasseWDL.PrepareAppel();
				this.m_clClasseWDL.GetMembreInstance("oData");
				object obj = CClasseWDL.pGetReturnedValue(typeof(object));
				return System.Convert.ChangeType(obj, typeof(object));
			}
			set
			{
				CClasseWDL.PrepareAppel();
				CClasseWDL.AddParam(value);
				this.m_clClasseWDL.SetMembreInstance("oData");
			}
		}

		public MatSearch()
		{
			CClasseWDL.PrepareAppel();
			this.m_clClasseWDL.AlloueInstance(MatSearch.m_nIdentifier, "MatSearch");
		}
		public void DoMatterSearch(ref bool bCancelled, ref string sMatterCode, ref string sMatterDescription, ref string sClientCode, ref string sClientDescription, ref string sSubject)
		{
			CClasseWDL.PrepareAppel();
			CClasseWDL.AddParam(bCancelled);
			CClasseWDL.AddParam(sMatterCode);
			CClasseWDL.AddParam(sMatterDescription);
			CClasseWDL.AddParam(sClientCode);
			CClasseWDL.AddParam(sClientDescription);
			CClasseWDL.AddParam(sSubject);
			this.m_clClasseWDL.AppelMethodeInstance("DoMatterSearch", 0);
			// Results are read by position, with the same order as the AddParam calls. Each ref
			// argument is overwritten with whatever the routine left at that position.
			bCancelled = (bool)CClasseWDL.pGetParam(0);
			sMatterCode = (string)CClasseWDL.pGetParam(1);
			sMatterDescription = (string)CClasseWDL.pGetParam(2);
			sClientCode = (string)CClasseWDL.pGetParam(3);
			sClientDescription = (string)CClasseWDL.pGetParam(4);
			sSubject = (string)CClasseWDL.pGetParam(5);
		}
		public void DoMatterSearchForSaveDoc(ref bool bCancelled, ref string sMatterCode, ref string sMatterDescription, ref string sClientCode, ref string sClientDescription, ref string sSubject, ref string sDocumentClass, ref string sDocumentName, ref string sWorkType, ref string sActionCode)
		{
			CClasseWDL.PrepareAppel();
			CClasseWDL.AddParam(bCancelled);
			CClasseWDL.AddParam(sMatterCode);
			CClasseWDL.AddParam(sMatterDescription);
			CClasseWDL.AddParam(sClientCode);
			CClasseWDL.AddParam(sClientDescription);
			CClasseWDL.AddParam(sSubject);
			CClasseWDL.AddParam(sDocumentClass);
			CClasseWDL.AddParam(sDocumentName);
			CClasseWDL.AddParam(sWorkType);
			CClasseWDL.AddParam(sActionCode);
			this.m_clClasseWDL.AppelMethodeInstance("DoMatterSearchForSaveDoc", 0);
			// Uses the same positional read-back as DoMatterSearch, with indexes 6 to 9 holding
			// the four document fields.
			bCancelled = (bool)CClasseWDL.pGetParam(0);
			sMatterCode = (string)CClasseWDL.pGetParam(1);
			sMatterDescription = (string)CClasseWDL.pGetParam(2);
			sClientCode = (string)CClasseWDL.pGetParam(3);
			sClientDescription = (string)CClasseWDL.pGetParam(4);
			sSubject = (string)CClasseWDL.pGetParam(5);
			sDocumentClass = (string)CClasseWDL.pGetParam(6);
			sDocumentName = (string)CClasseWDL.pGetParam(7);
			sWorkType = (string)CClasseWDL.pGetParam(8);
			sActionCode = (string)CClasseWDL.pGetParam(9);
		}
		/// <summary>
		/// Field initializers run before any constructor body, so this object already exists when
		/// the public constructor calls AlloueInstance on it.
		/// </summary>
		protected internal CClasseWDL m_clClasseWDL = new CClasseWDL();

		protected internal MatSearch(CClasseWDL clWDL)
		{
		}
	}
}
