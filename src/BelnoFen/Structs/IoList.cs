/*
 * Holds a list of named output signals, each with an on/off Switch value, and converts it to and
 * from one line of text such as "UV灯:开,点胶:关". IoList.ToString writes name:value pairs joined by
 * commas. The implicit string conversion splits on commas and hands each piece to ParseItem, which
 * rebuilds an IoItem. The IoListConverter attribute lets a property grid use this round trip.
 */
using System;
using System.Collections.Generic;
using BelnoFen.Controls;
using BelnoFen.Structs.Editor;
using System.ComponentModel;

namespace BelnoFen.Structs
{
    public class IoItem
    {

        public enum OutList
        {
            UV气缸,
            UV吹气,
            UV灯,
            点胶,
            黑场气缸,
            白场气缸,
            黑场伸出,
            黑场缩回,
            白场伸出,
            白场缩回,
            UV气缸伸出,
            UV气缸缩回,
            

        }
        private OutList name;
        /// <summary>
        /// Value is assigned by reference, and since Switch is a class, the clone and the original
        /// share one Switch object.
        /// </summary>
        public IoItem Clone()
        {
            IoItem p = new IoItem();
            p.Name = Name;
            p.Value = Value;
            return p;
        }

        public override string ToString()
        {
            // Puts a comma between name and value, not the colon ParseItem looks for.
            return Name.ToString() + "," + Value.ToString();
        }
        [MyDisplayName("信号名称")]
        public OutList Name
        {
            get { return name; }
            set { name = value; }
        }
        [MyDisplayName("值")]
        public Switch Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
        private Switch value = false;
    }

    [TypeConverter(typeof(IoListConverter))]
    public class IoList : List<IoItem>
    {
        public static implicit operator IoList(string v)
        {
            IoList list = new IoList();


            string ts = v;

            int idx = -1;

            while (true)
            {
                idx = ts.IndexOf(',');

                string line = string.Empty;

                // If there is no comma, or the comma is the first character, the whole remainder
                // becomes the last entry. For example, "A:开,B:关" gives "A:开", then "B:关", and then
                // the loop stops.
                if (idx <= 0)
                {
                    line = ts;
                }
                else
                {
                    line = ts.Substring(0, idx);
                    ts = ts.Remove(0, idx + 1);
                }

                ParseItem(list, line);
                if (idx <= 0)
                {
                    break;
                }
            }

            return list;
        }
        private static void ParseItem(IoList il, string line)
        {

            int idx = line.IndexOf(':');
            // Entries without a colon, or starting with one, are skipped. An unknown name makes
            // Enum.Parse throw. The value text becomes a Switch that is on only for "开".
            if (idx > 0)
            {
                String name = line.Substring(0, idx);

                IoItem item = new IoItem()
                {
                    Name = (IoItem.OutList)Enum.Parse(typeof(IoItem.OutList), name),
                    Value = line.Substring(idx + 1, line.Length - idx - 1)
                };

                il.Add(item);
            }
        }

        public override string ToString()
        {
            string val = string.Empty;

            for (int i = 0; i < this.Count; i++)
            {
                IoItem item = this[i];

                val += item.Name + ":" + item.Value.ToString();

                if (i < this.Count - 1)
                {
                    val += ",";
                }
            }

            if (this.Count == 0)
            {
                // This placeholder has no colon, so parsing it back yields an empty list.
                val = "什么都没有";
            }

            return val;
        }


    }
}
