extern alias bridge;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;
using static bridge::Module1;
using CDotNetAssembly = bridge::CDotNetAssembly;
using CDotNetConstructor = bridge::CDotNetConstructor;
using CDotNetExecution = bridge::CDotNetExecution;
using CDotNetField = bridge::CDotNetField;
using CDotNetFinder = bridge::CDotNetFinder;
using CDotNetInstance = bridge::CDotNetInstance;
using CDotNetLoader = bridge::CDotNetLoader;
using CDotNetMethod = bridge::CDotNetMethod;
using TFinderAssemblyInfoCollection = bridge::TFinderAssemblyInfoCollection;
using TLoaderAssemblyCollection = bridge::TLoaderAssemblyCollection;
using static WDLRuntime.Runtime;

namespace Tests
{
	// Drives DotNetBridge as the 4GL runtime does: native objects are allocated zero-filled, their
	// handle members constructed with the *_automatic functions, then used through the alf* calls.
	public unsafe class BridgeTests : TempFolder
	{
		/// <summary>
		/// Target type for the descriptor and invoke tests: a protected constructor, a public
		/// static field, a virtual method with ref and out parameters, and a static method that
		/// throws.
		/// </summary>
		public class Sample
		{
			public static int Count;

			/// <summary>
			/// Protected, so the bridge must report it as neither public nor private.
			/// </summary>
			protected Sample(int n) { }
			public Sample() { }

			/// <summary>
			/// With x = 2 and s = "s", s becomes "s2", n becomes 4 and the result is "r2". These
			/// are the values the invoke test expects back on the stack.
			/// </summary>
			public virtual string Scale(double x, ref string s, out int n)
			{
				s = s + x;
				n = (int)(x * 2);
				return "r" + x;
			}

			public static void Fail() { throw new InvalidOperationException("refused"); }

		}

		static T* New<T>() where T : unmanaged { return (T*)@new(sizeof(T)); }
		/// <summary>
		/// The string goes to the native heap as zero-terminated ANSI bytes, the form the bridge's
		/// functions take.
		/// </summary>
		static sbyte* Ansi(string s) { return (sbyte*)Marshal.StringToHGlobalAnsi(s); }
		static string Str(sbyte* psz) { return Marshal.PtrToStringAnsi((IntPtr)psz); }

		/// <summary>
		/// Pushes the values bottom first. The count passed is the level's own
		/// m_nNombreElementPile, so later calls see the values.
		/// </summary>
		static CSLevel* Pile(int size, params object[] values)
		{
			CSLevel* pile = New<CSLevel>();
			CSLevel_Constructor(pile, size);
			foreach (object value in values)
				CRv_proDotNet(value, 0, 0, pile, &pile->m_nNombreElementPile);
			return pile;
		}

		/// <summary>
		/// Reads the level from the bottom up to its current count, so a test can compare the whole
		/// stack at once.
		/// </summary>
		static object[] Values(CSLevel* pile)
		{
			var values = new object[pile->m_nNombreElementPile];
			for (int i = 0; i < values.Length; i++)
				values[i] = CSLevel_GetElementPile(pile, i);
			return values;
		}

		/// <summary>
		/// The MethodInfo is looked up on Sample among public, non-public, instance and static
		/// members. The key stored with it is the signature text.
		/// </summary>
		static CDotNetMethod* Method(string name, string key)
		{
			CDotNetMethod* method = New<CDotNetMethod>();
			CDotNetMethod_alfSetObjMethodInfo_automatic(&method->m_gcMethodInfo);
			CDotNetMethod_alfSetObjMethodInfo(&method->m_gcMethodInfo, typeof(Sample).GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static));
			CDotNetMethod_alfSetMethodKey(method, Ansi(key));
			return method;
		}

		/// <summary>
		/// Passes Sample's full type name, the method's short name, the stored MethodInfo and a
		/// zero-filled operation record. nbParams values come from the top of the stack, and
		/// wantReturn asks for the result to be pushed.
		/// </summary>
		static int Invoke(CDotNetMethod* method, object target, CSLevel* pile, int nbParams, int wantReturn)
		{
			STOperationDotNet* op = New<STOperationDotNet>();
			return CDotNetMethod_alfMethodInvoke(Ansi(typeof(Sample).FullName), CDotNetMethod_alfGetMethodName2(method), null,
				CDotNetMethod_alfGetObjMethodInfo(&method->m_gcMethodInfo), target, pile, nbParams, wantReturn, op);
		}

		/// <summary>
		/// A null pointer means the operation gave no result. Otherwise the boxed value behind the
		/// instance is returned for comparison.
		/// </summary>
		static object Value(IDotNetInstance* instance)
		{
			return instance == null ? null : CDotNetInstance_alfGetObjectInstance((CDotNetInstance*)instance);
		}

		[Fact]
		public void FinderListsTheAssembliesOfAFolderWithFullNameAndVersion()
		{
			// The copied xUnit assembly is the only real assembly in the folder. The fake DLL and
			// the text file must be skipped, so the count is 1.
			string path = Path.Combine(root, "Lib.dll");
			File.Copy(typeof(FactAttribute).Assembly.Location, path);
			File.WriteAllText(Path.Combine(root, "native.dll"), "no assembly");
			File.WriteAllText(Path.Combine(root, "notes.txt"), "text");
			AssemblyName name = AssemblyName.GetAssemblyName(path);

			CDotNetFinder* finder = New<CDotNetFinder>();
			Assert.Equal(1, CDotNetFinder_alfAddDirectory(finder, Ansi(root)));
			Assert.Equal(1, CDotNetFinder_alfGetAssemblyCount(finder));
			Assert.Equal(path, Str(CDotNetFinder_alfGetAssemblyPath(finder, 0)));
			Assert.Equal(name.FullName, Str(CDotNetFinder_alfGetAssemblyFullName(finder, 0)));
			// The parts are read by index 0 to 3 and must match Major, Minor, Build and Revision
			// in that order.
			Assert.Equal(new[] { name.Version.Major, name.Version.Minor, name.Version.Build, name.Version.Revision },
				new[] { CDotNetFinder_alfGetAssemblyVersion(finder, 0, 0), CDotNetFinder_alfGetAssemblyVersion(finder, 0, 1),
					CDotNetFinder_alfGetAssemblyVersion(finder, 0, 2), CDotNetFinder_alfGetAssemblyVersion(finder, 0, 3) });

			// Clear empties the list. The collection's storage is then erased separately before
			// the finder block is freed.
			CDotNetFinder_alfClear(finder);
			Assert.Equal(0, CDotNetFinder_alfGetAssemblyCount(finder));
			CDotNetFinder_AssemblyInfoCollection_alfErase((TFinderAssemblyInfoCollection*)&finder->m_tdbAssemblyInfo);
			delete(finder);
		}

		[Fact]
		public void LoaderLoadsAnAssemblyFindsItByFileNameAndLooksUpItsTypes()
		{
			Assembly own = typeof(BridgeTests).Assembly;
			File.WriteAllText(Path.Combine(root, "native.dll"), "no assembly");

			CDotNetLoader* loader = New<CDotNetLoader>();
			// A file that is not an assembly is refused with 0 and is not added. After the real
			// load the count is 1, and a lookup of native.dll finds nothing.
			Assert.Equal(0, CDotNetLoader_alfLoadAssembly(loader, Ansi(Path.Combine(root, "native.dll"))));
			Assert.Equal(1, CDotNetLoader_alfLoadAssembly(loader, Ansi(own.Location)));
			Assert.Equal(1, CDotNetLoader_alfGetAssemblyCount(loader));
			Assert.True(CDotNetLoader_alfFindAssembly(loader, Ansi("native.dll")) == null);

			// The lookup uses the file name alone, and it still matches with the extension in
			// upper case. It returns the same pointer as item 0 of the collection.
			CDotNetAssembly* assembly = (CDotNetAssembly*)CDotNetLoader_alfFindAssembly(loader, Ansi("tests.DLL"));
			Assert.True(assembly == (CDotNetAssembly*)CDotNetLoader_alfGetAssemblyFromCollection(loader, 0));
			Assert.Equal(own.FullName, Str(CDotNetAssembly_alfGetAssemblyName(assembly)));
			Assert.Equal(own.Location, Str(CDotNetAssembly_alfGetAssemblyLocation(assembly)));
			Assert.Equal(own.ImageRuntimeVersion, Str(CDotNetAssembly_alfGetAssemblyRuntimeVersion(assembly)));
			// A nested type is found only under its runtime name with '+'. The namespace-level
			// form gives 0.
			Assert.Equal(1, CDotNetAssembly_alfTypeExists(assembly, Ansi("Tests.BridgeTests+Sample")));
			Assert.Equal(0, CDotNetAssembly_alfTypeExists(assembly, Ansi("Tests.Sample")));

			CDotNetAssembly_alfErase(assembly);
			CDotNetLoader_AssemblyCollection_alfErase((TLoaderAssemblyCollection*)&loader->m_tdbAssemblyInfo);
			delete(loader);
		}

		[Fact]
		public void DescriptorsGiveNamesCountsTypesAndKinds()
		{
			CDotNetConstructor* constructor = New<CDotNetConstructor>();
			Native_TgcContructorInfo_automatic(&constructor->m_gcConstructorInfo);
			CDotNetConstructor_alfSetObjConstructorInfo(&constructor->m_gcConstructorInfo,
				typeof(Sample).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(int) }, null));
			CDotNetConstructor_alfSetConstructorKey(constructor, Ansi("Sample(Int32)"));
			Assert.Equal("Sample(Int32)", Str(CDotNetConstructor_alfGetConstructorName(constructor)));
			// m_pszpConstructorName points into the key just after the opening parenthesis, so for
			// "Sample(Int32)" it reads "Int32)".
			Assert.Equal("Int32)", Str(constructor->m_pszpConstructorName));
			// Expected in order: one parameter, not virtual, not static, neither private nor
			// public, and a constructor.
			Assert.Equal(new[] { 1, 0, 0, 0, 0, 1 }, new[] { CDotNetConstructor_alfGetParameterCount(constructor), CDotNetConstructor_alfIsVirtual(constructor),
				CDotNetConstructor_alfIsStatic(constructor), CDotNetConstructor_alfIsPrivate(constructor), CDotNetConstructor_alfIsPublic(constructor),
				CDotNetConstructor_alfIsConstructor(constructor) });
			CDotNetConstructor_alfErase(constructor);

			CDotNetMethod* scale = Method("Scale", "Scale(Double,String&,Int32&)");
			// The method name is the full key, Name2 is the plain name, and the return type comes
			// in short and full form.
			Assert.Equal(new[] { "Scale(Double,String&,Int32&)", "Scale", "String", "System.String" }, new[] { Str(CDotNetMethod_alfGetMethodName(scale)),
				Str(CDotNetMethod_alfGetMethodName2(scale)), Str(CDotNetMethod_alfGetMethodReturnTypeName(scale)), Str(CDotNetMethod_alfGetMethodFullReturnTypeName(scale)) });
			Assert.Equal(new[] { 3, 1, 0, 0, 1 }, new[] { CDotNetMethod_alfGetParameterCount(scale), CDotNetMethod_alfIsVirtual(scale),
				CDotNetMethod_alfIsStatic(scale), CDotNetMethod_alfIsPrivate(scale), CDotNetMethod_alfIsPublic(scale) });
			CDotNetMethod_alfErase(scale);

			CDotNetField* field = New<CDotNetField>();
			Native_TgcFieldInfo_automatic(&field->m_gcFieldInfo);
			CDotNetField_alfSetObjFieldInfo(&field->m_gcFieldInfo, typeof(Sample).GetField("Count"));
			Assert.Equal(new[] { "Count", "Int32", "System.Int32" }, new[] { Str(CDotNetField_alfGetFieldName(field)),
				Str(CDotNetField_alfGetFieldTypeName(field)), Str(CDotNetField_alfGetFullFieldTypeName(field)) });
			Assert.Equal(new[] { 1, 0, 1 }, new[] { CDotNetField_alfIsStatic(field), CDotNetField_alfIsPrivate(field), CDotNetField_alfIsPublic(field) });
			CDotNetField_alfErase(field);
		}

		[Fact]
		public void InvokeTakesArgumentsFromTheStackAndGivesBackRefOutAndReturnValues()
		{
			CDotNetInstance* target = CDotNetInstance_alfNew(new Sample());
			// Capacity 8 leaves room for the results. "below" sits under the three arguments 2,
			// "s" and null and must stay untouched. The ref and out results "s2" and 4 replace the
			// arguments, and the return "r2" is pushed and sets m_tcRetour to String.
			CSLevel* pile = Pile(8, "below", 2, "s", null);

			Assert.Equal(1, Invoke(Method("Scale", "Scale(Double,String&,Int32&)"), CDotNetInstance_alfGetObjectInstance(target), pile, 3, 1));
			Assert.Equal(new object[] { "below", "s2", 4, "r2" }, Values(pile));
			Assert.Equal((ushort)TypeCode.String, pile->m_tcRetour.m_wType);
		}

		[Fact]
		public void InvokeReportsAThrowingMethodOrAnUnconvertibleArgumentAndReturns0()
		{
			// A throwing method gives 0 and reports "type.method() : exception type : message".
			Assert.Equal(0, Invoke(Method("Fail", "Fail()"), null, Pile(4), 0, 0));
			Assert.Equal("Tests.BridgeTests+Sample.Fail() : System.InvalidOperationException : refused", CRv_GetErreurDotNet());

			CDotNetMethod* scale = Method("Scale", "Scale(Double,String&,Int32&)");
			// "abc" cannot become the double argument, so the call fails with a FormatException
			// message.
			Assert.Equal(0, Invoke(scale, new Sample(), Pile(4, "abc", "s", 0), 3, 1));
			Assert.Contains("System.FormatException", CRv_GetErreurDotNet());

			// Clearing the message first shows that a plain object given as the double argument
			// fails with 0 without setting any message.
			CRv_SetErreurDotNet(0, null);
			Assert.Equal(0, Invoke(scale, new Sample(), Pile(4, new object(), "s", 0), 3, 1));
			Assert.Null(CRv_GetErreurDotNet());
		}

		[Fact]
		public void OperatorsApplyTheTypesOwnOperatorsAndReturnsGoOnTheStack()
		{
			CDotNetExecution* exec = New<CDotNetExecution>();
			STOperationDotNet* op = New<STOperationDotNet>();
			var a = (IDotNetInstance*)CDotNetInstance_alfNew(7.5m);
			var b = (IDotNetInstance*)CDotNetInstance_alfNew(2m);

			// For 7.5 and 2 the results are product 15, quotient 3.75, difference 5.5 and negation
			// -7.5. Each comes back as a new instance holding the decimal.
			Assert.Equal(new object[] { 15m, 3.75m, 5.5m, -7.5m }, new[] { Value(CDotNetExecution_alfVirtualMul(exec, a, b, op)),
				Value(CDotNetExecution_alfVirtualDiv(exec, a, b, op)), Value(CDotNetExecution_alfVirtualSubstract(exec, a, b, op)),
				Value(CDotNetExecution_alfVirtualNegate(exec, a, op)) });
			// Compare gives 1 since 7.5 is greater than 2. The cast to int gives 7, the decimal
			// cut toward zero.
			Assert.Equal(1, CDotNetExecution_alfCompare(exec, a, b));
			int n;
			Assert.Equal(1, CDotNetExecution_alfVirtualCast(exec, a, &n, op));
			Assert.Equal(7, n);

			var day = (IDotNetInstance*)CDotNetInstance_alfNew(new DateTime(2020, 1, 2));
			// DateTime has neither a multiplication operator nor a conversion to int, so the calls
			// give null and 0.
			Assert.True(CDotNetExecution_alfVirtualMul(exec, day, day, op) == null);
			Assert.Equal(0, CDotNetExecution_alfVirtualCast(exec, day, &n, op));
			// Decimal division by zero throws inside op_Division. The call returns null and
			// reports the exception.
			Assert.True(CDotNetExecution_alfVirtualDiv(exec, a, (IDotNetInstance*)CDotNetInstance_alfNew(0m), op) == null);
			Assert.Contains("System.Decimal.op_Division() : System.DivideByZeroException", CRv_GetErreurDotNet());

			// A level of two holding one value: the first return fills the last slot and marks the
			// return type Decimal and valid. The second return finds the level full and gives 0.
			CSLevel* pile = Pile(2, "below");
			Assert.Equal(1, CDotNetExecution_alfVirtualGetRetour(exec, a, pile, op));
			Assert.Equal(new object[] { "below", 7.5m }, Values(pile));
			Assert.Equal(new[] { (int)TypeCode.Decimal, 1 }, new[] { (int)pile->m_tcRetour.m_wType, pile->m_tcRetour.m_bValide });
			Assert.Equal(0, CDotNetExecution_alfVirtualGetRetour(exec, b, pile, op));
		}

		[Fact]
		public void DuplicateAddsAReferenceAndErasingFreesHandlesAndStrings()
		{
			var list = new System.Collections.Generic.List<int>();
			CDotNetInstance* instance = CDotNetInstance_alfNew(list);
			// Duplicate hands back the same object with its count raised, so the count reads 2
			// after one duplicate.
			Assert.True((CDotNetInstance*)CDotNetInstance_alfDuplicate(instance) == instance);
			Assert.Equal(2, instance->m_tarrRefCount.m_nRefCount);
			Assert.Same(list, CDotNetInstance_alfGetObjectInstance(instance));
			// The storage destructor must leave the handle slot at 0 before the block is deleted.
			Native_TdotnetStorage_destructor(&instance->m_gcInstance);
			Assert.Equal(0, instance->m_gcInstance.m_HandlePointer);
			delete(instance);

			CDotNetMethod* method = Method("Scale", "Scale(Double,String&,Int32&)");
			// The short name is asked for first so the name buffer has been used. The destructor
			// must then leave the handle at 0 and both string buffers null.
			CDotNetMethod_alfGetMethodName2(method);
			CDotNetMethod_alfdestructor(method, 0);
			Assert.Equal(0, method->m_gcMethodInfo.m_HandlePointer);
			Assert.True(method->m_tszKey.m_pszBuffer == null && method->m_tszName.m_pszBuffer == null);
			delete(method);
		}
	}
}
