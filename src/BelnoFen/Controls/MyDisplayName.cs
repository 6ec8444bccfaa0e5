/*
 * Display-name attribute that passes the given text straight to the base, so the property grid
 * shows that text as the property name.
 */
using System.ComponentModel;

namespace BelnoFen.Controls
{
    public class MyDisplayName : DisplayNameAttribute
    {
        public MyDisplayName(string displayName):base(displayName)
        {

        }
        public override string DisplayName
        {
            get { return base.DisplayName; }
        }


    }
}
