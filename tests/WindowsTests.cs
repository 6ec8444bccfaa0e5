/*
 * Drives Windows Forms windows from the motion manager the way a user would, then checks axis
 * positions, output states and lamp controls. Protected mouse and click handlers are reached by
 * reflection through Raise, and the forms' named members are read through Shipped.Field. Each test
 * loads its own manager, shows a form before acting on it, and resets the buzzer output where a
 * test turns it on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelnoFen.Controls;
using BelnoFen.Motion.Manage;
using BelnoFen.Structs;
using Xunit;

namespace MotionTests
{
    public class WindowsTests
    {
        /// <summary>
        /// Left button, one click, at point (1, 1), no wheel delta; shared by every raised mouse
        /// event.
        /// </summary>
        private static readonly MouseEventArgs LeftButton = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);

        /// <summary>
        /// Raises a control's mouse or click event as Windows Forms does when the user acts.
        /// </summary>
        private static void Raise(Control control, string onEvent, EventArgs e)
        {
            // GetMethod with NonPublic and Instance finds Control's protected handler of that
            // name, and invoking it raises the event to the form's subscribers; a misspelt name
            // gives null, so Invoke throws NullReferenceException.
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        [Fact]
        public void TheJogWindowJogsWhileHeldAndNotBeforeTheSystemIsInitialised()
        {
            MotionSystemManager msm = Shipped.Load();
            AxisMap x = msm.CreateAxisMap("X");
            x.Position = 0;
            using (Form jog = msm.CreateJogForm("X"))
            {
                jog.Show();
                Button jogPositive = Shipped.Field<Button>(jog, "btnJogPositive");
                Raise(jogPositive, "OnMouseDown", LeftButton);
                // Gives the held jog 100 ms to start before the busy check; the release that
                // follows is expected to stop the axis at once.
                Thread.Sleep(100);
                Assert.True(x.IsBusy);
                Raise(jogPositive, "OnMouseUp", LeftButton);
                Assert.False(x.IsBusy);
                Assert.True(x.Position > 0);
                double stopped = x.Position;
                // An empty distance and then a non-numeric one are both expected to be ignored, so
                // the axis stays idle at the position where the jog stopped.
                Shipped.Field<TextBox>(jog, "txtDistance").Text = "";
                Shipped.Field<Button>(jog, "btnMoveNegative").PerformClick();
                Shipped.Field<TextBox>(jog, "txtDistance").Text = "abc";
                Shipped.Field<Button>(jog, "btnMovePositive").PerformClick();
                Assert.False(x.IsBusy);
                Assert.Equal(stopped, x.Position);
            }
            // Once the manager is closed, a fresh jog window's press is expected to leave the axis
            // idle and unmoved.
            msm.Close();
            double closed = x.Position;
            using (Form jog = msm.CreateJogForm("X"))
            {
                jog.Show();
                Raise(Shipped.Field<Button>(jog, "btnJogPositive"), "OnMouseDown", LeftButton);
                Assert.False(x.IsBusy);
                Assert.Equal(closed, x.Position);
            }
        }

        [Fact]
        public void DoubleClickingTheLampOfTheIoWindowTogglesTheOutput()
        {
            MotionSystemManager msm = Shipped.Load();
            GPIOMap buzzer = msm.CreateIOMap("Buzzer", IOType.Output);
            // Starting from off means a single toggle must read true; the reset after the form
            // closes keeps the output off for other tests.
            buzzer.Reset();
            using (Form io = msm.CreateIOForm("Buzzer", IOType.Output))
            {
                io.Show();
                Raise(Shipped.Field<Led>(io, "led1"), "OnMouseDoubleClick", LeftButton);
                Assert.True(buzzer.GetValue());
            }
            buzzer.Reset();
        }

        [Fact]
        public void ClickingAnOutputLampTogglesItUnlessTheMachineIsRunning()
        {
            MotionSystemManager msm = Shipped.Load();
            GPIOMap buzzer = msm.CreateIOMap("Buzzer", IOType.Output);
            buzzer.Reset();
            // With true, the click is expected to leave the buzzer off; the later call with false
            // lets the same lamp toggle it, and the form that call returns is not used.
            using (Form lamps = msm.GetLedShowForm(true))
            {
                lamps.Show();
                // Key 0 is the first output lamp; Buzzer is the only output map created here.
                Led lamp = Shipped.Field<Dictionary<int, Led>>(lamps, "OutLed")[0];
                Raise(lamp, "OnClick", EventArgs.Empty);
                Assert.False(buzzer.GetValue());
                msm.GetLedShowForm(false);
                Raise(lamp, "OnClick", EventArgs.Empty);
                Assert.True(buzzer.GetValue());
            }
            buzzer.Reset();
        }

        [Fact]
        public void ShowingTheLampWindowAgainDisposesTheOldLampsAndDropsUnboundOnes()
        {
            MotionSystemManager msm = Shipped.Load();
            msm.CreateIOMap("StartButton", IOType.Input);
            msm.CreateIOMap("DoorClosed", IOType.Input);
            msm.CreateIOMap("Buzzer", IOType.Output);
            using (Form lamps = msm.GetLedShowForm(false))
            {
                lamps.Show();
                // The old controls are copied out before the window is shown again, so their
                // disposal can be checked once new lamps replace them.
                List<Control> shown = new List<Control>(Shipped.Field<List<Control>>(lamps, "InputLedControl"));
                shown.AddRange(Shipped.Field<List<Control>>(lamps, "OutputLedControl"));
                lamps.Hide();
                // The final assertion expects StartButton to be the one input lamp left, so this
                // removal must take out DoorClosed.
                msm.IoMaps.Remove(msm.GetIOMap(0, -1, 1, IOType.Input));
                lamps.Show();
                Assert.All(shown, c => Assert.True(c.IsDisposed));
                Assert.Equal(2, Shipped.Field<List<Control>>(lamps, "InputLedControl").Count);
                Assert.Equal(2, Shipped.Field<List<Control>>(lamps, "OutputLedControl").Count);
                Assert.Equal("StartButton", ((GPIOMap)Assert.Single(Shipped.Field<Dictionary<int, Led>>(lamps, "InLed").Values).Tag).Params.MapName);
            }
        }

        [Fact]
        public void ApplyStoresTheTypedHomeOffset()
        {
            MotionSystemManager msm = Shipped.Load();
            msm.CreateAxisMap("X");
            msm.CreateAxisMap("Y");
            using (Form offsets = msm.GetHomeOffSetForm())
            {
                offsets.Show();
                // Key 1 is the second axis, Y; btnApplyOffset1 must store the value on that axis
                // only, leaving axis 0 at 0.
                Shipped.Field<Dictionary<int, NumericUpDown>>(offsets, "nuds")[1].Value = 1.5m;
                ((Button)offsets.Controls.Find("btnApplyOffset1", true)[0]).PerformClick();
                Assert.Equal(1.5, msm.GetAxisMap(0, 1).HomeOffset);
                Assert.Equal(0, msm.GetAxisMap(0, 0).HomeOffset);
            }
        }
    }
}
