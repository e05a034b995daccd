/*
 * Turns a picture box into a clickable button that paints a hover or selected background under its
 * image, with optional centred text and an optional border. Mouse enter and leave toggle the hover
 * flag and repaint. A click with a DialogResult other than None sets that value on the containing
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CloudBox.GUI.Controls
{
    public enum RoundStyle { None, All }

    /// <summary>
    /// 图片按钮：鼠标经过或选中时换底色，可带文字、提示和对话框结果
    /// </summary>
    public class GlassButton : PictureBox
    {
        private readonly ToolTip toolTip = new ToolTip();
        private bool hover;
        private bool selected;

        public Color BorderColor { get; set; }
        public Color FontColor { get; set; }
        public bool IsDrawBorder { get; set; }
        public Color MouseBaseColor { get; set; }
        public RoundStyle RoundStyle { get; set; }
        public Color SelectedBackColor { get; set; }
        public DialogResult DialogResult { get; set; }

        public bool Selected
        {
            get { return selected; }
            // Setting Selected repaints at once, so the highlight follows the state.
            set { selected = value; Invalidate(); }
        }

        public string ToolTipText
        {
            get { return toolTip.GetToolTip(this); }
            // The tip text is held by this control's ToolTip component, keyed by the control
            // itself.
            set { toolTip.SetToolTip(this, value); }
        }

        public GlassButton()
        {
            FontColor = Color.Black;
            Cursor = Cursors.Hand;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Form form = FindForm();
            if (DialogResult != DialogResult.None && form != null)
            {
                // On a form shown with ShowDialog, assigning DialogResult ends the dialog.
                form.DialogResult = DialogResult;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Selected takes precedence over hover. With neither, no fill is drawn and the normal
            // background shows.
            Color back = selected ? SelectedBackColor : (hover ? MouseBaseColor : Color.Empty);
            // Empty or fully transparent colours are skipped, so an unset MouseBaseColor gives no
            // hover effect.
            if (!back.IsEmpty && back.A > 0)
            {
                using (Brush brush = new SolidBrush(back))
                {
                    pe.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            // The base painting runs after the fill, so the image is drawn on top of the
            // highlight.
            base.OnPaint(pe);
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(pe.Graphics, Text, Font, ClientRectangle, FontColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            if (IsDrawBorder)
            {
                ControlPaint.DrawBorder(pe.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
            }
        }
    }
}
