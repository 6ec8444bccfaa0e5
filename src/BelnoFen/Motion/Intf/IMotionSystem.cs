using System.Windows.Forms;
using BelnoFen.Motion.Manage;
using BelnoFen.Structs;

namespace BelnoFen.Motion.Intf
{
    /// <summary>
    /// Top-level motion system: load, save and reload configuration, and create forms and maps by
    /// name.
    /// </summary>
    public interface IMotionSystem
    {
        bool IsInitialized { get; }

        void Open();

        void Load(string file);

        void Save(string file);

        void ReLoad();

        /// <summary>
        /// mapName picks which named axis map the form controls.
        /// </summary>
        Form CreateJogForm(string mapName);

        Form CreateIOForm(string mapName,IOType ioType);

        AxisMap CreateAxisMap(string mapName);
      
        GPIOMap CreateIOMap(string mapName,IOType ioType);

        Form GetHomeOffSetForm();

       Form GetManageForm();

       /// <summary>
       /// machineIsRunning is passed to the form to reflect whether the machine is running.
       /// </summary>
       Form GetLedShowForm(bool machineIsRunning);

        void Close();

    }
}
