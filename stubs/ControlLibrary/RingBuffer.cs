// Replaces the maker's ControlLibrary: the bounded buffer that holds the command history.
using System.Collections;
using System.Collections.Generic;

namespace ControlLibrary
{
    /// <summary>
    /// A buffer of at most Capacity items that drops the oldest; enumerates oldest first.
    /// </summary>
    public class RingBuffer<T> : IEnumerable<T>
    {
        private readonly Queue<T> items = new();
        private int capacity;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="capacity">the most items kept</param>
        public RingBuffer(int capacity)
        {
            this.capacity = capacity;
        }

        /// <summary>
        /// The most items kept; a smaller value drops the oldest at once.
        /// </summary>
        public int Capacity
        {
            get => capacity;
            set { capacity = value; Trim(); }
        }

        /// <summary>
        /// true when the buffer holds any item
        /// </summary>
        public bool Exists => items.Count > 0;

        /// <summary>
        /// Adds an item, dropping the oldest beyond the capacity.
        /// </summary>
        public void Add(T item)
        {
            items.Enqueue(item);
            Trim();
        }

        /// <summary>
        /// Removes every item.
        /// </summary>
        public void Clear() => items.Clear();

        /// <summary>
        /// Drops the oldest items beyond the capacity.
        /// </summary>
        private void Trim()
        {
            while (items.Count > capacity) items.Dequeue();
        }

        /// <summary>
        /// Enumerates oldest first.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
