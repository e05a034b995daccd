/*
 * Plain data holder for one message; readType is an int while msgType is text.
 */
namespace CloudBox.Helpers
{
    /// <summary>
    /// 消息Model
    /// </summary>
    public class MessageInfo
    {
        public string id;
        public string content;
        public string ctime;

        public int readType;

        public string msgType;

        public string userId;

        public string orgId;
    }
}
