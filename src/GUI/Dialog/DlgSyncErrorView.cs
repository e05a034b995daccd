/*
 * Shows the sync failures recorded for one cloud folder. Load adds an OK button and starts a
 * BackgroundWorker that reads the records from the local database, and the completion handler
 * fills the list and the count label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.DAO;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using log4net;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 同步记录：列出一个同步文件夹记下的同步失败
    /// </summary>
    public partial class DlgSyncErrorView : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgSyncErrorView));
        private SkinButton btnOk;
        private BackgroundWorker bgWorker;
        private readonly string cloudFoldId;

        public DlgSyncErrorView(string cloudFoldId)
        {
            InitializeComponent();
            this.cloudFoldId = cloudFoldId;
        }

        private void DlgSyncErrorView_Load(object sender, EventArgs e)
        {
            btnOk = new SkinButton();
            btnOk.Click += (s, a) => DialogResult = DialogResult.OK;
            CreateOKButton(btnOk, this);
            bgWorker = new BackgroundWorker();
            // The error log is read from the local database off the UI thread.
            bgWorker.DoWork += (s, a) => a.Result = SyncFileDAO.GetAllSynErrorInfo(cloudFoldId);
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            bgWorker.RunWorkerAsync();
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The read can finish after the dialog has closed, and its controls must not be
            // touched then.
            if (IsDisposed)
            {
                return;
            }
            if (e.Error != null)
            {
                log.Info(e.Error.Message, e.Error);
            }
            // A failed read, or a result that is not a list, is shown as an empty list, so the
            // label reports no failures.
            List<SyncErrorInfo> errors = e.Error == null ? e.Result as List<SyncErrorInfo> : null;
            listErrors.BeginUpdate();
            listErrors.Items.Clear();
            foreach (SyncErrorInfo info in errors ?? new List<SyncErrorInfo>())
            {
                // Cell order matches the designer's columns: name, reason, time, local path; the
                // cloud path appears only as the tooltip, and the record stays in Tag.
                ListViewItem item = new ListViewItem(new[] { info.fileName, info.failMsg, info.errorTime, info.localPath });
                item.ToolTipText = info.cloudPath;
                item.Tag = info;
                listErrors.Items.Add(item);
            }
            listErrors.EndUpdate();
            labelCount.Text = listErrors.Items.Count == 0 ? "没有同步失败的记录" : "共" + listErrors.Items.Count + "条同步失败记录";
        }
    }
}
