/*
 * Runs a background thread that keeps an XMPP client connection open for the logged-in user, and
 * turns certain incoming chat messages into local file actions. The constructor prepares the
 * thread. Start runs MainLoop, which configures the connection and wires its handlers through
 * InitAutoLogin, opens it, then polls once a second and reopens it after the state-change handler
 * has set the disconnected flag, until Stop sets stopped. Most event handlers just write a debug
 * line. XmppCon_OnMessage sends "[file]" bodies to SetShareMessageByWeb, which hands a share to
 * the sync thread's listener for download, and "[filelock]"/"[fileunlock]" bodies to
 * SetLockMessageByWeb, which toggles the ReadOnly attribute of the matching local file, both
 * reading the user info and sync folder units held in RuntimeContext.
 */
using agsXMPP;
using agsXMPP.net;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.agent;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.x;
using agsXMPP.protocol.x.data;
using CloudBox.Constants;
using CloudBox.Context;
using CloudBox.Disk;
using CloudBox.Disk.Object;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace CloudBox.Exe
{
    /// <summary>
    /// Xmpp线程（包括连接&心跳包发送，消息处理）
    /// </summary>
    public class XmppThread
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(XmppThread));

        public const string THREAD_NAME = "CloudBoxXmppThread";

        //----------------------------------
        // 线程
        //----------------------------------
        private SyncThread syncThread;    //连接线程
        /// <summary>
        /// Created in the constructor but not started until Start is called, so MainLoop runs on
        /// this thread and not on the caller's.
        /// </summary>
        private readonly System.Threading.Thread thread;  //Xmpp线程

        //----------------------------------
        // Xmpp客户端连接
        //----------------------------------
        private XmppClientConnection XmppCon;
        /// <summary>
        /// Both flags are written on other threads (stopped by the caller of Stop, disconnected by
        /// the library's state-change event) and read by MainLoop's polling loop; volatile makes
        /// those writes visible to the loop without a lock.
        /// </summary>
        private volatile bool stopped;
        private volatile bool disconnected;

        public XmppThread(SyncThread syncThread)
        {
            log.Debug("Begin initialize all service models...");
            this.syncThread = syncThread;

            this.thread = new Thread(this.MainLoop);
            // A background thread does not keep the process alive, so the application can exit
            // while MainLoop is still sleeping.
            this.thread.IsBackground = true;
            this.thread.Name = THREAD_NAME;
        }

        /// <summary>
        /// 聊天线程主循环
        /// </summary>
        private void MainLoop()
        {
            // Must run before connect, because it creates the connection object that connect opens
            // and attaches every event handler to it.
            this.InitAutoLogin();
            // connect opens the connection only while this flag is true, so it is set here before
            // the first attempt.
            RuntimeContext.GetContext().isOnline = true;
            this.connect();
            // Stop and disconnections are noticed on the next one-second tick, so either can take
            // up to about a second to act on.
            while (!stopped)
            {
                Thread.Sleep(1000);
                // A dropped connection is opened again, so the pushes keep coming.
                if (disconnected && !stopped)
                {
                    // Cleared before reopening, so a Disconnected state raised during this new
                    // attempt sets it again and leads to another retry on a later tick.
                    disconnected = false;
                    this.connect();
                }
            }
            // Reached only after Stop, so the connection is closed on this thread, up to a second
            // after Stop returns.
            this.XmppCon.Close();
        }


        /// <summary>
        /// 启动线程
        /// </summary>
        public void Start()
        {
            // A .NET thread can be started once; a second Start call throws ThreadStateException.
            this.thread.Start();
        }

        /// <summary>
        /// 断开连接并结束线程（登出时）
        /// </summary>
        public void Stop()
        {
            // Only raises the flag and does not wait; MainLoop leaves its loop and closes the
            // connection on its next tick.
            stopped = true;
        }

        #region 初始化Xmpp客户端
        /// <summary>
        /// 登陆Xmpp
        /// </summary>
        private void InitAutoLogin()
        {
            //初始化Xmpp客户端连接设置
            this.XmppCon = new XmppClientConnection();
            UserLoginInfo userLoginInfo = RuntimeContext.GetContext().UserInfo;
            // The user id is turned into a JID, whose server and user parts become the
            // connection's server and login name.
            Jid userJid = new Jid(CommonUtils.GetJidFromUserId(userLoginInfo.userId));
            this.XmppCon.Server = userJid.Server;
            this.XmppCon.Username = userJid.User;
            // The server is given the MD5 hash of the stored password, not the password itself, so
            // the account must be set up with that hashed value.
            this.XmppCon.Password = CommonUtils.GetMd5Hash(userLoginInfo.password);
            this.XmppCon.Resource = CommonConstant.XMPP_RESOURCE;
            this.XmppCon.Priority = 10;
            this.XmppCon.Port = CommonConstant.XMPP_CLIENT_PORT;
            this.XmppCon.UseSSL = false;
            // Lets the library work out which host to connect to from the domain, instead of
            // connecting straight to Server.
            this.XmppCon.AutoResolveConnectServer = true;
            this.XmppCon.UseCompression = false;
            this.XmppCon.RegisterAccount = false;
            this.XmppCon.SocketConnectionType = SocketConnectionType.Direct;
            this.XmppCon.OnReadXml += new XmlHandler(this.XmppCon_OnReadXml);
            this.XmppCon.OnWriteXml += new XmlHandler(this.XmppCon_OnWriteXml);

            this.XmppCon.OnRosterStart += new ObjectHandler(this.XmppCon_OnRosterStart);
            this.XmppCon.OnRosterEnd += new ObjectHandler(this.XmppCon_OnRosterEnd);
            this.XmppCon.OnRosterItem += new XmppClientConnection.RosterHandler(this.XmppCon_OnRosterItem);

            this.XmppCon.OnAgentStart += new ObjectHandler(this.XmppCon_OnAgentStart);
            this.XmppCon.OnAgentEnd += new ObjectHandler(this.XmppCon_OnAgentEnd);
            this.XmppCon.OnAgentItem += new XmppClientConnection.AgentHandler(this.XmppCon_OnAgentItem);

            this.XmppCon.OnLogin += new ObjectHandler(this.XmppCon_OnLogin);
            this.XmppCon.OnClose += new ObjectHandler(this.XmppCon_OnClose);

            this.XmppCon.OnError += new ErrorHandler(this.XmppCon_OnError);
            this.XmppCon.OnSocketError += new ErrorHandler(this.XmppCon_OnSocketError);
            this.XmppCon.OnPresence += new PresenceHandler(this.XmppCon_OnPresence);
            this.XmppCon.OnIq += new IqHandler(this.XmppCon_OnIq);
            this.XmppCon.OnAuthError += new XmppElementHandler(this.XmppCon_OnAuthError);
            //发送和接收消息
            this.XmppCon.OnReadSocketData += new BaseSocket.OnSocketDataHandler(this.ClientSocket_OnReceive);
            this.XmppCon.OnWriteSocketData += new BaseSocket.OnSocketDataHandler(this.ClientSocket_OnSend);
            // OnValidateCertificate will only be raised if possible certificate errors were recognized
            this.XmppCon.ClientSocket.OnValidateCertificate += new RemoteCertificateValidationCallback(this.ClientSocket_OnValidateCertificate);
            // This handler drives reconnection: it is the only place where the disconnected flag
            // is set.
            this.XmppCon.OnXmppConnectionStateChanged += new XmppConnectionStateHandler(this.XmppCon_OnXmppConnectionStateChanged);
            this.XmppCon.OnSaslStart += new agsXMPP.sasl.SaslEventHandler(this.XmppCon_OnSaslStart);

            // The single handler with real logic; every other handler logs and returns.
            this.XmppCon.OnMessage += new MessageHandler(this.XmppCon_OnMessage);
        }

        private void XmppCon_OnSaslStart(object sender, agsXMPP.sasl.SaslEventArgs args)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnSaslStart");
        }

        private void XmppCon_OnXmppConnectionStateChanged(object sender, XmppConnectionState state)
        {
            string str = state.ToString();
            // True on Disconnected and false on any other state, so a later state change clears a
            // pending flag before MainLoop acts on it.
            disconnected = state == XmppConnectionState.Disconnected;
            System.Diagnostics.Debug.WriteLine("XmppCon_OnXmppConnectionStateChanged");
        }

        private bool ClientSocket_OnValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            System.Diagnostics.Debug.WriteLine("ClientSocket_OnValidateCertificate");
            // The certificate is accepted when the policy check reported no errors and rejected
            // otherwise.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        /// <param name="count"></param>
        private void ClientSocket_OnSend(object sender, byte[] data, int count)
        {
            System.Diagnostics.Debug.WriteLine("ClientSocket_OnSend");
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        /// <param name="count"></param>
        private void ClientSocket_OnReceive(object sender, byte[] data, int count)
        {
            System.Diagnostics.Debug.WriteLine("ClientSocket_OnReceive");
        }

        private void XmppCon_OnAuthError(object sender, agsXMPP.Xml.Dom.Element e)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnAuthError");
        }

        private void XmppCon_OnIq(object sender, agsXMPP.protocol.client.IQ iq)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnIq");
        }

        private void XmppCon_OnPresence(object sender, Presence pres)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnPresence");
        }

        private void XmppCon_OnSocketError(object sender, Exception ex)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnSocketError");
            // Socket errors are logged only; any reconnect comes from the Disconnected state
            // change, not from here.
            log.Info("XmppCon_OnSocketError: " + ex.Message, ex);
        }

        private void XmppCon_OnError(object sender, Exception ex)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnError");
            log.Info("XmppCon_OnError: " + ex.Message, ex);
        }

        private void XmppCon_OnClose(object sender)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnClose");
        }

        private void XmppCon_OnLogin(object sender)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnLogin");
        }

        private void XmppCon_OnAgentItem(object sender, Agent agent)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnAgentItem");
        }

        private void XmppCon_OnAgentEnd(object sender)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnAgentEnd");
        }

        private void XmppCon_OnAgentStart(object sender)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnAgentStart");
        }

        private void XmppCon_OnRosterItem(object sender, RosterItem item)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnRosterItem");
        }

        private void XmppCon_OnRosterEnd(object sender)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnRosterEnd");
        }

        private void XmppCon_OnRosterStart(object sender)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnRosterStart");
        }

        private void XmppCon_OnWriteXml(object sender, string xml)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnWriteXml");
        }

        private void XmppCon_OnReadXml(object sender, string xml)
        {
            System.Diagnostics.Debug.WriteLine("XmppCon_OnReadXml");
        }

        #endregion

        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg"></param>
        private void XmppCon_OnMessage(object sender, Message msg)
        {
            // Error-type messages are dropped before any parsing.
            if (msg.Type == MessageType.error)
                return;

            // A message carrying a data form returns after this block whatever the form type, so
            // its body is never read as a file notice; only the form type prints the sender.
            if (msg.HasTag(typeof(Data)))
            {
                var xdata = msg.SelectSingleElement(typeof(Data));
                var data = xdata as Data;
                switch (data.Type)
                {
                    case XDataFormType.form:
                        {
                            System.Diagnostics.Debug.WriteLine(msg.From.ToString());
                            break;
                        }
                }
                return;
            }

            // Messages without a body, such as bare notifications, carry no file notice and are
            // ignored.
            if (msg.Body == null)
                return;
            // A non-null delay element marks a message stored by the server and delivered late,
            // and such file notices are dropped below so that old notices are not replayed.
            var d = msg.XDelay;
            var body = msg.Body;
            System.Diagnostics.Debug.WriteLine(body);
            if (body.StartsWith("[file]"))
            {
                if (d != null)
                    return;

                this.SetShareMessageByWeb(body);
                return;
            }
            // "[filelock]" does not start with "[file]", because its sixth character is 'l' and
            // not ']', so the order of these prefix checks does not route lock messages into the
            // share branch.
            if (body.StartsWith("[filelock]") || body.StartsWith("[fileunlock]"))
            {
                if (d != null)
                    return;

                SetLockMessageByWeb(body);
                return;
            }


        }

        /// <summary>
        /// Expects exactly three ';'-separated parts. For example, "[filelock];u7;f42" means user
        /// u7 locked file f42. The file tree of each sync unit is searched in turn, and the first
        /// unit whose tree holds f42 with an existing local file gets its attribute changed, which
        /// ends the call.
        /// </summary>
        private void SetLockMessageByWeb(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            var strs = message.Split(';');
            if (strs.Length != 3)
                return;

            // Any first part other than "[filelock]", including "[fileunlock]", is handled as an
            // unlock.
            var isLock = strs[0].Equals("[filelock]");
            var userId = strs[1];
            var fileId = strs[2];

            var loginInfo = RuntimeContext.GetContext().UserInfo;
            // Notices about the current user's own locks are skipped, so the user's own copy stays
            // writable.
            if (userId.Equals(loginInfo.userId))
                return;
            foreach (var syncUnit in RuntimeContext.GetContext().syncFoldUnitList)
            {
                var fileObject = InSyncUnit(fileId, syncUnit.rootFile);
                if (fileObject == null)
                    continue;
                var fileInfo = new FileInfo(fileObject.LocalPath);
                if (!fileInfo.Exists)
                    continue;
                if (isLock)
                {
                    // OR adds ReadOnly and keeps the other attributes; the unlock path below
                    // clears it with AND NOT, which also leaves the rest unchanged.
                    fileInfo.Attributes = fileInfo.Attributes | FileAttributes.ReadOnly;
                    return;
                }
                fileInfo.Attributes = fileInfo.Attributes & ~FileAttributes.ReadOnly;
                return;
            }
        }

        /// <summary>
        /// 处理分享消息
        /// </summary>
        /// <param name="message"></param>
        public void SetShareMessageByWeb(string message)
        {
            // Expects prefix;userId;fileId;path;shareCode with an optional sixth deviceId part.
            // For example, "[file];u7;F1;/docs/a.txt;abc" pushes path /docs/a.txt with payload {
            // "abc" } to the unit whose folder id is F1. With seven or more parts the length check
            // passes, but deviceId stays empty and the extra parts are ignored.
            if (string.IsNullOrEmpty(message))
                return;

            var strs = message.Split(';');
            if (strs.Length < 5)
                return;

            var userId = strs[1];
            var fileId = strs[2];
            var path = strs[3];
            var shareCode = strs[4];
            var deviceId = "";
            if (strs.Length == 6)
                deviceId = strs[5];

            foreach (var syncUnit in RuntimeContext.GetContext().syncFoldUnitList)
            {
                // Uses the cloud id of the unit's root folder when it is known, otherwise the
                // cloud folder id from the unit's settings; the share's fileId is compared only
                // with this root id, never with files inside the folder.
                var folderId = syncUnit.rootFile.CloudFileInfo == null ? syncUnit.syncFoldInfo.CloudFoldId : syncUnit.rootFile.CloudFileInfo.id;
                if (!string.Equals(fileId, folderId))//遍历所有的本地监控文件夹
                    continue;
                // The payload array grows to two elements only when a device id was sent, so the
                // listener can tell the two forms apart by its length.
                if (strs.Length == 6)
                {
                    syncThread.fsListener.PushToDownPreamble(syncUnit, userId, path, new object[] { shareCode, deviceId });
                    // The first matching sync unit takes the share, and later units are not
                    // checked.
                    break;
                }

                syncThread.fsListener.PushToDownPreamble(syncUnit, userId, path, new object[] { shareCode });
                break;
            }
        }

        



        /// <summary>
        /// When the context says offline, nothing is opened: the call waits 500 ms and returns
        /// without touching the disconnected flag.
        /// </summary>
        private void connect()
        {
            if (RuntimeContext.GetContext().isOnline)
                this.XmppCon.Open();
            else
                Thread.Sleep(500);
        }

        /// <summary>
        /// Depth-first search by Id that returns the first match or null. For example, with root R
        /// holding A (which holds A1) and B, a search for A1 checks R, then A, recurses into A, and
        /// returns A1 before B is looked at.
        /// </summary>
        private static FileObject InSyncUnit(string fileId, FileObject fileObject)
        {
            if (fileId.Equals(fileObject.Id))
                return fileObject;
            for (var i = 0; i < fileObject.Children.Count; i++)
            {
                var cfileObject = fileObject.Children[i];
                if (fileId.Equals(cfileObject.Id))
                    return cfileObject;
                // Only children that have children of their own are searched recursively; a
                // childless child was already compared on the line above.
                if (cfileObject.Children.Count > 0)
                {
                    var fileObj = InSyncUnit(fileId, cfileObject);
                    if (fileObj != null)
                        return fileObj;
                }
            }

            return null;
        }
    }
}
