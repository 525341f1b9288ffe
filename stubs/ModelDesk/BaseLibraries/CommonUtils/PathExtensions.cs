// Stand-in for the host's common utilities: path helpers.
using System.IO;
using System.Linq;

namespace torneTec.ModelDesk.BaseLibraries.CommonUtils
{
    public static partial class PathExtensions
    {
        /// <summary>
        /// Characters no path may contain on the editor's platform: the quote, angle brackets, the
        /// bar and control characters, as well as those of the current platform.
        /// </summary>
        public static char[] GetInvalidPathChars()
        {
            char[] windows = new[] { '"', '<', '>', '|' }.Concat(Enumerable.Range(0, 32).Select(code => (char)code)).ToArray();
            return Path.GetInvalidPathChars().Union(windows).ToArray();
        }
    }
}
