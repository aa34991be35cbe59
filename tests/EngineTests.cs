using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using evveVan.Engine;
using Xunit;

namespace Tests
{
	public class EngineTests
	{
		// A job with nothing to run, to reach NetJobBase's own error reporting.
		class ReportingJob : NetJobBase
		{
			public unsafe ReportingJob() : base(null) { }
			public override bool Execute() { return false; }
			public unsafe void Report(string s)
			{
				fixed (byte* b = System.Text.Encoding.UTF8.GetBytes(s + "\0"))
					reportError((sbyte*)b);
			}
			// The job's private error info (read with ldfld: Mono's FieldInfo.GetValue loses pointers).
			public unsafe dtsErrorInfo* Info
			{
				get
				{
					var slot = typeof(NetJobBase).GetField("pErrorInfo", BindingFlags.NonPublic | BindingFlags.Instance);
					var read = new DynamicMethod("pErrorInfo", typeof(System.IntPtr), new[] { typeof(NetJobBase) }, typeof(NetJobBase), true);
					var il = read.GetILGenerator();
					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Ldfld, slot);
					il.Emit(OpCodes.Ret);
					return (dtsErrorInfo*)((System.Func<NetJobBase, System.IntPtr>)read.CreateDelegate(typeof(System.Func<NetJobBase, System.IntPtr>)))(this);
				}
			}
		}

		static unsafe sbyte* Native(string s)
		{
			byte[] b = System.Text.Encoding.UTF8.GetBytes(s);
			sbyte* p = (sbyte*)Module1.NewArray((uint)b.Length + 1);
			for (int i = 0; i < b.Length; i++)
				p[i] = (sbyte)b[i];
			p[b.Length] = 0;
			return p;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static unsafe void RootNewStream(gi* root)
		{
			Module1.InitStreamRoot(root, new MemoryStream(new byte[] { 1, 2, 3 }));
		}

		[Fact]
		public void ServerReportsTheEngineVersion()
		{
			using (var server = new Server())
			{
				Assert.Equal(new[] { 1, 0, 1 }, new[] { server.MajorVersion, server.MinorVersion, server.Build });
			}
		}

		[Fact]
		public unsafe void JobErrorInfoCopiesTheJobsMessagesInOrder()
		{
			using (var job = new ReportingJob())
			{
				job.Report("first failure");
				Module1.dtsEI_handleMessage(job.Info, 7, Native("second failure"), Native("c:\\docs\\a.txt"), null);
				job.Report("thïrd");
				var errors = new JobErrorInfo();
				errors.Copy(job.Info);
				Assert.Equal(3, errors.Count);
				Assert.Equal(new object[] { "first failure", -1, null, null }, new object[] { errors.Message(0), errors.Code(0), errors.Arg1(0), errors.Arg2(0) });
				Assert.Equal(new object[] { "second failure", 7, "c:\\docs\\a.txt", null }, new object[] { errors.Message(1), errors.Code(1), errors.Arg1(1), errors.Arg2(1) });
				Assert.Equal("thïrd", errors.Message(2));
			}
		}

		[Fact]
		public unsafe void HandlesAndBlocksSurviveTheirFourByteSlots()
		{
			// An allocated block and the engine handle it holds, kept in an owning holder.
			DSearchResults* results = Module1.DSearchResults_construct((DSearchResults*)Module1.@new(636u), 256, 0);
			Assert.True((ulong)results < 0x80000000UL);
			fz* holder = (fz*)Module1.@new(8u);
			Module1.InitResultsPtr(holder, results);
			Assert.True(Module1.GetResults(holder) == results);
			void* handle = Module1.GetResultsHandle((dtsSearchResults*)Module1.GetResults(holder));
			Assert.True(handle != null && handle == results->getHandle());

			// A second results object gets an engine handle of its own.
			DSearchResults* other = Module1.DSearchResults_construct((DSearchResults*)Module1.@new(636u), 256, 0);
			Assert.NotEqual((long)handle, (long)other->getHandle());

			// A managed object that only a GC handle in a gcroot holder keeps alive.
			gi* root = (gi*)Module1.@new(4u);
			RootNewStream(root);
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			Assert.Equal(new byte[] { 1, 2, 3 }, ((MemoryStream)Module1.GetStreamRootTarget(root)).ToArray());
			Module1.FreeStreamRoot(root);

			Module1.ResetResultsPtr(holder);
			Module1.dtsSR_deletejobData(other);
			Module1.delete(other);
			Assert.Equal(0, *(int*)holder);
		}
	}
}
