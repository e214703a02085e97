/*
 * Tests that proxies share one engine whose last uninitialize stops it, that messages follow the
 * language code passed to initialize, and how ToManagedException picks a managed exception type
 * from an engine error code.
 */
using Authoring.DiscCreator;
using Xunit;

namespace Authoring.BDWriter.Tests
{
    public unsafe class EngineTests
    {
        [Fact]
        public void LastUninitializeQuitsTheEngine()
        {
            // The AVCHD proxy initializes and uninitializes while the BDMV fixture still holds the
            // engine, so the engine keeps running and Drives is just empty. Once the fixture's own
            // uninitialize runs as the last one, Drives throws.
            var bdmv = new BDMVLibraryProxy();
            var avchd = new AVCHDLibraryProxy();
            using (new DriveFolders(bdmv))
            {
                avchd.initialize("en");
                avchd.uninitialize();
                Assert.Empty(bdmv.Drives);
            }
            var e = Assert.Throws<AuthorScriptException>(() => bdmv.Drives);
            Assert.Equal("The engine is not running", e.Message);
        }

        [Fact]
        public void MessagesComeInTheLanguageOfTheCode()
        {
            // The "de-DE" language code makes error messages come back in German.
            using (var drives = new DriveFolders(lang: "de-DE"))
            {
                var e = Assert.Throws<InvalidStreamError>(() => drives.Library.createCreator().addMovie("/nowhere/a.m2ts"));
                Assert.Equal("Der Stream kann nicht gelesen werden (/nowhere/a.m2ts)", e.Message);
            }
        }

        [Fact]
        public void ToManagedExceptionByEngineCode()
        {
            // With the HardwareError code and IsStreamError both set, the code decides, so the
            // result is HardwareError.
            var both = new AuthorScriptException((int)AS_Error.HardwareError, null) { IsStreamError = true };
            Assert.IsType<HardwareError>(Module1.ToManagedException(both));
            Assert.IsType<InvalidStreamError>(Module1.ToManagedException(new AuthorScriptException((int)AS_Error.StreamError, null)));
            // Both Cancelled and CapacityError map to ProxyException, and each has only its own
            // flag set.
            var cancelled = Assert.IsType<ProxyException>(Module1.ToManagedException(new AuthorScriptException((int)AS_Error.Cancelled, null)));
            Assert.True(cancelled.IsCancelled);
            Assert.False(cancelled.IsCapacityError);
            var capacity = Assert.IsType<ProxyException>(Module1.ToManagedException(new AuthorScriptException((int)AS_Error.CapacityError, null)));
            Assert.True(capacity.IsCapacityError);
            Assert.False(capacity.IsCancelled);
        }
    }
}
