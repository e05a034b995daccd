/*
 * Passes messages from any part of the program to listeners through four static events. Each event
 * has its own static method that hands the sender and message straight to whatever handlers are
 * subscribed.
 */
namespace CloudBox.Helpers
{
    /// <summary>
    /// 用于通知用户界面接收到消息
    /// </summary>
    public class CloudBoxHelper
    {
        /// <summary>
        /// Being static, this event keeps each handler, and the object behind it, reachable until
        /// it is removed with -=.
        /// </summary>
        public static event SendHandler eventSend;
        /// <summary>
        /// Does nothing when no handler is subscribed, so a message sent before any listener
        /// registers is dropped.
        /// </summary>
        public static void SendMessage(object sender, object msg)
        {
            if (eventSend != null)
            {
                eventSend(sender, msg);
            }
        }

        public static event SendOptHandler fileSend;
        public static void SendFileOptMsg(object sender, object msg)
        {
            if (fileSend != null)
            {
                fileSend(sender, msg);
            }
        }

        public static event SendFileWatcher fileWatchSend;
        public static void SendFileWatchMsg(object sender, object msg)
        {
            if (fileWatchSend != null)
            {
                fileWatchSend(sender, msg);
            }
        }

        public static event SendPerOptHandler perOptSend;
        public static void SendPerOptHandlerMsg(object sender, object msg)
        {
            if (perOptSend != null)
            {
                perOptSend(sender, msg);
            }
        }
    }
}
