using System;
using System.IO;
using System.Runtime.InteropServices;
using Rational.Test.Ft.Cm;
using Xunit;

/// <summary>
/// One test a job, each through Module's functions as the host calls them.
/// </summary>
public unsafe class JobTests : IDisposable
{
	/// <summary>
	/// Each test gets a fresh Provider, which xUnit disposes after the test.
	/// </summary>
	private readonly Provider m_provider = new Provider();

	public void Dispose()
	{
		m_provider.Dispose();
	}

	[Fact]
	public void CreateNewInstanceHandsThePreferencesManagerAtOffsetFour()
	{
		// The int at offset 4 of the instance is a GCHandle to the preferences manager.
		GCHandle handle = (GCHandle) new IntPtr(*((int*) ((byte*) m_provider.Self + 4)));
		Assert.Same(ClearCasePreferencesMgr.GetInstance(), handle.Target);
	}

	[Fact]
	public void AddMakesANewFileACheckedInElement()
	{
		string file = m_provider.NewFile("new.txt");
		Assert.Equal(0, m_provider.Run("add", "first", file));
		// A stored record is the version, the state and the comment, separated by tabs.
		Assert.Equal("1\tin\tfirst", m_provider.Stored(file));
	}

	[Fact]
	public void CheckoutIsReservedByDefault()
	{
		string file = m_provider.NewFile("a.txt");
		m_provider.Run("add", "", file);
		m_provider.Run("checkout", "edit", file);
		Assert.Equal("1\treserved\tedit", m_provider.Stored(file));
	}

	[Fact]
	public void CheckoutIsUnreservedWhenTheDialogClearsReservedAndTheChoiceIsGoneAfterward()
	{
		string file = m_provider.NewFile("a.txt");
		m_provider.Run("add", "", file);
		// The dialog answer clears Reserved for this run only. The choice is reset afterward, so
		// GetReserved is true again.
		m_provider.AnswerOptions(1, false, true);
		m_provider.Run("checkout", "edit", file);
		Assert.Equal("1\tunreserved\tedit", m_provider.Stored(file));
		Assert.True(ClearCasePreferencesMgr.GetInstance().GetReserved());
	}

	[Fact]
	public void CheckinChecksInACheckedOutElement()
	{
		string file = m_provider.NewFile("a.txt");
		m_provider.Run("add", "", file);
		m_provider.Run("checkout", "", file);
		Assert.Equal(0, m_provider.Run("checkin", "done", file));
		Assert.Equal("2\tin\tdone", m_provider.Stored(file));
	}

	[Fact]
	public void RemoveRemovesACheckedInElement()
	{
		string file = m_provider.NewFile("a.txt");
		m_provider.Run("add", "", file);
		Assert.Equal(0, m_provider.Run("remove", "gone", file));
		Assert.False(File.Exists(file));
		Assert.Null(m_provider.Stored(file));
	}

	[Fact]
	public void CommandOptionsQueryAnswersOneForCheckoutAndTwoForAddAndCheckin()
	{
		// The third argument is a CShpSCCCOMMAND number: 1 is checkout, 4 is add and 2 is checkin.
		Assert.Equal(1, Module.ClearCaseGetCommandOptions(m_provider.Self, null, 1, null));
		Assert.Equal(2, Module.ClearCaseGetCommandOptions(m_provider.Self, null, 4, null));
		Assert.Equal(2, Module.ClearCaseGetCommandOptions(m_provider.Self, null, 2, null));
	}

	[Fact]
	public void AFileInTheWrongStateCancelsTheWholeRunAndSaysWhy()
	{
		string first = m_provider.NewFile("first.txt");
		string second = m_provider.NewFile("second.txt");
		m_provider.Run("add", "", first, second);
		m_provider.Run("checkout", "", second);
		// The problem with second cancels first's checkout too, so first stays checked in with its
		// empty comment.
		string error = Provider.StandardError(() => m_provider.Run("checkout", "", first, second));
		Assert.Equal("1\tin\t", m_provider.Stored(first));
		Assert.Equal(second + " is already checked out", error.Trim());
	}

	[Fact]
	public void WaitingForTheToolAnswersWhetherItIsOnThePath()
	{
		Assert.True(Module.WaitForClearCase(null, 50));
		string path = Environment.GetEnvironmentVariable("PATH");
		Environment.SetEnvironmentVariable("PATH", m_provider.Folder);
		try
		{
			// With PATH holding only the provider's folder, the tool cannot be found, and the wait
			// gives up.
			Assert.False(Module.WaitForClearCase(null, 2));
		}
		finally
		{
			Environment.SetEnvironmentVariable("PATH", path);
		}
	}

	[Fact]
	public void FixedAnswersToTheHost()
	{
		Assert.Equal(-14, Module.ClearCaseSetOption(m_provider.Self, 1, 1));
		// 65537 is 1 << 16 plus 1.
		Assert.Equal(65537, Module.SccGetVersion());
		Assert.Equal(3u, Module.GetSupportedFlags());
		Assert.Equal(1, Module.DllMain(null, 1u, null));
	}
}
