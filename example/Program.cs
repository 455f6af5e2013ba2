using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Does the IDE host's part: loads the provider, waits for the version-control tool and passes
/// one command's files to it.
/// Usage: ClearCaseHost add|checkout|checkin|remove [--options] [-c COMMENT] FILE...
/// </summary>
internal static class Program
{
	/// <summary>
	/// The values are the command numbers passed to ClearCaseGetCommandOptions; the switch below
	/// dispatches on the name instead.
	/// </summary>
	private static readonly Dictionary<string, int> s_commands = new Dictionary<string, int>
	{
		{ "checkout", 1 }, { "checkin", 2 }, { "add", 4 }, { "remove", 5 },
	};

	private static unsafe int Main(string[] args)
	{
		int command;
		// At least one argument must follow the command. It may be "--options" alone, which leaves
		// the file list empty.
		if (args.Length < 2 || !s_commands.TryGetValue(args[0], out command))
		{
			Console.Error.WriteLine("usage: ClearCaseHost add|checkout|checkin|remove [--options] [-c COMMENT] FILE...");
			return 2;
		}
		bool options = false;
		string comment = "";
		List<string> files = new List<string>();
		for (int index = 1; index < args.Length; index++)
		{
			if (args[index] == "--options")
			{
				options = true;
			}
			else if (args[index] == "-c" && index + 1 < args.Length)
			{
				// A "-c" in last position has no value after it, so it falls through and is taken
				// as a file name.
				comment = args[++index];
			}
			else
			{
				files.Add(args[index]);
			}
		}

		Console.WriteLine("DllMain: {0}", Module.DllMain(null, 1u, null));
		Console.WriteLine("SccGetVersion: {0}", Module.SccGetVersion());
		Console.WriteLine("GetSupportedFlags: {0}", Module.GetSupportedFlags());
		CSccClearCase* provider = (CSccClearCase*) Module.CreateNewInstance();
		Console.WriteLine("ClearCaseSetOption: {0}", Module.ClearCaseSetOption(provider, 1, 1));
		bool running = Module.WaitForClearCase(null, 50);
		Console.WriteLine("WaitForClearCase: {0}", running);
		if (!running)
		{
			// Exit codes are 2 for bad usage, 1 when the tool never starts running, and 0
			// otherwise, whatever the command returned.
			return 1;
		}
		if (options)
		{
			Console.WriteLine("ClearCaseGetCommandOptions: {0}", Module.ClearCaseGetCommandOptions(provider, null, command, null));
			void* chosen = null;
			Module.ClearCaseGetCommandOptions(provider, null, command, &chosen);
		}

		sbyte** names = stackalloc sbyte*[files.Count];
		for (int index = 0; index < files.Count; index++)
		{
			names[index] = (sbyte*) Marshal.StringToHGlobalAnsi(files[index]);
		}
		sbyte* text = (sbyte*) Marshal.StringToHGlobalAnsi(comment);
		int flags = 0;
		int result;
		switch (args[0])
		{
			case "add":
				// Only add takes its flags by pointer, because ClearCaseAdd dereferences it.
				result = Module.ClearCaseAdd(provider, null, files.Count, names, text, &flags, null);
				break;
			case "checkout":
				result = Module.ClearCaseCheckout(provider, null, files.Count, names, text, 0, null);
				break;
			case "checkin":
				result = Module.ClearCaseCheckin(provider, null, files.Count, names, text, 0, null);
				break;
			default:
				result = Module.ClearCaseRemove(provider, null, files.Count, names, text, 0, null);
				break;
		}
		Console.WriteLine("{0}: {1}", args[0], result);
		return 0;
	}
}
