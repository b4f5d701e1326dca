/*
 * Runs OmniUser.ProcessData against a local service started from stubs/OmniServices and checks
 * both the returned lines and the recorded error codes. StandIn starts that service with key
 * "abcdefgh", IV "12345678" and version 3, and xUnit shares one instance across ProcessDataTests.
 * UnreachableTests has no fixture. With parallelization disabled, test classes run one after
 * another rather than overlapping.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;
using ZenbeRel.User.WIN.Client;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenbeRel.User.WIN.Client.Tests
{
	static class Root
	{
		/// <summary>
		/// AppContext.BaseDirectory is the build output folder,
		/// tests/bin/&lt;config&gt;/&lt;framework&gt;/, so four levels up is the repository root.
		/// </summary>
		public static readonly string Path = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../.."));

		// The test host reads no App.config of its own: the library reads the example's, as its caller does.
		[ModuleInitializer]
		internal static void UseExampleConfig() =>
			AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", System.IO.Path.Combine(Path, "example", "App.config"));
	}

	// The stand-in of stubs/, started with the key, IV and lowest version that the tests use.
	public sealed class StandIn : IDisposable
	{
		readonly Process process;

		public StandIn()
		{
			var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
			foreach (string arg in new[] { "run", "--project", Path.Combine(Root.Path, "stubs", "OmniServices"), "--", "abcdefgh", "12345678", "3" })
				start.ArgumentList.Add(arg);
			process = Process.Start(start);
			string line;
			// Blocks until the service prints that it is listening, so no test calls it early; if
			// the process exits first, ReadLine returns null and the loop ends anyway.
			while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("Now listening on")) { }
		}

		/// <summary>
		/// Kills the whole process tree, because dotnet run starts the service as a child process.
		/// </summary>
		public void Dispose() => process.Kill(true);
	}

	public class ProcessDataTests : IClassFixture<StandIn>
	{
		/// <summary>
		/// The fixture is taken only so that xUnit starts the service.
		/// </summary>
		public ProcessDataTests(StandIn standIn) { }

		[Fact]
		public void AnswersWithTheUserServicesData()
		{
			using (OmniUser user = new OmniUser(3, "abcdefgh", "12345678"))
			{
				Assert.Equal(new[] { "user=alice", "login=alice", "mode=2" }, ((IOmniUser)user).ProcessData("alice", 2));
				Assert.All(user.ErrorCodes, code => Assert.Equal(-1, code));
			}
		}

		[Fact]
		public void UserServiceCallFailingGivesNullAndError4()
		{
			// The answer echoes the login twice: past the client's 64 KB message quota, the call throws.
			using (OmniUser user = new OmniUser(3, "abcdefgh", "12345678"))
			{
				// 40000 characters echoed twice is 80000, above the 65536-byte quota.
				Assert.Null(user.ProcessData(new string('a', 40000), 2));
				Assert.Contains(-4, user.ErrorCodes);
			}
		}

		[Fact]
		public void VersionBelowTheLowestServedAsksForAnUpdate()
		{
			// Version 2 is below the 3 the service was started with.
			using (OmniUser user = new OmniUser(2, "abcdefgh", "12345678"))
			{
				string[] answer = user.ProcessData("alice", 2);
				Assert.Equal("-100", answer[0]);
				Assert.StartsWith("Update of the ZenbeRel Explorer is required.", answer[1]);
				Assert.Contains(-100, user.ErrorCodes);
			}
		}
	}

	public class UnreachableTests
	{
		[Fact]
		public void GeneralServiceUnreachableGivesNullAndError2()
		{
			using (OmniUser user = new OmniUser(3, "abcdefgh", "12345678"))
			{
				Assert.Null(user.ProcessData("alice", 2));
				Assert.Contains(-2, user.ErrorCodes);
			}
		}
	}
}
