// Stands in for the agsXMPP client library: the client connection. It speaks a plain XML stream over TCP (UTF-8):
// client -> <stream to="SERVER"> and <auth username=".." password=".." resource=".."/>; server -> <success/> or <failure/>,
// then <message from=".." to=".." type="chat"><body>..</body></message> stanzas; either side may end with </stream>.
using System;
using System.IO;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using agsXMPP.net;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.agent;
using agsXMPP.protocol.iq.roster;
using agsXMPP.sasl;
using agsXMPP.Xml.Dom;

namespace agsXMPP
{
    public enum XmppConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Authenticating,
        SessionStarted
    }

    public delegate void ObjectHandler(object sender);

    public delegate void XmlHandler(object sender, string xml);

    public delegate void ErrorHandler(object sender, Exception ex);

    public delegate void XmppConnectionStateHandler(object sender, XmppConnectionState state);

    public delegate void XmppElementHandler(object sender, Element e);

    public class XmppClientConnection
    {
        /// <summary>Connect here instead of Server:Port ("host" or "host:port"); SRV records are not looked up.</summary>
        private const string CONNECT_SERVER_VARIABLE = "AGSXMPP_CONNECT_SERVER";

        public delegate void RosterHandler(object sender, RosterItem item);

        public delegate void AgentHandler(object sender, Agent agent);

        public string Server { get; set; }
        public int Port { get; set; } = 5222;
        public string Username { get; set; }
        public string Password { get; set; }
        public string Resource { get; set; }
        public int Priority { get; set; }
        /// <summary>
        /// Priority, UseSSL, AutoResolveConnectServer, UseCompression, RegisterAccount and
        /// SocketConnectionType are stored here but never read, so setting them changes nothing. In
        /// agsXMPP they shape how the connection is made and the session set up; for example,
        /// AutoResolveConnectServer there looks up the SRV record of Server.
        /// </summary>
        public bool UseSSL { get; set; }
        public bool AutoResolveConnectServer { get; set; }
        public bool UseCompression { get; set; }
        public bool RegisterAccount { get; set; }
        public SocketConnectionType SocketConnectionType { get; set; }
        public BaseSocket ClientSocket { get; } = new BaseSocket();

        public event ObjectHandler OnLogin;
        public event ObjectHandler OnClose;
        public event ErrorHandler OnError;
        public event ErrorHandler OnSocketError;
        public event XmppElementHandler OnAuthError;
        public event MessageHandler OnMessage;
        public event XmlHandler OnReadXml;
        public event XmlHandler OnWriteXml;
        public event BaseSocket.OnSocketDataHandler OnReadSocketData;
        public event BaseSocket.OnSocketDataHandler OnWriteSocketData;
        public event XmppConnectionStateHandler OnXmppConnectionStateChanged;
        public event SaslEventHandler OnSaslStart;
#pragma warning disable 67 // the wire protocol carries no roster, agents, iq or presence
        public event ObjectHandler OnRosterStart;
        public event ObjectHandler OnRosterEnd;
        public event RosterHandler OnRosterItem;
        public event ObjectHandler OnAgentStart;
        public event ObjectHandler OnAgentEnd;
        public event AgentHandler OnAgentItem;
        public event IqHandler OnIq;
        public event PresenceHandler OnPresence;
#pragma warning restore 67

        private Stream stream;
        private TcpClient tcpClient;

        /// <summary>Connects and logs in on a background thread; the outcome arrives through the events.</summary>
        public void Open()
        {
            new Thread(Run) { IsBackground = true, Name = "agsXMPP" }.Start();
        }

        /// <summary>Ends the stream and closes the connection.</summary>
        public void Close()
        {
            try { Send("</stream>"); }
            catch (Exception) { }
            tcpClient?.Close();
        }

        private void Run()
        {
            var host = Server;
            var port = Port;
            var connectServer = Environment.GetEnvironmentVariable(CONNECT_SERVER_VARIABLE);
            if (!string.IsNullOrEmpty(connectServer))
            {
                var colon = connectServer.LastIndexOf(':');
                host = colon >= 0 ? connectServer.Substring(0, colon) : connectServer;
                if (colon >= 0)
                    port = int.Parse(connectServer.Substring(colon + 1));
            }
            SetState(XmppConnectionState.Connecting);
            TcpClient client = null;
            SocketStream socketStream = null;
            try
            {
                client = new TcpClient();
                client.Connect(host, port);
                tcpClient = client;
                socketStream = new SocketStream(client.GetStream(), this);
                stream = socketStream;
                SetState(XmppConnectionState.Connected);
                Send("<stream to=\"" + SecurityElement.Escape(Server) + "\">");
                // The handler gets fresh args that are never read afterwards, and the credentials
                // go out as plain attributes of auth. In agsXMPP a handler can use these args to
                // pick the SASL mechanism or to turn off automatic authentication.
                OnSaslStart?.Invoke(this, new SaslEventArgs());
                SetState(XmppConnectionState.Authenticating);
                Send("<auth username=\"" + SecurityElement.Escape(Username) + "\" password=\"" + SecurityElement.Escape(Password)
                    + "\" resource=\"" + SecurityElement.Escape(Resource ?? "") + "\"/>");
                // The server's side is a bare sequence of elements ended by </stream>; the reader gets the opening tag it lacks.
                var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, IgnoreComments = true, IgnoreProcessingInstructions = true };
                using (var reader = XmlReader.Create(socketStream, settings))
                {
                    reader.Read(); // the supplied <stream>
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            try { Send("</stream>"); }
                            catch (IOException) { }
                            break;
                        }
                        if (reader.NodeType != XmlNodeType.Element)
                            continue;
                        var element = Element.Read(reader);
                        OnReadXml?.Invoke(this, element.ToString());
                        if (element.TagName == "success")
                        {
                            SetState(XmppConnectionState.SessionStarted);
                            OnLogin?.Invoke(this);
                        }
                        else if (element.TagName == "failure")
                            OnAuthError?.Invoke(this, element);
                        else if (element is Message)
                            OnMessage?.Invoke(this, (Message)element);
                    }
                }
                OnClose?.Invoke(this);
            }
            catch (XmlException) when (socketStream != null && socketStream.Ended)
            {
                OnClose?.Invoke(this); // the peer closed the socket without </stream>
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
            {
                OnSocketError?.Invoke(this, ex);
            }
            catch (Exception ex)
            {
                OnError?.Invoke(this, ex);
            }
            finally
            {
                client?.Close();
                SetState(XmppConnectionState.Disconnected);
            }
        }

        private void Send(string xml)
        {
            var bytes = Encoding.UTF8.GetBytes(xml);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
            OnWriteXml?.Invoke(this, xml);
        }

        private void SetState(XmppConnectionState state)
        {
            OnXmppConnectionStateChanged?.Invoke(this, state);
        }

        /// <summary>The socket's stream: raises the socket data events and starts the read side with the missing &lt;stream&gt;.</summary>
        private class SocketStream : Stream
        {
            private readonly Stream inner;
            private readonly XmppClientConnection connection;
            private readonly byte[] prefix = Encoding.UTF8.GetBytes("<stream>");
            private int prefixRead;

            public SocketStream(Stream inner, XmppClientConnection connection)
            {
                this.inner = inner;
                this.connection = connection;
            }

            public bool Ended { get; private set; }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (prefixRead < prefix.Length)
                {
                    var n = Math.Min(count, prefix.Length - prefixRead);
                    Array.Copy(prefix, prefixRead, buffer, offset, n);
                    prefixRead += n;
                    return n;
                }
                var read = inner.Read(buffer, offset, count);
                if (read == 0)
                    Ended = true;
                else
                    connection.OnReadSocketData?.Invoke(connection, Copy(buffer, offset, read), read);
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                inner.Write(buffer, offset, count);
                connection.OnWriteSocketData?.Invoke(connection, Copy(buffer, offset, count), count);
            }

            private static byte[] Copy(byte[] buffer, int offset, int count)
            {
                var data = new byte[count];
                Array.Copy(buffer, offset, data, 0, count);
                return data;
            }

            public override void Flush() { inner.Flush(); }
            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
