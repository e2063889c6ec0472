/*
 * Converts objects to and from JSON with Newtonsoft.Json, optionally gzip-compressing the text and
 * base64-encoding it. Every path shares one contract resolver that limits Unity vectors to their
 * coordinate members, writes enums by name and applies a date converter. The async variants pass
 * the synchronous work and a callback to ThreadPooling, sharing the result through a captured
 * local. Zip, Unzip and CopyTo are the byte-level helpers behind compression.
 */
using Ionic.Zlib;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class TitanJsonSerializer
{
    /// <summary>
    /// Input starting with the fixed prefix is base64-decoded and read through a decompressing
    /// stream straight into the serializer, without building the JSON string first. Other input is
    /// parsed as plain JSON. Both branches use the same resolver, type handling and null skipping.
    /// </summary>
    public static T DeserializeObject<T>(string s, TypeNameHandling typeNameHandling = TypeNameHandling.None)
    {
        if (s.StartsWith("H4sI"))
        {
            JsonSerializer serializer = new JsonSerializer();
            serializer.TypeNameHandling = typeNameHandling;
            serializer.ContractResolver = StaticDataContractResolver.Instance;
            serializer.NullValueHandling = NullValueHandling.Ignore;
            using (StreamReader reader = new StreamReader(UnzipWithStream(Convert.FromBase64String(s))))
            {
                using (JsonReader jsonReader = new JsonTextReader(reader))
                {
                    return serializer.Deserialize<T>(jsonReader);
                }
            }
        }
        return JsonConvert.DeserializeObject<T>(s, new JsonSerializerSettings
        {
            ContractResolver = StaticDataContractResolver.Instance,
            TypeNameHandling = typeNameHandling,
            NullValueHandling = NullValueHandling.Ignore
        });
    }

    /// <summary>
    /// The result local is shared by the two delegates: the first assigns it from
    /// DeserializeObject, and the second passes it to callback.
    /// </summary>
    public static void DeserializeObjectAsync<T>(string s, Action<T> callback, TypeNameHandling typeNameHandling = TypeNameHandling.None)
    {
        T result = default(T);
        ThreadPooling.QueueUserWorkItem(() =>
        {
            result = DeserializeObject<T>(s, typeNameHandling);
        }, () =>
        {
            callback.SafeInvoke<T>(result);
        });
    }

    /// <summary>
    /// Same shape as DeserializeObjectAsync, except that result starts as an empty string.
    /// </summary>
    public static void SerializeObjectAsync<T>(T data, bool compress, Action<string> callback, TypeNameHandling typeNameHandling = TypeNameHandling.None)
    {
        string result = string.Empty;
        ThreadPooling.QueueUserWorkItem(() =>
        {
            result = SerializeObject<T>(data, compress, typeNameHandling);
        }, () =>
        {
            callback.SafeInvoke(result);
        });
    }

    /// <summary>
    /// The output is indented JSON. With compress, the UTF-8 text is gzipped and base64-encoded,
    /// and the compressed branch of DeserializeObject undoes those steps.
    /// </summary>
    public static string SerializeObject<T>(T data, bool compress = false, TypeNameHandling typeNameHandling = TypeNameHandling.None)
    {
        JsonSerializerSettings settings = new JsonSerializerSettings
        {
            TypeNameHandling = typeNameHandling,
            ContractResolver = StaticDataContractResolver.Instance,
            NullValueHandling = NullValueHandling.Ignore
        };
        string text = JsonConvert.SerializeObject(data, Formatting.Indented, settings);
        if (compress)
        {
            return Convert.ToBase64String(Zip(text));
        }
        return text;
    }

    /// <summary>
    /// Copies in 1024-byte chunks until Read returns 0, writing only count bytes because a read can
    /// be partial; for example, 2500 bytes go as 1024, 1024 and 452.
    /// </summary>
    private static void CopyTo(Stream src, Stream dest)
    {
        byte[] bytes = new byte[1024];
        int count;
        while ((count = src.Read(bytes, 0, bytes.Length)) != 0)
        {
            dest.Write(bytes, 0, count);
        }
    }

    private static byte[] Zip(string str)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        using (MemoryStream memoryStream = new MemoryStream(bytes))
        {
            using (MemoryStream memoryStream2 = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray so that its final compressed data
                // is written; ToArray still works on a closed MemoryStream.
                using (GZipStream dest = new GZipStream(memoryStream2, CompressionMode.Compress))
                {
                    TitanJsonSerializer.CopyTo(memoryStream, dest);
                }
                return memoryStream2.ToArray();
            }
        }
    }

    /// <summary>
    /// Inverse of Zip: gunzips into memory, then decodes the bytes as UTF-8.
    /// </summary>
    private static string Unzip(byte[] bytes)
    {
        using (MemoryStream memoryStream = new MemoryStream(bytes))
        {
            using (MemoryStream memoryStream2 = new MemoryStream())
            {
                using (GZipStream src = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    TitanJsonSerializer.CopyTo(src, memoryStream2);
                }
                return Encoding.UTF8.GetString(memoryStream2.ToArray());
            }
        }
    }

    /// <summary>
    /// The caller owns the returned stream; in DeserializeObject, disposing the StreamReader closes
    /// it.
    /// </summary>
    private static Stream UnzipWithStream(byte[] bytes)
    {
        return new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress);
    }

    private class StaticDataContractResolver : DefaultContractResolver
    {
        public static readonly TitanJsonSerializer.StaticDataContractResolver Instance = new TitanJsonSerializer.StaticDataContractResolver();

        private static readonly Type Vector2Type = typeof(Vector2);

        private static readonly Type Vector3Type = typeof(Vector3);

        private static readonly Type Vector4Type = typeof(Vector4);

        private static readonly Type DateTimeType = typeof(DateTime);

        private static readonly Type DateTimeOffsetType = typeof(DateTimeOffset);

        /// <summary>
        /// For Vector2, Vector3 and Vector4, only the x, y, z and w members are kept, dropping
        /// computed ones such as normalized and magnitude; for example, a Vector2 writes just x and
        /// y.
        /// </summary>
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            IList<JsonProperty> list = base.CreateProperties(type, memberSerialization);
            if (type == StaticDataContractResolver.Vector2Type || type == StaticDataContractResolver.Vector3Type || type == StaticDataContractResolver.Vector4Type)
            {
                list = list.Where((JsonProperty x) => x.PropertyName == "x" || x.PropertyName == "y" || x.PropertyName == "z" || x.PropertyName == "w").ToList<JsonProperty>();
            }
            return list;
        }

        /// <summary>
        /// DateTime and DateTimeOffset get UniversalDateTimeConverter, and enums get
        /// StringEnumConverter so they are written by name; for example, OrbType.Spell becomes
        /// "Spell".
        /// </summary>
        protected override JsonContract CreateContract(Type objectType)
        {
            JsonContract jsonContract = base.CreateContract(objectType);
            if (objectType == StaticDataContractResolver.DateTimeType || objectType == StaticDataContractResolver.DateTimeOffsetType)
            {
                jsonContract.Converter = new Seltalio.Common.JsonUtil.Converters.UniversalDateTimeConverter();
            }
            else if (objectType.IsEnum)
            {
                jsonContract.Converter = new Newtonsoft.Json.Converters.StringEnumConverter();
            }
            return jsonContract;
        }
    }
}
