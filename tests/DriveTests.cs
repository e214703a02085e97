/*
 * Tests drive listing and locking through a library's Drives: which drives each library lists
 * according to their writes fact, what MediaCapacity reports, how Lock turns each folder state
 * into a DriveLockException code, and that a held lock keeps the drive busy.
 */
using System.Linq;
using Authoring.DiscCreator;
using Xunit;

namespace Authoring.BDWriter.Tests
{
    public class DriveTests
    {
        [Fact]
        public void EachLibraryListsItsWriters()
        {
            using (var drives = new DriveFolders())
            {
                // The product fact supplies the text after the two spaces in ToString.
                drives.Add("a", "product=BD-RE writes=BD");
                drives.Add("b", "product=DVD-RW writes=DVD");
                drives.Add("c", "product=Combo writes=BD,DVD");
                Assert.Equal(new[] { "a  BD-RE", "c  Combo" }, drives.Library.Drives.Select(d => d.ToString()));
                // This AVCHD proxy is never initialized, yet it lists drives because the fixture's
                // library already has the engine running. It lists only DVD writers, so the combo
                // drive appears in both lists.
                Assert.Equal(new[] { "b  DVD-RW", "c  Combo" }, new AVCHDLibraryProxy().Drives.Select(d => d.ToString()));
            }
        }

        [Fact]
        public void MediaCapacityIsNullWithNoDisc()
        {
            using (var drives = new DriveFolders())
            {
                // 25000000000 is beyond int range, so it comes back as a ulong.
                drives.Add("full", "writes=BD media=1 capacity=25000000000");
                // With no media fact, MediaCapacity is null rather than zero.
                drives.Add("empty", "writes=BD");
                Assert.Equal(25000000000UL, drives.Drive("full").MediaCapacity);
                Assert.Null(drives.Drive("empty").MediaCapacity);
            }
        }

        [Fact]
        public void LockMapsEachMediaFault()
        {
            using (var drives = new DriveFolders())
            {
                // Each drive maps to one code. No media gives MEDIA_NOT_PRESENT even with the tray
                // closed, and an open tray with media gives MEDIA_ERROR. protected=yes gives
                // WRITE_PROTECTED, and media type 9, which is not in the BD list in RulesTests,
                // gives MEDIA_INCOMPATIBLE.
                drives.Add("nodisc", "writes=BD tray=closed");
                drives.Add("open", "writes=BD media=1 tray=open");
                drives.Add("locked", "writes=BD media=1 protected=yes");
                drives.Add("dvd", "writes=BD media=9");
                foreach (var (name, code) in new[] {
                    ("nodisc", DriveLockException.Code.MEDIA_NOT_PRESENT), ("open", DriveLockException.Code.MEDIA_ERROR),
                    ("locked", DriveLockException.Code.WRITE_PROTECTED), ("dvd", DriveLockException.Code.MEDIA_INCOMPATIBLE) })
                {
                    var drive = drives.Drive(name);
                    Assert.Equal(code, Assert.Throws<DriveLockException>(() => drive.Lock).ErrorCode);
                }
                // The drive object is fetched before its folder is deleted, so Lock runs against a
                // vanished drive and falls back to the DEFAULT code.
                var gone = drives.Drive("dvd");
                System.IO.Directory.Delete(System.IO.Path.Combine(drives.Root, "devices", "dvd"), true);
                Assert.Equal(DriveLockException.Code.DEFAULT, Assert.Throws<DriveLockException>(() => gone.Lock).ErrorCode);
            }
        }

        [Fact]
        public void ALockedDriveIsBusyUntilItsLockIsDisposed()
        {
            using (var drives = new DriveFolders())
            {
                drives.Add("bd", "writes=BD media=1 capacity=1000");
                var drive = drives.Drive("bd");
                var first = drive.Lock;
                // A second lock while the first is still held fails with DEFAULT and a message
                // naming the drive. After the first is disposed, the drive can be locked again.
                var e = Assert.Throws<DriveLockException>(() => drive.Lock);
                Assert.Equal(DriveLockException.Code.DEFAULT, e.ErrorCode);
                Assert.Equal("The device is in use (bd)", e.Message);
                first.Dispose();
                drive.Lock.Dispose();
            }
        }
    }
}
