using System;
using System.IO;

namespace CloudBox.Utils
{
    /// <summary>
    /// 程序的数据目录、数据库文件和临时目录
    /// </summary>
    public static class DirectoryUtils
    {
        public static readonly string CLOUDBOX_DATA = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CloudBox");
        public static readonly string CLOUDBOX_DB_FILE = Path.Combine(CLOUDBOX_DATA, "CloudBox.db");
        public static readonly string CLOUDBOX_TEMP = Path.Combine(CLOUDBOX_DATA, "Temp");

        /// <summary>
        /// 创建文件前确保其所在目录存在
        /// </summary>
        public static void PrepareEnvironmentForCreatingFile(string filePath)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }
    }
}
