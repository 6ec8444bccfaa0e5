using BelnoFen.Controls;
using BelnoFen.Motion.Intf;
using BelnoFen.Structs;

namespace Motion.DMC
{
    /// <summary>
    /// One class serves both as an axis and as a per-axis I/O point; cardNo is stored but never
    /// passed to the card calls.
    /// </summary>
    public class DmcAxis : IAxis, IGPIO
    {
        #region 轴控制部分

        ushort cardNo = 0;

        public int CardNo
        {
            set { cardNo = (ushort)value; }
        }
        ushort axisNo = 0;

        public int AxisNo
        {
            set { axisNo = (ushort)value; }
        }

        /// <summary>
        /// Position is read and written as command pulses; a set value is truncated to int, so 12.7
        /// becomes 12.
        /// </summary>
        public double Position
        {
            get
            {
                return Dmc1380.d1000_get_command_pos(axisNo);
            }

            set
            {
                Dmc1380.d1000_set_command_pos(axisNo, (int)value);
            }
        }

        /// <summary>
        /// The card has no servo-on signal, so this always reads true and a write has no effect.
        /// </summary>
        public bool ServoOn
        {
            get
            {
                //  8轴运动控制器不支持
                return true;
            }

            set
            {
            }
        }

        public bool IsBusy
        {
            // check_done returns 0 while the axis is still moving, so 0 maps to busy.
            get { return Dmc1380.d1000_check_done(axisNo) == 0; }
        }

        public bool IsAlarm
        {
            get
            {
                // Only bit 0 of the axis status word is taken as the alarm flag.
                return (Dmc1380.d1000_get_axis_status(axisNo) & (int)Ax_Motion_IO_DMC.AX_MOTION_IO_ALM) != 0;
            }
        }

        public bool PositiveLimit
        {
            get { return (Dmc1380.d1000_get_axis_status(axisNo) & (int)Ax_Motion_IO_DMC.AX_MOTION_IO_EL_PLUS) != 0; }
        }

        public bool NegativeLimit
        {
            get { return (Dmc1380.d1000_get_axis_status(axisNo) & (int)Ax_Motion_IO_DMC.AX_MOTION_IO_EL_MINUS) != 0; }
        }

        public bool Origin
        {
            get { return (Dmc1380.d1000_get_axis_status(axisNo) & (int)Ax_Motion_IO_DMC.AX_MOTION_IO_ORG) != 0; }
        }

        /// <summary>
        /// The card counts no encoder, so this reads and writes the command position.
        /// </summary>
        public double EncoderPosition
        {
            get { return Position; }
            set { Position = value; }
        }

        public GPIOCollection InputIOs { get;
            set;
        } = new GPIOCollection();

        public GPIOCollection OutputIOs { get;
            set;
        } = new GPIOCollection();

        #endregion




        /// <summary>
        /// 清除报警状态
        /// </summary>
        public void ClearError()
        {

        }

        private object locker = new object();

        /// <summary>
        /// Start speed, maximum speed and acceleration/deceleration times used by Home and AbsMove.
        /// </summary>
        int startVel = 0;
        int vel = 1000;
        double acc = 0.2;
        double dec = 0.2;
        Direction homeDir = Direction.CCW;
        int homeMode = 0;

        /// <summary>
        /// 清除比较寄存器数据
        /// </summary>
        public void ClrCmp()
        {
            lock (locker)
            {

            }
        }

        /// <summary>
        /// The card has no position compare, so this does nothing, as ClrCmp.
        /// </summary>
        public void SetCmpMode(ushort cmp, int[] list, int t, ushort level)
        {
        }

        /// <summary>
        /// The card has no soft limits, so none are applied.
        /// </summary>
        public bool SetSoftLimit(bool enable, double nlimit, double plimit)
        {
            return false;
        }

        public void SetMotionParams(double startVelocity, double velocity, double accTime, double decTime)
        {
            startVel = (int)startVelocity;
            vel = (int)velocity;
            acc = accTime;
            dec = decTime;
        }

        /// <summary>
        /// homeDir true means CCW, as AxisMap.Home sends it.
        /// </summary>
        public void SetHomeParams(bool homeDir, int homeMode)
        {
            this.homeDir = homeDir ? Direction.CCW : Direction.CW;
            this.homeMode = homeMode;
        }

        /// <summary>
        /// 减速停止
        /// </summary>
        public void DecStop()
        {
            CheckError(Dmc1380.d1000_decel_stop(axisNo));
        }

        /// <summary>
        /// 紧急停止
        /// </summary>
        public void EmgStop()
        {
            CheckError(Dmc1380.d1000_immediate_stop(axisNo));
        }

        /// <summary>
        /// 读取输入IO点的状态
        /// </summary>
        /// <param name="bitNo"></param>
        /// <returns></returns>
        public int GetInput(int bitNo)
        {
            // Reads go by global bit number and do not depend on axisNo.
            return Dmc1380.d1000_in_bit(bitNo);
        }

        /// <summary>
        /// 读取输出IO点的状态
        /// </summary>
        /// <param name="bitNo"></param>
        /// <returns></returns>
        public int GetOutput(int bitNo)
        {
            return Dmc1380.d1000_get_outbit(bitNo);
        }

        /// <summary>
        /// 搜索原点开启
        /// </summary>
        public void Home()
        {
            // A negative speed homes towards CCW.
            CheckError(Dmc1380.d1000_home_move(axisNo, startVel, homeDir == Direction.CCW ? -vel : vel, acc));
        }

        /// <summary>
        /// 绝对值移动
        /// </summary>
        /// <param name="pos"></param>
        public void AbsMove(double pos)
        {
            // The S-curve time is set to 60% of acc before each move, e.g. 0.2 s gives 0.12 s.
            CheckError(Dmc1380.d1000_set_s_profile(axisNo, acc * 0.6));
            // The target is truncated to whole pulses; the start speed here is fixed at 20, not
            // startVel.
            CheckError(Dmc1380.d1000_start_ta_move(axisNo, (int)pos, 20, vel, acc));
        }

        /// <summary>
        /// The card has no call that changes a running target, so the move starts again toward it.
        /// </summary>
        public void OnlineChangeTargetPos(double pos)
        {
            AbsMove(pos);
        }

        /// <summary>
        /// 设置轴输出
        /// </summary>
        /// <param name="bitNo"></param>
        /// <param name="val"></param>
        public void SetOutput(int bitNo, bool val)
        {
            Dmc1380.d1000_out_bit((ushort)bitNo, val ? 0 : 1);
        }

        /// <summary>
        /// Inverts the output, holds it for time ms, then restores it. The axis outputs are the
        /// card's output bits, so DmcGPIO does the work.
        /// </summary>
        public void ReverseOutput(int bitNo, int time)
        {
            new DmcGPIO().ReverseOutput(bitNo, time);
        }

        /// <summary>
        /// 检查运动控制API返回的代码
        /// </summary>
        /// <param name="rCode"></param>
        public static void CheckError(int rCode)
        {
            // A nonzero return code is thrown as a DMCException that names the code.
            if (rCode != 0)
            {
                throw new DMCException((ErrorCode_DMC)rCode);
            }

        }
    }
}
