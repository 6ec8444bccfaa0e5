using WindowsFormsApplication2;
using System.Windows.Forms;

namespace BelnoFen
{
    /// <summary>
    /// 系统组件基类
    /// </summary>
    public abstract class Module : Context
    {
        /// <summary>
        /// Derived services take part in creation and teardown through DoCreate and DoDestory.
        /// </summary>
        protected Module()
        {
        }

        #region 内部方法
        /// <summary>
        /// 模块初始化
        /// </summary>
        /// <param name="context"></param>
        internal virtual void DoCreate(Context context)
        {
        }

        /// <summary>
        /// 模块销毁
        /// </summary>
        internal virtual void DoDestory()
        {
        }


        #endregion

    }
}
