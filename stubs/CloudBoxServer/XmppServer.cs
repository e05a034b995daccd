// Part of the server stand-in: the push side of the chat server. It speaks the plain XML stream of the agsXMPP stand-in
// over TCP (UTF-8): client -> <stream to="SERVER"> and <auth username=".." password=".." resource=".."/>; server ->
// <success/> or <failure/> (then </stream> and close); then server -> <message from="server@SERVER" to="USER@SERVER/RESOURCE"
// type="chat"><body>TEXT</body></message> for each Send; either side may end with </stream>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace CloudBoxServer
{
    public class XmppServer
    {
        private class Connection
        {
            public TcpClient Client;
            public string User;
            public string Resource;
            public string ServerName;
            public bool LoggedIn;
            public bool Closed;
        }

        private readonly Func<string, string, bool> authenticate;
        private readonly List<Connection> connections = new List<Connection>();
        private readonly TcpListener listener;

        public XmppServer(int port, Func<string, string, bool> authenticate)
        {
            this.authenticate = authenticate;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>The bound port (a free one when constructed with 0), known after Start.</summary>
        public int Port { get; private set; }

        public void Start()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "XmppServer" }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            Connection[] all;
            lock (connections)
                all = connections.ToArray();
            foreach (var connection in all)
                Close(connection);
        }

        /// <summary>Sends a chat message with this body to every logged-in connection of the user.</summary>
        public void Send(string user, string body)
        {
            foreach (var connection in LoggedIn(user))
            {
                Write(connection, "<message from=\"server@" + SecurityElement.Escape(connection.ServerName) + "\" to=\""
                    + SecurityElement.Escape(user + "@" + connection.ServerName + "/" + connection.Resource)
                    + "\" type=\"chat\"><body>" + SecurityElement.Escape(body) + "</body></message>");
            }
        }

        public bool IsOnline(string user)
        {
            return LoggedIn(user).Count > 0;
        }

        private List<Connection> LoggedIn(string user)
        {
            lock (connections)
                return connections.FindAll(c => c.LoggedIn && !c.Closed && c.User == user);
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return; // stopped
                }
                var connection = new Connection { Client = client };
                lock (connections)
                    connections.Add(connection);
                new Thread(() => Serve(connection)) { IsBackground = true, Name = "XmppServer client" }.Start();
            }
        }

        private void Serve(Connection connection)
        {
            try
            {
                var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, IgnoreComments = true, IgnoreProcessingInstructions = true };
                using (var reader = XmlReader.Create(connection.Client.GetStream(), settings))
                {
                    if (!NextElement(reader) || reader.LocalName != "stream")
                        return;
                    connection.ServerName = reader.GetAttribute("to") ?? "";
                    if (!NextElement(reader) || reader.LocalName != "auth")
                        return;
                    connection.User = reader.GetAttribute("username");
                    connection.Resource = reader.GetAttribute("resource") ?? "";
                    if (connection.User == null || !authenticate(connection.User, reader.GetAttribute("password") ?? ""))
                    {
                        Write(connection, "<failure/>");
                        return;
                    }
                    Write(connection, "<success/>");
                    connection.LoggedIn = true;
                    // Nothing else is expected from the client; read on until its </stream> or the end of the socket.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == 0)
                            break;
                    }
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
            }
            finally
            {
                Close(connection);
                lock (connections)
                    connections.Remove(connection);
            }
        }

        private static bool NextElement(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                    return true;
            }
            return false;
        }

        private static void Write(Connection connection, string xml)
        {
            var bytes = Encoding.UTF8.GetBytes(xml);
            lock (connection)
            {
                if (connection.Closed)
                    return;
                try
                {
                    connection.Client.GetStream().Write(bytes, 0, bytes.Length);
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                }
            }
        }

        private static void Close(Connection connection)
        {
            Write(connection, "</stream>");
            lock (connection)
            {
                connection.Closed = true;
                connection.Client.Close();
            }
        }
    }
}
