using System.Runtime.CompilerServices;

// The tests check the sign-in and licence rules of the repositories directly.
[assembly: InternalsVisibleTo("Common.Tests")]
