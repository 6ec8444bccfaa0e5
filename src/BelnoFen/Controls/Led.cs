/*
 * Draws one round indicator light whose fill colour follows State, using OnColor when on and
 * OffColor when off, with a BorderColor outline. Each property setter stores its value and calls
 * Refresh, so any change repaints the control at once.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace BelnoFen.Controls
{
    public class Led : Control
    {
        private bool state = false;
        private Color onColor = Color.Red;
        private Color offColor = Color.Black;
        private Color borderColor = Color.Black;

        public Led()
        {
            // User painting with double buffering stops the background being erased and redrawn on
            // its own, which avoids flicker; transparent BackColor values are also allowed.
            SetStyle(ControlStyles.UserPaint|ControlStyles.SupportsTransparentBackColor|ControlStyles.AllPaintingInWmPaint
                |ControlStyles.DoubleBuffer,true);
            UpdateStyles();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush brush = new SolidBrush(state?OnColor:OffColor))
            using (Pen pen = new Pen(BorderColor))
            {
                // Width-1 and Height-1 keep the outline inside the client area; at full size the
                // right and bottom edge of the border would be clipped.
                g.FillEllipse(brush,0,0,Width-1,Height-1);
                g.DrawEllipse(pen,0,0,Width-1,Height-1);
            }
            if (state)
            {
                // A small 3x5 white highlight is drawn only when the light is on, a quarter of the
                // way in. For example, a 40x40 control gets the dot at (10,10).
                g.FillEllipse(Brushes.White,new Rectangle(Width/4,Height/4,
                    3,5));
            }
        }




        [Browsable(true), MyDisplayName("状态"), MyCategory("基本")]
        public bool State
        {
            get { return state; }
            set 
            { 
                state = value;
                // Refresh invalidates the control and repaints it before returning, so the new
                // state is visible straight away.
                Refresh();                
            }
        }

        [Browsable(true), MyDisplayName("打开状态颜色"), MyCategory("外观")]
        public Color OnColor
        {
            get { return onColor; }
            set 
            { 
                onColor = value;
                Refresh();
            }
        }

        [Browsable(true), MyDisplayName("关闭状态颜色"), MyCategory("外观")]
        public Color OffColor
        {
            get { return offColor; }
            set 
            { 
                offColor = value;
                Refresh(); 
            }
        }

        [Browsable(true), MyDisplayName("边框颜色"), MyCategory("外观")]
        public Color BorderColor
        {
            get { return borderColor; }
            set 
            { 
                borderColor = value;
                Refresh(); 
            }
        }
    }
}
