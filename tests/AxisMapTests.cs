/*
 * Checks how AxisMap turns user units into card pulses through AxisParams Scale and DirRvs, how it
 * applies the global, jog and home speed scales, and how AxisParams clamps its values. One test
 * drives the Z map from Shipped.Load() and reads positions back from its axis. The others give
 * AxisMap a RecordingAxis and inspect the last values it received. One test changes the static
 * global velocity scale and must restore it.
 */
using BelnoFen.Motion.Intf;
using BelnoFen.Motion.Manage;
using BelnoFen.Structs;
using Xunit;

namespace MotionTests
{
    public class AxisMapTests
    {
        /// <summary>
        /// Records what AxisMap sends to its axis, where the card cannot show it.
        /// </summary>
        private class RecordingAxis : IAxis
        {
            public double Target, StartVelocity, Velocity, AccTime, DecTime, NLimit, PLimit;
            public bool HomeCcw;

            public void AbsMove(double pos) { Target = pos; }
            public void SetMotionParams(double startVelocity, double velocity, double accTime, double decTime)
            {
                StartVelocity = startVelocity;
                Velocity = velocity;
                AccTime = accTime;
                DecTime = decTime;
            }
            public void SetHomeParams(bool homeDir, int homeMode) { HomeCcw = homeDir; }
            public bool SetSoftLimit(bool enable, double nlimit, double plimit)
            {
                NLimit = nlimit;
                PLimit = plimit;
                return enable;
            }
            public double Position { get; set; }
            public double EncoderPosition { get; set; }
            public void ClearError() { }
            public void ClrCmp() { }
            public void DecStop() { }
            public void EmgStop() { }
            public void Home() { }
            public bool PositiveLimit { get { return false; } }
            public bool NegativeLimit { get { return false; } }
            public bool Origin { get { return false; } }
            public bool ServoOn { get; set; }
            public bool IsBusy { get { return false; } }
            public bool IsAlarm { get { return false; } }
            public void OnlineChangeTargetPos(double pos) { Target = pos; }
            public void SetCmpMode(ushort cmp, int[] list, int t, ushort level) { }
            public GPIOCollection InputIOs { get { return null; } }
            public GPIOCollection OutputIOs { get { return null; } }
        }

        [Fact]
        public void ScaleAndDirRvsConvertMovesAndPositionsOnTheCard()
        {
            AxisMap z = Shipped.Load().CreateAxisMap("Z");
            z.Position = 1.5;
            // These asserts hold only for a Z map with 200 pulses per unit and DirRvs set: 1.5 ×
            // 200 = 300, negated to -300, and reading back divides and negates again.
            Assert.Equal(-300, z.Axis.Position);
            Assert.Equal(1.5, z.Position);
            z.EncoderPosition = 2;
            Assert.Equal(-400, z.Axis.EncoderPosition);
            // 2.25 × 200 = 450 pulses, negated to -450, which is checked once the move has
            // finished.
            z.OnlineChangeTargetPos(2.25);
            Shipped.WaitIdle(z);
            Assert.Equal(-450, z.Axis.Position);
            // On a reversed axis, a negative jog in user units drives the pulse count upward.
            // After 30 ms of motion the pulses rise above -450 while the user position falls below
            // 2.25.
            z.JogNegative();
            System.Threading.Thread.Sleep(30);
            z.EmgStop();
            Assert.True(z.Axis.Position > -450);
            Assert.True(z.Position < 2.25);
        }

        [Fact]
        public void ScaleAndDirRvsConvertSoftLimitsAndTheHomeDirection()
        {
            RecordingAxis axis = new RecordingAxis();
            AxisMap map = new AxisMap(axis, new AxisParams { Scale = 100, DirRvs = true, HomeDir = Direction.CCW });
            // The map passes enable through, and RecordingAxis echoes it. With Scale 100 and
            // reversal, -1 becomes 100 and 2 becomes -200, so the limits swap ends.
            Assert.True(map.SetSoftLimit(true, -1, 2));
            Assert.Equal(-200, axis.NLimit);
            Assert.Equal(100, axis.PLimit);
            map.Home();
            // HomeDir CCW is sent as true only when DirRvs is off; the reversal flips it to false.
            Assert.False(axis.HomeCcw);
            map.Params.DirRvs = false;
            map.Home();
            Assert.True(axis.HomeCcw);
        }

        [Fact]
        public void GlobalJogAndHomeScalesCutTheSpeeds()
        {
            RecordingAxis axis = new RecordingAxis();
            AxisMap map = new AxisMap(axis, new AxisParams { Scale = 100, StartVel = 2, Vel = 10, Acc = 0.2, Dec = 0.4, JogScale = 0.5, HomeScale = 0.25 });
            try
            {
                MotionSystemManager.GlobalVelocityScale = 0.5;
                map.AbsMove(1);
                // Speeds are scaled by Scale and by the global scale: 2 × 100 × 0.5 = 100 and 10 ×
                // 100 × 0.5 = 500. Acceleration and deceleration times pass unchanged, and the
                // target is 1 × 100.
                Assert.Equal(new[] { 100, 500, 0.2, 0.4 }, new[] { axis.StartVelocity, axis.Velocity, axis.AccTime, axis.DecTime });
                Assert.Equal(100, axis.Target);
                map.JogPositive();
                // Jogging also multiplies by JogScale 0.5: 10 × 100 × 0.5 × 0.5 = 250. It halves
                // the times too, and targets 99999999 pulses as a far end.
                Assert.Equal(new[] { 50, 250, 0.1, 0.2 }, new[] { axis.StartVelocity, axis.Velocity, axis.AccTime, axis.DecTime });
                Assert.Equal(99999999, axis.Target);
                map.Home();
                // Homing multiplies by HomeScale 0.25: 10 × 100 × 0.5 × 0.25 = 125. The times stay
                // at 0.2 and 0.4.
                Assert.Equal(new[] { 25, 125, 0.2, 0.4 }, new[] { axis.StartVelocity, axis.Velocity, axis.AccTime, axis.DecTime });
            }
            finally
            {
                // GlobalVelocityScale is static, so leaving it at 0.5 would slow every later test.
                MotionSystemManager.GlobalVelocityScale = 1;
            }
        }

        [Fact]
        public void AxisParamsClampTheScalesAndCapVelAtMaxSpeed()
        {
            AxisParams prms = new AxisParams { MaxSpeed = 100, JogScale = 1.5, HomeScale = 0.01 };
            // Both scales are clamped to the range 0.03 to 1, in the initializer as well as on
            // later sets.
            Assert.Equal(1, prms.JogScale);
            Assert.Equal(0.03, prms.HomeScale);
            prms.JogScale = 0.01;
            prms.HomeScale = 1.5;
            Assert.Equal(0.03, prms.JogScale);
            Assert.Equal(1, prms.HomeScale);
            prms.Vel = 150;
            Assert.Equal(100, prms.Vel);
            // Asking SetMotionParams for 120 still leaves prms.Vel at MaxSpeed 100.
            new AxisMap(new RecordingAxis(), prms).SetMotionParams(0, 120, 0.1, 0.1);
            Assert.Equal(100, prms.Vel);
        }
    }
}
