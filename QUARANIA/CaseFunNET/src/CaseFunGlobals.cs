/*
 * Exposes variables, static procedures and classes reached through the QUARANIA.CClasseWDL bridge
 * as ordinary .NET static members and classes, all tied to the name CaseFunNET.WDL. Every accessor
 * and method follows one call sequence. It calls PrepareAppel, then AddParam once per argument in
 * signature order, then makes one bridge call: a variable get or set, a static call, an instance
 * allocation or an instance call. Values then come back through pGetParam and pGetReturnedValue.
 * CaseFunGlobals holds the global variables and procedures, while cCaseFunNET, cCurrentHandler and
 * cHandlerInfo each wrap one bridge-side instance in their own CClasseWDL object.
 */
using System;
using System.Runtime.InteropServices;

using QUARANIA;

namespace QUARANIA
{
	/// <summary>
	/// Static facade that stores no values itself. Each property reads or writes the variable of
	/// the same quoted name in the "CaseFunGlobals" collection. Each method forwards to the static
	/// procedure selected by the numeric constants passed to AppelMethodeStatique, so repeated
	/// reads are separate round trips with nothing cached here.
	/// </summary>
	public class CaseFunGlobals
	{
		/// <summary>
		/// Handle returned by nInitWDL and passed as the first argument of every bridge call in
		/// this class. The -1 initializer is overwritten in the static constructor before any
		/// static member can run.
		/// </summary>
		protected internal static int m_nIdentifier = -1;
		/// <summary>
		/// Runs once, on first use of any CaseFunGlobals member. If nInitWDL throws, the type
		/// initializer fails and every later use of the class throws TypeInitializationException.
		/// </summary>
		static CaseFunGlobals()
		{
			m_nIdentifier = QUARANIA.CClasseWDL.nInitWDL("", @"CaseFunNET.WDL", 0, 9);
		}
		/// <summary>
		/// Pattern shared by every property below. The getter fetches the variable named by the
		/// string literal, and the setter sends the new value as the only parameter and stores it
		/// under that name. Only the literal reaches the bridge, never the C# property name, so the
		/// two must be kept in step by hand.
		/// </summary>
		public static string gsConsolePath
		{
			get
			{

				// Called first in every accessor and method of this file, before any AddParam or
				// bridge call.
				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsConsolePath");
				// The result is requested as the target type and then passed through
				// Convert.ChangeType. For a string target, a null result stays null and a boxed
				// number becomes its text.
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							// Exactly one parameter, the new value, is queued before
							// SetVariableCollection names where it goes.
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsConsolePath");
			}
		}
		public static string gsExePath
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsExePath");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsExePath");
			}
		}
		public static bool gbConnectionIsOpen
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gbConnectionIsOpen");
				// For Boolean properties, Convert.ChangeType throws InvalidCastException if the
				// bridge yields null, because null cannot become a value type. A string such as
				// "true" would be parsed to true.
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gbConnectionIsOpen");
			}
		}
		public static System.Object EvlavelSAM
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "EvlavelSAM");
				// Converting to Object returns an IConvertible value such as a string or number
				// unchanged, and null stays null. A non-IConvertible value is returned only if its
				// runtime type is exactly Object; otherwise InvalidCastException is thrown.
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Object));
			
						return Convert.ChangeType(oRes, typeof(System.Object));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "EvlavelSAM");
			}
		}
		public static string gsCurrentLogon
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsCurrentLogon");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsCurrentLogon");
			}
		}
		public static cCurrentHandler CurrentHandler
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "CurrentHandler");
				// Convert.ChangeType succeeds here only if the result is null or its runtime type
				// is exactly cCurrentHandler, since that class is not IConvertible. Anything else,
				// including a cHandlerInfo, throws InvalidCastException.
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(cCurrentHandler));
			
						return (cCurrentHandler)Convert.ChangeType(oRes, typeof(cCurrentHandler));
			}
			set
			{			
				// The setter passes the cCurrentHandler object itself as the parameter. What the
				// bridge keeps from it is decided on the other side.
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "CurrentHandler");
			}
		}
		public static string gsDocumentStorageMethod
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsDocumentStorageMethod");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsDocumentStorageMethod");
			}
		}
		public static string gsDocumentNamingMethod
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsDocumentNamingMethod");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsDocumentNamingMethod");
			}
		}
		public static string gsSCWPFolder
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsSCWPFolder");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsSCWPFolder");
			}
		}
		public static string gsSAMINI
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsSAMINI");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsSAMINI");
			}
		}
		public static bool gbExitNodialog
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gbExitNodialog");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gbExitNodialog");
			}
		}
		public static string gsUNCDrive
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsUNCDrive");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsUNCDrive");
			}
		}
		public static string gsUNCPath
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsUNCPath");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsUNCPath");
			}
		}
		public static string gsProgramName
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsProgramName");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsProgramName");
			}
		}
		public static string gsNTUser
		{
			get
			{

				QUARANIA.CClasseWDL.PrepareAppel();
					QUARANIA.CClasseWDL.GetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsNTUser");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{			
				QUARANIA.CClasseWDL.PrepareAppel();
							QUARANIA.CClasseWDL.AddParam(value);
									QUARANIA.CClasseWDL.SetVariableCollection(m_nIdentifier,"CaseFunGlobals", "gsNTUser");
			}
		}
		/// <summary>
		/// Parameterless procedure: no AddParam runs, so the two numeric constants passed to
		/// AppelMethodeStatique alone select what executes. The final argument is 1 on every call
		/// in this class that reads a returned value and 0 on the two void methods.
		/// </summary>
		public static string EvlavelConsole()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2139180969411408396, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		public static string CurrentEvlavelLogon()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2139180969411473932, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		public static string EvlavelExePath()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2139180969411670540, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		/// <summary>
		/// Seven strings are sent positionally in signature order. Swapping two AddParam lines
		/// still compiles but hands each value to the wrong bridge argument.
		/// </summary>
		public static int AddDiaryStep(string ActionCode, string CaseCode, string ActionDate, string ActionStatus, string FeeEarn, string Team, string OverrideActionType)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(ActionCode);
				QUARANIA.CClasseWDL.AddParam(CaseCode);
				QUARANIA.CClasseWDL.AddParam(ActionDate);
				QUARANIA.CClasseWDL.AddParam(ActionStatus);
				QUARANIA.CClasseWDL.AddParam(FeeEarn);
				QUARANIA.CClasseWDL.AddParam(Team);
				QUARANIA.CClasseWDL.AddParam(OverrideActionType);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2139180969411736076, 458752, 1);
				// The result is converted to Int32, so a null result throws InvalidCastException,
				// while a numeric string such as "42" would convert to 42.
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Int32));
			
						return (Int32)Convert.ChangeType(oRes, typeof(Int32));
		}
		public static bool EvlavelConnect()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2139181364549146592, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
		}
		/// <summary>
		/// Seventeen parameters go across in signature order. The two ref ints sit at positions 0
		/// and 1, which is why they are read back from those indexes after the call. Moving either
		/// AddParam would change which value comes back into which variable.
		/// </summary>
		public static int AssignDocumentToDiaryStep(ref int nDiaryID, ref int nTrackRef, bool bSingleAction, bool bUseFileDate, bool bDeleteDoc, string sFilePath, string sFileName, string sFileClass, string sActionDescription, string sActionCode, string sCaseCode, string sActionDate, string sActionStatus, string sProcessStatus, string sFeeEarn, string sTeam, string sOverrideActionType)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(nDiaryID);
				QUARANIA.CClasseWDL.AddParam(nTrackRef);
				QUARANIA.CClasseWDL.AddParam(bSingleAction);
				QUARANIA.CClasseWDL.AddParam(bUseFileDate);
				QUARANIA.CClasseWDL.AddParam(bDeleteDoc);
				QUARANIA.CClasseWDL.AddParam(sFilePath);
				QUARANIA.CClasseWDL.AddParam(sFileName);
				QUARANIA.CClasseWDL.AddParam(sFileClass);
				QUARANIA.CClasseWDL.AddParam(sActionDescription);
				QUARANIA.CClasseWDL.AddParam(sActionCode);
				QUARANIA.CClasseWDL.AddParam(sCaseCode);
				QUARANIA.CClasseWDL.AddParam(sActionDate);
				QUARANIA.CClasseWDL.AddParam(sActionStatus);
				QUARANIA.CClasseWDL.AddParam(sProcessStatus);
				QUARANIA.CClasseWDL.AddParam(sFeeEarn);
				QUARANIA.CClasseWDL.AddParam(sTeam);
				QUARANIA.CClasseWDL.AddParam(sOverrideActionType);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2141432653279984605, 458752, 1);
				// Unlike the returned value, these read-backs use a direct unboxing cast rather
				// than Convert.ChangeType. A boxed value of any type other than Int32, or null,
				// therefore throws instead of converting.
				nDiaryID = (Int32)QUARANIA.CClasseWDL.pGetParam(0);
				nTrackRef = (Int32)QUARANIA.CClasseWDL.pGetParam(1);
				// As in every method here with ref parameters, the ref values are read before the
				// returned value is fetched.
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Int32));
			
						return (Int32)Convert.ChangeType(oRes, typeof(Int32));
		}
		/// <summary>
		/// Sends sOrg unchanged as the only parameter; any rewriting of the path happens on the
		/// bridge side.
		/// </summary>
		public static string MakeFilepathSafe(string sOrg)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sOrg);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2141484454867108688, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		public static string DocumentStorageMethod()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2141493418459323691, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		public static string SCWPFolder()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2141495900952112890, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		public static string GetFileLocation(string sFileName, int nTrackRef, string sFileType, string sClientCode, string sMatterNo)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sFileName);
				QUARANIA.CClasseWDL.AddParam(nTrackRef);
				QUARANIA.CClasseWDL.AddParam(sFileType);
				QUARANIA.CClasseWDL.AddParam(sClientCode);
				QUARANIA.CClasseWDL.AddParam(sMatterNo);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2141497782150323382, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		public static string DocumentNamingMethod()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2141512350702313727, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
			
						return (String)Convert.ChangeType(oRes, typeof(String));
		}
		/// <summary>
		/// sMatter is sent as parameter 0 and overwritten from position 0 after the call. The
		/// direct (String) cast lets null through but throws if a non-string comes back.
		/// </summary>
		public static void SetRecentMatter(ref string sMatter)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sMatter);
				// Final argument 0, as in SetCurrentLogon, because neither method reads a returned
				// value.
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2141889204039001802, 458752, 0);
			sMatter = (String)QUARANIA.CClasseWDL.pGetParam(0);
		}
		/// <summary>
		/// Untyped result, subject to the same Object conversion rules noted for EvlavelSAM.
		/// </summary>
		public static Object CheckWDUtils()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2155213932027867190, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Object));
			
						return Convert.ChangeType(oRes, typeof(Object));
		}
		/// <summary>
		/// Only forwards the string. Nothing on the C# side touches gsCurrentLogon, so any link
		/// between the two lies behind the bridge.
		/// </summary>
		public static void SetCurrentLogon(string sCurrentLogon)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sCurrentLogon);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2196762732694691823, 458752, 0);
		}
		/// <summary>
		/// The handler goes first and the diary id second. The untyped result follows the Object
		/// conversion rules noted for EvlavelSAM.
		/// </summary>
		public static Object ActionAlreadyAssigned(string sHandler, int nDiaryID)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sHandler);
				QUARANIA.CClasseWDL.AddParam(nDiaryID);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2216402278076834888, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Object));
			
						return Convert.ChangeType(oRes, typeof(Object));
		}
		public static int ActionRelease(string sHandler, int nDiaryID)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sHandler);
				QUARANIA.CClasseWDL.AddParam(nDiaryID);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2216406998248237419, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Int32));
			
						return (Int32)Convert.ChangeType(oRes, typeof(Int32));
		}
		/// <summary>
		/// Five parameters go in signature order (diary id, assign number, handler, assignee,
		/// release flag), and an Int32 result comes back.
		/// </summary>
		public static int ActionDelegate(int nDiaryID, int nAssignNo, string sHandler, string sAssignTo, int nRelease)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(nDiaryID);
				QUARANIA.CClasseWDL.AddParam(nAssignNo);
				QUARANIA.CClasseWDL.AddParam(sHandler);
				QUARANIA.CClasseWDL.AddParam(sAssignTo);
				QUARANIA.CClasseWDL.AddParam(nRelease);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2216445618602238349, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Int32));
			
						return (Int32)Convert.ChangeType(oRes, typeof(Int32));
		}
		/// <summary>
		/// sMessage is the third parameter, so it is read back from position 2. The bridge
		/// procedure can therefore both receive and replace the message within the same call that
		/// produces the bool result.
		/// </summary>
		public static bool ActionAuthorisedToComplete(int nActionID, string sFeeEarner, ref string sMessage)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(nActionID);
				QUARANIA.CClasseWDL.AddParam(sFeeEarner);
				QUARANIA.CClasseWDL.AddParam(sMessage);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2218650143705983055, 458752, 1);
			sMessage = (String)QUARANIA.CClasseWDL.pGetParam(2);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
		}
		/// <summary>
		/// Same shape as ActionAuthorisedToComplete, with the message at position 1 because only
		/// the action id precedes it.
		/// </summary>
		public static bool ActionCheckDependentActions(int nActionId, ref string sMessage)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(nActionId);
				QUARANIA.CClasseWDL.AddParam(sMessage);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2218681441134713464, 458752, 1);
			sMessage = (String)QUARANIA.CClasseWDL.pGetParam(1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
		}
		public static bool DoExitNoDialog()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2237186960575183225, 458752, 1);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
		}
		/// <summary>
		/// All three strings are in/out. They are sent at positions 0 to 2, and each is overwritten
		/// from the same position after the call, whether the bool result is true or false.
		/// </summary>
		public static bool SiteUNC(ref string sUNCDrive, ref string sUNCPath, ref string sResult)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sUNCDrive);
				QUARANIA.CClasseWDL.AddParam(sUNCPath);
				QUARANIA.CClasseWDL.AddParam(sResult);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2266532273078252989, 458752, 1);
			sUNCDrive = (String)QUARANIA.CClasseWDL.pGetParam(0);
			sUNCPath = (String)QUARANIA.CClasseWDL.pGetParam(1);
			sResult = (String)QUARANIA.CClasseWDL.pGetParam(2);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
		}
		/// <summary>
		/// Takes the same five inputs as GetFileLocation plus sResult as the sixth parameter. The
		/// string comes back through sResult at position 5, and the return value is a bool, whereas
		/// GetFileLocation returns the string directly.
		/// </summary>
		public static bool GetFileLocation2(string sFileName, int nTrackRef, string sFileType, string sClientCode, string sMatterNo, ref string sResult)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sFileName);
				QUARANIA.CClasseWDL.AddParam(nTrackRef);
				QUARANIA.CClasseWDL.AddParam(sFileType);
				QUARANIA.CClasseWDL.AddParam(sClientCode);
				QUARANIA.CClasseWDL.AddParam(sMatterNo);
				QUARANIA.CClasseWDL.AddParam(sResult);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2266568548371568690, 458752, 1);
			sResult = (String)QUARANIA.CClasseWDL.pGetParam(5);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
		}
		/// <summary>
		/// Counterpart of DocumentStorageMethod: the string comes back through the ref parameter at
		/// position 0, and the return value is a bool.
		/// </summary>
		public static bool DocumentStorageMethod2(ref string sResult)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sResult);
				QUARANIA.CClasseWDL.AppelMethodeStatique(m_nIdentifier, 2266572903458607478, 458752, 1);
			sResult = (String)QUARANIA.CClasseWDL.pGetParam(0);
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(Boolean));
			
						return (Boolean)Convert.ChangeType(oRes, typeof(Boolean));
		}
	}
	/// <summary>
	/// Wraps one bridge-side instance of the class named "cCaseFunNET". ComVisible(false) keeps the
	/// type out of COM type libraries.
	/// </summary>
	[ComVisible(false)]
	public class cCaseFunNET : QUARANIA.WDClasse
	{
		/// <summary>
		/// Per-instance bridge object. AlloueInstance binds it, and every instance call goes
		/// through it.
		/// </summary>
		protected internal CClasseWDL m_clClasseWDL = new QUARANIA.CClasseWDL();
		/// <summary>
		/// The body is empty, so clWDL is not stored and AlloueInstance is not called.
		/// m_clClasseWDL stays the new object created by the field initializer.
		/// </summary>
		protected internal cCaseFunNET(CClasseWDL clWDL)
		{}
		protected internal static int m_nIdentifier = -1;
		/// <summary>
		/// This identifier is separate from the one in CaseFunGlobals, even though nInitWDL
		/// receives identical arguments. Each class initializes its own handle on first use.
		/// </summary>
		static cCaseFunNET()
		{
			m_nIdentifier = QUARANIA.CClasseWDL.nInitWDL("", @"CaseFunNET.WDL", 0, 9);
		}
		public cCaseFunNET()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
			// Field initializers run before this body, so m_clClasseWDL already exists when the
			// instance named "cCaseFunNET" is allocated through this type's identifier.
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "cCaseFunNET");
		}
		public void ShowAppInfo()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
			// The instance method is chosen by its string name. No parameters are added and no
			// result is read.
			m_clClasseWDL.AppelMethodeInstance("ShowAppInfo", 0);
		}
	}
	/// <summary>
	/// The type returned by CaseFunGlobals.CurrentHandler; it wraps a bridge-side "cCurrentHandler"
	/// instance.
	/// </summary>
	[ComVisible(false)]
	public class cCurrentHandler : QUARANIA.WDClasse
	{
		protected internal CClasseWDL m_clClasseWDL = new QUARANIA.CClasseWDL();
		protected internal cCurrentHandler(CClasseWDL clWDL)
		{}
		protected internal static int m_nIdentifier = -1;
		static cCurrentHandler()
		{
			m_nIdentifier = QUARANIA.CClasseWDL.nInitWDL("", @"CaseFunNET.WDL", 0, 9);
		}
		/// <summary>
		/// Unlike the globals, these members pass no identifier or collection. The member name,
		/// applied to this object's m_clClasseWDL, selects the field, so the object must have been
		/// allocated by the public constructor.
		/// </summary>
		public string HandlerCode
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerCode");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerCode");
			}
		}
		public string HandlerName
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerName");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerName");
			}
		}
		public string HandlerExchangeAlias
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerExchangeAlias");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerExchangeAlias");
			}
		}
		public string HandlerTeamCode
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerTeamCode");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerTeamCode");
			}
		}
		public string HandlerTeamName
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerTeamName");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerTeamName");
			}
		}
		public cCurrentHandler()
		{
				QUARANIA.CClasseWDL.PrepareAppel();
			// Allocates the bridge-side instance that every member property of this object then
			// reads and writes.
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "cCurrentHandler");
		}
	}
	/// <summary>
	/// Has the same five members as cCurrentHandler but is a distinct type. An instance cannot
	/// stand in where a cCurrentHandler is expected, such as in CaseFunGlobals.CurrentHandler.
	/// </summary>
	[ComVisible(false)]
	public class cHandlerInfo : QUARANIA.WDClasse
	{
		protected internal CClasseWDL m_clClasseWDL = new QUARANIA.CClasseWDL();
		protected internal cHandlerInfo(CClasseWDL clWDL)
		{}
		protected internal static int m_nIdentifier = -1;
		static cHandlerInfo()
		{
			m_nIdentifier = QUARANIA.CClasseWDL.nInitWDL("", @"CaseFunNET.WDL", 0, 9);
		}
		public string HandlerCode
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerCode");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerCode");
			}
		}
		public string HandlerName
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerName");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerName");
			}
		}
		public string HandlerExchangeAlias
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerExchangeAlias");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerExchangeAlias");
			}
		}
		public string HandlerTeamCode
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerTeamCode");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerTeamCode");
			}
		}
		public string HandlerTeamName
		{
			get
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				m_clClasseWDL.GetMembreInstance("HandlerTeamName");
				System.Object oRes = QUARANIA.CClasseWDL.pGetReturnedValue(typeof(String));
				return (String)Convert.ChangeType(oRes, typeof(String));
			}
			set
			{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(value);
				m_clClasseWDL.SetMembreInstance("HandlerTeamName");
			}
		}
		/// <summary>
		/// The only public constructor of this class. sHandlerCode is queued after PrepareAppel and
		/// before AlloueInstance, so it travels with the allocation call rather than being set
		/// through the HandlerCode property.
		/// </summary>
		public cHandlerInfo(string sHandlerCode)
		{
				QUARANIA.CClasseWDL.PrepareAppel();
				QUARANIA.CClasseWDL.AddParam(sHandlerCode);
			m_clClasseWDL.AlloueInstance(m_nIdentifier, "cHandlerInfo");
		}
	}
}
