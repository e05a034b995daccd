/*
 * A PictureBox that, while Circle is on, paints itself as a filled circle with white text and
 * clips its window to that ellipse. OnPaint squares the control, draws the shape and text, then
 * sets the Region. SetBoundsCore copies every positive size into CircleSize. Setting CircleSize or
 * Text switches Circle back on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CloudBox.GUI.Controls.ExtendedControls
{
    public class CirclePictureBox : PictureBox
    {

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>

        private System.ComponentModel.IContainer components;

        private bool _circle;
        private Size _circleSize = new Size(50, 50);
        private string _text;
        private Color _fillColor;

        public CirclePictureBox()
        {
            this.Circle = true;

            InitializeComponent();
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            if (_circle)
            {
                // Width is forced to match Height so the ellipse is a true circle, e.g. an 80x50
                // control becomes 50x50; that resize passes back through SetBoundsCore.
                if (this.Width != this.Height)
                {
                    this.Width = this.Height;
                }

                Brush mybsh = new SolidBrush(this.FillColor);
                Pen mypen = new Pen(mybsh);
                var r = new Rectangle(0, 0, this.Width, this.Height);

                pe.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                // The outline and the fill both use FillColor, so the outline adds smoothing at
                // the edge rather than a separate border colour.
                pe.Graphics.DrawEllipse(mypen, r);
                pe.Graphics.FillEllipse(mybsh, r);

                Font font = new System.Drawing.Font(new FontFamily("微软雅黑"), 10);
                using (Brush brush = new SolidBrush(Color.White))
                {
                    // The text is laid out in a fixed 15x15 box at (5,4), whatever the control's
                    // size, so only a short string fits.
                    pe.Graphics.DrawString(_text, font, brush, new Rectangle(5, 4, 15, 15));
                }
               


                var gp = new GraphicsPath();
                gp.AddEllipse(0, 0, this.Width, this.Height);
                // Clipping the window region to the ellipse makes the corners outside the circle
                // neither paint nor receive mouse input.
                this.Region = new Region(gp);
            }
            // The base call runs after the custom drawing, so the PictureBox image and any Paint
            // handlers draw on top of the circle.
            base.OnPaint(pe);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Zero or negative sizes are ignored, so CircleSize only ever holds positive
            // dimensions.
            if (width > 0 && height > 0)
            {
                this.CircleSize = new Size(width, height);
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        [DefaultValue(true)]
        [Description(" 获取或设置按钮椭圆效果。")]
        public bool Circle
        {
            get { return this._circle; }
            set
            {
                this._circle = value;
            }
        }

        [Description(" 获取或设置显示文本。")]
        public string Text
        {
            get { return this._text; }
            set
            {
                this._text = value;
                this.Circle = true;
            }
        }

        [Description(" 圆形的大小")]
        public Size CircleSize
        {
            get { return this._circleSize; }
            set
            {
                this._circleSize = value;
                this.Circle = true;
            }
        }

        [Description(" 填充颜色")]
        public Color FillColor
        {
            get { return this._fillColor; }
            set
            {
                this._fillColor = value;
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
