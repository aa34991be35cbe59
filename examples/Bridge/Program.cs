/*
 * Calls the bridge in order: the finder scans the assembly's folder, the loader loads it by full
 * path, and the assembly object yields the type. Each public declared instance method gets a
 * temporary native wrapper, and a runtime stack carries a value into a property setter and back
 * out of its getter. Teardown then releases the stack, the operation, the assembly, and the
 * loader's and finder's collections and objects.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using static Module1;
using static WDLRuntime.Runtime;

// Does the 4GL runtime's part with its .NET bridge (DotNetBridge): finds and loads MsgReader's
// assembly (path on the command line), looks up MsgReader.MsgReader, lists its methods and
// invokes them with values from the runtime's stack.
static unsafe class Program
{
	/// <summary>
	/// Ansi returns a native ANSI copy allocated with StringToHGlobalAnsi; Str reads a zero-ended
	/// ANSI string back into a .NET string.
	/// </summary>
	static sbyte* Ansi(string s) { return (sbyte*)Marshal.StringToHGlobalAnsi(s); }
	static string Str(sbyte* psz) { return Marshal.PtrToStringAnsi((IntPtr)psz); }

	static void Main(string[] args)
	{
		// Without an argument, the relative default path is resolved against the current
		// directory.
		string path = Path.GetFullPath(args.Length > 0 ? args[0] : "../../MsgReader/bin/Release/net48/MsgReaderLib.dll");
		string file = Path.GetFileName(path);

		CDotNetFinder* finder = (CDotNetFinder*)@new(sizeof(CDotNetFinder));
		CDotNetFinder_alfAddDirectory(finder, Ansi(Path.GetDirectoryName(path)));
		// Assemblies are matched by file name only, so a same-named file in the folder counts as
		// found.
		for (int i = 0; i < CDotNetFinder_alfGetAssemblyCount(finder); i++)
			if (Path.GetFileName(Str(CDotNetFinder_alfGetAssemblyPath(finder, i))) == file)
				Console.WriteLine("Found " + Str(CDotNetFinder_alfGetAssemblyFullName(finder, i)));
		// The finder's list is cleared and its collection erased before the finder is deleted at
		// the end.
		CDotNetFinder_alfClear(finder);
		CDotNetFinder_AssemblyInfoCollection_alfErase((TFinderAssemblyInfoCollection*)&finder->m_tdbAssemblyInfo);

		CDotNetLoader* loader = (CDotNetLoader*)@new(sizeof(CDotNetLoader));
		// A zero result means the load failed, and the program stops there.
		if (CDotNetLoader_alfLoadAssembly(loader, Ansi(path)) == 0)
		{
			Console.WriteLine("Cannot load " + path);
			return;
		}
		CDotNetAssembly* assembly = (CDotNetAssembly*)CDotNetLoader_alfFindAssembly(loader, Ansi(file));
		Console.WriteLine("Loaded " + Str(CDotNetAssembly_alfGetAssemblyLocation(assembly)) + ", runtime " + Str(CDotNetAssembly_alfGetAssemblyRuntimeVersion(assembly)));

		Type type = CDotNetAssembly_alfGetType(assembly, Ansi("MsgReader.MsgReader"));
		Console.WriteLine("Methods of " + type.FullName + ":");
		foreach (MethodInfo info in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			// Each method gets its own wrapper, pointed at its MethodInfo, printed, then erased.
			CDotNetMethod* method = (CDotNetMethod*)@new(sizeof(CDotNetMethod));
			CDotNetMethod_alfSetObjMethodInfo_automatic(&method->m_gcMethodInfo);
			CDotNetMethod_alfSetObjMethodInfo(&method->m_gcMethodInfo, info);
			Console.WriteLine("  " + Str(CDotNetMethod_alfGetMethodReturnTypeName(method)) + " " + Str(CDotNetMethod_alfGetMethodName2(method))
				+ ", " + CDotNetMethod_alfGetParameterCount(method) + " parameter(s)");
			CDotNetMethod_alfErase(method);
		}

		// IncludeHeader = 1, then IncludeHeader read back onto the stack.
		object reader = Activator.CreateInstance(type);
		CSLevel* pile = (CSLevel*)@new(sizeof(CSLevel));
		STOperationDotNet* operation = (STOperationDotNet*)@new(sizeof(STOperationDotNet));
		CSLevel_Constructor(pile, 4);
		CRv_proDotNet(1, 0, 0, pile, &pile->m_nNombreElementPile);
		CDotNetMethod_alfMethodInvoke(Ansi(type.FullName), Ansi("set_IncludeHeader"), null, type.GetMethod("set_IncludeHeader"), reader, pile, 1, 0, operation);
		CDotNetMethod_alfMethodInvoke(Ansi(type.FullName), Ansi("get_IncludeHeader"), null, type.GetMethod("get_IncludeHeader"), reader, pile, 0, 1, operation);
		// Reads the element at the top of the stack, the one at count minus one.
		Console.WriteLine("IncludeHeader set from 1 on the stack, read back: " + CSLevel_GetElementPile(pile, pile->m_nNombreElementPile - 1));

		// The stack is destructed before its memory is deleted. The loader's collection is erased
		// before the loader itself is deleted.
		CSLevel_Destructor(pile);
		delete(pile);
		delete(operation);
		CDotNetAssembly_alfErase(assembly);
		CDotNetLoader_AssemblyCollection_alfErase((TLoaderAssemblyCollection*)&loader->m_tdbAssemblyInfo);
		delete(loader);
		delete(finder);
	}
}
