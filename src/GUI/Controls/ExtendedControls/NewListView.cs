using System.Windows.Forms;

namespace CloudBox.GUI.Controls.ExtendedControls
{
    public class NewListView : ListView
    {
        public static void DrawCircle(System.Drawing.Graphics g, int percent, System.Drawing.Rectangle rect) { }
    }
}
