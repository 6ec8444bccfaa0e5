/*
 * Contract for an IO group addressed by bit number, with reads returned as int.
 */
namespace BelnoFen.Motion.Intf
{
    public interface IGPIO
    {
        int GetInput(int bitNo);
        int GetOutput(int bitNo);

        void SetOutput(int bitNo,bool val);
        void ReverseOutput(int bitNo, int time);
    }
}
