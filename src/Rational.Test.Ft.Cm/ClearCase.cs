using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The version-control system, reached through its command-line tool cleartool on PATH.
	/// </summary>
	public class ClearCase
	{
		public enum State
		{
			NotElement,
			CheckedIn,
			CheckedOut,
		}

		private static readonly ClearCase s_instance = new ClearCase();

		public static ClearCase GetInstance()
		{
			return s_instance;
		}

		public bool IsClearCaseRunning()
		{
			try
			{
				using ( Process process = Execute( "hostinfo", true ) )
				{
					process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					return process.ExitCode == 0;
				}
			}
			catch ( Win32Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the state through the state cache, so while the cache is enabled each file is read
		/// only once.
		/// </summary>
		public State GetState( string file )
		{
			return StateCache.GetInstance().Lookup( file, ReadState );
		}

		/// <summary>
		/// "ls -short" names a checked-out version with CHECKEDOUT and any other version with "@@";
		/// a file that is not an element is listed by its plain name.
		/// </summary>
		private State ReadState( string file )
		{
			using ( Process process = Execute( "ls -short " + Quote( file ), true ) )
			{
				string listing = process.StandardOutput.ReadToEnd().Trim();
				process.WaitForExit();
				if ( process.ExitCode != 0 )
				{
					return State.NotElement;
				}
				if ( listing.EndsWith( "CHECKEDOUT" ) )
				{
					return State.CheckedOut;
				}
				return listing.Contains( "@@" ) ? State.CheckedIn : State.NotElement;
			}
		}

		/// <summary>
		/// Runs one command such as "checkout -reserved" on the file with the comment; true when
		/// the tool succeeded.
		/// </summary>
		public bool Run( string command, string file, string comment )
		{
			using ( Process process = Execute( command + " -c " + Quote( comment ) + " " + Quote( file ), false ) )
			{
				process.WaitForExit();
				return process.ExitCode == 0;
			}
		}

		private static Process Execute( string arguments, bool readOutput )
		{
			ProcessStartInfo info = new ProcessStartInfo( "cleartool", arguments );
			info.UseShellExecute = false;
			info.RedirectStandardOutput = readOutput;
			return Process.Start( info );
		}

		private static string Quote( string text )
		{
			return "\"" + text.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" ) + "\"";
		}
	}
}
