/*
 * Wraps one MotionSystemManager behind a single lazily created MotionService and forwards open,
 * close, load, save, IO and axis map creation, and the settings window to it. ServiceManager hands
 * it out through GetSystemService, and its DoDestory closes the manager. Every call goes to
 * whichever manager the Manager property holds at that moment.
 */
using System;
using BelnoFen.Motion;
using BelnoFen.Motion.Manage;
using BelnoFen.Structs;

namespace BelnoFen
{
    /// <summary>
    /// 运动控制系统服务组件，用于对系统中的运动控制系统进行管理。
    /// </summary>
    public class MotionService : Module
    {
        public const string KEY_CONFIG_FILE = "MOTION_CONFIG_FILE";

        /// <summary>
        /// 运动控制系统管理对象
        /// </summary>
        private MotionSystemManager manager = new MotionSystemManager();

        private MotionService()
        {
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            manager.Close();
        }

        /// <summary>
        /// 创建轴对应IO名称列表
        /// </summary>
        /// <param name="mapName"></param>
        /// <returns></returns>
        public AxisMap CreateAxisMap(string mapName)
        {
            return manager.CreateAxisMap(mapName);
        }

        /// <summary>
        /// 创建IO名称列表
        /// </summary>
        /// <param name="mapName"></param>
        /// <param name="ioType"></param>
        /// <returns></returns>
        public GPIOMap CreateSystemIOMap(string mapName, IOType ioType)
        {
            return manager.CreateIOMap(mapName, ioType);
        }

        #region 内部方法
        internal override void DoDestory()
        {
            this.Close();
        }

        private static MotionService instance = null;
        /// <summary>
        /// Built on the first call, and later calls return that same object. Nothing here resets
        /// it, so the same MotionService outlives ServiceManager.DoDestory.
        /// </summary>
        public static MotionService GetInstance()
        {
            if (instance == null)
            {
                instance = new MotionService();
            }
            return instance;
        }
        public MotionSystemManager Manager
        {
            get { return manager; }
            // Replacing the manager sends later Load, Open, Close and Save calls to the new
            // object; the old one is not closed here.
            set { manager = value; }
        }
        /// <summary>
        /// 加载系统配置
        /// </summary>
        public void Load()
        {
            // The path follows the process working directory at call time, so changing that
            // directory changes which file is read.
            string configfile = Environment.CurrentDirectory;
            configfile += "\\config\\MotionManage.xml";
            manager.Load(configfile);
        }
        /// <summary>
        /// 打开
        /// </summary>
        public void Open()
        {
            manager.Open();
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="file">保存的文件</param>
        public void Save(string file = "")
        {
            // An empty name, the default, saves to the manager's current file; any other text is
            // passed on as the target file.
            if (file == "")
            {
                manager.SaveToCurrentFile();
            }
            else
            {
                manager.Save(file);
            }

        }
        /// <summary>
        /// 显示子系统配置窗口
        /// </summary>
        public void ShowSettingForm()
        {
            manager.GetManageForm().Show();
        }
        #endregion
    }
}
