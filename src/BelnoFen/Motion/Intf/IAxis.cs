/*
 * Contract for one motion axis. It covers absolute moves and changing the target while moving,
 * slow or emergency stops, homing, command and encoder positions, limit, origin, busy and alarm
 * states, servo enable, soft limits, motion and compare settings, and the axis's own input and
 * output IO groups.
 */
using BelnoFen;
using BelnoFen.Structs;

namespace BelnoFen.Motion.Intf
{
    public interface IAxis
    {
        void AbsMove(double pos);

        double Position { get;set;}

        double EncoderPosition { get;set; }

        void ClearError();

        void ClrCmp();

        void DecStop();

        void EmgStop();

        void Home();

        bool PositiveLimit { get; }

        bool NegativeLimit { get; }

        bool Origin { get; }

        bool ServoOn { get; set; }

        bool IsBusy { get; }

        bool IsAlarm { get; }

        void OnlineChangeTargetPos(double pos);

        void SetHomeParams(bool homeDir, int homeMode);

        void SetCmpMode(ushort cmp, int[] list,int t, ushort level);

        void SetMotionParams(double startVelocity, double velocity,double accTime,double decTime);

        bool SetSoftLimit(bool enable,double nlimit, double plimit);

        GPIOCollection InputIOs { get; }

        GPIOCollection OutputIOs { get; }

    }
}
