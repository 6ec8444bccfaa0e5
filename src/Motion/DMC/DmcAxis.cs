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
                value = true;
            }
        }

        public bool IsBusy
        {
            // check_done returns 0 while the axis is still moving, so 0 maps to busy.
            get { return Dmc1380.d1000_check_done(axisNo) == 0 ? true : false; }
        }

        public bool IsAlarm
        {
            get
            {
                // Only bit 0 of the axis status word is taken as the alarm flag.
                return (Dmc1380.d1000_get_axis_status(axisNo) & 0x01) == 0x01 ? true : false;
            }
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
        int artVel = 0;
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
            CheckError(Dmc1380.d1000_home_move(axisNo, artVel, vel, acc));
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
            // artVel.
            CheckError(Dmc1380.d1000_start_ta_move(axisNo, (int)pos, 20, vel, acc));
        }

        /// <summary>
        /// 设置轴输出
        /// </summary>
        /// <param name="bitNo"></param>
        /// <param name="val"></param>
        public void SetOutput(int bitNo, bool val)
        {
        }

        /// <summary>
        /// 检查运动控制API返回的代码
        /// </summary>
        /// <param name="rCode"></param>
        public static void CheckError(int rCode)
        {
            // Nonzero return codes are currently passed over silently.
            if (rCode != 0)
            {
            }

        }
    }
}
