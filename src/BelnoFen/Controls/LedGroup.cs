/*
 * Draws Count lights in a row or a column, each lit or unlit by one bit of BitVal, and raises
 * LedMouseDown when a light is pressed. OnPaint and the mouse handler work out the same rectangle
 * for each light from LedWidth, LedHeight and LedDistance plus a start offset, so the two must be
 * changed together. In a row the first light starts at x = 20; in a column it starts at y =
 * LedSpace. When both OnImage and OffImage are set, the bitmaps replace the drawn ellipses. The
 * inherited single-light State is not used by this painting.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;


namespace BelnoFen.Controls
{
    public class LedGroup:Led
    {
        /// <summary>
        /// Sent with LedMouseDown. The setters are internal, so handlers can read the light's index
        /// and its bit value but cannot change them.
        /// </summary>
        public class MouseDownEventArgs:EventArgs
        {
            bool currentValue = false;
            public bool CurrentValue
            {
                get { return currentValue; }
                internal set { currentValue = value; }
            }

            int index = 0;

            public int Index
            {
                get { return index; }
                internal set { index = value; }
            }
        }

        /// <summary>
        /// Raised for each light whose rectangle contains the press point; presses in the gaps
        /// between lights raise nothing.
        /// </summary>
        public event EventHandler<MouseDownEventArgs> LedMouseDown;

        public LedGroup()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
            DoubleBuffered = true;
            UpdateStyles();
            // The control listens to its own MouseDown and turns the pixel position into a light
            // index in LedGroup_MouseDown.
            this.MouseDown += new MouseEventHandler(LedGroup_MouseDown);
        }

        void LedGroup_MouseDown(object sender, MouseEventArgs e)
        {
            // Every light is tested. Rectangles do not overlap while LedDistance is not negative,
            // so one press then raises at most one event.
            for (int i=0;i<Count;i++)
            {
                Rectangle r;
                // Light i reads bit i of BitVal, and the mask keeps the shift within 0 to 31, so
                // light 32 reads bit 0 again. For example, BitVal = 5 (binary 101) lights lights 0
                // and 2.
                bool val=(BitVal&(1<<(i&0x1f)))>0;
            if (!Orientation)
            {
                  // Row layout: with LedWidth 10 and LedDistance 10, light 2 spans x = 2*20+20 =
                  // 60 to 70, at y = 0.
                  r = new Rectangle(i * (LedWidth + LedDistance)+20, 0, LedWidth, LedHeight);
            }
            else
            {
                // Column layout: with LedHeight 10, LedDistance 10 and LedSpace 20, light 2 starts
                // at y = 60, at x = 0.
                r = new Rectangle(0, i * (LedHeight + LedDistance) + LedSpace, LedWidth, LedHeight);

            }

            if (r.Contains(e.Location))
            {
                // The event reports the bit as it was at the press; the control never changes
                // BitVal itself, so any toggling is up to the handler.
                OnLedMouseDown(new MouseDownEventArgs{Index=i,CurrentValue=val});
            }
            }
        }

        

       

        private void OnLedMouseDown(MouseDownEventArgs e)
        {
            if (LedMouseDown != null)
            {
                LedMouseDown(this, e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The border pen is shared by all lights and disposed after the loop; each light's
            // brush is disposed at the end of its own iteration.
            Pen borderPen=new Pen(BorderColor);

            for (int i = 0; i < Count; i++)
            {
                bool val=(BitVal&(1<<(i&0x1f)))>0;
                Brush brush = new SolidBrush(val ? OnColor : OffColor);
                // Bitmaps are used only when both are set, and each is stretched to the light's
                // rectangle. If only one is set, all lights fall back to ellipses.
                if (onImage != null && offImage != null)
                {
                    if (!Orientation)
                    {
                        g.DrawImage(val ? OnImage : OffImage, new Rectangle(i * (LedWidth + LedDistance) + 20, 0, LedWidth, LedHeight));
                    }
                    else
                    {
                        g.DrawImage(val ? OnImage : OffImage, new Rectangle(0, i * (LedHeight + LedDistance) + LedSpace, LedWidth, LedHeight));
                    }
                }
                else
                {
                    if (!Orientation)
                    {
                        // The ellipse is filled first and then outlined, so the border stays on
                        // top of the fill.
                        g.FillEllipse(brush, new Rectangle(i * (LedWidth + LedDistance) + 20, 0, LedWidth, LedHeight));
                        g.DrawEllipse(borderPen, new Rectangle(i * (LedWidth + LedDistance) + 20, 0, LedWidth, LedHeight));
                        if (val)
                        {
                            // The highlight sits a quarter of the light's size inside that light's
                            // own rectangle, so it moves with the light's x offset.
                            g.FillEllipse(Brushes.White, new Rectangle(i * (LedWidth + LedDistance) + 20 + LedWidth / 4, LedHeight / 4,
                                3, 5));
                        }
                    }
                    else
                    {
                        g.FillEllipse(brush, new Rectangle(0, i * (LedHeight + LedDistance) + LedSpace, LedWidth, LedHeight));
                        g.DrawEllipse(borderPen, new Rectangle(0, i * (LedHeight + LedDistance) + LedSpace, LedWidth, LedHeight));
                        if (val)
                        {
                            // In the column layout the highlight is offset along y instead, by the
                            // same per-light step used for the rectangle.
                            g.FillEllipse(Brushes.White, new Rectangle(LedWidth / 4, i * (LedHeight + LedDistance) + LedSpace + LedHeight / 4,
                                3, 5));

                        }

                    }
                }
                brush.Dispose();
            }
            borderPen.Dispose();
        }

        /// <summary>
        /// Bit 0 is the first light, drawn leftmost or topmost; setting a new value repaints every
        /// light.
        /// </summary>
        [Browsable(true), MyDisplayName("数值"), MyCategory("基本")]
        public int BitVal
        {
            get { return bitVal;  }
            set 
            { 
                bitVal = value;
                Refresh();
            }
        }

        /// <summary>
        /// Sets how many lights are drawn and hit-tested (16 by default). Zero draws nothing and
        /// ignores presses. The control is not resized, so lights past its bounds are clipped.
        /// </summary>
        [Browsable(true), MyDisplayName("总数"), MyCategory("基本")]
        public int Count
        {
            get { return count; }
            set 
            { 
                count = value;
                Refresh();
            }
        }

         /// <summary>
         /// false lays the lights out in a horizontal row; true lays them out in a vertical column.
         /// </summary>
         [Browsable(true), MyDisplayName("点阵分布方式"), MyCategory("外观")]
        public bool Orientation
        {
            get { return orientation; }
            set 
            { 
                orientation = value;
                Refresh();
            }
        }

         [Browsable(true), MyDisplayName("LED宽度"), MyCategory("外观")]
        public int LedWidth
        {
            get { return ledWidth; }
            set {
                ledWidth = value;
                Refresh(); 
            }
        }
        [Browsable(true), MyDisplayName("LED高度"), MyCategory("外观")]
        public int LedHeight
        {
            get { return ledHeight; }
            set
            {
                ledHeight = value;
                Refresh();
            }
        }

        [Browsable(true), MyDisplayName("LED间距"), MyCategory("外观")]
        public int LedDistance
        {
            get { return ledDistance; }
            set {
                ledDistance = value;
                Refresh();
            }
        }

        /// <summary>
        /// Used only by the column layout, as the y position of the first light; the row layout
        /// uses its fixed offset of 20 instead.
        /// </summary>
        [Browsable(true), MyDisplayName("LED偏移"), MyCategory("外观")]
        public int LedSpace
        {
            get { return ledSpace; }
            set { 
                 ledSpace = value;
                Refresh();
            }
        }


        /// <summary>
        /// Held by reference and drawn as given; the control does not copy or dispose the bitmap.
        /// </summary>
        [Browsable(true), MyDisplayName("ON图片"), MyCategory("外观")]
        public Bitmap OnImage
        {
            get { return onImage; }
            set
            {
                onImage = value;
                Refresh();
            }
        }

        [Browsable(true), MyDisplayName("OFF图片"), MyCategory("外观")]
        public Bitmap OffImage
        {
            get { return offImage; }
            set
            {
                offImage = value;
                Refresh();
            }
        }

        /// <summary>
        /// Defaults give 16 lights, 10x10 in size, spaced 10 apart, all off, in a row with no
        /// images.
        /// </summary>
        int bitVal = 0x0;
        bool orientation = false;
        int count = 16;
        int ledWidth = 10;
        int ledHeight = 10;
        int ledDistance = 10;
        int ledSpace = 20;
        Bitmap onImage;
        Bitmap offImage;
    }
}
