/*
 * Gives a single shared Framework, created on the first GetInstance call, that raises SystemEvent
 * to subscribers and forwards service lookups by id to ServiceManager. NotifyConfigChanged lets
 * any caller broadcast a config change without holding the instance.
 */
using System;
using System.Windows.Forms;
using BelnoFen;


namespace WindowsFormsApplication2
{
    public class Framework : Context
    {
        private static Framework instance = null;

        public event EventHandler<SystemEventArgs> SystemEvent;

        /// <summary>
        /// 获取Framework的唯一实例
        /// </summary>
        /// <returns>实例</returns>
        public static Framework GetInstance()
        {
            if (instance == null)
            {
                // The instance is created lazily and without locking, then reused by every later
                // call.
                instance = new Framework();
            }
            return instance;
        }

        public static void NotifyConfigChanged()
        {
            // Subscribers are called synchronously on the caller's thread, before
            // NotifyConfigChanged returns.
            GetInstance().OnSystemEvent(new SystemEventArgs(SystemEventArgs.CONFIG_CHANGED));
        }

        internal void OnSystemEvent(SystemEventArgs e)
        {
            // With no subscribers the event is null, and the check makes raising it a no-op.
            if (SystemEvent != null)
            {
                SystemEvent(this, e);
            }
        }

        public static object GetSystemService(int serviceType)
        {
            return ServiceManager.GetInstance().GetSystemService(serviceType);
        }
    }
}
