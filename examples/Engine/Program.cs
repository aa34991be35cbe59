using System;
using evveVan.Engine;

// Uses evveVan.Engine as a .NET caller of the engine does.
static class Program
{
	static void Main()
	{
		using (var server = new Server())
		{
			Console.WriteLine("evveVan engine " + server.MajorVersion + "." + server.MinorVersion + " build " + server.Build);
		}
	}
}
