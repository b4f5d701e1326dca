// Calls the library's one job as its caller does:
// dotnet run --project example -- <version> <key> <iv> <login> <mode>
using System;
using ZenbeRel.User.WIN.Client;

using (OmniUser user = new OmniUser(int.Parse(args[0]), args[1], args[2]))
{
	IOmniUser omni = user;
	string[] answer = omni.ProcessData(args[3], int.Parse(args[4]));
	foreach (string line in answer ?? new string[0])
		Console.WriteLine(line);
	for (int i = 0; i < user.ErrorCodes.Count; i++)
		Console.WriteLine("error {0}: {1}", user.ErrorCodes[i], user.Errors[i]);
}
