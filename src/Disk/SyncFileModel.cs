/*
 * Reconciles the server's list of sync folders for this machine with the locally stored sync
 * records, and keeps the surviving folders as SyncFoldUnit objects in the shared RuntimeContext
 * list. LoadSyncListData gets the server entries from FindSyncFoldByUserId and checks each against
 * its SyncFileDAO record. Entries that fail a check raise a warning and are deleted on the server;
 * the rest become units. GetSyncFoldUnit and DeleteSyncFold then search and shrink the list that
 * LoadSyncListData stored.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CloudBox.Context;
using CloudBox.DAO;
using CloudBox.Disk.Object;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using System.ComponentModel;

namespace CloudBox.Disk
{
    class SyncFileModel
    {
        private BackgroundWorker bgWorker;
        private static readonly ILog log = LogManager.GetLogger(typeof(SyncFileModel));

        /// <summary>
        /// 加载同步信息
        /// </summary>
        public static bool LoadSyncListData()
        {
            //【1】从服务器获取同步文件夹信息列表并解析
            List<SyncFoldInfo> syncFoldInfoList = FindSyncFoldByUserId();
            //【2】对每个同步文件夹进行判断过滤处理
            //过滤删除和变化是指本地文件上发生的变化。
            //【3】将剩余的加入RuntimeContext
            List<SyncFoldUnit> syncFoldUnitList = new List<SyncFoldUnit>();
            // Each server entry is matched to its local record by Id, and the local side decides
            // which entries survive.
            foreach (SyncFoldInfo syncFoldInfo in syncFoldInfoList)
            {
                SyncFoldInfo tmpInfo = SyncFileDAO.GetSynInfoById(syncFoldInfo.Id);
                // Three checks run in order: no local record, a local path that differs from the
                // server's, or a directory no longer on disk. Each one shows a modal warning and
                // asks the server to delete only that sync id, so the entry is dropped from this
                // load.
                if (tmpInfo == null)
                {
                    MyMessageBox.Show(RuntimeContext.GetContext().MainForm, "您位于：" + syncFoldInfo.LocalFoldPath + "的同步的本地记录已删除，请重新同步！", "同步删除提示",
                    MyMessageBoxIcon.Warning, MyMessageBoxButtons.OK, null, -1);
                    RequestHelper.SyncDeleteForIds(new string[] { syncFoldInfo.Id });
                }
                else if (!tmpInfo.LocalFoldPath.Equals(syncFoldInfo.LocalFoldPath))
                {
                    MyMessageBox.Show(RuntimeContext.GetContext().MainForm, "您位于：" + syncFoldInfo.LocalFoldPath + "的同步的本地记录已修改，请重新同步！", "同步修改提示",
                    MyMessageBoxIcon.Warning, MyMessageBoxButtons.OK, null, -1);
                    RequestHelper.SyncDeleteForIds(new string[] { syncFoldInfo.Id });
                }
                else if (!Directory.Exists(tmpInfo.LocalFoldPath))
                {
                    MyMessageBox.Show(RuntimeContext.GetContext().MainForm, "您位于：" + syncFoldInfo.LocalFoldPath + "的同步可能已被删除或移动，请重新同步！", "同步修改提示",
                    MyMessageBoxIcon.Warning, MyMessageBoxButtons.OK, null, -1);
                    RequestHelper.SyncDeleteForIds(new string[] { syncFoldInfo.Id });
                }
                else
                {
                    // For a matching entry the local record's paths, name, owner type and sync
                    // type overwrite the server values; Id and other server fields are kept.
                    syncFoldInfo.CloudFoldPath = tmpInfo.CloudFoldPath;
                    syncFoldInfo.FoldName = tmpInfo.FoldName;
                    syncFoldInfo.LocalFoldPath = tmpInfo.LocalFoldPath;
                    syncFoldInfo.OwnerType = tmpInfo.OwnerType;
                    syncFoldInfo.SyncType = tmpInfo.SyncType;
                    SyncFoldUnit syncFoldUnit = new SyncFoldUnit(syncFoldInfo);

                    syncFoldUnitList.Add(syncFoldUnit);
                }
            }
            // With nothing left the method returns false without assigning the context list, so
            // whatever list was there before stays in place.
            if (syncFoldUnitList.Count < 1)
            {
                // 此时需要发消息刷新文件夹状态，统一将图标状态设置成非同步状态图标（不去判断是否已同步的情况）
                CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateLocalIcon);
                return false;
            }
            // Replaces the whole context list; units from an earlier load are not merged.
            RuntimeContext.GetContext().syncFoldUnitList = syncFoldUnitList;
            return true;
        }

        /// <summary>
        /// 从网络中获取所有同步信息列表
        /// </summary>
        public static List<SyncFoldInfo> FindSyncFoldByUserId()
        {
            List<SyncFoldInfo> syncList = new List<SyncFoldInfo>();
            // The request is scoped to this machine's id, so folders synced from other machines
            // are not returned.
            ResultResponse find = RequestHelper.SyncGetList(CommonUtils.GetMachineId());
            // A null response, an unsuccessful one, or one without data all yield an empty list.
            if (find != null)
            {
                try
                {
                    if (find.success && find.data != null)
                    {
                        JArray ja = (JArray)find.data;
                        JEnumerable<JToken> jsonArray = ja.Children();
                        IEnumerator enumerator = jsonArray.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            JToken json = (JToken)enumerator.Current;
                            // Tokens that are objects, or properties holding an object, are
                            // parsed. Any other token fails the JProperty cast, and the empty
                            // catch below ends the loop, keeping only the entries already added.
                            if (json is JObject || ((JProperty)json).Value is JObject)
                            {
                                syncList.Add(CommonUtils.ParseSyncFoldInfo(json));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return syncList;
        }

        /// <summary>
        /// 创建新的同步
        /// </summary>
        private void CreateNewSync(string localPath, string fileId)
        {

            SyncFoldInfo syncFold = new SyncFoldInfo();
            DirectoryInfo fold = new DirectoryInfo(syncFold.LocalFoldPath);
            // Returns early when CheckPathValidForSync is true for localPath; the fields below are
            // set only otherwise.
            if (CommonUtils.CheckPathValidForSync(localPath))
            {
                return;
            }
            syncFold.SyncType = 0;
            syncFold.CloudFoldPath = "共享同步" + "\\" + fold.Name;
            syncFold.CloudFoldId = fileId;
            syncFold.MachineId = CommonUtils.GetMachineId();
        }

        /// <summary>
        /// 获取一个同步文件夹
        /// </summary>
        public static SyncFoldUnit GetSyncFoldUnit(SyncFoldInfo info)
        {
            foreach (SyncFoldUnit syncFoldUnit in RuntimeContext.GetContext().syncFoldUnitList)
            {
                // Units are matched by the cloud folder id against each unit's root file id, and
                // the first match wins. A null info never matches, so the whole list is scanned
                // and null is returned.
                if (info != null && info.CloudFoldId == syncFoldUnit.rootFile.Id)
                {
                    return syncFoldUnit;
                }
            }
            return null;
        }

        /// <summary>
        /// 移除一个同步文件夹
        /// </summary>
        public static void DeleteSyncFold(SyncFoldInfo info)
        {

            SyncFoldUnit syncFoldUnit = null;
            // A null info, or one with no matching unit, makes the method a no-op.
            if (info != null)
            {
                syncFoldUnit = GetSyncFoldUnit(info);
            }
            if (syncFoldUnit == null)
            {
                return;
            }
            String fromPath = syncFoldUnit.syncFoldInfo.LocalFoldPath;
            RuntimeContext.GetContext().syncFoldUnitList.Remove(syncFoldUnit);
            // Removing the last unit clears IsHasSync and sends the status update before the
            // unit's own DeleteSync runs.
            if (RuntimeContext.GetContext().syncFoldUnitList.Count < 1)
            {
                RuntimeContext.GetContext().IsHasSync = false;
                CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateSyncStatus);
            }
            syncFoldUnit.DeleteSync();
            syncFoldUnit = null;
            // 此时需要发消息刷新文件夹状态，统一将图标状态设置成非同步状态图标（不去判断是否已同步的情况）
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.UpdateLocalIcon);
        }
    }
}
