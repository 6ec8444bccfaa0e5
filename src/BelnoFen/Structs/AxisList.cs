/*
 * Holds a list of axis targets, each a name, a target value and a wait flag. It converts the list
 * to and from text of the form name:value:wait, with commas between items. The implicit string
 * operator parses that text, and AxisListConverter routes designer or property grid string input
 * through it. ToString writes the same form back with two decimals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using BelnoFen.Controls;

namespace BelnoFen.Structs
{

    /// <summary>
    /// Makes string-to-AxisList conversion through TypeDescriptor, as in a property grid, use
    /// AxisListConverter.
    /// </summary>
    [TypeConverter(typeof(AxisListConverter))]
    public class AxisList:List<AxisItem>
    {
        
        /// <summary>
        /// 把字符串变成AxisList对象
        ///格式如下：名称:目标值:是否等待,名称:目标值:是否等待
        /// </summary>
        /// <param name="v">格式如下：名称:目标值:是否等待,名称:目标值:是否等待</param>
        /// <returns></returns>
        public static implicit operator AxisList(string v)
        {
            // Example: with wait text w, "X:10.5:w,Y:abc:w" gives item X at 10.5 and item Y at 0.
            // A null string throws at IndexOf.
            AxisList list = new AxisList();
            string line = v;
            int i = -1;
            while(true)
            {
                // An empty piece, from a leading or doubled comma, parses to no item and the rest
                // goes on.
                i = line.IndexOf(',');
                string valueline = String.Empty;
                if(i<0)
                {
                    valueline = line;
                }
                else
                {
                    valueline = line.Substring(0, i);
                    // The consumed piece and its comma are dropped, so the loop ends after the
                    // last piece, the one with no comma left.
                    line= line.Remove(0, i + 1);
                }
                ParseItem(list, valueline);
                if (i < 0) break;
            }
            return list;
        }

        private static void ParseItem(AxisList il, string line)
        {
            string[] valueStrs = line.Split(new char[] { ':' });
            // A piece without exactly three colon-separated parts, such as "X:10" or "X:1:w:z", is
            // skipped without error.
            if (valueStrs.Length == 3)
            {
                double val = 0.00;
                // A value that does not parse becomes 0. Values are written and read with a dot,
                // whatever the culture, as commas part the items.
                double.TryParse(valueStrs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out val);
                AxisItem item = new AxisItem() { Name = valueStrs[0], Value = val, WaitDone = valueStrs[2] };
                il.Add(item);
            }
        }
        public override string ToString()
        {
            string str = String.Empty;
            for (int i = 0; i < Count; i++)
            {
                AxisItem item = this[i];
                // Values are written with two decimals and a dot, e.g. 10.456 becomes 10.46, so
                // reparsing loses finer digits.
                str += item.Name + ":" + item.Value.ToString("0.00", CultureInfo.InvariantCulture) + ":" + item.WaitDone;
                if (i < Count - 1)
                {
                    str += ",";
                }
            }
            if (Count == 0)
            {
                // This placeholder has no colon, so parsing it back yields an empty list again.
                str = "什么都没有";
            }
            return str;
        }
    }
    /// <summary>
    /// AxisList字符串转换类。
    /// </summary>
    public class AxisListConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context,
                           Type sourceType)
        {
            if (typeof(string).IsAssignableFrom(sourceType))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }


        public override object ConvertFrom(ITypeDescriptorContext context,
                           CultureInfo culture,
                           object value)
        {
            if (value is string)
            {
                return (AxisList)(value as string);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    public class AxisItem
    {


        [MyDisplayName("轴名称")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // A blank or whitespace-only name is ignored and the old name, at first "Unname",
                // stays; a null name throws at Trim.
                if (!value.Trim().Equals(""))
                {
                    name = value;
                }
            }
        }
        [MyDisplayName("目标值")]
        public double Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        [MyDisplayName("是否等待到达")]
        public YesNo WaitDone
        {
            get
            {
                return waitDone;
            }

            set
            {
                waitDone = value;
            }
        }

        private string name = "Unname";
        private double value = 0.00;
        private YesNo waitDone = true;

        public AxisItem Clone()
        {
            AxisItem item = new AxisItem();
            item.Name = Name;
            item.Value = Value;
            item.waitDone = waitDone;
            return item;
        }
        public override string ToString()
        {
            // Uses commas and the current-culture number format, so this text is not the
            // name:value:wait form that AxisList parses.
            return Name + "," + Value.ToString("0.00") + "," + waitDone.ToString();
        }
    }

}
