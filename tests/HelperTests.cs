using System;
using System.IO;
using System.Runtime.InteropServices;
using ATL;
using Xunit;

/// <summary>
/// The native helpers beneath the provider, one test a family, then the rules and error paths
/// they state. Whatever the helpers keep in a 32-bit int comes from Module's own allocator.
/// </summary>
public unsafe class HelperTests
{
	/// <summary>
	/// Returns a narrow copy in unmanaged memory that stays valid for the rest of the test.
	/// </summary>
	private static sbyte* Ansi(string text) => (sbyte*) Marshal.StringToHGlobalAnsi(text);

	/// <summary>
	/// A _bstr_t is a single int pointing to its shared Data_t.
	/// </summary>
	private static _bstr_t.Data_t* Data(_bstr_t* b) => (_bstr_t.Data_t*) *((int*) b);

	private static int References(_bstr_t* b) => *((int*) ((byte*) Data(b) + 8));

	/// <summary>
	/// Reads DataLength characters from the wide pointer instead of relying on a terminator.
	/// </summary>
	private static string Text(_bstr_t* b) => new string((char*) *Module.GetWideString(Data(b)), 0, (int) Module.DataLength(Data(b)));

	private static _bstr_t Bstr(string text)
	{
		_bstr_t b;
		Module.ConstructBstr(&b, Ansi(text));
		return b;
	}

	[Fact]
	public void BstrStringsAreBuiltSharedAppendedComparedAndReleased()
	{
		_bstr_t left = Bstr("abc");
		_bstr_t right;
		fixed (char* wide = "def")
		{
			Module.ConstructBstr(&right, (ushort*) wide);
		}
		_bstr_t shared;
		// Copy-constructing shares the payload and raises its count to 2, instead of copying the
		// text.
		Module.ConstructBstr(&shared, &left);
		Assert.Equal(2, References(&left));
		// Appending to a shared payload gives left a new one. So shared keeps "abc" and its count
		// falls to 1.
		Module.AppendBstr(&left, &right);
		Assert.Equal("abcdef", Text(&left));
		Assert.Equal("abc", Text(&shared));
		Assert.Equal(1, References(&shared));
		Assert.True(Module.CompareBstr(&shared, &left) < 0);
		Assert.False(Module.BstrEquals(&shared, &left));
		sbyte* narrow = Module.GetNarrowString(Data(&left));
		Assert.Equal("abcdef", new string(narrow));
		// The narrow form is built once and kept, so a second call returns the same pointer.
		Assert.True(narrow == Module.GetNarrowString(Data(&left)));
		Module.AssignBstr(&shared, &left);
		Assert.True(Module.BstrEquals(&shared, &left));
		Module.DestroyBstr(&shared);
		// Destroying clears the pointer and drops the reference it held on left's payload.
		Assert.Equal(0, *((int*) &shared));
		Assert.Equal(1, References(&left));
	}

	[Fact]
	public void BstrRulesForNullSelfAssignmentAttachingAndLostCharacters()
	{
		_bstr_t none;
		_bstr_t other;
		Module.ConstructBstr(&none);
		Module.ConstructBstr(&other);
		_bstr_t text = Bstr("ab");
		_bstr_t longer = Bstr("abc");
		// Two empty strings are equal, and an empty string sorts before any text.
		Assert.True(Module.BstrEquals(&none, &other));
		Assert.Equal(-1, Module.CompareBstr(&none, &text));
		// A shorter prefix compares as -1: "ab" is below "abc".
		Assert.Equal(-1, Module.CompareBstr(&text, &longer));
		// Self-assignment must keep both the text and the count.
		Module.AssignBstr(&text, &text);
		Assert.Equal("ab", Text(&text));
		Assert.Equal(1, References(&text));
		_bstr_t.Data_t* payload = Data(&text);
		// Assigning the string's own wide pointer keeps the same payload in place.
		Module.AssignBstr(&text, *Module.GetWideString(payload));
		Assert.True(payload == Data(&text));
		Assert.Equal("ab", Text(&text));
		// Appending to an empty string takes the other string's text.
		Module.AppendBstr(&none, &text);
		Assert.Equal("ab", Text(&none));
		ushort* owned = Module.SysAllocString((ushort*) *Module.GetWideString(Data(&longer)));
		_bstr_t attached;
		_bstr_t copied;
		// false attaches the given string without copying it; true copies it.
		Module.ConstructBstr(&attached, owned, false);
		Module.ConstructBstr(&copied, owned, true);
		Assert.True(owned == *Module.GetWideString(Data(&attached)));
		Assert.False(owned == *Module.GetWideString(Data(&copied)));
		Assert.Equal("abc", Text(&copied));
		_bstr_t lost;
		fixed (char* wide = "a\u4e2d")
		{
			Module.ConstructBstr(&lost, (ushort*) wide);
		}
		// A character that is lost in the narrow form makes IsValidString reject the result.
		Assert.False(Module.IsValidString(null, new string(Module.GetNarrowString(Data(&lost)))));
	}

	[Fact]
	public void RegistryStringsAreWrittenUnderTheRootFolderAndKeysDeleted()
	{
		string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		// WIN32_REGISTRY moves the registry into folders under root: each key is a folder and each
		// value a file.
		Environment.SetEnvironmentVariable("WIN32_REGISTRY", root);
		HKEY__* user = (HKEY__*) unchecked((int) 0x80000001);
		string key = Path.Combine(root, "HKEY_CURRENT_USER", "Software", "Test");
		// Without the create flag a missing key is not made, and the write fails.
		Assert.False(Module.SetRegistryString(user, Ansi("Software\\Test"), Ansi("Name"), Ansi("abc"), false));
		Assert.False(Directory.Exists(key));
		Assert.True(Module.SetRegistryString(user, Ansi("Software\\Test"), Ansi("Name"), Ansi("abc"), true));
		// The file holds a 4-byte type, then the text and its terminator: 4 + 3 + 1 = 8 bytes.
		Assert.Equal(new byte[] { 1, 0, 0, 0, (byte) 'a', (byte) 'b', (byte) 'c', 0 }, File.ReadAllBytes(Path.Combine(key, "Name")));
		Assert.True(Module.SetRegistryString(user, Ansi("Software\\Test"), Ansi("Name"), Ansi("d"), false));
		// Writing "d" gives 4 + 1 + 1 = 6 bytes, so the file is replaced, not overwritten in
		// place.
		Assert.Equal(6, File.ReadAllBytes(Path.Combine(key, "Name")).Length);
		// A key that still has a subkey is not deleted.
		Assert.False(Module.DeleteRegistryKey(user, Ansi("Software")));
		Assert.True(Module.DeleteRegistryKey(user, Ansi("Software\\Test")));
		Assert.False(Directory.Exists(key));
		Directory.Delete(root, true);
	}

	[Fact]
	public void DestroyingAListReleasesEveryNodesString()
	{
		// A head node linked to itself both ways is an empty list.
		int head = (int) Module.@new(12);
		*((int*) head) = head;
		*((int*) (head + 4)) = head;
		int* list = stackalloc int[3];
		// list[1] holds the head and list[2] the count; the first int is left unset.
		list[1] = head;
		_bstr_t kept = Bstr("kept");
		foreach (string name in new[] { "first", "second" })
		{
			// Each node goes in before the head: its next is the head and its previous the old
			// last node. The old last node and the head's previous then point at it.
			int node = (int) Module.@new(12);
			*((int*) node) = head;
			*((int*) (node + 4)) = *((int*) (head + 4));
			*((int*) *((int*) (head + 4))) = node;
			*((int*) (head + 4)) = node;
			Module.ConstructBstr((_bstr_t*) (node + 8), &kept);
			list[2]++;
		}
		// Each node's string shares kept's payload, so the count is 1 + 2 = 3.
		Assert.Equal(3, References(&kept));
		std.list.iterator end;
		Module.ListEnd((std.list*) list, &end);
		std.list.iterator first;
		Module.ConstructIterator(&first, *Module.NextNode((std._List_nod._Node*) head));
		Assert.True(Module.IteratorNotEqual((std.list.const_iterator*) &first, (std.list.const_iterator*) &end));
		Assert.Equal("kept", Text(Module.IteratorValue(&first)));
		// Destroying releases every node's string and leaves both head and count at 0.
		Module.DestroyList((std.list*) list);
		Assert.Equal(1, References(&kept));
		Assert.Equal(0, list[1]);
		Assert.Equal(0, list[2]);
	}

	private static std.basic_string CopyOf(string text)
	{
		std.basic_string source;
		// The capacity is set to Length + 16, and one more byte holds the terminator.
		byte* heap = (byte*) Module.@new((uint) text.Length + 17);
		for (int index = 0; index < text.Length; index++)
		{
			heap[index] = (byte) text[index];
		}
		heap[text.Length] = 0;
		*((int*) ((byte*) &source + 4)) = (int) heap;
		*((int*) ((byte*) &source + 20)) = text.Length;
		*((int*) ((byte*) &source + 24)) = text.Length + 16;
		std.basic_string copy;
		Module.CopyString(&copy, &source);
		return copy;
	}

	[Fact]
	public void StringCopiesStayInlineBelowSixteenCharactersAndGoToTheHeapAbove()
	{
		// 15 characters fit the inline buffer at offset 4. 16 do not, so that copy points into the
		// heap.
		std.basic_string inline = CopyOf("fifteen letters");
		Assert.True(Module.StringPointer(&inline) == (sbyte*) ((byte*) &inline + 4));
		Assert.Equal("fifteen letters", new string(Module.StringData(&inline)));
		std.basic_string heap = CopyOf("sixteen letters!");
		Assert.False(Module.StringPointer(&heap) == (sbyte*) ((byte*) &heap + 4));
		Assert.Equal("sixteen letters!", new string(Module.StringData(&heap)));
		Assert.Equal(16u, Module.StringSize(&heap));
	}

	[Fact]
	public void TheSimpleArrayRaisesAnExceptionForAnIndexOutOfRange()
	{
		// The array keeps its data pointer at 0 and its count at 4. Two 2-byte elements fill the
		// 4-byte buffer.
		CSimpleArray* array = (CSimpleArray*) Module.@new(12);
		Module.ConstructSimpleArray(array);
		*((int*) array) = (int) Module.@new(4);
		*((int*) ((byte*) array + 4)) = 2;
		// Element 1 lies 2 bytes past the start.
		Assert.True(Module.SimpleArrayElement(array, 1) == (ushort*) (*((int*) array) + 2));
		// An index equal to the count, or a negative one, raises a native exception that reaches
		// .NET as SEHException.
		Assert.Throws<SEHException>(() => Module.SimpleArrayElement(array, 2));
		Assert.Throws<SEHException>(() => Module.SimpleArrayElement(array, -1));
		Module.DestroySimpleArray(array);
		Assert.Equal(0, Module.SimpleArrayCount(array));
	}

	[Fact]
	public void ComValuesAreCopiedDeepAndHandlesMoved()
	{
		_bstr_t text = Bstr("value");
		ushort* wide = *Module.GetWideString(Data(&text));
		CComBSTR source;
		*((int*) &source) = (int) wide;
		CComBSTR copy;
		// The copy allocates its own text and does not share the source pointer.
		Module.CopyComBstr(&copy, &source);
		Assert.False(*((int*) &copy) == (int) wide);
		Assert.Equal("value", new string((char*) *((int*) &copy)));
		Assert.Equal("value", new string((char*) Module.CopyComBstrValue(&source)));
		CComVariant variant;
		*((short*) &variant) = 8;
		*((int*) ((byte*) &variant + 8)) = (int) wide;
		CComVariant variantCopy;
		Module.CopyComVariant(&variantCopy, &variant);
		Assert.Equal(8, *((short*) &variantCopy));
		Assert.Equal("value", new string((char*) *((int*) ((byte*) &variantCopy + 8))));
		Assert.False(*((int*) ((byte*) &variantCopy + 8)) == (int) wide);
		CHandle first;
		CHandle second;
		Module.AttachHandle(&first, (void*) 1234);
		// Moving leaves the source at 0, so only one holder keeps the handle.
		Module.MoveHandle(&second, &first);
		Assert.Equal(0, *((int*) &first));
		Assert.True(Module.DetachHandle(&second) == (void*) 1234);
		Assert.Equal(0, *((int*) &second));
		CRegKey key;
		CRegKey moved;
		Module.AttachRegKey(&key, (HKEY__*) 5678);
		Module.MoveRegKey(&moved, &key);
		Assert.True(Module.DetachRegKey(&moved) == (HKEY__*) 5678 && *((int*) &key) == 0);
		void* slot = (void*) 1;
		Assert.True(Module.InterlockedExchangePointer(&slot, (void*) 2) == (void*) 1 && slot == (void*) 2);
		sbyte* buffer = stackalloc sbyte[8];
		// With count 8 the whole 8-byte buffer is filled: three letters, then terminators.
		Module._tcsncpy(buffer, Ansi("abc"), 8);
		Assert.Equal(0, Module._tcscmp(buffer, Ansi("abc")));
		Assert.True(Module._tcscmp(buffer, Ansi("abd")) < 0);
		Assert.Equal("bc", new string(Module._tcsstr(buffer, Ansi("b"))));
		Assert.True(Module._tcsstr(buffer, Ansi("x")) == null);
	}

	[Fact]
	public void AFailedVariantCopyLeavesTheErrorOrThrowsIt()
	{
		const int BadVariantType = -2147352568;
		CComVariant* source = (CComVariant*) Module.@new(16);
		*((short*) source) = 36;
		CComVariant checkedCopy;
		// CopyComVariant does not throw. It stores type 10 with the failing code at offset 8.
		Module.CopyComVariant(&checkedCopy, source);
		Assert.Equal(10, *((short*) &checkedCopy));
		Assert.Equal(BadVariantType, *((int*) ((byte*) &checkedCopy + 8)));
		*((short*) &checkedCopy) = 0;
		Module.CopyVariantChecked(&checkedCopy, (tagVARIANT*) source);
		Assert.Equal(10, *((short*) &checkedCopy));
		_variant_t* thrown = (_variant_t*) Module.@new(16);
		// CopyVariant throws the same code as a COMException instead.
		COMException error = Assert.Throws<COMException>(() => Module.CopyVariant(thrown, (_variant_t*) source));
		Assert.Equal(BadVariantType, error.ErrorCode);
	}

	[Fact]
	public void HResultsAndNullInterfacesRaiseComErrors()
	{
		// A positive result does not throw; a negative one throws with that code.
		Module.CheckHResult(1);
		Assert.Equal(-2147467259, Assert.Throws<COMException>(() => Module.CheckHResult(-2147467259)).ErrorCode);
		int* pointer = stackalloc int[1];
		// A null interface pointer throws instead of being returned. A non-null one is passed back
		// as it is.
		Assert.Equal(-2147467261, Assert.Throws<COMException>(() => Module.GetHistoryRecords((ClearCase.ICCHistoryRecordsPtr*) pointer)).ErrorCode);
		Assert.Equal(-2147467261, Assert.Throws<COMException>(() => Module.GetHistoryRecord((ClearCase.ICCHistoryRecordPtr*) pointer)).ErrorCode);
		*pointer = 4321;
		Assert.True(Module.GetHistoryRecord((ClearCase.ICCHistoryRecordPtr*) pointer) == (ClearCase.ICCHistoryRecord*) 4321);
	}

	[Fact]
	public void InitializeWinModuleRejectsANullOrWrongSizedModule()
	{
		_ATL_WIN_MODULE70 module;
		*((int*) &module) = 40;
		Assert.Equal(-2147024809, Module.InitializeWinModule(null));
		Assert.Equal(-2147024809, Module.InitializeWinModule(&module));
		*((int*) &module) = 44;
		*((int*) ((byte*) &module + 28)) = 7;
		Assert.Equal(0, Module.InitializeWinModule(&module));
		Assert.Equal(0, *((int*) ((byte*) &module + 28)));
		// Initialization set up the critical section at offset 4, so deleting it returns 0.
		Assert.Equal(0, Module.DeleteCriticalSectionSafe((CComCriticalSection*) ((byte*) &module + 4)));
	}

	[Fact]
	public void TheManualResetEventIsCreatedWaitedForResetAndDestroyed()
	{
		CManualResetEvent pending;
		Module.ConstructManualResetEvent(&pending, Ansi("pending"));
		Assert.False(Module.GetEventHandle(&pending) == null);
		Module.DestroyManualResetEvent(&pending);
		// Waiting on a destroyed event returns without blocking.
		Module.WaitForEvent(&pending);
		CManualResetEvent signalled;
		*((int*) &signalled) = (int) Module.CreateEventA(null, 1, 1, null);
		// A manual-reset event stays signalled, so a second wait also returns at once.
		Module.WaitForEvent(&signalled);
		Module.WaitForEvent(&signalled);
		Module.ResetManualResetEvent(&signalled);
		// Once reset, a zero-time wait returns 258 rather than 0.
		Assert.Equal(258u, Module.MsgWaitForMultipleObjects(1, (void**) &signalled, 0, 0, 64));
		Module.PumpDesktopMessages();
	}

	[Theory]
	[InlineData(false, 20)]
	[InlineData(true, 20000000)]
	public void ProfilingRecordsTheTimeElapsedInTheTimersUnitAndTheNameIsShared(bool counter, long least)
	{
		Module.UsePerformanceCounter = counter;
		try
		{
			CTimedObj* timed = (CTimedObj*) Module.@new(20008);
			Module.ConstructTimedObj(timed);
			CProfile profile;
			Module.ConstructTimer((Timer*) ((byte*) &profile + 8));
			Module.Sleep(25);
			Module.ProfileTimedObj(&profile, timed);
			Assert.Equal(1, *((int*) timed));
			// Up to 50 times the lower bound is allowed for a slow scheduler.
			Assert.InRange((long) *((uint*) timed + 1), least, least * 50);
			*((_bstr_t*) ((byte*) timed + 20004)) = Bstr("timed");
			_bstr_t name;
			Module.GetTimedObjName(timed, &name);
			// Getting the name shares the payload, raising its count to 2. Destroying the object
			// drops it back to 1.
			Assert.Equal(2, References(&name));
			Module.DestroyTimedObj(timed);
			Assert.Equal(1, References(&name));
		}
		finally
		{
			// The switch is static, so it is reset even when an assert fails.
			Module.UsePerformanceCounter = false;
		}
	}

	[Fact]
	public void MessagesShareTheirTextAndTheOriginalProviderCopiesItsFields()
	{
		Message* message = (Message*) Module.@new(8);
		*((_bstr_t*) ((byte*) message + 4)) = Bstr("failed");
		_bstr_t text;
		Module.GetMessageText(message, &text);
		Assert.Equal(2, References(&text));
		// Destroying clears the text pointer and releases one reference.
		Module.DestroyMessageEx((MessageEx*) message);
		Assert.Equal(0, *((int*) ((byte*) message + 4)));
		Assert.Equal(1, References(&text));
		CSccOriginal* source = (CSccOriginal*) Module.@new(368);
		CSccOriginal* target = (CSccOriginal*) Module.@new(368);
		*((int*) source) = 1;
		*((int*) target) = 2;
		*((byte*) source + 268) = 1;
		*((int*) ((byte*) source + 364)) = 3;
		// The flag at 268 and the int at 364 are copied. The int at 0 keeps the target's own
		// value.
		Module.AssignSccOriginal(target, source);
		Assert.True(Module.HasOriginalFlag(target));
		Assert.Equal(2, *((int*) target));
		Assert.Equal(3, *((int*) ((byte*) target + 364)));
		Assert.True(Module.DeleteSccOriginal(target, 1) == target);
	}
}
