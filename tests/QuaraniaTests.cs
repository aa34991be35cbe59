/*
 * Checks that QUARANIA calls pass values through unchanged: every ref argument of DoMatterSearch
 * and SetRecentMatter comes back as given, and a global and a record member read back what was
 * set.
 */
using QUARANIA;
using Xunit;

namespace Tests
{
	public class QuaraniaTests
	{
		[Fact]
		public void MatterSearchHandsEachRefArgumentBackAtItsPosition()
		{
			var search = new MatSearch();
			bool cancelled = true;
			string matter = "M1", matterDesc = "MD", client = "C1", clientDesc = "CD", subject = "S";
			search.DoMatterSearch(ref cancelled, ref matter, ref matterDesc, ref client, ref clientDesc, ref subject);
			// Each value is compared at its own position, so swapped ref arguments would fail.
			Assert.Equal(new object[] { true, "M1", "MD", "C1", "CD", "S" }, new object[] { cancelled, matter, matterDesc, client, clientDesc, subject });
		}

		[Fact]
		public void GlobalsAndProceduresGoThroughTheRuntime()
		{
			CaseFunGlobals.gsCurrentLogon = "jdoe";
			Assert.Equal("jdoe", CaseFunGlobals.gsCurrentLogon);

			string recent = "M42";
			CaseFunGlobals.SetRecentMatter(ref recent);
			Assert.Equal("M42", recent);
		}

		[Fact]
		public void RecordsKeepTheirMembers()
		{
			var matter = new cMatterInfo("M1");
			matter.ClientName = "Acme";
			Assert.Equal("Acme", matter.ClientName);

			string code = "A1";
			new cTemplateAction(ref code);
			Assert.Equal("A1", code);
		}
	}
}
