// Stand-in for the SmartFoxServer client API: typed key-value objects and arrays, read from and written to JSON.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using Sfs2X.Util;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// The wrapper keeps only the value, with no data-type tag as the SmartFoxServer wrapper has,
    /// so the getters below take whatever number type the JSON reading stored and convert it.
    /// </summary>
    public class SFSDataWrapper
    {
        public object Data { get; private set; }

        public SFSDataWrapper(object data)
        {
            Data = data;
        }
    }

    public interface ISFSObject
    {
        bool ContainsKey(string key);
        string[] GetKeys();
        SFSDataWrapper GetData(string key);
        string ToJson();
    }

    public interface ISFSArray
    {
        int Size();
        object GetElementAt(int index);
    }

    public class SFSObject : ISFSObject
    {
        internal Dictionary<string, SFSDataWrapper> data = new Dictionary<string, SFSDataWrapper>();

        public static SFSObject NewInstance()
        {
            return new SFSObject();
        }

        public static SFSObject NewFromJsonData(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return SFSJson.Read(doc.RootElement).Data as SFSObject;
            }
        }

        private void Put(string key, object val)
        {
            data[key] = new SFSDataWrapper(val);
        }

        private object Get(string key)
        {
            SFSDataWrapper wrapper;
            return data.TryGetValue(key, out wrapper) ? wrapper.Data : null;
        }

        public bool ContainsKey(string key) { return data.ContainsKey(key); }
        public string[] GetKeys() { return new List<string>(data.Keys).ToArray(); }
        public string ToJson() { return SFSJson.Write(this); }

        public SFSDataWrapper GetData(string key)
        {
            SFSDataWrapper wrapper;
            return data.TryGetValue(key, out wrapper) ? wrapper : null;
        }

        public void PutByte(string key, byte val) { Put(key, val); }
        public void PutInt(string key, int val) { Put(key, val); }
        public void PutLong(string key, long val) { Put(key, val); }
        public void PutUtfString(string key, string val) { Put(key, val); }
        public void PutSFSObject(string key, ISFSObject val) { Put(key, val); }
        public void PutSFSArray(string key, ISFSArray val) { Put(key, val); }
        public void PutByteArray(string key, ByteArray val) { Put(key, val); }
        public void PutLongArray(string key, long[] val) { Put(key, val); }

        public byte GetByte(string key) { return unchecked((byte)SFSConvert.ToLong(Get(key))); }
        public long GetLong(string key) { return SFSConvert.ToLong(Get(key)); }
        public string GetUtfString(string key) { return SFSConvert.ToStr(Get(key)); }
        public SFSObject GetSFSObject(string key) { return Get(key) as SFSObject; }
    }

    public class SFSArray : ISFSArray
    {
        internal List<SFSDataWrapper> items = new List<SFSDataWrapper>();

        public static SFSArray NewInstance()
        {
            return new SFSArray();
        }

        private void Add(object val)
        {
            items.Add(new SFSDataWrapper(val));
        }

        public int Size() { return items.Count; }
        public object GetElementAt(int index) { return items[index].Data; }

        public void AddSFSObject(ISFSObject val) { Add(val); }
        public void AddByteArray(ByteArray val) { Add(val); }
    }

    internal static class SFSConvert
    {
        public static long ToLong(object o)
        {
            if (o == null) return 0;
            if (o is bool) return (bool)o ? 1 : 0;
            return System.Convert.ToInt64(o, CultureInfo.InvariantCulture);
        }

        public static string ToStr(object o)
        {
            return o == null ? null : (o as string ?? System.Convert.ToString(o, CultureInfo.InvariantCulture));
        }
    }

    internal static class SFSJson
    {
        public static SFSDataWrapper Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    SFSObject obj = new SFSObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        SFSDataWrapper value = Read(p.Value);
                        if (value.Data != null) obj.data[p.Name] = value;
                    }
                    return new SFSDataWrapper(obj);
                case JsonValueKind.Array:
                    SFSArray arr = new SFSArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        arr.items.Add(Read(item));
                    }
                    return new SFSDataWrapper(arr);
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (e.TryGetInt32(out i)) return new SFSDataWrapper(i);
                    if (e.TryGetInt64(out l)) return new SFSDataWrapper(l);
                    return new SFSDataWrapper(e.GetDouble());
                case JsonValueKind.String:
                    return new SFSDataWrapper(e.GetString());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return new SFSDataWrapper(e.GetBoolean());
                default:
                    return new SFSDataWrapper(null);
            }
        }

        public static string Write(object data)
        {
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                WriteValue(w, data);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        private static void WriteValue(Utf8JsonWriter w, object o)
        {
            if (o == null) w.WriteNullValue();
            else if (o is bool) w.WriteBooleanValue((bool)o);
            else if (o is string) w.WriteStringValue((string)o);
            else if (o is double) w.WriteNumberValue((double)o);
            else if (o is SFSObject)
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, SFSDataWrapper> pair in ((SFSObject)o).data)
                {
                    w.WritePropertyName(pair.Key);
                    WriteValue(w, pair.Value.Data);
                }
                w.WriteEndObject();
            }
            else if (o is SFSArray) WriteList(w, ((SFSArray)o).items.ConvertAll(x => x.Data));
            else if (o is ByteArray) WriteList(w, ((ByteArray)o).Bytes);
            else if (o is IEnumerable) WriteList(w, (IEnumerable)o);
            else w.WriteNumberValue(System.Convert.ToInt64(o, CultureInfo.InvariantCulture));
        }

        private static void WriteList(Utf8JsonWriter w, IEnumerable list)
        {
            w.WriteStartArray();
            foreach (object item in list)
            {
                WriteValue(w, item);
            }
            w.WriteEndArray();
        }
    }
}
