/*
 * Lets an ObservableCollection of key/value pairs act like a dictionary that raises change events.
 * Each method finds the first pair whose key equals the given key, and a result equal to the
 * default pair counts as no match. Updates remove the old pair and append a new one, so an updated
 * key moves to the end of the collection and raises two change notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BoB.MTB.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Throws ArgumentException if the key is already present, and otherwise appends the pair.
        /// </summary>
        public static void Add<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key, TValue value)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (!el.Equals(default(KeyValuePair<TKey, TValue>)))
                throw new ArgumentException(string.Format("A key with the same name ({0}) already exists in the Collection.", key));
            col.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        /// <summary>
        /// Works like Add but returns false on a duplicate key instead of throwing.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key, TValue value)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (!el.Equals(default(KeyValuePair<TKey, TValue>)))
                return false;
            col.Add(new KeyValuePair<TKey, TValue>(key, value));
            return true;
        }

        /// <summary>
        /// Replaces an existing pair or appends a new one, and never fails on a duplicate.
        /// </summary>
        public static void AddOrUpdate<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key, TValue value)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (!el.Equals(default(KeyValuePair<TKey, TValue>)))
                col.Remove(el);
            col.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        /// <summary>
        /// Throws ArgumentException when the key is absent, because only an existing pair may be
        /// replaced.
        /// </summary>
        public static void Update<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key, TValue value)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (el.Equals(default(KeyValuePair<TKey, TValue>)))
                throw new ArgumentException(string.Format("The key ({0}) doesn't exist.", key));
            col.Remove(el);
            col.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        public static bool TryUpdate<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key, TValue value)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (el.Equals(default(KeyValuePair<TKey, TValue>)))
                return false;
            col.Remove(el);
            col.Add(new KeyValuePair<TKey, TValue>(key, value));
            return true;
        }

        /// <summary>
        /// Returns false when the key is absent, and otherwise returns the collection's own Remove
        /// result.
        /// </summary>
        public static bool Remove<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (el.Equals(default(KeyValuePair<TKey, TValue>)))
                return false;
            return col.Remove(el);
        }
        public static bool ContainsKey<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            return !el.Equals(default(KeyValuePair<TKey, TValue>));
        }


        /// <summary>
        /// Returns default(TValue) for a missing key, for example null when the value type is a
        /// reference type.
        /// </summary>
        public static TValue Get<TKey, TValue>(this ObservableCollection<KeyValuePair<TKey, TValue>> col, TKey key)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (!el.Equals(default(KeyValuePair<TKey, TValue>)))
                return el.Value;
            return default(TValue);
        }

        public static T Get<T>(this ObservableCollection<KeyValuePair<string, object>> col, string key)
        {
            var el = col.FirstOrDefault(kv => kv.Key.Equals(key));
            if (!el.Equals(default(KeyValuePair<string, object>)))
                return (T)Convert.ChangeType(el.Value, typeof(T));
            return default(T);
        }
    }
}
