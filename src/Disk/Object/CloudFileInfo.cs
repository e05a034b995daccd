/*
 * Holds the owner type, owner id and id of a cloud file, plus a JSON object read through helpers
 * that return fallback values instead of throwing.
 */
using CloudBox.Utils;
using Newtonsoft.Json.Linq;
using System;

namespace CloudBox.Disk.Object {
    class CloudFileInfo {

        private int ownerType;
        private JObject objData;
  
        private string ownerId;
        private string id;

        public int OwnerType {
            set {
                ownerType = value;
            }
            get {
                return ownerType;
            }
        }

        public string OwnerId {
            set {
                ownerId = value;
            }
            get {
                return ownerId;
            }
        }

        public string Id {
            set {
                id = value;
            }
            get {
                return id;
            }
        }


        /// <summary>
        /// Converts the key's value through CommonUtils.ObjToString and Convert.ToInt32. It returns
        /// -1 when objData is null or when any step throws, such as for a non-numeric value like
        /// "abc". A stored -1 is therefore indistinguishable from a failure.
        /// </summary>
        public int GetIntValueOfJson(String key) {

            try {
                if (this.objData != null) {
                    return Convert.ToInt32(CommonUtils.ObjToString(this.objData[key]));
                }
            }
            catch (Exception) {

            }
            return -1;
        }

        /// <summary>
        /// Returns "" both when objData is null and when reading the key throws, so an empty result
        /// does not tell which case occurred.
        /// </summary>
        public string GetStringValueOfJson(String key) {

            try {
                if (this.objData != null) {
                    return CommonUtils.ObjToString(this.objData[key]);
                }
            }
            catch (Exception) {
                return "";
            }
            return "";
        }
    }
}
