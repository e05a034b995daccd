/*
 * Models one node in a tree of files and folders that can exist in the cloud, on disk, or both.
 * Each node carries ids, permission flags, lock state, size and times. Nodes link both ways
 * through Parent and Children, and LocalPath is rebuilt from the chain of parents rather than
 * stored per node. The Find methods search the tree by id, path or key id. AddChild merges an
 * incoming entry with an existing sibling from the other side and records the result in
 * FileLocationType. The Find methods lock the children list while searching.
 */
using CloudBox.Helpers;
using System;
using System.Collections.Generic;

namespace CloudBox.Disk.Object {
    public class FileObject {

        private string fileName="";

        private string localPath="";

        private List<FileObject> children = new List<FileObject>();

        private string id="";
    
        private string parentId = "";

        private string ownerId = "";

        /// <summary>
        /// Defaults to 1, meaning file; only 0 counts as a folder, so a new node is treated as a
        /// file until FileType is set to 0.
        /// </summary>
        private int fileType = 1;

        /// <summary>
        /// Stays -1 until AddChild assigns one of the CloudConstants location codes.
        /// </summary>
        private int fileLocationType = -1;
 
        private string hash = "";
     
        /// <summary>
        /// Has no property in this class; it is read only by FindChildByKeyId and ChildrenKeyIds,
        /// and is 0 unless set elsewhere.
        /// </summary>
        private long keyId;

        private bool isValid = true;

        private FileObject parent;

        private int fileStatus = -1;

        private bool uploadPermission = true;
        private bool downloadPermission = true;
        private bool deletePermission = true;
        private bool renamePermission = true;

        private int ownerType;

        private CommonFileInfo cloudFileInfo;

        private long localCreationTime;

        private long localLastWriteTime;

        private long fileSize;

        /// <summary>
        /// Only the value 1 makes IsLock return true.
        /// </summary>
        private int lockType;
        private string lockUserId;

        public int FileStatus {
            get {
                return fileStatus;
            }

            set {
                fileStatus = value;
            }
        }

        public string OwnerId {
            get {
                return ownerId;
            }

            set {
                ownerId = value;
            }
        }

        public string LockUserId {
            get {
                return lockUserId;
            }

            set {
                lockUserId = value;
            }
        }

        public int LockType {
            get {
                return lockType;
            }

            set {
                lockType = value;
            }
        }

        public List<FileObject> Children {
            get {
                return this.children;
            }
            // Replacing the list also replaces the object the Find methods lock on, so a search
            // already running keeps its lock on the old list.
            set {
                this.children = value; 

            }
        }

        public string Hash {
            get {
                return hash;
            }

            set {
                hash = value;
            }
        }

        public long FileSize {
            get {
                return fileSize;
            }

            set {
                fileSize = value;
            }
        }

        public long LocalCreationTime {
            get {
                return localCreationTime;
            }

            set {
                localCreationTime = value;
            }
        }

        public long LocalLastWriteTime {
            get {
                return localLastWriteTime;
            }

            set {
                localLastWriteTime = value;
            }
        }

        public bool RenamePermission {
            get {
                return renamePermission;
            }

            set {
                renamePermission = value;
            }
        }

        public bool DeletePermission {
            get {
                return deletePermission;
            }

            set {
                deletePermission = value;
            }
        }

        public bool DownloadPermission {
            get {
                return downloadPermission;
            }

            set {
                downloadPermission = value;
            }
        }

        public bool UploadPermission {
            get {
                return uploadPermission;
            }

            set {
                uploadPermission = value;
            }
        }

        public string LocalPath {
            set {
                this.localPath = value;
            }
            // While a parent is set, the stored localPath is ignored and the path is rebuilt
            // recursively. For example, root "C:\Sync", child "docs" and grandchild "a.txt" give
            // "C:\Sync\docs\a.txt". Only a node without a parent returns its own stored value.
            get {
                if (parent != null) {
                    return parent.LocalPath + "\\" + fileName;
                } else {
                    return this.localPath;
                }
            }
        }

        public void ClearChildren() {

            this.children.Clear();
        }

        public string FileName {
            set {
                this.fileName = value;
            }
            get {
                return this.fileName;
            }
        }

        public string Id {
            set {
                this.id = value;
            }
            get {
                return this.id;
            }
        }

        public FileObject Parent {
            set {
                this.parent = value;
            }
            get {
                return this.parent;
            }
        }

        public int FileType {
            set {
                this.fileType = value;
            }
            get {
                return this.fileType;
            }
        }

        public int FileLocationType {
            set {
                this.fileLocationType = value;
            }
            get {
                return this.fileLocationType;
            }
        }

        public int OwnerType {
            set {
                this.ownerType = value;
            }
            get {
                return this.ownerType;
            }
        }

        public CommonFileInfo CloudFileInfo {
            set {
                this.cloudFileInfo = value;
            }
            get {
                return this.cloudFileInfo;
            }
        }

        public string ParentId {
            set {
                this.parentId = value;
            }
            get {
                return this.parentId;
            }
        }

        public bool IsFold() {

            return this.FileType == 0;
        }

        public bool IsFile() {

            return !(this.FileType == 0);
        }

        public void RemoveChild(FileObject child) {

            this.children.Remove(child);
        }

        public bool IsValid {
            set {
                isValid = value;
            }
            get {
                return this.isValid;
            }
        }

        /// <summary>
        /// Searches direct children only, with a case-sensitive comparison; a null or empty id on
        /// either side never matches. A file node returns null at once.
        /// </summary>
        public FileObject FindChildById(String id) {

            if (this.IsFile()) {
                return null;
            }

            lock (this.children) {
                foreach (FileObject child in this.children) {
                    if (!String.IsNullOrEmpty(id) && !String.IsNullOrEmpty(child.Id) && String.Compare(id, child.Id) == 0) {
                        return child;
                    }

                }
            }
            return null;
        }

        public bool IsLock() {
            return lockType == 1;
        }

        /// <summary>
        /// Checks every direct child's computed LocalPath first, then recurses into folder children
        /// in list order. A shallower match therefore wins over a deeper one. The parent's lock is
        /// held while each subtree is searched.
        /// </summary>
        public FileObject FindChildByPath(String filePath) {

            lock (this.children) {
                foreach (FileObject child in this.children) {
                    if (String.Compare(filePath, child.LocalPath) == 0) {
                        return child;
                    }
                }

                foreach (FileObject child in this.children) {
                    if (child.IsFold()) {
                        FileObject targetFile = child.FindChildByPath(filePath);
                        if (targetFile != null) {
                            return targetFile;
                        }
                    }
                }
            }

            return null;
        }

        public FileObject FindFoldChildByPath(String filePath) {

            if (this.IsFile()) {
                return null;
            }

            // Compares with the stored localPath field, not the computed property, so this
            // self-match normally only succeeds on a root node.
            if (String.Compare(filePath, this.localPath) == 0) {
                return this;
            }

            lock (this.children) {
                foreach (FileObject child in this.children) {
                    if (child.IsFold() && String.Compare(filePath, child.LocalPath) == 0) {
                        return child;
                    }
                }

                // Below the direct children, the search continues through FindChildByPath, which
                // compares against every descendant.
                foreach (FileObject child in this.children) {
                    if (child.IsFold()) {
                        FileObject targetFile = child.FindChildByPath(filePath);
                        if (targetFile != null) {
                            return targetFile;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing on a file node. Otherwise it walks the children for the first sibling
        /// matching by id or path under rules that depend on the incoming locationtType. On a match
        /// it replaces that sibling (or, in one case, updates it in place) and returns. With no
        /// match, it appends the child with locationtType as given. Each branch returns immediately
        /// after changing the list, so the foreach never advances over a modified collection, which
        /// would throw InvalidOperationException.
        /// </summary>
        public void AddChild(FileObject child, int locationtType) {
            if (this.IsFile()) {
                return;
            }

            // Set before any comparison so the child's LocalPath is computed under this folder and
            // can match siblings' paths.
            child.Parent = this;

            foreach (FileObject c in children) {

                // Incoming cloud entry. A cloud sibling with the same Id is replaced and stays
                // cloud-only. A local sibling at the same path is replaced and becomes both. A
                // both-sibling with the same Id is replaced and stays both only if the path also
                // matches; otherwise it becomes cloud-only.
                if (locationtType == CloudConstants.FILE_TYPE_NET) {
                    if (c.FileLocationType == CloudConstants.FILE_TYPE_NET && String.Equals(child.Id, c.Id)) {
                        this.children.Remove(c);
                        child.FileLocationType = CloudConstants.FILE_TYPE_NET;
                        this.children.Add(child);
                        return;
                    } else if (c.FileLocationType == CloudConstants.FILE_TYPE_LOCAL && String.Equals(child.LocalPath, c.LocalPath)) {
                        this.children.Remove(c);
                        child.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                        this.children.Add(child);
                        return;
                    } else if (c.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL && String.Equals(child.Id, c.Id)) {

                        if (String.Equals(child.LocalPath, c.LocalPath)) {
                            this.children.Remove(c);
                            child.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                            this.children.Add(child);
                            return;
                        } else {
                            this.children.Remove(c);
                            child.FileLocationType = CloudConstants.FILE_TYPE_NET;
                            this.children.Add(child);
                            return;
                        }

                    }
                    continue;
                } else if (locationtType == CloudConstants.FILE_TYPE_LOCAL) {
                    // Incoming local entry matching a cloud sibling's path: the existing sibling
                    // is kept and marked as both, and the new child is not added, although its
                    // Parent already points here.
                    if (c.FileLocationType == CloudConstants.FILE_TYPE_NET && String.Equals(child.LocalPath, c.LocalPath)) {
                        c.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                        return;
                    } else if (c.FileLocationType == CloudConstants.FILE_TYPE_LOCAL && String.Equals(child.LocalPath, c.LocalPath)) {
                        this.children.Remove(c);
                        child.FileLocationType = CloudConstants.FILE_TYPE_LOCAL;
                        this.children.Add(child);
                        return;
                    } else if (c.FileLocationType == CloudConstants.FILE_TYPE_NET_AND_LOCAL && (String.Equals(child.LocalPath, c.LocalPath) || String.Equals(child.Id, c.Id))) {
                        this.children.Remove(c);
                        child.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                        this.children.Add(child);
                        return;
                    }
                    continue;
                } else if (locationtType == CloudConstants.FILE_TYPE_NET_AND_LOCAL) {

                    // An incoming both-entry replaces a cloud sibling only when both Id and path
                    // match, but replaces a local sibling on path alone.
                    if (c.FileLocationType == CloudConstants.FILE_TYPE_NET && String.Equals(child.Id, c.Id) && String.Equals(child.LocalPath, c.LocalPath)) {
                        this.children.Remove(c);
                        child.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                        this.children.Add(child);
                        return;
                    } else if (c.FileLocationType == CloudConstants.FILE_TYPE_LOCAL && String.Equals(child.LocalPath, c.LocalPath)) {
                        this.children.Remove(c);
                        child.FileLocationType = CloudConstants.FILE_TYPE_NET_AND_LOCAL;
                        this.children.Add(child);
                        return;
                    }
                    continue;
                }
            }
            // Also reached for any locationtType other than 0, 1 or 2, since none of the branches
            // apply; the child is then added with that value. For example, adding local "a.txt" to
            // an empty folder appends it with type 1.
            this.children.Add(child);
            child.FileLocationType = locationtType;
        }

        /// <summary>
        /// Direct children only; a file node returns null.
        /// </summary>
        public FileObject FindChildByKeyId(long keyId) {

            if (this.IsFile()) {
                return null;
            }

            lock (this.children) {
                foreach (FileObject child in this.children) {
                    if (keyId == child.keyId) {
                        return child;
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Returns key ids in the children's list order and does not take the lock the Find methods
        /// use.
        /// </summary>
        public List<long> ChildrenKeyIds() {
            List<long> keyIds = new List<long>();
            foreach (FileObject child in this.children) {
                keyIds.Add(child.keyId);
            }
            return keyIds;
        }

        internal FileObject FindFoldChildById(string fileId) {
            if (this.IsFile()) {
                return null;
            }

            // An empty fileId matches this node when its own Id is also empty. Only the child
            // comparisons below skip empty ids.
            if (String.Compare(this.Id, fileId) == 0) {
                return this;
            }

            lock (this.children) {
                // Checks all direct folder children first, then recurses into each folder in
                // order, so a shallower folder match wins.
                foreach (FileObject child in this.children) {
                    if (child.IsFold()) {
                        if (!String.IsNullOrEmpty(fileId) && !String.IsNullOrEmpty(child.Id) && String.Compare(fileId, child.Id) == 0) {
                            return child;
                        }
                    }

                }

                foreach (FileObject child in this.children) {
                    if (child.IsFold()) {
                        FileObject targetFile = child.FindFoldChildById(fileId);
                        if (targetFile != null) {
                            return targetFile;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shallow copy: the new list holds the same FileObject instances. Changes to them are seen
        /// through the tree, but adding or removing items in the copy leaves Children unchanged.
        /// </summary>
        internal List<FileObject> CopyChild() {
            List<FileObject> list = new List<FileObject>();
         
            if (this.children.Count > 0) {
                foreach (FileObject child in children) {
                    list.Add(child);
                }
            }
          
            return list;
        }
    }
}
