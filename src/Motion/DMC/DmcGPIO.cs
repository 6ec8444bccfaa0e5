/*
 * Reads and writes single card IO bits by number through Dmc1380, writing true as level 0 and
 * false as level 1.
 */
using BelnoFen.Motion.Intf;

namespace Motion.DMC
{
    public class DmcGPIO : IGPIO
    {
        ushort cardNo = 0;

        public int CardNo
        {
            set { cardNo = (ushort)value; }
        }
        public int GetInput(int bitNo) => Dmc1380.d1000_in_bit((ushort)bitNo);

        public int GetOutput(int bitNo) => Dmc1380.d1000_get_outbit((ushort)bitNo);

        public void ReverseOutput(int bitNo, int time)
        {
            int old = GetOutput(bitNo);
            // Because of that inverted mapping, old != 0 writes the opposite level and old == 0
            // later restores it; e.g. a bit reading 1 is held at 0 for time ms, then set back to
            // 1.
            SetOutput(bitNo, old != 0);
            System.Threading.Thread.Sleep(time);
            SetOutput(bitNo, old == 0);
        }

        public void SetOutput(int bitNo, bool val)
        {
            Dmc1380.d1000_out_bit((ushort)bitNo, val ? 0 : 1);
        }
    }
}
