using System.IO;

namespace MelneBex
{
    /// <summary>
    /// 文件操作.
    /// </summary>
    public static class DirFile
    {
        /// <summary>
        /// True when a file exists at path.
        /// </summary>
        public static bool IsExistFile(string path)
        {
            return File.Exists(path);
        }
    }
}
