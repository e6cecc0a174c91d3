// Stand-in for the SmartFoxServer client API: typed key-value objects and arrays, read from and written to JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using Sfs2X.Util;

namespace Sfs2X.Entities.Data
{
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

        void PutByte(string key, byte val);
        void PutBool(string key, bool val);
        void PutShort(string key, short val);
        void PutInt(string key, int val);
        void PutLong(string key, long val);
        void PutFloat(string key, float val);
        void PutDouble(string key, double val);
        void PutUtfString(string key, string val);
        void PutSFSObject(string key, ISFSObject val);
        void PutSFSArray(string key, ISFSArray val);
        void PutByteArray(string key, ByteArray val);
        void PutBoolArray(string key, bool[] val);
        void PutShortArray(string key, short[] val);
        void PutIntArray(string key, int[] val);
        void PutLongArray(string key, long[] val);
        void PutDoubleArray(string key, double[] val);
        void PutUtfStringArray(string key, string[] val);

        byte GetByte(string key);
        bool GetBool(string key);
        int GetInt(string key);
        long GetLong(string key);
        string GetUtfString(string key);
        ISFSObject GetSFSObject(string key);
        ISFSArray GetSFSArray(string key);
        ByteArray GetByteArray(string key);
        bool[] GetBoolArray(string key);
        short[] GetShortArray(string key);
        int[] GetIntArray(string key);
        long[] GetLongArray(string key);
        double[] GetDoubleArray(string key);
        string[] GetUtfStringArray(string key);
    }

    public interface ISFSArray
    {
        int Size();
        object GetElementAt(int index);

        void AddSFSObject(ISFSObject val);
        void AddByteArray(ByteArray val);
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
        public void PutBool(string key, bool val) { Put(key, val); }
        public void PutShort(string key, short val) { Put(key, val); }
        public void PutInt(string key, int val) { Put(key, val); }
        public void PutLong(string key, long val) { Put(key, val); }
        public void PutFloat(string key, float val) { Put(key, val); }
        public void PutDouble(string key, double val) { Put(key, val); }
        public void PutUtfString(string key, string val) { Put(key, val); }
        public void PutSFSObject(string key, ISFSObject val) { Put(key, val); }
        public void PutSFSArray(string key, ISFSArray val) { Put(key, val); }
        public void PutByteArray(string key, ByteArray val) { Put(key, val); }
        public void PutBoolArray(string key, bool[] val) { Put(key, val); }
        public void PutShortArray(string key, short[] val) { Put(key, val); }
        public void PutIntArray(string key, int[] val) { Put(key, val); }
        public void PutLongArray(string key, long[] val) { Put(key, val); }
        public void PutDoubleArray(string key, double[] val) { Put(key, val); }
        public void PutUtfStringArray(string key, string[] val) { Put(key, val); }

        public byte GetByte(string key) { return unchecked((byte)SFSConvert.ToLong(Get(key))); }
        public bool GetBool(string key) { return SFSConvert.ToBool(Get(key)); }
        public int GetInt(string key) { return unchecked((int)SFSConvert.ToLong(Get(key))); }
        public long GetLong(string key) { return SFSConvert.ToLong(Get(key)); }
        public string GetUtfString(string key) { return SFSConvert.ToStr(Get(key)); }
        public SFSObject GetSFSObject(string key) { return Get(key) as SFSObject; }
        public SFSArray GetSFSArray(string key) { return Get(key) as SFSArray; }
        ISFSObject ISFSObject.GetSFSObject(string key) { return GetSFSObject(key); }
        ISFSArray ISFSObject.GetSFSArray(string key) { return GetSFSArray(key); }
        public ByteArray GetByteArray(string key) { return SFSConvert.ToByteArray(Get(key)); }
        public bool[] GetBoolArray(string key) { return SFSConvert.ToArray<bool>(Get(key), SFSConvert.ToBool); }
        public short[] GetShortArray(string key) { return SFSConvert.ToArray<short>(Get(key), o => unchecked((short)SFSConvert.ToLong(o))); }
        public int[] GetIntArray(string key) { return SFSConvert.ToArray<int>(Get(key), o => unchecked((int)SFSConvert.ToLong(o))); }
        public long[] GetLongArray(string key) { return SFSConvert.ToArray<long>(Get(key), SFSConvert.ToLong); }
        public double[] GetDoubleArray(string key) { return SFSConvert.ToArray<double>(Get(key), SFSConvert.ToDouble); }
        public string[] GetUtfStringArray(string key) { return SFSConvert.ToArray<string>(Get(key), SFSConvert.ToStr); }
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

        public static double ToDouble(object o)
        {
            return o == null ? 0 : System.Convert.ToDouble(o, CultureInfo.InvariantCulture);
        }

        public static bool ToBool(object o)
        {
            return o != null && System.Convert.ToBoolean(o, CultureInfo.InvariantCulture);
        }

        public static string ToStr(object o)
        {
            return o == null ? null : (o as string ?? System.Convert.ToString(o, CultureInfo.InvariantCulture));
        }

        public static T[] ToArray<T>(object o, Func<object, T> convert)
        {
            if (o == null || o is T[]) return (T[])o;
            IEnumerable list;
            if (o is SFSArray) list = ((SFSArray)o).items.ConvertAll(w => w.Data);
            else if (o is ByteArray) list = ((ByteArray)o).Bytes;
            else list = o as IEnumerable;
            if (list == null || o is string) return null;
            List<T> result = new List<T>();
            foreach (object item in list)
            {
                result.Add(convert(item));
            }
            return result.ToArray();
        }

        public static ByteArray ToByteArray(object o)
        {
            if (o is ByteArray) return (ByteArray)o;
            byte[] bytes = ToArray<byte>(o, x => unchecked((byte)ToLong(x)));
            return bytes == null ? null : new ByteArray(bytes);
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
            else if (o is float) w.WriteNumberValue((float)o);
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
