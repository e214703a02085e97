/*
 * Tests an ICreator end to end against the drive folders that DriveFolders builds: adding movies,
 * writing to a locked drive, and how write errors reach the caller. Most tests go through Write.
 * It opens a creator, locks the named drive, applies the test's setup, adds each movie group,
 * links titles, writes, and then reads the disc.txt that the write leaves in the drive's folder.
 * The expected disc texts show how movie groups become titles, and how each title end either jumps
 * to the next title or stops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Authoring.DiscCreator;
using Xunit;

namespace Authoring.BDWriter.Tests
{
    public class CreatorTests
    {
        [Fact]
        public void AddMovieTakesTransportStreamsAsTheyAre()
        {
            using (var drives = new DriveFolders())
            using (var creator = drives.Library.createCreator())
            {
                // addMovie takes one path or an array of paths and returns true for files made of
                // 188-byte packets. A file that does not start with 0x47 returns false rather than
                // throwing, while a path that does not exist throws InvalidStreamError.
                Assert.True(creator.addMovie(drives.Stream("a.m2ts")));
                Assert.True(creator.addMovie(new[] { drives.Stream("b.m2ts"), drives.Stream("c.m2ts") }));
                Assert.False(creator.addMovie(drives.Bytes("d.mpg", new byte[] { 0, 0, 1, 0xBA })));
                Assert.Throws<InvalidStreamError>(() => creator.addMovie(Path.Combine(drives.Root, "missing.m2ts")));
            }
        }

        /// <summary>
        /// Each params entry is passed to one addMovie call, so each inner array becomes one title.
        /// disc.txt is read only after the creator and the lock have both been disposed.
        /// </summary>
        static string Write(DriveFolders drives, string drive, Action<ICreator> setup, params string[][] movies)
        {
            using (var creator = drives.Library.createCreator())
            using (var driveLock = drives.Drive(drive).Lock)
            {
                creator.VolumeLabel = "HOLIDAY";
                setup(creator);
                foreach (var movie in movies) creator.addMovie(movie);
                // setupLinks runs after every movie is added and before write, and the title jumps
                // in the expected texts come from it.
                creator.setupLinks();
                creator.write(driveLock);
            }
            return File.ReadAllText(Path.Combine(drives.Root, "devices", drive, "disc.txt"));
        }

        [Fact]
        public void WriteGoesToTheLockedDrive()
        {
            using (var drives = new DriveFolders())
            {
                // The facts become drive.txt lines that make a BD writer with media type 1 and a
                // capacity of 100000.
                drives.Add("bd", "writes=BD media=1 capacity=100000");
                var progress = new List<double>();
                var messages = new List<string>();
                var disc = Write(drives, "bd", creator =>
                {
                    creator.IsNtsc = true;
                    creator.Eject = true;
                    creator.OnProgress = progress.Add;
                    creator.OnMessage = messages.Add;
                }, new[] { drives.Stream("a.m2ts") }, new[] { drives.Stream("b.m2ts"), drives.Stream("c.m2ts", 2) });
                // Title 1 jumps to title 2 and the last title stops. IsNtsc gives "video NTSC",
                // and with no menu the top menu is none and first play goes to title 1.
                Assert.Equal("format BDMV\nlabel HOLIDAY\nvideo NTSC\n" +
                    "title 1 movie 00001.m2ts end jump title 2\ntitle 2 movie 00002.m2ts 00003.m2ts end stop\n" +
                    "first play jump title 1\ntop menu none\n", disc);
                // c.m2ts was made with 2 packets, so a length of 376 bytes shows the stream was
                // copied without change.
                Assert.Equal(188 * 2, new FileInfo(Path.Combine(drives.Root, "devices", "bd", "BDMV", "STREAM", "00003.m2ts")).Length);
                Assert.Equal(0.0, progress.First());
                Assert.Equal(1.0, progress.Last());
                // Progress starts at 0, ends at 1, and never goes down between reports.
                Assert.Equal(progress.OrderBy(p => p), progress);
                Assert.Contains("Writing 00001.m2ts", messages);
                // Eject was set, and afterwards a new lock fails with MEDIA_ERROR, the same code
                // that DriveLockTests gets for a drive with its tray open.
                Assert.Equal(DriveLockException.Code.MEDIA_ERROR, Assert.Throws<DriveLockException>(() => drives.Drive("bd").Lock).ErrorCode);
            }
        }

        [Fact]
        public void WriteErrorsReachTheHost()
        {
            using (var drives = new DriveFolders())
            {
                drives.Add("bd", "writes=BD media=1 capacity=100000");
                drives.Add("small", "writes=BD media=1 capacity=100");
                // Add returns the drive folder, and a plain file named BDMV is placed there, so
                // the write fails with HardwareError.
                File.WriteAllText(Path.Combine(drives.Add("broken", "writes=BD media=1 capacity=100000"), "BDMV"), "");
                var stream = new[] { drives.Stream("a.m2ts") };
                var e = Assert.Throws<ProxyException>(() => Write(drives, "bd", creator =>
                {
                    bool started = false;
                    // IsCancelled turns true after the first progress report, so the write stops
                    // once it has started and surfaces as a ProxyException with IsCancelled set.
                    creator.OnProgress = p => started = true;
                    creator.IsCancelled = () => started;
                }, stream));
                Assert.True(e.IsCancelled);
                // One default stream is 4 packets of 188 bytes, 752 bytes in all, which exceeds
                // capacity=100, so a capacity error results.
                Assert.True(Assert.Throws<ProxyException>(() => Write(drives, "small", creator => { }, stream)).IsCapacityError);
                Assert.Throws<HardwareError>(() => Write(drives, "broken", creator => { }, stream));
            }
        }

        [Fact]
        public void AvchdGoesToADvdDrive()
        {
            using (var drives = new DriveFolders(new AVCHDLibraryProxy()))
            {
                drives.Add("dvd", "writes=DVD media=10 capacity=100000");
                var disc = Write(drives, "dvd", creator => { }, new[] { drives.Stream("a.m2ts") });
                // The AVCHD library writes to a DVD drive with media type 10, names streams .MTS,
                // and gives "video PAL" when IsNtsc is left unset.
                Assert.StartsWith("format AVCHD\nlabel HOLIDAY\nvideo PAL\ntitle 1 movie 00001.MTS end stop\n", disc);
            }
        }
    }
}
