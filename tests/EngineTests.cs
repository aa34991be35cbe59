/*
 * Checks the engine version, how a failed job's errors are copied, and Module1 helpers that keep
 * native blocks, engine handles and GC roots in four-byte slots.
 */
using System.IO;
using evveVan.Engine;
using Xunit;

namespace Tests
{
	public class EngineTests : TempFolder
	{
		/// <summary>
		/// Kept out of line so that only the root's handle refers to the stream when the collection
		/// runs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static unsafe void RootNewStream(StreamRoot* root)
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
		public void JobErrorInfoCopiesTheJobsMessagesInOrder()
		{
			string one = Path.Combine(root, "one"), two = Path.Combine(root, "two");
			using (var job = Create(Path.Combine(root, "ix"), one, two))
			{
				Assert.False(job.Execute());
				// Both missing folders are reported in order, each with its path as the first
				// argument and no second argument.
				Assert.Equal(new object[] { 2, 16, "File not found: " + one, one, null, "File not found: " + two, two },
					new object[] { job.Errors.Count, job.Errors.Code(0), job.Errors.Message(0), job.Errors.Arg1(0), job.Errors.Arg2(0), job.Errors.Message(1), job.Errors.Arg1(1) });
			}
		}

		[Fact]
		public unsafe void HandlesAndBlocksSurviveTheirFourByteSlots()
		{
			// An allocated block and the engine handle it holds, kept in an owning holder.
			DSearchResults* results = Module1.DSearchResults_construct((DSearchResults*)Module1.@new(636u), 256, 0);
			// The address must fit in 32 bits to be kept in a four-byte slot.
			Assert.True((ulong)results < 0x80000000UL);
			SearchResultsPtr* holder = (SearchResultsPtr*)Module1.@new(8u);
			Module1.InitResultsPtr(holder, results);
			Assert.True(Module1.GetResults(holder) == results);
			void* handle = Module1.GetResultsHandle((dtsSearchResults*)Module1.GetResults(holder));
			Assert.True(handle != null && handle == results->getHandle());

			// A second results object gets an engine handle of its own.
			DSearchResults* other = Module1.DSearchResults_construct((DSearchResults*)Module1.@new(636u), 256, 0);
			Assert.NotEqual((long)handle, (long)other->getHandle());

			// A managed object that only a GC handle in a gcroot holder keeps alive.
			StreamRoot* root = (StreamRoot*)Module1.@new(4u);
			RootNewStream(root);
			// After a full collection the stream must still be reachable through the root.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			Assert.Equal(new byte[] { 1, 2, 3 }, ((MemoryStream)Module1.GetStreamRootTarget(root)).ToArray());
			Module1.FreeStreamRoot(root);

			Module1.ResetResultsPtr(holder);
			Module1.dtsSR_deletejobData(other);
			Module1.delete(other);
			// After the reset, the holder's first four bytes read 0.
			Assert.Equal(0, *(int*)holder);
		}
	}
}
