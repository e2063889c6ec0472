using TALBETOR;
using System.Security.Cryptography;
using Seltalio.Common.Backend;
using System.Collections;
using System.Collections.Generic;
using System;
using Seltalio.Common;

#pragma warning disable 0660
public class ObfustcatedDictionary<TKey, TValue> : ICollection<KeyValuePair<TKey, TValue>>, IDictionary<TKey, TValue>
{
	/// <summary>
	/// Each operation first scans _keys with _comparer and only then reaches mem, so lookups are
	/// linear in Count. Enumeration follows insertion order, and Remove shifts later keys down.
	/// </summary>
	private class InternalObfuscatedDictionary<TKey1, TValue1> : ICollection<KeyValuePair<TKey1, TValue1>>, IDictionary<TKey1, TValue1>
	{
		/// <summary>
		/// Walks the key list directly and reads each value from mem on every Current access.
		/// </summary>
		public struct Enumerator : System.Collections.IEnumerator, System.IDisposable,
			IEnumerator<KeyValuePair<TKey1, TValue1>>
		{
			private readonly ObfuscatedMemory<TKey1> _mem;
			private readonly List<TKey1> _keys;

			private int position;

			public Enumerator(ObfuscatedMemory<TKey1> mem, List<TKey1> keys)
			{
				this._mem = mem;
				this._keys = keys;
				// Starts before the first key; Current is only meaningful after MoveNext returns
				// true.
				position = -1;
			}

			object System.Collections.IEnumerator.Current
			{
				get { return Current; }
			}

			public void Reset()
			{
				position = -1;
			}

			public KeyValuePair<TKey1, TValue1> Current
			{
				get
				{
					try
					{
						return new KeyValuePair<TKey1, TValue1>(_keys[position], _mem.GetPrimitve<TValue1>(_keys[position]));
					}
					catch (IndexOutOfRangeException)
					{
						throw new InvalidOperationException();
					}
				}
			}

			public bool MoveNext()
			{
				position++;
				// For three keys, the first three calls return true (positions 0, 1 and 2) and the
				// fourth returns false.
				return (position < _keys.Count);
			}

			public void Dispose()
			{
			}
		}

		/// <summary>
		/// Holds the values by key, while _keys decides which keys exist; _comparer applies only to
		/// that list.
		/// </summary>
		ObfuscatedMemory<TKey1> mem;
		readonly List<TKey1> _keys;
		IEqualityComparer<TKey1> _comparer;
		public InternalObfuscatedDictionary()
		{
			mem = new ObfuscatedMemory<TKey1>();
			_comparer = EqualityComparer<TKey1>.Default;
			_keys = new List<TKey1>();
		}

		public InternalObfuscatedDictionary(int capacity)
		{
			mem = new ObfuscatedMemory<TKey1>();
			_comparer = EqualityComparer<TKey1>.Default;
			_keys = new List<TKey1>(capacity);
		}

		public InternalObfuscatedDictionary(IDictionary<TKey1, TValue1> dictionary)
		{
			mem = new ObfuscatedMemory<TKey1>();
			_comparer = EqualityComparer<TKey1>.Default;
			_keys = new List<TKey1>(dictionary.Count);

			// Keys are copied in the source's enumeration order.
			foreach (KeyValuePair<TKey1, TValue1> kvp in dictionary)
			{
				_keys.Add(kvp.Key);
				mem.SetPrimitve(kvp.Key, kvp.Value);
			}
		}

		public InternalObfuscatedDictionary(IEqualityComparer<TKey1> comparer)
		{
			mem = new ObfuscatedMemory<TKey1>();
			_comparer = EqualityComparer<TKey1>.Default;
			// The given comparer replaces the default assigned just above.
			_comparer = comparer;
			_keys = new List<TKey1>();
		}

		public InternalObfuscatedDictionary(int capacity, IEqualityComparer<TKey1> comparer)
		{
			mem = new ObfuscatedMemory<TKey1>();
			_comparer = EqualityComparer<TKey1>.Default;
			_comparer = comparer;
			_keys = new List<TKey1>(capacity);
		}

		public InternalObfuscatedDictionary(IDictionary<TKey1, TValue1> dictionary, IEqualityComparer<TKey1> comparer)
		{
			mem = new ObfuscatedMemory<TKey1>();
			_comparer = EqualityComparer<TKey1>.Default;
			_comparer = comparer;
			_keys = new List<TKey1>(dictionary.Count);

			foreach (KeyValuePair<TKey1, TValue1> kvp in dictionary)
			{
				_keys.Add(kvp.Key);
				mem.SetPrimitve(kvp.Key, kvp.Value);
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<KeyValuePair<TKey1, TValue1>> GetEnumerator()
		{
			return new Enumerator(mem,_keys);
		}

		public void Add(KeyValuePair<TKey1, TValue1> item)
		{
			Add(item.Key, item.Value);
		}

		public void Clear()
		{
			mem.Clear();
			_keys.Clear();
		}

		public bool Contains(KeyValuePair<TKey1, TValue1> item)
		{
			TValue1 value;
			// A pair matches only if the key exists and the stored value equals it under the
			// default value comparer.
			return TryGetValue(item.Key, out value) && EqualityComparer<TValue1>.Default.Equals(value, item.Value);
		}

		public void CopyTo(KeyValuePair<TKey1, TValue1>[] array, int arrayIndex)
		{
			foreach (KeyValuePair<TKey1, TValue1> item in this)
			{
				// Writes Count items in key-list order, starting at arrayIndex.
				array[arrayIndex++] = item;
			}
		}

		public bool Remove(KeyValuePair<TKey1, TValue1> item)
		{
			// Removes only when both key and value match, so a key holding a different value
			// stays.
			if (!Contains(item))
			{
				return false;
			}
			return Remove(item.Key);
		}

		public int Count
		{
			get { return _keys.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Add(TKey1 key, TValue1 value)
		{
			// A duplicate key under _comparer throws ArgumentException. The key is recorded only
			// if SetPrimitve reports success, so a rejected store adds nothing.
			if (_keys.FindIndex(x => _comparer.Equals(x, key)) < 0)
			{
				if (mem.SetPrimitve(key, value))
				{
					_keys.Add(key);
				}
			}
			else
			{
				throw new ArgumentException("An element with the same key already exists in " + GetType());
			}
		}

		public bool ContainsKey(TKey1 key)
		{
			TValue1 v;
			// True only when the key is listed and its value can also be read back from mem.
			return _keys.FindIndex(x => _comparer.Equals(x, key)) > -1 && mem.TryGetPrimitve<TValue1>(key, out v);
		}

		public bool Remove(TKey1 key)
		{
			int index = _keys.FindIndex(x => _comparer.Equals(x, key));
			if (index > -1)
			{
				// The key list and mem are updated together so Count and enumeration stay
				// consistent.
				_keys.RemoveAt(index);
				mem.Remove(key);
				return true;
			}

			return false;
		}

		public bool TryGetValue(TKey1 key, out TValue1 value)
		{
			if (_keys.FindIndex(x => _comparer.Equals(x, key)) > -1)
			{
				// Once the key is listed, both the result and the value come straight from mem.
				return (mem.TryGetPrimitve(key, out value));
			}


			value = default(TValue1);
			return false;
		}

		public TValue1 this[TKey1 key]
		{
			get
			{
				if (_keys.FindIndex(x => _comparer.Equals(x, key)) < 0)
				{
					// As with Dictionary, reading a missing key throws KeyNotFoundException.
					throw new KeyNotFoundException();
				}
				return mem.GetPrimitve<TValue1>(key);
			}
			set
			{
				// A new key is added, as Dictionary does.
				if (_keys.FindIndex(x => _comparer.Equals(x, key)) < 0)
				{
					Add(key, value);
					return;
				}

				// For an existing key the stored value is overwritten and the key keeps its
				// position.
				mem.SetPrimitve(key, value);
			}
		}

		public ICollection<TKey1> Keys
		{
			get { return _keys; }
		}

		public ICollection<TValue1> Values
		{
			get
			{
				// Builds a fresh snapshot on each call, so later changes to the dictionary do not
				// show in it.
				List<TValue1> values = new List<TValue1>(_keys.Count);
				foreach (TKey1 key in _keys)
				{
					values.Add(mem.GetPrimitve<TValue1>(key));
				}

				return values;
			}
		}
	}

	/// <summary>
	/// Chosen once in the constructor and never replaced.
	/// </summary>
	readonly IDictionary<TKey, TValue> _dict;

	private static readonly HashSet<Type> obfuscatableTypes = new HashSet<Type>
	{
		typeof (bool),
		typeof (byte),
		typeof (char),
		typeof (double),
		typeof (int),
		typeof (long),
		typeof (short),
		typeof (float),
		typeof (string),
		typeof (uint),
		typeof (ushort),
		typeof (ulong),
		typeof (DateTime)
	};

	public ObfustcatedDictionary()
	{
		// Each constructor applies the same test to typeof(TValue) and passes its arguments to the
		// chosen store: ObfustcatedDictionary<string, int> uses the internal store, while
		// ObfustcatedDictionary<string, object> uses a Dictionary.
		if (obfuscatableTypes.Contains(typeof(TValue)))
		{
			_dict = new InternalObfuscatedDictionary<TKey, TValue>();
		}
		else
		{
			_dict = new Dictionary<TKey, TValue>();
		}
	}

	public ObfustcatedDictionary(int capacity)
	{
		if (obfuscatableTypes.Contains(typeof(TValue)))
		{
			_dict = new InternalObfuscatedDictionary<TKey, TValue>(capacity);
		}
		else
		{
			_dict = new Dictionary<TKey, TValue>(capacity);
		}
	}

	public ObfustcatedDictionary(IDictionary<TKey, TValue> dictionary)
	{
		if (obfuscatableTypes.Contains(typeof(TValue)))
		{
			_dict = new InternalObfuscatedDictionary<TKey, TValue>(dictionary);
		}
		else
		{
			_dict = new Dictionary<TKey, TValue>(dictionary);
		}
	}

	public ObfustcatedDictionary(IEqualityComparer<TKey> comparer)
	{
		if (obfuscatableTypes.Contains(typeof(TValue)))
		{
			_dict = new InternalObfuscatedDictionary<TKey, TValue>(comparer);
		}
		else
		{
			_dict = new Dictionary<TKey, TValue>(comparer);
		}
	}

	public ObfustcatedDictionary(int capacity, IEqualityComparer<TKey> comparer)
	{
		if (obfuscatableTypes.Contains(typeof(TValue)))
		{
			_dict = new InternalObfuscatedDictionary<TKey, TValue>(capacity, comparer);
		}
		else
		{
			_dict = new Dictionary<TKey, TValue>(capacity, comparer);
		}
	}

	public ObfustcatedDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
	{
		if (obfuscatableTypes.Contains(typeof(TValue)))
		{
			_dict = new InternalObfuscatedDictionary<TKey, TValue>(dictionary, comparer);
		}
		else
		{
			_dict = new Dictionary<TKey, TValue>(dictionary, comparer);
		}
	}

	#region IEnumerable<KeyValuePair<TKey,TValue>> Members
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
	{
		return _dict.GetEnumerator();
	}
	#endregion

	#region ICollection<KeyValuePair<TKey,TValue>> Members

	public void Add(KeyValuePair<TKey, TValue> item)
	{
		_dict.Add(item);
	}
	public void Clear()
	{
		_dict.Clear();
	}

	public bool Contains(KeyValuePair<TKey, TValue> item)
	{
		return (_dict.Contains(item));
	}

	public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
	{
		_dict.CopyTo(array, arrayIndex);
	}

	public bool Remove(KeyValuePair<TKey, TValue> item)
	{
		return _dict.Remove(item);
	}

	public int Count
	{
		get { return (_dict.Count); }
	}

	public bool IsReadOnly
	{
		// False for both stores this class can create.
		get { return _dict.IsReadOnly; }
	}

	#endregion

	#region IDictionary<TKey,TValue> Members

	public void Add(TKey key, TValue value)
	{
		_dict.Add(key, value);
	}

	public bool ContainsKey(TKey key)
	{
		return _dict.ContainsKey(key);
	}

	public bool Remove(TKey key)
	{
		return _dict.Remove(key);
	}

	public bool TryGetValue(TKey key, out TValue value)
	{
		return _dict.TryGetValue(key, out value);
	}

	public TValue this[TKey key]
	{
		get
		{
			// A missing key throws KeyNotFoundException in either store.
			return _dict[key];
		}
		set
		{
			// Adds a missing key or overwrites an existing one, in either store.
			_dict[key] = value;
		}
	}

	public ICollection<TKey> Keys
	{
		get
		{
			return _dict.Keys;
		}
	}

	public ICollection<TValue> Values
	{
		get
		{
			return _dict.Values;
		}
	}
	#endregion
}
#pragma warning restore 0660
