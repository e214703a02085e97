/*
 * Declares five native structs with no managed fields. Each exposes only a static AssignFrom that
 * passes its target and source pointers unchanged to one Module1 routine, so what the copy does,
 * and which pointers are valid, rests with those routines.
 */
namespace StdLib
{
    internal unsafe struct NativeCopyTarget
    {
        /// <summary>
        /// Forwards both pointers to AssignLocaleRef; nothing else runs here.
        /// </summary>
        public static void AssignFrom(NativeCopyTarget* target, NativeCopyTarget* source)
        {
            Module1.AssignLocaleRef(target, source);
        }
    }

    internal unsafe struct NativeCopySource
    {
        public static void AssignFrom(NativeCopySource* target, NativeCopySource* source)
        {
            Module1.AssignNativeCopySource(target, source);
        }
    }

    internal unsafe struct NativeCopyPair
    {
        public static void AssignFrom(NativeCopyPair* target, NativeCopyPair* source)
        {
            Module1.AssignVectorAllocator(target, source);
        }
    }

    internal unsafe struct NativeCopyCell
    {
        public static void AssignFrom(NativeCopyCell* target, NativeCopyCell* source)
        {
            Module1.AssignDequeAllocator(target, source);
        }
    }

    internal unsafe struct NativeCopyRecord
    {
        public static void AssignFrom(NativeCopyRecord* target, NativeCopyRecord* source)
        {
            Module1.AssignAllocator(target, source);
        }
    }
}
