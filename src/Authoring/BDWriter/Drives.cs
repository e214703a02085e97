/*
 * Exposes the authoring engine's drives and writers through the ILibrary, IDrive and IMenuData
 * interfaces. The BDMV and AVCHD library proxies share one engine, which is started and stopped
 * through Engine's use count. Each proxy lists drives from Drives, filtered by what they write,
 * and wraps each drive in a DriveProxy with its target. A Drive holds only names, so reading its
 * capacity rescans the engine's list to find its index, then opens, queries and releases a device
 * handle. Device errors raised while locking become DriveLockException codes, and engine errors
 * can be wrapped for callers as ProxyException.
 */
using System;
using System.Collections.Generic;
using Authoring.DiscCreator;

namespace Authoring.BDWriter
{
    internal struct Drive
    {
        /// <summary>
        /// The engine's drive name; it is also the key indexOf uses to find the drive's index
        /// again.
        /// </summary>
        public string name;
        public string product;   

        /// <summary>
        /// Bytes of the disc in the drive; null with no disc.
        /// </summary>
        internal unsafe ulong? MediaCapacity
        {
            get
            {
                // Initialised before the try so the finally releases it even when the index lookup
                // or the media query fails.
                AS_Device device;
                AS_Device.Media media;
                Module1.InitDevice(&device);
                try
                {
                    // The index is looked up by name on every read; a name no longer listed yields
                    // uint.MaxValue, and the engine's result code goes through ThrowIfAuthorError.
                    Module1.ThrowIfAuthorError(Module1.AS_HDMV_QueryDevice(Drives.indexOf(name), &device));
                    Module1.ThrowIfAuthorError(Module1.AS_HDMV_GetDeviceMedia(&device, &media));
                }
                finally
                {
                    Module1.ReleaseDevice(&device);
                }
                // media is read after the device is released; a nonzero present flag returns the
                // capacity, and zero gives null.
                return 0 != media.present ? media.capacity : (ulong?)null;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}  {1}", name, product);
        }
    }

    [Library]
    public sealed class BDMVLibraryProxy : ILibrary
    {
        public void initialize(string lang_code)
        {
            Engine.initialize(lang_code);
        }

        public void uninitialize()
        {
            Engine.uninitialize();
        }

        public IEnumerable<IDrive> Drives
        {
            get
            {
                List<IDrive> drives = new List<IDrive>();
                // The list is built anew on each read, so the result is a snapshot of the
                // BD-writing drives at that moment.
                foreach (Drive drive in Authoring.BDWriter.Drives.getBD())
                {
                    drives.Add(new DriveProxy(drive, Target.ENT_TARGET_BD));
                }
                return drives;
            }
        }

        public ICreator createCreator()
        {
            return new CreatorProxy(Writer.Type.BDMV);
        }
    }

    [Library]
    public sealed class AVCHDLibraryProxy : ILibrary
    {
        public void initialize(string lang_code)
        {
            Engine.initialize(lang_code);
        }

        public void uninitialize()
        {
            Engine.uninitialize();
        }

        public IEnumerable<IDrive> Drives
        {
            get
            {
                List<IDrive> drives = new List<IDrive>();
                // Lists DVD-writing drives with the DVD target, while createCreator below makes a
                // creator of the AVCHD type.
                foreach (Drive drive in Authoring.BDWriter.Drives.getDVD())
                {
                    drives.Add(new DriveProxy(drive, Target.ENT_TARGET_DVD));
                }
                return drives;
            }
        }

        public ICreator createCreator()
        {
            return new CreatorProxy(Writer.Type.AVCHD);
        }
    }

    public sealed class DriveProxy : IDrive
    {
        private readonly Drive drive;
        private readonly Target target;

        internal DriveProxy(Drive drive, Target target)
        {
            this.drive = drive;
            this.target = target;
        }
        
        public IDriveLock Lock
        {
            get
            {
                // Only errors raised while building the lock are translated; exceptions other than
                // DeviceError and its subclasses pass through unchanged.
                try             
                {
                    return new DriveLockProxy(drive, target);
                }

                catch (MediaWriteProtected e)
                {
                    throw new DriveLockException(DriveLockException.Code.WRITE_PROTECTED, e);
                }

                catch (MediaIncompatible e)
                {
                    throw new DriveLockException(DriveLockException.Code.MEDIA_INCOMPATIBLE, e);
                }

                catch (MediaNotPresent e)
                {
                    throw new DriveLockException(DriveLockException.Code.MEDIA_NOT_PRESENT, e);
                }

                catch (TrayOpen e)
                {
                    // An open tray is reported as a general media error rather than as absent
                    // media.
                    throw new DriveLockException(DriveLockException.Code.MEDIA_ERROR, e);
                }

                catch (DeviceError e)
                {
                    // The base DeviceError is caught after its four subclasses, as C# requires, so
                    // any other device error maps to DEFAULT.
                    throw new DriveLockException(DriveLockException.Code.DEFAULT, e);
                }
            }
        }

        public ulong? MediaCapacity
        {
            get
            {
                // Each read queries the engine again; the value is not cached.
                return drive.MediaCapacity;
            }
        }

        public sealed override string ToString()
        {
            return drive.ToString();
        }
    }

    /// <summary>
    /// Holds the writer's menu data behind IMenuData; both properties are plain fields and stay
    /// null until set.
    /// </summary>
    public sealed class MenuDataProxy : IMenuData
    {
        private Writer.TopMenuData mTop;
        private List<Writer.ChapterMenuData> mChapters;

        internal Writer.TopMenuData Top
        {
            get { return this.mTop; }
            set { this.mTop = value; }
        }

        internal List<Writer.ChapterMenuData> Chapters
        {
            get { return this.mChapters; }
            set { this.mChapters = value; }
        }
    }

    /// <summary>
    /// The engine's drives, read anew on each call.
    /// </summary>
    internal static class Drives
    {
        internal static List<Drive> getBD()
        {
            return query(AS_Device.Writes.BD);
        }

        internal static List<Drive> getDVD()
        {
            return query(AS_Device.Writes.DVD);
        }

        /// <summary>
        /// The engine's index of the named drive, uint.MaxValue when it has none of that name.
        /// </summary>
        internal static uint indexOf(string name)
        {
            // query(0) keeps every device in engine order, so a list position equals the engine
            // index; FindIndex returns -1 for no match, and the cast to uint turns that into
            // uint.MaxValue. With two drives and the second one's name, the result is 1.
            return (uint)query(0).FindIndex(drive => drive.name == name);
        }

        /// <summary>
        /// The drives that write any of `writes`; with 0, every drive, in the engine's order.
        /// </summary>
        static unsafe List<Drive> query(AS_Device.Writes writes)
        {
            var drives = new List<Drive>();
            uint count;
            // The count is read once, and devices are then queried by index from 0 to count-1.
            Module1.ThrowIfAuthorError(Module1.AS_HDMV_GetDeviceCount(&count));
            for (uint index = 0; index < count; index++)
            {
                AS_Device device;
                AS_String name, product;
                uint flags;
                // Each device handle is initialised and released within its own iteration, so a
                // throw at one index leaves no handle open.
                Module1.InitDevice(&device);
                try
                {
                    Module1.ThrowIfAuthorError(Module1.AS_HDMV_QueryDevice(index, &device));
                    Module1.ThrowIfAuthorError(Module1.AS_HDMV_GetDeviceInfo(&device, &name, &product, &flags));
                    // A writes value of 0 keeps every drive; otherwise a drive is kept when its
                    // flags share any bit with writes.
                    if (0 == writes || 0 != (flags & (uint)writes))
                        drives.Add(new Drive { name = Module1.GetAsStringText(&name), product = Module1.GetAsStringText(&product) });
                }
                finally
                {
                    Module1.ReleaseDevice(&device);
                }
            }
            return drives;
        }
    }

    public static class Engine
    {
        /// <summary>
        /// Only the first user starts the engine, with the message language of `lang_code`, in a
        /// work folder under the temporary folder.
        /// </summary>
        public static unsafe void initialize(string lang_code)
        {
            // The shared use count is raised atomically, and only the call that takes it from 0 to
            // 1 sets the language and starts the engine; later calls just add to the count.
            if (1 == System.Threading.Interlocked.Increment(ref Module1.engineUsers))
            {
                Module1.ThrowIfAuthorError(Module1.AS_HDMV_SetMessageLanguage(toLanguage(lang_code)));
                // The work folder is always the fixed name AS_HDMV under the temporary folder,
                // shared by every user of the engine.
                string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "AS_HDMV");
                // CallWithAsStrings turns the folder into an engine string, and the callback casts
                // it to AS_String* for AS_HDMV_Init, whose code goes through ThrowIfAuthorError.
                Module1.ThrowIfAuthorError(Module1.CallWithAsStrings(new[] { folder }, path => Module1.AS_HDMV_Init((AS_String*)path)));
            }
        }

        /// <summary>
        /// "de" and its regions ("de-AT") give German; any other code gives English.
        /// </summary>
        static AS_Message.Language toLanguage(string lang_code)
        {
            // A null code gives English; the prefix test ignores case, so "DE-ch" also gives
            // German.
            if (null != lang_code && lang_code.StartsWith("de", StringComparison.OrdinalIgnoreCase))
                return AS_Message.Language.German;
            return AS_Message.Language.English;
        }

        public static void uninitialize()
        {
            // Each uninitialize pairs with an earlier initialize: only the call that brings the
            // count back to 0 quits the engine, and the result of Quit is not checked.
            if (0 == System.Threading.Interlocked.Decrement(ref Module1.engineUsers))
            {
                Module1.AS_HDMV_Quit();
            }
        }
    }

    public sealed class ProxyException : LibraryError
    {
        /// <summary>
        /// Keeps the engine's message and holds the source as the inner exception; only the cancel
        /// and capacity flags are carried over.
        /// </summary>
        internal ProxyException(AuthorScriptException source) : base(source.Message, source)
        {
            this.IsCancelled = source.IsCancelled;
            this.IsCapacityError = source.IsCapacityError;
        }
    }
}
