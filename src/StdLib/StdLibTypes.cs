/*
 * Layout mirrors of native STL objects for Module1's pointer code: the structs have no fields and
 * only reserve the byte sizes that Module1's offsets and strides need. Module1 walks vectors of
 * 68-byte movie/title pairs and deques of 8-byte shared pointers, allocates 332-byte map nodes,
 * and reads the shared-pointer control block by fixed offsets. Changing any size here shifts every
 * stride and offset that depends on it.
 */
using System.Runtime.InteropServices;

namespace StdLib
{
    // The native STL value types of the 32-bit layout; sizes follow from the offsets Module1 uses.
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct @string { }
    /// <summary>
    /// 28 bytes matches NativeWideString, whose 12-byte header sits in front of a wstring at +12:
    /// 12 + 28 = 40.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct wstring { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct exception { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct logic_error { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct runtime_error { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Container_base_aux { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Aux_cont { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Iterator_base_aux { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DeviceAutoPtr { }

    /// <summary>
    /// ReleaseMap uses the node allocator at +12 and frees the head node whose pointer is at +24;
    /// CreateHeadNode allocates from that same allocator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct ea
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct const_iterator { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ec { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct eg { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ei { }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct MovieTitleVector
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct const_iterator { }
    }

    /// <summary>
    /// The movie sits at +0 and the title at +36; the vector helpers step 68 bytes, so element n
    /// starts at n·68, and the third element is at 136.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 68)] internal struct MovieTitleElement { }

    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct er { }
    [StructLayout(LayoutKind.Sequential, Size = 316)] internal struct es { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct et { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ex { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct fb { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct fc { }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct fd
    {
        [StructLayout(LayoutKind.Sequential, Size = 332)] internal struct _Node { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct fe { }
    /// <summary>
    /// The aux block pointer sits at +0 and is freed by ReleaseContainerAux; fo and fr are cast to
    /// fm for that call, so they keep the same 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fm { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fo { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fq { }
    /// <summary>
    /// The deque's container base, released through ReleaseDequeContainerAux, which casts it to fm.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fr { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ft { }
    /// <summary>
    /// Used only by address: it is the member at +12 of ea that AllocateMapNodes and FreeNode
    /// receive.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct fu { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct fv { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fw { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fx { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fy { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fz { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ga { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct gb { }

    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
    internal struct _Undefined_move_tag { }
    internal struct _Swap_move_tag { }
    internal struct _Range_checked_iterator_tag { }
    internal struct forward_iterator_tag { }
    internal struct random_access_iterator_tag { }

    internal struct tr1
    {
        /// <summary>
        /// Uses at +0, the owned pointer at +4 (GetRefCountPointer), weak count at +12.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Ref_count_base { }
        /// <summary>
        /// DecrementRefCount casts the 16-byte control block to this type, so its size must match
        /// _Ref_count_base.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct gc { }
        /// <summary>
        /// Deque copy and construct loops step 8 bytes per element; SetRefPtrValue stores the menu
        /// pointer and its control block in it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ep { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fp { }
    }
}
