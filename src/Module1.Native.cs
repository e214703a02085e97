using System;

/// <summary>
/// The engine's own handle operations and the further engine entry points the project calls
/// (imports from the engine, AS_HDMV), the write callbacks, and the compiled STL and destructor
/// helpers.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// Users of the engine across both libraries; the first initialize starts it, the last
	/// uninitialize quits it.
	/// </summary>
	internal static int engineUsers;

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_Object_Release")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AS_Object_Release(AS_Object* p0);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_Object_Assign")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AS_Object_Assign(AS_Object* p0, AS_Object* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_Object_Copy")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AS_Object_Copy(AS_Object* p0, AS_Object* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_Object_GetReference")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_Object_GetReference(AS_Object1* p0, sbyte* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_CheckPage")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_CheckPage(AS_HDMV_Page* p0);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_GetDeviceInfo")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_GetDeviceInfo(AS_Device* p0, AS_String* p1, AS_String* p2, uint* p3);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_GetDeviceMedia")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_GetDeviceMedia(AS_Device* p0, AS_Device.Media* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_CreateMovie")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_CreateMovie(AS_HDMV_Project* p0, AS_String* p1, uint p2, AS_HDMV_Movie* p3, int* p4);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_CreateTitle")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_CreateTitle(AS_HDMV_Project* p0, AS_HDMV_Movie* p1, AS_HDMV_Title* p2);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_CreatePage")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_CreatePage(AS_HDMV_Title* p0, AS_HDMV_Page* p1);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_AddButton")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_AddButton(AS_HDMV_Page* p0, AS_Point* p1, AS_String* p2);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_CreateCommand")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_CreateCommand(AS_HDMV_Command.Operand* p0, AS_HDMV_Command* p1);

	/// <summary>
	/// Sets the command of an owner: a project's first play, a title's end, or a page's button
	/// number p1.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_SetCommand")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_SetCommand(AS_Object* p0, uint p1, AS_HDMV_Command* p2);

	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_SetTopMenu")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_SetTopMenu(AS_HDMV_Project* p0, AS_HDMV_Title* p1);

	/// <summary>
	/// Writes the project to the device. p3 is 0 for NTSC, 1 for PAL; the three callbacks get p7
	/// as their context.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("AS_HDMV", EntryPoint="AS_HDMV_Write")]
	[System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AS_HDMV_Write(AS_HDMV_Project* p0, AS_Device* p1, AS_String* p2, int p3, int p4, delegate* unmanaged<void*, char*, void> p5, delegate* unmanaged<void*, double, uint, uint, void> p6, delegate* unmanaged<void*, int> p7, void* p8);

	/// <summary>
	/// Points the engine string at the characters of a NativeStringW, which must outlive it.
	/// </summary>
	internal static unsafe AS_String* InitAsString(AS_String* self, Authoring.NativeStringW* chars)
	{
		*(char**)self = GetWideChars(chars);
		return self;
	}

	/// <summary>
	/// Calls `call` with engine strings of `texts` (an AS_String array), freed after it returns.
	/// </summary>
	internal static unsafe int CallWithAsStrings(System.Collections.Generic.IList<string> texts, System.Func<System.IntPtr, int> call)
	{
		Authoring.NativeStringW* chars = stackalloc Authoring.NativeStringW[texts.Count];
		AS_String* strings = stackalloc AS_String[texts.Count];

		for (int index = 0; index < texts.Count; index++)
		{
			InitAsString(strings + index, AllocWideString(chars + index, texts[index]));
		}

		try
		{
			return call((System.IntPtr)strings);
		}
		finally
		{
			for (int index = 0; index < texts.Count; index++)
			{
				FreeWideString(chars + index);
			}
		}
	}

	internal static unsafe string GetAsStringText(AS_String* self)
	{
		return new string(*(char**)self);
	}

	/// <summary>
	/// The engine's message for its last error, with its note in brackets when there is one.
	/// </summary>
	internal static unsafe string GetAuthorErrorText()
	{
		AS_String message;
		AS_String note;
		AS_HDMV_GetErrorMessage(&message);
		AS_HDMV_GetErrorNote(&note);
		string text = GetAsStringText(&message);
		string detail = GetAsStringText(&note);
		return detail.Length == 0 ? text : text + " (" + detail + ")";
	}

	[System.Runtime.InteropServices.UnmanagedCallersOnly]
	internal static unsafe void OnWriteMessage(void* context, char* message)
	{
		System.Action<string> action = GetMessageAction(&((Authoring.BDWriter.WriterResource*)context)->message);

		if (action != null)
		{
			action(new string(message));
		}
	}

	[System.Runtime.InteropServices.UnmanagedCallersOnly]
	internal static unsafe void OnWriteProgress(void* context, double progress, uint step, uint count)
	{
		Authoring.BDWriter.WriterResource* resource = (Authoring.BDWriter.WriterResource*)context;
		System.Action<double> action = GetProgressAction(&resource->progress);
		double value = CalculateProgress(&resource->calculator, progress, step, count);

		if (action != null)
		{
			action(value);
		}
	}

	/// <summary>
	/// 1 stops the write; with no cancel query set, the write goes on.
	/// </summary>
	[System.Runtime.InteropServices.UnmanagedCallersOnly]
	internal static unsafe int OnWriteCancelQuery(void* context)
	{
		System.Func<bool> cancelled = GetCancelFunc(&((Authoring.BDWriter.WriterResource*)context)->cancel);
		return cancelled != null && cancelled() ? 1 : 0;
	}

	/// <summary>
	/// Lays out an empty handle as ZeroObjectFields does and clears the inline state at +8 to +31.
	/// </summary>
	internal static unsafe AS_Object1* InitAsObject1(AS_Object1* self)
	{
		ZeroObjectFields((AS_Object*)self);
		memset((sbyte*)self + 8, 0, 24u);
		return self;
	}

	internal static unsafe AS_Object2* InitAsObject2(AS_Object2* self)
	{
		InitAsObject1((AS_Object1*)self);
		return self;
	}

	internal static unsafe AS_Object3* InitAsObject3(AS_Object3* self)
	{
		InitAsObject1((AS_Object1*)self);
		return self;
	}

	internal static unsafe AS_Object3* AssignAsObject3(AS_Object3* self, AS_Object3* other)
	{
		AssignObject1((AS_Object1*)self, (AS_Object1*)other);
		return self;
	}

	internal static unsafe void ReleaseBdWriterDevice(Authoring.BDWriter.Device* self)
	{
		ReleaseDevice(CastToAsDevice(self));
	}

	/// <summary>
	/// Frees the three GC handles once each, then releases the project.
	/// </summary>
	internal static unsafe void ReleaseWriterResource(Authoring.BDWriter.WriterResource* self)
	{
		FreeCancelHandle(&self->cancel);
		FreeProgressHandle(&self->progress);
		FreeMessageHandle(&self->message);
		ReleaseHdmvProject(AsHdmvProject(&self->project));
	}

	internal static unsafe void ReleaseMenuMembers(Authoring.BDWriter.d.Menu* self)
	{
		ReleasePage(&self->page);
		ReleaseTitle(GetMenuTitle(self));
		ReleaseMovie(&self->movie);
	}

	internal static unsafe void ReleaseMovieTitleElement(StdLib.MovieTitleElement* self)
	{
		ReleaseTitle((AS_HDMV_Title*)((byte*)self + 36));
		ReleaseMovie((AS_HDMV_Movie*)self);
	}

	internal static unsafe void ConstructMovieTitleElement(StdLib.MovieTitleElement* _Ptr, StdLib.MovieTitleElement* _Val)
	{
		InitMovie((AS_HDMV_Movie*)_Ptr);
		InitTitle((AS_HDMV_Title*)((byte*)_Ptr + 36));
		AssignMovieTitleElement(_Ptr, _Val);
	}

	internal static unsafe void ConstructRefPtr(StdLib.tr1.ep* _Ptr, StdLib.tr1.ep* _Val)
	{
		CopyRefPtr(_Ptr, _Val);
	}

	internal static unsafe void ConstructVectorElements(StdLib.MovieTitleElement* _First, uint _Count, StdLib.MovieTitleElement* _Val, StdLib.NativeCopyPair* _Al)
	{
		for (uint index = 0u; index < _Count; index++)
		{
			ConstructVectorElement(_Al, (StdLib.MovieTitleElement*)((byte*)_First + (int)(index*68u)), _Val);
		}
	}

	internal static unsafe void ConstructDequeElements(StdLib.tr1.ep* _First, uint _Count, StdLib.tr1.ep* _Val, StdLib.NativeCopyCell* _Al)
	{
		for (uint index = 0u; index < _Count; index++)
		{
			ConstructDequeElement(_Al, (StdLib.tr1.ep*)((byte*)_First + (int)(index*8u)), _Val);
		}
	}

	internal static unsafe StdLib.MovieTitleElement* ConstructVectorCopies(StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last, StdLib.MovieTitleElement* _Dest, StdLib.NativeCopyPair* _Al)
	{
		for (; _First != _Last; _First = (StdLib.MovieTitleElement*)((byte*)_First + 68), _Dest = (StdLib.MovieTitleElement*)((byte*)_Dest + 68))
		{
			ConstructVectorElement(_Al, _Dest, _First);
		}

		return _Dest;
	}

	internal static unsafe StdLib.tr1.ep* ConstructDequeCopies(StdLib.tr1.ep* _First, StdLib.tr1.ep* _Last, StdLib.tr1.ep* _Dest, StdLib.NativeCopyCell* _Al)
	{
		for (; _First != _Last; _First = (StdLib.tr1.ep*)((byte*)_First + 8), _Dest = (StdLib.tr1.ep*)((byte*)_Dest + 8))
		{
			ConstructDequeElement(_Al, _Dest, _First);
		}

		return _Dest;
	}

	internal static unsafe StdLib.MovieTitleElement* MoveConstructVectorElements(StdLib.MovieTitleElement* _First, StdLib.MovieTitleElement* _Last, StdLib.MovieTitleElement* _Dest, StdLib.NativeCopyPair* _Al)
	{
		return ConstructVectorCopies(_First, _Last, _Dest, _Al);
	}

	internal static unsafe StdLib.MovieTitleElement* AllocateVectorStorage(uint _Count, StdLib.MovieTitleElement* __unnamed001)
	{
		return (StdLib.MovieTitleElement*)@new(_Count*68u);
	}

	internal static unsafe StdLib.tr1.ep* AllocateDequeStorage(uint _Count, StdLib.tr1.ep* __unnamed001)
	{
		return (StdLib.tr1.ep*)@new(_Count*8u);
	}

	internal static unsafe StdLib._Aux_cont* AllocateAuxContStorage(uint _Count, StdLib._Aux_cont* __unnamed001)
	{
		return (StdLib._Aux_cont*)@new(_Count*8u);
	}

	internal static unsafe StdLib.fd._Node* AllocateNodeStorage(uint _Count, StdLib.fd._Node* __unnamed001)
	{
		return (StdLib.fd._Node*)@new(_Count*332u);
	}

	internal static void ThrowVectorTooLong()
	{
		throw new System.InvalidOperationException("vector<T> too long");
	}

	internal static void ThrowDequeTooLong()
	{
		throw new System.InvalidOperationException("deque<T> too long");
	}

	/// <summary>
	/// A new head node: links cleared, not yet marked nil (InitMapHead does that).
	/// </summary>
	internal static unsafe StdLib.fd._Node* CreateHeadNode(StdLib.ea* self)
	{
		StdLib.fd._Node* node = AllocateMapNodes((StdLib.fu*)((byte*)self + 12), 1u);
		*GetNodeLeft(node) = null;
		*GetNodeParent(node) = null;
		*GetNodeRight(node) = null;
		*GetNodeHeadFlag(node) = 1;
		*GetNodeIsNilFlag(node) = 0;
		return node;
	}

	/// <summary>
	/// Frees every node, then the head.
	/// </summary>
	internal static unsafe void ReleaseMap(StdLib.ea* self)
	{
		ClearMap(self);
		FreeNode((StdLib.fu*)((byte*)self + 12), *(StdLib.fd._Node**)((byte*)self + 24), 1u);
	}

	internal static unsafe void ReleaseMapValue(StdLib.es* self)
	{
		DestroyWideString(ValueToKey(self));
	}

	/// <summary>
	/// The container bases own their aux block at +0.
	/// </summary>
	internal static unsafe void ReleaseContainerAux(StdLib.fm* self)
	{
		FreeAuxCont((StdLib.ft*)self, *(StdLib._Aux_cont**)self, 1u);
	}

	internal static unsafe void ReleaseVectorContainerAux(StdLib.fo* self)
	{
		ReleaseContainerAux((StdLib.fm*)self);
	}

	internal static unsafe void ReleaseDequeContainerAux(StdLib.fr* self)
	{
		ReleaseContainerAux((StdLib.fm*)self);
	}

	internal static unsafe StdLib._Container_base_aux* GetIteratorContainer(StdLib._Iterator_base_aux* self)
	{
		return GetAuxContContainer(*(StdLib._Aux_cont**)self);
	}

	/// <summary>
	/// A control block for the menu, with no uses yet: SetRefPtr counts the first.
	/// </summary>
	internal static unsafe void ResetRefPtrWithMenu(StdLib.tr1.ep* self, Authoring.BDWriter.d.Menu* _Px)
	{
		StdLib.tr1._Ref_count_base* rep = (StdLib.tr1._Ref_count_base*)@new(16u);
		*(int*)rep = 0;
		*(Authoring.BDWriter.d.Menu**)((byte*)rep + 4) = _Px;
		*(int*)((byte*)rep + 12) = 1;
		SetRefPtrValue(self, _Px, rep);
	}

	internal static unsafe void IncrementRefCount(StdLib.tr1._Ref_count_base* self)
	{
		System.Threading.Interlocked.Increment(ref *(int*)self);
	}

	/// <summary>
	/// The last use destroys the menu, then the control block.
	/// </summary>
	internal static unsafe void DecrementRefCount(StdLib.tr1._Ref_count_base* self)
	{
		if (System.Threading.Interlocked.Decrement(ref *(int*)self) == 0)
		{
			ReleaseRefCountedMenu((StdLib.tr1.gc*)self);
			ReleaseRefCountBase((StdLib.tr1.gc*)self);
			delete((void*)self);
		}
	}

	/// <summary>
	/// The control block's own destructor: the weak count goes, nothing else is held.
	/// </summary>
	internal static unsafe void DestroyRefCountBlock(StdLib.tr1._Ref_count_base* self)
	{
		*(int*)((byte*)self + 12) = 0;
	}
}
