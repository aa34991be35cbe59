// Plain stand-in for the 4GL runtime's .NET call bridge (CClasseWDL, WDClasse) that the
// generated QUARANIA wrappers call. It keeps a library registry, one call frame (queued
// parameters and a return slot), global variables per library and set, and instances holding
// their members. No 4GL code exists here: a procedure or method call runs nothing, leaves the
// queued parameters as they were and produces no return value.
using System;
using System.Collections.Generic;

namespace QUARANIA
{
	public class WDClasse
	{
	}

	public class CClasseWDL
	{
		static readonly List<string> libraries = new List<string>();
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
		static List<object> parameters = new List<object>();
		static object returned;
		static bool hasReturned;

		readonly Dictionary<string, object> members = new Dictionary<string, object>();

		public CClasseWDL()
		{
		}

		public static int nInitWDL(string path, string libraryFile, int mode, int version)
		{
			lock (libraries)
			{
				int id = libraries.FindIndex(l => string.Equals(l, libraryFile, StringComparison.OrdinalIgnoreCase));
				if (id < 0)
				{
					libraries.Add(libraryFile);
					id = libraries.Count - 1;
				}
				return id;
			}
		}

		public static void PrepareAppel()
		{
			parameters = new List<object>();
			returned = null;
			hasReturned = false;
		}

		public static void AddParam(object value)
		{
			parameters.Add(value);
		}

		public static object pGetParam(int position)
		{
			return parameters[position];
		}

		public static object pGetReturnedValue(Type type)
		{
			if (hasReturned)
				return returned;
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		static void SetReturned(object value)
		{
			returned = value;
			hasReturned = true;
		}

		static string GlobalKey(int library, string set, string name)
		{
			return library + "\n" + set + "\n" + name;
		}

		public static void GetVariableCollection(int library, string set, string name)
		{
			object value;
			lock (globals)
				if (globals.TryGetValue(GlobalKey(library, set, name), out value))
					SetReturned(value);
		}

		public static void SetVariableCollection(int library, string set, string name)
		{
			lock (globals)
				globals[GlobalKey(library, set, name)] = parameters[0];
		}

		public static void AppelMethodeStatique(int library, long procedureId, int flags, int hasReturn)
		{
		}

		public void AlloueInstance(int library, string className)
		{
			members.Clear();
		}

		public void GetMembreInstance(string member)
		{
			object value;
			if (members.TryGetValue(member, out value))
				SetReturned(value);
		}

		public void SetMembreInstance(string member)
		{
			members[member] = parameters[0];
		}

		public void AppelMethodeInstance(string method, int flags)
		{
		}
	}
}
