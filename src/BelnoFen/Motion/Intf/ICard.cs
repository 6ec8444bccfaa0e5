/*
 * Contract for a motion card that is loaded from a config file, opened and closed, and exposes its
 * axes and IO groups.
 */
namespace BelnoFen.Motion.Intf
{
    public interface ICard
    {
        void Close();
        void Load(string configFile);
        void Open();
        bool IsInitialized { get; }

        AxisCollection Axes { get; }

        GPIOCollection InputIOs { get; }

        GPIOCollection OutputIOs { get; }

    }
}
