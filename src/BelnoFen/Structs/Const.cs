/*
 * Shared text tags, on/off flags, message settings and status colors used by the motion and UI
 * code.
 */
using System;
using System.Drawing;

namespace BelnoFen.Structs
{
    public static class Const
    {
        /// <summary>
        /// STR_ON and STR_IO_ON hold the same text, as do STR_OFF and STR_IO_OFF, so comparisons
        /// against either match.
        /// </summary>
        public const String STR_ON = "ON";
        public const String STR_OFF = "OFF";
        /// <summary>
        /// 输入输出类型
        /// </summary>
        public const string STR_IO_ON = "ON";
        public const string STR_IO_OFF = "OFF";
        public const String STR_IN = "IN";
        public const String STR_OUT = "OUT";
        public const String STR_CARD = "CARD";
        public const String STR_AIXS = "AXIS";
        public const String STR_Aixs = "Axis";
        public const String STR_Control = "Control";
        public const String STR_Channel = "Channel";
        public const String STR_SYSTEM = "SYSTEM";
        public const bool ON = true;
        public const bool OFF = false;

        public const int MESSAGE_WAIT_TIME_SECONDS = 100000;
        public const string MESSAGE_HANDLE_TIMEOUT = "消息处理已超时";
        public const string MESSAGE_DEFAULT_TITLE = "消息";
        /// <summary>
        /// 常用系统颜色
        /// </summary>
        public static Color COLOR_DEFAULT_BACKGROUND = Color.White;
        /// <summary>
        /// These colors, like the background one, are plain static fields rather than readonly, so
        /// assigning one changes it for every later reader in the process.
        /// </summary>
        public static Color COLOR_DEFAULT_FOREGROUND = Color.Black;
        /// <summary>
        /// OK and PASS share Lime; NG, FAIL and ERROR share Red; TESTING, WAIT and WARNING share
        /// Yellow.
        /// </summary>
        public static Color COLOR_OK = Color.Lime;
        public static Color COLOR_NG = Color.Red;
        public static Color COLOR_PASS = Color.Lime;
        public static Color COLOR_FAIL = Color.Red;
        public static Color COLOR_TESTING = Color.Yellow;
        public static Color COLOR_WAIT = Color.Yellow;
        public static Color COLOR_ERROR = Color.Red;
        public static Color COLOR_WARNING = Color.Yellow;
    }
}
