/*
 * An owner-drawn check box. When checked it paints a bitmap resource, and when unchecked it paints
 * a rounded 20-pixel outline in the current CheckBoxColor, with the text drawn to its right.
 * Hovering turns the outline green and leaving turns it gray. Any mouse press toggles Checked,
 * which repaints and raises CheckedChanged. Setting Texts can widen the control when AutoSize is
 * on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WolverineV4ProCFU
{
    /// <summary>
    /// Makes a designer double-click wire up CheckedChanged rather than Load.
    /// </summary>
    [DefaultEvent("CheckedChanged")]
    public class ColorCheckBox : UserControl
    {
        private IContainer components;

        //选框颜色
        Color checkBoxColor;
        [Description("选框颜色")]
        [Category("自定义")]
        public Color CheckBoxColor
        {
            set
            {
                checkBoxColor = value;
                Refresh();
            }
            get
            {
                return checkBoxColor;
            }
        }

        //控件文本
        string mText;
        [Description("文本内容")]
        [Category("自定义")]
        public string Texts
        {
            // AdjustSize runs before Refresh so the repaint already uses the new width.
            set
            {
                mText = value;
                AdjustSize();
                Refresh();
            }
            get
            {
                return mText;
            }
        }

        //是否选中
        bool mchecked;
        [Description("是否选中")]
        [Category("自定义")]
        public bool Checked
        {
            set
            {
                // The event fires on every assignment, even when the value is unchanged, and it
                // passes null EventArgs, so handlers must not read e.
                mchecked = value;
                Refresh();
                if (CheckedChanged != null)
                {
                    CheckedChanged(this, null);
                }
            }
            get
            {
                return mchecked;
            }
        }

        /// <summary>
        /// Green marks hover and the initial outline; gray is the outline when the pointer has
        /// left, and it is always the text colour.
        /// </summary>
        Color ixtelinGreen = System.Drawing.Color.FromArgb(68, 214, 44);
        Color ixtelinGray = System.Drawing.Color.FromArgb(204, 204, 204);

        public ColorCheckBox()
        {
            InitializeComponent();

            // UserPaint with AllPaintingInWmPaint and DoubleBuffer puts all drawing in OnPaint
            // without flicker; ResizeRedraw repaints on every resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);

            this.MouseDown += new MouseEventHandler(ColorCheckBox_MouseDown);
            this.MouseEnter += new EventHandler(ColorCheckBox_MouseEnter);
            this.MouseLeave += new EventHandler(ColorCheckBox_MouseLeave);

            CheckBoxColor = ixtelinGreen;
            // Raises CheckedChanged, but no handler can be attached yet inside the constructor.
            Checked = false;
            Texts = "CheckBox";


        }

        void ColorCheckBox_MouseLeave(object sender, EventArgs e)
        {
            CheckBoxColor = ixtelinGray;
            Cursor = Cursors.Default;
        }

        void ColorCheckBox_MouseEnter(object sender, EventArgs e)
        {
            CheckBoxColor = ixtelinGreen;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Toggles on any button, left or right.
        /// </summary>
        void ColorCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            Checked = !Checked;
        }

        //选中改变事件
        [Description("选中改变事件")]
        [Category("自定义")]
        public event EventHandler CheckedChanged;


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The box is always 20x20 at the top-left corner, whatever the control's size.
            if (Checked)
                g.DrawImage(Properties.Resources.CB_Checked,
                            0,
                            0,
                            20,
                            20);
            else
            {
                using (Pen p = new Pen(checkBoxColor))
                {
                    // Radius 6 is used as the arc's bounding size, so each corner curve spans 6
                    // pixels, not 12.
                    DrawRounded(g, p, 0, 0, 20, 20, 6);
                }
            }

            //绘制文本
            using (Font font = new System.Drawing.Font("Arial", 14, FontStyle.Regular, GraphicsUnit.Pixel))
            using (SolidBrush brush = new SolidBrush(ixtelinGray))
            {
                // The text starts at x=30, which leaves a 10-pixel gap after the box. It uses a
                // fixed 14-pixel Arial font rather than the control's Font.
                g.DrawString(Texts,
                             font,
                             brush,
                             30,
                             2);
            }

        }

        //绘制圆角矩形
        void DrawRounded(Graphics graphics, Pen pen,
                    int x, int y, int width, int height, int radius)
        {
            using (var path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                // The arcs go clockwise from the top-left, 90 degrees each. For a 20-pixel box
                // with radius 6, the right arcs start at x=14. The path joins consecutive arcs
                // with straight edges, and CloseFigure adds the final left edge.
                path.AddArc(x, y, radius, radius, 180f, 90f);
                path.AddArc(x + width - radius, y, radius, radius, 270f, 90f);
                path.AddArc(x + width - radius, y + height - radius, radius, radius, 0f, 90f);
                path.AddArc(x, y + height - radius, radius, radius, 90f, 90f);
                path.CloseFigure();

                graphics.DrawPath(pen, path);
            }
        }

        #region 调整控件大小适应文本

        void AdjustSize()
        {
            if (this.AutoSize)
            {
                int textWidth = TextRenderer.MeasureText(Texts, this.Font).Width;
                // Adds 30 for the box and gap, with 30 as the floor; for example, text 60 wide
                // gives width 90. Height is left as it is.
                int newWidth = Math.Max(30, textWidth + 30);
                int newHeight = this.Height;
                this.Size = new Size(newWidth, newHeight);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }

}
