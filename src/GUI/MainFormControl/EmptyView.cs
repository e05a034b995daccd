/*
 * Shows a centred picture and message for an empty or failed list, chosen by an integer code. The
 * constructor loads twelve images into imageList in the same order as the constants, so each
 * constant is also its image's index. SetEmptyView picks the image by that index and the message
 * through a switch.
 */
#region Using Derivatives
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;
using CloudBox.Utils;

#endregion
namespace CloudBox.GUI.MainFormControl
{
    public partial class EmptyView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Values 0 to 11 must keep matching the order of the Images.Add calls in
        /// AddEmptyImageList.
        /// </summary>
        private const int EMPTY_COMPANY = 0;
        private const int EMPTY_DOWNLOAD = 1;
        private const int EMPTY_DYNAMIC = 2;
        private const int EMPTY_FILE_LIST = 3;
        private const int EMPTY_FOLDER = 4;
        private const int EMPTY_PERMISSION = 5;
        private const int EMPTY_RECYCLE = 6;
        private const int EMPTY_SYNC = 7;
        private const int EMPTY_TRANSFER = 8;
        private const int EMPTY_UPLOAD = 9;
        private const int EMPTY_UPLOAD_FILE_REQUEST = 10;
        private const int NET_ERROR = 11;

        /// <summary>
        /// Starts at -1 so the first SetEmptyView call always applies, whatever code it gets.
        /// </summary>
        private int type = -1;
        /// <summary>
        /// The setter changes only the field, so a later SetEmptyView with the same value returns
        /// without updating the picture or text.
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
        public EmptyView()
        {
            InitializeComponent();
            AddEmptyImageList();
        }
        #region AddAllImage
        /// <summary>
        /// 加载空白页的所有资源
        /// </summary>
        private void AddEmptyImageList()
        {            
            // Stored images are scaled to the designer's 200 by 200 ImageSize.
            this.imageList.Images.Clear();
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-company.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-Download.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-dynamic.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-filelist.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-folder.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-permission.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-recycle.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-sync.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-transfer.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-upload.png"));
            // Index 10, the file-request code, reuses the file-list picture.
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.empty-filelist.png"));
            this.imageList.Images.Add(CommonUtils.GetImage("Image.EmptyPic.netError.png"));
        }
        #endregion
        #region SwitchEmptyView
        public void SetEmptyView(int type)
        {
            // Repeating the current code does nothing. A code outside 0 to 11 throws from the
            // image indexer before the field changes.
            if (this.type == type)
            {
                return;
            }
            emptyPic.Image = imageList.Images[type];
            this.type = type;
            switch (type)
            {
                case EMPTY_COMPANY:
                    labelTips.Text = "您还未建设团队空间哦";
                    break;
                case EMPTY_DOWNLOAD:
                    labelTips.Text = "当前列表暂无内容";
                    break;
                case EMPTY_DYNAMIC:
                    labelTips.Text = "暂无动态";
                    break;
                case EMPTY_FILE_LIST:
                    labelTips.Text = "当前列表暂无内容";
                    break;
                case EMPTY_FOLDER:
                    labelTips.Text = "当前列表暂无内容，快快前往个人文件中，右键单击文件夹共享给小伙伴吧~";
                    break; 
                case EMPTY_PERMISSION:
                    // The permission view shows only its picture.
                    labelTips.Text = "";
                    break;
                case EMPTY_RECYCLE:
                    labelTips.Text = "回收站暂无内容";
                    break;
                case EMPTY_SYNC:
                    labelTips.Text = "当前列表暂无内容";
                    break;
                case EMPTY_TRANSFER:
                    labelTips.Text = "当前列表暂无内容";
                    break;
                case EMPTY_UPLOAD:
                    labelTips.Text = "当前列表暂无内容";
                    break;
                case EMPTY_UPLOAD_FILE_REQUEST:
                    labelTips.Text = "当前列表暂无内容，赶快创建同步吧~";
                    break;
                case NET_ERROR:
                    labelTips.Text="网络不给力，请检查网络后再试！";
                    // Puts the image as loaded in place of the 200 by 200 copy held by the image
                    // list.
                    emptyPic.Image = CommonUtils.GetImage("Image.EmptyPic.netError.png");
                    break;
                default:
                    break;
            }            
        }
        #endregion


    }
}
