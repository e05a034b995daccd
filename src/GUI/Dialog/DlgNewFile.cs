/*
 * Lets the user create a folder or an Office file, or rename an item, then sends the request on a
 * background worker and keeps the dialog open to show any error. The caller constructs it, sets
 * DlgType, and shows it; on Load, GetDefaultText reads dlgType to fill in the title, prompt,
 * placeholder and suffix label, and it creates the OK and Cancel buttons. BtnOK_Click validates
 * the name and starts the worker. bgWorker_DoWork picks a RequestHelper call from dlgType and ws.
 * bgWorker_RunWorkerCompleted turns the response into a DialogResult, NewFolderId or an error
 * text.
 */
using System.Linq;
using System.Windows.Forms;
using CloudBox.Helpers;
using CloudBox.Utils;
using CloudBox.GUI.Controls.ExtendedControls;
using Newtonsoft.Json.Linq;
using log4net;
using System;
using System.ComponentModel; 

namespace CloudBox.GUI.Dialog
{
    public partial class DlgNewFile : BasicDialog
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgNewFile));
        /// <summary>
        /// Used only for renames, where GetDefaultText splits it into the editable stem and the
        /// fixed suffix.
        /// </summary>
        private string oldName = string.Empty;
        private WorkSpaceEnum ws = WorkSpaceEnum.NONE;

        private string parentId;

        /// <summary>
        /// Values 0 to 3 create; 4 and 5 rename. Setting it after Load has no effect on the labels,
        /// because GetDefaultText reads it only once.
        /// </summary>
        private int dlgType;//0:文件夹  1:word  2:ppt  3:excel 4:rename 5:rename
        public int DlgType
        {
            get { return dlgType; }
            set { dlgType = value; }
        }

        private string newFolderId;
        /// <summary>
        /// Set only from the "id" of a successful response whose data is a JObject; otherwise it
        /// keeps its previous value.
        /// </summary>
        public string NewFolderId
        {
            get { return newFolderId; }
            set { newFolderId = value; }
        }


        /// <summary>
        /// parentId is passed unchanged as the second argument of every create and rename request.
        /// </summary>
        public DlgNewFile(string oldName, string parentId, WorkSpaceEnum ws)
        {
            InitializeComponent();

            this.oldName = oldName;
            this.parentId = parentId;

            this.ws = ws;
            // Hooks the inner text box so that typing hides any earlier error message.
            txtFileName.SkinTxt.TextChanged += SkinTxt_TextChanged;
        }

        private void SkinTxt_TextChanged(object sender, EventArgs e)
        {
            labelError.Visible = false;
        }

        /// <summary>
        /// The length limit applies to the stem only; the suffix label is appended later, in the
        /// worker.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            string name = txtFileName.Text.Trim();
            // An empty box falls back to the placeholder text. Clicking the box clears the
            // placeholder, so after a click an empty box fails the next check.
            if (string.IsNullOrEmpty(name))
            {
                name = txtFileName.WaterText;
            }
            if (string.IsNullOrEmpty(name))
            {
                labelError.Text = "名称不能为空";
                labelError.Visible = true;
                return;
            }
            if (name.Length > 80)
            {
                labelError.Text = "文件名称超过80个字符";
                labelError.Visible = true;
                return;
            }
            // The worker is created once and reused on later clicks.
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            }

            // A click while a request is still running is ignored without any message.
            if (!bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync(name);
            }
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string name = e.Argument as string;
            ResultResponse result;
            // Branches first on create versus rename, then on workspace. The workspace groups
            // differ: SHARE_OTHER_SPACE goes to the share call when creating, but falls through to
            // LatestVisitReName when renaming.
            if (dlgType != 4 && dlgType != 5)
            {
                if (ws == WorkSpaceEnum.NONE || ws == WorkSpaceEnum.PERSON_FILE || ws == WorkSpaceEnum.MYSHARE_SUB)
                {
                    if (dlgType == 0)
                    {
                        result = RequestHelper.PersonCreateFold(parentId, name, false);
                    }
                    else
                    {
                        // dlgType - 1 maps 1, 2 and 3 to 0, 1 and 2; for example, Excel (3) sends
                        // 2 together with name + ".xlsx".
                        result = RequestHelper.PersonCreateFile(name + labelSuffix.Text, parentId, dlgType - 1);
                    }

                }
                else if (ws == WorkSpaceEnum.OTHERSHARE_SUB || ws == WorkSpaceEnum.SHARE_OTHER_SPACE)
                {
                    if (dlgType == 0)
                    {
                        result = RequestHelper.ShareCreateFold(parentId, name, false);
                    }
                    else
                    {
                        result = RequestHelper.ShareCreateFile(name + labelSuffix.Text, parentId, dlgType - 1);
                    }
                }
                else
                {
                    if (dlgType == 0)
                    {
                        result = RequestHelper.CompanyCreateFold(parentId, name, false);
                    }
                    else
                    {
                        result = RequestHelper.CompanyCreateFile(name + labelSuffix.Text, parentId, dlgType - 1);
                    }
                }
            }
            else
            {
                // For a file rename, the name is rejoined with the original extension kept in
                // labelSuffix; for a folder, the suffix is empty.
                if (ws == WorkSpaceEnum.NONE || ws == WorkSpaceEnum.PERSON_FILE || ws == WorkSpaceEnum.MYSHARE_SUB)
                {
                    result = RequestHelper.PersonReName(name + labelSuffix.Text, parentId, false);
                }
                else if (ws == WorkSpaceEnum.OTHERSHARE_SUB)
                {
                    result = RequestHelper.ShareReName(name + labelSuffix.Text, parentId, false);
                }
                else if (ws == WorkSpaceEnum.COMPANY_SUBSPACE)
                {
                    result = RequestHelper.CompanyReName(name + labelSuffix.Text, parentId, false);
                }
                else
                {
                    // Any workspace not listed above, including SHARE_OTHER_SPACE, is renamed
                    // through this call.
                    result = RequestHelper.LatestVisitReName(name + labelSuffix.Text, parentId);
                }
            }

            e.Result = result;
        }
        /// <summary>
        /// Runs on the UI thread after the worker finishes. Exceptions from the worker and null
        /// results both set Cancel; a failed but non-null response leaves the dialog open.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The dialog may already have been closed while the request was running.
                if (!this.IsDisposed)
                {
                    if (e.Error != null)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        log.Info(e.Error.Message);
                    }
                    else
                    {
                        CloudBox.Helpers.ResultResponse result = (CloudBox.Helpers.ResultResponse)e.Result;
                        if (result == null)
                        {
                            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            return;
                        }
                        Boolean success = result.success;
                        String msg = result.msg;
                        if (success)
                        {
                            JObject j;
                            // Data that is missing or is not a JObject still counts as success,
                            // but NewFolderId is left unchanged.
                            if (result.data != null && result.data is JObject)
                            {
                                j = (JObject)result.data;
                                newFolderId = CommonUtils.ObjToString(j["id"]);
                            }
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        else
                        {
                            if (result.data != null)
                            {
                                string resultstr = CommonUtils.ObjToString(result.data);

                                // Sends the logout message only when both this exact msg and the
                                // data code "20000006" match; the error text is still shown below.
                                if (result.msg.Equals("未登录") && resultstr.Equals("20000006"))
                                {
                                    //触发登出
                                    CloudBoxHelper.SendMessage(null, eFrom.LoginOut);
                                }
                            }
                            labelError.Text = msg;
                            labelError.Visible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                log.Info(ex.Message, ex);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void DlgNewFile_Load(object sender, EventArgs e)
        {
            GetDefaultText();
            // The designer declares these buttons but never constructs them. The null checks stop
            // a second Load from creating them again and adding a second handler.
            if (btnOk == null)
            {
                this.btnOk = new CCWin.SkinControl.SkinButton();
                this.btnOk.Click += new System.EventHandler(this.BtnOK_Click);
            }
            if (btnCancel == null)
            {
                this.btnCancel = new CCWin.SkinControl.SkinButton();
                this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            }
            // Both buttons are passed to the base-class helper together with this dialog.
            CreateOKCancelButton(btnOk, btnCancel, this);
        }

        /// <summary>
        /// Clearing the placeholder here means the empty-name fallback in BtnOK_Click no longer
        /// applies after the box has been clicked.
        /// </summary>
        private void txtFileName_MouseClick(object sender, MouseEventArgs e)
        {
            txtFileName.WaterText = "";
            labelError.Visible = false;
        }

        private void GetDefaultText()
        {
            // Clears the designer's sample text, so that create modes start empty and show only
            // the placeholder.
            txtFileName.Text = "";
            if (dlgType != 4 && dlgType != 5)
            {
                if (dlgType == 0)
                {
                    this.Text = "新建文件夹";
                    labelDescribe.Text = "请输入文件夹名称";
                    txtFileName.WaterText = "新建文件夹";
                    labelSuffix.Text = "";
                }
                else if (dlgType == 1)
                {
                    this.Text = "新建文件";
                    labelDescribe.Text = "请输入文件名称";
                    txtFileName.WaterText = "新建Word文档";
                    labelSuffix.Text = ".docx";
                }
                else if (dlgType == 2)
                {
                    this.Text = "新建文件";
                    labelDescribe.Text = "请输入文件名称";
                    txtFileName.WaterText = "新建演示文稿";
                    labelSuffix.Text = ".pptx";
                }
                else if (dlgType == 3)
                {
                    this.Text = "新建文件";
                    labelDescribe.Text = "请输入文件名称";
                    txtFileName.WaterText = "新建Excel工作表";
                    labelSuffix.Text = ".xlsx";
                }
            }
            else
            {
                // Only type 5 with a dot in oldName is handled as a file. Type 4, or type 5
                // without a dot, edits the whole name with no suffix.
                if (dlgType == 5 && oldName.Contains('.'))
                {
                    // The split uses the last dot: "a.v2.docx" gives the text "a.v2" and the
                    // suffix ".docx", and the suffix cannot be edited.
                    string s = oldName.Substring(oldName.LastIndexOf('.') + 1);
                    this.Text = "重命名文件";
                    labelDescribe.Text = "请输入新文件名称";
                    txtFileName.Text = oldName.Substring(0, oldName.LastIndexOf('.'));
                    labelSuffix.Text = "." + s;
                }
                else
                {
                    this.Text = "重命名文件夹";
                    labelDescribe.Text = "请输入新文件夹名称";
                    txtFileName.Text = oldName;
                    labelSuffix.Text = "";
                }
            }
        }
    }
}
