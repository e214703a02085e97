/*
 * Binds a native disc-authoring library and the C runtime through P/Invoke, and rebuilds in unsafe
 * C# the memory layouts and helper routines that managed code shares with the native side. These
 * include strings with a cached header, engine object wrappers, a vector of 68-byte elements, an
 * array of 8-byte shared pointers, a red-black tree map keyed by wide strings, and GCHandle slots
 * that hold callbacks. Every helper reads and writes fields at fixed byte offsets and stores
 * pointers as 32-bit ints, so any layout change on the native side must be matched in each offset
 * here. Most Init and Release helpers forward through base-type casts until they reach
 * ZeroObjectFields or AS_Object_Release. Failed bounds and iterator checks end the process through
 * libc abort, while nonzero engine result codes become AuthorScriptException, which
 * ToManagedException maps to the managed error types.
 */
using System;
using System.Drawing;

internal partial class Module1
{
	/// <summary>
	/// With ThisCall the first pointer is passed as the native object the call acts on, here the
	/// string being built, and p1 is the source. The same holds for every ThisCall import in this
	/// file. This entry point is bound twice more below with other parameter lists, and the
	/// caller's argument list picks the binding.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.@string* ConstructString(StdLib.@string* p0, StdLib.@string* p1);

	/// <summary>
	/// Tears the string object down in place. ReleaseNativeString uses it on the string embedded at
	/// +12, and the enclosing block stays with its owner.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="DestroyString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyString(StdLib.@string* p0);

	/// <summary>
	/// Returns a pointer into the native string's own buffer. UpdateNativeStringHeader caches this
	/// pointer, so the cached copy must be refreshed after any change to the string.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="GetStringChars", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* GetStringChars(StdLib.@string* p0);

	[System.Runtime.InteropServices.DllImport("libc", EntryPoint="malloc", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	[System.Runtime.InteropServices.DllImport("libc", EntryPoint="free", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	/// <summary>
	/// Copy-constructs a native exception object into p0 from p1. A second overload taking only p0,
	/// and a third taking a message pointer, bind the same entry point below.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructException", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.exception* ConstructException(StdLib.exception* p0, StdLib.exception* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="DestroyException", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyException(StdLib.exception* p0);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AssignNativeCopySource", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.NativeCopySource* AssignNativeCopySource(StdLib.NativeCopySource* p0, StdLib.NativeCopySource* p1);

	/// <summary>
	/// Returns the message buffer of a native exception. The pointer stays valid only while that
	/// exception object lives.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="GetExceptionWhat", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* GetExceptionWhat(StdLib.exception* p0);

	/// <summary>
	/// Returns an int status. ThrowIfAuthorError below treats any nonzero status as failure, so
	/// results of these engine calls can be passed straight to it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_SelectDevice", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_SelectDevice(uint p0, AS_Device* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_QueryDevice", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_QueryDevice(uint p0, AS_Device* p1);

	/// <summary>
	/// Length without the terminator. UpdateNativeStringHeader adds one to it before storing it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="GetStringLength", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint GetStringLength(StdLib.@string* p0);

	/// <summary>
	/// Second binding of ConstructString, with a count and a single character. The native side
	/// decides what this argument list builds.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.@string* ConstructString(StdLib.@string* p0, uint p1, sbyte p2);

	/// <summary>
	/// Replaces the contents of p0 with those of p1. AssignNativeString calls
	/// UpdateNativeStringHeader right after it, because the cached header would otherwise keep the
	/// old length and pointer.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AssignString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.@string* AssignString(StdLib.@string* p0, StdLib.@string* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_GetDeviceCount", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_GetDeviceCount(uint* p0);

	/// <summary>
	/// Third binding of ConstructString, from a terminated narrow character buffer.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.@string* ConstructString(StdLib.@string* p0, sbyte* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_Quit", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern int AS_HDMV_Quit();

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_SetMessageLanguage", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern int AS_HDMV_SetMessageLanguage(AS_Message.Language p0);

	/// <summary>
	/// Takes the engine's own string type, not the native string objects handled by the ThisCall
	/// helpers above.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_Init", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_Init(AS_String* p0);

	/// <summary>
	/// Searches p0 for the terminated text p1, starting at position p2, and returns a position as
	/// uint.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="FindInString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint FindInString(StdLib.@string* p0, sbyte* p1, uint p2);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_GetErrorNote", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_GetErrorNote(AS_String* p0);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_GetErrorMessage", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_GetErrorMessage(AS_String* p0);

	/// <summary>
	/// Builds a wide string from a terminated UTF-16 buffer. The pointers made by AllocWideString
	/// are buffers of this kind.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructWideString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.wstring* ConstructWideString(StdLib.wstring* p0, char* p1);

	/// <summary>
	/// ReleaseNativeWideString calls this on the wide string embedded at +12 of its wrapper.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="DestroyWideString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyWideString(StdLib.wstring* p0);

	/// <summary>
	/// Length without the terminator. UpdateNativeWideStringHeader stores it plus one.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="GetWideStringLength", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint GetWideStringLength(StdLib.wstring* p0);

	/// <summary>
	/// AssignWideChars calls this and then refreshes the wrapper's cached header.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AssignWideString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.wstring* AssignWideString(StdLib.wstring* p0, char* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="GetWideStringChars", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* GetWideStringChars(StdLib.wstring* p0);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructWideString", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.wstring* ConstructWideString(StdLib.wstring* p0, StdLib.wstring* p1);

	/// <summary>
	/// Cdecl rather than ThisCall, because it compares two strings as a free function. The U1
	/// attribute reads the result as a one-byte bool. CompareKeys uses it as the map's ordering, so
	/// map keys sort by whatever this function considers less.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="WideStringLess", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool WideStringLess(StdLib.wstring* p0, StdLib.wstring* p1);

	/// <summary>
	/// p1 is a project ID block. ClearProjectId zeroes such a block byte by byte.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_CreateProject", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_CreateProject(AS_String* p0, AS_HDMV_Project.ID* p1, AS_HDMV_Project* p2);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_CreateProjectAVCHD", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_CreateProjectAVCHD(AS_String* p0, AS_HDMV_Project* p1);

	/// <summary>
	/// Bound to libc abort. Each failed bounds or iterator check in this file ends the process here
	/// instead of raising a managed exception, so no catch block ever sees these failures.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("libc", EntryPoint="abort", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructException", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.exception* ConstructException(StdLib.exception* p0);

	/// <summary>
	/// memset, strlen and memcpy take uint sizes here, so lengths are limited to 32 bits.
	/// CopyCommandString is their user in this file.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("libc", EntryPoint="memset", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* memset(void* p0, int p1, uint p2);

	[System.Runtime.InteropServices.DllImport("libc", EntryPoint="strlen", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint strlen(sbyte* p0);

	[System.Runtime.InteropServices.DllImport("libc", EntryPoint="memcpy", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* memcpy(void* p0, void* p1, uint p2);

	/// <summary>
	/// Builds an exception from a pointer to a message pointer, the third binding of this entry
	/// point.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="ConstructException", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe StdLib.exception* ConstructException(StdLib.exception* p0, sbyte** p1);

	/// <summary>
	/// Returns self without copying anything. Assigning one container base to another therefore
	/// leaves each container's identity word unchanged, which keeps existing iterators tied to
	/// their own container.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe StdLib._Container_base_aux* AssignContainerBase(StdLib._Container_base_aux* self, StdLib._Container_base_aux* other)
	{
		return self;
	}

	/// <summary>
	/// The message text of this error object lives in a native string embedded at +12. The returned
	/// pointer goes into that string's buffer and is valid only while the error object lives.
	/// </summary>
	internal static unsafe sbyte* GetLogicErrorWhat(StdLib.logic_error* self)
	{
		sbyte* result = GetStringChars((StdLib.@string*)((byte*)self + 12));
		return result;
	}

	/// <summary>
	/// Same +12 layout and lifetime rule as GetLogicErrorWhat.
	/// </summary>
	internal static unsafe sbyte* GetRuntimeErrorWhat(StdLib.runtime_error* self)
	{
		sbyte* result = GetStringChars((StdLib.@string*)((byte*)self + 12));
		return result;
	}

	/// <summary>
	/// Assignment that copies nothing and returns self.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe StdLib.NativeCopyTarget* AssignLocaleRef(StdLib.NativeCopyTarget* self, StdLib.NativeCopyTarget* other)
	{
		return self;
	}

	/// <summary>
	/// Clears the two 32-bit words at +0 and +4 of an engine object wrapper. The Get...Impl helpers
	/// read the implementation pointer from +0, so a freshly zeroed wrapper reports a null
	/// implementation until the engine fills it.
	/// </summary>
	internal static unsafe AS_Object* ZeroObjectFields(AS_Object* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Most typed Release helpers in this file cast down to a base and forward until they land
	/// here.
	/// </summary>
	internal static unsafe void ReleaseObject(AS_Object* self)
	{
		AS_Object_Release(self);
	}

	/// <summary>
	/// Like every Get...Impl helper below, this reads the implementation pointer stored in the
	/// wrapper's first word.
	/// </summary>
	internal static unsafe AS_Device.Impl* GetDeviceImpl(AS_Device* self)
	{
		AS_Device.Impl* result = *(AS_Device.Impl**)self;
		return result;
	}

	/// <summary>
	/// The writer's device starts with an AS_Device, so the same address is initialized as one.
	/// InitDevice zeroes its two leading words.
	/// </summary>
	internal static unsafe Authoring.BDWriter.Device* InitBdWriterDevice(Authoring.BDWriter.Device* self)
	{
		InitDevice((AS_Device*)self);
		return self;
	}

	internal static unsafe AS_Device* InitDevice(AS_Device* self)
	{
		ZeroObjectFields((AS_Object*)self);
		return self;
	}

	internal static unsafe void ReleaseDevice(AS_Device* self)
	{
		ReleaseObject((AS_Object*)self);
	}

	/// <summary>
	/// Plain reinterpretation of the address: the writer device and its AS_Device share the same
	/// start.
	/// </summary>
	internal static unsafe AS_Device* CastToAsDevice(Authoring.BDWriter.Device* self)
	{
		AS_Device* result = (AS_Device*)self;
		return result;
	}

	/// <summary>
	/// Copies through AssignDevice, so the engine-side AS_Object_Assign does the work.
	/// </summary>
	internal static unsafe void CopyDeviceFrom(Authoring.BDWriter.Device* self, Authoring.BDWriter.Device* another)
	{
		AssignDevice((AS_Device*)self, (AS_Device*)another);
	}

	/// <summary>
	/// Goes through AS_Object_Assign, while CloneDevice below goes through AS_Object_Copy. Each
	/// wrapper keeps its own native call.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe AS_Device* AssignDevice(AS_Device* self, AS_Device* other)
	{
		AS_Object_Assign((AS_Object*)self, (AS_Object*)other);
		return self;
	}

	/// <summary>
	/// Uses AS_Object_Copy on the wrapper and returns the destination.
	/// </summary>
	internal static unsafe AS_Device* CloneDevice(AS_Device* self, AS_Device* other)
	{
		AS_Object_Copy((AS_Object*)self, (AS_Object*)other);
		AS_Device* result = self;
		return result;
	}

	/// <summary>
	/// Destroys only the embedded string at +12. The 12-byte header in front of it is left as it
	/// was.
	/// </summary>
	internal static unsafe void ReleaseNativeString(NativeString* self)
	{
		DestroyString((StdLib.@string*)((byte*)self + 12));
	}

	/// <summary>
	/// The BD target accepts media types 0 through 2 inclusive. The DVD target accepts only 0, 9,
	/// 10, 11, 12 and 16, and any other target returns false. Example: type 9 passes for DVD but
	/// fails for BD because 9 is above 2, and type 0 is the only value both targets accept.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsBdTargetCompatible(AS_Device.Media.Type type, Authoring.BDWriter.Target target)
	{
		switch (target)
		{
			case Authoring.BDWriter.Target.ENT_TARGET_BD:
				return (int)type >= 0 && (int)type <= 2;
			case Authoring.BDWriter.Target.ENT_TARGET_DVD:
				switch ((int)type)
				{
					case 0:
					case 9:
					case 10:
					case 11:
					case 12:
					case 16:
						return true;
					default:
						return false;
				}
			default:
				return false;
		}
	}

	/// <summary>
	/// Releases the device in place, and when bit 0 of flags is set also frees its memory through
	/// libc free. The pointer is returned either way, so with bit 0 set the returned value no
	/// longer points to live memory. ResetSmartPointer passes 1.
	/// </summary>
	internal static unsafe void* DeleteDevice(Authoring.BDWriter.Device* self, uint flags)
	{
		ReleaseBdWriterDevice(self);

		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}

		void* result = (void*)self;
		return result;
	}

	/// <summary>
	/// Copies the string at +12 and then rebuilds the header, so the cached length and character
	/// pointer describe the new contents rather than the old.
	/// </summary>
	internal static unsafe NativeString* AssignNativeString(NativeString* self, NativeString* @string)
	{
		AssignString((StdLib.@string*)((byte*)self + 12), (StdLib.@string*)((byte*)@string + 12));
		UpdateNativeStringHeader(self);
		NativeString* result = self;
		return result;
	}

	/// <summary>
	/// Reads the buffer straight from the embedded string, not from the cached pointer at +8, so it
	/// stays correct even when the header is out of date.
	/// </summary>
	internal static unsafe sbyte* GetNativeStringChars(NativeString* self)
	{
		sbyte* result = GetStringChars((StdLib.@string*)((byte*)self + 12));
		return result;
	}

	/// <summary>
	/// The holder takes ownership of _Ptr: a later ResetSmartPointer deletes and frees it unless
	/// ReleaseOwnership has cleared the slot first.
	/// </summary>
	internal static unsafe StdLib.DeviceAutoPtr* InitSmartPointer(StdLib.DeviceAutoPtr* self, Authoring.BDWriter.Device* _Ptr)
	{
		*(Authoring.BDWriter.Device**)self = _Ptr;
		return self;
	}

	/// <summary>
	/// Deletes the owned device with flags 1, so its memory is freed as well. The stored pointer is
	/// left as it was, so the holder must not be reset or read again after this call.
	/// </summary>
	internal static unsafe void ResetSmartPointer(StdLib.DeviceAutoPtr* self)
	{
		Authoring.BDWriter.Device* device = *(Authoring.BDWriter.Device**)self;

		if (device != null)
		{
			DeleteDevice(device, 1u);
		}
	}

	internal static unsafe Authoring.BDWriter.Device* GetPointee(StdLib.DeviceAutoPtr* self)
	{
		Authoring.BDWriter.Device* result = PeekPointer(self);
		return result;
	}

	/// <summary>
	/// Hands the device to the caller and nulls the slot, so a later ResetSmartPointer finds null
	/// and deletes nothing. The caller then owns the device.
	/// </summary>
	internal static unsafe Authoring.BDWriter.Device* ReleaseOwnership(StdLib.DeviceAutoPtr* self)
	{
		Authoring.BDWriter.Device* result = *(Authoring.BDWriter.Device**)self;
		*(Authoring.BDWriter.Device**)self = null;
		return result;
	}

	/// <summary>
	/// Rebuilds the 12-byte header in front of the embedded string: tag 1 at +0, length plus one at
	/// +4 to count the terminator, and the character pointer at +8. Example: after assigning "abc",
	/// +4 holds 4. The header is a snapshot, so each change to the string at +12 has to be followed
	/// by this call, as AssignNativeString does.
	/// </summary>
	internal static unsafe void UpdateNativeStringHeader(NativeString* self)
	{
		*(int*)self = 1;
		*(int*)((byte*)self + 4) = (int)GetStringLength((StdLib.@string*)((byte*)self + 12)) + 1;
		*(sbyte**)((byte*)self + 8) = GetStringChars((StdLib.@string*)((byte*)self + 12));
	}

	/// <summary>
	/// Reads the owned pointer without changing ownership. GetPointee goes through here.
	/// </summary>
	internal static unsafe Authoring.BDWriter.Device* PeekPointer(StdLib.DeviceAutoPtr* self)
	{
		Authoring.BDWriter.Device* result = *(Authoring.BDWriter.Device**)self;
		return result;
	}

	/// <summary>
	/// Copies str into unmanaged memory with Marshal.StringToHGlobalAnsi and keeps the pointer at
	/// +0. The block stays allocated until FreeAnsiString, and GetAnsiChars returns this same
	/// pointer, so its result becomes invalid once that free happens.
	/// </summary>
	internal static unsafe Authoring.NativeStringA* AllocAnsiString(Authoring.NativeStringA* self, string str)
	{
		System.IntPtr handle = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(str);
		*(void**)self = handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Frees the block but leaves the pointer at +0 in place, so this must run exactly once and
	/// GetAnsiChars must not be called afterwards. FreeMessageHandle, by contrast, nulls its slot.
	/// </summary>
	internal static unsafe void FreeAnsiString(Authoring.NativeStringA* self)
	{
		System.IntPtr handle = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);
	}

	internal static unsafe sbyte* GetAnsiChars(Authoring.NativeStringA* self)
	{
		sbyte* result = *(sbyte**)self;
		return result;
	}

	/// <summary>
	/// Reads the implementation pointer from the first word, the same slot that ZeroObjectFields
	/// clears.
	/// </summary>
	internal static unsafe AS_Object.Impl* GetAsObjectImpl(AS_Object* self)
	{
		AS_Object.Impl* result = *(AS_Object.Impl**)self;
		return result;
	}

	/// <summary>
	/// Zero returns silently, and any other code, negative ones included, throws. The null object
	/// argument ties the exception to no engine object.
	/// </summary>
	internal static unsafe void ThrowIfAuthorError(int error)
	{
		if (0 != error)
		{
			throw new Authoring.BDWriter.AuthorScriptException(error, (AS_Object*)null);
		}
	}

	/// <summary>
	/// Same as ThrowIfAuthorError, for a call on an engine object; the message is still the engine's
	/// last error, and the exception keeps no reference to the object.
	/// </summary>
	internal static unsafe void ThrowIfAuthorObjectError(int error, AS_Object* obj)
	{
		if (0 != error)
		{
			throw new Authoring.BDWriter.AuthorScriptException(error, obj);
		}
	}

	/// <summary>
	/// Gives the address of the embedded string at +12 itself, so the native string calls can work
	/// on it directly.
	/// </summary>
	internal static unsafe StdLib.@string* GetStdStringRef(NativeString* self)
	{
		StdLib.@string* result = (StdLib.@string*)((byte*)self + 12);
		return result;
	}

	/// <summary>
	/// Only the position and the overlay image carry over. Every other field of the writer button
	/// keeps its default value.
	/// </summary>
	internal static Authoring.BDWriter.Writer.Button ToWriterButton(Authoring.DiscCreator.MenuTemplate.Button button)
	{
		Point position;
		Authoring.BDWriter.Writer.Button result;
		result = default(Authoring.BDWriter.Writer.Button);
		position = button.Position;
		result.Position = position;
		result.Overlay = button.OverlayImage;
		return result;
	}

	/// <summary>
	/// index is stored as movieIndex with no range check here, so it must already match a movie
	/// known to the writer.
	/// </summary>
	internal static Authoring.BDWriter.Writer.ChapterButton ToChapterButton(Authoring.DiscCreator.MenuTemplate.Button button, int index)
	{
		Authoring.BDWriter.Writer.Button writerButton;
		Authoring.BDWriter.Writer.ChapterButton result;
		result = default(Authoring.BDWriter.Writer.ChapterButton);
		writerButton = ToWriterButton(button);
		result.button = writerButton;
		result.movieIndex = index;
		return result;
	}

	/// <summary>
	/// The hardware check comes first, so an error flagged as both hardware and stream becomes
	/// HardwareError. An error flagged as neither is wrapped in ProxyException. Each branch passes
	/// e along, so the engine error stays reachable from the managed one.
	/// </summary>
	internal static System.Exception ToManagedException(Authoring.BDWriter.AuthorScriptException e)
	{
		System.Exception result;

		if (e.IsHardwareError)
		{
			result = new Authoring.DiscCreator.HardwareError(e.Message, e);
		}
		else if (e.IsStreamError)
		{
			result = new Authoring.DiscCreator.InvalidStreamError(e.Message, e);
		}
		else
		{
			result = new Authoring.BDWriter.ProxyException(e);
		}

		return result;
	}

	/// <summary>
	/// Placement form: it returns _Where unchanged and allocates nothing, whatever the size.
	/// ConstructNodePtr uses it to write a value into a slot that already exists. The matching
	/// two-argument delete below does nothing.
	/// </summary>
	internal static unsafe void* @new(uint __unnamed000, void* _Where)
	{
		void* result = _Where;
		return result;
	}

	internal static unsafe void delete(void* self, void* other)
	{
	}

	/// <summary>
	/// The helper block records its container's address in its first word, and GetAuxContContainer
	/// reads it back.
	/// </summary>
	internal static unsafe StdLib._Aux_cont* InitAuxCont(StdLib._Aux_cont* self, StdLib._Container_base_aux* _Pcont)
	{
		*(StdLib._Container_base_aux**)self = _Pcont;
		return self;
	}

	internal static unsafe StdLib._Container_base_aux* GetAuxContContainer(StdLib._Aux_cont* self)
	{
		StdLib._Container_base_aux* result = *(StdLib._Container_base_aux**)self;
		return result;
	}

	internal static unsafe StdLib._Container_base_aux* ContainerBaseIdentity(StdLib._Container_base_aux* self)
	{
		return self;
	}

	internal static unsafe void DestroyContainerBase(StdLib._Container_base_aux* self)
	{
	}

	/// <summary>
	/// A zero in the first word marks the iterator as tied to no container, so IteratorIsValid
	/// rejects it until SetIteratorContainer runs.
	/// </summary>
	internal static unsafe StdLib._Iterator_base_aux* InitIteratorBase(StdLib._Iterator_base_aux* self)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Copies the container's first 32-bit word into the iterator, not the container's address.
	/// IteratorEquals compares these words to decide whether two iterators share a container, and a
	/// container whose first word is zero yields iterators that IteratorIsValid rejects.
	/// </summary>
	internal static unsafe void SetIteratorContainer(StdLib._Iterator_base_aux* self, StdLib._Container_base_aux* _Pcont)
	{
		*(int*)self = *(int*)_Pcont;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IteratorEquals(StdLib._Iterator_base_aux* self, StdLib._Iterator_base_aux* _Other)
	{
		// This compares container identity only, not position. The position checks compare the
		// pointer at +4.
		return *(int*)self == *(int*)_Other;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IteratorIsValid(StdLib._Iterator_base_aux* self)
	{
		return *(int*)self != 0;
	}

	/// <summary>
	/// Stores x at +0 and y at +4 as 32-bit ints.
	/// </summary>
	internal static unsafe AS_Point* InitPoint(AS_Point* self, int _x, int _y)
	{
		*(int*)self = _x;
		*(int*)((byte*)self + 4) = _y;
		return self;
	}

	/// <summary>
	/// UTF-16 twin of AllocAnsiString, using Marshal.StringToHGlobalUni. The same free-once rule
	/// applies through FreeWideString.
	/// </summary>
	internal static unsafe Authoring.NativeStringW* AllocWideString(Authoring.NativeStringW* self, string str)
	{
		System.IntPtr handle = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(str);
		*(void**)self = handle.ToPointer();
		return self;
	}

	/// <summary>
	/// Like FreeAnsiString, it leaves the freed pointer in the slot.
	/// </summary>
	internal static unsafe void FreeWideString(Authoring.NativeStringW* self)
	{
		System.IntPtr handle = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);
	}

	internal static unsafe char* GetWideChars(Authoring.NativeStringW* self)
	{
		char* result = *(char**)self;
		return result;
	}

	/// <summary>
	/// Reports no deleter for any type query, so callers always receive null.
	/// </summary>
	internal static unsafe void* RefCountNoDelete(StdLib.tr1._Ref_count_base* self, type_info* info)
	{
		return null;
	}

	/// <summary>
	/// The reference-count block keeps the owned object's pointer at +4. ReleaseRefCountedMenu
	/// reads it from there to destroy the menu.
	/// </summary>
	internal static unsafe void* GetRefCountPointer(StdLib.tr1._Ref_count_base* self)
	{
		void* result = *(void**)((byte*)self + 4);
		return result;
	}

	internal static unsafe void NoOpRelease(void* self, void* other)
	{
	}

	internal static unsafe AS_Object1.Impl* GetAsObject1Impl(AS_Object1* self)
	{
		AS_Object1.Impl* result = *(AS_Object1.Impl**)self;
		return result;
	}

	internal static unsafe void ReleaseAsObject1(AS_Object1* self)
	{
		ReleaseObject((AS_Object*)self);
	}

	internal static unsafe AS_HDMV_Clip.Impl* GetClipImpl(AS_HDMV_Clip* self)
	{
		AS_HDMV_Clip.Impl* result = *(AS_HDMV_Clip.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_Stream.Impl* GetStreamImpl(AS_HDMV_Stream* self)
	{
		AS_HDMV_Stream.Impl* result = *(AS_HDMV_Stream.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_UOMask.Impl* GetUOMaskImpl(AS_HDMV_UOMask* self)
	{
		AS_HDMV_UOMask.Impl* result = *(AS_HDMV_UOMask.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_PlayList.Impl* GetPlayListImpl(AS_HDMV_PlayList* self)
	{
		AS_HDMV_PlayList.Impl* result = *(AS_HDMV_PlayList.Impl**)self;
		return result;
	}

	/// <summary>
	/// Zeroes 20 bytes in two runs, 4 bytes at +0 and 16 bytes at +4, so the ID block must be at
	/// least 20 bytes long.
	/// </summary>
	internal static unsafe AS_HDMV_Project.ID* ClearProjectId(AS_HDMV_Project.ID* self)
	{
		for (uint index = 0u; index < 4u; index++)
		{
			*((sbyte*)self + (int)index) = 0;
		}

		for (uint index = 0u; index < 16u; index++)
		{
			*((sbyte*)self + 4 + (int)index) = 0;
		}

		return self;
	}

	internal static unsafe AS_HDMV_Project.Impl* GetProjectImpl(AS_HDMV_Project* self)
	{
		AS_HDMV_Project.Impl* result = *(AS_HDMV_Project.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_Movie.Impl* GetMovieImpl(AS_HDMV_Movie* self)
	{
		AS_HDMV_Movie.Impl* result = *(AS_HDMV_Movie.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_Session.Impl* GetSessionImpl(AS_HDMV_Session* self)
	{
		AS_HDMV_Session.Impl* result = *(AS_HDMV_Session.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_GStream.Impl* GetGStreamImpl(AS_HDMV_GStream* self)
	{
		AS_HDMV_GStream.Impl* result = *(AS_HDMV_GStream.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_IGStream.Impl* GetIGStreamImpl(AS_HDMV_IGStream* self)
	{
		AS_HDMV_IGStream.Impl* result = *(AS_HDMV_IGStream.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_Menu.Impl* GetMenuImpl(AS_HDMV_Menu* self)
	{
		AS_HDMV_Menu.Impl* result = *(AS_HDMV_Menu.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_Button.Impl* GetButtonImpl(AS_HDMV_Button* self)
	{
		AS_HDMV_Button.Impl* result = *(AS_HDMV_Button.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_Page.Impl* GetPageImpl(AS_HDMV_Page* self)
	{
		AS_HDMV_Page.Impl* result = *(AS_HDMV_Page.Impl**)self;
		return result;
	}

	/// <summary>
	/// Buttons, pages, palettes, menus, masks and commands initialize as AS_Object3 and release
	/// through ReleaseAsObject3, which forwards to ReleaseAsObject1.
	/// </summary>
	internal static unsafe AS_HDMV_Button* InitButton(AS_HDMV_Button* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleaseButton(AS_HDMV_Button* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	internal static unsafe void ReleaseAsObject3(AS_Object3* self)
	{
		ReleaseAsObject1((AS_Object1*)self);
	}

	internal static unsafe AS_HDMV_Palette.Impl* GetPaletteImpl(AS_HDMV_Palette* self)
	{
		AS_HDMV_Palette.Impl* result = *(AS_HDMV_Palette.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_PlayItem.Impl* GetPlayItemImpl(AS_HDMV_PlayItem* self)
	{
		AS_HDMV_PlayItem.Impl* result = *(AS_HDMV_PlayItem.Impl**)self;
		return result;
	}

	/// <summary>
	/// Operand layout: a status word at +0, a kind tag at +4 and a payload from +8. This form
	/// writes tag 9, lets AS_Object_GetReference fill the payload with the playlist's reference,
	/// and stores that call's return value at +0.
	/// </summary>
	internal static unsafe AS_HDMV_Command.Operand* SetOperandPlayList(AS_HDMV_Command.Operand* self, AS_HDMV_PlayList* playlist)
	{
		*(int*)((byte*)self + 4) = 9;
		*(int*)self = AS_Object_GetReference((AS_Object1*)playlist, (sbyte*)((byte*)self + 8));
		return self;
	}

	/// <summary>
	/// Same layout as SetOperandPlayList, with tag 11 and the title's reference in the payload.
	/// </summary>
	internal static unsafe AS_HDMV_Command.Operand* SetOperandTitle(AS_HDMV_Command.Operand* self, AS_HDMV_Title* title)
	{
		*(int*)((byte*)self + 4) = 11;
		*(int*)self = AS_Object_GetReference((AS_Object1*)title, (sbyte*)((byte*)self + 8));
		return self;
	}

	/// <summary>
	/// Tag 4 and a status of 0, with the label copied into the 64-byte payload at +8. Labels longer
	/// than 63 bytes are cut to 63 bytes plus a terminator.
	/// </summary>
	internal static unsafe AS_HDMV_Command.Operand* SetOperandLabel(AS_HDMV_Command.Operand* self, sbyte* label)
	{
		*(int*)((byte*)self + 4) = 4;
		*(int*)self = 0;
		CopyCommandString(self, (sbyte*)((byte*)self + 8), label, 64u);
		return self;
	}

	/// <summary>
	/// Only the status and the tag are reset. The payload bytes from +8 keep whatever they held.
	/// </summary>
	internal static unsafe AS_HDMV_Command.Operand* ClearOperand(AS_HDMV_Command.Operand* self)
	{
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Copies at most size-1 bytes and then zero-fills the rest, so dst is always terminated and
	/// all size bytes are written. Example with size 64: a 70-byte source copies 63 bytes and
	/// zeroes 1, while a 5-byte source copies 5 bytes and zeroes 59.
	/// </summary>
	internal static unsafe void CopyCommandString(AS_HDMV_Command.Operand* self, sbyte* dst, sbyte* src, uint size)
	{
		uint length = strlen(src);

		if (length >= size)
		{
			length = size-1u;
		}

		memcpy((void*)dst, (void*)src, length);
		memset((void*)(dst + (int)length), 0, size-length);
	}

	internal static unsafe AS_HDMV_Command.Impl* GetCommandImpl(AS_HDMV_Command* self)
	{
		AS_HDMV_Command.Impl* result = *(AS_HDMV_Command.Impl**)self;
		return result;
	}

	internal static unsafe AS_HDMV_CommandList.Impl* GetCommandListImpl(AS_HDMV_CommandList* self)
	{
		AS_HDMV_CommandList.Impl* result = *(AS_HDMV_CommandList.Impl**)self;
		return result;
	}

	/// <summary>
	/// Writes tag 1 at +0 and the value at +8. The word at +4 is not written.
	/// </summary>
	internal static unsafe AS_Seconds* InitSeconds(AS_Seconds* self, double seconds)
	{
		*(int*)self = 1;
		*(double*)((byte*)self + 8) = seconds;
		return self;
	}

	/// <summary>
	/// The writer's project wrapper begins with an AS_HDMV_Project, so the address converts
	/// unchanged. AsHdmvProjectRef does the same.
	/// </summary>
	internal static unsafe AS_HDMV_Project* AsHdmvProject(Authoring.BDWriter.d.Project* self)
	{
		AS_HDMV_Project* result = (AS_HDMV_Project*)self;
		return result;
	}

	internal static unsafe AS_HDMV_Project* AsHdmvProjectRef(Authoring.BDWriter.d.Project* self)
	{
		AS_HDMV_Project* result = (AS_HDMV_Project*)self;
		return result;
	}

	/// <summary>
	/// A project wrapper starts out zeroed, like a device, with no implementation pointer until the
	/// engine fills it.
	/// </summary>
	internal static unsafe AS_HDMV_Project* InitHdmvProject(AS_HDMV_Project* self)
	{
		ZeroObjectFields((AS_Object*)self);
		return self;
	}

	internal static unsafe void ReleaseHdmvProject(AS_HDMV_Project* self)
	{
		ReleaseObject((AS_Object*)self);
	}

	/// <summary>
	/// Starts at step 0 with no restarts and a last progress of 1.0. Starting at 1.0 makes any
	/// lower value at step 0 count as a restart.
	/// </summary>
	internal static unsafe Authoring.BDWriter.d.ProgressCalculator* InitProgressCalculator(Authoring.BDWriter.d.ProgressCalculator* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(double*)((byte*)self + 8) = 1.0;
		return self;
	}

	/// <summary>
	/// Maps per-step progress onto an overall range split into count equal spans, with steps
	/// numbered from 1. A new step resets the restart counter, and a drop in progress within the
	/// same step counts as a restart. After r restarts the base is (1-(2/3)^r)/count and the
	/// current pass adds progress*(2/3)^r/(3*count). A pass that reaches 1.0 therefore ends exactly
	/// where the next pass begins, so the overall value never moves back and approaches the step's
	/// span without filling it.
	/// </summary>
	internal static unsafe double CalculateProgress(Authoring.BDWriter.d.ProgressCalculator* self, double progress, uint step, uint count)
	{
		int* currentStep = (int*)self;
		int* restartCount = (int*)((byte*)self + 4);
		double* lastProgress = (double*)((byte*)self + 8);

		// Because InitProgressCalculator stores step 0, the first call with any other step takes
		// this branch and starts with no restarts.
		if (*currentStep != (int)step)
		{
			*currentStep = (int)step;
			*restartCount = 0;
		}
		else if (progress < *lastProgress)
		{
			*restartCount = *restartCount+1;
		}

		*lastProgress = progress;
		// Example: step 2 of 4 with no restarts and progress 0.6 gives 0.25 + 0 + 0.6/3/4 = 0.30.
		// After one restart at progress 0.6 it gives 0.25 + (1/3)/4 + 0.6*(2/3)/3/4 ≈ 0.25 +
		// 0.0833 + 0.0333 = 0.3667. step-1.0 is computed in double, so step 0 gives a negative
		// base instead of wrapping, and count must be nonzero.
		double stepBase = (step-1.0)/count;
		double decay = Math.Pow(0.66666666666666663, (double)(uint)*restartCount);
		double restartPart = (1.0-decay)/count;
		double currentPart = progress*decay/3.0/count;
		return stepBase+restartPart+currentPart;
	}

	/// <summary>
	/// The menu keeps an embedded title at +56 and an embedded page at +88. ThrowIfPageFailed uses
	/// the page at +88.
	/// </summary>
	internal static unsafe AS_HDMV_Title* GetMenuTitle(Authoring.BDWriter.d.Menu* self)
	{
		AS_HDMV_Title* result = (AS_HDMV_Title*)((byte*)self + 56);
		return result;
	}

	internal static unsafe void ThrowIfPageFailed(Authoring.BDWriter.d.Menu* self)
	{
		// The page's check result goes through ThrowIfAuthorObjectError, so any nonzero code
		// throws AuthorScriptException.
		ThrowIfAuthorObjectError(AS_HDMV_CheckPage((AS_HDMV_Page*)((byte*)self + 88)), (AS_Object*)((byte*)self + 88));
	}

	internal static unsafe AS_HDMV_IGStream* InitIGStream(AS_HDMV_IGStream* self)
	{
		InitGStream((AS_HDMV_GStream*)self);
		return self;
	}

	/// <summary>
	/// Release chain: IGStream goes to GStream, then Stream, then ReleaseStreamBase,
	/// ReleaseAsObject1 and finally ReleaseObject, mirroring the Init chain through InitGStream and
	/// InitStream.
	/// </summary>
	internal static unsafe void ReleaseIGStream(AS_HDMV_IGStream* self)
	{
		ReleaseGStream((AS_HDMV_GStream*)self);
	}

	internal static unsafe AS_HDMV_Title* InitTitle(AS_HDMV_Title* self)
	{
		InitAsObject1((AS_Object1*)self);
		return self;
	}

	internal static unsafe void ReleaseTitle(AS_HDMV_Title* self)
	{
		ReleaseAsObject1((AS_Object1*)self);
	}

	internal static unsafe AS_HDMV_Page* InitPage(AS_HDMV_Page* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleasePage(AS_HDMV_Page* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	internal static unsafe AS_HDMV_Palette* InitPalette(AS_HDMV_Palette* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleasePalette(AS_HDMV_Palette* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	/// <summary>
	/// The ei container is released as its ea map base through ReleaseMap.
	/// </summary>
	internal static unsafe void ReleaseEiContainer(StdLib.ei* self)
	{
		ReleaseMap((StdLib.ea*)self);
	}

	internal static unsafe AS_HDMV_Menu* InitMenu(AS_HDMV_Menu* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleaseMenu(AS_HDMV_Menu* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	internal static unsafe AS_HDMV_Clip* InitClip(AS_HDMV_Clip* self)
	{
		InitAsObject1((AS_Object1*)self);
		return self;
	}

	internal static unsafe void ReleaseClip(AS_HDMV_Clip* self)
	{
		ReleaseAsObject1((AS_Object1*)self);
	}

	/// <summary>
	/// Clip tracks, streams and play items initialize as AS_Object2 and release through
	/// ReleaseStreamBase, which ends at ReleaseAsObject1.
	/// </summary>
	internal static unsafe AS_HDMV_Clip.Track* InitClipTrack(AS_HDMV_Clip.Track* self)
	{
		InitAsObject2((AS_Object2*)self);
		return self;
	}

	internal static unsafe void ReleaseClipTrack(AS_HDMV_Clip.Track* self)
	{
		ReleaseStreamBase((AS_Object2*)self);
	}

	internal static unsafe AS_HDMV_Session* InitSession(AS_HDMV_Session* self)
	{
		InitAsObject1((AS_Object1*)self);
		return self;
	}

	internal static unsafe void ReleaseSession(AS_HDMV_Session* self)
	{
		ReleaseAsObject1((AS_Object1*)self);
	}

	internal static unsafe AS_HDMV_Stream* InitStream(AS_HDMV_Stream* self)
	{
		InitAsObject2((AS_Object2*)self);
		return self;
	}

	internal static unsafe void ReleaseStream(AS_HDMV_Stream* self)
	{
		ReleaseStreamBase((AS_Object2*)self);
	}

	internal static unsafe AS_HDMV_PlayList* InitPlayList(AS_HDMV_PlayList* self)
	{
		InitAsObject1((AS_Object1*)self);
		return self;
	}

	internal static unsafe void ReleasePlayList(AS_HDMV_PlayList* self)
	{
		ReleaseAsObject1((AS_Object1*)self);
	}

	internal static unsafe AS_HDMV_UOMask* InitUOMask(AS_HDMV_UOMask* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleaseUOMask(AS_HDMV_UOMask* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	internal static unsafe AS_HDMV_PlayItem* InitPlayItem(AS_HDMV_PlayItem* self)
	{
		InitAsObject2((AS_Object2*)self);
		return self;
	}

	internal static unsafe void ReleasePlayItem(AS_HDMV_PlayItem* self)
	{
		ReleaseStreamBase((AS_Object2*)self);
	}

	/// <summary>
	/// Movies go through the AS_HDMV_Object layer, which adds a word at +32 that AssignHdmvObject
	/// copies.
	/// </summary>
	internal static unsafe AS_HDMV_Movie* InitMovie(AS_HDMV_Movie* self)
	{
		InitHdmvObject((AS_HDMV_Object*)self);
		return self;
	}

	internal static unsafe void ReleaseMovie(AS_HDMV_Movie* self)
	{
		ReleaseHdmvObject((AS_HDMV_Object*)self);
	}

	internal static unsafe AS_HDMV_CommandList* InitCommandList(AS_HDMV_CommandList* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleaseCommandList(AS_HDMV_CommandList* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	internal static unsafe AS_HDMV_Command* InitCommand(AS_HDMV_Command* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleaseCommand(AS_HDMV_Command* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	/// <summary>
	/// Destroys only the wide string at +12. The header built by UpdateNativeWideStringHeader is
	/// left in place.
	/// </summary>
	internal static unsafe void ReleaseNativeWideString(NativeWideString* self)
	{
		DestroyWideString((StdLib.wstring*)((byte*)self + 12));
	}

	internal static unsafe AS_HDMV_GStream* InitGStream(AS_HDMV_GStream* self)
	{
		InitStream((AS_HDMV_Stream*)self);
		return self;
	}

	internal static unsafe void ReleaseGStream(AS_HDMV_GStream* self)
	{
		ReleaseStream((AS_HDMV_Stream*)self);
	}

	internal static unsafe void ReleaseStreamBase(AS_Object2* self)
	{
		ReleaseAsObject1((AS_Object1*)self);
	}

	internal static unsafe AS_HDMV_Object* InitHdmvObject(AS_HDMV_Object* self)
	{
		InitAsObject1((AS_Object1*)self);
		return self;
	}

	internal static unsafe void ReleaseHdmvObject(AS_HDMV_Object* self)
	{
		ReleaseAsObject1((AS_Object1*)self);
	}

	/// <summary>
	/// Same flag rule as DeleteDevice: bit 0 also frees the memory, and the pointer is returned
	/// whether or not it is still live.
	/// </summary>
	internal static unsafe void* DestroyWriterResource(Authoring.BDWriter.WriterResource* self, uint flags)
	{
		ReleaseWriterResource(self);

		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}

		void* result = (void*)self;
		return result;
	}

	/// <summary>
	/// Copies through AssignObject1, which is AS_Object_Copy plus 24 raw bytes.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe AS_HDMV_Title* AssignTitle(AS_HDMV_Title* self, AS_HDMV_Title* other)
	{
		AssignObject1((AS_Object1*)self, (AS_Object1*)other);
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe AS_HDMV_Movie* AssignMovie(AS_HDMV_Movie* self, AS_HDMV_Movie* other)
	{
		AssignHdmvObject((AS_HDMV_Object*)self, (AS_HDMV_Object*)other);
		return self;
	}

	/// <summary>
	/// Uses AS_Object_Assign directly, like AssignDevice, rather than the AssignObject1 path.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe AS_HDMV_Project* AssignHdmvProject(AS_HDMV_Project* self, AS_HDMV_Project* other)
	{
		AS_Object_Assign((AS_Object*)self, (AS_Object*)other);
		return self;
	}

	/// <summary>
	/// Allocates a GCHandle with no target. SetMessageAction fills it later, and GetMessageAction
	/// returns null until then. The handle must be freed exactly once with FreeMessageHandle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe msclr.MessageHandle* InitMessageHandle(msclr.MessageHandle* self)
	{
		// GCHandle.Alloc with one argument makes a normal, strong handle. Once a delegate is set,
		// the GC keeps it alive as long as the handle exists, and the handle itself can live in
		// native memory as a plain pointer.
		System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeMessageHandle(msclr.MessageHandle* self)
	{
		// Nulling the slot after Free matters: converting a zero IntPtr back to GCHandle throws,
		// so a second free or a later Get fails with a managed exception instead of using a freed
		// handle.
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Free();
		*(void**)self = null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe msclr.MessageHandle* SetMessageAction(msclr.MessageHandle* self, System.Action<string> t)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		// Replaces the handle's target. The previous delegate is no longer held by this handle and
		// can be collected.
		handle.Target = (object)t;
		return self;
	}

	/// <summary>
	/// Returns null until SetMessageAction has run, so callers must check for null before invoking
	/// it.
	/// </summary>
	internal static unsafe System.Action<string> GetMessageAction(msclr.MessageHandle* self)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		return (System.Action<string>)handle.Target;
	}

	/// <summary>
	/// Same life cycle as InitMessageHandle, for the progress callback.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe msclr.ProgressHandle* InitProgressHandle(msclr.ProgressHandle* self)
	{
		System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeProgressHandle(msclr.ProgressHandle* self)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Free();
		*(void**)self = null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe msclr.ProgressHandle* SetProgressAction(msclr.ProgressHandle* self, System.Action<double> t)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Target = (object)t;
		return self;
	}

	/// <summary>
	/// Null until SetProgressAction has run.
	/// </summary>
	internal static unsafe System.Action<double> GetProgressAction(msclr.ProgressHandle* self)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		return (System.Action<double>)handle.Target;
	}

	/// <summary>
	/// Same life cycle as InitMessageHandle, for the cancel query.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe msclr.CancelHandle* InitCancelHandle(msclr.CancelHandle* self)
	{
		System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
		*(void**)self = handle.ToPointer();
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeCancelHandle(msclr.CancelHandle* self)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Free();
		*(void**)self = null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe msclr.CancelHandle* SetCancelFunc(msclr.CancelHandle* self, System.Func<bool> t)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Target = (object)t;
		return self;
	}

	/// <summary>
	/// Null until SetCancelFunc has run, so a cancel check must treat a missing function explicitly
	/// instead of invoking it.
	/// </summary>
	internal static unsafe System.Func<bool> GetCancelFunc(msclr.CancelHandle* self)
	{
		System.IntPtr pointer = new System.IntPtr(*(void**)self);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		return (System.Func<bool>)handle.Target;
	}

	/// <summary>
	/// Assigns the wide text and then rebuilds the cached header, as AssignNativeString does for
	/// narrow strings.
	/// </summary>
	internal static unsafe NativeWideString* AssignWideChars(NativeWideString* self, char* @string)
	{
		AssignWideString((StdLib.wstring*)((byte*)self + 12), @string);
		UpdateNativeWideStringHeader(self);
		NativeWideString* result = self;
		return result;
	}

	/// <summary>
	/// Vector layout: allocator at +8, first element at +12, end of live elements at +16 and end of
	/// storage at +20, with 68-byte elements. Example: if +16 is 204 bytes past +12, the count is
	/// 204/68 = 3.
	/// </summary>
	internal static unsafe uint GetElementCount(StdLib.MovieTitleVector* self)
	{
		uint result = (uint)((*(int*)((byte*)self + 16)-*(int*)((byte*)self + 12))/68);
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsElementListEmpty(StdLib.MovieTitleVector* self)
	{
		return GetElementCount(self) == 0u;
	}

	/// <summary>
	/// An index at or past the count aborts the process. Otherwise the element sits at first +
	/// 68*_Pos; for example, position 2 lies 136 bytes in.
	/// </summary>
	internal static unsafe StdLib.MovieTitleElement* GetElementAt(StdLib.MovieTitleVector* self, uint _Pos)
	{
		if (_Pos >= GetElementCount(self))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.MovieTitleElement* result = (StdLib.MovieTitleElement*)(*(byte**)((byte*)self + 12) + (int)(_Pos*68u));
		return result;
	}

	/// <summary>
	/// Identical to GetElementAt, bounds check included.
	/// </summary>
	internal static unsafe StdLib.MovieTitleElement* GetElementAtChecked(StdLib.MovieTitleVector* self, uint _Pos)
	{
		if (_Pos >= GetElementCount(self))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.MovieTitleElement* result = (StdLib.MovieTitleElement*)(*(byte**)((byte*)self + 12) + (int)(_Pos*68u));
		return result;
	}

	/// <summary>
	/// Zeroes both words first, so ResetRefPtr finds no old count block to decrement and simply
	/// leaves a null pointer.
	/// </summary>
	internal static unsafe StdLib.tr1.ep* InitRefPtr(StdLib.tr1.ep* self)
	{
		InitRefCountPtr((StdLib.tr1.fp*)self);
		ResetRefPtr((StdLib.tr1.fp*)self);
		return self;
	}

	/// <summary>
	/// Drops this pointer's share of the count when it has a count block. The pointer words
	/// themselves are not cleared.
	/// </summary>
	internal static unsafe void ReleaseRefPtr(StdLib.tr1.ep* self)
	{
		ReleaseRefCount((StdLib.tr1.fp*)self);
	}

	internal static unsafe StdLib.tr1.ep* AssignRefPtr(StdLib.tr1.ep* self, StdLib.tr1.ep* _Right)
	{
		AssignRefCountPtr((StdLib.tr1.fp*)self, (StdLib.tr1.fp*)_Right);
		StdLib.tr1.ep* result = self;
		return result;
	}

	internal static unsafe Authoring.BDWriter.d.Menu* GetRefPtrMenu(StdLib.tr1.ep* self)
	{
		Authoring.BDWriter.d.Menu* result = GetRefPtrValue((StdLib.tr1.fp*)self);
		return result;
	}

	/// <summary>
	/// Same +12/+16/+20 layout as the movie-title vector, but with 8-byte shared-pointer elements,
	/// so the byte difference is divided by 8 through the shift. Example: 24 bytes gives 3.
	/// </summary>
	internal static unsafe uint GetListSize(StdLib.er* self)
	{
		uint result = (uint)(*(int*)((byte*)self + 16)-*(int*)((byte*)self + 12) >> 3);
		return result;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsListEmpty(StdLib.er* self)
	{
		return GetListSize(self) == 0u;
	}

	/// <summary>
	/// Same abort-on-overrun rule as GetElementAt, stepping 8 bytes per index.
	/// </summary>
	internal static unsafe StdLib.tr1.ep* GetListItemAt(StdLib.er* self, uint _Pos)
	{
		if (_Pos >= GetListSize(self))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.tr1.ep* result = (StdLib.tr1.ep*)(*(byte**)((byte*)self + 12) + (int)(_Pos*8u));
		return result;
	}

	internal static unsafe AS_HDMV_GObject* InitGObject(AS_HDMV_GObject* self)
	{
		InitAsObject3((AS_Object3*)self);
		return self;
	}

	internal static unsafe void ReleaseGObject(AS_HDMV_GObject* self)
	{
		ReleaseAsObject3((AS_Object3*)self);
	}

	/// <summary>
	/// Release of these node types passes down through fc, fd and fe to ReleaseContainerAux. Each
	/// step only recasts the address.
	/// </summary>
	internal static unsafe void ReleaseEtNode(StdLib.et* self)
	{
		ReleaseFcNode((StdLib.fc*)self);
	}

	internal static unsafe void ReleaseExNode(StdLib.ex* self)
	{
		ReleaseVectorContainerAux((StdLib.fo*)self);
	}

	internal static unsafe void ReleaseFbNode(StdLib.fb* self)
	{
		ReleaseDequeContainerAux((StdLib.fr*)self);
	}

	internal static unsafe void ReleaseFcNode(StdLib.fc* self)
	{
		ReleaseFdNode((StdLib.fd*)self);
	}

	internal static unsafe void ReleaseFdNode(StdLib.fd* self)
	{
		ReleaseFeNode((StdLib.fe*)self);
	}

	internal static unsafe void ReleaseFeNode(StdLib.fe* self)
	{
		ReleaseContainerAux((StdLib.fm*)self);
	}

	/// <summary>
	/// A node's value starts at +12 and the key wide string sits at the start of that value.
	/// </summary>
	internal static unsafe StdLib.wstring* GetNodeKey(StdLib.fd._Node* _Pnode)
	{
		StdLib.wstring* result = ValueToKey(GetNodeValue(_Pnode));
		return result;
	}

	/// <summary>
	/// Builds the iterator on the head node at +24, which is the end position. BeginMapIteratorAlt
	/// starts at the leftmost node, the first element.
	/// </summary>
	internal static unsafe StdLib.ea.iterator* BeginMapIterator(StdLib.ea* self, StdLib.ea.iterator* iterator)
	{
		InitMapIterator(iterator, *(StdLib.fd._Node**)((byte*)self + 24), self);
		StdLib.ea.iterator* result = iterator;
		return result;
	}

	/// <summary>
	/// Returns the lower bound, not an exact match: the iterator lands on the first key that is not
	/// less than _Keyval, or on the head when there is none. Callers that need the key itself must
	/// compare keys at the returned node.
	/// </summary>
	internal static unsafe StdLib.ea.iterator* FindMapIterator(StdLib.ea* self, StdLib.ea.iterator* iterator, StdLib.wstring* _Keyval)
	{
		InitMapIterator(iterator, FindLowerBound(self, _Keyval), self);
		StdLib.ea.iterator* result = iterator;
		return result;
	}

	internal static unsafe StdLib.NativeCopyRecord* GetAllocatorSelf(StdLib.NativeCopyRecord* self)
	{
		return self;
	}

	/// <summary>
	/// The ordering comes entirely from WideStringLess.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool CompareKeys(StdLib.eg* self, StdLib.wstring* _Left, StdLib.wstring* _Right)
	{
		bool result = WideStringLess(_Left, _Right);
		return result;
	}

	/// <summary>
	/// Same header layout as UpdateNativeStringHeader, for the wide string at +12, with tag 3 at
	/// +0. The length counts the terminating character.
	/// </summary>
	internal static unsafe void UpdateNativeWideStringHeader(NativeWideString* self)
	{
		*(int*)self = 3;
		*(int*)((byte*)self + 4) = (int)GetWideStringLength((StdLib.wstring*)((byte*)self + 12))+1;
		*(char**)((byte*)self + 8) = GetWideStringChars((StdLib.wstring*)((byte*)self + 12));
	}

	/// <summary>
	/// Measures up to +20, the end of storage, not +16, so it counts allocated slots, and it
	/// returns 0 while there is no storage. Example: right after ReserveVector(5) with nothing
	/// added, this gives 5 while GetElementCount gives 0.
	/// </summary>
	internal static unsafe uint GetVectorSize(StdLib.MovieTitleVector* self)
	{
		int size;

		if (*(int*)((byte*)self + 12) == 0)
		{
			size = 0;
		}
		else
		{
			size = (*(int*)((byte*)self + 20)-*(int*)((byte*)self + 12))/68;
		}

		return (uint)size;
	}

	/// <summary>
	/// Both iterators are built through InitVectorConstIterator, which accepts any position from
	/// first up to and including the end of live elements.
	/// </summary>
	internal static unsafe StdLib.MovieTitleVector.iterator* GetBeginIterator(StdLib.MovieTitleVector* self, StdLib.MovieTitleVector.iterator* iterator)
	{
		InitVectorIterator(iterator, *(StdLib.MovieTitleElement**)((byte*)self + 12), (StdLib._Container_base_aux*)self);
		StdLib.MovieTitleVector.iterator* result = iterator;
		return result;
	}

	internal static unsafe StdLib.MovieTitleVector.iterator* GetEndIterator(StdLib.MovieTitleVector* self, StdLib.MovieTitleVector.iterator* iterator)
	{
		InitVectorIterator(iterator, *(StdLib.MovieTitleElement**)((byte*)self + 16), (StdLib._Container_base_aux*)self);
		StdLib.MovieTitleVector.iterator* result = iterator;
		return result;
	}

	internal static unsafe StdLib.MovieTitleVector.const_iterator* GetEndConstIterator(StdLib.MovieTitleVector* self, StdLib.MovieTitleVector.const_iterator* iterator)
	{
		InitVectorConstIterator(iterator, *(StdLib.MovieTitleElement**)((byte*)self + 16), (StdLib._Container_base_aux*)self);
		StdLib.MovieTitleVector.const_iterator* result = iterator;
		return result;
	}

	/// <summary>
	/// Zeroes all three pointers before anything else and frees no earlier storage, so it is only
	/// for a vector that holds none. A capacity of 0 returns false with no allocation. Larger
	/// requests throw when above GetVectorCapacity, and otherwise get an empty live range with the
	/// storage end at first + 68*capacity; for example, capacity 3 gives first + 204.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ReserveVector(StdLib.MovieTitleVector* self, uint _Capacity)
	{
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;

		if (_Capacity == 0u)
		{
			return false;
		}

		if (GetVectorCapacity(self) < _Capacity)
		{
			ThrowVectorTooLong();
		}
		else
		{
			*(StdLib.MovieTitleElement**)((byte*)self + 12) = AllocateVectorRange((StdLib.NativeCopyPair*)((byte*)self + 8), _Capacity);
			*(int*)((byte*)self + 16) = *(int*)((byte*)self + 12);
			*(int*)((byte*)self + 20) = *(int*)((byte*)self + 12)+(int)_Capacity*68;
		}

		return true;
	}

	/// <summary>
	/// Destroys the live elements from +12 to +16, frees the whole block sized from +20, then
	/// zeroes all three pointers. A vector with null storage only gets the zeroing, so clearing
	/// twice is harmless.
	/// </summary>
	internal static unsafe void ClearVector(StdLib.MovieTitleVector* self)
	{
		if (*(int*)((byte*)self + 12) != 0)
		{
			DestroyVectorRange(self, *(StdLib.MovieTitleElement**)((byte*)self + 12), *(StdLib.MovieTitleElement**)((byte*)self + 16));
			FreeVectorRange((StdLib.NativeCopyPair*)((byte*)self + 8), *(StdLib.MovieTitleElement**)((byte*)self + 12), (uint)((*(int*)((byte*)self + 20)-*(int*)((byte*)self + 12))/68));
		}

		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
	}

	/// <summary>
	/// Copy-constructs _Count copies of *_Val at _Ptr and returns the slot just past them. For
	/// example, _Count 3 returns _Ptr + 204.
	/// </summary>
	internal static unsafe StdLib.MovieTitleElement* FillVectorRange(StdLib.MovieTitleVector* self, StdLib.MovieTitleElement* _Ptr, uint _Count, StdLib.MovieTitleElement* _Val)
	{
		ConstructVectorElements(_Ptr, _Count, _Val, (StdLib.NativeCopyPair*)((byte*)self + 8));
		StdLib.MovieTitleElement* result = (StdLib.MovieTitleElement*)((byte*)_Ptr + (int)(_Count*68u));
		return result;
	}

	internal static unsafe StdLib.NativeCopyPair* GetVectorAllocator(StdLib.NativeCopyPair* self)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe StdLib.NativeCopyPair* AssignVectorAllocator(StdLib.NativeCopyPair* self, StdLib.NativeCopyPair* other)
	{
		return self;
	}

	/// <summary>
	/// Shared-pointer layout: the object pointer at +0 and the count block at +4, both cleared
	/// here.
	/// </summary>
	internal static unsafe StdLib.tr1.fp* InitRefCountPtr(StdLib.tr1.fp* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	internal static unsafe Authoring.BDWriter.d.Menu* GetRefPtrValue(StdLib.tr1.fp* self)
	{
		Authoring.BDWriter.d.Menu* result = *(Authoring.BDWriter.d.Menu**)self;
		return result;
	}

	/// <summary>
	/// Decrements the count only when a count block is present. A null block means nothing is
	/// shared.
	/// </summary>
	internal static unsafe void ReleaseRefCount(StdLib.tr1.fp* self)
	{
		StdLib.tr1._Ref_count_base* rep = *(StdLib.tr1._Ref_count_base**)((byte*)self + 4);

		if (rep != null)
		{
			DecrementRefCount(rep);
		}
	}

	/// <summary>
	/// Goes through SetRefPtr with nulls, which drops the old share and leaves both words null.
	/// </summary>
	internal static unsafe void ResetRefPtr(StdLib.tr1.fp* self)
	{
		SetRefPtr(self, null, null);
	}

	/// <summary>
	/// Like GetVectorSize, this measures up to +20, the storage end, and gives 0 while there is no
	/// storage.
	/// </summary>
	internal static unsafe uint GetListSizeAlt(StdLib.er* self)
	{
		int size;

		if (*(int*)((byte*)self + 12) == 0)
		{
			size = 0;
		}
		else
		{
			size = *(int*)((byte*)self + 20)-*(int*)((byte*)self + 12) >> 3;
		}

		return (uint)size;
	}

	internal static unsafe StdLib.fq* BeginListIterator(StdLib.er* self, StdLib.fq* iterator)
	{
		InitFqIterator(iterator, *(StdLib.tr1.ep**)((byte*)self + 12), (StdLib._Container_base_aux*)self);
		StdLib.fq* result = iterator;
		return result;
	}

	internal static unsafe StdLib.fq* EndListIterator(StdLib.er* self, StdLib.fq* iterator)
	{
		InitFqIterator(iterator, *(StdLib.tr1.ep**)((byte*)self + 16), (StdLib._Container_base_aux*)self);
		StdLib.fq* result = iterator;
		return result;
	}

	/// <summary>
	/// Same steps as ReserveVector with 8-byte elements. For example, capacity 4 puts the storage
	/// end 32 bytes past first.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ReserveDeque(StdLib.er* self, uint _Capacity)
	{
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;

		if (_Capacity == 0u)
		{
			return false;
		}

		if (GetDequeCapacity(self) < _Capacity)
		{
			ThrowDequeTooLong();
		}
		else
		{
			*(StdLib.tr1.ep**)((byte*)self + 12) = AllocateDequeRange((StdLib.NativeCopyCell*)((byte*)self + 8), _Capacity);
			*(int*)((byte*)self + 16) = *(int*)((byte*)self + 12);
			*(int*)((byte*)self + 20) = *(int*)((byte*)self + 12)+(int)_Capacity*8;
		}

		return true;
	}

	/// <summary>
	/// Same steps as ClearVector. Destroying each element releases its share of the menu's count.
	/// </summary>
	internal static unsafe void ClearDeque(StdLib.er* self)
	{
		if (*(int*)((byte*)self + 12) != 0)
		{
			DestroyDequeRange(self, *(StdLib.tr1.ep**)((byte*)self + 12), *(StdLib.tr1.ep**)((byte*)self + 16));
			FreeDequeRange((StdLib.NativeCopyCell*)((byte*)self + 8), *(StdLib.tr1.ep**)((byte*)self + 12), (uint)(*(int*)((byte*)self + 20)-*(int*)((byte*)self + 12) >> 3));
		}

		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 20) = 0;
	}

	/// <summary>
	/// Constructs _Count copies of *_Val, each taking its own share of the count, and returns _Ptr
	/// + 8*_Count.
	/// </summary>
	internal static unsafe StdLib.tr1.ep* FillDequeRange(StdLib.er* self, StdLib.tr1.ep* _Ptr, uint _Count, StdLib.tr1.ep* _Val)
	{
		ConstructDequeElements(_Ptr, _Count, _Val, (StdLib.NativeCopyCell*)((byte*)self + 8));
		StdLib.tr1.ep* result = (StdLib.tr1.ep*)((byte*)_Ptr + (int)(_Count*8u));
		return result;
	}

	internal static unsafe StdLib.NativeCopyCell* GetDequeAllocator(StdLib.NativeCopyCell* self)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe StdLib.NativeCopyCell* AssignDequeAllocator(StdLib.NativeCopyCell* self, StdLib.NativeCopyCell* other)
	{
		return self;
	}

	internal static unsafe StdLib.es* DerefMapIterator(StdLib.ea.iterator* self)
	{
		StdLib.es* result = DerefConstIterator((StdLib.ea.const_iterator*)self);
		return result;
	}

	/// <summary>
	/// Aborts when self has no container or the two iterators come from different containers, and
	/// only then compares the node pointers at +4.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ConstIteratorEquals(StdLib.ea.const_iterator* self, StdLib.ea.const_iterator* _Right)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self) || !IteratorEquals((StdLib._Iterator_base_aux*)self, (StdLib._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}

		return *(int*)((byte*)self + 4) == *(int*)((byte*)_Right + 4);
	}

	internal static unsafe StdLib.fd._Node* GetIteratorNode(StdLib.ea.const_iterator* self)
	{
		StdLib.fd._Node* result = *(StdLib.fd._Node**)((byte*)self + 4);
		return result;
	}

	internal static unsafe StdLib.MovieTitleElement* DerefVectorIterator(StdLib.MovieTitleVector.iterator* self)
	{
		StdLib.MovieTitleElement* result = DerefVectorConstIterator((StdLib.MovieTitleVector.const_iterator*)self);
		return result;
	}

	/// <summary>
	/// Aborts when there is no container or the position is at or past the end of live elements.
	/// Both sides are compared as uint, so the end position itself cannot be dereferenced.
	/// </summary>
	internal static unsafe StdLib.MovieTitleElement* DerefVectorConstIterator(StdLib.MovieTitleVector.const_iterator* self)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		if ((uint)(*(int*)((byte*)self + 4)) >= (uint)(*(int*)((byte*)GetIteratorContainer((StdLib._Iterator_base_aux*)self) + 16)))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.MovieTitleElement* result = *(StdLib.MovieTitleElement**)((byte*)self + 4);
		return result;
	}

	internal static unsafe StdLib.tr1.ep* DerefFqIterator(StdLib.fq* self)
	{
		StdLib.tr1.ep* result = DerefEcIterator((StdLib.ec*)self);
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe AS_HDMV_GObject* CopyGObject(AS_HDMV_GObject* self, AS_HDMV_GObject* other)
	{
		AssignAsObject3((AS_Object3*)self, (AS_Object3*)other);
		return self;
	}

	/// <summary>
	/// Map node layout: left child at +0, parent at +4, right child at +8, value from +12 with the
	/// key first, a byte at +328 and the nil byte at +329. InitMapHead sets the nil byte on the
	/// head node, and the walks below stop wherever they find it set.
	/// </summary>
	internal static unsafe sbyte* GetNodeIsNilFlag(StdLib.fd._Node* _Pnode)
	{
		sbyte* result = (sbyte*)((byte*)_Pnode + 329);
		return result;
	}

	internal static unsafe StdLib.fd._Node** GetNodeLeft(StdLib.fd._Node* _Pnode)
	{
		StdLib.fd._Node** result = (StdLib.fd._Node**)_Pnode;
		return result;
	}

	internal static unsafe StdLib.fd._Node** GetNodeParent(StdLib.fd._Node* _Pnode)
	{
		StdLib.fd._Node** result = (StdLib.fd._Node**)((byte*)_Pnode + 4);
		return result;
	}

	internal static unsafe StdLib.fd._Node** GetNodeRight(StdLib.fd._Node* _Pnode)
	{
		StdLib.fd._Node** result = (StdLib.fd._Node**)((byte*)_Pnode + 8);
		return result;
	}

	internal static unsafe StdLib.es* GetNodeValue(StdLib.fd._Node* _Pnode)
	{
		StdLib.es* result = (StdLib.es*)((byte*)_Pnode + 12);
		return result;
	}

	/// <summary>
	/// The leftmost slot holds the head itself while the map is empty, so this start then equals
	/// the end position.
	/// </summary>
	internal static unsafe StdLib.ea.iterator* BeginMapIteratorAlt(StdLib.ea* self, StdLib.ea.iterator* iterator)
	{
		InitMapIterator(iterator, *GetLeftmostSlot(self), self);
		StdLib.ea.iterator* result = iterator;
		return result;
	}

	/// <summary>
	/// The element count kept at +28. InitMapHead and ClearMap reset it to 0.
	/// </summary>
	internal static unsafe uint GetMapSize(StdLib.ea* self)
	{
		uint result = (uint)(*(int*)((byte*)self + 28));
		return result;
	}

	/// <summary>
	/// Creates the head node, marks it nil, and points the root, leftmost and rightmost slots at
	/// it. An empty map therefore has begin, end and root all equal to the head, and the count is
	/// 0.
	/// </summary>
	internal static unsafe void InitMapHead(StdLib.ea* self)
	{
		*(StdLib.fd._Node**)((byte*)self + 24) = CreateHeadNode(self);
		*GetNodeIsNilFlag(*(StdLib.fd._Node**)((byte*)self + 24)) = 1;
		*GetRootSlot(self) = *(StdLib.fd._Node**)((byte*)self + 24);
		*GetLeftmostSlot(self) = *(StdLib.fd._Node**)((byte*)self + 24);
		*GetRightmostSlot(self) = *(StdLib.fd._Node**)((byte*)self + 24);
		*(int*)((byte*)self + 28) = 0;
	}

	/// <summary>
	/// Walks down from the root: a node whose key is less than _Keyval sends the search right, and
	/// any other node becomes the current bound before the search goes left. Example with keys A, C
	/// and E, root C, searching for D: C is less, so go right to E; E is not less, so the bound
	/// becomes E and the walk reaches nil, returning E. A key above all keys returns the head.
	/// </summary>
	internal static unsafe StdLib.fd._Node* FindLowerBound(StdLib.ea* self, StdLib.wstring* _Keyval)
	{
		StdLib.fd._Node* node = *GetRootSlot(self);
		StdLib.fd._Node* bound = *(StdLib.fd._Node**)((byte*)self + 24);

		while (*GetNodeIsNilFlag(node) == 0)
		{
			if (CompareKeys((StdLib.eg*)((byte*)self + 8), GetNodeKey(node), _Keyval))
			{
				node = *GetNodeRight(node);
			}
			else
			{
				bound = node;
				node = *GetNodeLeft(node);
			}
		}

		return bound;
	}

	/// <summary>
	/// The head's right link holds the rightmost node, its left link the leftmost, and its parent
	/// link the root.
	/// </summary>
	internal static unsafe StdLib.fd._Node** GetRightmostSlot(StdLib.ea* self)
	{
		StdLib.fd._Node** result = GetNodeRight(*(StdLib.fd._Node**)((byte*)self + 24));
		return result;
	}

	internal static unsafe StdLib.wstring* ValueToKey(StdLib.es* _Val)
	{
		StdLib.wstring* result = (StdLib.wstring*)_Val;
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe StdLib.NativeCopyRecord* AssignAllocator(StdLib.NativeCopyRecord* self, StdLib.NativeCopyRecord* other)
	{
		return self;
	}

	internal static unsafe void FreeAuxCont(StdLib.ft* self, StdLib._Aux_cont* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Frees one node block with libc free, whatever the count argument says.
	/// </summary>
	internal static unsafe void FreeNode(StdLib.fu* self, StdLib.fd._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void FreeNodePtr(StdLib.fv* self, StdLib.fd._Node** _Ptr)
	{
		NoOpReleaseNodePtr(_Ptr);
	}

	/// <summary>
	/// Returns the allocator's fixed maximum element count, not the vector's current storage size.
	/// ReserveVector compares requests against it.
	/// </summary>
	internal static unsafe uint GetVectorCapacity(StdLib.MovieTitleVector* self)
	{
		uint result = GetVectorMaxCount((StdLib.NativeCopyPair*)((byte*)self + 8));
		return result;
	}

	internal static unsafe void DestroyVectorRange(StdLib.MovieTitleVector* self, StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last)
	{
		DestroyVectorElements(_First, _Last, (StdLib.NativeCopyPair*)((byte*)self + 8), default(StdLib._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe void FreeVectorRange(StdLib.NativeCopyPair* self, StdLib.MovieTitleElement* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe StdLib.MovieTitleElement* AllocateVectorRange(StdLib.NativeCopyPair* self, uint _Count)
	{
		StdLib.MovieTitleElement* result = AllocateVectorStorage(_Count, (StdLib.MovieTitleElement*)null);
		return result;
	}

	/// <summary>
	/// The new count block is incremented before the old one is decremented, so assigning a pointer
	/// to itself, or to another pointer sharing the same block, never lets the count reach zero in
	/// between.
	/// </summary>
	internal static unsafe void SetRefPtr(StdLib.tr1.fp* self, Authoring.BDWriter.d.Menu* _Other_ptr, StdLib.tr1._Ref_count_base* _Other_rep)
	{
		if (_Other_rep != null)
		{
			IncrementRefCount(_Other_rep);
		}

		StdLib.tr1._Ref_count_base* rep = *(StdLib.tr1._Ref_count_base**)((byte*)self + 4);

		if (rep != null)
		{
			DecrementRefCount(rep);
		}

		*(StdLib.tr1._Ref_count_base**)((byte*)self + 4) = _Other_rep;
		*(Authoring.BDWriter.d.Menu**)self = _Other_ptr;
	}

	internal static unsafe uint GetDequeCapacity(StdLib.er* self)
	{
		uint result = GetDequeMaxCount((StdLib.NativeCopyCell*)((byte*)self + 8));
		return result;
	}

	internal static unsafe void DestroyDequeRange(StdLib.er* self, StdLib.tr1.ep* _First, StdLib.tr1.ep* _Last)
	{
		DestroyDequeElements(_First, _Last, (StdLib.NativeCopyCell*)((byte*)self + 8), default(StdLib._Nonscalar_ptr_iterator_tag));
	}

	internal static unsafe void FreeDequeRange(StdLib.NativeCopyCell* self, StdLib.tr1.ep* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe StdLib.tr1.ep* AllocateDequeRange(StdLib.NativeCopyCell* self, uint _Count)
	{
		StdLib.tr1.ep* result = AllocateDequeStorage(_Count, (StdLib.tr1.ep*)null);
		return result;
	}

	internal static unsafe StdLib.ea.iterator* InitMapIterator(StdLib.ea.iterator* self, StdLib.fd._Node* _Pnode, StdLib.ea* _Plist)
	{
		InitConstIterator((StdLib.ea.const_iterator*)self, _Pnode, _Plist);
		return self;
	}

	/// <summary>
	/// Clears both the container word and the node pointer, giving an iterator that IteratorIsValid
	/// rejects.
	/// </summary>
	internal static unsafe StdLib.ea.const_iterator* ResetConstIterator(StdLib.ea.const_iterator* self)
	{
		ResetFwIterator((StdLib.fw*)self);
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Aborts when the iterator has no container or sits on the head node, which is the end
	/// position. Otherwise it returns the node's value at +12.
	/// </summary>
	internal static unsafe StdLib.es* DerefConstIterator(StdLib.ea.const_iterator* self)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		if (*(int*)((byte*)self + 4) == *(int*)((byte*)GetIteratorContainer((StdLib._Iterator_base_aux*)self) + 24))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.es* result = GetNodeValue(*(StdLib.fd._Node**)((byte*)self + 4));
		return result;
	}

	internal static unsafe StdLib.ea.const_iterator* IncrementIteratorPre(StdLib.ea.const_iterator* self)
	{
		IncrementConstIterator(self);
		return self;
	}

	internal static unsafe StdLib.ea.const_iterator* DecrementIteratorPre(StdLib.ea.const_iterator* self)
	{
		DecrementConstIterator(self);
		return self;
	}

	internal static unsafe StdLib.MovieTitleVector.iterator* InitVectorIterator(StdLib.MovieTitleVector.iterator* self, StdLib.MovieTitleElement* _Ptr, StdLib._Container_base_aux* _Pvector)
	{
		InitVectorConstIterator((StdLib.MovieTitleVector.const_iterator*)self, _Ptr, _Pvector);
		return self;
	}

	/// <summary>
	/// The position must lie between the container's first element and its end of live elements,
	/// inclusive, so the end position is accepted here but rejected when dereferenced. A null
	/// container aborts.
	/// </summary>
	internal static unsafe StdLib.MovieTitleVector.const_iterator* InitVectorConstIterator(StdLib.MovieTitleVector.const_iterator* self, StdLib.MovieTitleElement* _Ptr, StdLib._Container_base_aux* _Pvector)
	{
		ResetFxIterator((StdLib.fx*)self);

		if (_Pvector == null || *(byte**)((byte*)_Pvector + 12) > (byte*)_Ptr || !((byte*)_Ptr <= *(byte**)((byte*)_Pvector + 16)))
		{
			_invalid_parameter_noinfo();
		}

		SetIteratorContainer((StdLib._Iterator_base_aux*)self, _Pvector);
		*(StdLib.MovieTitleElement**)((byte*)self + 4) = _Ptr;
		return self;
	}

	/// <summary>
	/// Moves by -_Off, so a positive offset steps backwards. Example: _Off 2 moves 136 bytes
	/// towards the start, with the same bounds check as a forward move.
	/// </summary>
	internal static unsafe StdLib.MovieTitleVector.const_iterator* OffsetVectorConstIterator(StdLib.MovieTitleVector.const_iterator* self, int _Off)
	{
		StdLib.MovieTitleVector.const_iterator* result = OffsetVectorConstIteratorChecked(self, -_Off);
		return result;
	}

	/// <summary>
	/// Requires both iterators to share a container, then divides the byte gap by 68. Example: a
	/// gap of 204 bytes gives 3, and a negative gap gives a negative result.
	/// </summary>
	internal static unsafe int DistanceVectorConstIterator(StdLib.MovieTitleVector.const_iterator* self, StdLib.MovieTitleVector.const_iterator* _Right)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self) || !IteratorEquals((StdLib._Iterator_base_aux*)self, (StdLib._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}

		int result = (*(int*)((byte*)self + 4)-*(int*)((byte*)_Right + 4))/68;
		return result;
	}

	internal static unsafe StdLib.fq* InitFqIterator(StdLib.fq* self, StdLib.tr1.ep* _Ptr, StdLib._Container_base_aux* _Pvector)
	{
		InitEcIterator((StdLib.ec*)self, _Ptr, _Pvector);
		return self;
	}

	internal static unsafe StdLib.tr1.ep* DerefEcIterator(StdLib.ec* self)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		if ((uint)(*(int*)((byte*)self + 4)) >= (uint)(*(int*)((byte*)GetIteratorContainer((StdLib._Iterator_base_aux*)self) + 16)))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.tr1.ep* result = *(StdLib.tr1.ep**)((byte*)self + 4);
		return result;
	}

	/// <summary>
	/// Same checks as DistanceVectorConstIterator, dividing the byte gap by 8 through the shift.
	/// </summary>
	internal static unsafe int DistanceEcIterator(StdLib.ec* self, StdLib.ec* _Right)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self) || !IteratorEquals((StdLib._Iterator_base_aux*)self, (StdLib._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}

		int result = *(int*)((byte*)self + 4)-*(int*)((byte*)_Right + 4) >> 3;
		return result;
	}

	/// <summary>
	/// These Reset chains only recast the address and end at InitIteratorBase, which clears the
	/// container word.
	/// </summary>
	internal static unsafe StdLib.fw* ResetFwIterator(StdLib.fw* self)
	{
		ResetFyIterator((StdLib.fy*)self);
		return self;
	}

	internal static unsafe StdLib.fx* ResetFxIterator(StdLib.fx* self)
	{
		ResetFzIterator((StdLib.fz*)self);
		return self;
	}

	internal static unsafe StdLib.fy* ResetFyIterator(StdLib.fy* self)
	{
		InitIteratorBase((StdLib._Iterator_base_aux*)self);
		return self;
	}

	internal static unsafe StdLib.fz* ResetFzIterator(StdLib.fz* self)
	{
		InitIteratorBase((StdLib._Iterator_base_aux*)self);
		return self;
	}

	internal static unsafe sbyte* GetNodeHeadFlag(StdLib.fd._Node* _Pnode)
	{
		sbyte* result = (sbyte*)((byte*)_Pnode + 328);
		return result;
	}

	internal static unsafe uint GetMapMaxSize(StdLib.ea* self)
	{
		uint result = GetMapMaxCount((StdLib.NativeCopyRecord*)((byte*)self + 20));
		return result;
	}

	/// <summary>
	/// Frees every node but keeps the head, then points the root, leftmost and rightmost slots back
	/// at it and sets the count to 0, the same state InitMapHead produces.
	/// </summary>
	internal static unsafe void ClearMap(StdLib.ea* self)
	{
		StdLib.fd._Node* head = *(StdLib.fd._Node**)((byte*)self + 24);
		DestroyMapTree(self, *GetRootSlot(self));
		*GetRootSlot(self) = head;
		*(int*)((byte*)self + 28) = 0;
		*GetLeftmostSlot(self) = head;
		*GetRightmostSlot(self) = head;
	}

	internal static unsafe StdLib.fd._Node** GetLeftmostSlot(StdLib.ea* self)
	{
		StdLib.fd._Node** result = GetNodeLeft(*(StdLib.fd._Node**)((byte*)self + 24));
		return result;
	}

	/// <summary>
	/// The right child moves up into the node's place, the node becomes its left child, and the
	/// child's former left subtree becomes the node's right subtree. The nil check avoids writing a
	/// parent link into a nil node, and when the node was the root, the head's parent slot is
	/// updated to the new root.
	/// </summary>
	internal static unsafe void RotateLeft(StdLib.ea* self, StdLib.fd._Node* _Wherenode)
	{
		StdLib.fd._Node* pivot = *GetNodeRight(_Wherenode);
		*GetNodeRight(_Wherenode) = *GetNodeLeft(pivot);

		if (*GetNodeIsNilFlag(*GetNodeLeft(pivot)) == 0)
		{
			*GetNodeParent(*GetNodeLeft(pivot)) = _Wherenode;
		}

		*GetNodeParent(pivot) = *GetNodeParent(_Wherenode);

		if (_Wherenode == *GetRootSlot(self))
		{
			*GetRootSlot(self) = pivot;
		}
		else if (_Wherenode == *GetNodeLeft(*GetNodeParent(_Wherenode)))
		{
			*GetNodeLeft(*GetNodeParent(_Wherenode)) = pivot;
		}
		else
		{
			*GetNodeRight(*GetNodeParent(_Wherenode)) = pivot;
		}

		*GetNodeLeft(pivot) = _Wherenode;
		*GetNodeParent(_Wherenode) = pivot;
	}

	internal static unsafe StdLib.fd._Node** GetRootSlot(StdLib.ea* self)
	{
		StdLib.fd._Node** result = GetNodeParent(*(StdLib.fd._Node**)((byte*)self + 24));
		return result;
	}

	/// <summary>
	/// Mirror of RotateLeft: rotates the left child up into the node's place.
	/// </summary>
	internal static unsafe void RotateRight(StdLib.ea* self, StdLib.fd._Node* _Wherenode)
	{
		StdLib.fd._Node* pivot = *GetNodeLeft(_Wherenode);
		*GetNodeLeft(_Wherenode) = *GetNodeRight(pivot);

		if (*GetNodeIsNilFlag(*GetNodeRight(pivot)) == 0)
		{
			*GetNodeParent(*GetNodeRight(pivot)) = _Wherenode;
		}

		*GetNodeParent(pivot) = *GetNodeParent(_Wherenode);

		if (_Wherenode == *GetRootSlot(self))
		{
			*GetRootSlot(self) = pivot;
		}
		else if (_Wherenode == *GetNodeRight(*GetNodeParent(_Wherenode)))
		{
			*GetNodeRight(*GetNodeParent(_Wherenode)) = pivot;
		}
		else
		{
			*GetNodeLeft(*GetNodeParent(_Wherenode)) = pivot;
		}

		*GetNodeRight(pivot) = _Wherenode;
		*GetNodeParent(_Wherenode) = pivot;
	}

	internal static unsafe StdLib._Aux_cont* AllocateAuxCont(StdLib.ft* self, uint _Count)
	{
		StdLib._Aux_cont* result = AllocateAuxContStorage(_Count, (StdLib._Aux_cont*)null);
		return result;
	}

	/// <summary>
	/// Returns a fixed limit. The 0u &lt; count test only picks 1 for a limit of 0, which this
	/// constant is not.
	/// </summary>
	internal static unsafe uint GetVectorMaxCount(StdLib.NativeCopyPair* self)
	{
		uint count = 63161283u;
		return 0u < count ? count : 1u;
	}

	/// <summary>
	/// Zeroes the new pointer before assigning, so SetRefPtr finds no old block to decrement and
	/// only adds a share for _Other.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe StdLib.tr1.ep* CopyRefPtr(StdLib.tr1.ep* self, StdLib.tr1.ep* _Other)
	{
		InitRefCountPtr((StdLib.tr1.fp*)self);
		AssignRefCountPtr((StdLib.tr1.fp*)self, (StdLib.tr1.fp*)_Other);
		return self;
	}

	internal static unsafe uint GetDequeMaxCount(StdLib.NativeCopyCell* self)
	{
		uint count = 536870911u;
		return 0u < count ? count : 1u;
	}

	internal static unsafe StdLib.ea.iterator* DecrementMapIterator(StdLib.ea.iterator* self)
	{
		DecrementIteratorPre((StdLib.ea.const_iterator*)self);
		return self;
	}

	/// <summary>
	/// The node is stored before the container check, but a null container aborts before the
	/// iterator could be used.
	/// </summary>
	internal static unsafe StdLib.ea.const_iterator* InitConstIterator(StdLib.ea.const_iterator* self, StdLib.fd._Node* _Pnode, StdLib.ea* _Plist)
	{
		ResetFwIterator((StdLib.fw*)self);
		*(StdLib.fd._Node**)((byte*)self + 4) = _Pnode;

		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}

		SetIteratorContainer((StdLib._Iterator_base_aux*)self, (StdLib._Container_base_aux*)_Plist);
		return self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ConstIteratorNotEquals(StdLib.ea.const_iterator* self, StdLib.ea.const_iterator* _Right)
	{
		return !ConstIteratorEquals(self, _Right);
	}

	/// <summary>
	/// From the head, which is the end position, it moves to the rightmost node, and an empty map
	/// aborts because that node is the head again. From an element with a left subtree it moves to
	/// the largest node of that subtree. Otherwise it climbs while the current node is a left child
	/// and then moves to that parent.
	/// </summary>
	internal static unsafe void DecrementConstIterator(StdLib.ea.const_iterator* self)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.fd._Node** node = (StdLib.fd._Node**)((byte*)self + 4);

		if (*GetNodeIsNilFlag(*node) != 0)
		{
			*node = *GetNodeRight(*node);

			if (*GetNodeIsNilFlag(*node) != 0)
			{
				_invalid_parameter_noinfo();
			}
		}
		else if (*GetNodeIsNilFlag(*GetNodeLeft(*node)) == 0)
		{
			*node = GetMaxNode(*GetNodeLeft(*node));
		}
		else
		{
			StdLib.fd._Node* parent;

			while (true)
			{
				parent = *GetNodeParent(*node);

				if (*GetNodeIsNilFlag(parent) != 0 || *node != *GetNodeLeft(parent))
				{
					break;
				}

				*node = parent;
			}

			if (*GetNodeIsNilFlag(*node) != 0)
			{
				_invalid_parameter_noinfo();
			}
			else
			{
				*node = parent;
			}
		}
	}

	/// <summary>
	/// The head aborts, since nothing follows the end position. With a right subtree the next node
	/// is the smallest in it; otherwise the walk climbs while the node is a right child and takes
	/// that parent. Example: from the largest key the climb reaches the head, which makes the
	/// result the end position.
	/// </summary>
	internal static unsafe void IncrementConstIterator(StdLib.ea.const_iterator* self)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		StdLib.fd._Node** node = (StdLib.fd._Node**)((byte*)self + 4);

		if (*GetNodeIsNilFlag(*node) != 0)
		{
			_invalid_parameter_noinfo();
		}
		else if (*GetNodeIsNilFlag(*GetNodeRight(*node)) == 0)
		{
			*node = GetMinNode(*GetNodeRight(*node));
		}
		else
		{
			StdLib.fd._Node* parent;

			while (true)
			{
				parent = *GetNodeParent(*node);

				if (*GetNodeIsNilFlag(parent) != 0 || *node != *GetNodeRight(parent))
				{
					break;
				}

				*node = parent;
			}

			*node = parent;
		}
	}

	internal static unsafe StdLib.MovieTitleVector.iterator* OffsetVectorIterator(StdLib.MovieTitleVector.iterator* self, int _Off)
	{
		OffsetVectorConstIteratorChecked((StdLib.MovieTitleVector.const_iterator*)self, _Off);
		return self;
	}

	/// <summary>
	/// The moved position must stay between the first element and the end of live elements,
	/// inclusive, using uint comparisons. Example: an iterator at element 1 of 3 can move by +2 to
	/// the end position, but +3 aborts.
	/// </summary>
	internal static unsafe StdLib.MovieTitleVector.const_iterator* OffsetVectorConstIteratorChecked(StdLib.MovieTitleVector.const_iterator* self, int _Off)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		if ((uint)(*(int*)((byte*)self + 4)+_Off*68) > (uint)(*(int*)((byte*)GetIteratorContainer((StdLib._Iterator_base_aux*)self) + 16)) || (uint)(*(int*)((byte*)self + 4)+_Off*68) < (uint)(*(int*)((byte*)GetIteratorContainer((StdLib._Iterator_base_aux*)self) + 12)))
		{
			_invalid_parameter_noinfo();
		}

		*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4)+_Off*68;
		return self;
	}

	internal static unsafe StdLib.fq* OffsetFqIterator(StdLib.fq* self, int _Off)
	{
		OffsetEcIterator((StdLib.ec*)self, _Off);
		return self;
	}

	internal static unsafe StdLib.ec* InitEcIterator(StdLib.ec* self, StdLib.tr1.ep* _Ptr, StdLib._Container_base_aux* _Pvector)
	{
		ResetGaIterator((StdLib.ga*)self);

		if (_Pvector == null || *(byte**)((byte*)_Pvector + 12) > (byte*)_Ptr || !((byte*)_Ptr <= *(byte**)((byte*)_Pvector + 16)))
		{
			_invalid_parameter_noinfo();
		}

		SetIteratorContainer((StdLib._Iterator_base_aux*)self, _Pvector);
		*(StdLib.tr1.ep**)((byte*)self + 4) = _Ptr;
		return self;
	}

	internal static unsafe StdLib.ga* ResetGaIterator(StdLib.ga* self)
	{
		ResetGbIterator((StdLib.gb*)self);
		return self;
	}

	internal static unsafe StdLib.gb* ResetGbIterator(StdLib.gb* self)
	{
		InitIteratorBase((StdLib._Iterator_base_aux*)self);
		return self;
	}

	/// <summary>
	/// Recurses into the right subtree and loops down the left one, so recursion depth follows
	/// right-link chains only. Each node's value is released through FreeMapNodes before FreeNode
	/// frees the block, and the head is never freed here.
	/// </summary>
	internal static unsafe void DestroyMapTree(StdLib.ea* self, StdLib.fd._Node* _Rootnode)
	{
		while (*GetNodeIsNilFlag(_Rootnode) == 0)
		{
			DestroyMapTree(self, *GetNodeRight(_Rootnode));
			StdLib.fd._Node* next = *GetNodeLeft(_Rootnode);
			FreeMapNodes((StdLib.fu*)((byte*)self + 12), _Rootnode);
			FreeNode((StdLib.fu*)((byte*)self + 12), _Rootnode, 1u);
			_Rootnode = next;
		}
	}

	/// <summary>
	/// Follows right links until the next one is nil. GetMinNode follows left links the same way.
	/// </summary>
	internal static unsafe StdLib.fd._Node* GetMaxNode(StdLib.fd._Node* _Pnode)
	{
		while (*GetNodeIsNilFlag(*GetNodeRight(_Pnode)) == 0)
		{
			_Pnode = *GetNodeRight(_Pnode);
		}

		return _Pnode;
	}

	internal static unsafe StdLib.fd._Node* GetMinNode(StdLib.fd._Node* _Pnode)
	{
		while (*GetNodeIsNilFlag(*GetNodeLeft(_Pnode)) == 0)
		{
			_Pnode = *GetNodeLeft(_Pnode);
		}

		return _Pnode;
	}

	internal static unsafe uint GetMapMaxCount(StdLib.NativeCopyRecord* self)
	{
		uint count = 13591668u;
		return 0u < count ? count : 1u;
	}

	internal static unsafe StdLib.fd._Node* AllocateMapNodes(StdLib.fu* self, uint _Count)
	{
		StdLib.fd._Node* result = AllocateNodeStorage(_Count, (StdLib.fd._Node*)null);
		return result;
	}

	internal static unsafe void FreeMapNodes(StdLib.fu* self, StdLib.fd._Node* _Ptr)
	{
		ReleaseMapNode(_Ptr);
	}

	internal static unsafe void ConstructNodePtrAt(StdLib.fv* self, StdLib.fd._Node** _Ptr, StdLib.fd._Node** _Val)
	{
		ConstructNodePtr(_Ptr, _Val);
	}

	/// <summary>
	/// Same bounds rule as OffsetVectorConstIteratorChecked, with 8-byte steps.
	/// </summary>
	internal static unsafe StdLib.ec* OffsetEcIterator(StdLib.ec* self, int _Off)
	{
		if (!IteratorIsValid((StdLib._Iterator_base_aux*)self))
		{
			_invalid_parameter_noinfo();
		}

		if ((uint)(*(int*)((byte*)self + 4)+_Off*8) > (uint)(*(int*)((byte*)GetIteratorContainer((StdLib._Iterator_base_aux*)self) + 16)) || (uint)(*(int*)((byte*)self + 4)+_Off*8) < (uint)(*(int*)((byte*)GetIteratorContainer((StdLib._Iterator_base_aux*)self) + 12)))
		{
			_invalid_parameter_noinfo();
		}

		*(int*)((byte*)self + 4) = *(int*)((byte*)self + 4)+_Off*8;
		return self;
	}

	/// <summary>
	/// Starts from a zeroed pointer and then lets ResetRefPtrWithMenu take ownership of _Px.
	/// </summary>
	internal static unsafe StdLib.tr1.ep* InitRefPtrFromMenu(StdLib.tr1.ep* self, Authoring.BDWriter.d.Menu* _Px)
	{
		InitRefCountPtr((StdLib.tr1.fp*)self);
		ResetRefPtrWithMenu(self, _Px);
		return self;
	}

	/// <summary>
	/// Takes both words from _Other, so both pointers end up sharing _Other's count block.
	/// </summary>
	internal static unsafe void AssignRefCountPtr(StdLib.tr1.fp* self, StdLib.tr1.fp* _Other)
	{
		SetRefPtr(self, *(Authoring.BDWriter.d.Menu**)_Other, *(StdLib.tr1._Ref_count_base**)((byte*)_Other + 4));
	}

	internal static unsafe void NoOpReleaseNodePtr(StdLib.fd._Node** _Ptr)
	{
	}

	/// <summary>
	/// Copy-constructs the range into uninitialized slots starting at _Ptr, through the vector's
	/// allocator at +8.
	/// </summary>
	internal static unsafe StdLib.MovieTitleElement* InsertVectorElements(StdLib.MovieTitleVector* self, StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last, StdLib.MovieTitleElement* _Ptr)
	{
		StdLib.MovieTitleElement* result = ConstructVectorCopies(_First, _Last, _Ptr, (StdLib.NativeCopyPair*)((byte*)self + 8));
		return result;
	}

	internal static unsafe StdLib.ft* InitAuxAllocatorFromVector(StdLib.ft* self, StdLib.NativeCopyPair* other)
	{
		return self;
	}

	internal static unsafe StdLib.tr1.ep* InsertDequeElements(StdLib.er* self, StdLib.tr1.ep* _First, StdLib.tr1.ep* _Last, StdLib.tr1.ep* _Ptr)
	{
		StdLib.tr1.ep* result = ConstructDequeCopies(_First, _Last, _Ptr, (StdLib.NativeCopyCell*)((byte*)self + 8));
		return result;
	}

	internal static unsafe StdLib.ft* InitAuxAllocatorFromDeque(StdLib.ft* self, StdLib.NativeCopyCell* other)
	{
		return self;
	}

	/// <summary>
	/// The same-address guard keeps a swap with itself from doing anything.
	/// </summary>
	internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
	{
		if (_Left != _Right)
		{
			sbyte temp = *_Left;
			*_Left = *_Right;
			*_Right = temp;
		}
	}

	internal static unsafe StdLib.fv* InitNodePtrAllocator(StdLib.fv* self, StdLib.NativeCopyRecord* other)
	{
		return self;
	}

	internal static unsafe StdLib.fu* InitNodeAllocator(StdLib.fu* self, StdLib.NativeCopyRecord* other)
	{
		return self;
	}

	internal static unsafe void ReleaseMapNode(StdLib.fd._Node* _Ptr)
	{
		DestroyMapNode(_Ptr, 0u);
	}

	internal static unsafe void ConstructNodePtr(StdLib.fd._Node** _Ptr, StdLib.fd._Node** _Val)
	{
		StdLib.fd._Node** slot = (StdLib.fd._Node**)@new(4u, (void*)_Ptr);

		if (slot != null)
		{
			*slot = *_Val;
		}
	}

	internal static unsafe StdLib.ft* InitAuxAllocatorFromMap(StdLib.ft* self, StdLib.NativeCopyRecord* other)
	{
		return self;
	}

	/// <summary>
	/// With flags 0, as ReleaseMapNode passes, only the node's value is released and DestroyMapTree
	/// frees the block separately. With bit 0 set the node is freed here as well.
	/// </summary>
	internal static unsafe void* DestroyMapNode(StdLib.fd._Node* self, uint flags)
	{
		ReleaseMapNodeValue(self);

		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}

		void* result = (void*)self;
		return result;
	}

	internal static unsafe void ReleaseMapNodeValue(StdLib.fd._Node* self)
	{
		ReleaseMapValue((StdLib.es*)((byte*)self + 12));
	}

	internal static unsafe StdLib._Nonscalar_ptr_iterator_tag GetVectorPtrCategory(StdLib.MovieTitleElement** first, StdLib.MovieTitleElement** last)
	{
		return default(StdLib._Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe StdLib._Nonscalar_ptr_iterator_tag GetDequePtrCategory(StdLib.tr1.ep** first, StdLib.tr1.ep** last)
	{
		return default(StdLib._Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Walks in 68-byte steps until it reaches _Last exactly, so _Last must be a whole number of
	/// elements past _First.
	/// </summary>
	internal static unsafe void DestroyVectorElements(StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last, StdLib.NativeCopyPair* _Al, StdLib._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		for (; _First != _Last; _First = (StdLib.MovieTitleElement*)((byte*)_First + 68))
		{
			DestroyVectorElement(_Al, _First);
		}
	}

	internal static unsafe StdLib.MovieTitleElement* UncheckedVectorBase(StdLib.MovieTitleElement** _It)
	{
		StdLib.MovieTitleElement* result = UncheckedVectorBase(_It, default(StdLib._Unchanged_checked_iterator_base_type_tag));
		return result;
	}

	/// <summary>
	/// Assigns *_Val into each slot that already exists, in 68-byte steps, through
	/// AssignMovieTitleElement.
	/// </summary>
	internal static unsafe void FillVectorElements(StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last, StdLib.MovieTitleElement* _Val)
	{
		for (; _First != _Last; _First = (StdLib.MovieTitleElement*)((byte*)_First + 68))
		{
			AssignMovieTitleElement(_First, _Val);
		}
	}

	internal static unsafe StdLib.random_access_iterator_tag* GetVectorIteratorCategory(StdLib.random_access_iterator_tag* self, StdLib.MovieTitleElement** first, StdLib.MovieTitleElement** last)
	{
		return self;
	}

	internal static unsafe StdLib._Undefined_move_tag GetVectorMoveCategory(StdLib.MovieTitleElement** self)
	{
		return default(StdLib._Undefined_move_tag);
	}

	/// <summary>
	/// Walks in 8-byte steps, releasing each shared pointer's share of the count.
	/// </summary>
	internal static unsafe void DestroyDequeElements(StdLib.tr1.ep* _First, StdLib.tr1.ep* _Last, StdLib.NativeCopyCell* _Al, StdLib._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		for (; _First != _Last; _First = (StdLib.tr1.ep*)((byte*)_First + 8))
		{
			DestroyDequeElement(_Al, _First);
		}
	}

	internal static unsafe StdLib.tr1.ep* UncheckedDequeBase(StdLib.tr1.ep** _It)
	{
		StdLib.tr1.ep* result = UncheckedDequeBase(_It, default(StdLib._Unchanged_checked_iterator_base_type_tag));
		return result;
	}

	/// <summary>
	/// Assignment goes through AssignRefPtr, so each slot gains a share of _Val's count and
	/// releases its old one.
	/// </summary>
	internal static unsafe void FillDequeElements(StdLib.tr1.ep* _First, StdLib.tr1.ep* _Last, StdLib.tr1.ep* _Val)
	{
		for (; _First != _Last; _First = (StdLib.tr1.ep*)((byte*)_First + 8))
		{
			AssignRefPtr(_First, _Val);
		}
	}

	internal static unsafe StdLib.random_access_iterator_tag* GetDequeIteratorCategory(StdLib.random_access_iterator_tag* self, StdLib.tr1.ep** first, StdLib.tr1.ep** last)
	{
		return self;
	}

	internal static unsafe StdLib._Swap_move_tag GetDequeMoveCategory(StdLib.tr1.ep** self)
	{
		return default(StdLib._Swap_move_tag);
	}

	/// <summary>
	/// Same flag rule as DeleteDevice. ReleaseRefCountedMenu passes 1, so the menu is also freed
	/// there.
	/// </summary>
	internal static unsafe void* DestroyMenu(Authoring.BDWriter.d.Menu* self, uint flags)
	{
		ReleaseMenuMembers(self);

		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}

		void* result = (void*)self;
		return result;
	}

	/// <summary>
	/// A 68-byte element holds a movie at +0 and a title at +36. The movie part copies 32 bytes
	/// through AssignObject1 plus the word at +32, and the title copies 32 bytes, so together they
	/// fill the element.
	/// </summary>
	internal static unsafe StdLib.MovieTitleElement* AssignMovieTitleElement(StdLib.MovieTitleElement* self, StdLib.MovieTitleElement* other)
	{
		AssignMovieObject((AS_HDMV_Movie*)self, (AS_HDMV_Movie*)other);
		AssignTitleObject((AS_HDMV_Title*)((byte*)self + 36), (AS_HDMV_Title*)((byte*)other + 36));
		return self;
	}

	internal static unsafe AS_HDMV_Movie* AssignMovieObject(AS_HDMV_Movie* self, AS_HDMV_Movie* other)
	{
		AssignHdmvObject((AS_HDMV_Object*)self, (AS_HDMV_Object*)other);
		return self;
	}

	internal static unsafe AS_HDMV_Title* AssignTitleObject(AS_HDMV_Title* self, AS_HDMV_Title* other)
	{
		AssignObject1((AS_Object1*)self, (AS_Object1*)other);
		return self;
	}

	/// <summary>
	/// On top of the AS_Object1 copy, it copies the 32-bit word at +32 that this layer adds.
	/// </summary>
	internal static unsafe AS_HDMV_Object* AssignHdmvObject(AS_HDMV_Object* self, AS_HDMV_Object* other)
	{
		AssignObject1((AS_Object1*)self, (AS_Object1*)other);
		*(int*)((byte*)self + 32) = *(int*)((byte*)other + 32);
		return self;
	}

	/// <summary>
	/// After the engine-side copy of the wrapper, the 24 bytes from +8 through +31 are copied raw,
	/// so an AS_Object1 spans at least 32 bytes.
	/// </summary>
	internal static unsafe AS_Object1* AssignObject1(AS_Object1* self, AS_Object1* other)
	{
		AS_Object_Copy((AS_Object*)self, (AS_Object*)other);

		for (uint index = 0u; index < 24u; index++)
		{
			*((sbyte*)self + 8 + (int)index) = *((sbyte*)other + 8 + (int)index);
		}

		return self;
	}

	internal static unsafe void ConstructVectorElement(StdLib.NativeCopyPair* self, StdLib.MovieTitleElement* _Ptr, StdLib.MovieTitleElement* _Val)
	{
		ConstructMovieTitleElement(_Ptr, _Val);
	}

	internal static unsafe void DestroyVectorElement(StdLib.NativeCopyPair* self, StdLib.MovieTitleElement* _Ptr)
	{
		ReleaseVectorElement(_Ptr);
	}

	internal static unsafe void ConstructDequeElement(StdLib.NativeCopyCell* self, StdLib.tr1.ep* _Ptr, StdLib.tr1.ep* _Val)
	{
		ConstructRefPtr(_Ptr, _Val);
	}

	internal static unsafe void DestroyDequeElement(StdLib.NativeCopyCell* self, StdLib.tr1.ep* _Ptr)
	{
		ReleaseDequeElement(_Ptr);
	}

	/// <summary>
	/// Reads the owned menu from +4 of the count block and destroys it with flags 1, which also
	/// frees its memory. A null pointer destroys nothing.
	/// </summary>
	internal static unsafe void ReleaseRefCountedMenu(StdLib.tr1.gc* self)
	{
		Authoring.BDWriter.d.Menu* menu = (Authoring.BDWriter.d.Menu*)GetRefCountPointer((StdLib.tr1._Ref_count_base*)self);

		if (menu != null)
		{
			DestroyMenu(menu, 1u);
		}
	}

	internal static unsafe void ReleaseRefCountBase(StdLib.tr1.gc* self)
	{
		DestroyRefCountBlock((StdLib.tr1._Ref_count_base*)self);
	}

	/// <summary>
	/// Takes ownership through SetRefPtr.
	/// </summary>
	internal static unsafe void SetRefPtrValue(StdLib.tr1.ep* self, Authoring.BDWriter.d.Menu* _Px, StdLib.tr1._Ref_count_base* _Rx)
	{
		SetRefPtr((StdLib.tr1.fp*)self, _Px, _Rx);
		NoOpRelease((void*)_Px, (void*)_Rx);
	}

	internal static unsafe StdLib.MovieTitleElement* MoveVectorElements(StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last, StdLib.MovieTitleElement* _Dest, StdLib.NativeCopyPair* _Al, StdLib._Undefined_move_tag __unnamed004, StdLib._Range_checked_iterator_tag __unnamed005)
	{
		StdLib.MovieTitleElement* result = MoveConstructVectorElements(_First, _Last, _Dest, _Al);
		return result;
	}

	internal static unsafe StdLib.MovieTitleElement* UncheckedVectorBase(StdLib.MovieTitleElement** _It, StdLib._Unchanged_checked_iterator_base_type_tag __unnamed001)
	{
		StdLib.MovieTitleElement* result = *_It;
		return result;
	}

	internal static unsafe StdLib.tr1.ep* UncheckedDequeBase(StdLib.tr1.ep** _It, StdLib._Unchanged_checked_iterator_base_type_tag __unnamed001)
	{
		StdLib.tr1.ep* result = *_It;
		return result;
	}

	/// <summary>
	/// Walks both ranges backwards and swaps each pair instead of copying, so no counts change and
	/// the source slots end up holding the destination's former values. Going backwards keeps
	/// overlapping ranges correct when the destination lies past the source.
	/// </summary>
	internal static unsafe StdLib.tr1.ep* MoveBackDequeElements(StdLib.tr1.ep* _First, StdLib.tr1.ep* _Last, StdLib.tr1.ep* _Dest, StdLib.forward_iterator_tag __unnamed003, StdLib._Swap_move_tag __unnamed004, StdLib._Range_checked_iterator_tag __unnamed005)
	{
		while (_First != _Last)
		{
			_Last = (StdLib.tr1.ep*)((byte*)_Last-8);
			_Dest = (StdLib.tr1.ep*)((byte*)_Dest-8);
			SwapDequeElements(_Dest, _Last);
		}

		return _Dest;
	}

	internal static unsafe void ReleaseVectorElement(StdLib.MovieTitleElement* _Ptr)
	{
		DestroyVectorElementAndFree(_Ptr, 0u);
	}

	internal static unsafe void ReleaseDequeElement(StdLib.tr1.ep* _Ptr)
	{
		DestroyDequeElementAndFree(_Ptr, 0u);
	}

	internal static unsafe void* DestroyVectorElementAndFree(StdLib.MovieTitleElement* self, uint flags)
	{
		ReleaseMovieTitleElement(self);

		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}

		void* result = (void*)self;
		return result;
	}

	internal static unsafe void* DestroyDequeElementAndFree(StdLib.tr1.ep* self, uint flags)
	{
		ReleaseRefPtr(self);

		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}

		void* result = (void*)self;
		return result;
	}

	/// <summary>
	/// Backward copy by assignment: each source element keeps its value, and working from the end
	/// keeps overlapping ranges correct when the destination lies past the source.
	/// </summary>
	internal static unsafe StdLib.MovieTitleElement* MoveBackVectorElements(StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last, StdLib.MovieTitleElement* _Dest, StdLib.forward_iterator_tag __unnamed003, StdLib._Nonscalar_ptr_iterator_tag __unnamed004, StdLib._Range_checked_iterator_tag __unnamed005)
	{
		while (_First != _Last)
		{
			_Last = (StdLib.MovieTitleElement*)((byte*)_Last-68);
			_Dest = (StdLib.MovieTitleElement*)((byte*)_Dest-68);
			AssignMovieTitleElement(_Dest, _Last);
		}

		return _Dest;
	}

	internal static unsafe void SwapDequeElements(StdLib.tr1.ep* _Left, StdLib.tr1.ep* _Right)
	{
		SwapRefPtrs(_Left, _Right);
	}

	internal static unsafe void SwapRefPtrs(StdLib.tr1.ep* _S1, StdLib.tr1.ep* _S2)
	{
		SwapRefPtrFields(_S1, _S2);
	}

	internal static unsafe void SwapRefPtrFields(StdLib.tr1.ep* self, StdLib.tr1.ep* _Other)
	{
		SwapRefCountFields((StdLib.tr1.fp*)self, (StdLib.tr1.fp*)_Other);
	}

	/// <summary>
	/// Swaps both the count-block word and the object pointer, so each pointer keeps a matched pair
	/// and no count changes.
	/// </summary>
	internal static unsafe void SwapRefCountFields(StdLib.tr1.fp* self, StdLib.tr1.fp* _Other)
	{
		SwapRefCountBases((StdLib.tr1._Ref_count_base**)((byte*)self + 4), (StdLib.tr1._Ref_count_base**)((byte*)_Other + 4));
		SwapMenuPointers((Authoring.BDWriter.d.Menu**)self, (Authoring.BDWriter.d.Menu**)_Other);
	}

	/// <summary>
	/// The same-address guard makes a swap with itself a no-op.
	/// </summary>
	internal static unsafe void SwapRefCountBases(StdLib.tr1._Ref_count_base** _Left, StdLib.tr1._Ref_count_base** _Right)
	{
		if (_Left != _Right)
		{
			StdLib.tr1._Ref_count_base* temp = *_Left;
			*_Left = *_Right;
			*_Right = temp;
		}
	}

	internal static unsafe void SwapMenuPointers(Authoring.BDWriter.d.Menu** _Left, Authoring.BDWriter.d.Menu** _Right)
	{
		if (_Left != _Right)
		{
			Authoring.BDWriter.d.Menu* temp = *_Left;
			*_Left = *_Right;
			*_Right = temp;
		}
	}
}
