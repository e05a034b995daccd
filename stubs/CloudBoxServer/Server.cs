// Stands in for the CloudBox server (REST API under http://box.example/cloudbox, plus the XMPP push server). The client reaches
// it as an HTTP proxy (http_proxy), so each request line holds the full URL; direct requests to /cloudbox/... work too.
// Replies are {success, msg, errorCode, data}; without a session every call but login gets msg "未登录", data 20000006.
// Usage: mono CloudBoxServer.exe <httpPort> <dataFolder> [xmppPort]   (prints "listening http PORT xmpp PORT" when ready)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudBoxServer
{
    /// <summary>One call: its path ("/file/get"), the id after it, query and form (or multipart) fields, a JSON body, the user.</summary>
    public class Req
    {
        public string Path, Tail = "", Token, SetCookie;
        public NameValueCollection P = new NameValueCollection();
        public JToken Json;
        public byte[] FileData;
        public User U;
        public string Str(string k) { return P[k] ?? ""; }
        public string[] Ids(string k) { return Str(k).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }
        public bool Bool(string k) { return Str(k).Equals("true", StringComparison.OrdinalIgnoreCase); }
        public int Int(string k, int d) { int v; return int.TryParse(P[k], out v) ? v : d; }
        public long Long(string k) { long v; return long.TryParse(P[k], out v) ? v : 0; }
    }
    /// <summary>A reply that is not JSON: Len bytes of File from Pos, or Bytes.</summary>
    class Raw { public string File, Type = "application/octet-stream"; public byte[] Bytes; public long Pos, Len; public Dictionary<string, string> Headers = new Dictionary<string, string>(); }

    public partial class Server
    {
        readonly Dictionary<string, Func<Req, object>> routes = new Dictionary<string, Func<Req, object>>();
        readonly HttpListener http = new HttpListener();
        readonly XmppServer xmpp;
        public int HttpPort { get; private set; }
        public int XmppPort { get { return xmpp.Port; } }
        /// <summary>Raised with the path of each call ("/company/get") as it comes in; Main writes them to its output.</summary>
        public event Action<string> Called;

        /// <summary>httpPort 0 picks a free port; xmppPort 0 too (known after Start). The seed defaults to seed.json beside the assembly.</summary>
        public Server(int httpPort, string dataFolder, int xmppPort = 5222, string seedFile = null)
        {
            Data = Path.GetFullPath(dataFolder); Directory.CreateDirectory(Data);
            LoadSeed(seedFile ?? Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "seed.json"));
            if (httpPort == 0) { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); httpPort = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); }
            HttpPort = httpPort;
            xmpp = new XmppServer(xmppPort, (user, pwd) => !string.IsNullOrEmpty(pwd) && Users.ContainsKey(user));
            FileRoutes(); SocialRoutes();
        }

        public void Start()
        {
            http.Prefixes.Add("http://+:" + HttpPort + "/"); http.Start(); xmpp.Start();
            new Thread(() => { while (http.IsListening) { try { var c = http.GetContext(); ThreadPool.QueueUserWorkItem(_ => Serve(c)); } catch (Exception) { return; } } }) { IsBackground = true, Name = "CloudBoxServer" }.Start();
        }
        public void Stop() { try { http.Close(); } catch (Exception) { } xmpp.Stop(); }

        void R(string paths, Func<Req, object> h) { foreach (var p in paths.Split(' ')) routes[p] = h; }
        static JObject Reply(bool ok, string msg, object data, int code = 0)
        {
            return new JObject { ["success"] = ok, ["msg"] = msg, ["errorCode"] = code, ["data"] = data == null ? JValue.CreateNull() : data as JToken ?? JToken.FromObject(data) };
        }

        void Serve(HttpListenerContext c)
        {
            var r = new Req(); object reply;
            try
            {
                string raw = c.Request.RawUrl; var uri = new Uri(raw.StartsWith("/") ? "http://box.example" + raw : raw);
                string path = Uri.UnescapeDataString(uri.AbsolutePath);
                if (path.StartsWith("/cloudbox")) path = path.Substring(9);
                var seg = path.Trim('/').Split('/');
                r.Path = seg.Length > 1 ? "/" + seg[0] + "/" + seg[1] : path; if (seg.Length > 2) r.Tail = seg[2];
                Called?.Invoke(r.Path);
                r.P.Add(HttpUtility.ParseQueryString(uri.Query.TrimStart('?')));
                byte[] body; using (var ms = new MemoryStream()) { c.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                string ct = c.Request.ContentType ?? "";
                if (ct.StartsWith("multipart/")) Multipart(r, body, Regex.Match(ct, "boundary=\"?([^\";]+)").Groups[1].Value);
                else if (ct.Contains("json")) r.Json = body.Length > 0 ? JToken.Parse(Encoding.UTF8.GetString(body)) : null;
                else if (body.Length > 0) r.P.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body).TrimStart('?'), Encoding.UTF8));
                var m = Regex.Match(c.Request.Headers["Cookie"] ?? "", "JSESSIONID=([^;,\\s]+)"); r.Token = m.Success ? m.Groups[1].Value : "";
                Func<Req, object> h; string uid;
                lock (routes)
                {
                    if (!routes.TryGetValue(r.Path, out h)) reply = Reply(false, "没有这个接口：" + path, null, 404);
                    else if (r.Path != "/user/login" && r.Path != "/user/getPorU" && !(Sessions.TryGetValue(r.Token, out uid) && Users.TryGetValue(uid, out r.U)))
                        reply = Reply(false, "未登录", 20000006);
                    else { var res = h(r); reply = res as Raw ?? (object)Reply(true, "", res); }
                }
            }
            catch (Err e) { reply = Reply(false, e.Message, e.Value, e.Code); }
            catch (Exception e) { Console.Error.WriteLine(e); reply = Reply(false, e.Message, null); }
            var o = c.Response;
            try
            {
                // Each reply ends its connection, and says so to a proxied client too: Mono's HttpWebRequest, reaching this server
                // as its proxy, reads Proxy-Connection, not Connection, and would send its next request on the closed connection.
                o.KeepAlive = false;
                o.AppendHeader("Proxy-Connection", "close");
                if (r.SetCookie != null) o.AppendHeader("Set-Cookie", r.SetCookie);
                var x = reply as Raw; var b = x == null ? Encoding.UTF8.GetBytes(((JObject)reply).ToString(Formatting.None)) : x.Bytes;
                o.ContentType = x == null ? "application/json;charset=UTF-8" : x.Type;
                if (x != null) foreach (var kv in x.Headers) o.AppendHeader(kv.Key, kv.Value);
                o.ContentLength64 = b != null ? b.Length : x.Len;
                if (b != null) o.OutputStream.Write(b, 0, b.Length);
                else
                    using (var f = File.OpenRead(x.File))
                    {
                        f.Position = x.Pos; var buf = new byte[1 << 16]; int k;
                        for (long left = x.Len; left > 0 && (k = f.Read(buf, 0, (int)Math.Min(buf.Length, left))) > 0; left -= k) o.OutputStream.Write(buf, 0, k);
                    }
                o.Close();
            }
            catch (Exception e) { Console.Error.WriteLine(e.Message); try { o.Abort(); } catch (Exception) { } }
        }

        /// <summary>multipart/form-data: text parts become fields, the part with a filename is the file data.</summary>
        static void Multipart(Req r, byte[] body, string boundary)
        {
            var b = new byte[body.Length + 2]; b[0] = 13; b[1] = 10; Buffer.BlockCopy(body, 0, b, 2, body.Length);
            byte[] delim = Encoding.ASCII.GetBytes("\r\n--" + boundary), gap = { 13, 10, 13, 10 };
            for (int at = Find(b, delim, 0), next; at >= 0; at = next)
            {
                int start = at + delim.Length;
                if (start + 1 >= b.Length || b[start] == '-' && b[start + 1] == '-' || (next = Find(b, delim, start)) < 0) break;
                int head = Find(b, gap, start); if (head < 0 || head > next) break;
                string h = Encoding.UTF8.GetString(b, start, head - start); int from = head + 4;
                if (h.Contains("filename=")) { r.FileData = new byte[next - from]; Buffer.BlockCopy(b, from, r.FileData, 0, next - from); }
                else r.P[Regex.Match(h, "name=\"([^\"]*)\"").Groups[1].Value] = Encoding.UTF8.GetString(b, from, next - from);
            }
        }
        static int Find(byte[] h, byte[] n, int from)
        {
            for (int i = from; i <= h.Length - n.Length; i++) { int j = 0; while (j < n.Length && h[i + j] == n[j]) j++; if (j == n.Length) return i; }
            return -1;
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2) { Console.Error.WriteLine("usage: mono CloudBoxServer.exe <httpPort> <dataFolder> [xmppPort]"); Environment.Exit(2); }
            var s = new Server(int.Parse(args[0]), args[1], args.Length > 2 ? int.Parse(args[2]) : 5222);
            s.Called += path => { Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + path); Console.Out.Flush(); };
            s.Start();
            Console.WriteLine("listening http " + s.HttpPort + " xmpp " + s.XmppPort); Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
