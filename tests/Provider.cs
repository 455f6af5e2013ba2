using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Calls the provider as the example host does, on files in a scratch folder, with the cleartool
/// stand-in first on PATH.
/// </summary>
public unsafe class Provider : IDisposable
{
	static Provider()
	{
		DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
		while (!File.Exists(Path.Combine(folder.FullName, "stubs", "cleartool")))
		{
			folder = folder.Parent;
		}
		string stubs = Path.Combine(folder.FullName, "stubs");
		Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
	}

	public readonly CSccClearCase* Self = (CSccClearCase*) Module.CreateNewInstance();
	public readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

	public string NewFile(string name)
	{
		string path = Path.Combine(Folder, name);
		File.WriteAllText(path, name);
		return path;
	}

	/// <summary>
	/// The stand-in's record of the file: version, state and comment, or null when it is no
	/// element.
	/// </summary>
	public string Stored(string path)
	{
		string store = Path.Combine(Folder, ".cleartool");
		string line = File.Exists(store) ? File.ReadLines(store).FirstOrDefault(l => l.StartsWith(Path.GetFileName(path) + "\t")) : null;
		return line?.Substring(line.IndexOf('\t') + 1);
	}

	public int Run(string command, string comment, params string[] files)
	{
		IntPtr[] names = files.Select(Marshal.StringToHGlobalAnsi).ToArray();
		sbyte* text = (sbyte*) Marshal.StringToHGlobalAnsi(comment);
		int flags = 0;
		fixed (IntPtr* list = names)
		{
			switch (command)
			{
				case "add":
					return Module.ClearCaseAdd(Self, null, files.Length, (sbyte**) list, text, &flags, null);
				case "checkout":
					return Module.ClearCaseCheckout(Self, null, files.Length, (sbyte**) list, text, 0, null);
				case "checkin":
					return Module.ClearCaseCheckin(Self, null, files.Length, (sbyte**) list, text, 0, null);
				default:
					return Module.ClearCaseRemove(Self, null, files.Length, (sbyte**) list, text, 0, null);
			}
		}
	}

	/// <summary>
	/// Opens the preferences dialog for the command as the host does, and answers it: sets the
	/// Reserved choice, then presses OK or Cancel.
	/// </summary>
	public void AnswerOptions(int command, bool reserved, bool ok)
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		timer.Tick += (sender, e) =>
		{
			Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault();
			if (dialog == null)
			{
				return;
			}
			timer.Stop();
			dialog.Controls.OfType<CheckBox>().Single().Checked = reserved;
			dialog.Controls.OfType<Button>().Single(button => button.Text == (ok ? "OK" : "Cancel")).PerformClick();
		};
		timer.Start();
		void* options = null;
		Module.ClearCaseGetCommandOptions(Self, null, command, &options);
		timer.Dispose();
	}

	/// <summary>
	/// What the action writes to standard error.
	/// </summary>
	public static string StandardError(Action action)
	{
		StringWriter error = new StringWriter();
		TextWriter previous = Console.Error;
		Console.SetError(error);
		try
		{
			action();
		}
		finally
		{
			Console.SetError(previous);
		}
		return error.ToString();
	}

	public void Dispose()
	{
		Directory.Delete(Folder, true);
	}
}
