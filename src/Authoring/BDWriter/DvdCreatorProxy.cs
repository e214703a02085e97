/*
 * Adapts the ICreator and IDriveLock interfaces onto Writer and DriveLock. CreatorProxy keeps the
 * disc settings and handlers in its own fields. It calls maybeCreateWriter before each addMovie,
 * then forwards buildMenu, setupLinks and write to that writer. Those three calls assert that a
 * writer exists, so movies must be added first. createMenuData turns a MenuTemplate and the
 * chapter background movies into a MenuDataProxy, which buildMenu later unpacks, and each method
 * that calls into the writer converts an AuthorScriptException through Module1.ToManagedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Authoring.BDWriter;
using Authoring.DiscCreator;

namespace Authoring.BDWriter {
    /// <summary>
    /// Wraps a DriveLock so callers hold only the interface; CreatorProxy.write casts back and
    /// hands Lock to the Writer, and Dispose releases the drive through the wrapped lock.
    /// </summary>
    public sealed class DriveLockProxy : IDriveLock {
        readonly DriveLock @lock;

        internal DriveLockProxy (Drive drive, Target target) {
            // DriveLock's constructor selects and checks the drive, so a failed check throws out
            // of here and no proxy is created.
            @lock = new DriveLock(drive, target);
        }

        void disposeManaged () {
        }

        internal DriveLock Lock {
            get { return @lock; }
        }
        protected void Dispose (bool disposing) {
            if (disposing) {
                // The finally releases the drive lock even if disposeManaged throws.
                try { disposeManaged(); }
                finally { @lock.Dispose(); }
            }
        }

        public void Dispose () {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    public sealed partial class CreatorProxy : ICreator {

        string volumeLabel;
        bool eject;
        bool skipMenuOnFirstPlay;
        Authoring.DiscCreator.RepeatMode repeatMode;
        Action<string> messageHandler;
        Action<double> progressHandler;
        Func<bool> isCancelled;
        bool isNtsc;

        readonly Writer.Type type;

        Writer writer;

        internal CreatorProxy (Writer.Type type) {
            this.type = type;
        }

        /// <summary>
        /// Disposing through IDisposable and then clearing the field makes a second call do
        /// nothing.
        /// </summary>
        void disposeWriter () {
            if (null != writer)
                ((IDisposable)writer).Dispose();
            writer = null;
        }

        /// <summary>
        /// Only the template and the arguments are read, not the writer, so this can run before any
        /// movie is added. Each ChapterBgInfo yields one chapter menu whose template buttons are
        /// paired with linkedMovieIndex by position. For example, with six template buttons and
        /// linkedMovieIndex {3, 4}, the first two buttons are kept and link to movies 3 and 4, and
        /// the other four are dropped; indices beyond the template's buttons are ignored.
        /// </summary>
        public IMenuData createMenuData (MenuTemplate menu_template, string top_bg_movie, IEnumerable<ChapterBgInfo> chapter_bg_movies) {
            Writer.ChapterMenuData chapter_data = null;
            try {
                var rv = new MenuDataProxy();
                rv.Top = new Writer.TopMenuData();
                rv.Top.BackgroundMovie = top_bg_movie;
                rv.Top.PlayButton = Module1.ToWriterButton(menu_template.Top.Play);
                rv.Top.ChapterButton = Module1.ToWriterButton(menu_template.Top.Chapter);

                rv.Chapters = new List<Writer.ChapterMenuData>();

                foreach (var chapter in chapter_bg_movies) {
                    chapter_data = new Writer.ChapterMenuData();
                    chapter_data.BackgroundMovie = chapter.file;
                    chapter_data.ChapterButtons = new List<Writer.ChapterButton>();
                    var n = 0;
                    foreach (var btn in menu_template.Chapter.Chapters)
                    {
                        if (n < chapter.linkedMovieIndex.Length) {
                            int chapter_movie_index = chapter.linkedMovieIndex[n++];
                            var chapterButton = Module1.ToChapterButton(btn, chapter_movie_index);
                            chapter_data.ChapterButtons.Add(chapterButton);
                        }
                    }
                    chapter_data.TopButton = Module1.ToWriterButton(menu_template.Chapter.Top);
                    chapter_data.PrevButton = Module1.ToWriterButton(menu_template.Chapter.Prev);
                    chapter_data.NextButton = Module1.ToWriterButton(menu_template.Chapter.Next);
                    // First is optional in the template; when it is absent FirstButton stays null
                    // and Writer leaves that button off the page.
                    if (null != menu_template.Chapter.First)
                        chapter_data.FirstButton = Module1.ToWriterButton(menu_template.Chapter.First);

                    rv.Chapters.Add(chapter_data);
                }

                return rv;
            } catch (AuthorScriptException e) { throw Module1.ToManagedException(e); }
        }

        public bool addMovie (IEnumerable<string> streams) {
            try {
                // Runs before every add, so the first movie also provides the writer that
                // buildMenu, setupLinks and write assert on.
                maybeCreateWriter();
                return writer.add(streams);
            } catch (AuthorScriptException e) { throw Module1.ToManagedException(e); }
        }

        public bool addMovie (string movie_file) {
            try {
                maybeCreateWriter();

                return writer.add(movie_file);
            } catch (AuthorScriptException e) { throw Module1.ToManagedException(e); }
        }

        public void buildMenu (IMenuData data) {
            try {
                Debug.DebugAssert(null != writer);
                // The cast needs the object made by createMenuData; any other IMenuData throws
                // InvalidCastException.
                var creator_data = (MenuDataProxy)data;
                writer.buildMenu(creator_data.Top, creator_data.Chapters);
            } catch (AuthorScriptException e) { throw Module1.ToManagedException(e); }
        }
        public void setupLinks () {
            try {
                Debug.DebugAssert(null != writer);
                writer.setupLinks();
            } catch (AuthorScriptException e) { throw Module1.ToManagedException(e); }
        }

        public void write (IDriveLock drive_lock) {
            try {
                Debug.DebugAssert(null != writer);
                // Likewise the lock must be a DriveLockProxy, whose wrapped DriveLock carries the
                // selected device.
                writer.write(((DriveLockProxy)drive_lock).Lock);
            } catch (AuthorScriptException e) { throw Module1.ToManagedException(e); }
        }

        public string VolumeLabel
        {
            get { return volumeLabel; }
            set { volumeLabel = value; }
        }
        public bool Eject
        {
            get { return eject; }
            set { eject = value; }
        }

        public bool SkipMenuOnFirstPlay
        {
            get { return skipMenuOnFirstPlay; }
            set { skipMenuOnFirstPlay = value; }
        }

        public Authoring.DiscCreator.RepeatMode RepeatMode
        {
            get { return repeatMode; }
            set { repeatMode = value; }
        }

        public Action<string> OnMessage
        {
            get{ return messageHandler; }
            set { messageHandler = value; }
        }

        public Action<double> OnProgress
        {
            get { return progressHandler; }
            set { progressHandler = value; }
        }

        public Func<bool> IsCancelled
        {
            get { return isCancelled; }
            set { isCancelled = value; }
        }

  
        public bool IsNtsc
        {
            get { return isNtsc; }
            set { isNtsc = value; }
        }

        /// <summary>
        /// Both handlers are optional; when one is null the matching call does nothing.
        /// </summary>
        void onMessage (string message) {
            if (null != OnMessage) OnMessage(message);
        }

        void onProgress (double p) {
            if (null != OnProgress) OnProgress(p);
        }

        protected void Dispose (bool disposing) {
            if (disposing) disposeWriter();
        }

        public void Dispose () {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
