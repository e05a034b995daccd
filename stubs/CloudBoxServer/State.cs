// Stands in for the CloudBox server (REST API): the state it keeps in memory (users, departments, the file trees of users and
// teams, shares, links, favourites, recent visits, quick access, recycle bins, versions, locks, labels, groups, activity, syncs,
// uploads in progress, messages), the permission rules, the JSON shapes the client parses, and the XMPP pushes to syncing users.
// File contents live in the data folder, one file per MD5.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace CloudBoxServer
{
    public class User { public string Id, Name, Nick, Dept, Email, Mobile, Sex, Code; public bool Admin; public long Space = 10; }
    public class Dept { public string Id, Pid, Name; }
    /// <summary>One permission entry as the client sends it. type: 0 user, 1 department, 2 whole company, 3 group.</summary>
    public class PerView { public string targetId, permission; public int type; }
    public class Ver { public string Id, Hash, User, Time; public long Size, Fct, Fmt; public int Num; }
    public class Team { public string Id, Name, Manager, Dept, Time; public int Type; public long Vol; public Node Root; }
    public class Node
    {
        public string Id, Name, Owner, Creator, Ctime, Mtime, Lock, LabelId, LabelName;
        public bool Dir, Deleted;
        public Team Team;
        public Node Parent;
        public List<Node> Kids = new List<Node>();
        public List<Ver> Vers = new List<Ver>();
        public List<PerView> Perms;
        public Ver Cur { get { return Vers.Count > 0 ? Vers[Vers.Count - 1] : null; } }
        public long Size { get { return Dir || Cur == null ? 0 : Cur.Size; } }
    }
    public class Share { public string Id, Owner, Time; public Node Node; public List<PerView> Perms = new List<PerView>(); public HashSet<string> Out = new HashSet<string>(); }
    public class Link { public string Id, User, Per, Rd, Rp, Content, Time; public List<Node> Nodes; }
    /// <summary>A favourite ("col"), recent visit ("latest") or quick access ("quick") entry.</summary>
    public class Rec { public string Id, User, Kind, Time; public Node Node; }
    public class Bin { public string Id, Owner, Op, Time, From, Path; public int Type; public Node Node; }
    public class Group { public string Id, Name, User, Time, MTime; public List<string> Members; }
    public class Sync { public string Id, User, Machine, Local; public int Type; public Node Node; }
    public class Part { public string File; public long Got; }
    class Err : Exception { public object Value; public int Code; public Err(string m, object v, int c) : base(m) { Value = v; Code = c; } }

    public partial class Server
    {
        const string ADMIN = "111110", EDIT = "011110";
        const long GB = 1L << 30, BLOCK = 64L << 20, CHUNK = 4L << 20, BIG = 2 * GB;
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        public readonly List<Dept> Depts = new List<Dept>();
        public string CompanyId = "1", CompanyName = "";
        readonly Dictionary<string, Node> Nodes = new Dictionary<string, Node>(), Homes = new Dictionary<string, Node>();
        readonly Dictionary<string, Team> Teams = new Dictionary<string, Team>();
        readonly Dictionary<string, long> Blobs = new Dictionary<string, long>();
        readonly Dictionary<string, string> BlockLists = new Dictionary<string, string>(), Sessions = new Dictionary<string, string>();
        readonly Dictionary<string, Part> Parts = new Dictionary<string, Part>();
        readonly List<Share> Shares = new List<Share>();
        readonly List<Link> Links = new List<Link>();
        readonly List<Rec> Recs = new List<Rec>();
        readonly List<Bin> Bins = new List<Bin>();
        readonly List<Group> Groups = new List<Group>();
        readonly List<Sync> Syncs = new List<Sync>();
        readonly List<JObject> Dyns = new List<JObject>(), Msgs = new List<JObject>(), Labels = new List<JObject>();
        readonly string Data;
        long seq = 10000;

        string NewId() { return (++seq).ToString(); }
        static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
        static Err E(string msg, object value = null, int code = -1) { return new Err(msg, value, code); }
        static string Ext(string name) { int i = name.LastIndexOf('.'); return i < 0 ? "" : name.Substring(i + 1); }
        string NameOf(string userId) { User u; return userId != null && Users.TryGetValue(userId, out u) ? u.Nick : ""; }

        void LoadSeed(string file)
        {
            var j = JObject.Parse(File.ReadAllText(file));
            CompanyId = (string)j["company"]["id"]; CompanyName = (string)j["company"]["name"];
            Depts.AddRange(j["departments"].ToObject<List<Dept>>());
            foreach (var u in j["users"].ToObject<List<User>>())
            {
                var h = new Node { Id = NewId(), Name = "", Dir = true, Owner = u.Id, Ctime = Now(), Mtime = Now() };
                Users[u.Id] = u; Nodes[h.Id] = Homes[u.Id] = h;
            }
        }

        // ---- tree ----
        Node Root(Node n) { while (n.Parent != null) n = n.Parent; return n; }
        bool Alive(Node n)
        {
            for (; n != null; n = n.Parent) { if (n.Deleted) return false; if (n.Parent == null) return n.Owner != null; }
            return false;
        }
        /// <summary>True when n lies strictly below folder d.</summary>
        static bool Under(Node n, Node d) { for (var x = n.Parent; x != null; x = x.Parent) if (x == d) return true; return false; }
        static IEnumerable<Node> Tree(Node n) { yield return n; foreach (var k in n.Kids.ToList()) foreach (var x in Tree(k)) yield return x; }
        Node Child(Node dir, string name) { return dir.Kids.FirstOrDefault(k => string.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase)); }
        /// <summary>Ids of the folders above n, from the team root (the personal root is not shown), as "/a/b/"; a team root gives "/itself/".</summary>
        string Ids(Node n)
        {
            if (n.Parent == null) return n.Team != null ? "/" + n.Id + "/" : "/";
            var l = new List<string>(); for (var x = n.Parent; x != null && (x.Parent != null || x.Team != null); x = x.Parent) l.Insert(0, x.Id);
            return "/" + string.Join("", l.Select(s => s + "/"));
        }
        /// <summary>Path of names down to n itself: "/a/b.txt", a team's name first.</summary>
        string PathOf(Node n) { return n == null ? "" : n.Parent == null ? (n.Name == "" ? "" : "/" + n.Name) : PathOf(n.Parent) + "/" + n.Name; }
        int OwnerType(User u, Node n) { var r = Root(n); return r.Team != null ? 1 : r.Owner == u.Id ? 0 : 2; }

        static string Valid(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny("/\\:*?\"<>|".ToCharArray()) >= 0) throw E("文件名不合法");
            return name;
        }
        Node Add(User u, Node dir, string name, bool isDir)
        {
            Valid(name);
            var n = new Node { Id = NewId(), Name = name, Dir = isDir, Parent = dir, Creator = u.Id, Ctime = Now(), Mtime = Now() };
            dir.Kids.Add(n); Nodes[n.Id] = n; dir.Mtime = n.Mtime; return n;
        }
        string Free(Node dir, string name)
        {
            string b = n0(name), e = name.Substring(b.Length), s = name;
            for (int i = 1; Child(dir, s) != null; i++) s = b + "(" + i + ")" + e;
            return s;
        }
        static string n0(string name) { int i = name.LastIndexOf('.'); return i > 0 ? name.Substring(0, i) : name; }

        // ---- permissions (6 characters: admin, upload, download, preview, edit, forbid) ----
        /// <summary>True when department d is anc or lies below it (the company id is above every department).</summary>
        bool DeptUnder(string d, string anc)
        {
            for (var x = d; x != null; x = Depts.Where(y => y.Id == x).Select(y => y.Pid).FirstOrDefault()) if (x == anc) return true;
            return false;
        }
        bool InDept(User u, string deptId) { return DeptUnder(u.Dept, deptId); }
        string Match(User u, List<PerView> perms)
        {
            foreach (var t in new[] { 0, 3, 1, 2 })
                foreach (var p in perms.Where(p => p.type == t))
                    if (t == 0 ? p.targetId == u.Id : t == 1 ? InDept(u, p.targetId) : t == 2 || Groups.Any(g => g.Id == p.targetId && g.Members.Contains(u.Id)))
                        return p.permission;
            return null;
        }
        string Perm(User u, Node n)
        {
            var root = Root(n); string p;
            if (root.Team == null ? root.Owner == u.Id : root.Team.Manager == u.Id || u.Admin) return ADMIN;
            for (var x = n; x != null; x = x.Parent)
            {
                if (x.Perms != null && (p = Match(u, x.Perms)) != null) return p;
                foreach (var s in Shares.Where(s => s.Node == x && s.Owner != u.Id && !s.Out.Contains(u.Id)))
                    if ((p = Match(u, s.Perms)) != null) return p;
            }
            if (root.Team == null) return "";
            if (!string.IsNullOrEmpty(root.Team.Dept) && InDept(u, root.Team.Dept)) return EDIT;
            // a team member with rights only further down may see (preview) the folders on the way there
            return Tree(n).Any(x => x.Perms != null && (p = Match(u, x.Perms)) != null && p.Length == 6 && p[5] != '1') ? "000100" : "";
        }
        /// <summary>bit 0 admin, 1 upload, 2 download, 3 preview, 4 edit; -1 any right at all.</summary>
        bool Can(User u, Node n, int bit)
        {
            var p = Perm(u, n);
            return p.Length == 6 && p[5] != '1' && (bit < 0 ? p.Substring(0, 5).Contains('1') : p[bit] == '1');
        }
        Node N(string id) { Node n; if (id != null && Nodes.TryGetValue(id, out n) && Alive(n)) return n; throw E("文件不存在或已被删除"); }
        Node See(User u, string id, int bit = -1) { var n = N(id); if (!Can(u, n, bit)) throw E("没有权限"); return n; }
        Node Folder(User u, string id, int bit = 1)
        {
            var n = string.IsNullOrEmpty(id) ? Homes[u.Id] : See(u, id, bit);
            if (!n.Dir) throw E("目标不是文件夹"); return n;
        }
        void Unlocked(User u, Node n) { if (n.Lock != null && n.Lock != u.Id) throw E("文件已被" + NameOf(n.Lock) + "锁定"); }
        long Used(Node root) { return Tree(root).Sum(x => x.Size); }
        void Quota(Node dir, long more)
        {
            var r = Root(dir); long total = r.Team != null ? r.Team.Vol * GB : Users[r.Owner].Space * GB;
            if (more > 0 && Used(r) + more > total) throw E("空间不足");
        }

        // ---- contents ----
        string BlobPath(string hash) { return Path.Combine(Data, hash); }
        static string Hex(byte[] b) { return string.Concat(b.Select(x => x.ToString("x2"))); }
        /// <summary>Moves a finished temp file into the store under its MD5; also keeps its list of 64 MiB block MD5s.</summary>
        string Store(string tmp)
        {
            var all = MD5.Create(); var blk = MD5.Create(); var list = new List<string>(); long inBlk = 0, size = 0; var buf = new byte[1 << 16]; int k;
            using (var f = File.OpenRead(tmp))
                while ((k = f.Read(buf, 0, buf.Length)) > 0)
                {
                    all.TransformBlock(buf, 0, k, null, 0); size += k;
                    for (int off = 0; off < k;)
                    {
                        int take = (int)Math.Min(k - off, BLOCK - inBlk); blk.TransformBlock(buf, off, take, null, 0); off += take; inBlk += take;
                        if (inBlk == BLOCK) { blk.TransformFinalBlock(buf, 0, 0); list.Add(Hex(blk.Hash)); blk = MD5.Create(); inBlk = 0; }
                    }
                }
            if (inBlk > 0) { blk.TransformFinalBlock(buf, 0, 0); list.Add(Hex(blk.Hash)); }
            all.TransformFinalBlock(buf, 0, 0); string h = Hex(all.Hash);
            if (Blobs.ContainsKey(h) && File.Exists(BlobPath(h))) File.Delete(tmp); else { File.Delete(BlobPath(h)); File.Move(tmp, BlobPath(h)); }
            Blobs[h] = size; BlockLists[h] = string.Join(",", list); return h;
        }
        string StoreBytes(byte[] data) { var t = Path.Combine(Data, "up-" + NewId()); File.WriteAllBytes(t, data); return Store(t); }
        void AddVer(User u, Node n, string hash, long fct, long fmt)
        {
            n.Vers.Add(new Ver { Id = NewId(), Num = n.Vers.Count + 1, Hash = hash, Size = Blobs[hash], User = u.Id, Time = Now(), Fct = fct, Fmt = fmt });
            n.Mtime = Now();
        }
        /// <summary>A blank Office package (0 docx, 1 pptx, 2 xlsx) for the create-file calls.</summary>
        static byte[] Office(int t)
        {
            string[] main = { "word/document.xml", "ppt/presentation.xml", "xl/workbook.xml" };
            string[] ct = { "wordprocessingml.document", "presentationml.presentation", "spreadsheetml.sheet" };
            string[] body = { "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p/></w:body></w:document>",
                "<p:presentation xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"/>",
                "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheets/></workbook>" };
            const string x = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", o = "http://schemas.openxmlformats.org/";
            var ms = new MemoryStream();
            using (var z = new ZipArchive(ms, ZipArchiveMode.Create))
            {
                Action<string, string> w = (name, s) => { using (var sw = new StreamWriter(z.CreateEntry(name).Open())) sw.Write(x + s); };
                w("[Content_Types].xml", "<Types xmlns=\"" + o + "package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/" + main[t] + "\" ContentType=\"application/vnd.openxmlformats-officedocument." + ct[t] + ".main+xml\"/></Types>");
                w("_rels/.rels", "<Relationships xmlns=\"" + o + "package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + o + "officeDocument/2006/relationships/officeDocument\" Target=\"" + main[t] + "\"/></Relationships>");
                w(main[t], body[t]);
            }
            return ms.ToArray();
        }

        // ---- activity, recent visits, messages, pushes ----
        void Dyn(User u, Node n, int type, string what, string oldName = null)
        {
            Dyns.Insert(0, new JObject { ["id"] = NewId(), ["cTime"] = Now(), ["content"] = u.Nick + what + "“" + n.Name + "”", ["fileExt"] = n.Dir ? "" : Ext(n.Name),
                ["fileId"] = n.Id, ["fileName"] = n.Name, ["fileType"] = n.Dir ? 0 : 1, ["oldName"] = oldName ?? "", ["ownerType"] = Root(n).Team != null ? 1 : 0,
                ["parentIds"] = Ids(n), ["path"] = PathOf(n.Parent), ["sendId"] = u.Id, ["sendName"] = u.Nick, ["type"] = type });
        }
        void Visit(User u, Node n)
        {
            if (n.Dir) return;
            var e = Recs.FirstOrDefault(r => r.Kind == "latest" && r.User == u.Id && r.Node == n) ?? new Rec { Id = NewId(), User = u.Id, Kind = "latest", Node = n };
            Recs.Remove(e); Recs.Insert(0, e); e.Time = Now();
        }
        void Tell(string userId, string msgType, string content)
        {
            Msgs.Insert(0, new JObject { ["id"] = NewId(), ["content"] = content, ["ctime"] = Now(), ["readType"] = 0, ["msgType"] = msgType, ["userId"] = userId, ["orgId"] = CompanyId });
        }
        /// <summary>"[file];[tag];root;parent;file[;extra]" to the user of each sync whose folder holds n (once per user and root).</summary>
        void Notify(Node n, string tag, Node parent = null, string extra = null)
        {
            parent = parent ?? n.Parent;
            foreach (var s in Syncs.Where(s => Alive(s.Node) && (parent == s.Node || Under(parent, s.Node))).GroupBy(s => s.User + "|" + s.Node.Id).Select(g => g.First()))
                Send(s.User, "[file];[" + tag + "];" + s.Node.Id + ";" + parent.Id + ";" + n.Id + (extra == null ? "" : ";" + extra));
        }
        void NotifyMove(Node n, Node from, Node to)
        {
            foreach (var s in Syncs.Where(s => Alive(s.Node)).GroupBy(s => s.User + "|" + s.Node.Id).Select(g => g.First()))
            {
                bool a = from == s.Node || Under(from, s.Node), b = to == s.Node || Under(to, s.Node);
                string p = a ? from.Id : to.Id, m = a && b ? "[moved]" : a ? "[deleted]" : "[created]";
                if (a || b) Send(s.User, "[file];" + m + ";" + s.Node.Id + ";" + p + ";" + n.Id + (a && b ? ";" + to.Id : ""));
            }
        }
        void NotifyLock(User u, Node n, bool on)
        {
            foreach (var user in Syncs.Where(s => s.User != u.Id && Alive(s.Node) && Under(n, s.Node)).Select(s => s.User).Distinct())
                Send(user, (on ? "[filelock];" : "[fileunlock];") + u.Id + ";" + n.Id);
        }
        void Send(string user, string body) { if (xmpp != null) xmpp.Send(user, body); }

        // ---- JSON shapes ----
        JObject FileJ(User u, Node n)
        {
            var r = Root(n); var c = n.Cur; string owner = r.Team != null ? r.Team.Manager : r.Owner;
            return new JObject {
                ["id"] = n.Id, ["fileName"] = n.Name, ["fileExt"] = n.Dir ? "" : Ext(n.Name), ["fileType"] = n.Dir ? 0 : 1, ["size"] = n.Size,
                ["ctime"] = n.Ctime, ["mtime"] = n.Mtime, ["fctime"] = c == null ? 0 : c.Fct, ["fmtime"] = c == null ? 0 : c.Fmt, ["hash"] = c == null ? "" : c.Hash,
                ["parentId"] = n.Parent == null ? "" : n.Parent.Id, ["parentIds"] = Ids(n), ["filePath"] = PathOf(n), ["permission"] = Perm(u, n),
                ["ownerId"] = r.Team != null ? r.Team.Id : r.Owner, ["ownerType"] = OwnerType(u, n), ["labelId"] = n.LabelId ?? "", ["labelName"] = n.LabelName ?? "",
                ["lockType"] = n.Lock == null ? 0 : 1, ["lockName"] = NameOf(n.Lock), ["managerName"] = NameOf(owner), ["mangerId"] = owner,
                ["operateUserName"] = NameOf(c == null ? n.Creator : c.User), ["collectionType"] = Recs.Any(x => x.Kind == "col" && x.User == u.Id && x.Node == n) ? 1 : 0,
                ["shareType"] = Shares.Any(s => s.Node == n) ? 1 : 0, ["syncType"] = Syncs.Any(s => s.User == u.Id && s.Node == n) ? "1" : "0",
                ["selfOpt"] = n.Creator == u.Id, ["versionNum"] = n.Vers.Count, ["versionSourceId"] = n.Id };
        }
        /// <summary>CollectionFileInfo: a favourite, recent visit or quick access entry.</summary>
        JObject RecJ(User u, Rec e)
        {
            var n = e.Node; int ot = OwnerType(u, n);
            return new JObject { ["id"] = e.Id, ["ctime"] = e.Time, ["fileExt"] = n.Dir ? "" : Ext(n.Name), ["fileId"] = n.Id, ["fileName"] = n.Name,
                ["fileSize"] = n.Size, ["fileType"] = n.Dir ? 0 : 1, ["icoType"] = n.Dir ? (ot == 1 ? 1 : ot == 2 ? 2 : 0) : 0, ["ownerType"] = ot,
                ["parentIds"] = Ids(n), ["path"] = PathOf(n.Parent) == "" ? "/" : PathOf(n.Parent), ["userId"] = e.User, ["collectionType"] = e.Kind == "col" ? 1 : 0 };
        }
        JObject TeamJ(User u, Team t)
        {
            long used = Used(t.Root);
            return new JObject { ["id"] = t.Id, ["libName"] = t.Name, ["fileId"] = t.Root.Id, ["createDate"] = t.Time, ["createType"] = t.Type,
                ["departId"] = t.Dept ?? "", ["departName"] = Depts.Where(d => d.Id == t.Dept).Select(d => d.Name).FirstOrDefault() ?? "", ["libStatus"] = 0,
                ["managerId"] = t.Manager, ["managerName"] = NameOf(t.Manager), ["orgId"] = CompanyId, ["permission"] = Perm(u, t.Root),
                ["totalSpace"] = t.Vol.ToString(), ["usedSpace"] = used.ToString(), ["residueSpace"] = (t.Vol * GB - used).ToString() };
        }
        JObject UserJ(User u)
        {
            return new JObject { ["id"] = u.Id, ["userId"] = u.Id, ["userName"] = u.Name, ["loginName"] = u.Name, ["name"] = u.Nick, ["userNickName"] = u.Nick,
                ["email"] = u.Email ?? "", ["mobile"] = u.Mobile ?? "", ["sex"] = u.Sex ?? "", ["departId"] = u.Dept,
                ["departName"] = Depts.Where(d => d.Id == u.Dept).Select(d => d.Name).FirstOrDefault() ?? "", ["isAdmin"] = u.Admin, ["cSpace"] = u.Space * GB,
                ["orgId"] = CompanyId, ["orgName"] = CompanyName, ["readOnlineOwa"] = "0", ["readOnlinePreview"] = "0", ["readOnlineServer"] = "" };
        }
        /// <summary>PermissionObjectInfo for one entry set on node n.</summary>
        JObject PermJ(Node n, PerView p)
        {
            User pu; Users.TryGetValue(p.targetId ?? "", out pu);
            string name = p.type == 0 ? pu?.Nick : p.type == 1 ? Depts.Where(d => d.Id == p.targetId).Select(d => d.Name).FirstOrDefault()
                : p.type == 2 ? CompanyName : Groups.Where(g => g.Id == p.targetId).Select(g => g.Name).FirstOrDefault();
            return new JObject { ["id"] = n.Id + "_" + p.type + "_" + p.targetId, ["fileId"] = n.Id, ["targetId"] = p.targetId, ["type"] = p.type, ["permission"] = p.permission,
                ["name"] = name ?? "", ["departmentName"] = pu == null ? "" : Depts.Where(d => d.Id == pu.Dept).Select(d => d.Name).FirstOrDefault() ?? "" };
        }

        /// <summary>The paged list shape: totalRecords, currentPage, datas; sorted on the field named by order (folders first), count -1 = all.</summary>
        static JObject Page(Req r, IEnumerable<JObject> rows)
        {
            var l = rows.ToList(); string f = r.Str("order");
            if (f != "")
            {
                Func<JObject, string> key = o => { var s = (o.GetValue(f, StringComparison.OrdinalIgnoreCase) ?? "").ToString(); long v; return long.TryParse(s, out v) && v >= 0 ? v.ToString("D20") : s; };
                var byType = l.OrderBy(o => o["fileType"] == null ? 1 : (int)o["fileType"]);
                l = (r.Str("asc").Equals("asc", StringComparison.OrdinalIgnoreCase) ? byType.ThenBy(key, StringComparer.Ordinal) : byType.ThenByDescending(key, StringComparer.Ordinal)).ToList();
            }
            int count = r.Int("count", -1), page = Math.Max(1, r.Int("page", 1));
            return new JObject { ["totalRecords"] = l.Count, ["currentPage"] = page, ["pageSize"] = count, ["totalPages"] = count > 0 ? (l.Count + count - 1) / count : 1,
                ["datas"] = new JArray(count > 0 ? l.Skip((page - 1) * count).Take(count) : l) };
        }
    }
}
