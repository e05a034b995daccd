/*
 * Data record for one synchronised folder pairing. It holds the record id and user, the cloud
 * folder's id, path and ParentIds, the local folder path, the folder name, the machine, the owner
 * type, the sync type and a running-lock flag. Every member is a plain read/write property with no
 * validation or computed values. Unset fields stay null, 0 or false.
 */
using System;

namespace CloudBox.Disk.Object {
    public class SyncFoldInfo {

        private string id;
        private string userId;
        /// <summary>
        /// Stored as a raw int; the meaning of each value is not defined in this class.
        /// </summary>
        private int syncType;
        /// <summary>
        /// A single string that can hold several ids; this class never parses or checks its format.
        /// </summary>
        private string parentIds;
        private string cloudFoldPath;
        private string localFoldPath;
        private string cloudFoldId;
        private string foldName;
        /// <summary>
        /// Only a stored flag; setting it does not take any lock itself.
        /// </summary>
        private bool runningLockStatus;
        private string machineId;
        /// <summary>
        /// Kept as an int like the OwnerType properties on FileObject and CloudFileInfo, with no
        /// range check.
        /// </summary>
        private int ownerType;

        public string Id {
            set {
                id = value;
            }
            get {
                return id;
            }
        }

        public string UserId {
            set {
                userId = value;
            }
            get {
                return userId;
            }
        }

        public int SyncType {
            set {
                syncType = value;
            }
            get {
                return syncType;
            }
        }

        public string ParentIds {
            set {
                parentIds = value;
            }
            get {
                return parentIds;
            }
        }

        public string CloudFoldPath {
            set {
                cloudFoldPath = value;
            }
            get {
                return cloudFoldPath;
            }
        }

        public string LocalFoldPath {
            set {
                localFoldPath = value;
            }
            get {
                return localFoldPath;
            }
        }

        public string CloudFoldId {
            set {
                cloudFoldId = value;
            }
            get {
                return cloudFoldId;
            }
        }

        public string FoldName {
            set {
                foldName = value;
            }
            get {
                return foldName;
            }
        }

        public bool RunningLockStatus {
            set {
                runningLockStatus = value;
            }
            get {
                return runningLockStatus;
            }
        }

        public string MachineId {
            set {
                machineId = value;
            }
            get {
                return machineId;
            }
        }

        public int OwnerType {
            set {
                ownerType = value;
            }
            get {
                return ownerType;
            }
        }
    }
}
