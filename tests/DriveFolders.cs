/*
 * Builds a temporary tree of drive folders and initializes a library over it. The constructor sets
 * AS_HDMV_DEVICES to Root/devices through libc setenv before initialize, so the library reads its
 * drives from there. Because every fixture sets the same process-wide variable, tests in the
 * assembly run one at a time. Add, Stream and Bytes write files under Root, Drive finds a drive by
 * its folder name, and Dispose uninitializes the library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Authoring.BDWriter;
using Authoring.DiscCreator;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Authoring.BDWriter.Tests
{
    /// <summary>
    /// A drive folder tree for the engine stand-in (AS_HDMV_DEVICES) and an initialized library.
    /// </summary>
    public sealed class DriveFolders : IDisposable
    {
        /// <summary>
        /// The overwrite value of 1 replaces the value a previous fixture set.
        /// </summary>
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        /// <summary>
        /// Each fixture gets its own new temporary directory.
        /// </summary>
        public readonly string Root = Directory.CreateTempSubdirectory("bdwriter-test").FullName;
        public readonly ILibrary Library;

        public DriveFolders(ILibrary library = null, string lang = "en")
        {
            Directory.CreateDirectory(Path.Combine(Root, "devices"));
            setenv("AS_HDMV_DEVICES", Path.Combine(Root, "devices"), 1);
            Library = library ?? new BDMVLibraryProxy();
            Library.initialize(lang);
        }

        /// <summary>
        /// A drive folder; `facts` are drive.txt's lines, separated by spaces.
        /// </summary>
        public string Add(string name, string facts)
        {
            var folder = Path.Combine(Root, "devices", name);
            Directory.CreateDirectory(folder);
            // For example, "writes=BD media=1" is written as "writes=BD\nmedia=1\n".
            File.WriteAllText(Path.Combine(folder, "drive.txt"), facts.Replace(' ', '\n') + "\n");
            return folder;
        }

        /// <summary>
        /// A transport stream of `packets` 188-byte packets.
        /// </summary>
        public string Stream(string name, int packets = 4)
        {
            var bytes = new byte[188 * packets];
            // The first byte of each 188-byte packet is 0x47 and every other byte is zero, so the
            // default 4 packets make 752 bytes.
            for (int at = 0; at < bytes.Length; at += 188) bytes[at] = 0x47;
            return Bytes(name, bytes);
        }

        public string Bytes(string name, byte[] bytes)
        {
            var path = Path.Combine(Root, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        public IDrive Drive(string name)
        {
            // A drive's ToString is its folder name, two spaces, then its product, so matching on
            // name plus two spaces keeps "bd" from matching "bd2". Single throws unless exactly
            // one drive matches.
            return Library.Drives.Single(drive => drive.ToString().StartsWith(name + "  "));
        }

        public void Dispose()
        {
            Library.uninitialize();
        }
    }
}
