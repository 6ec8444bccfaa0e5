/*
 * Carries a system event as a type string plus named parameters that handlers add and read by key.
 * The type can be one of the constants here or any other text.
 */
using System;
using System.Collections.Generic;

namespace BelnoFen
{
    public class SystemEventArgs : EventArgs
    {
        /// <summary>
        /// 未知类型的系统事件
        /// </summary>
        public const string UNKNOW = "UNKNOW";
        /// <summary>
        /// 系统初始化事件
        /// </summary>
        public const string SYSTEM_INIT = "INIT";
        /// <summary>
        /// 系统Home事件
        /// </summary>
        public const string SYSTEM_HOME = "HOME";
        /// <summary>
        /// 系统注销事件
        /// </summary>
        public const string SYSTEM_UNINIT= "UNINIT";
        /// <summary>
        /// 系统异常事件
        /// </summary>
        public const string SYSTEM_EXCEPTION = "EXCEPTION";
        /// <summary>
        /// 未知类型的系统异常事件
        /// </summary>
        public const string UNHANDLE_EXCEPTION = "UNHANDLE_EXCEPTION";
        /// <summary>
        /// 系统配置已修改
        /// </summary>
        public const string CONFIG_CHANGED = "CONFIG_CHANGED";
        /// <summary>
        /// 系统配置已保存
        /// </summary>
        public const string CONFIG_SAVED = "CONFIG_SAVED";

        /// <summary>
        /// 系统报警
        /// </summary>
        public const string TRIGGER_ALARM = "TRIGGER_ALARM";

        private string eventType;
        private Dictionary<string, object> parameters;
        public SystemEventArgs()
        {
            parameters = new Dictionary<string, object>();
            // An event built without a type reads as UNKNOW, and the type cannot change after
            // construction.
            eventType = SystemEventArgs.UNKNOW;
        }

        public SystemEventArgs(string eventType)
        {
            parameters = new Dictionary<string, object>();
            // The given type is stored as is, null included, with no fallback to UNKNOW.
            this.eventType = eventType;
        }

        public string EventType
        {
            get { return eventType; }
        }

        public void AddParamter(string name, object value)
        {
            // Adding an existing name replaces its value, so the last value for a name wins.
            if (parameters.ContainsKey(name))
            {
                parameters[name] = value;
            }
            else
            {
                parameters.Add(name, value);
            }
        }

        public object GetParameter(string name)
        {
            // An unknown name throws KeyNotFoundException rather than returning null.
            return parameters[name];
        }
        /// <summary>
        /// 把参数拼接为一个字符串
        /// </summary>
        /// <returns></returns>
        public string GetParamterStrs()
        {
            string str = String.Empty;
            foreach (string key in parameters.Keys)
            {
                // Entries are joined with no separator and null values print as null, e.g. a=1 and
                // b=null give "a: 1b: null". The order follows the dictionary's enumeration.
                str += key+": "+(parameters[key]!=null? parameters[key].ToString():"null");
            }
            return str;
        }

    }
}
