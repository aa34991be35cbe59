/*
 * Lets native-style structs hold managed .NET reflection objects (an Assembly, a Module array,
 * ConstructorInfo, FieldInfo, MethodInfo, Type or any object) and query them from pointer-based
 * code. Each holder struct keeps only an int made from a GCHandle. An `_automatic` method
 * allocates the handle, a Set method changes its Target, Get methods read it back with a cast, and
 * a `_destructor` method frees it, so these must run in that order. Wrapper methods on assemblies,
 * constructors, fields and methods read reflection properties, turn bools into 1/0 ints and cache
 * strings in CTString members the first time they are asked for. Loader and finder methods keep
 * raw pointers in CTableauDeBuffer arrays, and execution methods cast interface pointers to
 * CDotNetInstance and forward arithmetic, comparison and stack returns to it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;
using static WDLRuntime.Runtime;

//---------------------------------------------------------------------------
internal unsafe partial class Module1
{
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetExecution_ajtrIncNbCreationInstance(CDotNetExecution* This)
{
  This->m_nNbCreationInstance = This->m_nNbCreationInstance + 1;
  return;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetAssembly_alfErase(CDotNetAssembly* This)
{
  // A null pointer is accepted and ignored, so callers can erase a member that was never created.
  if (This != null)
    CDotNetAssembly_alfdestructor(This, 1);
  return;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void* CDotNetAssembly_alfdestructor(CDotNetAssembly* This,uint Flags)
{
  // The member cleanup runs first, while the object is still valid; only bit 1 of Flags then
  // decides whether the memory itself is released (Erase passes 1, so it always frees).
  CDotNetAssembly_alfDestructor(This);

  if ((Flags & 1) != 0)
    delete(This);

  // The pointer value is returned even when bit 1 caused a delete, so callers must not dereference
  // it in that case.
  return This;     
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetAssembly_alfGetAssemblyLocation(CDotNetAssembly* This)
{
  string pszUnicodeLocation = null;
  Assembly pRefAssembly = null;
  
  // The location is read from the Assembly only while the cached string is empty; later calls
  // return the cached text. If Location is itself empty, the cache stays empty and the Assembly is
  // queried again on every call.
  if (CTString_fIsEmpty(&This->m_tszLocation) != 0)
  {
    // m_pRefAssembly must already hold an Assembly here; a null target would throw on the property
    // access below.
    pRefAssembly = CDotNetAssembly_alfGetRefAssembly(&This->m_pRefAssembly);
    pszUnicodeLocation = pRefAssembly.Location;
    CTString_SetString(&This->m_tszLocation,pszUnicodeLocation);
  }
  return CTString_GetString(&This->m_tszLocation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetAssembly_alfGetAssemblyName(CDotNetAssembly* This)
{
  string pszUnicodeName = null;
  Assembly pRefAssembly = null;
  
  // Same lazy cache as the location, keyed on m_tszName and filled from the assembly's full
  // display name.
  if (CTString_fIsEmpty(&This->m_tszName) != 0)
  {
    pRefAssembly = CDotNetAssembly_alfGetRefAssembly(&This->m_pRefAssembly);
    pszUnicodeName = pRefAssembly.FullName;
    CTString_SetString(&This->m_tszName,pszUnicodeName);
  }
  return CTString_GetString(&This->m_tszName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetAssembly_alfGetAssemblyRuntimeVersion(CDotNetAssembly* This)
{
  Assembly pRefAssembly = null;
  
  // Same lazy cache pattern, filled from ImageRuntimeVersion, the CLR version recorded in the
  // assembly image.
  if (CTString_fIsEmpty(&This->m_tszRuntimeVersion) != 0)
  {
    pRefAssembly = CDotNetAssembly_alfGetRefAssembly(&This->m_pRefAssembly);
    CTString_SetString(&This->m_tszRuntimeVersion,pRefAssembly.ImageRuntimeVersion);
  }
  
  return CTString_GetString(&This->m_tszRuntimeVersion);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static Type CDotNetAssembly_alfGetType(CDotNetAssembly* This,sbyte* pszTypeName)
{
  Assembly pRefAssembly = null;
  
  pRefAssembly = CDotNetAssembly_alfGetConstRefAssembly(&This->m_pRefAssembly);
  // The null-terminated byte string is turned into a managed string. This GetType overload returns
  // null instead of throwing when no type has that name, which TypeExists relies on.
  return pRefAssembly.GetType(new string(pszTypeName));
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetAssembly_alfTypeExists(CDotNetAssembly* This,sbyte* pszTypeName)
{
  Type pType = null;
  
  pType = CDotNetAssembly_alfGetType(This,pszTypeName);
  // The null from GetType is turned into the 0/1 int convention used by every Is* method in this
  // class.
  if (pType == null)
    return 0;
  else return 1;
}
//+++++++++++++++++++++++++++++++++++++++++++++
[SpecialName()]  
public static TGCHandle* Native_TGCHandle_automatic(TGCHandle* This)
{
  // Allocating a handle with a null target reserves a slot whose target Set can change later. The
  // handle's IntPtr is stored as an int in the struct, and every other method rebuilds the
  // GCHandle from that int.
  GCHandle gcOwner = GCHandle.Alloc(null);

  This->m_HandlePointer = GCHandle.ToIntPtr(gcOwner).ToInt32();

  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void Native_TGCHandle_destructor(TGCHandle* This)
{
  // m_HandlePointer must still hold a live handle. After this destructor it is 0, and
  // GCHandle.FromIntPtr throws on a zero value, so Get or Set after destruction fails.
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Free();

  This->m_HandlePointer = 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static TGCHandle* CDotNetAssembly_alfSetRefAssembly(TGCHandle* This,Assembly pObj)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  // Only the target changes; the handle slot from the automatic method is reused, so no new handle
  // is allocated or leaked per assignment.
  gcOwner.Target = pObj;

  return This;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static Assembly CDotNetAssembly_alfGetRefAssembly(TGCHandle* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  // The cast yields null when no assembly has been set, and throws InvalidCastException if some
  // other object was stored in the handle.
  return (Assembly)gcOwner.Target;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static Assembly CDotNetAssembly_alfGetConstRefAssembly(TGCHandle* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));
  
  return (Assembly)gcOwner.Target;
}
//+++++++++++++++++++++++++++++++++++++++++++++
[SpecialName()]  
public static TGhLoaderAssemblies* Native_TGhLoaderAssemblies_automatic(TGhLoaderAssemblies* This,Module[] pObj)
{
  // Unlike the null-target holders, this one receives its Module array at construction, so the
  // target is set at once.
  GCHandle gcOwner = GCHandle.Alloc(pObj);

  This->m_HandlePointer = GCHandle.ToIntPtr(gcOwner).ToInt32();

  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void Native_TGhLoaderAssemblies_destructor(TGhLoaderAssemblies* This)
{
  // Frees the handle that keeps the Module array reachable; m_HandlePointer is zeroed so that Get
  // and Set fail afterwards.
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Free();

  This->m_HandlePointer = 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static TGhLoaderAssemblies* CDotNetAssembly_alfSetgcObjLoaderAssemblies(TGhLoaderAssemblies* This,Module[] pObj)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));
  
  // Replaces the referenced array in place; the old array stays reachable only if something else
  // still holds it.
  gcOwner.Target = pObj;

  return This;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static Module[] CDotNetAssembly_alfGetObjLoaderAssemblies(TGhLoaderAssemblies* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  return (Module[])gcOwner.Target;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static Module[] CDotNetAssembly_alfGetConstObjLoaderAssemblies(TGhLoaderAssemblies* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  return (Module[])gcOwner.Target;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetConstructor_alfErase(CDotNetConstructor* This)
{
  // Null-tolerant erase, identical in shape to the assembly version: cleanup, then delete because
  // bit 1 is set.
  if (This != null)
    CDotNetConstructor_alfdestructor(This, 1);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void* CDotNetConstructor_alfdestructor(CDotNetConstructor* This,uint Flags)
{
  CDotNetConstructor_alfDestructor(This);

  if ((Flags & 1) != 0)
    delete(This);

  return This;     
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetConstructor_alfSetConstructorKey(CDotNetConstructor* This, sbyte* pszKey)
{
  int nPos;

  // The key is copied into m_tszKey, and the name pointer below is computed into that same buffer,
  // so the two must always be set together through this method.
  CTString_CopyChainNotCat(&This->m_tszKey, pszKey);
  nPos = CTString_fGetPos(&This->m_tszKey, '(');

  // The name pointer points just past the first '('. For example, key "T(ctor" has '(' at position
  // 1, so the pointer starts at offset 2, at "ctor". It aims into m_tszKey's storage and must be
  // recomputed whenever the key changes.
  This->m_pszpConstructorName = CTString_GetStringBuffer(&This->m_tszKey) + (nPos + 1);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetConstructor_alfGetParameterCount(CDotNetConstructor* This)
{  
  // The count is read from reflection on every call; nothing is cached.
  return CDotNetConstructor_alfGetObjConstructorInfo(&This->m_gcConstructorInfo).GetParameters().Length;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetConstructor_alfIsVirtual(CDotNetConstructor* This)
{
  bool bValue;
  
  // Reflection bools are mapped to 1/0 for native callers; this and the following predicates
  // differ only in the property read.
  bValue = CDotNetConstructor_alfGetObjConstructorInfo(&This->m_gcConstructorInfo).IsVirtual;
  
  if (bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetConstructor_alfIsStatic(CDotNetConstructor* This)
{
  bool bValue;
  
  bValue = CDotNetConstructor_alfGetObjConstructorInfo(&This->m_gcConstructorInfo).IsStatic;
  
  if (bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetConstructor_alfIsPrivate(CDotNetConstructor* This)
{
  bool bValue;
  
  bValue = CDotNetConstructor_alfGetObjConstructorInfo(&This->m_gcConstructorInfo).IsPrivate;
  
  if (bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetConstructor_alfIsPublic(CDotNetConstructor* This)
{
  bool bValue;
  
  bValue = CDotNetConstructor_alfGetObjConstructorInfo(&This->m_gcConstructorInfo).IsPublic;
  
  if (bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetConstructor_alfIsConstructor(CDotNetConstructor* This)
{
  bool bValue;
  
  bValue = CDotNetConstructor_alfGetObjConstructorInfo(&This->m_gcConstructorInfo).IsConstructor;
  
  if (bValue == true)
    return 1;
  else return 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
[SpecialName()]  
public static TgcContructorInfo* Native_TgcContructorInfo_automatic(TgcContructorInfo* This)
{
  // Constructor-info holder with an empty target, filled later by
  // CDotNetConstructor_alfSetObjConstructorInfo.
  GCHandle gcOwner = GCHandle.Alloc(null);

  This->m_HandlePointer = GCHandle.ToIntPtr(gcOwner).ToInt32();

  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void Native_TgcContructorInfo_destructor(TgcContructorInfo* This)
{
  // Must run exactly once per automatic call; the zeroed pointer marks the holder as released.
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Free();

  This->m_HandlePointer = 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static TgcContructorInfo* CDotNetConstructor_alfSetObjConstructorInfo(TgcContructorInfo* This,ConstructorInfo pObj)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Target = pObj;

  return This;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static ConstructorInfo CDotNetConstructor_alfGetObjConstructorInfo(TgcContructorInfo* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  // A null target gives null, so the Is* and count methods above throw NullReferenceException
  // until a ConstructorInfo has been set.
  return (ConstructorInfo)gcOwner.Target;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static uint CDotNetExecution_alfGetExecType1(CDotNetExecution* This)
{
  return 5;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static uint CDotNetExecution_alfGetExecType2(CDotNetExecution* This)
{
  return 3;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetExecution_alfGetDWordAlignment(CDotNetExecution* This)
{
  return 4 * 5;
} 
//++++++++++++++++++++++++++++++++++++++++++++
public static Object CDotNetInstance_alfGetObjectInstance(CDotNetInstance* This)
{
  // Returns the managed object stored in the instance's handle, untyped; callers cast it as
  // needed.
  return CDotNetInstance_GetObjInstance(&This->m_gcInstance);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetExecution_alfCompare(CDotNetExecution* This,IDotNetInstance* piObj1,IDotNetInstance* piObj2)
{
  // Each IDotNetInstance passed in must really be a CDotNetInstance, because the pointer is cast
  // without a check. The same rule holds for every forwarding method below.
  return CDotNetInstance_alfCompare((CDotNetInstance*)piObj1,(CDotNetInstance*)piObj2);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static IDotNetInstance* CDotNetExecution_alfVirtualMul(CDotNetExecution* This,IDotNetInstance* piObj1,IDotNetInstance* piObj2,STOperationDotNet* pstOperation)
{
  // The This argument is unused; the result is whatever instance the multiply on the first operand
  // produces, cast back to the interface.
  return (IDotNetInstance*)CDotNetInstance_alfMultiply((CDotNetInstance*)piObj1,(CDotNetInstance*)piObj2,pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static IDotNetInstance* CDotNetExecution_alfVirtualDiv(CDotNetExecution* This,IDotNetInstance* piObj1,IDotNetInstance* piObj2,STOperationDotNet* pstOperation)
{
  return (IDotNetInstance*)CDotNetInstance_alfDivide((CDotNetInstance*)piObj1,(CDotNetInstance*)piObj2,pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static IDotNetInstance* CDotNetExecution_alfVirtualSubstract(CDotNetExecution* This,IDotNetInstance* piObj1, IDotNetInstance* piObj2,STOperationDotNet* pstOperation)
{
  return (IDotNetInstance*)CDotNetInstance_alfSubstract((CDotNetInstance*)piObj1,(CDotNetInstance*)piObj2,pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static IDotNetInstance* CDotNetExecution_alfVirtualNegate(CDotNetExecution* This,IDotNetInstance* piObj,STOperationDotNet* pstOperation)
{
  return (IDotNetInstance*)CDotNetInstance_alfNegate((CDotNetInstance*)piObj,pstOperation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetExecution_alfVirtualCast(CDotNetExecution* This, IDotNetInstance* piObjet, int* nValeur, STOperationDotNet* pstOperation)
{ 
  // nValeur is passed through as an out location filled by the instance's cast routine, and the
  // return code comes straight from it.
  return CDotNetInstance_alfCast((CDotNetInstance*)piObjet, nValeur, pstOperation); 
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetExecution_alfVirtualGetRetour(CDotNetExecution* This, IDotNetInstance* piObjet, CSLevel* pclPile, STOperationDotNet* pstOperation)
{
  ushort wRvb;
  Object pObj;
  
  // The managed object is read first so that CRv_proDotNet can convert it onto the stack pclPile
  // using the operation's target number and value types.
  pObj = CDotNetInstance_alfGetObjectInstance((CDotNetInstance*)piObjet);
  // The stack's element counter is passed by address, so the conversion updates it in place while
  // pushing.
  wRvb = CRv_proDotNet(pObj,pstOperation->m_wPileVersNumero,pstOperation->m_nTypePileVals,
                              pclPile,&pclPile->m_nNombreElementPile);
  // The status is stored in the stack's return slot whatever its value, so callers can inspect it
  // even when 0 is returned.
  CTypeCommun_SetValid(&pclPile->m_tcRetour,wRvb);
  
  // Only the RVB_PILE_PLEINE status counts as failure; every other status returns 1.
  if (wRvb != RVB_PILE_PLEINE)
    return 1;
  else return 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static Object CDotNetInstance_GetObjInstance(TdotnetStorage* This)
{
  // Untyped read of the instance handle; a null target simply returns null.
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  return gcOwner.Target;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetField_alfErase(CDotNetField* This)
{
  if (This != null)
    CDotNetField_alfdestructor(This, 1);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void* CDotNetField_alfdestructor(CDotNetField* This,uint Flags)
{
  CDotNetField_alfDestructor(This);

  if ((Flags & 1) != 0)
    delete(This);

  return This;     
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetField_alfGetFieldName(CDotNetField* This)
{
  // Lazy cache: the field name is marshalled only the first time, or again if the stored name is
  // empty.
  if(CTString_fIsEmpty(&This->m_tszName) != 0)
  {
    IntPtr pszName = new System.IntPtr();

    // StringToHGlobalAnsi allocates an unmanaged ANSI copy of the managed name, because SetString
    // is fed a byte pointer here.
    pszName = Marshal.StringToHGlobalAnsi(CDotNetField_alfGetObjFieldInfo(&This->m_gcFieldInfo).Name);
    CTString_SetString(&This->m_tszName, (sbyte*)pszName);

    // The unmanaged buffer lives only until this call, so only what SetString stored from it stays
    // valid.
    Marshal.FreeHGlobal(pszName);
  }

  return CTString_GetString(&This->m_tszName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetField_alfGetFieldTypeName(CDotNetField* This)
{
  if (CTString_fIsEmpty(&This->m_tszTypeName) != 0)
  {
    IntPtr pszName = new System.IntPtr();

    // Uses the short type name (such as "Int32"); the full-name variant below reads FullName
    // instead.
    pszName = Marshal.StringToHGlobalAnsi(CDotNetField_alfGetObjFieldInfo(&This->m_gcFieldInfo).FieldType.Name);
    CTString_SetString(&This->m_tszTypeName, (sbyte*)pszName);

    Marshal.FreeHGlobal(pszName);
  }
  
  return CTString_GetString(&This->m_tszTypeName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetField_alfGetFullFieldTypeName(CDotNetField* This)
{
  if(CTString_fIsEmpty(&This->m_tszFullTypeName) != 0)
  {
    IntPtr pszName = new System.IntPtr();

    // FullName includes the namespace (such as "System.Int32") and is cached separately from the
    // short name.
    pszName = Marshal.StringToHGlobalAnsi(CDotNetField_alfGetObjFieldInfo(&This->m_gcFieldInfo).FieldType.FullName);
    CTString_SetString(&This->m_tszFullTypeName, (sbyte*)pszName);
    
    Marshal.FreeHGlobal(pszName);
  }
  
  return CTString_GetString(&This->m_tszFullTypeName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetField_alfIsStatic(CDotNetField* This)
{
  bool bValue;
  
  // The field predicates read FieldInfo on each call; only the name strings are cached.
  bValue = CDotNetField_alfGetObjFieldInfo(&This->m_gcFieldInfo).IsStatic;
  
  if (bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetField_alfIsPrivate(CDotNetField* This)
{
  bool bValue;
  
  bValue = CDotNetField_alfGetObjFieldInfo(&This->m_gcFieldInfo).IsPrivate;
  
  if (bValue == true) 
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetField_alfIsPublic(CDotNetField* This)
{
  bool bValue;
  
  bValue = CDotNetField_alfGetObjFieldInfo(&This->m_gcFieldInfo).IsPublic;
  
  if (bValue == true)
    return 1;
  else return 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
[SpecialName()]  
public static TgcFieldInfo* Native_TgcFieldInfo_automatic(TgcFieldInfo* This)
{
  // Field-info holder created empty; CDotNetField_alfSetObjFieldInfo must run before any name or
  // Is* query.
  GCHandle gcOwner = GCHandle.Alloc(null);

  This->m_HandlePointer = GCHandle.ToIntPtr(gcOwner).ToInt32();

  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void Native_TgcFieldInfo_destructor(TgcFieldInfo* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Free();

  This->m_HandlePointer = 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static TgcFieldInfo* CDotNetField_alfSetObjFieldInfo(TgcFieldInfo* This,FieldInfo pObj)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  // Reassigning the target is the only way a CDotNetField gets its FieldInfo; the handle itself
  // stays the same.
  gcOwner.Target = pObj;
  
  return This;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static FieldInfo CDotNetField_alfGetObjFieldInfo(TgcFieldInfo* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  return (FieldInfo)gcOwner.Target;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetFinder_alfGetAssemblyLocation(CDotNetFinder.CAssemblyInfo* This)
{
  // Returns the cached location directly, with no lazy load, unlike the full-name and version
  // getters below.
  return CTString_GetString(&This->m_tszLocation);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetFinder_alfGetAssemblyCount(CDotNetFinder* This)
{
  // The typed array is reinterpreted as a CTableauDeBuffer, so both must share the same layout for
  // the count to be right.
  return CTableauDeBuffer_ajtrGetItemCount((CTableauDeBuffer*)&This->m_tdbAssemblyInfo);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetFinder_alfGetAssemblyPath(CDotNetFinder* This, int nIndex)
{
  // The index is not checked here; it must be in the range 0 to count minus 1.
  return CDotNetFinder_alfGetAssemblyLocation(*CDotNetFinder_alfGetAssemblyFromCollection(&This->m_tdbAssemblyInfo, nIndex));
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetFinder_alfGetAssemblyFullName(CDotNetFinder* This, int nIndex)
{
  return CDotNetFinder_CAssemblyInfo_alfGetAssemblyFullName(*CDotNetFinder_alfGetAssemblyFromCollection(&This->m_tdbAssemblyInfo, nIndex));
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetFinder_alfGetAssemblyVersion(CDotNetFinder* This, int nIndex, int nVer)
{
  // nVer indexes m_tnVersion directly, so it must be inside that array's bounds.
  return CDotNetFinder_CAssemblyInfo_alfGetNum(*CDotNetFinder_alfGetAssemblyFromCollection(&This->m_tdbAssemblyInfo, nIndex), nVer);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_AssemblyInfoCollection_alfErase(TFinderAssemblyInfoCollection* This)
{
  // The typed collection is reinterpreted as the array type and destroyed; only the pointer
  // storage goes, while the CAssemblyInfo objects are released by alfClear.
  CDotNetFinder_AssemblyInfoArray_alfDestructor((TFinderAssemblyInfoArray*)This);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_AssemblyInfoArray_alfDestructor(TFinderAssemblyInfoArray* This)
{
  CTableauDeBuffer_ajtrDestructor((CTableauDeBuffer*)This);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetFinder_CAssemblyInfo_alfGetAssemblyFullName(CDotNetFinder.CAssemblyInfo* This)
{
  // The lazy load fills the full name and version on first access; this getter and alfGetNum
  // depend on it.
  CDotNetFinder_CAssemblyInfo_alfLazyLoad(This);
  return CTString_GetString(&This->m_tszFullName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetFinder_CAssemblyInfo_alfGetNum(CDotNetFinder.CAssemblyInfo* This, int nVer)
{
  CDotNetFinder_CAssemblyInfo_alfLazyLoad(This);
  return This->m_tnVersion[nVer];
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_alfClear(CDotNetFinder* This)
{
  int i = 0;

  // The count is re-read on every pass; items are destroyed but not removed during the loop, so it
  // stays the same.
  for(i=0; i < CTableauDeBuffer_ajtrGetItemCount((CTableauDeBuffer*)&This->m_tdbAssemblyInfo);i++)
  {
    CDotNetFinder.CAssemblyInfo* pItem = *CDotNetFinder_alfGetAssemblyFromCollection(&This->m_tdbAssemblyInfo, i);

    // Null slots are skipped; each non-null item is destroyed and deleted (flag 1), because the
    // array holds the only pointers seen here.
    if (pItem != null)
      CDotNetFinder_CAssemblyInfo_alfdestructor(pItem,1);
  }

  // The array is cleared only after every item has been freed; clearing first would lose the
  // pointers and leak the items.
  CTableauDeBuffer_ajtrForceClear((CTableauDeBuffer*)&This->m_tdbAssemblyInfo);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void* CDotNetFinder_CAssemblyInfo_alfdestructor(CDotNetFinder.CAssemblyInfo* This,uint Flags)
{
  CDotNetFinder_CAssemblyInfo_alfDestructor(This);

  if ((Flags & 1) != 0)
    delete(This);

  return This;     
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetFinder_alfAddDirectory(CDotNetFinder* pThis, sbyte* pszDir)
{
  string pszDirValue = null;
  
  // The native path is turned into a managed string before the scan; the two flags are passed as
  // given.
  pszDirValue = CTString_String_getFormatSString(pszDir);
  CDotNetFinder_alfAddAssemblies(pThis, pszDirValue, false, true);

  // Always reports 1; the result of alfAddAssemblies is not checked.
  return 1;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_alfAdd(TFinderAssemblyInfoArray* This, CDotNetFinder.CAssemblyInfo** Element, int nNombreElement)
{
  // Appends nNombreElement pointers from Element; the array stores pointers, so the pointed-to
  // objects are not copied.
  CTableauDeBuffer_ajtrAppendPointer((CTableauDeBuffer*)This, Element, nNombreElement);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetFinder_alfAddSingle(TFinderAssemblyInfoArray* This, CDotNetFinder.CAssemblyInfo** Element)
{
  CTableauDeBuffer_ajtrNewAppendPointer((CTableauDeBuffer*)This, Element);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetFinder.CAssemblyInfo** CDotNetFinder_alfGetAssemblyFromCollection(TFinderAssemblyInfoArray* This, int nIndice)
{
  // Pointer arithmetic into the raw element buffer, with no bounds check, so nIndice must be below
  // the item count.
  return This->m_pElement + nIndice;
}
//++++++++++++++++++++++++++++++++++++++++++++

public static int CDotNetInstance_alfMethodInvoke(CDotNetInstance* This,STOperationDotNet* pstOperation)
{
  // The instance's managed object is released by setting the handle target to null; the handle
  // stays allocated and the method returns 1.
  CDotNetInstance_SetgcObjConstant(&This->m_gcInstance, null); 

  return 1;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static IDotNetInstance* CDotNetInstance_alfDuplicate(CDotNetInstance* This)
{
  // Duplicating only raises the reference count and returns the same pointer, so both holders
  // share one object and each must release it.
  CAddRefRelease_alfIncRef(&This->m_tarrRefCount);
  return (IDotNetInstance*)This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
[SpecialName()]  
public static TdotnetStorage* Native_TdotnetStorage_automatic(TdotnetStorage* This)
{
  // Instance storage starts with a null target and is filled through
  // CDotNetInstance_SetgcObjConstant.
  GCHandle gcOwner = GCHandle.Alloc(null);

  This->m_HandlePointer = GCHandle.ToIntPtr(gcOwner).ToInt32();

  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void Native_TdotnetStorage_destructor(TdotnetStorage* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Free();

  This->m_HandlePointer = 0;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static TdotnetStorage* CDotNetInstance_SetgcObjConstant(TdotnetStorage* This,Object pObj)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  // Passing null clears the stored object while keeping the handle usable.
  gcOwner.Target = pObj;
  
  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetLoader_alfLoadAssembly(CDotNetLoader* This,sbyte* pszFullPath)
{
  int nResult = 0;
  Assembly pAssembly;
  CDotNetAssembly* pNew;

  // Any load failure (missing file, bad image, access error) returns 0 before any native memory is
  // allocated.
  try { pAssembly = Assembly.LoadFrom(CTString_String_getFormatSString(pszFullPath)); }
  catch (Exception) { return nResult; }
  // Raw memory is allocated with @new, so the embedded handle must be set up by hand on the next
  // line before it is used.
  pNew = (CDotNetAssembly*)@new(sizeof(CDotNetAssembly));
  // Must precede SetRefAssembly, which rebuilds the GCHandle from m_HandlePointer and would fail
  // on an unset value.
  Native_TGCHandle_automatic(&pNew->m_pRefAssembly);
  CDotNetAssembly_alfSetRefAssembly(&pNew->m_pRefAssembly, pAssembly);
  // The address of the local pointer is passed, so the array stores the pointer value, and the
  // loader's array now owns the new assembly.
  CDotNetLoader_alfAddSingle(&This->m_tdbAssemblyInfo, &pNew);
  nResult = 1;

  return nResult;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static IDotNetAssembly* CDotNetLoader_alfFindAssembly(CDotNetLoader* This,sbyte* pszFileName)
{
  // Linear scan returning the first match, so if two loaded assemblies share a file name, the
  // earlier-loaded one wins.
  for (int i = 0; i < CDotNetLoader_alfGetAssemblyCount(This); i++)
  {
    CDotNetAssembly* pAssembly = *CDotNetLoader_alfGetAssemblyFromCollection(&This->m_tdbAssemblyInfo, i);

    // Only the file-name part of each location is compared, ordinally and ignoring case. For
    // example, "/libs/Foo.dll" matches "foo.DLL". This call also fills each assembly's cached
    // location the first time.
    if (string.Equals(System.IO.Path.GetFileName(CTString_String_getFormatSString(CDotNetAssembly_alfGetAssemblyLocation(pAssembly))),
                      CTString_String_getFormatSString(pszFileName), StringComparison.OrdinalIgnoreCase))
      return (IDotNetAssembly*)pAssembly;
  }
  // null signals that no loaded assembly has that file name.
  return null;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetLoader_alfAddSingle(TLoaderAssemblyArray* This,CDotNetAssembly** Element)
{
  CTableauDeBuffer_ajtrNewAppendPointer((CTableauDeBuffer*)This, Element);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static CDotNetAssembly** CDotNetLoader_alfGetAssemblyFromCollection(TLoaderAssemblyArray* This,int nIndice)
{
  return This->m_pElement + nIndice;
}
//+++++++++++++++++++++++++++++++++++++++++++++
[SpecialName()]  
public static TgcType* Native_TgcType_automatic(TgcType* This,Type pObj)
{
  // The Type is attached at allocation time, so there is no separate setter for this holder.
  GCHandle gcOwner = GCHandle.Alloc(pObj);

  This->m_HandlePointer = GCHandle.ToIntPtr(gcOwner).ToInt32();

  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void Native_TgcType_destructor(TgcType* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Free();

  This->m_HandlePointer = 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static Type CDotNetLoader_GetObjType(TgcType* This)
{
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  // The cast gives null if the handle's target is null, and throws if the target is not a Type.
  return (Type)gcOwner.Target;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetLoader_alfGetAssemblyCount(CDotNetLoader* This)
{
	// Counts the loader's assembly array through the same CTableauDeBuffer view used by the
	// finder.
	return CTableauDeBuffer_ajtrGetItemCount((CTableauDeBuffer*)&This->m_tdbAssemblyInfo);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static IDotNetAssembly* CDotNetLoader_alfGetAssemblyFromCollection(CDotNetLoader* This,int nIndex)
{
  // Returns the stored concrete pointer as the interface type; the index must be within the count.
  return (IDotNetAssembly*)*CDotNetLoader_alfGetAssemblyFromCollection(&This->m_tdbAssemblyInfo, nIndex);
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetLoader_AssemblyCollection_alfErase(TLoaderAssemblyCollection* This)
{
  // Frees the loader array's storage only; each CDotNetAssembly still needs its own erase.
  CDotNetLoader_AssemblyArray_alfDestructor((TLoaderAssemblyArray*)This);
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetLoader_AssemblyArray_alfDestructor(TLoaderAssemblyArray* This)
{
  CTableauDeBuffer_ajtrDestructor((CTableauDeBuffer*)This);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetMethod_alfGetMethodName(CDotNetMethod* This)
{
  // Returns the whole key, not the part after '(' that m_pszpMethodName points to.
  return CTString_GetString(&This->m_tszKey);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetConstructor_alfGetConstructorName(CDotNetConstructor* This)
{
  return CTString_GetString(&This->m_tszKey);
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetLoader_alfAdd(TLoaderAssemblyArray* This,CDotNetAssembly** Element,int nNombreElement)
{
  CTableauDeBuffer_ajtrAppendPointer((CTableauDeBuffer*)This,Element,nNombreElement);
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetMethod_alfErase(CDotNetMethod* This)
{
  if (This != null)
    CDotNetMethod_alfdestructor(This, 1);
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void* CDotNetMethod_alfdestructor(CDotNetMethod* This,uint Flags)
{
  CDotNetMethod_alfDestructor(This);

  if ((Flags & 1) != 0)
    delete(This);

  return This;     
}
//++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetMethod_alfSetMethodKey(CDotNetMethod* This, sbyte* pszKey)
{
  int nPos;

  // As for constructors, the key and the name pointer into its buffer are always set together.
  CTString_CopyChainNotCat(&This->m_tszKey, pszKey);
  nPos = CTString_fGetPos(&This->m_tszKey, '(');

  // The pointer lands one character past the first '(' in m_tszKey and must be recomputed if the
  // key changes.
  This->m_pszpMethodName = CTString_GetStringBuffer(&This->m_tszKey) + (nPos + 1);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetMethod_alfGetMethodName2(CDotNetMethod* This)
{
  if(CTString_fIsEmpty(&This->m_tszName) != 0)
  {
    IntPtr pszName = new System.IntPtr();

		// On reserve de la memoire pour le nom de la fonction
    pszName = Marshal.StringToHGlobalAnsi(CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).Name);
		// The name comes from MethodInfo.Name, unlike alfGetMethodName, which returns the stored
		// key.
		CTString_SetString(&This->m_tszName, (sbyte*)pszName);
		
		// The unmanaged buffer is freed at once; only what SetString stored from it is kept.
		Marshal.FreeHGlobal(pszName);
  }
  return CTString_GetString(&This->m_tszName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetMethod_alfGetMethodReturnTypeName(CDotNetMethod* This)
{
  if(CTString_fIsEmpty(&This->m_tszReturnTypeName) != 0)
  {
    IntPtr pszName = new System.IntPtr();

    // Short return type name, cached separately from the full name below.
    pszName = Marshal.StringToHGlobalAnsi(CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).ReturnType.Name);
		CTString_SetString(&This->m_tszReturnTypeName, (sbyte*)pszName);
		
		Marshal.FreeHGlobal(pszName);
  }
  return CTString_GetString(&This->m_tszReturnTypeName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static sbyte* CDotNetMethod_alfGetMethodFullReturnTypeName(CDotNetMethod* This)
{
  if(CTString_fIsEmpty(&This->m_tszFullReturnTypeName) != 0)
  {
    IntPtr pszName = new System.IntPtr();

    // FullName of the return type, including the namespace, cached in its own CTString.
    pszName = Marshal.StringToHGlobalAnsi(CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).ReturnType.FullName);
		CTString_SetString(&This->m_tszFullReturnTypeName, (sbyte*)pszName);
		
		Marshal.FreeHGlobal(pszName);
  }
  return CTString_GetString(&This->m_tszFullReturnTypeName);
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetMethod_alfGetParameterCount(CDotNetMethod* This)
{  
  // Parameters are read from reflection each time; nothing is cached.
  return CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).GetParameters().Length;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetMethod_alfIsVirtual(CDotNetMethod* This)
{
  bool bValue;
  
  // The method predicates repeat the constructor pattern: read a MethodInfo bool, return 1 or 0.
  bValue = CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).IsVirtual;
  
  if(bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetMethod_alfIsStatic(CDotNetMethod* This)
{
  bool bValue;
  
  bValue = CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).IsStatic;
  
  if(bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetMethod_alfIsPrivate(CDotNetMethod* This)
{
  bool bValue;
  
  bValue = CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).IsPrivate;
  
  if(bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetMethod_alfIsPublic(CDotNetMethod* This)
{
  bool bValue;
  
  bValue = CDotNetMethod_alfGetObjMethodInfo(&This->m_gcMethodInfo).IsPublic;
  
  if(bValue == true)
    return 1;
  else return 0;
}
//++++++++++++++++++++++++++++++++++++++++++++
public static int CDotNetMethod_alfMethodInvoke(sbyte* pszTypeName,sbyte* pszMethodName,sbyte* pszParameters,MethodInfo gcMethod, Object gcObj, CSLevel* pclPile, int nNbParamPile, int bValeurRetour, STOperationDotNet* pstOperation)
{
  Object[] pValueArgs = null;
  ParameterInfo[] pParameterArray = null;
  Object pOutValues = null;
  
  // The parameter metadata is read once and reused for argument conversion and for reading out
  // values after the call.
  pParameterArray = gcMethod.GetParameters();
  
  try
  {
    // Stack values are converted into an argument array that matches pParameterArray.
    pValueArgs = CDotNetMethod_alfConvertParameter(pclPile,nNbParamPile,pParameterArray,pstOperation);

    // A null array with stack parameters present counts as a conversion failure and returns 0
    // without recording an exception. With zero stack parameters, null is a valid argument array
    // for Invoke.
    if((nNbParamPile > 0) && (pValueArgs == null))
      return 0;
  }
  catch(Exception ex)
  {	
    // Conversion exceptions are recorded with the type, method and parameter text so the caller
    // can report them, then 0 is returned.
    CDotNetMethod_alfSetException(pstOperation->m_nTypePileVals,ex,pszTypeName,pszMethodName,pszParameters);
    return 0;
  }
  
  try
  {
    // gcObj is the target instance and is ignored for static methods. Invoke writes ref and out
    // results back into pValueArgs, which is why the array is passed on below.
    pOutValues = gcMethod.Invoke(gcObj,pValueArgs);
  }         
  catch (Exception ex)
  {  
    // Exceptions thrown by the invoked method come wrapped in TargetInvocationException and are
    // recorded as-is.
    CDotNetMethod_alfSetException(pstOperation->m_nTypePileVals,ex,pszTypeName,pszMethodName,pszParameters);
    return 0;
  }
  
  // The return value and the by-ref arguments are pushed back onto the stack; bValeurRetour is
  // passed on to say whether a return value is expected.
  return CDotNetMethod_alfGetOutParameters(pszTypeName,pszMethodName,pszParameters,pstOperation,pclPile,nNbParamPile,bValeurRetour,pOutValues,pValueArgs,pParameterArray);
}
//+++++++++++++++++++++++++++++++++++++++++++++
[SpecialName()]  
public static TgcMethodInfo* CDotNetMethod_alfSetObjMethodInfo_automatic(TgcMethodInfo* This)
{
  // Method-info holder created with an empty target, following the same handle life cycle as the
  // other holders.
  GCHandle gcOwner = GCHandle.Alloc(null);

  This->m_HandlePointer = GCHandle.ToIntPtr(gcOwner).ToInt32();

  return This;
}
//+++++++++++++++++++++++++++++++++++++++++++++
public static void CDotNetMethod_alfSetObjMethodInfo_destructor(TgcMethodInfo* This)
{
  // Frees the handle and zeroes the stored pointer; MethodInfo queries must not run after this.
  GCHandle gcOwner = GCHandle.FromIntPtr(new System.IntPtr(This->m_HandlePointer));

  gcOwner.Free();

  This->m_HandlePointer = 0;
}
}
