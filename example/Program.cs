// The host's part: loads the library, picks the [Library] class named on the command line and
// writes the movies, with a menu, to the first drive it lists.
//   example BDMV|AVCHD OVERLAY_IMAGE MOVIE...
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Authoring.DiscCreator;

/// <summary>
/// Argument checks and the library load happen before the try, so only failures after initialize
/// reach the catch, and only those runs call uninitialize.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("usage: example BDMV|AVCHD OVERLAY_IMAGE MOVIE...");
            return 2;
        }
        var assembly = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "Authoring.BDWriter.dll"));
        // Matching is a case-sensitive prefix of the class name, and Single throws unless exactly
        // one [Library] class matches.
        var type = assembly.GetTypes().Single(t => t.GetCustomAttribute<LibraryAttribute>() != null && t.Name.StartsWith(args[0]));
        var library = (ILibrary)Activator.CreateInstance(type);
        var overlay = Path.GetFullPath(args[1]);
        // GetFullPath resolves relative paths against the current directory, so the library gets
        // absolute paths.
        var movies = args.Skip(2).Select(Path.GetFullPath).ToArray();
        library.initialize("en");
        try
        {
            // ToList runs the enumeration once, so the list printed and the drive First picks come
            // from the same pass; with no drives, First throws inside the try and Main returns 1.
            var drives = library.Drives.ToList();
            foreach (var drive in drives)
                Console.WriteLine("drive {0}, capacity {1}", drive, drive.MediaCapacity?.ToString() ?? "no disc");
            // The nested usings dispose the creator first, then the drive lock.
            using (var driveLock = drives.First().Lock)
            using (var creator = library.createCreator())
            {
                // These settings must come before the first addMovie: CreatorProxy copies them
                // into its writer when the first movie creates it, and later changes don't reach
                // that writer.
                creator.VolumeLabel = "EXAMPLE";
                creator.Eject = true;
                creator.RepeatMode = RepeatMode.None;
                creator.OnProgress = p => Console.WriteLine("progress {0:0.000}", p);
                creator.OnMessage = m => Console.WriteLine("message: {0}", m);
                foreach (var movie in movies)
                    Console.WriteLine("addMovie {0}: {1}", Path.GetFileName(movie), creator.addMovie(movie) ? "as it is" : "to convert");
                // Every button shares the one overlay image and differs only in position.
                Func<int, int, MenuTemplate.Button> button = (x, y) => new MenuTemplate.Button { Position = new Point(x, y), OverlayImage = overlay };
                var template = new MenuTemplate
                {
                    Top = new MenuTemplate.TopMenu { Play = button(200, 800), Chapter = button(600, 800) },
                    Chapter = new MenuTemplate.ChapterMenu
                    {
                        Chapters = Enumerable.Range(0, 4).Select(i => button(200 + 400 * i, 400)).ToArray(),
                        Top = button(200, 900), Prev = button(600, 900), Next = button(1000, 900), First = button(1400, 900),
                    },
                };
                // A single chapter menu over movies[0] links every movie in order; with three
                // movies, linkedMovieIndex is {0, 1, 2}.
                var chapters = new[] { new ChapterBgInfo { file = movies[0], linkedMovieIndex = Enumerable.Range(0, movies.Length).ToArray() } };
                // The creator is called in a fixed order: build the menu, set up links, then write
                // to the locked drive.
                creator.buildMenu(creator.createMenuData(template, movies[0], chapters));
                creator.setupLinks();
                creator.write(driveLock);
            }
            Console.WriteLine("written");
            return 0;
        }
        catch (Exception e)
        {
            // `as` gives null for other exceptions, so the cancelled and capacity fields print
            // empty for them.
            var error = e as LibraryError;
            Console.WriteLine("{0}: {1} (cancelled {2}, capacity {3})", e.GetType().Name, e.Message, error?.IsCancelled, error?.IsCapacityError);
            return 1;
        }
        finally
        {
            library.uninitialize();
        }
    }
}
