/*
 * Toolbar and context menu for the recycle view. UpdateMenu picks which buttons show from how many
 * RecycleFileInfo items the passed selection holds. Each button, and each context-menu item
 * sharing its handler, only sends an eFileOpt request with a null argument through
 * CloudBoxHelper.SendFileOptMsg.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using CloudBox.Helpers;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace CloudBox.GUI.Menu
{
    /// <summary>
    /// 回收站右键菜单栏
    /// </summary>
    public partial class MenuRecycle : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MenuRecycle));

        /// <summary>
        /// Holds just the RecycleFileInfo items from the last UpdateMenu call; its count picks the
        /// button set.
        /// </summary>
        List<RecycleFileInfo> selectList = new List<RecycleFileInfo>();

        public MenuRecycle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The position is relative to the given control, as ContextMenuStrip.Show(Control, Point)
        /// expects.
        /// </summary>
        public void PopMenu(Control control, Point position)
        {

            this.filePopmenu.Show(control, position);
        }





        private void btnCompletelyDelete_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DeleteFile);
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // Emptying the recycle bin is sent as eFileOpt.DeleteToRecycle, not DeleteFile.
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DeleteToRecycle);
        }

        private void btnRecoveryFile_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Restore);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
        }


        public void UpdateMenu(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // A non-null argument that is not a List<object> throws here, so the catch
                    // leaves the selection and buttons unchanged.
                    List<object> list = (List<object>)obj;

                    // Other item types are dropped, so a list with no RecycleFileInfo items gives
                    // the refresh and clear-all buttons.
                    selectList = list.OfType<RecycleFileInfo>().ToList();
                }
                else if (this.selectList != null)
                {
                    this.selectList.Clear();
                }

                if (selectList == null || selectList.Count == 0)
                {
                    this.btnRefresh.Visible = true;
                    this.btnClearAll.Visible = true;
                    this.btnCompletelyDelete.Visible = false;
                    this.btnRecoveryFile.Visible = false;

                }
                else
                {
                    this.btnRefresh.Visible = false;
                    this.btnClearAll.Visible = false;
                    this.btnCompletelyDelete.Visible = true;
                    this.btnRecoveryFile.Visible = true;
                }


            }
            catch (Exception ex)
            {

                log.Info(ex.Message, ex);
            }



        }



    }
}
