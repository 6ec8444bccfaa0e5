/*
 * Ordered list of IGPIO objects. Add ignores a duplicate and Remove ignores an absent item. The
 * list is never handed out, so Add is the only way to add entries.
 */
using System;
using System.Collections.Generic;

namespace BelnoFen.Motion.Intf
{
    public class GPIOCollection
    {

        List<IGPIO> ios = new List<IGPIO>();

        public void Add(IGPIO io)
        {
            if (!ios.Contains(io))
            {
                ios.Add(io);
            }
        }

        public void Clear()
        {
            ios.Clear();
        }
        /// <summary>
        /// The non-generic enumerator yields object, so a foreach must name IGPIO as its item type
        /// to get typed items.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return ios.GetEnumerator();
        }
        public int IndexOf(IGPIO io) => ios.IndexOf(io);

        public void Remove(IGPIO io)
        {
            if (ios.Contains(io))
            {
                ios.Remove(io);
            }
        }

        public int Count
        {
            get { return ios.Count; }
        }

        public IGPIO this[int index]
        {
            get { return ios[index]; }
        }
    }
}
