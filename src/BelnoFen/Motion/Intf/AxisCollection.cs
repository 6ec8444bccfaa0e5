/*
 * Keeps an ordered list of axes. Add skips an axis the list already contains, using List.Contains
 * equality, and Remove acts only on one that is present. Axes returns the live inner list, so
 * adding through it skips the duplicate check.
 */
using System;
using System.Collections.Generic;

namespace BelnoFen.Motion.Intf
{
    public class AxisCollection
    {
            List<IAxis> axes = new List<IAxis>();

            public List<IAxis> Axes
            {
                get { return axes; }
            }

            public void Add(IAxis axis)
            {
                if (!axes.Contains(axis))
                {
                    axes.Add(axis);
                }
            }

            public void Clear()
            {
                axes.Clear();
            }

            public int Count
            {
                get { return axes.Count; }
            }

            /// <summary>
            /// This is a property, not a method, so callers walk the returned enumerator by hand or
            /// iterate over Axes.
            /// </summary>
            public System.Collections.IEnumerator GetEnumerator {
                get { 
                    return axes.GetEnumerator();                
                }
            }

            public int IndexOf(IAxis axis)
            {
                return axes.IndexOf(axis);
            }

            /// <summary>
            /// Read-only access by position; an index outside 0..Count-1 throws
            /// ArgumentOutOfRangeException from the list.
            /// </summary>
            public IAxis this[int index]
            {
                get { return axes[index]; }
            }

            public void Remove(IAxis axis)
            {
                if (axes.Contains(axis))
                {
                    axes.Remove(axis);
                }
            }

         

    }
}
