using System.Runtime.InteropServices;

// The GC-handle holders and native string headers of the mixed assembly.

namespace msclr
{
    /// <summary>
    /// GCHandle slot for the message callback (InitMessageHandle, SetMessageAction).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct MessageHandle { }

    /// <summary>
    /// GCHandle slot for the progress callback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ProgressHandle { }

    /// <summary>
    /// GCHandle slot for the cancel query.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CancelHandle { }
}

namespace Authoring
{
    /// <summary>
    /// An HGlobal ANSI copy of a managed string, pointer at +0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NativeStringA { }

    /// <summary>
    /// An HGlobal UTF-16 copy of a managed string, pointer at +0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NativeStringW { }
}

/// <summary>
/// Cached header (+0 to +11) in front of a std::string at +12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct NativeString { }

/// <summary>
/// Cached header (+0 to +11) in front of a std::wstring at +12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct NativeWideString { }

internal struct type_info { }
