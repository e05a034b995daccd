// Stands in for the CloudBox server (REST API): the calls around the files — user, space, department tree, messages, shares
// and their permissions, share links, teams and their permissions, groups, favourites, recent visits, quick access, syncs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudBoxServer
{
    public partial class Server
    {
        void SocialRoutes()
        {
            // ---- user ----
            R("/user/login", Login);
            R("/user/logout", r => { Sessions.Remove(r.Token); r.SetCookie = "JSESSIONID=; Path=/cloudbox"; return null; });
            R("/user/getPorU", Picture);
            R("/user/info", r => UserJ(r.U));
            R("/user/space", r =>
            {
                long used = Used(Homes[r.U.Id]);
                return new JObject { ["personalTotalSpace"] = r.U.Space, ["personalUsedSpace"] = used, ["personalRate"] = (used * 100.0 / (r.U.Space * GB)).ToString("0.00", CultureInfo.InvariantCulture) + "%" };
            });
            R("/dept/space", r =>
            {
                var mates = Users.Values.Where(x => x.Dept == r.U.Dept).ToList(); long used = Used(Homes[r.U.Id]);
                return new JObject { ["totalSpace"] = r.U.Space * GB, ["usedSpace"] = used, ["residueSpace"] = r.U.Space * GB - used,
                    ["deptTotalSpace"] = mates.Sum(x => x.Space) * GB, ["deptUsedSpace"] = mates.Sum(x => Used(Homes[x.Id])) };
            });
            R("/user/analyze", r =>
            {
                var files = Tree(Homes[r.U.Id]).Where(x => !x.Dir).ToList(); var j = new JObject(); long known = 0;
                foreach (var k in new[] { "doc:doc,docx,xls,xlsx,ppt,pptx,pdf,txt,wps,et,dps", "image:png,jpg,jpeg,gif,bmp,tif", "video:mp4,avi,mkv,mov,wmv,flv", "audio:mp3,wav,wma,flac,aac" })
                {
                    var p = k.Split(':'); long s = files.Where(f => p[1].Split(',').Contains(Ext(f.Name).ToLowerInvariant())).Sum(f => f.Size); j[p[0]] = s; known += s;
                }
                j["other"] = files.Sum(f => f.Size) - known; j["total"] = files.Sum(f => f.Size); return j;
            });
            R("/user/upInfo", r => { r.U.Nick = Valid(r.Str("name")); return UserJ(r.U); });
            R("/user/send", r =>
            {
                r.U.Code = new Random().Next(100000, 1000000).ToString();
                Tell(r.U.Id, "sms", "验证码：" + r.U.Code + "（发往 " + r.Str("mobile") + "）"); return null;
            });
            R("/user/mobile", r => { CheckCode(r); r.U.Mobile = r.Str("nMobile"); return UserJ(r.U); });
            R("/user/passWd", r => { CheckCode(r); if (r.Str("password") == "") throw E("密码不能为空"); return null; });
            R("/user/dTree", DeptTree);
            // ---- messages ----
            Func<User, IEnumerable<JObject>> mine = u => Msgs.Where(m => (string)m["userId"] == u.Id);
            R("/user/msg", r => Page(r, mine(r.U).Where(m => !r.Bool("unRead") || (int)m["readType"] == 0)));
            R("/user/mc", r => mine(r.U).Count(m => (int)m["readType"] == 0));
            R("/user/mread", r => { foreach (var m in mine(r.U).Where(m => r.Ids("id").Contains((string)m["id"]))) m["readType"] = 1; return null; });
            R("/user/maRead", r => { foreach (var m in mine(r.U)) m["readType"] = 1; return null; });
            R("/user/delMsg", r => { Msgs.RemoveAll(m => (string)m["userId"] == r.U.Id && r.Ids("id").Contains((string)m["id"])); return null; });
            R("/user/clearMsg", r => { Msgs.RemoveAll(m => (string)m["userId"] == r.U.Id); return null; });
            // ---- shares ----
            R("/share/create /share/set", SetShare);
            R("/share/getFP", r =>
            {
                var n = See(r.U, r.Str("fId")); var s = Shares.FirstOrDefault(x => x.Node == n);
                return new JArray(s == null ? new JObject[0] : s.Perms.Select(p => PermJ(n, p)));
            });
            R("/share/exit", r =>
            {
                var n = N(r.Str("fId")); var l = Shares.Where(s => s.Node == n && s.Owner != r.U.Id && Match(r.U, s.Perms) != null).ToList();
                if (l.Count == 0) throw E("没有共享给您的该文件");
                foreach (var s in l) s.Out.Add(r.U.Id);
                return null;
            });
            R("/share/del", r => { Shares.RemoveAll(s => r.Ids("fIds").Contains(s.Node.Id) && (s.Owner == r.U.Id || Can(r.U, s.Node, 0))); return null; });
            // ---- links ----
            R("/link/create", r =>
            {
                var nodes = r.Ids("fIds").Select(i => See(r.U, i)).ToList();
                if (nodes.Count == 0) throw E("请选择要分享的文件");
                var l = new Link { Id = NewId(), User = r.U.Id, Time = Now(), Nodes = nodes }; Links.Insert(0, l); return SaveLink(r, l);
            });
            R("/link/update", r => SaveLink(r, MyLink(r)));
            R("/link/get", r => Page(r, Links.Where(l => l.User == r.U.Id && l.Nodes.Any(n => n.Name.IndexOf(r.Str("key"), StringComparison.OrdinalIgnoreCase) >= 0)).Select(LinkJ)));
            R("/link/getConf", r =>
            {
                var l = MyLink(r);
                return new JObject { ["file"] = new JArray(l.Nodes.Where(Alive).Select(n => FileJ(r.U, n))), ["info"] = new JObject { ["id"] = l.Id, ["permission"] = l.Per,
                    ["floadName"] = Title(l), ["readPassword"] = l.Rp ?? "", ["readValidDate"] = l.Rd, ["url"] = Url(l), ["content"] = l.Content ?? "",
                    ["fileType"] = l.Nodes.Count == 1 && !l.Nodes[0].Dir ? 1 : 0 } };
            });
            R("/link/del", r => { Links.RemoveAll(l => l.User == r.U.Id && r.Ids("ids").Contains(l.Id)); return null; });
            R("/link/copy", r =>
            {
                var l = MyLink(r);
                return new JObject { ["url"] = Url(l), ["readPassword"] = l.Rp ?? "", ["content"] = Url(l) + (string.IsNullOrEmpty(l.Rp) ? "" : " 提取码：" + l.Rp) };
            });
            // ---- teams ----
            R("/company/get", r => new JArray(Teams.Values.Where(t => Can(r.U, t.Root, -1)).Select(t => TeamJ(r.U, t))));
            R("/company/single", r => TeamJ(r.U, T(r.Str("id"))));
            R("/company/create", r =>
            {
                if (!r.U.Admin) throw E("只有管理员可以创建团队");
                var t = new Team { Id = NewId(), Time = Now(), Type = r.Int("cType", 0), Dept = r.Str("dId") };
                t.Root = new Node { Id = NewId(), Dir = true, Team = t, Owner = t.Id, Creator = r.U.Id, Ctime = Now(), Mtime = Now() };
                SaveTeam(r, t); Nodes[t.Root.Id] = t.Root; Teams[t.Id] = t; return TeamJ(r.U, t);
            });
            R("/company/update", r =>
            {
                var t = T(r.Str("id"));
                if (!r.U.Admin && t.Manager != r.U.Id) throw E("没有权限"); return SaveTeam(r, t);
            });
            R("/company/delete", r =>
            {
                var t = T(r.Str("id"));
                if (!r.U.Admin) throw E("只有管理员可以删除团队"); t.Root.Deleted = true; Teams.Remove(t.Id); return null;
            });
            R("/company/conf", r => { var n = See(r.U, r.Str("fId"), 0); n.Perms = Perms(r); Dyn(r.U, n, 10, "设置了权限："); return null; });
            R("/company/getPer", r =>
            {
                var x = See(r.U, r.Str("fId"));
                while (x != null && x.Perms == null) x = x.Parent;
                return new JArray(x == null ? new JObject[0] : x.Perms.Select(p => PermJ(x, p)));
            });
            // ---- groups ----
            R("/group/get", r => Page(r, Groups.Where(g => g.User == r.U.Id && g.Name.Contains(r.Str("name"))).Select(GroupJ)));
            R("/group/create", r => { var g = new Group { Id = NewId(), User = r.U.Id, Time = Now() }; var j = SaveGroup(r, g); Groups.Add(g); return j; });
            R("/group/set", r => SaveGroup(r, G(r)));
            R("/group/users", r => new JArray(G(r).Members.Where(Users.ContainsKey).Select(i => Users[i]).Select(x => new JObject { ["id"] = x.Id, ["userName"] = x.Name, ["name"] = x.Nick, ["spell"] = x.Name })));
            R("/group/del", r => { Groups.RemoveAll(g => g.User == r.U.Id && r.Ids("ids").Contains(g.Id)); return null; });
            // ---- favourites, recent visits, quick access ----
            R("/col/create", r => AddRecs(r, "col", r.Ids("ids")));
            R("/quick/add", r => AddRecs(r, "quick", new[] { r.Str("fId") }));
            R("/col/get", r => Page(r, MyRecs(r.U, "col").Select(e => RecJ(r.U, e))));
            R("/latest/get", r => Page(r, MyRecs(r.U, "latest").Select(e => RecJ(r.U, e))));
            R("/quick/get", r => Page(r, MyRecs(r.U, "quick").Select(e => RecJ(r.U, e))));
            R("/col/cancel", r => DropRecs(r, "col", true));
            R("/col/del", r => DropRecs(r, "col", false));
            R("/latest/del", r => DropRecs(r, "latest", false));
            R("/quick/del", r => DropRecs(r, "quick", true));
            R("/col/clear", r => { Recs.RemoveAll(x => x.User == r.U.Id && x.Kind == "col"); return null; });
            R("/latest/clear", r => { Recs.RemoveAll(x => x.User == r.U.Id && x.Kind == "latest"); return null; });
            R("/col/check /latest/check", r =>
            {
                var n = RecNode(r.U, r.Str("id"), r.Path.StartsWith("/col") ? "col" : "latest");
                return new JObject { ["id"] = r.Str("id"), ["fileId"] = n.Id, ["type"] = OwnerType(r.U, n), ["permission"] = Perm(r.U, n), ["fileSize"] = n.Size,
                    ["fileName"] = n.Name, ["fileType"] = n.Dir ? 0 : 1, ["parentIds"] = Ids(n) };
            });
            // ---- syncs ----
            R("/sync/create", r =>
            {
                var n = Folder(r.U, r.Str("fId"), -1);
                var s = new Sync { Id = NewId(), User = r.U.Id, Machine = r.Str("mId"), Local = r.Str("path"), Type = r.Int("type", OwnerType(r.U, n)), Node = n };
                Syncs.Add(s); return SyncJ(s);
            });
            R("/sync/get", r => new JArray(Syncs.Where(s => s.User == r.U.Id && s.Machine == r.Str("machineId")).Select(SyncJ)));
            R("/sync/rFile", r => FileJ(r.U, Folder(r.U, r.Str("fileId"), -1)));
            R("/sync/del", r => { Syncs.RemoveAll(s => s.User == r.U.Id && r.Ids("ids").Contains(s.Id)); return null; });
        }

        /// <summary>Any non-empty password lets a seeded login name in (the real check needs the RSA private key); sets the session cookie.</summary>
        object Login(Req r)
        {
            var u = Users.Values.FirstOrDefault(x => x.Name.Equals(r.Str("name"), StringComparison.OrdinalIgnoreCase));
            if (u == null || r.Str("passwd") == "") throw E("用户名或密码错误");
            var tok = Guid.NewGuid().ToString("N"); Sessions[tok] = u.Id; r.SetCookie = "JSESSIONID=" + tok + "; Path=/cloudbox";
            return UserJ(u);
        }
        /// <summary>The user's picture: a PNG in a colour of its own.</summary>
        object Picture(Req r)
        {
            User u;
            if (!Users.TryGetValue(r.Str("id"), out u)) throw E("用户不存在");
            int k = u.Id.Aggregate(7, (a, ch) => a * 31 + ch) & 0xffffff;
            using (var bmp = new Bitmap(64, 64))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.FromArgb(255, 64 + (k & 127), 64 + (k >> 8 & 127), 64 + (k >> 16 & 127)));
                bmp.Save(ms, ImageFormat.Png); return new Raw { Bytes = ms.ToArray(), Type = "image/png" };
            }
        }
        void CheckCode(Req r) { if (r.U.Code == null || r.Str("code") != r.U.Code) throw E("验证码错误"); r.U.Code = null; }

        /// <summary>Flat tree: the company (nodeType 2, isRootOrg 0), departments (1, 1) and, with isHasUser, users (0, 2), under id when given.</summary>
        object DeptTree(Req r)
        {
            var u = r.U; string top = r.Str("id") == "" ? CompanyId : r.Str("id"); var skip = new HashSet<string>(r.Ids("removeUsers"));
            if (r.Bool("isRemoveOwn")) skip.Add(u.Id);
            Func<string, string, string, int, int, User, JObject> node = (id, pid, name, type, root, x) => new JObject { ["id"] = id, ["pid"] = pid, ["name"] = name,
                ["nodeType"] = type, ["isRootOrg"] = root, ["open"] = type == 2, ["email"] = x == null ? "" : x.Email, ["loginName"] = x == null ? "" : x.Name,
                ["sex"] = x == null ? "" : x.Sex, ["spell"] = x == null ? name : x.Name };
            var a = new JArray();
            if (top == CompanyId) a.Add(node(CompanyId, "", CompanyName, 2, 0, null));
            foreach (var d in Depts.Where(d => DeptUnder(d.Id, top))) a.Add(node(d.Id, d.Pid, d.Name, 1, 1, null));
            if (r.Bool("isHasUser")) foreach (var x in Users.Values.Where(x => !skip.Contains(x.Id) && DeptUnder(x.Dept, top))) a.Add(node(x.Id, x.Dept, x.Nick, 0, 2, x));
            return a;
        }

        List<PerView> Perms(Req r) { return (r.Json ?? new JArray()).ToObject<List<PerView>>().Where(p => !string.IsNullOrEmpty(p.targetId) || p.type == 2).ToList(); }
        IEnumerable<Share> SharedWith(User u) { return Shares.Where(s => s.Owner != u.Id && !s.Out.Contains(u.Id) && Alive(s.Node) && Match(u, s.Perms) != null); }
        /// <summary>Shares node fId (admin right needed) with the PerView list in the body; an empty list ends the share.</summary>
        object SetShare(Req r)
        {
            var u = r.U; var n = See(u, r.Str("fId"), 0); var perms = Perms(r); var s = Shares.FirstOrDefault(x => x.Node == n);
            if (perms.Count == 0) { if (s != null) Shares.Remove(s); return null; }
            if (s == null) Shares.Add(s = new Share { Id = NewId(), Owner = u.Id, Node = n, Time = Now() });
            var before = Users.Values.Where(x => Match(x, s.Perms) != null).ToList();
            s.Perms = perms; s.Out.Clear();
            foreach (var x in Users.Values.Where(x => x.Id != s.Owner && !before.Contains(x) && Match(x, perms) != null)) Tell(x.Id, "share", u.Nick + " 共享了“" + n.Name + "”给您");
            Dyn(u, n, 10, "共享了");
            return ShareJ(s);
        }
        /// <summary>MyShareFileInfo; its id is the file id too, as the folder download walk lists a share by that id.</summary>
        JObject ShareJ(Share s)
        {
            var n = s.Node;
            return new JObject { ["id"] = n.Id, ["shareId"] = s.Id, ["fileId"] = n.Id, ["fileName"] = n.Name, ["fileExt"] = n.Dir ? "" : Ext(n.Name), ["fileType"] = n.Dir ? 0 : 1,
                ["ctime"] = s.Time, ["creator"] = NameOf(s.Owner), ["size"] = n.Size.ToString(), ["status"] = 0, ["collectionType"] = 0 };
        }

        Link MyLink(Req r) { return Links.FirstOrDefault(l => l.Id == r.Str("id") && l.User == r.U.Id) ?? throw E("分享链接不存在"); }
        object SaveLink(Req r, Link l) { l.Per = r.Str("per"); l.Rd = r.Str("rd"); l.Rp = r.P["rp"]; l.Content = r.P["content"]; return LinkJ(l); }
        static string Title(Link l) { return l.Nodes.Count == 1 ? l.Nodes[0].Name : l.Nodes[0].Name + "等" + l.Nodes.Count + "个文件"; }
        static string Url(Link l) { return "http://box.example/cloudbox/link/s/" + l.Id; }
        JObject LinkJ(Link l)
        {
            var n = l.Nodes[0]; DateTime rd;
            return new JObject { ["id"] = l.Id, ["fileId"] = n.Id, ["fileName"] = Title(l), ["fileExt"] = l.Nodes.Count == 1 && !n.Dir ? Ext(n.Name) : "",
                ["fileType"] = l.Nodes.Count == 1 && !n.Dir ? 1 : 0, ["fileSize"] = l.Nodes.Sum(x => Tree(x).Sum(y => y.Size)).ToString(), ["ctime"] = l.Time,
                ["creator"] = NameOf(l.User), ["useName"] = NameOf(l.User), ["url"] = Url(l), ["readDate"] = l.Rd ?? "", ["readPassWd"] = l.Rp ?? "",
                ["outLinkInfo"] = l.Content ?? "", ["outerLinkFiles"] = string.Join(",", l.Nodes.Select(x => x.Id)), ["visitCount"] = 0,
                ["status"] = DateTime.TryParse(l.Rd, out rd) && rd < DateTime.Now || !l.Nodes.Any(Alive) ? 1 : 0 };
        }

        /// <summary>A team by its id or by its root folder id.</summary>
        Team T(string id) { Team t; return Teams.TryGetValue(id, out t) ? t : Teams.Values.FirstOrDefault(x => x.Root.Id == id) ?? throw E("团队不存在"); }
        /// <summary>name, mId (manager, default the caller), vol (GB, default 10).</summary>
        JObject SaveTeam(Req r, Team t)
        {
            string name = Valid(r.Str("name")), m = r.Str("mId") == "" ? t.Manager ?? r.U.Id : r.Str("mId");
            if (Teams.Values.Any(x => x != t && x.Name == name)) throw E("团队名称已存在");
            if (!Users.ContainsKey(m)) throw E("管理员不存在");
            if (m != t.Manager) Tell(m, "team", r.U.Nick + " 设您为团队“" + name + "”的管理员");
            t.Name = t.Root.Name = name; t.Manager = m; t.Vol = r.Long("vol") > 0 ? r.Long("vol") : t.Vol > 0 ? t.Vol : 10;
            return TeamJ(r.U, t);
        }

        Group G(Req r) { return Groups.FirstOrDefault(g => g.Id == r.Str("id") && g.User == r.U.Id) ?? throw E("群组不存在"); }
        JObject SaveGroup(Req r, Group g)
        {
            g.Name = Valid(r.Str("name")); g.Members = r.Ids("uIds").Where(Users.ContainsKey).Distinct().ToList(); g.MTime = Now(); return GroupJ(g);
        }
        JObject GroupJ(Group g)
        {
            return new JObject { ["id"] = g.Id, ["name"] = g.Name, ["userId"] = g.User, ["cTime"] = g.Time, ["mTime"] = g.MTime, ["disGroupId"] = g.Id, ["count"] = g.Members.Count };
        }

        IEnumerable<Rec> MyRecs(User u, string kind) { return Recs.Where(x => x.User == u.Id && x.Kind == kind && Alive(x.Node) && Can(u, x.Node, -1)); }
        Node RecNode(User u, string id, string kind)
        {
            var e = Recs.FirstOrDefault(x => x.Id == id && x.User == u.Id && x.Kind == kind) ?? throw E("记录不存在");
            if (!Alive(e.Node)) throw E("文件不存在或已被删除");
            if (!Can(u, e.Node, -1)) throw E("没有权限");
            return e.Node;
        }
        object AddRecs(Req r, string kind, IEnumerable<string> ids)
        {
            foreach (var n in ids.Select(i => See(r.U, i)).ToList())
                if (!Recs.Any(x => x.User == r.U.Id && x.Kind == kind && x.Node == n)) Recs.Insert(0, new Rec { Id = NewId(), User = r.U.Id, Kind = kind, Node = n, Time = Now() });
            return null;
        }
        /// <summary>Removes the user's entries named in ids by entry id, or also by file id when byFile.</summary>
        object DropRecs(Req r, string kind, bool byFile)
        {
            var ids = r.Ids("ids"); Recs.RemoveAll(x => x.User == r.U.Id && x.Kind == kind && (ids.Contains(x.Id) || byFile && ids.Contains(x.Node.Id))); return null;
        }

        JObject SyncJ(Sync s)
        {
            string p = Ids(s.Node).TrimEnd('/');
            return new JObject { ["id"] = s.Id, ["userId"] = s.User, ["syncType"] = s.Type, ["cloudFoldId"] = s.Node.Id, ["cloudFoldPath"] = p == "" ? "/" : p,
                ["localFoldPath"] = s.Local, ["machineId"] = s.Machine, ["foldName"] = s.Node.Name };
        }
    }
}
