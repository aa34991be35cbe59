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
			search.oData = "context";
			bool cancelled = true;
			string matter = "M1", matterDesc = "MD", client = "C1", clientDesc = "CD", subject = "S";
			search.DoMatterSearch(ref cancelled, ref matter, ref matterDesc, ref client, ref clientDesc, ref subject);
			Assert.Equal(new object[] { true, "M1", "MD", "C1", "CD", "S" }, new object[] { cancelled, matter, matterDesc, client, clientDesc, subject });

			string docClass = "DC", docName = "DN", workType = "WT", action = "AC";
			cancelled = false;
			search.DoMatterSearchForSaveDoc(ref cancelled, ref matter, ref matterDesc, ref client, ref clientDesc, ref subject, ref docClass, ref docName, ref workType, ref action);
			Assert.Equal(new object[] { false, "M1", "MD", "C1", "CD", "S", "DC", "DN", "WT", "AC" },
				new object[] { cancelled, matter, matterDesc, client, clientDesc, subject, docClass, docName, workType, action });
			Assert.Equal("context", search.oData);
		}

		[Fact]
		public void GlobalVariablesReadBackWhatWasWritten()
		{
			CaseFunGlobals.gsCurrentLogon = "jdoe";
			CaseFunGlobals.gbConnectionIsOpen = true;
			CaseFunGlobals.EvlavelSAM = 42;
			var handler = new cCurrentHandler();
			handler.HandlerCode = "H7";
			CaseFunGlobals.CurrentHandler = handler;

			Assert.Equal("jdoe", CaseFunGlobals.gsCurrentLogon);
			Assert.True(CaseFunGlobals.gbConnectionIsOpen);
			Assert.Equal(42, CaseFunGlobals.EvlavelSAM);
			Assert.Same(handler, CaseFunGlobals.CurrentHandler);
			Assert.Equal("H7", CaseFunGlobals.CurrentHandler.HandlerCode);
			Assert.False(CaseFunGlobals.gbExitNodialog);
		}

		[Fact]
		public void GlobalProceduresGiveRefValuesAndTypedReturns()
		{
			int diary = 11, track = 22;
			int result = CaseFunGlobals.AssignDocumentToDiaryStep(ref diary, ref track, true, false, true,
				"p", "n", "c", "d", "a", "k", "t", "s", "ps", "f", "tm", "o");
			Assert.Equal(0, result);
			Assert.Equal(11, diary);
			Assert.Equal(22, track);

			string message = "why";
			Assert.False(CaseFunGlobals.ActionAuthorisedToComplete(5, "ACT", ref message));
			Assert.Equal("why", message);

			string recent = "M42";
			CaseFunGlobals.SetRecentMatter(ref recent);
			Assert.Equal("M42", recent);
		}

		[Fact]
		public void RecordsKeepTheirMembers()
		{
			var matter = new cMatterInfo("M1");
			matter.ClientName = "Acme";
			matter.Started = new System.DateTime(2020, 1, 2);
			matter.Closed = true;
			var other = new cMatterInfo("M2");
			other.ClientName = "Other";
			Assert.Equal("Acme", matter.ClientName);
			Assert.Equal(new System.DateTime(2020, 1, 2), matter.Started);
			Assert.True(matter.Closed);
			Assert.Null(matter.Dept);

			string code = "A1";
			var action = new cTemplateAction(ref code);
			Assert.Equal("A1", code);
			action.ChargeValue = 12.5m;
			action.DESC = "short";
			action.Description = "long";
			Assert.Equal(12.5m, action.ChargeValue);
			Assert.Equal("short", action.DESC);
			Assert.Equal("long", action.Description);

			var info = new cHandlerInfo("H1");
			info.HandlerTeamName = "Team";
			Assert.Equal("Team", info.HandlerTeamName);
			new cCaseFunNET().ShowAppInfo();
		}
	}
}
