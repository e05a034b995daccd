using System.Windows.Forms;
using CloudBox.Exe;

namespace CloudBox
{
    public partial class CloudBoxMainForm : Form
    {
        private SyncThread syncThread;

        public bool NetConnectedState { get; set; }

        public SyncThread getSyncInstance()
        {
            return syncThread;
        }
    }
}
