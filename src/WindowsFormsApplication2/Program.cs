using System;
using System.Windows.Forms;
using BelnoFen;
using BelnoFen.Motion.Manage;

namespace WindowsFormsApplication2
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            MotionService motion = Start();
            Application.EnableVisualStyles();
            Application.Run(new Form1(motion));
            ServiceManager.GetInstance().DoDestory();
        }

        /// <summary>
        /// Loads config\MotionManage.xml from the current folder and the card modules, asks for
        /// every configured axis and I/O map by name, so that the windows list them, and opens the
        /// cards.
        /// </summary>
        internal static MotionService Start()
        {
            MotionService motion = (MotionService)Framework.GetSystemService(Context.SERVICE_MOTION);
            motion.Load();
            foreach (AxisParams axisParams in motion.Manager.AxisParamsMaps)
            {
                motion.CreateAxisMap(axisParams.MapName);
            }
            foreach (IOParams ioParams in motion.Manager.IoMaps)
            {
                motion.CreateSystemIOMap(ioParams.MapName, ioParams.IOType);
            }
            motion.Open();
            return motion;
        }
    }
}
