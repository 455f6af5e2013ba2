using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Rational.Test.Ft.Cm;
using Rational.Test.Ft.VisualStudio.Cm;
using ATL;

internal partial class Module {
	/// <summary>
	/// Byte-counted multibyte copy from the C runtime, reached only through _tcsncpy below.
	/// </summary>
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte* _mbsnbcpy(byte* p0, byte* p1, uint p2);
	
	[DllImport("advapi32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegCloseKey(HKEY__* p0);
	
	[DllImport("advapi32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);
	
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);
	
	/// <summary>
	/// Native allocator used for every block this class creates (string data blocks, the aggregate,
	/// character buffers). Blocks from it are returned with delete, never with free.
	/// </summary>
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, byte* p4, uint* p5);
	
	[DllImport("advapi32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegCreateKeyExA(HKEY__* p0, sbyte* p1, uint p2, sbyte* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegDeleteValueA(HKEY__* p0, sbyte* p1);
	
	[DllImport("advapi32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegSetValueExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, byte* p4, uint p5);
	
	[DllImport("advapi32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegDeleteKeyA(HKEY__* p0, sbyte* p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegEnumKeyExA(HKEY__* p0, uint p1, sbyte* p2, uint* p3, uint* p4, sbyte* p5, uint* p6, _FILETIME* p7);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegQueryInfoKeyA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegEnumValueA(HKEY__* p0, uint p1, sbyte* p2, uint* p3, uint* p4, uint* p5, byte* p6, uint* p7);
	
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint strlen(sbyte* p0);
	
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DeleteArray(void* p0);
	
	[DllImport("oleaut32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SysFreeString(ushort* p0);
	
	/// <summary>
	/// Used to drop the reference count at offset 8 of a string data block; the value it returns is
	/// the count after the decrement.
	/// </summary>
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InterlockedDecrement(int* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int MessageBoxW(HWND__* p0, ushort* p1, ushort* p2, uint p3);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strcat(sbyte* p0, sbyte* p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strstr(sbyte* p0, sbyte* p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* GetCommandLineA();
	
	[DllImport("comsupp.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ushort* ConvertStringToBSTR(sbyte* p0);
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InterlockedIncrement(int* p0);
	
	[DllImport("comsupp.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* ConvertBSTRToString(ushort* p0);
	
	[DllImport("comsupp.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _com_issue_error(int p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* NewArray(uint p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void NativeRoutine1();
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);
	
	[DllImport("oleaut32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ushort* SysAllocString(ushort* p0);
	
	[DllImport("oleaut32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint SysStringByteLen(ushort* p0);
	
	[DllImport("oleaut32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ushort* SysAllocStringByteLen(sbyte* p0, uint p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _com_issue_errorex(int p0, IUnknown* p1, _GUID* p2);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int VarBstrFromDate(double p0, uint p1, uint p2, ushort** p3);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetUserDefaultLCID();
	
	[DllImport("user32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HWND__* GetDesktopWindow();
	
	[DllImport("user32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);
	
	/// <summary>
	/// Used by WaitForEvent to wait on a single event handle while still letting the chosen kinds
	/// of queued input wake the thread.
	/// </summary>
	[DllImport("user32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint MsgWaitForMultipleObjects(uint p0, void** p1, int p2, uint p3, uint p4);
	
	[DllImport("oleaut32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint SysStringLen(ushort* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetSystemDefaultLCID();
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LoadStringW(HINSTANCE__* p0, uint p1, ushort* p2, int p3);
	
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte* _mbsstr(byte* p0, byte* p1);
	
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int _mbscmp(byte* p0, byte* p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);
	
	/// <summary>
	/// Backs InterlockedExchangePointer, which passes pointers through this 32-bit integer
	/// exchange.
	/// </summary>
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InterlockedExchange(int* p0, int p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetACP();
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetLocaleInfoA(uint p0, uint p1, sbyte* p2, int p3);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetThreadLocale();
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetVersionExA(_OSVERSIONINFOA* p0);
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void RaiseException(uint p0, uint p1, uint p2, uint* p3);
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
	
	[DllImport("oleaut32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
	
	[DllImport("oleaut32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void VariantInit(tagVARIANT* p0);
	
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* memmove(void* p0, void* p1, uint p2);
	
	[DllImport("msvcrt.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void free(void* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* LocalFree(void* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseStringBase(std._String_base* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseCharStringBase(std._String_base* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void NativeRoutine2();
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CloseHandle(void* p0);
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ResetEvent(void* p0);
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetTickCount();
	
	[DllImport("kernel32.dll")]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint timeEndPeriod(uint p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint timeBeginPeriod(uint p0);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint timeGetDevCaps(timecaps_tag* p0, uint p1);
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void NativeRoutine3();
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int NativeRoutine4(void* p0, uint p1, void* p2);
	
	/// <summary>
	/// Forwards to _mbsnbcpy by reinterpreting the signed character pointers as bytes. _n therefore
	/// counts bytes, not characters, so a two-byte character near the limit can be cut in half.
	/// </summary>
	public static unsafe sbyte* _tcsncpy(sbyte* _s1, sbyte* _s2, uint _n)
	{
		return (sbyte*)(_mbsnbcpy(((byte*)_s1), ((byte*)_s2), _n));
	}
	
	/// <summary>
	/// Stores val with value type 1, and the length includes the terminating zero. For "abc",
	/// strlen gives 3, so 4 bytes are written. SetRegistryValue decides whether a missing key is
	/// created, based on createIfNotThere.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool SetRegistryString(HKEY__* parentKey, sbyte* keyName, sbyte* valueName, sbyte* val, [MarshalAs(UnmanagedType.U1)] bool createIfNotThere)
	{
		return (SetRegistryValue(parentKey, keyName, valueName, 1u, ((byte*)val), (strlen(val) + 1), createIfNotThere));
	}
	
	/// <summary>
	/// Reports success only when RegDeleteKeyA returns zero. Any nonzero status, whether the key is
	/// missing or access is refused, gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool DeleteRegistryKey(HKEY__* parentKey, sbyte* keyName)
	{
		return (RegDeleteKeyA(parentKey, keyName) == 0);
	}
	
	/// <summary>
	/// The wrapper's only field is a pointer to its shared data block. This drops one reference and
	/// zeroes the field, so a second call on the same wrapper finds null and does nothing.
	/// </summary>
	public static unsafe void DestroyBstr(_bstr_t* b)
	{
		_bstr_t.Data_t* data;
		data = (_bstr_t.Data_t*) *((int*) b);
		if (data != null)
		{
			ReleaseData(data);
			*((int*) b) = 0;
		}
	}
	
	/// <summary>
	/// Same steps as DestroyBstr. An empty wrapper is left as it is.
	/// </summary>
	public static unsafe void ReleaseBstr(_bstr_t* b)
	{
		_bstr_t.Data_t* data;
		data = (_bstr_t.Data_t*) *((int*) b);
		if (data != null)
		{
			ReleaseData(data);
			*((int*) b) = 0;
		}
	}
	
	/// <summary>
	/// Releases one reference. When the count reaches zero, the wide string is freed with
	/// SysFreeString, the narrow cache with DeleteArray and then the block itself, and 0 is
	/// returned. Otherwise the count is read again after the decrement. For example, a count of 2
	/// becomes 1 and 1 is returned. The reread is not atomic with the decrement, so under
	/// concurrent use the returned number is only a snapshot.
	/// </summary>
	public static unsafe uint ReleaseData(_bstr_t.Data_t* b)
	{
		int* refCount;
		refCount = (int*) ((byte*) b + 8);
		if (InterlockedDecrement(refCount) == 0)
		{
			if (b != null)
			{
				ushort* wideString = (ushort*) *((int*) b);
				if (wideString != null)
				{
					SysFreeString(wideString);
				}
				sbyte* narrowString = (sbyte*) *((int*) ((byte*) b + 4));
				if (narrowString != null)
				{
					DeleteArray(narrowString);
				}
				delete(b);
			}
			return 0;
		}
		return (uint) *refCount;
	}
	
	/// <summary>
	/// Frees both strings. Bit 0 of flags decides whether the block's own memory is deleted too, so
	/// flags 1 frees everything and flags 0 leaves the caller's storage in place. The returned
	/// pointer is dangling when bit 0 was set.
	/// </summary>
	public static unsafe void* DeletingDestructData(_bstr_t.Data_t* b, uint flags)
	{
		ushort* wideString = (ushort*) *((int*) b);
		if (wideString != null)
		{
			SysFreeString(wideString);
		}
		sbyte* narrowString = (sbyte*) *((int*) ((byte*) b + 4));
		if (narrowString != null)
		{
			DeleteArray(narrowString);
		}
		if ((flags & 1) != 0)
		{
			delete(b);
		}
		return (b);
	}
	
	/// <summary>
	/// Frees both strings but leaves the block, its count and its pointer fields untouched. The
	/// block must not be read or released again afterwards, or the strings would be freed twice.
	/// </summary>
	public static unsafe void DestroyData(_bstr_t.Data_t* b)
	{
		ushort* wideString = (ushort*) *((int*) b);
		if (wideString != null)
		{
			SysFreeString(wideString);
		}
		sbyte* narrowString = (sbyte*) *((int*) ((byte*) b + 4));
		if (narrowString != null)
		{
			DeleteArray(narrowString);
		}
	}
	
	/// <summary>
	/// Same steps as DestroyData. The freed pointers stay in the block.
	/// </summary>
	public static unsafe void FreeData(_bstr_t.Data_t* b)
	{
		ushort* wideString = (ushort*) *((int*) b);
		if (wideString != null)
		{
			SysFreeString(wideString);
		}
		sbyte* narrowString = (sbyte*) *((int*) ((byte*) b + 4));
		if (narrowString != null)
		{
			DeleteArray(narrowString);
		}
	}
	
	/// <summary>
	/// Returns the address of the wide-string slot, not the string, so a caller can read or replace
	/// the pointer stored at offset 0.
	/// </summary>
	public static unsafe ushort** GetWideString(_bstr_t.Data_t* b)
	{
		return (((ushort**) b));
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe Log* ConstructLog(Log* b)
	{
		return b;
	}
	
	/// <summary>
	/// Zeroes the first field only.
	/// </summary>
	public static unsafe void ClearLog(Log* b, sbyte* pszMessage)
	{
		*((int*) b) = 0;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CSccSrvr* CopySccServer(CSccSrvr* target, CSccSrvr* source)
	{
		return target;
	}
	
	/// <summary>
	/// Copies the int at offset 4, the 260 bytes at offsets 8 through 267, the flag byte at 268
	/// that HasOriginalFlag reads, and the ints from 272 to 364. Offsets 0 to 3 and 269 to 271 are
	/// not copied.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CSccOriginal* AssignSccOriginal(CSccOriginal* target, CSccOriginal* source)
	{
		*((int*) ((byte*) target + 4)) = *((int*) ((byte*) source + 4));
		for (int index = 0; index < 260; index++)
		{
			*((byte*) target + 8 + index) = *((byte*) source + 8 + index);
		}
		*((byte*) target + 268) = *((byte*) source + 268);
		// Steps of 4 from 272 up to and including 364 copy 24 ints, so the last byte written is at
		// offset 367.
		for (int offset = 272; offset <= 364; offset += 4)
		{
			*((int*) ((byte*) target + offset)) = *((int*) ((byte*) source + offset));
		}
		return (target);
	}
	
	/// <summary>
	/// DestroySccOriginal runs first. Bit 0 of flags then decides whether the memory is also
	/// deleted, and the returned pointer is dangling in that case.
	/// </summary>
	public static unsafe void* DeleteSccOriginal(CSccOriginal* b, uint flags)
	{
		DestroySccOriginal(b);
		if ((flags & 1) != 0)
		{
			delete(b);
		}
		return (b);
	}
	
	/// <summary>
	/// Reports success for every reason code and does no per-reason work.
	/// </summary>
	public static unsafe int DllMain(HINSTANCE__* hinstDLL, uint fdwReason, void* lpReserved)
	{
		return (1);
	}
	
	/// <summary>
	/// Allocates a 120028-byte aggregate and converts it through ConstructAggregate. If
	/// ConstructAggregate throws, the finally block deletes the raw block; a failed allocation
	/// returns null.
	/// </summary>
	public static unsafe CSccSrvr* CreateNewInstance()
	{
		bool constructed;
		CSccAggregate* aggregate;
		CSccSrvr* result;
		aggregate = ((CSccAggregate*) @new(120028));
		constructed = false;
		try
		{
			if (aggregate != null)
			{
				result = ((CSccSrvr*) ConstructAggregate(aggregate));
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(aggregate);
			}
		}
		return (result);
	}
	
	/// <summary>
	/// Writes the argument into the shared static flag SccCallsIgnored, replacing any earlier
	/// value.
	/// </summary>
	public static void IgnoreSCCCalls([MarshalAs(UnmanagedType.U1)] bool bIgnore)
	{
		SccCallsIgnored = bIgnore;
	}
	
	/// <summary>
	/// The object is treated as a Message, so the Message part must sit at the start of the object
	/// for this cast to reach the right fields.
	/// </summary>
	public static unsafe void DestroyMessageEx(MessageEx* pCMessageEx)
	{
		DestroyMessage(((Message*) pCMessageEx));
	}
	
	/// <summary>
	/// Uses the same cast and teardown as DestroyMessageEx.
	/// </summary>
	public static unsafe void DestroyErrorDialog(CErrorDialog* pCErrorDialog)
	{
		DestroyMessage(((Message*) pCErrorDialog));
	}
	
	/// <summary>
	/// Returns 0 without writing any of the path buffers or pbNew, so callers see their own initial
	/// values.
	/// </summary>
	public static unsafe int AggregateGetProjPath(CSccAggregate* self, HWND__* hWnd, sbyte* lpUser, sbyte* lpProjName, sbyte* lpLocalProjPath, sbyte* lpAuxProjPath, int bAllowChangePath, int* pbNew)
	{
		return 0;
	}
	
	/// <summary>
	/// Rejects any string that contains a question mark anywhere. A null pString throws
	/// NullReferenceException from IndexOf.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool IsValidString(CSccAggregate* b, string pString)
	{
		return (pString.IndexOf('?') == -1);
	}
	
	/// <summary>
	/// Allocates a normal GCHandle with no target and keeps its IntPtr as a 32-bit int in the first
	/// field. This must run before AssignProjectMgrHandle or GetProjectMgr, and
	/// DestroyProjectMgrHandle must later free the handle.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe ProjectMgrHandle* ConstructProjectMgrHandle(ProjectMgrHandle* b)
	{
		GCHandle handle = GCHandle.Alloc(null);
		*((int*) b) = ((IntPtr) handle).ToInt32();
		return (b);
	}
	
	/// <summary>
	/// Frees the handle and zeroes the slot. Getting or assigning after this would rebuild a
	/// GCHandle from zero, which GCHandle rejects with an exception.
	/// </summary>
	public static unsafe void DestroyProjectMgrHandle(ProjectMgrHandle* b)
	{
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) b)));
		handle.Free();
		*((int*) b) = 0;
	}
	
	/// <summary>
	/// Changes the target of the existing handle in place, so no new handle is allocated and the
	/// earlier target simply becomes unreachable through it.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe ProjectMgrHandle* AssignProjectMgrHandle(ProjectMgrHandle* b, ProjectMgr value)
	{
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) b)));
		handle.Target = value;
		return (b);
	}
	
	/// <summary>
	/// Casts the handle's target back. While nothing has been assigned, this returns null.
	/// </summary>
	public static unsafe ProjectMgr GetProjectMgr(ProjectMgrHandle* b)
	{
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) b)));
		return ((ProjectMgr) handle.Target);
	}
	
	/// <summary>
	/// Fills the narrow cache at offset 4 on first use by converting the wide string, and returns
	/// the cached pointer on later calls. The cache is freed together with the wide string in
	/// ReleaseData, DestroyData and FreeData.
	/// </summary>
	public static unsafe sbyte* GetNarrowString(_bstr_t.Data_t* b)
	{
		int* narrowString = (int*) ((byte*) b + 4);
		if (*narrowString == 0)
		{
			*narrowString = (int) ConvertBSTRToString((ushort*) *((int*) b));
		}
		return ((sbyte*) *narrowString);
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t* ConstructBstr(_bstr_t* b, sbyte* s)
	{
		bool constructed;
		_bstr_t.Data_t* data;
		_bstr_t.Data_t* result;
		data = ((_bstr_t.Data_t*) @new(12));
		constructed = false;
		try
		{
			if (data != null)
			{
				*((int*) ((byte*) data + 4)) = 0;
				*((int*) ((byte*) data + 8)) = 1;
				*((int*) data) = (int) ConvertStringToBSTR(s);
				result = data;
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(data);
			}
		}
		*((int*) b) = (int) result;
		if (result == null)
		{
			_com_issue_error(-2147024882);
		}
		return (b);
	}
	
	/// <summary>
	/// Thin wrapper over the native allocator. Memory from it is released with delete.
	/// </summary>
	public static unsafe void* AllocateMemory(uint sz)
	{
		return (@new(sz));
	}
	
	/// <summary>
	/// Initialises caller-provided storage the same way ConstructBstr does: count 1, no narrow
	/// cache and a converted wide string. Nothing is freed first, so the storage must not already
	/// hold strings.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t.Data_t* ConstructData(_bstr_t.Data_t* b, sbyte* s)
	{
		*((int*) ((byte*) b + 4)) = 0;
		*((int*) ((byte*) b + 8)) = 1;
		*((int*) b) = (int) ConvertStringToBSTR(s);
		return (b);
	}
	
	/// <summary>
	/// Shares the source's block instead of copying text. A block with count 1 goes to 2, and both
	/// wrappers must later be released so that it is freed. An empty source gives an empty wrapper
	/// without touching any count.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t* ConstructBstr(_bstr_t* b, _bstr_t* source)
	{
		int data;
		data = *((int*) source);
		*((int*) b) = data;
		if (data != 0)
		{
			InterlockedIncrement((int*) (data + 8));
		}
		return (b);
	}
	
	/// <summary>
	/// Adds a reference only when the wrapper is non-empty, so it can be paired with DestroyBstr or
	/// ReleaseBstr.
	/// </summary>
	public static unsafe void AddRefBstr(_bstr_t* b)
	{
		int data;
		data = *((int*) b);
		if (data != 0)
		{
			InterlockedIncrement((int*) (data + 8));
		}
	}
	
	/// <summary>
	/// Returns the count read after the increment. For example, 1 becomes 2 and 2 is returned.
	/// </summary>
	public static unsafe uint AddRefData(_bstr_t.Data_t* b)
	{
		int* refCount;
		refCount = (int*) ((byte*) b + 8);
		InterlockedIncrement(refCount);
		return ((uint) *refCount);
	}
	
	/// <summary>
	/// The state cache is enabled only for the check-in run. Disable and Reset run only if
	/// RunCheckin returns normally. pdwFlags is read, so it must not be null. The preference
	/// manager is reached through the GCHandle stored at offset 4 of self.
	/// </summary>
	public static unsafe int ClearCaseAdd(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames, sbyte* lpComment, int* pdwFlags, void* pvOptions)
	{
		StateCache.GetInstance().Enable();
		int result = RunCheckin(self, hWnd, nFiles, lpFileNames, lpComment, *pdwFlags, pvOptions);
		StateCache.GetInstance().Disable();
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) ((byte*) self + 4))));
		((ClearCasePreferencesMgr) handle.Target).Reset();
		return (result);
	}
	
	public static unsafe int ClearCaseCloseProject(CSccClearCase* self)
	{
		return 0;
	}
	
	public static unsafe int ClearCaseUninitialize(CSccClearCase* self)
	{
		return 0;
	}
	
	/// <summary>
	/// Reads the reserved preference from the singleton before the run: true gives a reserved
	/// checkout and false an unreserved one. The same singleton is reset afterwards, so a
	/// preference change applies only to this call.
	/// </summary>
	public static unsafe int ClearCaseCheckout(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames, sbyte* lpComment, int dwFlags, void* pvOptions)
	{
		ClearCasePreferencesMgr preferences = ClearCasePreferencesMgr.GetInstance();
		CMOperation operation;
		if (!preferences.GetReserved())
		{
			operation = CMOperation.CheckoutUnreserved;
		}
		else
		{
			operation = CMOperation.CheckoutReserved;
		}
		int result;
		StateCache.GetInstance().Enable();
		result = RunOperation(self, hWnd, nFiles, lpFileNames, lpComment, dwFlags, pvOptions, operation);
		StateCache.GetInstance().Disable();
		preferences.Reset();
		return (result);
	}
	
	/// <summary>
	/// Same order as ClearCaseAdd: enable the cache, run, disable it, then reset the preferences
	/// held by the handle at offset 4 of self.
	/// </summary>
	public static unsafe int ClearCaseCheckin(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames, sbyte* lpComment, int dwFlags, void* pvOptions)
	{
		StateCache.GetInstance().Enable();
		int result = RunCheckin(self, hWnd, nFiles, lpFileNames, lpComment, dwFlags, pvOptions);
		StateCache.GetInstance().Disable();
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) ((byte*) self + 4))));
		((ClearCasePreferencesMgr) handle.Target).Reset();
		return (result);
	}
	
	/// <summary>
	/// Appends each of the nFiles names in order, so nFiles of 0 builds an empty selection. The
	/// list is run only when its problems do not cancel it. The result is 0 whether or not Run
	/// happens.
	/// </summary>
	public static unsafe int RunOperation(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames, sbyte* lpComment, int dwFlags, void* pvOptions, CMOperation eOperation)
	{
		SelectionItemMgr selectionItemMgr = new SelectionItemMgr();
		for (int index = 0; index < nFiles; index++)
		{
			selectionItemMgr.Append(new string(lpFileNames[index]));
		}
		selectionItemMgr.BuildSelectionList(eOperation, new string(lpComment));
		if (!selectionItemMgr.DoesProblemCauseCancel())
		{
			selectionItemMgr.Run();
		}
		return (0);
	}
	
	/// <summary>
	/// Runs a removal with the same cache bracketing and preference reset as check-in.
	/// </summary>
	public static unsafe int ClearCaseRemove(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames, sbyte* lpComment, int dwFlags, void* pvOptions)
	{
		StateCache.GetInstance().Enable();
		int result = RunOperation(self, hWnd, nFiles, lpFileNames, lpComment, dwFlags, pvOptions, CMOperation.Remove);
		StateCache.GetInstance().Disable();
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) ((byte*) self + 4))));
		((ClearCasePreferencesMgr) handle.Target).Reset();
		return (result);
	}
	
	/// <summary>
	/// Returns 0 and leaves lpStatus and pnEventsRemaining unwritten.
	/// </summary>
	public static unsafe int ClearCaseGetEvents(CSccClearCase* self, sbyte* lpFileName, int* lpStatus, int* pnEventsRemaining)
	{
		return 0;
	}
	
	public static unsafe int ClearCaseFileListCommand(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames)
	{
		return 0;
	}
	
	public static unsafe int ClearCaseGetProjPath(CSccClearCase* self, HWND__* hWnd, sbyte* lpUser, sbyte* lpProjName, sbyte* lpLocalProjPath, sbyte* lpAuxProjPath, int bAllowChangePath, int* pbNew)
	{
		return 0;
	}
	
	/// <summary>
	/// Called with a null ppvOptions, this only asks whether command options exist. Check-in and
	/// add answer 2 and every other command answers 1. With a non-null pointer, the preference
	/// dialog for that command is shown and nothing is written back through ppvOptions.
	/// </summary>
	public static unsafe int ClearCaseGetCommandOptions(CSccClearCase* self, HWND__* hWnd, int nCommand, void** ppvOptions)
	{
		if (ppvOptions == null)
		{
			switch (nCommand)
			{
				case (int) CShpSCCCOMMAND.Checkin:
				case (int) CShpSCCCOMMAND.Add:
					return 2;
			}
			return 1;
		}
		ClearCasePreferencesMgr.GetInstance().Show((CShpSCCCOMMAND)nCommand);
		return 0;
	}
	
	/// <summary>
	/// Returns 0 without writing pnFiles or lplpFileNames.
	/// </summary>
	public static unsafe int ClearCaseAddFromScc(CSccClearCase* self, HWND__* hWnd, int* pnFiles, sbyte*** lplpFileNames)
	{
		return 0;
	}
	
	public static unsafe int ClearCaseProperties(CSccClearCase* self, HWND__* hWnd, sbyte* lpFileName)
	{
		return 0;
	}
	
	/// <summary>
	/// Returns -14 for every option and value. No option is stored.
	/// </summary>
	public static unsafe int ClearCaseSetOption(CSccClearCase* self, int nOption, int dwVal)
	{
		return (-14);
	}
	
	public static unsafe int ClearCaseExecute(CSccClearCase* self, sbyte* dir, sbyte* cmd)
	{
		return 0;
	}
	
	public static unsafe int ClearCaseFileOperation(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames, int dwFlags, void* pvOptions)
	{
		return 0;
	}
	
	public static unsafe int ClearCaseDiff(CSccClearCase* self, HWND__* hWnd, sbyte* lpFileName, int dwFlags, void* pvOptions)
	{
		return 0;
	}
	
	/// <summary>
	/// Same GCHandle pattern as ConstructProjectMgrHandle, here for the preference manager. It must
	/// be called before the assign and get helpers below.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe PreferencesHandle* ConstructPreferencesHandle(PreferencesHandle* b)
	{
		GCHandle handle = GCHandle.Alloc(null);
		*((int*) b) = ((IntPtr) handle).ToInt32();
		return (b);
	}
	
	/// <summary>
	/// Frees the handle and zeroes the slot, after which GetPreferencesMgr must not be called.
	/// </summary>
	public static unsafe void DestroyPreferencesHandle(PreferencesHandle* b)
	{
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) b)));
		handle.Free();
		*((int*) b) = 0;
	}
	
	/// <summary>
	/// Replaces the handle's target in place and keeps the handle value unchanged.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe PreferencesHandle* AssignPreferencesHandle(PreferencesHandle* b, ClearCasePreferencesMgr value)
	{
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) b)));
		handle.Target = value;
		return (b);
	}
	
	/// <summary>
	/// Returns null until a manager has been assigned.
	/// </summary>
	public static unsafe ClearCasePreferencesMgr GetPreferencesMgr(PreferencesHandle* b)
	{
		GCHandle handle = ((GCHandle) new IntPtr(*((int*) b)));
		return ((ClearCasePreferencesMgr) handle.Target);
	}
	
	public static unsafe void ResetSccOriginal(CSccOriginal* pCSccOriginal)
	{
	}
	
	/// <summary>
	/// Polls up to nMax times with a 100 ms sleep after each failed check. For example, nMax 50
	/// waits at most about 5 seconds. An nMax of zero or less returns false at once, without
	/// polling.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool WaitForClearCase(CSccOriginal* pCSccOriginal, int nMax)
	{
		Rational.Test.Ft.Cm.ClearCase instance = Rational.Test.Ft.Cm.ClearCase.GetInstance();
		for (int attempt = 0; attempt < nMax; attempt++)
		{
			if (instance.IsClearCaseRunning())
			{
				return true;
			}
			Sleep(100);
		}
		return false;
	}
	
	/// <summary>
	/// Reads the flag byte at offset 268, the same byte AssignSccOriginal copies. Any nonzero value
	/// counts as set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool HasOriginalFlag(CSccOriginal* pCSccOriginal)
	{
		return (*((byte*) pCSccOriginal + 268) != 0);
	}
	
	/// <summary>
	/// An empty smart pointer raises a COM error instead of returning null. Otherwise the raw
	/// interface pointer is returned without adding a reference, so the caller must not release it.
	/// </summary>
	public static unsafe ClearCase.ICCHistoryRecords* GetHistoryRecords(ClearCase.ICCHistoryRecordsPtr* source)
	{
		if (*((int*) source) == 0)
		{
			_com_issue_error(-2147467261);
		}
		return ((ClearCase.ICCHistoryRecords*) *((int*) source));
	}
	
	/// <summary>
	/// Same null check and borrowing rule as GetHistoryRecords.
	/// </summary>
	public static unsafe ClearCase.ICCHistoryRecord* GetHistoryRecord(ClearCase.ICCHistoryRecordPtr* source)
	{
		if (*((int*) source) == 0)
		{
			_com_issue_error(-2147467261);
		}
		return ((ClearCase.ICCHistoryRecord*) *((int*) source));
	}
	
	/// <summary>
	/// ClearList runs first, while the head node at offset 4 is still valid. Only after that is the
	/// head deleted and cleared.
	/// </summary>
	public static unsafe void DestroyList(std.list* list)
	{
		ClearList(list);
		delete((void*) *((int*) ((byte*) list + 4)));
		*((int*) ((byte*) list + 4)) = 0;
	}
	
	/// <summary>
	/// The end iterator is the head node stored at offset 4 of the list, so a walk stops when it
	/// comes back round to that node.
	/// </summary>
	public static unsafe std.list.iterator* ListEnd(std.list* b, std.list.iterator* result)
	{
		*((int*) result) = *((int*) ((byte*) b + 4));
		return (result);
	}
	
	/// <summary>
	/// Produces an iterator that points at no node.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std.list.iterator* ConstructIterator(std.list.iterator* b)
	{
		*((int*) b) = 0;
		return (b);
	}
	
	/// <summary>
	/// The element lives at offset 8 of a node, after the next link at 0 and the previous link at
	/// 4, and the returned pointer aliases it.
	/// </summary>
	public static unsafe _bstr_t* IteratorValue(std.list.iterator* b)
	{
		return ((_bstr_t*) (*((int*) b) + 8));
	}
	
	/// <summary>
	/// Compares node addresses only, never the stored strings.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool IteratorNotEqual(std.list.const_iterator* b, std.list.const_iterator* _Right)
	{
		return (*((int*) b) != *((int*) _Right));
	}
	
	/// <summary>
	/// Returns the address of the node's first field, where the link read as "next" is kept.
	/// </summary>
	public static unsafe std._List_nod._Node** NextNode(std._List_nod._Node* _Pnode)
	{
		return (((std._List_nod._Node**) _Pnode));
	}
	
	/// <summary>
	/// Same order as DestroyList: clear the elements while the head is valid, then delete the head
	/// and zero its slot.
	/// </summary>
	public static unsafe void TidyList(std.list* list)
	{
		ClearList(list);
		delete((void*) *((int*) ((byte*) list + 4)));
		*((int*) ((byte*) list + 4)) = 0;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std.list.iterator* ConstructIterator(std.list.iterator* b, std._List_nod._Node* _Pnode)
	{
		*((int*) b) = (int) _Pnode;
		return (b);
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std.list.const_iterator* ConstructConstIterator(std.list.const_iterator* b)
	{
		*((int*) b) = 0;
		return (b);
	}
	
	public static unsafe _bstr_t* ConstIteratorValue(std.list.const_iterator* b)
	{
		return ((_bstr_t*) (*((int*) b) + 8));
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ConstIteratorEqual(std.list.const_iterator* b, std.list.const_iterator* _Right)
	{
		return (*((int*) b) == *((int*) _Right));
	}
	
	/// <summary>
	/// The "previous" link is the second pointer-sized field, at offset 4.
	/// </summary>
	public static unsafe std._List_nod._Node** PreviousNode(std._List_nod._Node* _Pnode)
	{
		return ((std._List_nod._Node**)(((byte*) _Pnode) + 4));
	}
	
	/// <summary>
	/// The same offset-8 element slot that IteratorValue reaches through an iterator.
	/// </summary>
	public static unsafe _bstr_t* NodeValue(std._List_nod._Node* _Pnode)
	{
		return ((_bstr_t*)(((byte*) _Pnode) + 8));
	}
	
	/// <summary>
	/// Deletes exactly one node, whatever count is.
	/// </summary>
	public static unsafe void DeallocateNode(std.node_allocator* b, std._List_nod._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}
	
	public static unsafe void DestroyNodePointer(std.node_pointer_allocator* b, std._List_nod._Node** _Ptr)
	{
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std.list.const_iterator* ConstructConstIterator(std.list.const_iterator* b, std._List_nod._Node* _Pnode)
	{
		*((int*) b) = (int) _Pnode;
		return (b);
	}
	
	/// <summary>
	/// Releases the node's string but not the node's memory.
	/// </summary>
	public static unsafe void DestroyNodeWithAllocator(std.node_allocator* b, std._List_nod._Node* _Ptr)
	{
		DestructNode(_Ptr);
	}
	
	public static unsafe void DestroyNodeLink(std._List_nod._Node** _Ptr)
	{
	}
	
	public static unsafe void DestroyNode(std._List_nod._Node* _Ptr)
	{
		DestructNode(_Ptr);
	}
	
	/// <summary>
	/// Releases the string, then bit 0 of flags decides whether the node's memory is deleted as
	/// well.
	/// </summary>
	public static unsafe void* DeleteNode(std._List_nod._Node* b, uint flags)
	{
		DestructNode(b);
		if ((flags & 1) != 0)
		{
			delete(b);
		}
		return (b);
	}
	
	/// <summary>
	/// Drops the reference held by the string at offset 8 and zeroes that slot, so running this
	/// twice on the same node releases only once.
	/// </summary>
	public static unsafe void DestructNode(std._List_nod._Node* b)
	{
		int* value;
		_bstr_t.Data_t* data;
		value = (int*) ((byte*) b + 8);
		data = (_bstr_t.Data_t*) *value;
		if (data != null)
		{
			ReleaseData(data);
			*value = 0;
		}
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t* AssignBstr(_bstr_t* b, ushort* s)
	{
		_bstr_t.Data_t* result;
		_bstr_t.Data_t* data;
		_bstr_t.Data_t* previous;
		ushort* wideString;
		bool constructed;
		// A string assigned its own text keeps it. Otherwise the old payload is released before the
		// new one is allocated. If the allocation fails, b is left empty rather than holding its
		// former value.
		previous = (_bstr_t.Data_t*) *((int*) b);
		if ((s != null) && (previous != null) && (*((int*) previous) == (int) s))
		{
			return (b);
		}
		if (previous != null)
		{
			ReleaseData(previous);
			*((int*) b) = 0;
		}
		data = ((_bstr_t.Data_t*) @new(12));
		constructed = false;
		try
		{
			if (data != null)
			{
				*((int*) ((byte*) data + 4)) = 0;
				*((int*) ((byte*) data + 8)) = 1;
				// A null s gives a null wide string, which this block treats as the empty value
				// rather than as an error.
				wideString = SysAllocString(s);
				*((int*) data) = (int) wideString;
				// A null result counts as failure only when there was text to copy. The raised
				// error leaves constructed false, so the finally deletes the block.
				if ((wideString == null) && (s != null))
				{
					_com_issue_error(-2147024882);
				}
				result = data;
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(data);
			}
		}
		*((int*) b) = (int) result;
		if (result == null)
		{
			_com_issue_error(-2147024882);
		}
		return (b);
	}
	
	/// <summary>
	/// In-place version of the wide-string constructor. On failure it raises the error but leaves
	/// the storage to its owner.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t.Data_t* ConstructData(_bstr_t.Data_t* b, ushort* s)
	{
		ushort* wideString;
		*((int*) ((byte*) b + 4)) = 0;
		*((int*) ((byte*) b + 8)) = 1;
		wideString = SysAllocString(s);
		*((int*) b) = (int) wideString;
		if ((wideString == null) && (s != null))
		{
			_com_issue_error(-2147024882);
		}
		return (b);
	}
	
	/// <summary>
	/// With fCopy set, the text is duplicated by byte length, so a 3-character BSTR copies 6 bytes
	/// and embedded zeros survive. Without fCopy, the block adopts bstr itself and later frees it
	/// with SysFreeString, so the caller gives up ownership.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t* ConstructBstr(_bstr_t* b, ushort* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		bool constructed;
		_bstr_t.Data_t* data;
		_bstr_t.Data_t* result;
		ushort* copy;
		data = ((_bstr_t.Data_t*) @new(12));
		constructed = false;
		try
		{
			if (data != null)
			{
				*((int*) ((byte*) data + 4)) = 0;
				*((int*) ((byte*) data + 8)) = 1;
				if (fCopy && (bstr != null))
				{
					copy = SysAllocStringByteLen(((sbyte*)(bstr)), SysStringByteLen(bstr));
					*((int*) data) = (int) copy;
					if (copy == null)
					{
						_com_issue_error(-2147024882);
					}
				}
				else
				{
					*((int*) data) = (int) bstr;
				}
				result = data;
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(data);
			}
		}
		*((int*) b) = (int) result;
		if (result == null)
		{
			_com_issue_error(-2147024882);
		}
		return (b);
	}
	
	/// <summary>
	/// In-place form of the adopt-or-copy constructor. The same ownership rule applies when fCopy
	/// is false.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t.Data_t* ConstructData(_bstr_t.Data_t* b, ushort* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		ushort* copy;
		*((int*) ((byte*) b + 4)) = 0;
		*((int*) ((byte*) b + 8)) = 1;
		if (fCopy && (bstr != null))
		{
			copy = SysAllocStringByteLen(((sbyte*)(bstr)), SysStringByteLen(bstr));
			*((int*) b) = (int) copy;
			if (copy == null)
			{
				_com_issue_error(-2147024882);
			}
		}
		else
		{
			*((int*) b) = (int) bstr;
		}
		return (b);
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t* AssignBstr(_bstr_t* b, _bstr_t* source)
	{
		int data;
		_bstr_t.Data_t* previous;
		// The self-assignment check matters: if b and source were the same wrapper holding the
		// only reference, releasing it first would free the block before it could be shared again.
		if (b != source)
		{
			previous = (_bstr_t.Data_t*) *((int*) b);
			if (previous != null)
			{
				ReleaseData(previous);
				*((int*) b) = 0;
			}
			data = *((int*) source);
			*((int*) b) = data;
			if (data != 0)
			{
				InterlockedIncrement((int*) (data + 8));
			}
		}
		return (b);
	}
	
	/// <summary>
	/// An empty wrapper with no block. The other helpers treat it as the empty string.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t* ConstructBstr(_bstr_t* b)
	{
		*((int*) b) = 0;
		return (b);
	}
	
	/// <summary>
	/// Allocates a block with count 1 and a SysAllocString copy of s. A null s leaves the wide slot
	/// null, and only a failed copy of non-null text or a failed block allocation raises the error.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _bstr_t* ConstructBstr(_bstr_t* b, ushort* s)
	{
		_bstr_t.Data_t* result;
		_bstr_t.Data_t* data;
		ushort* wideString;
		bool constructed;
		data = ((_bstr_t.Data_t*) @new(12));
		constructed = false;
		try
		{
			if (data != null)
			{
				*((int*) ((byte*) data + 4)) = 0;
				*((int*) ((byte*) data + 8)) = 1;
				wideString = SysAllocString(s);
				*((int*) data) = (int) wideString;
				if ((wideString == null) && (s != null))
				{
					_com_issue_error(-2147024882);
				}
				result = data;
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(data);
			}
		}
		*((int*) b) = (int) result;
		if (result == null)
		{
			_com_issue_error(-2147024882);
		}
		return (b);
	}
	
	/// <summary>
	/// Sends message 0 with zero parameters to the desktop window and ignores the result. Because
	/// SendMessageA waits for the reply, the call returns only after that window has handled it.
	/// </summary>
	public static unsafe void PumpDesktopMessages()
	{
		SendMessageA(GetDesktopWindow(), 0u, 0u, 0);
	}
	
	/// <summary>
	/// The event handle is the first field, so b doubles as a one-element handle array. With a
	/// single handle, a return of 1 means queued input of the masked kind arrived instead of the
	/// event, so the input is pumped and the wait resumes. The wait has no timeout. Any other
	/// return, including the signalled event or a failure, ends the loop. An object with no handle
	/// returns immediately.
	/// </summary>
	public static unsafe void WaitForEvent(CManualResetEvent* b)
	{
		if (*((int*) b) != 0)
		{
			while (MsgWaitForMultipleObjects(1u, (void**) b, 0, uint.MaxValue, 64u) == 1)
			{
				SendMessageA(GetDesktopWindow(), 0u, 0u, 0);
			}
		}
	}
	
	/// <summary>
	/// Shares the message text block at offset 4 and adds a reference. pStr is overwritten without
	/// releasing what it held, so it must be empty or unconstructed on entry.
	/// </summary>
	public static unsafe _bstr_t* GetMessageText(Message* pCMessage, _bstr_t* pStr)
	{
		int data;
		data = *((int*) ((byte*) pCMessage + 4));
		*((int*) pStr) = data;
		if (data != 0)
		{
			InterlockedIncrement((int*) (data + 8));
		}
		return pStr;
	}
	
	public static unsafe _bstr_t* AppendBstr(_bstr_t* b, _bstr_t* s)
	{
		_bstr_t.Data_t* result;
		_bstr_t.Data_t* data;
		_bstr_t.Data_t* previous;
		bool constructed;
		data = ((_bstr_t.Data_t*) @new(12));
		constructed = false;
		try
		{
			if (data != null)
			{
				result = ConstructData(data, b, s);
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(data);
			}
		}
		// The payload produced by ConstructData takes the place of b's old payload only after
		// ConstructData has succeeded. A failed allocation therefore leaves b unchanged before the
		// error is raised.
		if (result == null)
		{
			_com_issue_error(-2147024882);
		}
		else
		{
			previous = (_bstr_t.Data_t*) *((int*) b);
			if (previous != null)
			{
				ReleaseData(previous);
				*((int*) b) = 0;
			}
			*((int*) b) = (int) result;
		}
		return (b);
	}
	
	/// <summary>
	/// Counts UTF-16 characters, not bytes. A block with no wide string reports 0.
	/// </summary>
	public static unsafe uint DataLength(_bstr_t.Data_t* b)
	{
		ushort* wideString = (ushort*) *((int*) b);
		uint result;
		if (wideString != null)
		{
			result = SysStringLen(wideString);
		}
		else
		{
			result = 0;
		}
		return result;
	}
	
	/// <summary>
	/// Only the name slot at offset 20004 is set up. The rest of the object is left for other code
	/// to initialise.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CTimedObj* ConstructTimedObj(CTimedObj* b)
	{
		*((int*) ((byte*) b + 20004)) = 0;
		return (b);
	}
	
	/// <summary>
	/// Hands out the name by sharing its block and adding a reference, so the caller must release
	/// result.
	/// </summary>
	public static unsafe _bstr_t* GetTimedObjName(CTimedObj* b, _bstr_t* result)
	{
		int data;
		data = *((int*) ((byte*) b + 20004));
		*((int*) result) = data;
		if (data != 0)
		{
			InterlockedIncrement((int*) (data + 8));
		}
		return result;
	}
	
	/// <summary>
	/// Releases the name and zeroes the slot, so a repeated call is harmless.
	/// </summary>
	public static unsafe void DestroyTimedObj(CTimedObj* b)
	{
		int* name;
		_bstr_t.Data_t* data;
		name = (int*) ((byte*) b + 20004);
		data = (_bstr_t.Data_t*) *name;
		if (data != null)
		{
			ReleaseData(data);
			*name = 0;
		}
	}
	
	/// <summary>
	/// Passes the Timer kept at offset 8 of the profile by value, so RecordElapsedTime sees a
	/// snapshot of it.
	/// </summary>
	public static unsafe void ProfileTimedObj(CProfile* b, CTimedObj* pObj)
	{
		RecordElapsedTime(pObj, *((Timer*) ((byte*) b + 8)));
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool BstrEquals(_bstr_t* b, _bstr_t* str)
	{
		int comparison;
		_bstr_t.Data_t* left;
		_bstr_t.Data_t* right;
		left = (_bstr_t.Data_t*) *((int*) b);
		right = (_bstr_t.Data_t*) *((int*) str);
		// The same block, or two empty wrappers, compare equal without looking at text. An empty
		// wrapper against a block whose wide string is null gives -1 here, so those two are not
		// equal even though both hold no text.
		if (left == right)
		{
			comparison = 0;
		}
		else if (left == null)
		{
			comparison = -1;
		}
		else if (right == null)
		{
			comparison = 1;
		}
		else
		{
			comparison = CompareData(left, right);
		}
		return (comparison == 0);
	}
	
	/// <summary>
	/// Same null ordering as BstrEquals, with empty before non-empty. Only the sign of a
	/// CompareData result is meaningful.
	/// </summary>
	public static unsafe int CompareBstr(_bstr_t* b, _bstr_t* str)
	{
		_bstr_t.Data_t* left;
		_bstr_t.Data_t* right;
		left = (_bstr_t.Data_t*) *((int*) b);
		right = (_bstr_t.Data_t*) *((int*) str);
		if (left == right)
		{
			return 0;
		}
		if (left == null)
		{
			return -1;
		}
		if (right == null)
		{
			return 1;
		}
		return (CompareData(left, right));
	}
	
	/// <summary>
	/// Orders by UTF-16 code unit over the shorter length, then by length. For example, "ab"
	/// against "abc" matches for 2 units and then returns -1 because the left is shorter. A
	/// differing unit returns the raw difference, so callers must test only the sign. Two null
	/// payloads give 0, which makes them equal.
	/// </summary>
	public static unsafe int CompareData(_bstr_t.Data_t* b, _bstr_t.Data_t* str)
	{
		ushort* left = (ushort*) *((int*) b);
		ushort* right = (ushort*) *((int*) str);
		uint leftLength;
		uint rightLength;
		uint count;
		if (left == null)
		{
			return ((right == null) ? 0 : -1);
		}
		if (right == null)
		{
			return 1;
		}
		leftLength = SysStringLen(left);
		rightLength = SysStringLen(right);
		count = leftLength;
		if (leftLength > rightLength)
		{
			count = rightLength;
		}
		// Both pointers advance together, and the loop stops at the first difference or when the
		// shorter length is used up.
		while (count > 0)
		{
			count--;
			ushort leftChar = *left;
			ushort rightChar = *right;
			left++;
			right++;
			if (leftChar != rightChar)
			{
				return (leftChar - rightChar);
			}
		}
		if (leftLength < rightLength)
		{
			return -1;
		}
		if (leftLength != rightLength)
		{
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Multibyte-aware substring search. The result points into _s1, or is null when nothing
	/// matches.
	/// </summary>
	public static unsafe sbyte* _tcsstr(sbyte* _s1, sbyte* _s2)
	{
		return (((sbyte*) _mbsstr(((byte*) _s1), ((byte*) _s2))));
	}
	
	/// <summary>
	/// Multibyte-aware comparison. Only the sign of the result is meaningful.
	/// </summary>
	public static unsafe int _tcscmp(sbyte* _s1, sbyte* _s2)
	{
		return (_mbscmp(((byte*) _s1), ((byte*) _s2)));
	}
	
	public static int SccGetVersion()
	{
		return (65537);
	}
	
	/// <summary>
	/// Exchanges the pointer as a 32-bit integer and returns the previous value in the slot.
	/// </summary>
	public static unsafe void* InterlockedExchangePointer(void** pp, void* pNew)
	{
		return (((void*) InterlockedExchange(((int*) pp), (int) pNew)));
	}
	
	public static uint GetSupportedFlags()
	{
		return (3u);
	}
	
	/// <summary>
	/// Raises the exception with no arguments attached.
	/// </summary>
	public static unsafe void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags)
	{
		RaiseException(dwExceptionCode, dwExceptionFlags, 0, null);
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CAtlException* ConstructAtlException(CAtlException* b, int hr)
	{
		*((int*) b) = hr;
		return (b);
	}
	
	/// <summary>
	/// Returns 0 when initialisation succeeds. If it raises a structured exception, one specific
	/// exception code maps to the same error code this class raises for failed allocation, and any
	/// other code maps to a general failure result.
	/// </summary>
	public static unsafe int InitializeCriticalSectionSafe(CComCriticalSection* b)
	{
		int result;
		result = 0;
		try
		{
			InitializeCriticalSection((_RTL_CRITICAL_SECTION*) b);
		}
		catch
		{
			if (Marshal.GetExceptionCode() != -1073741801)
			{
				result = -2147467259;
			}
			else
			{
				result = -2147024882;
			}
		}
		return result;
	}
	
	public static unsafe int DeleteCriticalSectionSafe(CComCriticalSection* b)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*) b);
		return (0);
	}
	
	/// <summary>
	/// The instance handle is the field at offset 4.
	/// </summary>
	public static unsafe HINSTANCE__* GetModuleInstance(CAtlBaseModule* b)
	{
		return ((HINSTANCE__*) *((int*) ((byte*) b + 4)));
	}
	
	/// <summary>
	/// Copies by byte length, so the copy keeps embedded zeros. An empty source gives an empty
	/// target. AtlThrow runs only when there was text but the copy came back null.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CComBSTR* CopyComBstr(CComBSTR* target, CComBSTR* source)
	{
		ushort* text;
		ushort* copy;
		text = (ushort*) *((int*) source);
		if (text == null)
		{
			copy = null;
		}
		else
		{
			copy = SysAllocStringByteLen((sbyte*) text, SysStringByteLen(text));
		}
		*((int*) target) = (int) copy;
		if ((*((int*) source) != 0) && (copy == null))
		{
			AtlThrow(-2147024882);
		}
		return (target);
	}
	
	/// <summary>
	/// Returns a fresh copy, or null for an empty wrapper. The caller owns the copy and must free
	/// it with SysFreeString.
	/// </summary>
	public static unsafe ushort* CopyComBstrValue(CComBSTR* b)
	{
		ushort* text = (ushort*) *((int*) b);
		if (text == null)
		{
			return null;
		}
		return SysAllocStringByteLen((sbyte*) text, SysStringByteLen(text));
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool IsComBstrEmpty(CComBSTR* b)
	{
		return (*((int*) b) == 0);
	}
	
	/// <summary>
	/// The type tag is zeroed first so that VariantCopy, which clears its destination, does not act
	/// on uninitialised memory. A failure is kept inside the target as type tag 10 with the failing
	/// result at offset 8, rather than being thrown.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CComVariant* CopyComVariant(CComVariant* target, CComVariant* varSrc)
	{
		int hr;
		*((short*) target) = 0;
		hr = VariantCopy(((tagVARIANT*) target), ((tagVARIANT*) varSrc));
		if (hr < 0)
		{
			*((short*) target) = 10;
			*((int*)(((byte*) target) + 8)) = hr;
		}
		return (target);
	}
	
	/// <summary>
	/// Returns VariantCopy's result. Since the destination is cleared first, b must already hold a
	/// valid variant.
	/// </summary>
	public static unsafe int InternalCopyVariant(CComVariant* b, tagVARIANT* pSrc)
	{
		return (VariantCopy(((tagVARIANT*) b), pSrc));
	}
	
	/// <summary>
	/// Same failure handling as CopyComVariant, but without resetting the target's type tag
	/// beforehand, so b must already be a valid variant.
	/// </summary>
	public static unsafe void CopyVariantChecked(CComVariant* b, tagVARIANT* pSrc)
	{
		int hr;
		hr = VariantCopy(((tagVARIANT*) b), pSrc);
		if (hr < 0)
		{
			*((short*) b) = 10;
			*((int*)(((byte*) b) + 8)) = hr;
		}
	}
	
	/// <summary>
	/// Ownership passes to target, and source is zeroed so that only one object holds the handle.
	/// Any handle target held before is overwritten without being closed.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CHandle* MoveHandle(CHandle* target, CHandle* source)
	{
		int handle;
		*((int*) target) = 0;
		handle = *((int*) source);
		*((int*) source) = 0;
		*((int*) target) = handle;
		return (target);
	}
	
	/// <summary>
	/// Overwrites the stored handle without closing the old one, so the caller must detach or close
	/// it first.
	/// </summary>
	public static unsafe void AttachHandle(CHandle* b, void* h)
	{
		*((int*) b) = (int) h;
	}
	
	/// <summary>
	/// Returns the handle and zeroes the slot, leaving closing the handle to the caller.
	/// </summary>
	public static unsafe void* DetachHandle(CHandle* b)
	{
		int handle;
		handle = *((int*) b);
		*((int*) b) = 0;
		return ((void*) handle);
	}
	
	/// <summary>
	/// The array starts at offset 32: its data pointer is freed and nulled, and the two ints after
	/// it are zeroed. That leaves the array empty and reusable.
	/// </summary>
	public static unsafe void ClearWinModuleArray(_ATL_WIN_MODULE70* b)
	{
		byte* array;
		void* data;
		array = ((byte*) b) + 32;
		data = (void*) *((int*) array);
		if (data != null)
		{
			free(data);
			*((int*) array) = 0;
		}
		*((int*)(array + 4)) = 0;
		*((int*)(array + 8)) = 0;
	}
	
	/// <summary>
	/// Same transfer as MoveHandle: source ends at zero and target holds the key.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CRegKey* MoveRegKey(CRegKey* target, CRegKey* source)
	{
		int value;
		*((int*) target) = 0;
		value = *((int*) source);
		*((int*) source) = 0;
		*((int*) target) = value;
		return target;
	}
	
	/// <summary>
	/// Returns the key and zeroes the slot, so the caller becomes responsible for RegCloseKey.
	/// </summary>
	public static unsafe HKEY__* DetachRegKey(CRegKey* b)
	{
		int result;
		result = *((int*) b);
		*((int*) b) = 0;
		return ((HKEY__*)result);
	}
	
	/// <summary>
	/// Overwrites without closing any key already held.
	/// </summary>
	public static unsafe void AttachRegKey(CRegKey* b, HKEY__* hKey)
	{
		*((int*) b) = (int) hKey;
	}
	
	/// <summary>
	/// A null module or a leading field other than 44 is rejected with one error code. Otherwise
	/// the field at offset 28 is zeroed and the critical section at offset 4 is initialised, and
	/// its result becomes this method's result.
	/// </summary>
	public static unsafe int InitializeWinModule(_ATL_WIN_MODULE70* pWinModule)
	{
		if (pWinModule == null)
		{
			return (-2147024809);
		}
		if (*((int*) pWinModule) != 44)
		{
			return (-2147024809);
		}
		*((int*)(((byte*) pWinModule) + 28)) = 0;
		return (InitializeCriticalSectionSafe(((CComCriticalSection*)(((byte*) pWinModule) + 4))));
	}
	
	/// <summary>
	/// Only negative values raise, so zero and positive success codes pass through silently.
	/// </summary>
	public static void CheckHResult(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}
	
	/// <summary>
	/// VariantInit gives VariantCopy a valid empty destination. Unlike CopyComVariant, a failure
	/// here is thrown instead of being stored in the target.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe _variant_t* CopyVariant(_variant_t* target, _variant_t* varSrc)
	{
		int hr;
		VariantInit(((tagVARIANT*) target));
		hr = VariantCopy(((tagVARIANT*) target), ((tagVARIANT*) varSrc));
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return (target);
	}
	
	public static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}
	
	/// <summary>
	/// Uses memmove, so overlapping source and destination ranges copy correctly.
	/// </summary>
	public static unsafe sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (((sbyte*) memmove(_First1, _First2, _Count)));
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std.allocator* CopyAllocator(std.allocator* target, std.allocator* source)
	{
		return target;
	}
	
	/// <summary>
	/// Starts with a null data pointer, a count of zero at offset 4 and a zero third field.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CSimpleArray* ConstructSimpleArray(CSimpleArray* b)
	{
		*((int*) b) = 0;
		*((int*) ((byte*) b + 4)) = 0;
		*((int*) ((byte*) b + 8)) = 0;
		return b;
	}
	
	/// <summary>
	/// Frees the element buffer with free (not delete) and zeroes all three fields, leaving a valid
	/// empty array.
	/// </summary>
	public static unsafe void DestroySimpleArray(CSimpleArray* b)
	{
		void* data;
		data = (void*) *((int*) b);
		if (data != null)
		{
			free(data);
			*((int*) b) = 0;
		}
		*((int*) ((byte*) b + 4)) = 0;
		*((int*) ((byte*) b + 8)) = 0;
	}
	
	public static unsafe int SimpleArrayCount(CSimpleArray* b)
	{
		return (*((int*) ((byte*) b + 4)));
	}
	
	/// <summary>
	/// Same steps as DestroySimpleArray, so the array stays usable after the call.
	/// </summary>
	public static unsafe void RemoveAllSimpleArray(CSimpleArray* b)
	{
		void* data;
		data = (void*) *((int*) b);
		if (data != null)
		{
			free(data);
			*((int*) b) = 0;
		}
		*((int*) ((byte*) b + 4)) = 0;
		*((int*) ((byte*) b + 8)) = 0;
	}
	
	/// <summary>
	/// Elements are two bytes wide: index 3 maps to 6 bytes past the data pointer. An index below 0
	/// or at or above the count raises a native exception instead, and the null return is reached
	/// only if that raise comes back.
	/// </summary>
	public static unsafe ushort* SimpleArrayElement(CSimpleArray* b, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *((int*) ((byte*) b + 4)))
		{
			return ((ushort*) (nIndex * 2 + *((int*) b)));
		}
		RaiseException(3221225612, 1, 0, null);
		return (null);
	}
	
	/// <summary>
	/// The target is first set up as an empty inline string with capacity 15, so AssignString then
	/// copies the whole of _Right (position 0, count npos).
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std.basic_string* CopyString(std.basic_string* target, std.basic_string* _Right)
	{
		*((int*) ((byte*) target + 24)) = 15;
		*((int*) ((byte*) target + 20)) = 0;
		*((sbyte*) ((byte*) target + 4)) = 0;
		AssignString(target, _Right, 0u, uint.MaxValue);
		return (target);
	}
	
	/// <summary>
	/// A capacity of 16 or more at offset 24 means offset 4 holds a heap pointer; anything smaller
	/// means the characters sit inline at offset 4. For example, capacity 15 reads inline and
	/// capacity 31 follows the pointer.
	/// </summary>
	public static unsafe sbyte* StringPointer(std.basic_string* b)
	{
		sbyte* pointer;
		if ((16u) <= (uint) *((int*) ((byte*) b + 24)))
		{
			pointer = (sbyte*) *((int*) ((byte*) b + 4));
		}
		else
		{
			pointer = (sbyte*) ((byte*) b + 4);
		}
		return pointer;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std._String_val* ConstructStringValue(std._String_val* b, std.char_allocator* _Al)
	{
		return b;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe std.char_allocator* CopyCharAllocator(std.char_allocator* target, std.char_allocator* source)
	{
		return target;
	}
	
	/// <summary>
	/// The length lives at offset 20, separate from the capacity at 24.
	/// </summary>
	public static unsafe uint StringSize(std.basic_string* b)
	{
		return ((uint) *((int*) ((byte*) b + 20)));
	}
	
	/// <summary>
	/// Same inline-or-heap choice as StringPointer, driven by the capacity at offset 24.
	/// </summary>
	public static unsafe sbyte* StringData(std.basic_string* b)
	{
		sbyte* pointer;
		if ((16u) <= (uint) *((int*) ((byte*) b + 24)))
		{
			pointer = (sbyte*) *((int*) ((byte*) b + 4));
		}
		else
		{
			pointer = (sbyte*) ((byte*) b + 4);
		}
		return pointer;
	}
	
	/// <summary>
	/// Deletes the buffer whatever count is.
	/// </summary>
	public static unsafe void DeallocateChars(std.char_allocator* b, sbyte* _Ptr, uint count)
	{
		delete(_Ptr);
	}
	
	public static unsafe uint StringMaxSize(std.basic_string* b)
	{
		return (4294967294u);
	}
	
	/// <summary>
	/// _Count is passed straight through as a byte count, so each character takes one byte.
	/// </summary>
	public static unsafe sbyte* AllocateChars(std.char_allocator* b, uint _Count)
	{
		return (((sbyte*) @new(_Count)));
	}
	
	public static unsafe uint AllocatorMaxSize(std.char_allocator* b)
	{
		return (uint.MaxValue);
	}
	
	public static unsafe sbyte* AllocateCharBuffer(uint _Count, sbyte* hint)
	{
		return ((sbyte*) @new(_Count));
	}
	
	/// <summary>
	/// Creates an unnamed or named manual-reset event that starts unsignalled. If creation fails,
	/// the slot holds null, which the other event helpers check for.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe CManualResetEvent* ConstructManualResetEvent(CManualResetEvent* b, sbyte* name)
	{
		*((int*) b) = (int) CreateEventA(null, 1, 0, name);
		return b;
	}
	
	/// <summary>
	/// Closes the handle if there is one and always zeroes the slot, so a second call does nothing.
	/// </summary>
	public static unsafe void DestroyManualResetEvent(CManualResetEvent* b)
	{
		void* handle;
		handle = (void*) *((int*) b);
		if (handle != null)
		{
			CloseHandle(handle);
		}
		*((int*) b) = 0;
	}
	
	/// <summary>
	/// Leaves an object with no handle unchanged.
	/// </summary>
	public static unsafe void ResetManualResetEvent(CManualResetEvent* b)
	{
		void* handle;
		handle = (void*) *((int*) b);
		if (handle != null)
		{
			ResetEvent(handle);
		}
	}
	
	/// <summary>
	/// Returns the raw handle without transferring ownership. The object still closes it in
	/// DestroyManualResetEvent.
	/// </summary>
	public static unsafe void* GetEventHandle(CManualResetEvent* b)
	{
		return (((void*) *((int*) b)));
	}
	
	/// <summary>
	/// The timer uses the performance counter when UsePerformanceCounter is set and falls back to
	/// GetTickCount otherwise. Readings taken under different settings use different units, so they
	/// should not be compared.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public static unsafe Timer* ConstructTimer(Timer* b)
	{
		if (UsePerformanceCounter)
		{
			QueryPerformanceCounter(((_LARGE_INTEGER*) b));
		}
		else
		{
			*((int*) b) = ((int) GetTickCount());
		}
		return b;
	}
}
