using System;
using System.Runtime.InteropServices;
using Rational.Test.Ft.Cm;

internal partial class Module {
	/// <summary>
	/// Set when the timer reads the performance counter instead of the tick count.
	/// </summary>
	public static bool UsePerformanceCounter;
	
	/// <summary>
	/// Set by IgnoreSCCCalls.
	/// </summary>
	public static bool SccCallsIgnored;
	
	/// <summary>
	/// Constructs the aggregate. Its CSccClearCase part sits at offset 0, and offset 4 holds the
	/// handle of the preferences manager.
	/// </summary>
	public static unsafe CSccAggregate* ConstructAggregate(CSccAggregate* aggregate)
	{
		PreferencesHandle* preferences = (PreferencesHandle*) ((byte*) aggregate + 4);
		ConstructPreferencesHandle(preferences);
		AssignPreferencesHandle(preferences, ClearCasePreferencesMgr.GetInstance());
		return (aggregate);
	}
	
	/// <summary>
	/// The check-in run behind both add and check-in: a file that is not yet an element is added
	/// and checked in, a checked-out one is checked in.
	/// </summary>
	public static unsafe int RunCheckin(CSccClearCase* self, HWND__* hWnd, int nFiles, sbyte** lpFileNames, sbyte* lpComment, int dwFlags, void* pvOptions)
	{
		return (RunOperation(self, hWnd, nFiles, lpFileNames, lpComment, dwFlags, pvOptions, CMOperation.Checkin));
	}
	
	/// <summary>
	/// Opens the key, creating it when asked, sets the value and closes the key. True only when
	/// all of that succeeded. 131078 is KEY_WRITE.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool SetRegistryValue(HKEY__* parentKey, sbyte* keyName, sbyte* valueName, uint type, byte* data, uint size, [MarshalAs(UnmanagedType.U1)] bool createIfNotThere)
	{
		HKEY__* key;
		uint disposition;
		int status;
		if (createIfNotThere)
		{
			status = RegCreateKeyExA(parentKey, keyName, 0u, null, 0u, 131078u, null, &key, &disposition);
		}
		else
		{
			status = RegOpenKeyExA(parentKey, keyName, 0u, 131078u, &key);
		}
		if (status != 0)
		{
			return false;
		}
		bool written = (RegSetValueExA(key, valueName, 0u, type, data, size) == 0);
		return ((RegCloseKey(key) == 0) && written);
	}
	
	/// <summary>
	/// CSccOriginal's destructor: the object owns nothing that needs releasing.
	/// </summary>
	public static unsafe void DestroySccOriginal(CSccOriginal* b)
	{
	}
	
	/// <summary>
	/// Message's destructor releases the text at offset 4.
	/// </summary>
	public static unsafe void DestroyMessage(Message* message)
	{
		DestroyBstr((_bstr_t*) ((byte*) message + 4));
	}
	
	public static void AtlThrow(int hr)
	{
		Marshal.ThrowExceptionForHR(hr);
	}
	
	/// <summary>
	/// Builds in data the payload of b's text followed by s's, with one reference and no narrow
	/// copy yet. A null side counts as empty.
	/// </summary>
	public static unsafe _bstr_t.Data_t* ConstructData(_bstr_t.Data_t* data, _bstr_t* b, _bstr_t* s)
	{
		_bstr_t.Data_t* left = (_bstr_t.Data_t*) *((int*) b);
		_bstr_t.Data_t* right = (_bstr_t.Data_t*) *((int*) s);
		uint leftLength = (left != null) ? DataLength(left) : 0u;
		uint rightLength = (right != null) ? DataLength(right) : 0u;
		ushort* text = SysAllocStringByteLen(null, (leftLength + rightLength) * 2);
		*((int*) ((byte*) data + 4)) = 0;
		*((int*) ((byte*) data + 8)) = 1;
		*((int*) data) = (int) text;
		if (text == null)
		{
			_com_issue_error(-2147024882);
		}
		if (leftLength != 0)
		{
			memmove(text, (void*) *((int*) left), leftLength * 2);
		}
		if (rightLength != 0)
		{
			memmove(text + leftLength, (void*) *((int*) right), rightLength * 2);
		}
		return (data);
	}
	
	/// <summary>
	/// Erases every node after the head (next at 0, prev at 4, the string at 8), leaving the head
	/// pointing at itself and the size at offset 8 zero.
	/// </summary>
	public static unsafe void ClearList(std.list* list)
	{
		int head = *((int*) ((byte*) list + 4));
		int node = *((int*) head);
		while (node != head)
		{
			int next = *((int*) node);
			DeleteNode((std._List_nod._Node*) node, 1u);
			node = next;
		}
		*((int*) head) = head;
		*((int*) (head + 4)) = head;
		*((int*) ((byte*) list + 8)) = 0;
	}
	
	/// <summary>
	/// Records the time elapsed since start, in the timer's unit, as the next of the 5000 samples
	/// from offset 4; the count is at offset 0.
	/// </summary>
	public static unsafe void RecordElapsedTime(CTimedObj* obj, Timer start)
	{
		Timer now;
		uint elapsed;
		int* count = (int*) obj;
		ConstructTimer(&now);
		if (UsePerformanceCounter)
		{
			elapsed = (uint) (*((long*) &now) - *((long*) &start));
		}
		else
		{
			elapsed = (uint) (*((int*) &now) - *((int*) &start));
		}
		if (*count < 5000)
		{
			*((uint*) ((byte*) obj + 4) + *count) = elapsed;
			(*count)++;
		}
	}
	
	/// <summary>
	/// Assigns up to count characters of right from pos: inline below 16 characters, otherwise on
	/// the heap, with the size at offset 20 and the capacity at 24.
	/// </summary>
	public static unsafe std.basic_string* AssignString(std.basic_string* target, std.basic_string* right, uint pos, uint count)
	{
		uint size = StringSize(right);
		if (pos > size)
		{
			throw new ArgumentOutOfRangeException("pos");
		}
		if (count > size - pos)
		{
			count = size - pos;
		}
		sbyte* source = StringData(right) + pos;
		uint capacity = (uint) *((int*) ((byte*) target + 24));
		sbyte* heap = (capacity >= 16u) ? (sbyte*) *((int*) ((byte*) target + 4)) : null;
		sbyte* buffer;
		if (count < 16u)
		{
			buffer = (sbyte*) ((byte*) target + 4);
			MoveChars(buffer, source, count);
			if (heap != null)
			{
				DeallocateChars((std.char_allocator*) target, heap, capacity + 1);
				*((int*) ((byte*) target + 24)) = 15;
			}
		}
		else if (heap != null && count <= capacity)
		{
			buffer = heap;
			MoveChars(buffer, source, count);
		}
		else
		{
			buffer = AllocateChars((std.char_allocator*) target, count + 1);
			MoveChars(buffer, source, count);
			if (heap != null)
			{
				DeallocateChars((std.char_allocator*) target, heap, capacity + 1);
			}
			*((int*) ((byte*) target + 4)) = (int) buffer;
			*((int*) ((byte*) target + 24)) = (int) count;
		}
		*((int*) ((byte*) target + 20)) = (int) count;
		buffer[count] = 0;
		return (target);
	}
}
