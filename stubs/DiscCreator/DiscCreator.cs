// Stand-in for the host program's contract (Authoring.DiscCreator): the host that loads this
// plug-in is not part of this repository. Members exactly as the proxies call them.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Authoring.DiscCreator
{
    /// <summary>
    /// Marks the classes the host loads as libraries.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LibraryAttribute : Attribute { }

    public interface ILibrary
    {
        void initialize(string lang_code);
        void uninitialize();
        IEnumerable<IDrive> Drives { get; }
        ICreator createCreator();
    }

    public interface IDrive
    {
        IDriveLock Lock { get; }
        ulong? MediaCapacity { get; }
    }

    public interface IDriveLock : IDisposable { }

    public interface IMenuData { }

    public interface ICreator : IDisposable
    {
        IMenuData createMenuData(MenuTemplate menu_template, string top_bg_movie, IEnumerable<ChapterBgInfo> chapter_bg_movies);
        bool addMovie(IEnumerable<string> streams);
        bool addMovie(string movie_file);
        void buildMenu(IMenuData data);
        void setupLinks();
        void write(IDriveLock drive_lock);
        string VolumeLabel { get; set; }
        bool Eject { get; set; }
        bool SkipMenuOnFirstPlay { get; set; }
        RepeatMode RepeatMode { get; set; }
        Action<string> OnMessage { get; set; }
        Action<double> OnProgress { get; set; }
        Func<bool> IsCancelled { get; set; }
        bool IsNtsc { get; set; }
    }

    public enum RepeatMode
    {
        None = 0,
        RepeatEach = 1,
        RepeatAll = 2,
    }

    public sealed class MenuTemplate
    {
        public sealed class Button
        {
            public Point Position { get; set; }
            public string OverlayImage { get; set; }
        }

        public sealed class TopMenu
        {
            public Button Play { get; set; }
            public Button Chapter { get; set; }
        }

        public sealed class ChapterMenu
        {
            public IEnumerable<Button> Chapters { get; set; }
            public Button Top { get; set; }
            public Button Prev { get; set; }
            public Button Next { get; set; }
            public Button First { get; set; }
        }

        public TopMenu Top { get; set; }
        public ChapterMenu Chapter { get; set; }
    }

    /// <summary>
    /// A chapter menu's background movie and the movies its buttons play, in button order.
    /// </summary>
    public sealed class ChapterBgInfo
    {
        public string file;
        public int[] linkedMovieIndex;
    }

    public class LibraryError : Exception
    {
        public LibraryError(string message, Exception inner) : base(message, inner) { }

        public bool IsCancelled { get; set; }
        public bool IsCapacityError { get; set; }
    }

    public sealed class HardwareError : LibraryError
    {
        public HardwareError(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class InvalidStreamError : LibraryError
    {
        public InvalidStreamError(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class DriveLockException : LibraryError
    {
        public enum Code
        {
            DEFAULT,
            WRITE_PROTECTED,
            MEDIA_INCOMPATIBLE,
            MEDIA_NOT_PRESENT,
            MEDIA_ERROR,
        }

        public DriveLockException(Code code, Exception inner) : base(inner.Message, inner)
        {
            this.ErrorCode = code;
        }

        public Code ErrorCode { get; }
    }
}
