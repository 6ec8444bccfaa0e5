// Stand-in for the DMC1000-series motion card and the maker's driver declarations (Dmc1380) over
// its native library, which no package registry serves. It simulates one card in memory: each
// axis runs toward its target at the commanded speed in pulses per second, measured by the clock,
// and each input reads the output bit of the same number (a loopback wiring). Outputs are
// active-low and start off (1), as at power-up. Every call that succeeds answers 0.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Motion.DMC
{
    public static class Dmc1380
    {
        private class Axis
        {
            public double Position;
            public double Target;
            public double Speed;
            public bool Moving;
            public double Time;
        }

        private static readonly object locker = new object();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static readonly Dictionary<int, Axis> axes = new Dictionary<int, Axis>();
        private static readonly Dictionary<int, int> outBits = new Dictionary<int, int>();

        /// <summary>
        /// Brings the axis up to the present moment: a moving axis advances by speed times the time
        /// passed, and stops once it reaches its target.
        /// </summary>
        private static Axis Update(int axis)
        {
            Axis a;
            if (!axes.TryGetValue(axis, out a))
            {
                axes[axis] = a = new Axis();
            }
            double now = clock.Elapsed.TotalSeconds;
            if (a.Moving)
            {
                double step = a.Speed * (now - a.Time);
                if (Math.Abs(a.Target - a.Position) <= step)
                {
                    a.Position = a.Target;
                    a.Moving = false;
                }
                else
                {
                    a.Position += Math.Sign(a.Target - a.Position) * step;
                }
            }
            a.Time = now;
            return a;
        }

        private static int Run(int axis, double target, int speed)
        {
            lock (locker)
            {
                Axis a = Update(axis);
                a.Target = target;
                a.Speed = Math.Max(Math.Abs(speed), 1);
                a.Moving = true;
                return 0;
            }
        }

        private static int Stop(int axis)
        {
            lock (locker)
            {
                Update(axis).Moving = false;
                return 0;
            }
        }

        /// <summary>
        /// Answers the number of cards found.
        /// </summary>
        public static int d1000_board_init()
        {
            return 1;
        }

        public static int d1000_board_close()
        {
            return 0;
        }

        public static int d1000_set_pls_outmode(int axis, int mode)
        {
            return 0;
        }

        public static int d1000_set_s_profile(int axis, double sPara)
        {
            return 0;
        }

        public static int d1000_start_ta_move(int axis, int pos, int strVel, int maxVel, double tacc)
        {
            return Run(axis, pos, maxVel);
        }

        /// <summary>
        /// The sign of maxVel gives the direction; the simulated origin switch sits at 0.
        /// </summary>
        public static int d1000_home_move(int axis, int strVel, int maxVel, double tacc)
        {
            return Run(axis, 0, maxVel);
        }

        public static int d1000_decel_stop(int axis)
        {
            return Stop(axis);
        }

        public static int d1000_immediate_stop(int axis)
        {
            return Stop(axis);
        }

        /// <summary>
        /// Answers 0 while the axis moves and 1 once it stands.
        /// </summary>
        public static int d1000_check_done(int axis)
        {
            lock (locker)
            {
                return Update(axis).Moving ? 0 : 1;
            }
        }

        public static int d1000_get_command_pos(int axis)
        {
            lock (locker)
            {
                return (int)Math.Round(Update(axis).Position);
            }
        }

        public static int d1000_set_command_pos(int axis, int pos)
        {
            lock (locker)
            {
                Update(axis).Position = pos;
                return 0;
            }
        }

        /// <summary>
        /// Answers the Ax_Motion_IO_DMC bits of the axis: ORG while it stands at 0.
        /// </summary>
        public static int d1000_get_axis_status(int axis)
        {
            lock (locker)
            {
                Axis a = Update(axis);
                return !a.Moving && a.Position == 0 ? (int)Ax_Motion_IO_DMC.AX_MOTION_IO_ORG : 0;
            }
        }

        public static int d1000_out_bit(int bitNo, int val)
        {
            lock (locker)
            {
                outBits[bitNo] = val;
                return 0;
            }
        }

        public static int d1000_get_outbit(int bitNo)
        {
            lock (locker)
            {
                int val;
                return outBits.TryGetValue(bitNo, out val) ? val : 1;
            }
        }

        /// <summary>
        /// Each input is wired to the output of the same number.
        /// </summary>
        public static int d1000_in_bit(int bitNo)
        {
            return d1000_get_outbit(bitNo);
        }
    }
}
