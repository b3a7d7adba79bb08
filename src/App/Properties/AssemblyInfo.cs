using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("PartMaster.Tests")]
