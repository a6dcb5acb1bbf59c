/*
 * Stores GUI call queues in a non-generic dictionary keyed by each queue's database ID. Add,
 * Remove and ContainsValue read the key from cq.SharedData.DataBaseID, so that ID must be set
 * before a queue is stored. OnValidate, which DictionaryBase runs before changing its contents,
 * rejects non-Int32 keys and null or non-GuiCallQueue values.
 */
using System;

namespace FenvaLio.SightMax.OperatorGUIv3.Website
{
    public class GuiCallQueueCollection : System.Collections.DictionaryBase
    {
        public GuiCallQueueCollection()
        {
        }
        protected override void OnValidate(object key, object value)
        {
            base.OnValidate(key, value);

            if (!(key is Int32))
            {
                throw new System.ArgumentException("The key must be of type Int32", "key");
            }

            if (value == null)
            {
                throw new System.ArgumentNullException("value", "The value can not be a null reference.");
            }

            if (!(value is GuiCallQueue))
            {
                throw new System.ArgumentException("The value must be of type GuiCallQueue.", "value");
            }
        }
        #region Methods

        internal void Add(GuiCallQueue cq)
        {
            if (cq == null)
            {
                throw new System.ArgumentNullException("cq", "cq must be a valid instance of an GuiCallQueue");
            }
            // Dictionary.Add throws if a queue with the same ID is already stored, so a duplicate
            // is rejected rather than replacing the existing entry.
            Dictionary.Add(cq.SharedData.DataBaseID, cq);
        }

        internal GuiCallQueue Remove(Int32 callQueueDataBaseID)
        {
            // A missing ID yields null from the underlying hashtable instead of throwing, so
            // Remove then returns null and changes nothing.
            GuiCallQueue cq = (GuiCallQueue)Dictionary[callQueueDataBaseID];
            if (cq != null)
            {
                Dictionary.Remove(callQueueDataBaseID);
            }
            return cq;
        }

        internal GuiCallQueue Remove(GuiCallQueue cq)
        {

            if (cq == null)
            {
                throw new System.ArgumentNullException("cq", "cq must be a valid instance of an GuiCallQueue");
            }

            return Remove(cq.SharedData.DataBaseID);
        }

        internal bool ContainsValue(GuiCallQueue cq)
        {
            if (cq == null)
            {
                throw new System.ArgumentNullException("cq", "cq must be a valid instance of an GuiCallQueue");
            }
            // The match is by ID only, so a different instance with the same DataBaseID counts as
            // contained.
            return Contains(cq.SharedData.DataBaseID);
        }
        internal System.Boolean Contains(System.Int32 callQueueDataBaseID)
        {
            return Dictionary.Contains(callQueueDataBaseID);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Values come back in hashtable order, not sorted by ID or kept in insertion order.
        /// </summary>
        internal System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
        internal GuiCallQueue this[System.Int32 callQueueDataBaseID]
        {
            get
            {
                return (GuiCallQueue)Dictionary[callQueueDataBaseID];
            }
        }
        #endregion

    }
}
