using System.Windows.Forms;

namespace CloudBox.GUI.MainFormControl
{
    public class MessageItem : UserControl
    {
        public MessageItem(CloudBox.Helpers.MessageInfo info) { }
        public void RemoveAll() { }
        public void ResetData(CloudBox.Helpers.MessageInfo info) { }
    }
}
