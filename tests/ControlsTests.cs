/*
 * Tests the Led and LedGroup controls without a window: each test sets colours and state, renders
 * the control to a bitmap and reads single pixels. LedGroup clicks are fed in through a subclass
 * that calls the protected mouse-down handler at chosen coordinates.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BelnoFen.Controls;
using Xunit;

namespace MotionTests
{
    public class ControlsTests
    {
        /// <summary>
        /// The subclass exposes the protected OnMouseDown so that a left click at any point can be
        /// simulated without a real mouse.
        /// </summary>
        private class ClickableLedGroup : LedGroup
        {
            public void Press(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        /// <summary>
        /// Renders the whole control with DrawToBitmap and samples one pixel, so each call shows
        /// the control's current state; the bitmap is disposed straight after.
        /// </summary>
        private static Color Pixel(Control control, int x, int y)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                return bitmap.GetPixel(x, y);
            }
        }

        [Fact]
        public void ALedShowsOnColorWhenOnAndOffColorWhenOff()
        {
            using (Led led = new Led { Size = new Size(20, 20), OnColor = Color.Lime, OffColor = Color.Maroon })
            {
                Assert.Equal(Color.Maroon.ToArgb(), Pixel(led, 10, 14).ToArgb());
                led.State = true;
                Assert.Equal(Color.Lime.ToArgb(), Pixel(led, 10, 14).ToArgb());
            }
        }

        [Fact]
        public void ALedGroupPaintsItsBitsAndReportsTheLampPressed()
        {
            // BitVal 5 is binary 101, so with Count 3 lamps 0 and 2 show OnColor and lamp 1 shows
            // OffColor; the probes at x 25, 45 and 65 fall inside lamps 0, 1 and 2.
            using (ClickableLedGroup group = new ClickableLedGroup { Size = new Size(100, 10), Count = 3, BitVal = 5, OnColor = Color.Lime, OffColor = Color.Maroon })
            {
                // Lamp i stands at x = i * (LedWidth + LedDistance) + 20, 10 by 10.
                Assert.Equal(Color.Lime.ToArgb(), Pixel(group, 25, 7).ToArgb());
                Assert.Equal(Color.Maroon.ToArgb(), Pixel(group, 45, 7).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), Pixel(group, 65, 7).ToArgb());

                List<string> pressed = new List<string>();
                group.LedMouseDown += (s, e) => pressed.Add(e.Index + ":" + e.CurrentValue);
                // x 44 and x 62 hit lamps 1 and 2. x 10 lies left of lamp 0 and x 35 lies between
                // lamps 0 and 1, so only two events are expected, each giving the lamp index and
                // its bit.
                group.Press(44, 5);
                group.Press(62, 5);
                group.Press(10, 5);
                group.Press(35, 5);
                Assert.Equal(new[] { "1:False", "2:True" }, pressed);
            }
        }
    }
}
