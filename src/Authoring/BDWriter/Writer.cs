/*
 * Drives the HDMV authoring engine through native pointers to turn movie files and menu
 * descriptions into a BDMV or AVCHD disc. DriveLock selects a drive and checks its disc before
 * anything is written. Writer owns a native resource holding the project and callback handles,
 * plus native movie and menu blocks kept in IntPtr lists. Calls go in order: add for each movie,
 * optionally buildMenu, then setupLinks, which wires commands by list position, then write with a
 * DriveLock. freeResource frees the listed native blocks, and engine error codes become exceptions
 * through Module1.ThrowIfAuthorError.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Authoring.BDWriter {
    sealed class DriveLock : IDisposable {
        unsafe Device *device;
        readonly Target target;

        /// <summary>
        /// Selects the drive for writing and checks its disc; a failure releases the device.
        /// </summary>
        internal unsafe DriveLock (Drive drive, Target target) {
            this.target = target;
            // The device is allocated before the try, so any later failure reaches releaseDevice
            // through the outer catch.
            device = Module1.InitBdWriterDevice((Device*)Module1.@new((uint)sizeof(Device)));
            try {
                try {
                    AS_Device.Media media;
                    // The drive is chosen by the position of its name in Drives.
                    Module1.ThrowIfAuthorError(Module1.AS_HDMV_SelectDevice(Drives.indexOf(drive.name), getDevice()));
                    Module1.ThrowIfAuthorError(Module1.AS_HDMV_GetDeviceMedia(getDevice(), &media));
                    if (0 == media.present) throw new MediaNotPresent();
                    if (0 != media.trayOpen) throw new TrayOpen();
                    if (0 != media.writeProtected) throw new MediaWriteProtected();
                    if (!Module1.IsBdTargetCompatible(media.type, target)) throw new MediaIncompatible();
                } catch (AuthorScriptException e) {
                    // Engine errors from the inner block become DeviceError; the outer catch then
                    // releases the device for any exception and rethrows it.
                    throw new DeviceError(e.Message);
                }
            } catch {
                releaseDevice();
                throw;
            }
        }
        /// <summary>
        /// Clearing the pointer makes a repeated release, such as a second Dispose, do nothing.
        /// </summary>
        unsafe void releaseDevice () {
            var temp = device;
            if ((null != temp))
                Module1.DeleteDevice(temp, 1);
            device = null;
        }

        internal unsafe AS_Device *getDevice () {
            return Module1.CastToAsDevice(device);
        }
        protected void Dispose (bool disposing) {
            if (disposing) releaseDevice();
        }

        public void Dispose () {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    sealed class Writer : IDisposable {
#pragma warning disable 0169
       internal struct Button {
            public Point Position { get; set; }
            public string Overlay { get; set; }
        }
        internal struct ChapterButton {
            public Button  button { get; set; }
            public int movieIndex { get; set; }
        }

        internal class TopMenuData {
            public string BackgroundMovie { get; set; }
            public Button PlayButton { get; set; }
            public Button ChapterButton { get; set; }
        }

        internal class ChapterMenuData {
            public string BackgroundMovie { get; set; }
            public List<ChapterButton> ChapterButtons { get; set; }
            public Button TopButton { get; set; }
            public Button PrevButton { get; set; }
            public Button NextButton { get; set; }
            public Button? FirstButton { get; set; }
        }

        internal enum Type {
            BDMV,
            AVCHD
        }
        
        bool eject;

        internal bool Eject {
            get { return eject; }
            set { eject = value; }
        }

        bool skipMenuOnFirstPlay;

        internal bool SkipMenuOnFirstPlay {
            get { return skipMenuOnFirstPlay; }
            set { skipMenuOnFirstPlay = value; }
        }

        RepeatMode repeatMode;
        internal RepeatMode RepeatMode {
            get { return repeatMode; }
            set { 
                repeatMode = value; 
            }
        }

        string volumeLabel;
        internal String VolumeLabel {
            get { return volumeLabel; }
            set { volumeLabel = value; }
        }

        /// <summary>
        /// Read by write, which passes 0 to the engine as the video system when true and 1 when
        /// false.
        /// </summary>
        internal bool IsNtsc { get; set; }

        /// <summary>
        /// write places this delegate into the cancel handle, read at that moment, so a later
        /// change does not reach a write already started.
        /// </summary>
        internal Func<bool> IsCancelled { get; set; }

        /// <summary>
        /// Each movie is a 68-byte element: the movie at +0, its title at +36.
        /// </summary>
        readonly List<IntPtr> movies = new List<IntPtr>();

        /// <summary>
        /// The top menu first, then the chapter menus in order (d.Menu).
        /// </summary>
        readonly List<IntPtr> menus = new List<IntPtr>();
        /// <summary>
        /// Set by buildMenu: chapterMenus[m - 1] describes menus[m], and setupLinks relies on this
        /// to find each chapter menu's buttons. It is empty until buildMenu runs.
        /// </summary>
        List<ChapterMenuData> chapterMenus = new List<ChapterMenuData>();

        /// <summary>
        /// Creates the resource and the engine project, in a fresh folder for the project's files.
        /// </summary>
        internal unsafe Writer (Type type) {
            // The resource is allocated first because the project getter points into it.
            resource = (WriterResource*)Module1.@new((uint)sizeof(WriterResource));
            Module1.InitHdmvProject(project);
            Module1.InitProgressCalculator(&resource->calculator);
            Module1.InitMessageHandle(&resource->message);
            Module1.InitProgressHandle(&resource->progress);
            Module1.InitCancelHandle(&resource->cancel);
            // A GUID in "N" form, 32 hex digits with no hyphens, gives each project its own folder
            // under the temp path.
            var folder = Path.Combine(Path.GetTempPath(), "BDWriter", Guid.NewGuid().ToString("N"));
            AS_HDMV_Project* created = project;
            try {
                if (Type.BDMV == type) {
                    AS_HDMV_Project.ID id;
                    // The BDMV project is created with a cleared project ID; the AVCHD call takes
                    // none.
                    AS_HDMV_Project.ID* cleared = Module1.ClearProjectId(&id);
                    Module1.ThrowIfAuthorError(Module1.CallWithAsStrings(new[] { folder }, path => Module1.AS_HDMV_CreateProject((AS_String*)path, cleared, created)));
                } else {
                    Module1.ThrowIfAuthorError(Module1.CallWithAsStrings(new[] { folder }, path => Module1.AS_HDMV_CreateProjectAVCHD((AS_String*)path, created)));
                }
            } catch {
                // No movies or menus exist yet, so freeing the resource releases everything before
                // the exception leaves the constructor.
                freeResource();
                throw;
            }
        }

        unsafe AS_HDMV_Project* project {
            get { return Module1.AsHdmvProject(&resource->project); }
        }

        unsafe AS_HDMV_Title* movieTitle (int index) {
            return (AS_HDMV_Title*)((byte*)movies[index] + 36);
        }

        unsafe AS_HDMV_Title* menuTitle (int index) {
            return Module1.GetMenuTitle((d.Menu*)menus[index]);
        }

        unsafe AS_HDMV_Page* menuPage (int index) {
            return &((d.Menu*)menus[index])->page;
        }

        /// <summary>
        /// Makes the movie of the files, played in order, and its title; true when the engine
        /// took the streams as they are.
        /// </summary>
        unsafe bool createMovie (AS_HDMV_Movie* movie, AS_HDMV_Title* title, IEnumerable<string> files) {
            var list = files.ToList();
            AS_HDMV_Project* owner = project;
            int asIs = 0;
            int* taken = &asIs;
            // The files go to the engine as one native string array with its count, which is why
            // the sequence is turned into a list once.
            Module1.ThrowIfAuthorError(Module1.CallWithAsStrings(list, strings => Module1.AS_HDMV_CreateMovie(owner, (AS_String*)strings, (uint)list.Count, movie, taken)));
            Module1.ThrowIfAuthorError(Module1.AS_HDMV_CreateTitle(owner, movie, title));
            return 0 != asIs;
        }

        internal bool add (string movie_file) {
            return add(new[] { movie_file });
        }

        /// <summary>
        /// One movie (one title) of the streams; a movie that fails is not kept.
        /// </summary>
        internal unsafe bool add (IEnumerable<string> streams) {
            // One 68-byte block holds the movie and its title side by side, so one allocation and
            // one free cover both.
            var movie = (StdLib.MovieTitleElement*)Module1.@new(68u);
            var title = (AS_HDMV_Title*)((byte*)movie + 36);
            Module1.InitMovie((AS_HDMV_Movie*)movie);
            Module1.InitTitle(title);
            bool taken;
            try {
                taken = createMovie((AS_HDMV_Movie*)movie, title, streams);
            } catch {
                // Until the block is in movies it is freed here; after Add, freeResource takes
                // over.
                Module1.DestroyVectorElementAndFree(movie, 1u);
                throw;
            }
            // The position in movies is the movie index that chapter buttons and setupLinks refer
            // to.
            movies.Add((IntPtr)movie);
            return taken;
        }

        /// <summary>
        /// The top menu (Play, then Chapters), then one menu per chapter: its chapter buttons, Top,
        /// Prev, Next and First when the template has one, in that order on the page.
        /// </summary>
        internal void buildMenu (TopMenuData top, List<ChapterMenuData> chapters) {
            // The list is kept for setupLinks, which expects menus to hold the top menu followed
            // by exactly one entry per chapter in this order.
            chapterMenus = chapters;
            addMenu(top.BackgroundMovie, new[] { top.PlayButton, top.ChapterButton });
            foreach (var chapter in chapters) {
                // This button order is the index order setupLinks uses for the page's commands, so
                // the two must change together.
                var buttons = chapter.ChapterButtons.Select(chapterButton => chapterButton.button).ToList();
                buttons.Add(chapter.TopButton);
                buttons.Add(chapter.PrevButton);
                buttons.Add(chapter.NextButton);
                if (chapter.FirstButton.HasValue)
                    buttons.Add(chapter.FirstButton.Value);
                addMenu(chapter.BackgroundMovie, buttons);
            }
        }

        unsafe void addMenu (string background, IEnumerable<Button> buttons) {
            var menu = (d.Menu*)Module1.@new((uint)sizeof(d.Menu));
            AS_HDMV_Title* title = Module1.GetMenuTitle(menu);
            AS_HDMV_Page* page = &menu->page;
            Module1.InitMovie(&menu->movie);
            Module1.InitTitle(title);
            Module1.InitPage(page);
            // The menu enters the list before the engine calls, so freeResource frees it even if
            // one of them throws.
            menus.Add((IntPtr)menu);
            createMovie(&menu->movie, title, new[] { background });
            Module1.ThrowIfAuthorError(Module1.AS_HDMV_CreatePage(title, page));
            foreach (var button in buttons) {
                AS_Point position;
                AS_Point* at = Module1.InitPoint(&position, button.Position.X, button.Position.Y);
                // Buttons are added in sequence, so a button's index on the page is its place in
                // buttons.
                Module1.ThrowIfAuthorError(Module1.CallWithAsStrings(new[] { button.Overlay }, overlay => Module1.AS_HDMV_AddButton(page, at, (AS_String*)overlay)));
            }
            Module1.ThrowIfPageFailed(menu);
        }

        /// <summary>
        /// A jump to the target title (a stop when it is null) as the command of `owner`: the
        /// project's first play, a title's end, or button `index` of a page.
        /// </summary>
        unsafe void link (void* owner, uint index, AS_HDMV_Title* target) {
            AS_HDMV_Command.Operand operand;
            AS_HDMV_Command command;
            if (null == target)
                Module1.ClearOperand(&operand);
            else
                Module1.ThrowIfAuthorError(*(int*)Module1.SetOperandTitle(&operand, target));
            Module1.InitCommand(&command);
            try {
                Module1.ThrowIfAuthorError(Module1.AS_HDMV_CreateCommand(&operand, &command));
                Module1.ThrowIfAuthorObjectError(Module1.AS_HDMV_SetCommand((AS_Object*)owner, index, &command), (AS_Object*)owner);
            } finally {
                // The command is released whether or not setting it succeeded.
                Module1.ReleaseCommand(&command);
            }
        }

        /// <summary>
        /// Play goes to the first movie, Chapters to the first chapter menu, a chapter button to
        /// its movie, Top to the top menu, Prev and Next to the chapter menu before and after (the
        /// ends stay on their own menu), First to the first chapter menu; a menu loops. The first
        /// play and each movie's end follow SkipMenuOnFirstPlay and RepeatMode.
        /// </summary>
        internal unsafe void setupLinks () {
            // At least one movie is needed: movieTitle(0) on an empty movies list throws
            // ArgumentOutOfRangeException.
            bool hasMenu = 0 != menus.Count;
            AS_HDMV_Title* top = hasMenu ? menuTitle(0) : null;
            if (hasMenu) {
                link(menuPage(0), 0, movieTitle(0));
                // With no chapter menus, Math.Min(1, 0) sends Chapters back to the top menu
                // itself.
                link(menuPage(0), 1, menuTitle(Math.Min(1, chapterMenus.Count)));
                for (int m = 1; m <= chapterMenus.Count; m++) {
                    var chapter = chapterMenus[m - 1];
                    uint b = 0;
                    foreach (var chapterButton in chapter.ChapterButtons)
                        link(menuPage(m), b++, movieTitle(chapterButton.movieIndex));
                    link(menuPage(m), b++, top);
                    // With three chapter menus, menu 1 gets Prev to menu 1 and Next to menu 2,
                    // menu 2 gets 1 and 3, and menu 3 gets 2 and 3.
                    link(menuPage(m), b++, menuTitle(Math.Max(m - 1, 1)));
                    link(menuPage(m), b++, menuTitle(Math.Min(m + 1, chapterMenus.Count)));
                    if (chapter.FirstButton.HasValue)
                        link(menuPage(m), b++, menuTitle(1));
                }
                for (int m = 0; m < menus.Count; m++)
                    link(menuTitle(m), 0, menuTitle(m));
                Module1.ThrowIfAuthorError(Module1.AS_HDMV_SetTopMenu(project, top));
            }
            // Without menus top is null, so the first play falls back to the first movie rather
            // than a stop.
            link(project, 0, skipMenuOnFirstPlay || !hasMenu ? movieTitle(0) : top);
            for (int i = 0; i < movies.Count; i++) {
                AS_HDMV_Title* next;
                // With three movies, RepeatEach links each movie's end to itself, and RepeatAll
                // links 0 to 1, 1 to 2 and 2 back to 0. Otherwise 0 goes to 1, 1 to 2, and the
                // last goes to the top menu, or stops when there is no menu because top is null.
                if (RepeatMode.RepeatEach == repeatMode)
                    next = movieTitle(i);
                else if (RepeatMode.RepeatAll == repeatMode)
                    next = movieTitle((i + 1) % movies.Count);
                else
                    next = i + 1 < movies.Count ? movieTitle(i + 1) : top;
                link(movieTitle(i), 0, next);
            }
        }

        /// <summary>
        /// Writes the project to the locked drive. The engine's callbacks reach the handlers through
        /// the resource; a finished write ends with progress 1.0.
        /// </summary>
        internal unsafe void write (DriveLock drive_lock) {
            // The handlers are installed on every write, just before the engine call that uses
            // them.
            Module1.SetMessageAction(&resource->message, onMessage);
            Module1.SetProgressAction(&resource->progress, onProgress);
            Module1.SetCancelFunc(&resource->cancel, IsCancelled);
            Module1.InitProgressCalculator(&resource->calculator);
            AS_HDMV_Project* source = project;
            AS_Device* device = drive_lock.getDevice();
            WriterResource* context = resource;
            int videoSystem = IsNtsc ? 0 : 1;
            int ejecting = eject ? 1 : 0;
            Module1.ThrowIfAuthorError(Module1.CallWithAsStrings(new[] { volumeLabel }, label => Module1.AS_HDMV_Write(source, device, (AS_String*)label, videoSystem, ejecting, &Module1.OnWriteMessage, &Module1.OnWriteProgress, &Module1.OnWriteCancelQuery, context)));
            // Reached only when AS_HDMV_Write returns without error, so a failed write never
            // reports 1.0.
            onProgress(1.0);
        }

        event Action<double> progressHandler;
        internal event Action<double> Progress {
            add { progressHandler += value; }
            remove { progressHandler -= value; }
        }
        protected void raise_Progress (double progress) {
            // Copying the delegate first means a handler removed between the test and the call
            // cannot turn it null.
            var temp = progressHandler;
            if (null != temp) temp(progress);
        }

        event Action<string> messageHandler;
        internal event Action<string> Message {
            add { messageHandler += value; }
            remove { messageHandler -= value; }
        }
        protected void raise_Message (string message) {
            var temp = messageHandler;
            if (null != temp) temp(message);
        }
        void onProgress (double progress) {
            raise_Progress(progress);
        }

        void onMessage (String message) {
            raise_Message(message);
        }

        unsafe WriterResource *resource;
        void disposeManaged () {
            freeResource();
        }

        /// <summary>
        /// Movies, then menus, then the resource are freed and cleared, so a second call finds
        /// nothing left to free.
        /// </summary>
        unsafe void freeResource () {
            foreach (var movie in movies)
                Module1.DestroyVectorElementAndFree((StdLib.MovieTitleElement*)movie, 1u);
            movies.Clear();
            foreach (var menu in menus)
                Module1.DestroyMenu((d.Menu*)menu, 1u);
            menus.Clear();
            var temp = resource;
            if ((null != temp))
               Module1.DestroyWriterResource(temp, 1);
            resource = null;
        }
        protected void Dispose (bool disposing) {
            // Both branches free the same native blocks.
            if (disposing) disposeManaged();
            else freeResource();
        }

        public void Dispose () {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
