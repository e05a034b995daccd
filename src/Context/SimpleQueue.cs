/*
 * A thin generic double-ended queue over a LinkedList, limited to ICommand items, with adds and
 * removes at both ends, a count, an emptiness check and a copy-out to a list. It takes no lock of
 * its own, so callers who share one instance across threads must lock around it, as
 * UpstreamCommandQueue does.
 */
using System.Collections.Generic;

namespace CloudBox.Context
{
    class SimpleQueue<T> where T : ICommand
    {
        protected readonly LinkedList<T> queue;

        public SimpleQueue()
        {
            queue = new LinkedList<T>();
        }

        public virtual void AddFirst(T command)
        {
            queue.AddFirst(command);
        }

        public virtual void AddLast(T command)
        {
            queue.AddLast(command);
        }

        public virtual void Clear()
        {
            queue.Clear();
        }

        /// <summary>
        /// Appends items to the given list from head to tail and does not clear the list first.
        /// </summary>
        public void CopyToList(List<T> list)
        {
            foreach (var command in this.queue)
            {
                list.Add(command);
            }
        }

        /// <summary>
        /// Callers must check IsEmpty first, because on an empty list First is null and reading its
        /// Value throws.
        /// </summary>
        public virtual T RemoveFirst()
        {
            T item = queue.First.Value;
            queue.RemoveFirst();
            return item;
        }

        public virtual T RemoveLast()
        {
            T item = queue.Last.Value;
            queue.RemoveLast();
            return item;
        }

        public virtual int Count
        {
            get
            {
                return queue.Count;
            }
        }

        public virtual bool IsEmpty
        {
            get
            {
                return this.Count == 0;
            }
        }
    }
}
