/*
 * Converts typed text into a YesNo for property grids. String input goes through YesNo's implicit
 * string conversion, so "是" gives true and any other text gives false, and other source types go
 * to TypeConverter's base handling.
 */
using System;
using BelnoFen.Structs;
using System.ComponentModel;

namespace BelnoFen.Structs.Editor
{
    public class YesNoConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // string is sealed, so only string sources are accepted here.
            if (typeof(string).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom(context, sourceType);
            }
        }

        /// <summary>
        /// Converts the text to a YesNo through YesNo's implicit string operator.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {


            if (value is string)
            {
                return (YesNo)(value as string);

            }
            else
                return base.ConvertFrom(context, culture, value);
        }
    }

}
