/*
 * These tests call RequestHelper against the server set up by TestServer. Random bytes are
 * uploaded into a new folder, downloaded again and compared byte for byte, at a small and a large
 * size. A call made without cookies must come back refused. A ResultResponse with a JObject
 * payload must survive serialisation and deserialisation with JsonUtils.
 */
using System;
using System.IO;
using System.Linq;
using CloudBox.Context;
using CloudBox.Helpers;
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudBox.Tests
{
    public class RequestTests
    {
        // Before any of the program's classes: its data folder is fixed on first use (under Mono, as soon as a method using it is compiled).
        static RequestTests()
        {
            TestServer.Ensure();
        }

        private static JObject Upload(string localPath, string parentId)
        {
            ResultResponse result = RequestHelper.UploadFile(0, localPath, null, parentId, null);
            Assert.True(result.success, result.msg);
            return (JObject)result.data;
        }

        [Theory]
        [InlineData(1000)]
        [InlineData(9 * 1024 * 1024 + 17)]
        public void UploadThenDownloadGivesBackTheSameBytes(int size)
        {
            TestServer.Login();
            string dir = TestServer.NewLocalFolder("updown");
            byte[] data = new byte[size];
            // Seeding with the size gives each case the same bytes on every run.
            new Random(size).NextBytes(data);
            string source = Path.Combine(dir, "data.bin");
            File.WriteAllBytes(source, data);
            // Adding the size to the folder name keeps the two cases in separate folders.
            ResultResponse fold = RequestHelper.PersonCreateFold("", "updown" + size, false);
            Assert.True(fold.success, fold.msg);
            string foldId = CommonUtils.ObjToString(((JObject)fold.data)["id"]);

            JObject uploaded = Upload(source, foldId);
            string target = Path.Combine(dir, "copy.bin");
            // The expected length passed in is the size written above.
            ResultResponse down = RequestHelper.DownLoadFile(CommonUtils.ObjToString(uploaded["id"]), "", 0, target, CommonUtils.GetMachineId(), size, 0, false, false);

            Assert.True(down.success, down.msg);
            Assert.Equal(data, File.ReadAllBytes(target));
            ResultResponse list = RequestHelper.PersonGetFileList(foldId, 100, 1, "mtime", "desc", false, false);
            // The upload passed no name, and the listing shows the file under its local name,
            // data.bin.
            Assert.Contains("data.bin", list.data.ToString());
        }

        [Fact]
        public void ACallWithoutSessionIsRefusedAsLoggedOut()
        {
            TestServer.Login();
            string cookies = RuntimeContext.GetContext().Cookies;
            // The session lives in the cookies, so clearing them makes the next call sessionless.
            // Finally restores them for later tests.
            RuntimeContext.GetContext().Cookies = null;
            try
            {
                ResultResponse result = RequestHelper.PersonGetFileList("", 100, 1, "mtime", "desc", false, false);
                Assert.False(result.success);
                Assert.Equal("未登录", result.msg);
                // The refusal carries the server's message and code, which are compared as they
                // are.
                Assert.Equal("20000006", CommonUtils.ObjToString(result.data));
            }
            finally
            {
                RuntimeContext.GetContext().Cookies = cookies;
            }
        }

        [Fact]
        public void ResultResponseSurvivesTheJsonRoundTrip()
        {
            var sent = new ResultResponse { success = true, msg = "ok", errorCode = 3, data = new JObject { ["id"] = "7" } };
            // The round trip must give back data as a JObject, or the cast below fails.
            var back = JsonUtils.DeserializeObject<ResultResponse>(JsonUtils.SerializeObject(sent));
            Assert.True(back.success);
            Assert.Equal("ok", back.msg);
            Assert.Equal(3, back.errorCode);
            Assert.Equal("7", CommonUtils.ObjToString(((JObject)back.data)["id"]));
        }
    }
}
