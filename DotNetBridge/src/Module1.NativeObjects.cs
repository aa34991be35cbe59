using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static WDLRuntime.Runtime;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Bridge")]

//---------------------------------------------------------------------------
// The bridge's native objects. The runtime allocates them zero-filled (an empty CTString, an
// empty array), then runs the *_automatic function of each handle member.
// Each GC-handle holder keeps the handle of one managed object as an int.
internal struct TGCHandle { public int m_HandlePointer; }
internal struct TGhLoaderAssemblies { public int m_HandlePointer; }
internal struct TgcContructorInfo { public int m_HandlePointer; }
internal struct TgcFieldInfo { public int m_HandlePointer; }
internal struct TgcMethodInfo { public int m_HandlePointer; }
internal struct TgcType { public int m_HandlePointer; }
internal struct TdotnetStorage { public int m_HandlePointer; }

internal struct CDotNetExecution
{
  public int m_nNbCreationInstance;
}

internal struct CDotNetAssembly
{
  public IDotNetAssembly m_IDotNetAssembly;
  public CTString m_tszLocation;
  public CTString m_tszName;
  public CTString m_tszRuntimeVersion;
  public TGCHandle m_pRefAssembly;
}

internal unsafe struct CDotNetConstructor
{
  public CTString m_tszKey;
  public sbyte* m_pszpConstructorName;
  public TgcContructorInfo m_gcConstructorInfo;
}

internal unsafe struct CDotNetMethod
{
  public CTString m_tszKey;
  public CTString m_tszName;
  public CTString m_tszReturnTypeName;
  public CTString m_tszFullReturnTypeName;
  public sbyte* m_pszpMethodName;
  public TgcMethodInfo m_gcMethodInfo;
}

internal struct CDotNetField
{
  public CTString m_tszName;
  public CTString m_tszTypeName;
  public CTString m_tszFullTypeName;
  public TgcFieldInfo m_gcFieldInfo;
}

internal struct CDotNetInstance
{
  public IDotNetInstance m_IDotNetInstance;
  public TdotnetStorage m_gcInstance;
  public CAddRefRelease m_tarrRefCount;
}

internal struct CDotNetFinder
{
  public TFinderAssemblyInfoArray m_tdbAssemblyInfo;

  internal unsafe struct CAssemblyInfo
  {
    public CTString m_tszLocation;
    public CTString m_tszFullName;
    public fixed int m_tnVersion[4];
  }
}

internal unsafe struct TFinderAssemblyInfoArray
{
  public CTableauDeBuffer m_tdbBuffer;
  public CDotNetFinder.CAssemblyInfo** m_pElement { get { return (CDotNetFinder.CAssemblyInfo**)m_tdbBuffer.m_pElement; } }
}

internal struct TFinderAssemblyInfoCollection
{
  public TFinderAssemblyInfoArray m_tdbArray;
}

internal struct CDotNetLoader
{
  public TLoaderAssemblyArray m_tdbAssemblyInfo;
}

internal unsafe struct TLoaderAssemblyArray
{
  public CTableauDeBuffer m_tdbBuffer;
  public CDotNetAssembly** m_pElement { get { return (CDotNetAssembly**)m_tdbBuffer.m_pElement; } }
}

internal struct TLoaderAssemblyCollection
{
  public TLoaderAssemblyArray m_tdbArray;
}

//---------------------------------------------------------------------------
internal unsafe partial class Module1
{
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetAssembly_alfDestructor(CDotNetAssembly* This)
{
  CTString_Destructor(&This->m_tszLocation);
  CTString_Destructor(&This->m_tszName);
  CTString_Destructor(&This->m_tszRuntimeVersion);
  Native_TGCHandle_destructor(&This->m_pRefAssembly);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetConstructor_alfDestructor(CDotNetConstructor* This)
{
  CTString_Destructor(&This->m_tszKey);
  Native_TgcContructorInfo_destructor(&This->m_gcConstructorInfo);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetField_alfDestructor(CDotNetField* This)
{
  CTString_Destructor(&This->m_tszName);
  CTString_Destructor(&This->m_tszTypeName);
  CTString_Destructor(&This->m_tszFullTypeName);
  Native_TgcFieldInfo_destructor(&This->m_gcFieldInfo);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetMethod_alfDestructor(CDotNetMethod* This)
{
  CTString_Destructor(&This->m_tszKey);
  CTString_Destructor(&This->m_tszName);
  CTString_Destructor(&This->m_tszReturnTypeName);
  CTString_Destructor(&This->m_tszFullReturnTypeName);
  CDotNetMethod_alfSetObjMethodInfo_destructor(&This->m_gcMethodInfo);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_CAssemblyInfo_alfDestructor(CDotNetFinder.CAssemblyInfo* This)
{
  CTString_Destructor(&This->m_tszLocation);
  CTString_Destructor(&This->m_tszFullName);
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static TgcMethodInfo* CDotNetMethod_alfSetObjMethodInfo(TgcMethodInfo* This,MethodInfo pObj)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Target = pObj;

  return This;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static MethodInfo CDotNetMethod_alfGetObjMethodInfo(TgcMethodInfo* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  return (MethodInfo)gcOwner.Target;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static string CTString_String_getFormatSString(sbyte* pszString)
{
  // The ANSI text as a .NET string; null stays null.
  return Marshal.PtrToStringAnsi((IntPtr)pszString);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static Object[] CDotNetMethod_alfConvertParameter(CSLevel* pclPile, int nNbParamPile, ParameterInfo[] pParameterArray, STOperationDotNet* pstOperation)
{
  // The arguments are the nNbParamPile values on top of the stack, the first one deepest. Each is
  // converted to its parameter's type; null is returned when the count differs or a value cannot
  // become its parameter's type. A value that cannot be parsed throws (FormatException, ...).
  Object[] pValueArgs;
  int nBase;

  if (nNbParamPile != pParameterArray.Length)
    return null;

  pValueArgs = new Object[nNbParamPile];
  nBase = pclPile->m_nNombreElementPile - nNbParamPile;
  for (int i = 0; i < nNbParamPile; i++)
  {
    Type pType = pParameterArray[i].ParameterType;
    Object pValue = CSLevel_GetElementPile(pclPile, nBase + i);

    // An out parameter takes no value in.
    if (pParameterArray[i].IsOut && pType.IsByRef)
      continue;
    if (pType.IsByRef)
      pType = pType.GetElementType();

    if ((pValue == null) || pType.IsInstanceOfType(pValue))
      pValueArgs[i] = pValue;
    else if ((pValue is IConvertible) && typeof(IConvertible).IsAssignableFrom(pType))
      pValueArgs[i] = pType.IsEnum ? Enum.ToObject(pType, pValue) : Convert.ChangeType(pValue, pType, CultureInfo.InvariantCulture);
    else
      return null;
  }
  return pValueArgs;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetMethod_alfGetOutParameters(sbyte* pszTypeName, sbyte* pszMethodName, sbyte* pszParameters, STOperationDotNet* pstOperation, CSLevel* pclPile, int nNbParamPile, int bValeurRetour, Object pOutValues, Object[] pValueArgs, ParameterInfo[] pParameterArray)
{
  // The arguments leave the stack. The value of each ref and out parameter is pushed in
  // declaration order, then the return value when one is wanted. Returns 0 when the stack takes
  // no more (0x48), else 1.
  ushort wRvb;

  pclPile->m_nNombreElementPile = pclPile->m_nNombreElementPile - nNbParamPile;
  for (int i = 0; i < pParameterArray.Length; i++)
  {
    if (!pParameterArray[i].ParameterType.IsByRef)
      continue;
    wRvb = CRv_proDotNet(pValueArgs[i],pstOperation->m_wPileVersNumero,pstOperation->m_nTypePileVals,
                                pclPile,&pclPile->m_nNombreElementPile);
    if (wRvb == RVB_PILE_PLEINE)
      return 0;
  }

  if (bValeurRetour != 0)
  {
    wRvb = CRv_proDotNet(pOutValues,pstOperation->m_wPileVersNumero,pstOperation->m_nTypePileVals,
                                pclPile,&pclPile->m_nNombreElementPile);
    CTypeCommun_SetValid(&pclPile->m_tcRetour,wRvb);
    if (wRvb == RVB_PILE_PLEINE)
      return 0;
  }
  return 1;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetMethod_alfSetException(int nTypePileVals, Exception pEx, sbyte* pszTypeName, sbyte* pszMethodName, sbyte* pszParameters)
{
  // The runtime gets "Type.Method(parameters) : exception type : message". For a call, the
  // exception thrown by the target itself is reported, not the TargetInvocationException that
  // wraps it.
  Exception pCause = ((pEx is TargetInvocationException) && (pEx.InnerException != null)) ? pEx.InnerException : pEx;
  IntPtr pszMessage = Marshal.StringToHGlobalAnsi(CTString_String_getFormatSString(pszTypeName) + "." + CTString_String_getFormatSString(pszMethodName)
    + "(" + CTString_String_getFormatSString(pszParameters) + ") : " + pCause.GetType().FullName + " : " + pCause.Message);

  CRv_SetErreurDotNet(nTypePileVals, (sbyte*)pszMessage);

  Marshal.FreeHGlobal(pszMessage);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_CAssemblyInfo_alfLazyLoad(CDotNetFinder.CAssemblyInfo* This)
{
  // The full name and version are read from the file at the first use. A file that is no .NET
  // assembly leaves them empty.
  AssemblyName pName;

  if (CTString_fIsEmpty(&This->m_tszFullName) == 0)
    return;
  try
  {
    pName = AssemblyName.GetAssemblyName(CTString_String_getFormatSString(CTString_GetString(&This->m_tszLocation)));
  }
  catch (Exception)
  {
    return;
  }
  CTString_SetString(&This->m_tszFullName, pName.FullName);
  This->m_tnVersion[0] = pName.Version.Major;
  This->m_tnVersion[1] = pName.Version.Minor;
  This->m_tnVersion[2] = pName.Version.Build;
  This->m_tnVersion[3] = pName.Version.Revision;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_alfAddAssemblies(CDotNetFinder* pThis, string pszDir, bool bRecursive, bool bAssembliesOnly)
{
  // Adds each .dll and .exe of the folder (and of its subfolders when bRecursive). With
  // bAssembliesOnly, a file that is no .NET assembly is left out.
  if (!Directory.Exists(pszDir))
    return;

  foreach (string pszFile in Directory.GetFiles(pszDir, "*", bRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
  {
    string pszExtension = Path.GetExtension(pszFile).ToLowerInvariant();
    CDotNetFinder.CAssemblyInfo* pItem;

    if ((pszExtension != ".dll") && (pszExtension != ".exe"))
      continue;

    pItem = (CDotNetFinder.CAssemblyInfo*)@new(sizeof(CDotNetFinder.CAssemblyInfo));
    CTString_SetString(&pItem->m_tszLocation, pszFile);
    if (bAssembliesOnly)
    {
      CDotNetFinder_CAssemblyInfo_alfLazyLoad(pItem);
      if (CTString_fIsEmpty(&pItem->m_tszFullName) != 0)
      {
        CDotNetFinder_CAssemblyInfo_alfdestructor(pItem, 1);
        continue;
      }
    }
    CDotNetFinder_alfAddSingle(&pThis->m_tdbAssemblyInfo, &pItem);
  }
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetInstance* CDotNetInstance_alfNew(Object pObj)
{
  // A new instance holding pObj, with one reference.
  CDotNetInstance* pInstance = (CDotNetInstance*)@new(sizeof(CDotNetInstance));

  Native_TdotnetStorage_automatic(&pInstance->m_gcInstance);
  CDotNetInstance_SetgcObjConstant(&pInstance->m_gcInstance, pObj);
  CAddRefRelease_alfIncRef(&pInstance->m_tarrRefCount);
  return pInstance;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetInstance_alfCompare(CDotNetInstance* pclInstance1, CDotNetInstance* pclInstance2)
{
  // -1, 0 or 1 through IComparable; values that have no order are only equal (0) or not (1).
  Object pObj1 = CDotNetInstance_alfGetObjectInstance(pclInstance1);
  Object pObj2 = CDotNetInstance_alfGetObjectInstance(pclInstance2);

  if (pObj1 is IComparable)
    return Math.Sign(((IComparable)pObj1).CompareTo(pObj2));
  return Object.Equals(pObj1, pObj2) ? 0 : 1;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetInstance* CDotNetInstance_alfOperator(string pszOperator, Object[] pOperands, STOperationDotNet* pstOperation)
{
  // Applies the operator that the operands' types define (op_Multiply, ...) and returns a new
  // instance holding the result. Returns null when neither type defines it for these operands, or
  // when it throws; the exception is then reported to the runtime.
  MethodInfo pOperator = null;

  try
  {
    Type[] pTypes = Type.GetTypeArray(pOperands);

    foreach (Type pType in pTypes)
      if (pOperator == null)
        pOperator = pType.GetMethod(pszOperator, BindingFlags.Public | BindingFlags.Static, null, pTypes, null);
    if (pOperator == null)
      return null;

    return CDotNetInstance_alfNew(pOperator.Invoke(null, pOperands));
  }
  catch (Exception ex)
  {
    CDotNetInstance_alfSetException(pstOperation, ex, pOperands[0], pszOperator);
    return null;
  }
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetInstance_alfSetException(STOperationDotNet* pstOperation, Exception pEx, Object pObj, string pszOperator)
{
  IntPtr pszTypeName = Marshal.StringToHGlobalAnsi(pObj == null ? null : pObj.GetType().FullName);
  IntPtr pszMethodName = Marshal.StringToHGlobalAnsi(pszOperator);

  CDotNetMethod_alfSetException(pstOperation->m_nTypePileVals, pEx, (sbyte*)pszTypeName, (sbyte*)pszMethodName, null);

  Marshal.FreeHGlobal(pszTypeName);
  Marshal.FreeHGlobal(pszMethodName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetInstance* CDotNetInstance_alfMultiply(CDotNetInstance* pclInstance1, CDotNetInstance* pclInstance2, STOperationDotNet* pstOperation)
{
  return CDotNetInstance_alfOperator("op_Multiply", new Object[] { CDotNetInstance_alfGetObjectInstance(pclInstance1), CDotNetInstance_alfGetObjectInstance(pclInstance2) }, pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetInstance* CDotNetInstance_alfDivide(CDotNetInstance* pclInstance1, CDotNetInstance* pclInstance2, STOperationDotNet* pstOperation)
{
  return CDotNetInstance_alfOperator("op_Division", new Object[] { CDotNetInstance_alfGetObjectInstance(pclInstance1), CDotNetInstance_alfGetObjectInstance(pclInstance2) }, pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetInstance* CDotNetInstance_alfSubstract(CDotNetInstance* pclInstance1, CDotNetInstance* pclInstance2, STOperationDotNet* pstOperation)
{
  return CDotNetInstance_alfOperator("op_Subtraction", new Object[] { CDotNetInstance_alfGetObjectInstance(pclInstance1), CDotNetInstance_alfGetObjectInstance(pclInstance2) }, pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetInstance* CDotNetInstance_alfNegate(CDotNetInstance* pclInstance, STOperationDotNet* pstOperation)
{
  return CDotNetInstance_alfOperator("op_UnaryNegation", new Object[] { CDotNetInstance_alfGetObjectInstance(pclInstance) }, pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetInstance_alfCast(CDotNetInstance* pclInstance, int* nValeur, STOperationDotNet* pstOperation)
{
  // Gives the value as an int through the conversion operator (explicit or implicit) that its
  // type defines to int. Returns 1 when *nValeur was set, else 0; an exception thrown by the
  // operator is reported to the runtime.
  Object pObj = CDotNetInstance_alfGetObjectInstance(pclInstance);

  if (pObj == null)
    return 0;
  foreach (MethodInfo pOperator in pObj.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
  {
    if (((pOperator.Name != "op_Explicit") && (pOperator.Name != "op_Implicit")) || (pOperator.ReturnType != typeof(int))
        || (pOperator.GetParameters().Length != 1) || !pOperator.GetParameters()[0].ParameterType.IsInstanceOfType(pObj))
      continue;
    try
    {
      *nValeur = (int)pOperator.Invoke(null, new Object[] { pObj });
      return 1;
    }
    catch (Exception ex)
    {
      CDotNetInstance_alfSetException(pstOperation, ex, pObj, pOperator.Name);
      return 0;
    }
  }
  return 0;
}
}
