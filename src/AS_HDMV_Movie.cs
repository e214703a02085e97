/*
 * Opaque 36-byte native movie value, laid out sequentially, whose assignment and release are left
 * to Module1 routines.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal unsafe struct AS_HDMV_Movie
{
    internal struct Impl { }

    public static void AssignFrom(AS_HDMV_Movie* target, AS_HDMV_Movie* source)
    {
        Module1.AssignMovie(target, source);
    }

    public static void Destroy(AS_HDMV_Movie* movie)
    {
        Module1.ReleaseMovie(movie);
    }
}
