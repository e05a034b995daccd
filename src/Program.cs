using System;
using System.Windows.Forms;
using CloudBox.GUI.Dialog;

namespace CloudBox
{
    static class Program
    {
        /// <summary>
        /// 同步受限的文件格式，每个扩展名后跟 "@&$"；空串表示不限
        /// </summary>
        public static string SYNC_LIMITED_FORMAT = "";

        /// <summary>
        /// 是否处于限制同步的时段；false 时同步照常进行
        /// </summary>
        public static bool SYNC_LIMITED_TIME_BOOLEAN = false;

        /// <summary>
        /// Shows the login, then the main form; a logout or a change of user comes back to the login,
        /// closing the main form or the login ends the program.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool autoLogin = true;
            while (true)
            {
                using (DlgLogin login = new DlgLogin() { AutoLogin = autoLogin })
                {
                    if (login.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
                using (CloudBoxMainForm mainForm = new CloudBoxMainForm())
                {
                    Application.Run(mainForm);
                    if (!mainForm.Relogin)
                    {
                        return;
                    }
                }
                // After a logout the saved auto-login must not sign the same user in again.
                autoLogin = false;
            }
        }
    }
}
