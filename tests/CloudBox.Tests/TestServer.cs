using System;
using System.IO;
using System.Net;
using CloudBox.Context;
using CloudBox.Helpers;
using Newtonsoft.Json.Linq;

namespace CloudBox.Tests
{
    /// <summary>
    /// One server stand-in for the whole test run, reached as the program reaches its server: through the HTTP proxy setting.
    /// The program's data folder (ApplicationData) is a fresh temp folder: each test class's static constructor runs Ensure before
    /// the program's classes are touched (DirectoryUtils fixes the folder on first use), else runs would share ~/.config/CloudBox.
    /// </summary>
    internal static class TestServer
    {
        private static CloudBoxServer.Server server;
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "cloudbox-tests-" + Guid.NewGuid().ToString("N"));

        public static CloudBoxServer.Server Ensure()
        {
            lock (Root)
            {
                if (server == null)
                {
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
                    Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
                    server = new CloudBoxServer.Server(0, Path.Combine(Root, "server"), 0);
                    server.Start();
                    WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.HttpPort);
                    Environment.SetEnvironmentVariable("AGSXMPP_CONNECT_SERVER", "127.0.0.1:" + server.XmppPort);
                }
                return server;
            }
        }

        /// <summary>
        /// Logs in as the login dialog does: RequestHelper.UserLogin, then RuntimeContext.UserInfo from the reply.
        /// </summary>
        public static UserLoginInfo Login(string userName = "zhangsan")
        {
            Ensure();
            ResultResponse result = RequestHelper.UserLogin(userName, "secret", false, null);
            if (!result.success)
            {
                throw new InvalidOperationException(result.msg);
            }
            UserLoginInfo info = ((JObject)result.data).ToObject<UserLoginInfo>();
            info.password = "secret";
            RuntimeContext.GetContext().UserInfo = info;
            return info;
        }

        public static string NewLocalFolder(string name)
        {
            string dir = Path.Combine(Root, "local", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
