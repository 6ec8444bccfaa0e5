/*
 * A Switch whose text form is "是" or "否" instead of "开" or "关", with its own converter and editor
 * attached for property grids.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using BelnoFen.Structs.Editor;

namespace BelnoFen.Structs
{
    [TypeConverter(typeof(YesNoConverter))]
    [Editor(typeof(YesNoEditor), typeof(UITypeEditor))]
    public class YesNo : Switch
    {
        public YesNo() : base(false)
        {

        }

        public YesNo(bool v) : base(v)
        {

        }


        /// <summary>
        /// Returns a YesNo, so assignments to YesNo fields and properties need no cast from bool.
        /// </summary>
        public static implicit operator YesNo(bool v)
        {
            return new YesNo(v);
        }

        public static implicit operator YesNo(string v)
        {
            // Only the exact text "是" gives true.
            return new YesNo(v.Equals("是"));
        }


        public static implicit operator bool(YesNo v)
        {
            // The comparison uses Switch's null-safe operator.
            return v == null ? false : v.Value;
        }

        public static implicit operator string(YesNo v)
        {
            // Uses the overridden ToString, so a non-null value always reads "是" or "否".
            return v == null ? "否" : v.ToString();
        }
        public override string ToString()
        {
            return Value ? "是" : "否";

        }

    }
}
