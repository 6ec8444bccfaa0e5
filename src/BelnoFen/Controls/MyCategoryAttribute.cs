/*
 * Category attribute that returns its text unchanged from GetLocalizedString, so property-grid
 * categories show exactly the string given.
 */
using System.ComponentModel;

namespace BelnoFen.Controls
{
    public class MyCategoryAttribute : CategoryAttribute
    {
        public MyCategoryAttribute(string category)
            : base(category)
        {

        }
        protected override string GetLocalizedString(string value)
        {
            return value;
        }   
    }
}
