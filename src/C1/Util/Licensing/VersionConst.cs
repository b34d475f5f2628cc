/*
 * Builds one version string from a major.minor part and a build part, exposed under two identical
 * constant names.
 */
using System.Runtime.CompilerServices;

namespace C1.Util.Licensing
{
    internal static class VersionConst
    {
        const string _majorMinor = "4.5";
        const string _build = ".20203.468";

        internal const string VerString = _majorMinor + _build;
        internal const string VersionStr = _majorMinor + _build;
    }
}
