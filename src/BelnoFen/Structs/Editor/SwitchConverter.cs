/*
 * Converts typed text into a Switch for property grids; only the exact text "开" gives on, and
 * every other string gives off.
 */
using System;
using BelnoFen.Structs;
using System.ComponentModel;

namespace BelnoFen.Structs.Editor
{
    public class SwitchConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (typeof(string).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom(context, sourceType);
            }
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Starts at off, so any non-string value, null included, comes back as an off Switch
            // instead of going to the base converter.
            Switch s = new Switch();
            if (value is string)
            {
                s = value as string;
            }
            return s;
        }
    }
}
