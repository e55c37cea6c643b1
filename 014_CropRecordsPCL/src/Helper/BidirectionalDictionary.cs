/*
 * Keeps a one-to-one mapping between two key types by holding a forward and a reverse dictionary.
 * Every add and remove updates both, so a lookup from either side finds its partner.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Helper
{
    public class BidirectionalDictionary<T1, T2>
    {
        private Dictionary<T1, T2> forward = new Dictionary<T1, T2>();
        private Dictionary<T2, T1> reverse = new Dictionary<T2, T1>();

        /// <summary>
        /// Rejects the pair if either the key or the value is already present. This keeps both
        /// dictionaries the same size and stops one value from mapping to two keys.
        /// </summary>
        public void Add(T1 key, T2 value)
        {
            if (!forward.ContainsKey(key) && !reverse.ContainsKey(value))
            {
                forward.Add(key, value);
                reverse.Add(value, key);
            }
            else
            {
                throw new ArgumentException("Duplicate key or value");
            }
        }

        public bool TryGetValueFromKey(T1 key, out T2 value)
        {
            return forward.TryGetValue(key, out value);
        }

        public bool TryGetValueFromValue(T2 value, out T1 key)
        {
            return reverse.TryGetValue(value, out key);
        }

        /// <summary>
        /// Looks up the partner value first, so the matching reverse entry can be removed too. An
        /// unknown key returns false and changes nothing.
        /// </summary>
        public bool RemoveByKey(T1 key)
        {
            if (forward.TryGetValue(key, out var value))
            {
                forward.Remove(key);
                reverse.Remove(value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors RemoveByKey from the value side, clearing the entry in both dictionaries.
        /// </summary>
        public bool RemoveByValue(T2 value)
        {
            if (reverse.TryGetValue(value, out var key))
            {
                reverse.Remove(value);
                forward.Remove(key);
                return true;
            }

            return false;
        }
    }
}
