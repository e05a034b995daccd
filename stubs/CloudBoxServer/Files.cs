// Stands in for the CloudBox server (REST API): the file calls of the personal (/file), team (/company) and shared (/share)
// spaces — list, create folder or Office file, rename, move, copy, delete to the recycle bin, bins, versions, folder size,
// locks, labels, search, activity, upload (fast upload by hash, breakpoint, 4 MiB chunks, 64 MiB blocks) and download in blocks.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudBoxServer
{
    public partial class Server
    {
        void FileRoutes()
        {
            R("/file/get /company/enter /share/enter /share/gets", List);
            R("/file/create /company/cFold /share/cFold", MkDir);
            R("/file/cFile /company/cFile /share/cFile", MkFile);
            R("/file/rename /company/rename /share/rename /latest/rename", Rename);
            R("/file/move /company/move /share/move", r => MoveCopy(r, true));
            R("/file/copy /company/copy /share/copy", r => MoveCopy(r, false));
            R("/file/delete /company/delFile /share/delF /latest/delF", Delete);
            R("/file/getR", r => Page(r, VisibleBins(r.U, r.Str("type")).Where(b => b.Node.Name.IndexOf(r.Str("key"), StringComparison.OrdinalIgnoreCase) >= 0).Select(BinJ)));
            R("/file/restor", Restore);
            R("/file/delRF", r => { foreach (var b in VisibleBins(r.U, "").Where(b => r.Ids("ids").Contains(b.Id)).ToList()) Purge(b); return null; });
            R("/file/clear", r => { foreach (var b in VisibleBins(r.U, r.Str("type")).ToList()) Purge(b); return null; });
            R("/file/vers /company/vers /share/vers", Versions);
            R("/file/rVer /company/rVer /share/rVer", RestoreVersion);
            R("/file/fSize /company/fSize /share/fSize", FolderSize);
            R("/company/lock /share/lock", r => Lock(r, true));
            R("/company/unLock /share/unLock", r => Lock(r, false));
            R("/file/fUpload /company/fUpload /share/fUpload", FastUpload);
            R("/file/getPos", r => { Part p; return Parts.TryGetValue(Key(r), out p) ? p.Got : 0; });
            R("/file/upload /company/upload /share/upload", Upload);
            R("/file/download /company/download /share/down /latest/download /col/download", Download);
            R("/file/cJump", r => { var n = Folder(r.U, r.Str("id"), -1); return new JObject { ["fileId"] = n.Id, ["type"] = OwnerType(r.U, n), ["parentIds"] = Ids(n), ["permission"] = Perm(r.U, n) }; });
            R("/search/index", Search);
            R("/label/add", AddLabel);
            R("/label/used", r => new JArray(Labels.Where(l => (string)l["userId"] == r.U.Id)));
            R("/dynamic/get", r => { var n = See(r.U, r.Str("id")); return Page(r, Dyns.Where(d => (string)d["fileId"] == n.Id || ((string)d["parentIds"]).Contains("/" + n.Id + "/"))); });
        }

        /// <summary>A folder's children with the folder as "parent" (none at the personal root); at the top of the team,
        /// shared-with-me and my-shares spaces the team roots, the files shared with the user, or the user's shares.</summary>
        object List(Req r)
        {
            var u = r.U; string id = r.Tail != "" ? r.Tail : r.Str("fId"); Node dir = null; System.Collections.Generic.IEnumerable<JObject> rows;
            if (id == "" && r.Path == "/share/gets")
                return Page(r, Shares.Where(s => s.Owner == u.Id && Alive(s.Node)).Select(ShareJ));
            if (id == "" && r.Path == "/share/enter")
                rows = SharedWith(u).GroupBy(s => s.Node).Select(g => { var j = FileJ(u, g.Key); j["ctime"] = g.First().Time; j["managerName"] = NameOf(g.First().Owner); return j; });
            else if (id == "" && r.Path == "/company/enter")
                rows = Teams.Values.Where(t => Can(u, t.Root, -1)).Select(t => FileJ(u, t.Root));
            else
            {
                dir = id == "" ? Homes[u.Id] : N(id);
                if (!dir.Dir || !Can(u, dir, -1)) throw E("没有权限访问该文件夹", null, -100);
                rows = dir.Kids.Where(k => Can(u, k, -1)).Select(k => FileJ(u, k));
            }
            if (r.Bool("noFile")) rows = rows.Where(j => (int)j["fileType"] == 0);
            var page = Page(r, rows);
            if (dir != null && dir != Homes[u.Id]) page["parent"] = FileJ(u, dir);
            return page;
        }

        object MkDir(Req r)
        {
            var u = r.U; var dir = Folder(u, r.Str("pId")); string name = r.P["fName"] ?? r.Str("name"); var ex = Child(dir, name);
            if (ex != null) { if (ex.Dir && r.Bool("isSync")) return FileJ(u, ex); throw E("已存在同名的文件或文件夹"); }
            var n = Add(u, dir, name, true); Dyn(u, n, 1, "新建了文件夹"); Notify(n, "created");
            return FileJ(u, n);
        }

        object MkFile(Req r)
        {
            var u = r.U; var dir = Folder(u, r.Str("pId")); int t = r.Int(r.P["office"] != null ? "office" : "type", -1);
            if (t < 0 || t > 2) throw E("文件类型错误");
            string name = Valid(r.P["fName"] ?? r.Str("name")), ext = new[] { "docx", "pptx", "xlsx" }[t];
            if (!Ext(name).Equals(ext, StringComparison.OrdinalIgnoreCase)) name += "." + ext;
            if (Child(dir, name) != null) throw E("已存在同名的文件或文件夹");
            var h = StoreBytes(Office(t)); Quota(dir, Blobs[h]);
            long ms = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
            var n = Add(u, dir, name, false); AddVer(u, n, h, ms, ms); Visit(u, n); Dyn(u, n, 1, "新建了文件"); Notify(n, "created");
            return FileJ(u, n);
        }

        object Rename(Req r)
        {
            var u = r.U; var n = r.Path == "/latest/rename" ? RecNode(u, r.Str("id"), "latest") : N(r.Str("fId"));
            if (!Can(u, n, 4)) throw E("没有权限"); Unlocked(u, n);
            if (n.Parent == null) throw E("不能重命名根目录");
            string name = Valid(r.P["nName"] ?? r.Str("name")), old = n.Name; var ex = Child(n.Parent, name);
            if (ex != null && ex != n) throw E("已存在同名的文件或文件夹");
            n.Name = name; n.Mtime = Now(); Dyn(u, n, 3, "重命名了", old); Notify(n, "renamed", null, name);
            return FileJ(u, n);
        }

        object MoveCopy(Req r, bool move)
        {
            var u = r.U; var dst = Folder(u, r.P["toId"] ?? r.Str("pId"));
            foreach (var id in r.Ids("fIds"))
            {
                var n = See(u, id, move ? 4 : 2);
                if (dst == n || Under(dst, n)) throw E("不能移动或复制到自身或其子文件夹");
                if (!move) { Quota(dst, Tree(n).Sum(x => x.Size)); var c = Copy(u, n, dst, Free(dst, n.Name)); Dyn(u, c, 6, "复制了"); Notify(c, "created"); continue; }
                if (n.Parent == dst) continue;
                if (n.Parent == null) throw E("不能移动根目录"); Unlocked(u, n);
                if (Child(dst, n.Name) != null) throw E("目标文件夹已存在“" + n.Name + "”");
                if (Root(dst) != Root(n)) Quota(dst, Tree(n).Sum(x => x.Size));
                var from = n.Parent; from.Kids.Remove(n); dst.Kids.Add(n); n.Parent = dst; from.Mtime = dst.Mtime = Now();
                Dyn(u, n, 5, "移动了"); NotifyMove(n, from, dst);
            }
            return null;
        }
        Node Copy(User u, Node n, Node dst, string name)
        {
            var c = Add(u, dst, name, n.Dir);
            if (!n.Dir) AddVer(u, c, n.Cur.Hash, n.Cur.Fct, n.Cur.Fmt);
            foreach (var k in n.Kids.ToList()) Copy(u, k, c, k.Name);
            return c;
        }

        object Delete(Req r)
        {
            var u = r.U;
            var nodes = r.Path == "/latest/delF" ? r.Ids("ids").Select(i => RecNode(u, i, "latest")).ToList() : r.Ids("fIds").Select(N).ToList();
            foreach (var n in nodes.Where(Alive).ToList())
            {
                if (!Can(u, n, 4)) throw E("没有权限删除“" + n.Name + "”"); Unlocked(u, n);
                if (n.Parent == null) throw E("不能删除根目录");
                var root = Root(n); string from = PathOf(n.Parent);
                Bins.Add(new Bin { Id = NewId(), Node = n, Type = root.Team != null ? 1 : 0, Owner = root.Team != null ? root.Team.Id : root.Owner, Op = u.Id, Time = Now(), From = n.Parent.Id, Path = from == "" ? "/" : from });
                n.Deleted = true; n.Parent.Kids.Remove(n); n.Parent.Mtime = Now(); Dyn(u, n, 4, "删除了"); Notify(n, "deleted");
            }
            return null;
        }

        /// <summary>Type "0": the user's personal bin; "1": the bins of teams the user manages (all for an admin); "": both.</summary>
        System.Collections.Generic.IEnumerable<Bin> VisibleBins(User u, string type)
        {
            Team t;
            return Bins.Where(b => (type == "" || b.Type.ToString() == type)
                && (b.Type == 0 ? b.Owner == u.Id : u.Admin || b.Op == u.Id || Teams.TryGetValue(b.Owner, out t) && t.Manager == u.Id));
        }
        JObject BinJ(Bin b)
        {
            var n = b.Node;
            return new JObject { ["id"] = b.Id, ["fileId"] = n.Id, ["fileName"] = n.Name, ["fileExt"] = n.Dir ? "" : Ext(n.Name), ["fileType"] = n.Dir ? 0 : 1,
                ["size"] = Tree(n).Sum(x => x.Size).ToString(), ["path"] = b.Path, ["deleteTime"] = b.Time, ["delOperatorId"] = b.Op, ["delOperatorName"] = NameOf(b.Op),
                ["mainId"] = b.Owner, ["restoreOwnerType"] = b.Type, ["restoreParentId"] = b.From, ["restorePath"] = b.Path };
        }
        object Restore(Req r)
        {
            var u = r.U; Node from;
            foreach (var b in VisibleBins(u, "").Where(b => r.Ids("ids").Contains(b.Id)).ToList())
            {
                var n = b.Node;
                var dst = Nodes.TryGetValue(b.From, out from) && Alive(from) ? from : b.Type == 0 ? Homes[b.Owner] : Teams.ContainsKey(b.Owner) ? Teams[b.Owner].Root : Homes[u.Id];
                n.Name = Free(dst, n.Name); n.Deleted = false; n.Parent = dst; dst.Kids.Add(n); Bins.Remove(b);
                Dyn(u, n, 7, "恢复了"); Notify(n, "created");
            }
            return null;
        }
        void Purge(Bin b) { Bins.Remove(b); foreach (var x in Tree(b.Node)) Nodes.Remove(x.Id); }

        object Versions(Req r)
        {
            var u = r.U; var n = See(u, r.Str("fId")); var root = Root(n);
            if (n.Dir) throw E("文件夹没有历史版本");
            return new JArray(n.Vers.AsEnumerable().Reverse().Select(v => new JObject {
                ["id"] = v.Id, ["versionNum"] = v.Num, ["historyNum"] = v.Num.ToString(), ["versionSourceId"] = n.Id, ["fileName"] = n.Name, ["fileExt"] = Ext(n.Name),
                ["fileType"] = 1, ["size"] = n.Size, ["versionFileSize"] = v.Size, ["hash"] = v.Hash, ["ctime"] = v.Time, ["mtime"] = v.Time, ["fctime"] = v.Fct,
                ["fmtime"] = v.Fmt, ["operateUserId"] = v.User, ["operateUserName"] = NameOf(v.User), ["ownerId"] = root.Team != null ? root.Team.Id : root.Owner,
                ["ownerType"] = OwnerType(u, n), ["originalOwnerType"] = OwnerType(u, n).ToString(), ["parentId"] = n.Parent.Id, ["parentIds"] = Ids(n),
                ["filePath"] = PathOf(n), ["dataPath"] = "", ["delHistory"] = 0, ["pdfFileSourceId"] = "" }));
        }
        object RestoreVersion(Req r)
        {
            var u = r.U; var n = See(u, r.Str("sId"), 4); Unlocked(u, n);
            var v = n.Vers.FirstOrDefault(x => x.Id == r.Str("vId")) ?? throw E("版本不存在");
            AddVer(u, n, v.Hash, v.Fct, v.Fmt); Dyn(u, n, 2, "还原了第" + v.Num + "版："); Notify(n, "changed");
            return FileJ(u, n);
        }
        object FolderSize(Req r)
        {
            var u = r.U; var n = See(u, r.Str("fId")); var all = Tree(n).Where(x => x != n && Can(u, x, -1)).ToList();
            return new JObject { ["id"] = n.Id, ["fileName"] = n.Name, ["filePath"] = PathOf(n), ["size"] = n.Size + all.Sum(x => x.Size),
                ["fileCount"] = all.Count(x => !x.Dir), ["folderCount"] = all.Count(x => x.Dir), ["ctime"] = n.Ctime, ["mtime"] = n.Mtime };
        }
        object Lock(Req r, bool on)
        {
            var u = r.U; var n = See(u, r.Str("fId"), 4);
            if (n.Dir) throw E("文件夹不能锁定");
            if (on) { Unlocked(u, n); n.Lock = u.Id; }
            else { if (n.Lock != null && n.Lock != u.Id && !Can(u, n, 0)) throw E("只有锁定者可以解锁"); n.Lock = null; }
            Dyn(u, n, on ? 8 : 9, on ? "锁定了" : "解锁了"); NotifyLock(u, n, on);
            return FileJ(u, n);
        }

        // ---- upload: the key of an upload in progress is user, parent, plain name and token (getPos sends no folder path) ----
        string Key(Req r) { string f = r.Str("fName"); return r.U.Id + "|" + r.Str("pId") + "|" + f.Substring(f.LastIndexOf('/') + 1) + "|" + r.Str("token"); }

        /// <summary>Without bSize: the whole file is known by its MD5 (or, from 2 GiB, by its list of block MD5s) and is placed
        /// without bytes. With bSize (a block end): data = bSize when the upload in progress already holds that block.</summary>
        object FastUpload(Req r)
        {
            var u = r.U; long size = r.Long("size"); string all = string.Join(",", r.Ids("hash")); Part p;
            Folder(u, r.Str("pId"));
            if (r.Str("bSize") != "")
            {
                if (Parts.TryGetValue(Key(r), out p) && p.Got >= r.Long("bSize")) throw E("", r.Long("bSize"));
                throw E("文件不存在");
            }
            var h = Blobs.Where(b => b.Value == size && (size < BIG ? b.Key == all : BlockLists[b.Key] == all)).Select(b => b.Key).FirstOrDefault();
            if (h == null || !File.Exists(BlobPath(h))) throw E("文件不存在");
            return Place(r, h);
        }

        /// <summary>One multipart chunk at pos (pos 0 starts over). Its length is bSize when given, else min(4 MiB, size - pos).
        /// Before the end: success false, data = bytes held; at the end the MD5 is checked (files under 2 GiB) and the file placed.</summary>
        object Upload(Req r)
        {
            var u = r.U; string key = Key(r); long size = r.Long("size"), pos = r.Long("pos"); Part p;
            long len = r.Str("bSize") != "" ? r.Long("bSize") : Math.Min(CHUNK, size - pos);
            Folder(u, r.Str("pId"));
            if (!Parts.TryGetValue(key, out p) || pos == 0)
            {
                if (p != null) File.Delete(p.File);
                Parts[key] = p = new Part { File = Path.Combine(Data, "up-" + NewId()) }; File.WriteAllBytes(p.File, new byte[0]);
            }
            var d = r.FileData ?? new byte[0];
            if (pos != p.Got || len < 0 || d.Length < len || pos + len > size) throw E("分块传输错误", p.Got);
            using (var f = new FileStream(p.File, FileMode.Append)) f.Write(d, 0, (int)len);
            p.Got += len;
            if (p.Got < size) throw E("", p.Got);
            Parts.Remove(key); var h = Store(p.File);
            if (r.Str("bSize") == "" && r.Str("hash") != "" && h != r.Str("hash")) throw E("文件校验失败");
            return Place(r, h);
        }

        /// <summary>Puts stored content h at pId / foldPath / fName (folders made as needed): a new file, or a new version of the file there.</summary>
        object Place(Req r, string h)
        {
            var u = r.U; var dir = Folder(u, r.Str("pId"));
            var segs = (r.Str("foldPath") + "/" + r.Str("fName")).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) throw E("文件名不能为空");
            for (int i = 0; i < segs.Length - 1; i++)
            {
                var c = Child(dir, segs[i]);
                if (c == null) { c = Add(u, dir, segs[i], true); Dyn(u, c, 1, "新建了文件夹"); Notify(c, "created"); }
                else if (!c.Dir || !Can(u, c, 1)) throw E("无法上传到“" + segs[i] + "”");
                dir = c;
            }
            string name = Valid(segs[segs.Length - 1]); var n = Child(dir, name); bool isNew = n == null;
            if (!isNew && (n.Dir || !Can(u, n, 4))) throw E(n.Dir ? "已存在同名文件夹" : "没有权限覆盖“" + name + "”");
            if (!isNew) Unlocked(u, n);
            Quota(dir, Blobs[h] - (isNew ? 0 : n.Size));
            if (isNew) n = Add(u, dir, name, false);
            AddVer(u, n, h, r.Long("fctime"), r.Long("fmtime")); Visit(u, n);
            Dyn(u, n, 2, isNew ? "上传了" : "更新了"); Notify(n, isNew ? "created" : "changed");
            return FileJ(u, n);
        }

        /// <summary>destSize bytes from pos (the rest when destSize is missing), with the headers fileSize, fctime, fmtime and hash.
        /// vType other than 0: fIds names a version. /col/download and /latest/download without fId take the entry id.</summary>
        object Download(Req r)
        {
            var u = r.U; string id = r.P["fIds"] ?? r.Str("fId"); Node n; Ver v = null;
            if (r.Path == "/col/download" || id == "") n = RecNode(u, r.Str("id"), r.Path == "/col/download" ? "col" : "latest");
            else if (r.Int("vType", 0) != 0 && (n = Nodes.Values.FirstOrDefault(x => x.Vers.Any(y => y.Id == id))) != null) { v = n.Vers.First(y => y.Id == id); n = N(n.Id); }
            else n = N(id);
            if (n.Dir) throw E("不能下载文件夹");
            if (!Can(u, n, 2) && !(r.Bool("view") && Can(u, n, 3))) throw E("没有下载权限");
            v = v ?? n.Cur; long pos = r.Long("pos"), len = Math.Min(r.P["destSize"] == null ? v.Size : r.Long("destSize"), v.Size - pos);
            if (pos < 0 || len < 0) throw E("下载位置错误");
            if (pos == 0 && !r.Bool("isSync")) Visit(u, n);
            var raw = new Raw { File = BlobPath(v.Hash), Pos = pos, Len = len };
            raw.Headers["fileSize"] = v.Size.ToString(); raw.Headers["fctime"] = v.Fct.ToString(); raw.Headers["fmtime"] = v.Fmt.ToString(); raw.Headers["hash"] = v.Hash;
            return raw;
        }

        /// <summary>otype: 0 personal, 1 teams, 2 shared with me, 4 my shares. type: 0 name, 1 label, 2 either.
        /// mtype other than 0 with a pId: only below that folder.</summary>
        object Search(Req r)
        {
            var u = r.U; string key = r.Str("key"); int scope = r.Int("otype", 0), st = r.Int("type", 0);
            var under = r.Str("pId") != "" && r.Int("mtype", 0) != 0 ? See(u, r.Str("pId")) : null;
            var pool = scope == 1 ? Teams.Values.SelectMany(t => Tree(t.Root).Skip(1)) : scope == 2 ? SharedWith(u).SelectMany(s => Tree(s.Node))
                : scope == 4 ? Shares.Where(s => s.Owner == u.Id && Alive(s.Node)).SelectMany(s => Tree(s.Node)) : Tree(Homes[u.Id]).Skip(1);
            Func<string, bool> hit = s => s != null && s.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0;
            return Page(r, pool.Distinct().Where(n => (under == null || Under(n, under)) && Can(u, n, -1)
                && (st == 1 ? hit(n.LabelName) : st == 2 ? hit(n.Name) || hit(n.LabelName) : hit(n.Name))).Select(n =>
                {
                    var f = FileJ(u, n); string pp = PathOf(n.Parent);
                    return new JObject { ["cTime"] = n.Ctime, ["fileExt"] = f["fileExt"], ["fileId"] = n.Id, ["fileName"] = n.Name, ["fileSize"] = n.Size.ToString(),
                        ["fileType"] = n.Dir ? "0" : "1", ["hash"] = f["hash"], ["labelName"] = f["labelName"], ["operateUserName"] = f["operateUserName"],
                        ["ownerId"] = f["ownerId"], ["ownerType"] = f["ownerType"].ToString(), ["parentIds"] = f["parentIds"], ["parentPath"] = pp == "" ? "/" : pp,
                        ["permission"] = f["permission"], ["versionFileId"] = n.Cur == null ? "" : n.Cur.Id };
                }));
        }

        /// <summary>Sets the user's label called name (made when new; an empty name clears) on the files fIds.</summary>
        object AddLabel(Req r)
        {
            var u = r.U; string name = r.Str("name").Trim();
            var lab = name == "" ? null : Labels.FirstOrDefault(l => (string)l["userId"] == u.Id && (string)l["name"] == name);
            if (name != "" && lab == null) Labels.Add(lab = new JObject { ["id"] = NewId(), ["name"] = name, ["userId"] = u.Id, ["ctime"] = Now() });
            foreach (var n in r.Ids("fIds").Select(i => See(u, i)).ToList()) { n.LabelId = lab == null ? null : (string)lab["id"]; n.LabelName = lab == null ? null : name; }
            return lab;
        }
    }
}
