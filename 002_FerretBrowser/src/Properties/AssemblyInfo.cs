using System.Runtime.CompilerServices;

// The table classes (entity.Bookmark, History, ...) are internal; the tests use them as the program does.
[assembly: InternalsVisibleTo("FerretBrowser.Tests")]
