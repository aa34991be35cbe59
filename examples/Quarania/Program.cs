/*
 * Sets QUARANIA globals and a matter, then runs a matter search and prints the values it left
 * behind.
 */
using System;
using QUARANIA;

// Uses the QUARANIA wrappers as a .NET caller of the 4GL libraries does.
static class Program
{
	static void Main()
	{
		CaseFunGlobals.gsCurrentLogon = Environment.UserName;
		var matter = new cMatterInfo("M0001");
		matter.ClientName = "Acme Ltd";
		string recent = "M0001";
		// Passed by ref, so recent holds whatever the call leaves in it.
		CaseFunGlobals.SetRecentMatter(ref recent);

		bool cancelled = false;
		string code = recent, description = "", client = "", clientDescription = "", subject = "";
		// Every ref argument carries a value in and whatever the search leaves out.
		new MatSearch().DoMatterSearch(ref cancelled, ref code, ref description, ref client, ref clientDescription, ref subject);

		Console.WriteLine("Logon: " + CaseFunGlobals.gsCurrentLogon);
		Console.WriteLine("Matter client: " + matter.ClientName);
		Console.WriteLine("Search: cancelled=" + cancelled + " matter=" + code);
	}
}
