/*
 * Opaque 32-byte native title value, laid out sequentially, whose assignment and destruction are
 * left to Module1 routines.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal unsafe struct AS_HDMV_Title
{
    public static void AssignFrom(AS_HDMV_Title* target, AS_HDMV_Title* source)
    {
        Module1.AssignTitle(target, source);
    }

    public static void Destroy(AS_HDMV_Title* title)
    {
        Module1.ReleaseTitle(title);
    }
}
