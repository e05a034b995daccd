/*
 * Turns the current selection of shared files into a toolbar and a right-click menu, and sends the
 * user's choice on as a file-operation code. UpdateMenu stores the selection, which sets which
 * buttons and menu items are visible. PopMenu shows the menu. Each click handler passes null and
 * one operation code to CloudBoxHelper.SendFileOptMsg.
 */
using CloudBox.Helpers;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CloudBox.GUI.Menu
{
    public partial class MenuMyShareFile : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MenuMyShareFile));

        /// <summary>
        /// Only the MyShareFileInfo items from the last UpdateMenu call; null or empty means
        /// nothing is selected.
        /// </summary>
        private List<MyShareFileInfo> selectList;

        public MenuMyShareFile()
        {
            InitializeComponent();
        }

        public void UpdateMenu(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // Any argument that is not a List<object> sets the selection to null; a list
                    // of two MyShareFileInfo items and one string gives a Count of 2.
                    var objlist = obj as List<object>;
                    if (objlist == null)
                    {
                        this.selectList = null;
                    }
                    else
                    {
                        this.selectList = objlist.OfType<MyShareFileInfo>().ToList();
                    }
                }
                else
                    if (this.selectList != null)
                {
                    // A null argument empties the existing list in place rather than replacing it.
                    this.selectList.Clear();
                }
                // With nothing selected only Refresh shows, and the Open and Share Setting menu
                // items keep whatever visibility they had before.
                if (this.selectList == null || this.selectList.Count == 0)
                {
                    this.btnRefresh.Visible = true;
                    this.btnCancelShare.Visible = false;
                    this.btnDownload.Visible = false;
                }
                else
                {
                    this.btnRefresh.Visible = false;
                    this.btnCancelShare.Visible = true;
                    this.btnDownload.Visible = true;
                    // Open and Share Setting apply to one item only, so a Count of 2 hides both.
                    if (this.selectList.Count > 1)
                    {
                        this.toolOpen.Visible = false;
                        this.toolShareSetting.Visible = false;
                    }
                    else
                    {
                        this.toolOpen.Visible = true;
                        this.toolShareSetting.Visible = true;
                    }
                }
            }
            catch(Exception ex)
            {
                // Errors are logged and then swallowed, so some controls may keep their earlier
                // visibility.
                log.Info(ex.Message,ex);
            }
        }
        public void PopMenu(Control control, System.Drawing.Point position)
        {
            this.filePopmenu.Show(control, position);
        }
        private void btnDownload_Click(object sender, EventArgs e)
        {
            // The menu's Download item is also wired to this handler, as its Cancel Share item is
            // to btnCancelShare_Click.
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DownLoad_File);
        }
        private void btnCancelShare_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DeleteFile);
        }
        
        private void toolOpen_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.OpenFileOrFolder);
        }

        private void toolShareSetting_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.SetPermission);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
        }

    }
}
