/*
 * Axis IO status bits, each a single bit, so a status word is tested with a bitwise AND. For
 * example, a nonzero status & AX_MOTION_IO_ORG means the origin bit is set. Bit 0x20 is not
 * assigned, and the enum has no Flags attribute.
 */
using BelnoFen.Motion.Intf;

namespace Motion.DMC
{
    public enum Ax_Motion_IO_DMC
    {
        AX_MOTION_IO_ALM = 0x01,     //IO报警信号
        AX_MOTION_IO_EL_PLUS = 0X02,     //正限位
        AX_MOTION_IO_EL_MINUS = 0X04,    //负限位
        AX_MOTION_IO_EMG = 0X08,        //紧急停止信号
        AX_MOTION_IO_ORG = 0X10,        //原点信号
        AX_MOTION_IO_SL_PLUS = 0X40,        //正向软件限位信号
        AX_MOTION_IO_SL_MINUS = 0X80,     //负向软件限位信号
        AX_MOTION_IO_INP = 0x100,    //到位信号
        AX_MOTION_IO_EZ = 0x200,    //EZ信号
         AX_MOTION_IO_RDY = 0X400,       //驱动器Ready信号
        AX_MOTION_IO_DSTP = 0X800,       //减速停信号
    }
    
}
