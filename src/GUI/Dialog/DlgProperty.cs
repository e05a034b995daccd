/*
 * Shows the properties of one cloud file or folder. On load it adds the OK button and, when a file
 * id was given, runs one background request for the item's folder-size data; the completion
 * handler then fills the value labels from the returned JSON. The request is chosen by the
 * workspace read when the dialog was constructed. With an empty id, a warning is shown, no request
 * is made and every value label stays blank.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.Context;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;
using Newtonsoft.Json.Linq;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 属性：文件或文件夹的名称、位置、大小（含下级）、包含的文件数与时间，取自所在空间的文件夹大小请求
    /// </summary>
    public partial class DlgProperty : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgProperty));
        private SkinButton btnOk;
        private BackgroundWorker bgWorker;
        private readonly string fileId;
        /// <summary>
        /// Read once, at construction, so a later workspace change does not affect a dialog that is
        /// already open.
        /// </summary>
        private readonly WorkSpaceEnum ws = RuntimeContext.GetContext().currentWorkSpace;

        public DlgProperty(string fileId)
        {
            InitializeComponent();
            this.fileId = fileId;
        }

        private void DlgProperty_Load(object sender, EventArgs e)
        {
            btnOk = new SkinButton();
            // OK only closes the dialog, because nothing here is edited or saved.
            btnOk.Click += (s, a) => DialogResult = DialogResult.OK;
            CreateOKButton(btnOk, this);
            // Returning before the worker is created means no request runs, and the labels keep
            // their empty designer text.
            if (string.IsNullOrEmpty(fileId))
            {
                CommonUtils.ShowMessageBox("请选择一个文件或文件夹", MyMessageBoxIcon.Warning, this);
                return;
            }
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            bgWorker.RunWorkerAsync();
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // COMPANY_SUBSPACE uses the company request and the two share values use the share
            // request; any other workspace falls through to the personal request.
            if (ws == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                e.Result = RequestHelper.CompanyGetFoldSize(fileId);
            }
            else if (ws == WorkSpaceEnum.OTHER_SHARE || ws == WorkSpaceEnum.OTHERSHARE_SUB)
            {
                e.Result = RequestHelper.ShareGetFoldSize(fileId);
            }
            else
            {
                e.Result = RequestHelper.PersonGetFoldSize(fileId);
            }
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null reply, or data that is not a JSON object, leaves every label unchanged.
            JObject j = DialogReply.Get(this, e, log)?.data as JObject;
            if (j == null)
            {
                return;
            }
            string name = CommonUtils.ObjToString(j["fileName"]);
            string path = CommonUtils.ObjToString(j["filePath"]);
            // filePath ends with the item's own name; the location is the folder above it.
            string location = path.EndsWith("/" + name) ? path.Substring(0, path.Length - name.Length - 1) : path;
            string size = CommonUtils.ObjToString(j["size"]);
            int files = CommonUtils.ObjToInt32(j["fileCount"]);
            int folders = CommonUtils.ObjToInt32(j["folderCount"]);
            labelName.Text = name;
            // For example, a filePath of "/b.txt" with name "b.txt" gives an empty location, which
            // is shown as the root name followed by "/".
            labelPath.Text = CommonUtils.GetRootFileName() + (location.Length > 0 ? location : "/");
            // An empty size is passed to CalculateFileSize as "0", but the raw string in the
            // brackets stays as received, so the brackets are empty then.
            labelSize.Text = CommonUtils.CalculateFileSize(size == "" ? "0" : size) + "（" + size + " 字节）";
            // For example, 3 files and 0 folders shows "3 个文件，0 个文件夹"; when both counts are 0, "-"
            // is shown.
            labelCount.Text = files + folders > 0 ? files + " 个文件，" + folders + " 个文件夹" : "-";
            labelCtime.Text = CommonUtils.ObjToString(j["ctime"]);
            labelMtime.Text = CommonUtils.ObjToString(j["mtime"]);
        }
    }
}
