using System.Runtime.InteropServices;

// The engine's handle types. Every handle starts with the engine's Impl* at +0 (AS_Object); the
// AS_Object1 family keeps inline state up to +31, and AS_HDMV_Object adds an int at +32.

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AS_Object { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_Object1 { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_Object2 { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_Object3 { }

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct AS_HDMV_Object { }

/// <summary>
/// A string handed to or from the engine: its UTF-16, zero-terminated characters at +0. The
/// engine keeps the characters it hands out until its next call of the same kind.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AS_String { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AS_Point { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AS_Seconds { }

internal struct AS_Message
{
    /// <summary>
    /// The languages the engine's messages come in.
    /// </summary>
    internal enum Language
    {
        English = 0,
        German = 1,
    }
}

/// <summary>
/// The engine's result codes; 0 is success.
/// </summary>
internal enum AS_Error
{
    OK = 0,
    NotInitialized = 1,
    InvalidArgument = 2,
    NoSuchDevice = 3,
    DeviceBusy = 4,
    StreamError = 5,
    CapacityError = 6,
    HardwareError = 7,
    Cancelled = 8,
    ImageError = 9,
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AS_Device
{
    internal struct Impl { }

    /// <summary>
    /// The disc in a device, as AS_HDMV_GetDeviceMedia fills it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Media
    {
        /// <summary>
        /// The engine's media codes; IsBdTargetCompatible reads them as numbers.
        /// </summary>
        internal enum Type { }

        public int present;
        public int trayOpen;
        public int writeProtected;
        public Type type;
        public ulong capacity;
    }

    /// <summary>
    /// What a device writes, as AS_HDMV_GetDeviceInfo reports it.
    /// </summary>
    internal enum Writes : uint
    {
        BD = 1,
        DVD = 2,
    }
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AS_HDMV_Project
{
    internal struct Impl { }

    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct ID { }
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Clip
{
    internal struct Impl { }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct Track { }
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Stream { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_GStream { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_IGStream { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_PlayList { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_PlayItem { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_UOMask { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Session { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Menu { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Page { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Button { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Palette { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_GObject { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_CommandList { internal struct Impl { } }

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AS_HDMV_Command
{
    internal struct Impl { }

    /// <summary>
    /// Status at +0, kind tag at +4, a 64-byte payload from +8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)]
    internal struct Operand { }
}
