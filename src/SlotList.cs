/*
 * A list of values that can step from any value to a neighbouring element, with or without
 * wrapping at the ends, or clamp a value to the list's range. Every lookup uses BinarySearch, so
 * the list must be sorted by T's default comparer. It must also be non-empty, since each method
 * indexes into it.
 */
using System;
using System.Collections.Generic;

using System.Collections;
namespace ModernView
{
    public class SlotList<T>: List<T>
    {
        public SlotList() : base() { }

        public SlotList(int capacity) : base(capacity) { }

        public SlotList(IEnumerable<T> collection) : base(collection) { }

        /// <summary>
        /// Returns the next element above item, or the last element when none is above. On [1, 2,
        /// 4]: Up(2) gives 4, Up(3) gives 4 through ~index = 2, and Up(9) gives 4.
        /// </summary>
        public T Up(T item)
        {
            int index = BinarySearch(item);
            int end = (this.Count - 1);
            if (index >= 0)
            {
                if (index < end) index++;
            }
            else
            {
                // ~index is the position of the first element larger than item.
                index = ~index;
                if (index > end) index = end;
            }
            return this[index];
        }

        /// <summary>
        /// Like Up, but beyond the last element it returns the first: WrapUp(4) and WrapUp(9) on
        /// [1, 2, 4] both give 1.
        /// </summary>
        public T WrapUp(T item)
        {
            int index = BinarySearch(item);
            int end = (this.Count - 1);
            if (index >= 0)
            {
                if (index < end) index++;
                else index = 0;
            }
            else
            {
                index = ~index;
                if (index > end) index = 0;
            }

            return this[index];
        }

        /// <summary>
        /// For a missing item, the insert position is stepped back one to reach the largest smaller
        /// element. At position 0 the first element is returned even though it exceeds item:
        /// Down(3) on [1, 2, 4] gives 2, and Down(0.5) gives 1.
        /// </summary>
        public T Down(T item)
        {
            int index = BinarySearch(item);
            if (index < 0) index = ~index;
            {
                if (index > 0) index--;
            }
            return this[index];
        }

        /// <summary>
        /// At or below the first element it wraps to the last: WrapDown(1) and WrapDown(0.5) on [1,
        /// 2, 4] both give 4.
        /// </summary>
        public T WrapDown(T item)
        {
            int index = BinarySearch(item);
            if (index < 0) index = ~index;
            {
                if (index > 0) index--;
                else index = this.Count - 1;
            }
            return this[index];
        }

        /// <summary>
        /// Returns item unchanged when it lies between the first and last elements, even if it is
        /// not one of them. Otherwise it returns the nearer end.
        /// </summary>
        public T Check(T item)
        {
            int index = BinarySearch(item);
            int end = (this.Count - 1);
            if (index < 0)
            {
                index = ~index;
                if (index == 0)
                {
                    return this[0];
                }
                else if (index == this.Count)
                {
                    return this[end];
                }
            }
            return item;
        }
    }
}
