using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat
{
    /// <summary>
    /// A collection of chat segments spooled on the Operator agents computer awaiting a connection to the server for relaying.
    /// </summary>
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
    [Serializable]
    public class SpooledChatSegmentDataQueue : ICollection<ChatSegmentSharedData>, IEnumerable<ChatSegmentSharedData>
    {
        // the inner queue that holds the chat segments.
        private Queue<ChatSegmentSharedData> _innerQueue;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SpooledChatSegmentDataQueue()
        {
            // initialise inner queue
            _innerQueue = new Queue<ChatSegmentSharedData>();
        }

        /// <summary>
        /// Appends an item to the queue.
        /// </summary>
        /// <remarks>
        /// This will <em>not</em> append the item if it is already in the collection.
        /// </remarks>
        /// <param name="segment">The chat segment to add.</param>
        public void Enqueue(ChatSegmentSharedData segment)
        {
            // check that the item doesn't already exist in the queue
            if (!_innerQueue.Contains(segment))
            {
                // Contains scans the whole queue, so each enqueue costs time proportional to
                // Count.
                _innerQueue.Enqueue(segment);
            }
        }

        /// <summary>
        /// Removes the frontmost item of the queue.
        /// </summary>
        /// <returns>The chat segment removed from the front of the queue.</returns>
        /// <exception cref="InvalidOperationException">Thrown in attempt to retrieve an item form an empty queue.</exception>
        public ChatSegmentSharedData Dequeue()
        {
            return _innerQueue.Dequeue();
        }

        /// <summary>
        /// Add goes through Enqueue so collection initialisers and data-contract deserialisation,
        /// which fill collections through Add, keep the no-duplicate rule and FIFO order.
        /// </summary>
        public void Add(ChatSegmentSharedData item)
        {
            this.Enqueue(item);
        }

        public void Clear()
        {
            _innerQueue.Clear();
        }

        public bool Contains(ChatSegmentSharedData item)
        {
            return _innerQueue.Contains(item);
        }

        /// <summary>
        /// Copies front to back, so array[arrayIndex] receives the next item Dequeue would return.
        /// </summary>
        public void CopyTo(ChatSegmentSharedData[] array, int arrayIndex)
        {
            _innerQueue.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerQueue.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// A Queue cannot drop an item from the middle, so removal is refused outright. Dequeue is
        /// the only way items leave, apart from Clear.
        /// </summary>
        public bool Remove(ChatSegmentSharedData item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Enumerates front to back without removing anything. Enqueueing or dequeueing during the
        /// loop makes the enumerator throw.
        /// </summary>
        public IEnumerator<ChatSegmentSharedData> GetEnumerator()
        {
            return _innerQueue.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
