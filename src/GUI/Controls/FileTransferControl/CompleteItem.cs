using System.Windows.Forms;

namespace CloudBox.GUI.Controls.FileTransferControl
{
    public class CompleteItem : UserControl
    {
        public void ResetData(CompleteTask task, ImageList imageList) { }
    }
}
