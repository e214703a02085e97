/*
 * Tests menu authoring. Author adds a BD drive, adds numbered movies, optionally builds a top menu
 * and a chapter menu from a template, links and writes, and returns disc.txt. Button writes a
 * small overlay image for each button unless the name starts with "missing", which is how a
 * missing overlay is triggered. The expected texts show menu titles placed after the movie titles,
 * where each button jumps, how repeat mode sets movie ends, and what first play targets.
 */
using System;
using System.Drawing;
using System.IO;
using Authoring.DiscCreator;
using Xunit;

namespace Authoring.BDWriter.Tests
{
    public class MenuTests
    {
        static MenuTemplate.Button Button(DriveFolders drives, int y, string overlay)
        {
            var path = Path.Combine(drives.Root, overlay);
            // Four fixed bytes are written as the overlay file, and names starting with "missing"
            // are left unwritten.
            if (!overlay.StartsWith("missing")) File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            return new MenuTemplate.Button { Position = new Point(10, y), OverlayImage = path };
        }

        static string Author(DriveFolders drives, Action<ICreator> setup, bool menu, int movies, string overlay = "c.png")
        {
            // Author adds drive "bd" itself, so each call needs a fresh DriveFolders.
            drives.Add("bd", "writes=BD media=1 capacity=100000");
            using (var creator = drives.Library.createCreator())
            using (var driveLock = drives.Drive("bd").Lock)
            {
                setup(creator);
                for (int i = 0; i < movies; i++) creator.addMovie(drives.Stream("m" + i + ".m2ts"));
                if (menu)
                {
                    var template = new MenuTemplate
                    {
                        Top = new MenuTemplate.TopMenu { Play = Button(drives, 10, "play.png"), Chapter = Button(drives, 50, "chapters.png") },
                        Chapter = new MenuTemplate.ChapterMenu
                        {
                            Chapters = new[] { Button(drives, 10, overlay), Button(drives, 20, overlay) },
                            Top = Button(drives, 30, "top.png"), Prev = Button(drives, 40, "prev.png"),
                            Next = Button(drives, 50, "next.png"), First = Button(drives, 60, "first.png"),
                        },
                    };
                    // There are two chapter backgrounds: the first is linked to movies 0 and 1,
                    // the second only to movie 2. The second page therefore gets a single chapter
                    // button.
                    creator.buildMenu(creator.createMenuData(template, drives.Stream("top.m2ts"), new[] {
                        new ChapterBgInfo { file = drives.Stream("c1.m2ts"), linkedMovieIndex = new[] { 0, 1 } },
                        new ChapterBgInfo { file = drives.Stream("c2.m2ts"), linkedMovieIndex = new[] { 2 } } }));
                }
                creator.setupLinks();
                creator.write(driveLock);
            }
            return File.ReadAllText(Path.Combine(drives.Root, "devices", "bd", "disc.txt"));
        }

        [Fact]
        public void MenusLinkTheirButtons()
        {
            using (var drives = new DriveFolders())
            {
                // Three movies become titles 1 to 3, the top menu is title 4, and the chapter
                // pages are titles 5 and 6. The last movie ends by jumping to the top menu, and
                // each menu loops to itself. On page 1, prev and first point at page 1, and next
                // goes to title 6. Page 2 keeps the first slot's position 10,10 for its one
                // chapter button, renumbers the rest from 2, and its next points at itself.
                Assert.EndsWith(
                    "title 1 movie 00001.m2ts end jump title 2\n" +
                    "title 2 movie 00002.m2ts end jump title 3\n" +
                    "title 3 movie 00003.m2ts end jump title 4\n" +
                    "title 4 menu 00004.m2ts end jump title 4\n" +
                    "  button 1 at 10,10 overlay play.png jump title 1\n" +
                    "  button 2 at 10,50 overlay chapters.png jump title 5\n" +
                    "title 5 menu 00005.m2ts end jump title 5\n" +
                    "  button 1 at 10,10 overlay c.png jump title 1\n" +
                    "  button 2 at 10,20 overlay c.png jump title 2\n" +
                    "  button 3 at 10,30 overlay top.png jump title 4\n" +
                    "  button 4 at 10,40 overlay prev.png jump title 5\n" +
                    "  button 5 at 10,50 overlay next.png jump title 6\n" +
                    "  button 6 at 10,60 overlay first.png jump title 5\n" +
                    "title 6 menu 00006.m2ts end jump title 6\n" +
                    "  button 1 at 10,10 overlay c.png jump title 3\n" +
                    "  button 2 at 10,30 overlay top.png jump title 4\n" +
                    "  button 3 at 10,40 overlay prev.png jump title 5\n" +
                    "  button 4 at 10,50 overlay next.png jump title 6\n" +
                    "  button 5 at 10,60 overlay first.png jump title 5\n" +
                    "first play jump title 4\ntop menu title 4\n",
                    Author(drives, creator => { }, true, 3));
            }
        }

        [Fact]
        public void RepeatModeSetsEachMovieEnd()
        {
            // Two movies and no menu are used. None goes 1 to 2, then stops. RepeatEach makes each
            // title jump to itself, and RepeatAll makes title 2 jump back to title 1.
            foreach (var (mode, ends) in new[] {
                (Authoring.DiscCreator.RepeatMode.None, "end jump title 2\ntitle 2 movie 00002.m2ts end stop\n"),
                (Authoring.DiscCreator.RepeatMode.RepeatEach, "end jump title 1\ntitle 2 movie 00002.m2ts end jump title 2\n"),
                (Authoring.DiscCreator.RepeatMode.RepeatAll, "end jump title 2\ntitle 2 movie 00002.m2ts end jump title 1\n") })
            {
                using (var drives = new DriveFolders())
                    Assert.Contains("title 1 movie 00001.m2ts " + ends + "first play jump title 1\n",
                        Author(drives, creator => creator.RepeatMode = mode, false, 2));
            }
        }

        [Fact]
        public void SkipMenuOnFirstPlayPlaysTheFirstMovie()
        {
            // SkipMenuOnFirstPlay changes only first play, to title 1, while the top menu stays
            // title 4.
            using (var drives = new DriveFolders())
                Assert.EndsWith("first play jump title 1\ntop menu title 4\n",
                    Author(drives, creator => creator.SkipMenuOnFirstPlay = true, true, 3));
        }

        [Fact]
        public void AMissingOverlayFailsBuildMenu()
        {
            using (var drives = new DriveFolders())
            {
                // ThrowsAny accepts any LibraryError subclass, and the message begins with the
                // image prefix.
                var e = Assert.ThrowsAny<LibraryError>(() => Author(drives, creator => { }, true, 3, "missing.png"));
                Assert.StartsWith("The image cannot be read (", e.Message);
            }
        }
    }
}
