/*
 * Drives the card directly through Dmc1380 calls. init opens the board and sets the pulse output
 * mode, the output methods switch single output bits, and CloseCord closes the board. The output
 * calls do nothing and return false until init has succeeded.
 */
using System.Threading;
namespace Motion.DMC
{
    public class Dmc1380Y
    {
        public enum CommandType
        {
            OKwait = 0,
            NGwait = 1,
            Commd_ReZero = 10,
            Commd_MoveToPos=20,
            Commd_CoutinueMove=30,
            Commd_deStop=40,
            Commd_EmStop=50
        };
        private Thread Domove;
        public bool openFlag = false;
        private bool DomoveRunFlag = false;
        public int XaxisStats = 0;
        public int CurrentPosition = 0;
        private byte SensorStatus = 0;
        public int CurrentSpeed = 0;
        public int ReZeroSPeed = 20;
        public int RePosition = 0;
        public int reSpeed = 20;
        public int Runstatus = 0;
        public string ReString = "";
        public bool ReOrgFlag = false;
        public int RunCommandStep = 0;
        /// <summary>
        /// 初始化运动控制卡命令信号
        /// </summary>
        /// <returns></returns>
        public bool init()
        {
            // A result of zero or less fails init, and so does a nonzero result from setting the
            // pulse mode.
            int r1 = Dmc1380.d1000_board_init();
            if (r1 <= 0)
            {
                openFlag = false;
                return false;
            }
            if (Dmc1380.d1000_set_pls_outmode(0, 0) != 0)
            {
                openFlag = false;
                return false;
            }
            openFlag = true;
            return true;
        }

        public bool setOutON(ushort NO)
        {
            if (!openFlag)
                return false;
            // Turning an output on writes level 0 and turning it off writes level 1, the same
            // mapping DmcGPIO.SetOutput uses for true and false.
            if (Dmc1380.d1000_out_bit(NO, 0) != 0)
            {
                return false;
            }
            return true;
        }

        public bool setOutOFF(ushort NO)
        {
            if (!openFlag)
                return false;
            if (Dmc1380.d1000_out_bit(NO, 1) != 0)
            {
                return false;
            }
            return true;
        }
        public void CloseCord()
        {
            // Only a card opened by init is closed; otherwise the call returns at once.
            if (!openFlag)
                return;
            DomoveRunFlag = false;
            Thread.Sleep(10);
            Dmc1380.d1000_board_close();
        }

    }
}
