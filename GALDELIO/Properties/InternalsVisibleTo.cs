using System.Runtime.CompilerServices;

// The tests drive the tool library's controllers, which are internal.
[assembly: InternalsVisibleTo("GALDELIO.Tests")]
