using System;
using Rational.Test.Ft.Cm;
using State = Rational.Test.Ft.Cm.ClearCase.State;
using Xunit;

/// <summary>
/// The rules the jobs rest on: which file an operation cannot take, the state cache, and the
/// preferences going back to their defaults.
/// </summary>
public class RuleTests : IDisposable
{
	private readonly Provider m_provider = new Provider();

	public void Dispose()
	{
		m_provider.Dispose();
	}

	[Theory]
	[InlineData(CMOperation.CheckoutReserved, State.CheckedOut, "is already checked out")]
	[InlineData(CMOperation.CheckoutUnreserved, State.NotElement, "is not an element")]
	[InlineData(CMOperation.Checkin, State.CheckedIn, "is not checked out")]
	[InlineData(CMOperation.Remove, State.CheckedOut, "is checked out")]
	[InlineData(CMOperation.Remove, State.NotElement, "is not an element")]
	public void AnOperationThatCannotTakeTheFileIsAProblem(CMOperation operation, State state, string reason)
	{
		string file = m_provider.NewFile("a.txt");
		// A NotElement file is never added. The CheckedIn case relies on add alone leaving the
		// file checked in.
		if (state != State.NotElement)
		{
			m_provider.Run("add", "", file);
		}
		if (state == State.CheckedOut)
		{
			m_provider.Run("checkout", "", file);
		}
		SelectionItemMgr selection = new SelectionItemMgr();
		selection.Append(file);
		string error = Provider.StandardError(() => selection.BuildSelectionList(operation, ""));
		Assert.True(selection.DoesProblemCauseCancel());
		// The message is the path, a space, then the reason.
		Assert.Equal(file + " " + reason, error.Trim());
	}

	[Fact]
	public void TheStateCacheRemembersWhileEnabledAndForgetsOnDisable()
	{
		// The cache is one shared instance, so Disable runs in finally to leave it off for other
		// tests.
		StateCache cache = StateCache.GetInstance();
		int reads = 0;
		Func<string, State> read = file => { reads++; return State.CheckedIn; };
		cache.Lookup("a", read);
		cache.Lookup("a", read);
		Assert.Equal(2, reads);
		cache.Enable();
		try
		{
			cache.Lookup("a", read);
			cache.Lookup("a", read);
			// While enabled, the second lookup of "a" is answered from the cache, so the count is
			// 3, not 4.
			Assert.Equal(3, reads);
		}
		finally
		{
			cache.Disable();
		}
		cache.Lookup("a", read);
		// Disabling drops what was cached, so this lookup reads again.
		Assert.Equal(4, reads);
	}

	[Theory]
	[InlineData("add")]
	[InlineData("checkin")]
	[InlineData("remove")]
	public void EveryCommandResetsThePreferences(string command)
	{
		// Command 1 with Reserved unchecked and OK turns Reserved off. The command after it must
		// put it back on.
		m_provider.AnswerOptions(1, false, true);
		Assert.False(ClearCasePreferencesMgr.GetInstance().GetReserved());
		m_provider.Run(command, "", m_provider.NewFile("a.txt"));
		Assert.True(ClearCasePreferencesMgr.GetInstance().GetReserved());
	}

	[Fact]
	public void CancellingTheDialogKeepsTheChoiceBefore()
	{
		m_provider.AnswerOptions(1, false, false);
		Assert.True(ClearCasePreferencesMgr.GetInstance().GetReserved());
	}
}
