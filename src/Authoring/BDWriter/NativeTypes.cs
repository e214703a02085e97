using System.Runtime.InteropServices;

namespace Authoring.BDWriter
{
    /// <summary>
    /// A drive selected for writing: an AS_Device (CastToAsDevice), freed with DeleteDevice.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct Device { }

    /// <summary>
    /// The media a drive is locked for; IsBdTargetCompatible switches on the numbers.
    /// </summary>
    internal enum Target
    {
        ENT_TARGET_BD = 0,
        ENT_TARGET_DVD = 1,
    }

    internal struct d
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct Project { }

        /// <summary>
        /// Step at +0, restart count at +4, last progress at +8 (InitProgressCalculator).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal struct ProgressCalculator { }

        /// <summary>
        /// One menu: its background movie at +0, the movie's title at +56 (GetMenuTitle) and the
        /// title's page at +88. Made with @new, freed with DestroyMenu.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 120)]
        internal struct Menu
        {
            [FieldOffset(0)] public AS_HDMV_Movie movie;
            [FieldOffset(88)] public AS_HDMV_Page page;
        }
    }

    /// <summary>
    /// The writer's native state: the project, the progress calculator and the three GC-handle
    /// slots that the engine's write callback reaches through its context. Freed with
    /// DestroyWriterResource.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WriterResource
    {
        public d.Project project;
        public d.ProgressCalculator calculator;
        public msclr.MessageHandle message;
        public msclr.ProgressHandle progress;
        public msclr.CancelHandle cancel;
    }

    internal static class Debug
    {
        internal static void DebugAssert(bool condition)
        {
            System.Diagnostics.Debug.Assert(condition);
        }
    }
}
