/*
 * Shows the share-link actions that fit the current selection, as toolbar buttons and a popup
 * menu. A caller passes the selection to UpdateMenu, which keeps only the ShareLinkFileInfo items
 * and sets button visibility from their count: none shows Refresh, one shows Edit and Cancel, more
 * shows only Cancel. The buttons and the menu items share click handlers, which send a
 * file-operation message through CloudBoxHelper.
 */
using System;
using System.Collections.Generic;
using CloudBox.Helpers;
using System.Drawing;
using log4net;
using System.Linq;
using System.Windows.Forms;

namespace CloudBox.GUI.Menu
{
    public partial class MenuShareLink : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MenuShareLink));
        private List<ShareLinkFileInfo> selectList = new List<ShareLinkFileInfo>();
        public MenuShareLink()
        {
            InitializeComponent();
        }

        public void UpdateMenu(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // A payload that is not a List<object> throws here, before selectList or any
                    // visibility changes, so the earlier state stays and the exception is only
                    // logged.
                    List<object> list = (List<object>)obj;
                    // Other item types are dropped, so two share links plus one other object count
                    // as 2 and show only Cancel.
                    selectList = list.OfType<ShareLinkFileInfo>().ToList();
                }
                else
                {
                    if (selectList != null) selectList.Clear();
                }

                if (selectList == null || selectList.Count == 0)
                {
                    btnRefresh.Visible = true;
                    btnCancelShare.Visible = false;
                    btnEditShare.Visible = false;
                }
                else if (selectList.Count == 1)
                {
                    btnRefresh.Visible = false;
                    btnEditShare.Visible = true;
                    btnCancelShare.Visible = true;
                    toolEditShare.Visible = true;
                }
                else
                {
                    btnRefresh.Visible = false;
                    btnEditShare.Visible = false;
                    btnCancelShare.Visible = true;
                    toolEditShare.Visible = false;
                }
            }
            catch (Exception e)
            {
                log.Info(e.Message, e);
            }
        }

        /// <summary>
        /// The position is taken relative to the given control's client area.
        /// </summary>
        public void PopMenu(Control control, Point position)
        {
            filePopmenu.Show(control, position);
        }

        private void btnCancelShare_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.DeleteFile);
        }

        private void btnEditShare_Click(object sender, EventArgs e)
        {
            // The popup item toolEditShare also runs this handler.
            CloudBoxHelper.SendFileOptMsg(1, eFileOpt.ShareLink);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            CloudBoxHelper.SendFileOptMsg(null, eFileOpt.Refresh);
        }
    }
}
