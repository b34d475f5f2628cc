using System.Reflection;
using System.Runtime.CompilerServices;
using C1.Util.Licensing;

[assembly: AssemblyVersion(VersionConst.VerString)]
[assembly: InternalsVisibleTo("C1.Win.OblaRex.Tests")]
