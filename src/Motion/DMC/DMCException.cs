/*
 * Motion card error that carries either given text or a message naming an ErrorCode_DMC value.
 */
using System;

namespace Motion.DMC
{
    public class DMCException : Exception
    {
        public DMCException(string msg)
            : base(msg)
        {
        }
        public DMCException(ErrorCode_DMC code)
            : base("调用出错，代码：" + code.ToString() + "！")
        {
        }
    }
}
