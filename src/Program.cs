using System;
using System.Windows.Forms;

namespace CloudBox
{
    static class Program
    {
        /// <summary>
        /// 同步受限的文件格式，每个扩展名后跟 "@&$"
        /// </summary>
        public static string SYNC_LIMITED_FORMAT = "";

        /// <summary>
        /// 是否处于限制同步的时段
        /// </summary>
        public static bool SYNC_LIMITED_TIME_BOOLEAN = false;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
