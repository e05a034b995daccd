using System.Drawing;
using System.Windows.Forms;

namespace CloudBox.GUI.Controls
{
    public enum RoundStyle { None, All }

    public class GlassButton : Button
    {
        public Color BorderColor { get; set; }
        public Color FontColor { get; set; }
        public bool IsDrawBorder { get; set; }
        public Color MouseBaseColor { get; set; }
        public RoundStyle RoundStyle { get; set; }
        public bool Selected { get; set; }
        public Color SelectedBackColor { get; set; }
        public PictureBoxSizeMode SizeMode { get; set; }
        public string ToolTipText { get; set; }
    }
}
