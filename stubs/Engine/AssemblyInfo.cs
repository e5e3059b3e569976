// The host (the example, and the tests that play its part) reaches the engine's internals.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]
