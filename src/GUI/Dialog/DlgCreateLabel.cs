/*
 * Adds one label to a set of files. On load the worker fetches the labels already in use into the
 * list, and picking one copies it into the text box. OK checks the name and the file ids, then
 * runs the same worker with the name to send the add request. The completion handler tells the two
 * replies apart by requestType: it fills the list after the fetch and closes with OK after a
 * successful add.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 添加标签：选一个常用标签或输入新名称，给所选文件加上
    /// </summary>
    public partial class DlgCreateLabel : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgCreateLabel));
        private SkinButton btnOk;
        private SkinButton btnCancel;
        private BackgroundWorker bgWorker;
        /// <summary>
        /// The files to label; when it is null or empty, OK shows an error and sends nothing.
        /// </summary>
        private readonly string[] ids;

        /// <summary>
        /// labelName is the selected file's current label, shown for editing.
        /// </summary>
        public DlgCreateLabel(string labelName, string[] ids)
        {
            InitializeComponent();
            this.ids = ids;
            txtLabelName.Text = labelName ?? "";
        }

        private void DlgCreateLabel_Load(object sender, EventArgs e)
        {
            btnOk = new SkinButton();
            btnOk.Click += BtnOK_Click;
            btnCancel = new SkinButton();
            CreateOKCancelButton(btnOk, btnCancel, this);
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            // No argument means the used-label fetch; see bgWorker_DoWork.
            bgWorker.RunWorkerAsync();
        }

        private void txtLabelName_TextChanged(object sender, EventArgs e)
        {
            // Any edit hides the previous validation error.
            labelError.Visible = false;
        }

        private void listUsed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, for example by Items.Clear, and
            // the typed text is then kept.
            if (listUsed.SelectedItem != null)
            {
                txtLabelName.Text = listUsed.SelectedItem.ToString();
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Trimmed, so a name made only of spaces counts as empty.
            string name = txtLabelName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                labelError.Text = "标签名称不能为空";
                labelError.Visible = true;
                return;
            }
            if (ids == null || ids.Length == 0)
            {
                labelError.Text = "请选择要添加标签的文件";
                labelError.Visible = true;
                return;
            }
            // A click while the worker is still busy, for example with the initial fetch, is
            // ignored and must be repeated.
            if (!bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync(name);
            }
        }

        /// <summary>
        /// Without an argument the used labels are fetched; with a name that label is added to the files.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string name = e.Argument as string;
            // A null argument means the fetch; OK never passes an empty name.
            ResultResponse result = name == null ? RequestHelper.LabelGetUsed() : RequestHelper.LabelAdd(name, ids);
            // Tags the reply for the completion handler: 0 for the label list, 1 for the add.
            result.requestType = name == null ? 0 : 1;
            e.Result = result;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Null covers an exception, a closed dialog and a failed reply, all of which
            // DialogReply has already logged or shown.
            ResultResponse result = DialogReply.Get(this, e, log);
            if (result == null)
            {
                return;
            }
            if (result.requestType == 1)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            listUsed.Items.Clear();
            foreach (var item in DialogReply.Rows(result))
            {
                // Each row's "name" is used, or "labelName" when it has none. Empty names are
                // skipped and a repeated name is listed once, so rows "a", "a", "" give the single
                // item "a".
                string name = CommonUtils.ObjToString(item["name"] ?? item["labelName"]);
                if (name.Length > 0 && !listUsed.Items.Contains(name))
                {
                    listUsed.Items.Add(name);
                }
            }
        }
    }
}
