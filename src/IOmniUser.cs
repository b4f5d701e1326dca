/*
 * Contract for objects that fetch string results for a login and mode, and can be disposed.
 */
using System;

namespace ZenbeRel.User.WIN.Client
{
	public interface IOmniUser : IDisposable
	{
		string[] ProcessData(string login, int mode);
	}
}
