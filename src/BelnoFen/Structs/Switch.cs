/*
 * Wraps a bool as an on/off value, with conversions to and from bool and the texts "开" and "关".
 * The attributes attach the converter and drop-down editor used in property grids. Equality
 * compares the stored bool, so distinct instances with the same state are equal.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using BelnoFen.Structs.Editor;


namespace BelnoFen.Structs
{
    [TypeConverter(typeof(SwitchConverter))]
    [Editor(typeof(SwitchEditor), typeof(UITypeEditor))]
    public class Switch
    {
        public Switch() : this(false)
        {

        }
        public Switch(bool v)
        {
            this.value = v;
        }

        private bool value = false;

        public bool Value
        {
            get { return this.value; }
            set { this.value = value; }
        }


        public override bool Equals(object obj)
        {
            // A YesNo counts as a Switch here, so YesNo(true) equals Switch(true).
            return (obj is Switch) && (((Switch)obj).value == this.value);
        }

        public override int GetHashCode()
        {
            return value ? 1 : 0;
        }
        public static bool operator ==(Switch v1, Switch v2)
        {
            // Because object.Equals is used, null == null is true and null == Switch(false) is
            // false.
            return object.Equals(v1, v2);
        }
        public static implicit operator Switch(bool v)
        {
            return new Switch(v);
        }
        public static implicit operator Switch(string v)
        {

            // Only the exact text "开" is on; null or any other text is off.
            return new Switch("开".Equals(v));
        }

        public static implicit operator bool(Switch v)
        {
            return v == null ? false : v.value;
        }

        public static implicit operator string(Switch v)
        {
            return v == null ? "关" : v.Value ? "开" : "关";

        }


        public static bool operator !=(Switch v1, Switch v2)
        {
            return !object.Equals(v1, v2);
        }

        public override string ToString()
        {
            return value ? "开" : "关";
        }

    }
}
