/*
 * Wraps a string-keyed Dictionary so entries can be reached either by string or by a TKey. A TKey
 * is turned into its string through GetIdentifier before every lookup. A fallback value may be
 * stored under the empty-string key at construction. Only the explicit IDictionary indexer reads
 * that fallback; the public indexers and TryGetValue behave like a plain Dictionary. Each TKey
 * member forwards to its string counterpart, which forwards to the inner dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

public class CustomSerializableDictionary<TKey, TValue> : IDictionary<string, TValue> where TKey : ICustomSerializable
{
    private readonly Dictionary<string, TValue> _dictionary;
    /// <summary>
    /// Key of the fallback entry. It is an ordinary entry, so it counts in Count, appears in Keys,
    /// Values and enumeration, and can be overwritten or removed like any other.
    /// </summary>
    private static readonly string defautlKey = string.Empty;


    IEnumerator IEnumerable.GetEnumerator()
    {
        return _dictionary.GetEnumerator();
    }

    #region ICollection<KeyValuePair<string,TValue>>

    /// <summary>
    /// Reached only through an IDictionary&lt;string, TValue&gt; reference. A missing key falls
    /// back in two steps. With entries a=1 and a fallback of 5, key a gives 1 and key b gives 5.
    /// Without a fallback entry, b gives default(TValue) instead of throwing.
    /// </summary>
    TValue IDictionary<string, TValue>.this[string key]
    {
        get {
            return _dictionary.ContainsKey(key) ? _dictionary[key] 
                : (_dictionary.ContainsKey(defautlKey) ? _dictionary[defautlKey] : default(TValue));
        }
        set {
            _dictionary[key] = value;
        }
    }

    public IEnumerator<KeyValuePair<string, TValue>> GetEnumerator()
    {
        return _dictionary.GetEnumerator();
    }

    public void Add(KeyValuePair<string, TValue> item)
    {
        _dictionary.Add(item.Key, item.Value);
    }

    public void Clear()
    {
        _dictionary.Clear();
    }

    public bool Contains(KeyValuePair<string, TValue> item)
    {
        // Compares both key and value, so a pair whose key exists with another value is reported
        // as absent.
        return _dictionary.Contains(item);
    }

    public void CopyTo(KeyValuePair<string, TValue>[] array, int arrayIndex)
    {
        ((ICollection<KeyValuePair<string, TValue>>)_dictionary).CopyTo(array, arrayIndex);
    }

    public bool Remove(KeyValuePair<string, TValue> item)
    {
       return _dictionary.Remove(item.Key);
    }

    public int Count { get { return _dictionary.Count; } }

    public bool IsReadOnly { get { return false; } }
    #endregion

    public CustomSerializableDictionary(TValue defaultValue)
    {
        _dictionary = new Dictionary<string, TValue>();

        // A default value equal to default(TValue), such as null or 0, is not stored. Interface
        // lookups of missing keys then yield default(TValue) anyway, so the result is the same.
        if (!EqualityComparer<TValue>.Default.Equals(defaultValue, default(TValue)))
            _dictionary.Add(defautlKey, defaultValue);
    }

    public CustomSerializableDictionary()
    {
        _dictionary = new Dictionary<string, TValue>();
    }

    public CustomSerializableDictionary(int capacity, [Optional]TValue defaultValue)
    {
        // One slot beyond the requested capacity is reserved for the fallback entry.
        _dictionary = new Dictionary<string, TValue>(capacity + 1);

        if (!EqualityComparer<TValue>.Default.Equals(defaultValue, default(TValue)))
            _dictionary.Add(defautlKey, defaultValue);
    }

    public CustomSerializableDictionary(IDictionary<string, TValue> dictionary, [Optional]TValue defaultValue)
    {
        _dictionary = new Dictionary<string, TValue>(dictionary);

        if (!EqualityComparer<TValue>.Default.Equals(defaultValue, default(TValue)))
        {
            // The source may already hold an empty-string key, and Add would throw on that
            // duplicate, so the existing entry is overwritten instead. A default(TValue) fallback
            // leaves any copied entry as it was.
            if (!_dictionary.ContainsKey(defautlKey))
                _dictionary.Add(defautlKey, defaultValue);
            else
                _dictionary[defautlKey] = defaultValue;
        }
    }

    public CustomSerializableDictionary(IEqualityComparer<string> comparer, [Optional]TValue defaultValue)
    {
        _dictionary = new Dictionary<string, TValue>(comparer);

        if (!EqualityComparer<TValue>.Default.Equals(defaultValue, default(TValue)))
            _dictionary.Add(defautlKey, defaultValue);
    }

    public CustomSerializableDictionary(int capacity, IEqualityComparer<string> comparer, [Optional]TValue defaultValue)
    {
        _dictionary = new Dictionary<string, TValue>(capacity + 1, comparer);

        if (!EqualityComparer<TValue>.Default.Equals(defaultValue, default(TValue)))
            _dictionary.Add(defautlKey, defaultValue);
    }

    public CustomSerializableDictionary(IDictionary<string, TValue> dictionary, IEqualityComparer<string> comparer, TValue defaultValue)
    {
        _dictionary = new Dictionary<string, TValue>(dictionary, comparer);

        if (!EqualityComparer<TValue>.Default.Equals(defaultValue, default(TValue)))
        {
            if (!_dictionary.ContainsKey(defautlKey))
                _dictionary.Add(defautlKey, defaultValue);
            else
                _dictionary[defautlKey] = defaultValue;
        }
    }

    #region typed <TKey,TValue> interface

    /// <summary>
    /// Two TKeys with the same identifier address one entry, so adding the second throws like any
    /// duplicate string key.
    /// </summary>
    public void Add(TKey key, TValue value)
    {
        Add(key.GetIdentifier(), value);
    }

    public bool ContainsKey(TKey key)
    {
        return ContainsKey(key.GetIdentifier());
    }

    public bool Remove(TKey key)
    {
        return Remove(key.GetIdentifier());
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
        return TryGetValue(key.GetIdentifier(), out value);
    }

    public TValue this[TKey key]
    {
        // Unlike the explicit interface indexer, this has no fallback: a missing identifier throws
        // KeyNotFoundException.
        get { return _dictionary[key.GetIdentifier()]; }
        set { _dictionary[key.GetIdentifier()] = value; }
    }

    #endregion

    #region string interface

    public TValue this[string key]
    {
        get { return _dictionary[key]; }
        set { _dictionary[key] = value; }
    }

    public void Add(string key, TValue value)
    {
        _dictionary.Add(key, value);
    }

    public bool ContainsKey(string key)
    {
        return _dictionary.ContainsKey(key);
    }

    public bool Remove(string key)
    {
        return _dictionary.Remove(key);
    }

    public bool TryGetValue(string key, out TValue value)
    {
        return _dictionary.TryGetValue(key, out value);
    }

    /// <summary>
    /// Keys and Values are the inner dictionary's live collections and include the fallback entry
    /// when one is stored.
    /// </summary>
    public ICollection<string> Keys {
        get { return _dictionary.Keys; }
    }

    public ICollection<TValue> Values {
        get { return _dictionary.Values; }
    }

    #endregion

}
