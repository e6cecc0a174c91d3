using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

/// <summary>
/// Builds a model from an SFSObject (or JSON text) by matching keys to public properties and
/// fields. Unknown keys are skipped; missing keys leave the defaults.
/// </summary>
public class SFSDataModelFactory
{
    public static T CreateDataModel<T>(SFSObject obj)
    {
        return (T)Fill(typeof(T), obj);
    }

    public static T CreateDataModel<T>(string json)
    {
        return CreateDataModel<T>(SFSObject.NewFromJsonData(json));
    }

    private static object Fill(Type type, ISFSObject obj)
    {
        if (obj == null)
        {
            return null;
        }
        object model = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
        foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (p.CanWrite && p.GetIndexParameters().Length == 0 && obj.ContainsKey(p.Name))
            {
                object value = ConvertValue(p.PropertyType, obj.GetData(p.Name).Data);
                if (value != null)
                {
                    p.SetValue(model, value, null);
                }
            }
        }
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!f.IsInitOnly && obj.ContainsKey(f.Name))
            {
                object value = ConvertValue(f.FieldType, obj.GetData(f.Name).Data);
                if (value != null)
                {
                    f.SetValue(model, value);
                }
            }
        }
        return model;
    }

    /// <summary>
    /// Gives null for a value of the wrong kind (an object for a number or text, a list for
    /// anything but an array), so the member keeps its default. Text that is not a number where a
    /// number is wanted, or a number too big for the type, throws.
    /// </summary>
    private static object ConvertValue(Type type, object value)
    {
        if (value == null)
        {
            return null;
        }
        if (type.IsInstanceOfType(value))
        {
            return value;
        }
        if (type == typeof(ByteArray))
        {
            byte[] bytes = (byte[])ConvertValue(typeof(byte[]), value);
            return bytes == null ? null : new ByteArray(bytes);
        }
        if (type.IsArray)
        {
            IList items = Items(value);
            if (items == null)
            {
                return null;
            }
            Type elementType = type.GetElementType();
            Array array = Array.CreateInstance(elementType, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                object item = ConvertValue(elementType, items[i]);
                if (item != null)
                {
                    array.SetValue(item, i);
                }
            }
            return array;
        }
        if (value is ISFSObject)
        {
            return type.IsClass && type != typeof(string) ? Fill(type, (ISFSObject)value) : null;
        }
        if (!(value is IConvertible))
        {
            return null;
        }
        if (type.IsEnum)
        {
            return Enum.ToObject(type, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
        if (type == typeof(string) || type.IsPrimitive || type == typeof(decimal))
        {
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        return null;
    }

    private static IList Items(object value)
    {
        ISFSArray sfsArray = value as ISFSArray;
        if (sfsArray != null)
        {
            ArrayList list = new ArrayList();
            for (int i = 0; i < sfsArray.Size(); i++)
            {
                list.Add(sfsArray.GetElementAt(i));
            }
            return list;
        }
        ByteArray byteArray = value as ByteArray;
        if (byteArray != null)
        {
            return byteArray.Bytes;
        }
        return value is string ? null : value as IList;
    }
}
