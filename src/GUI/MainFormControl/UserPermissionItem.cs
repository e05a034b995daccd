/*
 * Builds one row of the selected-objects list for either a group member or a permission object,
 * both through a shared private constructor that lays out the name label and remove icon on a 400
 * by 36 white row. The member constructor adds a check icon that flips the UserInfo's isChecked
 * and reports it. The permission constructor adds a drop-down that writes the chosen permission
 * straight back into the PermissionObjectInfo. The remove icon reports the wrapped object, and the
 * paint override draws a light separator under each row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CloudBox.Helpers;
using CloudBox.Properties;
using CloudBox.Utils;

namespace CloudBox.GUI.MainFormControl
{
    /// <summary>
    /// 已选对象列表（FlowObjectView）中的一行。
    /// 群组成员（UserInfo）：勾选框、名称、移除；勾选变化发 SendPerOptHandlerMsg(UserInfo, 6)，移除发 (UserInfo, 5)。
    /// 权限对象（PermissionObjectInfo）：名称、部门、权限下拉框（直接改写对象的 permission）、移除发 (PermissionObjectInfo, 5)。
    /// </summary>
    public class UserPermissionItem : UserControl
    {
        private const int MSG_REMOVE = 5;
        private const int MSG_CHECK = 6;
        private static readonly Image CheckOn = Resources.smallCheck_on, CheckOff = Resources.smallCheck, RemoveImage = Resources.Close_grey;
        /// <summary>
        /// Order of the drop-down items: the combo box's SelectedIndex indexes this array both when
        /// the current permission is shown and when a new one is written back.
        /// </summary>
        private static readonly MemberType[] PermissionTypes = { MemberType.PREVIEW, MemberType.SEE, MemberType.UPLOAD, MemberType.PREVIEW_UPLOAD, MemberType.SEE_UPLOAD, MemberType.EDIT, MemberType.ADMIN };

        /// <summary>
        /// The wrapped UserInfo or PermissionObjectInfo, sent unchanged as the payload of the
        /// remove message.
        /// </summary>
        private readonly object info;
        private readonly PictureBox picCheck = new PictureBox();
        private readonly Label labelName = new Label();
        private readonly PictureBox picRemove = new PictureBox();

        public UserPermissionItem(PermissionObjectInfo info) : this((object)info, info.name, info.departmentName)
        {
            ComboBox cmbPermission = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            foreach (MemberType type in PermissionTypes) cmbPermission.Items.Add(CommonUtils.ParsePerminssionToName(CommonUtils.ParseTypeToPerminssion((int)type)));
            // The stored permission is turned into a MemberType and looked up. A type not in
            // PermissionTypes gives -1, and the row then shows index 0, PREVIEW.
            int current = Array.IndexOf(PermissionTypes, (MemberType)CommonUtils.ParsePerminssionToType(info.permission));
            cmbPermission.SelectedIndex = current < 0 ? 0 : current;
            // The shared constructor has already placed picRemove, so with a 400-wide row
            // picRemove.Left is 372 and the box lands at 372 - 100 - 8 = 264, centred vertically.
            cmbPermission.Location = new Point(picRemove.Left - cmbPermission.Width - 8, (Height - cmbPermission.Height) / 2);
            // The change is written into info only; no message is sent.
            cmbPermission.SelectedIndexChanged += (s, e) => info.permission = CommonUtils.ParseTypeToPerminssion((int)PermissionTypes[cmbPermission.SelectedIndex]);
            Controls.Add(cmbPermission);
            // The label ends 4 px before the box: 264 - 10 - 4 = 250 wide.
            labelName.Width = cmbPermission.Left - labelName.Left - 4;
        }

        public UserPermissionItem(UserInfo info) : this((object)info, string.IsNullOrEmpty(info.loginName) ? info.name : info.loginName, null)
        {
            picCheck.Size = new Size(16, 16);
            picCheck.Location = new Point(10, (Height - 16) / 2);
            picCheck.Image = info.isChecked ? CheckOn : CheckOff;
            picCheck.Cursor = Cursors.Hand;
            picCheck.Click += (s, e) =>
            {
                // The model flag is flipped first, so the icon and the MSG_CHECK message both
                // reflect the new state.
                info.isChecked = !info.isChecked;
                picCheck.Image = info.isChecked ? CheckOn : CheckOff;
                CloudBoxHelper.SendPerOptHandlerMsg(info, MSG_CHECK);
            };
            Controls.Add(picCheck);
            // Moved right past the 16 px check icon at x 10, and widened up to the remove icon:
            // 372 - 34 - 4 = 334.
            labelName.Left = 34;
            labelName.Width = picRemove.Left - labelName.Left - 4;
        }

        /// <summary>
        /// Runs before either public constructor body. It fixes Size before any child is
        /// positioned, since every location below is derived from Width and Height.
        /// </summary>
        private UserPermissionItem(object info, string name, string department)
        {
            this.info = info;
            BackColor = Color.White;
            Font = new Font("Microsoft YaHei", 9F);
            Margin = new Padding(0);
            Size = new Size(400, 36);
            labelName.AutoEllipsis = true;
            labelName.ForeColor = Color.FromArgb(81, 81, 81);
            labelName.TextAlign = ContentAlignment.MiddleLeft;
            labelName.Text = string.IsNullOrEmpty(department) ? name : name + "（" + department + "）";
            labelName.Location = new Point(10, 0);
            labelName.Height = Height;
            // Left-right anchoring lets the name stretch on resize while the right-anchored remove
            // icon and drop-down keep their edge.
            labelName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            picRemove.Size = new Size(16, 16);
            picRemove.Location = new Point(Width - 28, (Height - 16) / 2);
            picRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            picRemove.Image = RemoveImage;
            picRemove.Cursor = Cursors.Hand;
            picRemove.Click += (s, e) => CloudBoxHelper.SendPerOptHandlerMsg(this.info, MSG_REMOVE);
            Controls.Add(labelName);
            Controls.Add(picRemove);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen line = new Pen(Color.FromArgb(238, 238, 238)))
            {
                // A 1 px line on the last pixel row separates stacked rows.
                e.Graphics.DrawLine(line, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}
