/*
 * Keeps typed values in a dictionary under caller keys, holding each one only as bytes XORed with
 * a static key. Every typed setter turns its value into bytes (BitConverter in machine byte order,
 * UTF-8 for strings, ToBinary for DateTime) and passes them to SetBuffer; every getter reads them
 * back through GetBuffer, which undoes the XOR on a copy. The Get methods need the key to be
 * present, while the TryGet methods report false instead. The generic Primitve methods choose the
 * typed method by the exact type, so only the thirteen listed types are handled.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TALBETOR
{
	public class ObfuscatedMemory<TKey>
	{
		private static readonly byte[] Key;
		/// <summary>
		/// Maps each key to its masked bytes; these arrays are never handed out, only unmasked
		/// copies of them.
		/// </summary>
		private readonly IDictionary<TKey, byte[]> _dictionary;

		static ObfuscatedMemory()
		{
			// Decodes the Base64 text and XORs each byte with 0xA4; the result, not the text, is
			// the key used for all values.
			Key = Convert.FromBase64String("SkYxaKhp/oTeXLy00IHiqg==");
			for (int i = 0; i < Key.Length; i++)
				Key[i] ^= 0xA4;
		}

		public ObfuscatedMemory()
		{
			_dictionary = new Dictionary<TKey, byte[]>();
		}

		public bool GetBoolean(TKey key)
		{
			// Any nonzero first byte reads as true; for a missing key GetBuffer returns null and
			// indexing it throws NullReferenceException.
			return GetBuffer(key)[0] != 0x00;
		}

		/// <summary>
		/// Like every TryGet method, returns false with the type's default when the key is absent,
		/// and otherwise decodes like the matching Get method.
		/// </summary>
		public bool TryGetBoolean(TKey key, out bool result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(bool);
				return false;
			}
			result = buffer[0] != 0x00;
			return true;
		}

		public void SetBoolean(TKey key, bool value)
		{
			// Stored as a single byte, 1 or 0.
			SetBuffer(key, new byte[]{(byte) (value ? 0x01 : 0x00)});
		}

		public byte GetByte(TKey key)
		{
			return GetBuffer(key)[0];
		}

		public bool TryGetByte(TKey key, out byte result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(byte);
				return false;
			}
			result = buffer[0];
			return true;
		}

		public void SetByte(TKey key, byte value)
		{
			SetBuffer(key, new[] {value});
		}

		public char GetChar(TKey key)
		{
			// BitConverter needs at least two bytes here, so reading a key written with SetBoolean
			// or SetByte throws ArgumentException.
			return BitConverter.ToChar(GetBuffer(key), 0x00);
		}

		public bool TryGetChar(TKey key, out char result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(char);
				return false;
			}
			result = BitConverter.ToChar(buffer, 0x00);
			return true;
		}

		public void SetChar(TKey key, char value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public DateTime GetDateTime(TKey key)
		{
			// DateTime is held as the Int64 from ToBinary, so GetInt64 on the same key returns
			// that raw form while this method restores ticks and kind.
			return DateTime.FromBinary(GetInt64(key));
		}

		public bool TryGetDateTime(TKey key, out DateTime result)
		{
			long r = 0;
			if (!TryGetInt64(key, out r))
			{
				// Absent keys give DateTime.MinValue, which equals default(DateTime).
				result = DateTime.MinValue;
				return false;
			}
			result = DateTime.FromBinary(r);
			return true;
		}

		public void SetDateTime(TKey key, DateTime value)
		{
			SetBuffer(key, BitConverter.GetBytes(value.ToBinary()));
		}

		public double GetDouble(TKey key)
		{
			return BitConverter.ToDouble(GetBuffer(key), 0x00);
		}

		public bool TryGetDouble(TKey key, out double result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(double);
				return false;
			}
			result = BitConverter.ToDouble(buffer, 0x00);
			return true;
		}

		public void SetDouble(TKey key, double value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public int GetInt32(TKey key)
		{
			return BitConverter.ToInt32(GetBuffer(key), 0x00);
		}

		public bool TryGetInt32(TKey key, out int result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(int);
				return false;
			}
			result = BitConverter.ToInt32(buffer, 0x00);
			return true;
		}

		public void SetInt32(TKey key, int value)
		{
			// For example SetInt32(k, 1) stores the four bytes 01 00 00 00 on a little-endian
			// machine, each XORed with Key[0] to Key[3]; GetInt32 XORs them again with the same
			// bytes and gets 1 back.
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public long GetInt64(TKey key)
		{
			// Reads only the first eight bytes, so a longer value reads without error, while a
			// shorter one throws ArgumentException.
			return BitConverter.ToInt64(GetBuffer(key), 0x00);
		}

		public bool TryGetInt64(TKey key, out long result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(long);
				return false;
			}
			result = BitConverter.ToInt64(buffer, 0x00);
			return true;
		}

		public void SetInt64(TKey key, long value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public short GetInt16(TKey key)
		{
			return BitConverter.ToInt16(GetBuffer(key), 0x00);
		}

		public bool TryGetInt16(TKey key, out short result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(short);
				return false;
			}
			result = BitConverter.ToInt16(buffer, 0x00);
			return true;
		}

		public void SetInt16(TKey key, short value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public float GetSingle(TKey key)
		{
			return BitConverter.ToSingle(GetBuffer(key), 0x00);
		}

		public bool TryGetSingle(TKey key, out float result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(float);
				return false;
			}
			result = BitConverter.ToSingle(buffer, 0x00);
			return true;
		}

		public void SetSingle(TKey key, float value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public string GetString(TKey key)
		{
			// Decodes the whole buffer as UTF-8; an empty string is stored as a zero-length array
			// and reads back as empty.
			return Encoding.UTF8.GetString(GetBuffer(key));
		}

		public bool TryGetString(TKey key, out string result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(string);
				return false;
			}
			result = Encoding.UTF8.GetString(buffer);
			return true;
		}

		public void SetString(TKey key, string value)
		{
			// UTF-8 gives a variable length, so each encoded byte is masked by the key byte at its
			// own index, not per character.
			SetBuffer(key, Encoding.UTF8.GetBytes(value));
		}

		public uint GetUInt32(TKey key)
		{
			return BitConverter.ToUInt32(GetBuffer(key), 0x00);
		}

		public bool TryGetUInt32(TKey key, out uint result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(uint);
				return false;
			}
			result = BitConverter.ToUInt32(buffer, 0x00);
			return true;
		}

		public void SetUInt32(TKey key, uint value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public ulong GetUInt64(TKey key)
		{
			return BitConverter.ToUInt64(GetBuffer(key), 0x00);
		}

		public bool TryGetUInt64(TKey key, out ulong result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(ulong);
				return false;
			}
			result = BitConverter.ToUInt64(buffer, 0x00);
			return true;
		}

		public void SetUInt64(TKey key, ulong value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		public ushort GetUInt16(TKey key)
		{
			return BitConverter.ToUInt16(GetBuffer(key), 0x00);
		}

		public bool TryGetUInt16(TKey key, out ushort result)
		{
			var buffer = GetBuffer(key);
			if (buffer == null)
			{
				result = default(ushort);
				return false;
			}
			result = BitConverter.ToUInt16(buffer, 0x00);
			return true;
		}

		public void SetUInt16(TKey key, ushort value)
		{
			SetBuffer(key, BitConverter.GetBytes(value));
		}

		/// <summary>
		/// Returns a fresh unmasked copy, so changing the returned array leaves the stored value
		/// unchanged; null means the key is absent.
		/// </summary>
		public byte[] GetBuffer(TKey key)
		{
			if (!_dictionary.ContainsKey(key))
				return null;
			var value = _dictionary[key];
			var result = new byte[value.Length];
			Buffer.BlockCopy(value, 0x00, result, 0x00, value.Length);
			// XOR with the same key byte at the same index undoes the masking done in SetBuffer.
			for (int i = 0; i < result.Length; i++)
				result[i] = (byte) (result[i] ^ Key[i%Key.Length]);
			return result;
		}

		public void SetBuffer(TKey key, byte[] value)
		{
			// Copies first, so the caller's array is neither changed by the masking nor able to
			// change the stored value later.
			var result = new byte[value.Length];
			Buffer.BlockCopy(value, 0x00, result, 0x00, value.Length);
			for (int i = 0; i < result.Length; i++)
				result[i] = (byte) (result[i] ^ Key[i%Key.Length]);
			// Replaces any value already stored under the key, whatever type it was written as.
			_dictionary[key] = result;
		}

		public T GetPrimitve<T>(TKey key)
		{
			// Dispatches on typeof(T) and boxes through object to return the value as T; any other
			// type returns default(T) without reading the key.
			var type = typeof (T);
			if (type == typeof (Boolean))
				return (T) (object) GetBoolean(key);
			if (type == typeof (Byte))
				return (T) (object) GetByte(key);
			if (type == typeof (Char))
				return (T) (object) GetChar(key);
			if (type == typeof (Double))
				return (T) (object) GetDouble(key);
			if (type == typeof (Int32))
				return (T) (object) GetInt32(key);
			if (type == typeof (Int64))
				return (T) (object) GetInt64(key);
			if (type == typeof (Int16))
				return (T) (object) GetInt16(key);
			if (type == typeof (Single))
				return (T) (object) GetSingle(key);
			if (type == typeof (String))
				return (T) (object) GetString(key);
			if (type == typeof (UInt32))
				return (T) (object) GetUInt32(key);
			if (type == typeof (UInt16))
				return (T) (object) GetUInt16(key);
			if (type == typeof (UInt64))
				return (T) (object) GetUInt64(key);
			if (type == typeof (DateTime))
				return (T) (object) GetDateTime(key);
			return default(T);
		}

		public bool TryGetPrimitve<T>(TKey key, out T result)
		{
			var type = typeof (T);
			// Each branch runs only for its own type; for any other T the result stays default and
			// success stays false.
			result = default(T);
			bool success = false;
			if (type == typeof (Boolean))
			{
				bool value;
				success = TryGetBoolean(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (Byte))
			{
				byte value;
				success = TryGetByte(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (Char))
			{
				char value;
				success = TryGetChar(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (Double))
			{
				double value;
				success = TryGetDouble(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (Int32))
			{
				int value;
				success = TryGetInt32(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (Int64))
			{
				long value;
				success = TryGetInt64(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (Int16))
			{
				short value;
				success = TryGetInt16(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (Single))
			{
				float value;
				success = TryGetSingle(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (String))
			{
				string value;
				success = TryGetString(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (UInt32))
			{
				uint value;
				success = TryGetUInt32(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (UInt16))
			{
				ushort value;
				success = TryGetUInt16(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (UInt64))
			{
				ulong value;
				success = TryGetUInt64(key, out value);
				result = (T) (object) value;
			}
			if (type == typeof (DateTime))
			{
				DateTime value;
				success = TryGetDateTime(key, out value);
				result = (T) (object) value;
			}
			return success;
		}

		public bool SetPrimitve(TKey key, object value)
		{
			// Needs a non-null value; matches the exact runtime type, so a boxed enum or decimal
			// returns false and stores nothing.
			var type = value.GetType();
			if (type == typeof (Boolean))
			{
				SetBoolean(key, (bool) value);
				return true;
			}
			if (type == typeof (Byte))
			{
				SetByte(key, (byte) value);
				return true;
			}
			if (type == typeof (Char))
			{
				SetChar(key, (char) value);
				return true;
			}
			if (type == typeof (Double))
			{
				SetDouble(key, (double) value);
				return true;
			}
			if (type == typeof (Int32))
			{
				SetInt32(key, (int) value);
				return true;
			}
			if (type == typeof (Int64))
			{
				SetInt64(key, (long) value);
				return true;
			}
			if (type == typeof (Int16))
			{
				SetInt16(key, (short) value);
				return true;
			}
			if (type == typeof (Single))
			{
				SetSingle(key, (float) value);
				return true;
			}
			if (type == typeof (String))
			{
				SetString(key, (string) value);
				return true;
			}
			if (type == typeof (UInt32))
			{
				SetUInt32(key, (uint) value);
				return true;
			}
			if (type == typeof (UInt16))
			{
				SetUInt16(key, (ushort) value);
				return true;
			}
			if (type == typeof (UInt64))
			{
				SetUInt64(key, (ulong) value);
				return true;
			}
			if (type == typeof (DateTime))
			{
				SetDateTime(key, (DateTime) value);
				return true;
			}
			return false;
		}

		public void Remove(TKey key)
		{
			// Removing an absent key does nothing.
			_dictionary.Remove(key);
		}

		public void Clear()
		{
			// Drops every stored value; the static key is untouched.
			_dictionary.Clear();
		}
	}
}
