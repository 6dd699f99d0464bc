using System.Runtime.CompilerServices;

// The tests reach the signing and the fallback of the operations, which are internal.
[assembly: InternalsVisibleTo("PELVARA.Tests")]
