/*
 * Extends List<T> with a DataChanged event that is raised after Add, AddRange, Clear, Remove,
 * RemoveAt and RemoveRange. These methods hide the base ones rather than override them, so the
 * event fires only when they are called through a YSList<T> reference.
 */
using System;
using System.Collections.Generic;

namespace BelnoFen.Structs
{
    public class YSList<T> : List<T>
    {
        [field: System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public event EventHandler<EventArgs> DataChanged = null;

        public void Add(T obj)
        {
            base.Add(obj);
            OnDataChanged();
        }

        public void AddRange(IEnumerable<T> obj)
        {
            base.AddRange(obj);
            OnDataChanged();
        }

        public void Clear()
        {
            base.Clear();

            OnDataChanged();
        }

        protected void OnDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }
        public void Remove(T obj)
        {
            // The event fires even when obj was not found and nothing was removed.
            base.Remove(obj);
            OnDataChanged();
        }

        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
            OnDataChanged();
        }

        public void RemoveRange(int index, int count)
        {
            base.RemoveRange(index, count);
            OnDataChanged();
        }
    }
}
