using System.Runtime.InteropServices;

// The native value types that Module and ClearCaseCSharpIf reach through pointers. They are opaque:
// where the code holds one by value or writes into it, it has the 32-bit size that the code's
// offsets show; the rest are empty.

[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct _bstr_t
{
	/// <summary>
	/// Data_t is the shared payload a _bstr_t points to. The tests read its reference count at
	/// offset 8, so it must stay 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	public struct Data_t { }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct Timer { }

/// <summary>
/// The tests read a count at offset 0, the elapsed time at 4 and a _bstr_t name at 20004. That last
/// field ends the 20008 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20008)]
public struct CTimedObj { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CProfile { }

/// <summary>
/// AssignSccOriginal copies a byte at 268 and an int at 364. 364 + 4 gives the 368 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 368)]
public struct CSccOriginal { }

[StructLayout(LayoutKind.Sequential, Size = 120028)]
public struct CSccAggregate { }

/// <summary>
/// These are only reached through pointers, so their size never matters to the code.
/// </summary>
public struct CSccClearCase { }
public struct CSccSrvr { }
public struct CClearCase { }
public struct CSharpMarshaller { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct Message { }
public struct MessageEx { }
public struct CErrorDialog { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct Log { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CManualResetEvent { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct ProjectMgrHandle { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct PreferencesHandle { }

public struct HWND__ { }
public struct HKEY__ { }
public struct HINSTANCE__ { }
public struct IUnknown { }
public struct _GUID { }
public struct _FILETIME { }
public struct _SECURITY_ATTRIBUTES { }
public struct _OSVERSIONINFOA { }
public struct _s__ThrowInfo { }
public struct timecaps_tag { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct _LARGE_INTEGER { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct _RTL_CRITICAL_SECTION { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct tagVARIANT { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _variant_t { }

namespace std
{
	public struct _String_base { }
	public struct allocator { }
	public struct char_allocator { }
	public struct _String_val { }
	public struct node_allocator { }
	public struct node_pointer_allocator { }

	/// <summary>
	/// The tests write the buffer pointer at 4, the length at 20 and the capacity at 24. 24 + 4 =
	/// 28.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	public struct basic_string { }

	/// <summary>
	/// Holds the head node pointer at 4 and the element count at 8, the three ints the tests
	/// allocate.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	public struct list
	{
		[StructLayout(LayoutKind.Sequential, Size = 4)]
		public struct iterator { }

		[StructLayout(LayoutKind.Sequential, Size = 4)]
		public struct const_iterator { }
	}

	public struct _List_nod
	{
		/// <summary>
		/// Next and previous links sit at 0 and 4, and the value at 8.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 12)]
		public struct _Node { }
	}
}

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct CComBSTR { }

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	public struct CComVariant { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct CHandle { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct CRegKey { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct CAtlException { }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	public struct CComCriticalSection { }

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct CAtlBaseModule { }

	/// <summary>
	/// The first int must hold 44, this size, or InitializeWinModule rejects the module.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 44)]
	public struct _ATL_WIN_MODULE70 { }

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	public struct CSimpleArray { }
}

namespace ClearCase
{
	public struct ICCHistoryRecords { }
	public struct ICCHistoryRecord { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct ICCHistoryRecordsPtr { }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct ICCHistoryRecordPtr { }
}
