/*
 * Creates a directory only when it is absent, and returns null if it already exists.
 */
using System.IO;

namespace EyeMoT_GameViewer
{
    public static class DirectoryUtils
    {
        public static DirectoryInfo SafeCreateDirectory(string path)
        {
            if (Directory.Exists(path)) return null;
            return Directory.CreateDirectory(path);
        }
    }
}
