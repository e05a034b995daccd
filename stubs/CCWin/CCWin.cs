// Stands in for the CCWin skin library (CSkin): the skinned form base CCSkinMain, the shared skin
// enums (CCWin.SkinClass) and CCWin.Win32.NativeMethods.FindWindow. Skin looks are kept as plain
// properties; the form itself is an ordinary Windows Forms form.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    public enum ControlState { Normal, Hover, Pressed, Focused }

    public enum DrawStyle { None, Img, Draw }

    public enum RoundStyle { None, All, Left, Right, Top, Bottom }
}

namespace CCWin
{
    /// <summary>Skinned form base. The caption/close-box skin settings only describe the look.</summary>
    public class CCSkinMain : Form
    {
        public bool CanResize { get; set; } = true;
        public Font CaptionFont { get; set; }
        public int CaptionHeight { get; set; } = 24;
        public Size CloseBoxSize { get; set; }
        public Image CloseDownBack { get; set; }
        public Image CloseMouseBack { get; set; }
        public Image CloseNormlBack { get; set; }
        public Point ControlBoxOffset { get; set; }
        public Color ShadowColor { get; set; }
        public bool ShowDrawIcon { get; set; } = true;
        public Color TitleColor { get; set; }
        public Point TitleOffset { get; set; }

        // A skin form has no system frame: it draws its own caption.
        public CCSkinMain()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont ?? Font, new Point(8 + TitleOffset.X, 6 + TitleOffset.Y), TitleColor.IsEmpty ? ForeColor : TitleColor);
        }
    }
}

namespace CCWin.Win32
{
    public static class NativeMethods
    {
        /// <summary>
        /// Finds an open form of this process whose title is windowName and returns its handle, or
        /// IntPtr.Zero. className is not checked: Windows Forms window class names are generated.
        /// </summary>
        public static IntPtr FindWindow(string className, string windowName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.IsDisposed || !form.IsHandleCreated || form.Text != windowName) continue;
                return form.Handle;
            }
            return IntPtr.Zero;
        }
    }
}

namespace CCWin.Win32.Const
{
    // Callers import this namespace; nothing of it is used.
    internal static class WinConst { }
}
