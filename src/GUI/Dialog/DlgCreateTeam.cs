/*
 * Creates or edits a team space. One BackgroundWorker runs four requests chosen by its integer
 * argument: 0 loads the team in edit mode, 1 creates, 2 updates and 3 deletes. The completion
 * handler reads result.requestType back; it fills the fields after a load and closes with OK
 * otherwise, first broadcasting a deletion. The manager and the department come from child dialogs
 * and are kept in managerId and DepInfo. The name and size are copied into fields on OK, so the
 * worker thread never reads the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;
using CloudBox.GUI.Controls.ExtendedControls;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.Helpers;
using CloudBox.Utils;
using log4net;

namespace CloudBox.GUI.Dialog
{
    /// <summary>
    /// 团队空间：DlyType 0 新建团队（名称、管理员、空间大小、所属部门），1 修改 TeamId 所指的团队或删除它
    /// </summary>
    public partial class DlgCreateTeam : BasicDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgCreateTeam));
        private SkinButton btnOk;
        private SkinButton btnCancel;
        private BackgroundWorker bgWorker;
        /// <summary>
        /// Set only by a load reply; its fileId is used when announcing a deletion.
        /// </summary>
        private TeamInfo team;
        /// <summary>
        /// Filled by the manager picker or by a load; OK refuses to continue without it.
        /// </summary>
        private string managerId;
        /// <summary>
        /// teamName and volume are copied from the controls on the UI thread just before the worker
        /// starts.
        /// </summary>
        private string teamName;
        private string volume;

        /// <summary>
        /// 所属部门，由 DlgSelectDep 在双击部门时设置
        /// </summary>
        public UserInfo DepInfo { get; set; }

        /// <summary>
        /// 0 新建 1 修改
        /// </summary>
        public int DlyType { get; set; }

        /// <summary>
        /// The team id, needed when DlyType is 1 for the load, the update and the delete.
        /// </summary>
        public string TeamId { get; set; }

        public DlgCreateTeam()
        {
            InitializeComponent();
        }

        private void DlgCreateTeam_Load(object sender, EventArgs e)
        {
            btnOk = new SkinButton();
            btnOk.Click += BtnOK_Click;
            btnCancel = new SkinButton();
            CreateOKCancelButton(btnOk, btnCancel, this);
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            // The department is fixed once the team exists.
            btnDept.Enabled = DlyType == 0;
            btnDelete.Visible = DlyType == 1;
            if (DlyType == 1)
            {
                // In edit mode the team is loaded first; until the reply arrives the fields are
                // empty, and OK does nothing while the load is running.
                bgWorker.RunWorkerAsync(0);
            }
        }

        private void btnManager_Click(object sender, EventArgs e)
        {
            DlgAddManager dlgManager = new DlgAddManager();
            dlgManager.StartPosition = FormStartPosition.CenterParent;
            // The manager changes only on OK with a user selected; cancelling keeps the previous
            // choice.
            if (dlgManager.ShowDialog(this) == DialogResult.OK && dlgManager.SelectUserInfo != null)
            {
                managerId = dlgManager.SelectUserInfo.id;
                txtManager.Text = dlgManager.SelectUserInfo.name;
            }
            dlgManager.Dispose();
        }

        private void btnDept_Click(object sender, EventArgs e)
        {
            DlgSelectDep dlgDep = new DlgSelectDep(this);
            dlgDep.StartPosition = FormStartPosition.Manual;
            // Opens the department picker just below the department box, in screen coordinates.
            dlgDep.SetPos(PointToScreen(new Point(txtDept.Left, txtDept.Bottom)));
            dlgDep.ShowDialog(this);
            // DlgSelectDep writes DepInfo onto this dialog instead of returning a result, so the
            // dialog result is not checked. A department picked in an earlier opening stays set.
            if (DepInfo != null)
            {
                txtDept.Text = DepInfo.name;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            teamName = txtTeamName.Text.Trim();
            if (string.IsNullOrEmpty(teamName))
            {
                CommonUtils.ShowMessageBox("请输入团队名称", MyMessageBoxIcon.Warning, this);
                return;
            }
            if (string.IsNullOrEmpty(managerId))
            {
                CommonUtils.ShowMessageBox("请选择团队管理员", MyMessageBoxIcon.Warning, this);
                return;
            }
            // The cast drops any fraction; the designer limits the value to 1 through 100000, so
            // 10 gives "10".
            volume = ((int)numVolume.Value).ToString();
            if (!bgWorker.IsBusy)
            {
                // DlyType 0 runs request 1 (create); any other DlyType runs request 2 (update).
                bgWorker.RunWorkerAsync(DlyType == 0 ? 1 : 2);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A delete confirmed while the worker is busy is dropped.
            if (MyMessageBox.Show(this, "删除团队后，团队中的文件将一并删除，确定删除吗？", "八兜提示", MyMessageBoxIcon.Question, MyMessageBoxButtons.OKCancel) == DialogResult.OK
                && !bgWorker.IsBusy)
            {
                bgWorker.RunWorkerAsync(3);
            }
        }

        /// <summary>
        /// 0 reads the team, 1 creates it (with the department when one was picked), 2 saves the changes, 3 deletes it.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int requestType = (int)e.Argument;
            ResultResponse result;
            if (requestType == 0)
            {
                result = RequestHelper.CompanySingleLib(TeamId);
            }
            else if (requestType == 1)
            {
                // Without a department the flag is 0 and the id null; with one, the flag is 1 and
                // the id is sent.
                result = RequestHelper.CompanyCreate(teamName, managerId, volume, DepInfo == null ? 0 : 1, DepInfo == null ? null : DepInfo.id);
            }
            else if (requestType == 2)
            {
                result = RequestHelper.CompanyUpdate(TeamId, teamName, managerId, volume);
            }
            else
            {
                result = RequestHelper.CompanyDelete(TeamId);
            }
            // Stamped so that the completion handler knows which request this reply answers.
            result.requestType = requestType;
            e.Result = result;
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ResultResponse result = DialogReply.Get(this, e, log);
            if (result == null)
            {
                return;
            }
            if (result.requestType == 0)
            {
                // A null team leaves the fields as they were.
                team = CommonUtils.ParseTeamInfoObject(result.data);
                if (team != null)
                {
                    txtTeamName.Text = team.libName;
                    managerId = team.managerId;
                    txtManager.Text = team.managerName;
                    // Setting Value outside Minimum..Maximum throws, so the stored size is clamped
                    // first: "0" shows 1 and "250000" shows 100000.
                    numVolume.Value = Math.Max(numVolume.Minimum, Math.Min(numVolume.Maximum, CommonUtils.StringToLong(team.totalSpace)));
                    txtDept.Text = team.departName;
                }
                // A load never closes the dialog.
                return;
            }
            // Falls back to TeamId when no team was loaded or the team has no fileId.
            if (result.requestType == 3)
            {
                // The list leaves the team's folders when it shows one of them; it compares folder ids.
                CloudBoxHelper.SendFileOptMsg(team != null && !string.IsNullOrEmpty(team.fileId) ? team.fileId : TeamId, eFileOpt.DeleteTeam);
            }
            // Create, update and delete all end by closing with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
