/*
 * Holds one account's details, set by hand or read from a parsed Hashtable reply in which absent
 * keys fall back to defaults and numbers may arrive as text.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class UserInfo
{
    public string username = string.Empty;
    public string displayName = string.Empty;
    public string fullName = string.Empty;
    public string accessToken = string.Empty;
    public long money;
    public long xu;
    public int level;
    public int vip;
    public string avatar = string.Empty;
    public Texture avatarTexture;

    public UserInfo()
    {
    }

    /// <summary>
    /// Reads an account reply; missing keys keep the defaults, numbers may come as text.
    /// </summary>
    public UserInfo(Hashtable data)
    {
        if (data == null)
        {
            return;
        }
        // A missing or null key keeps the prior text, which is empty; any other value is turned to
        // text with ToString.
        username = GetString(data, "username", username);
        displayName = GetString(data, "displayName", displayName);
        fullName = GetString(data, "fullName", fullName);
        accessToken = GetString(data, "accessToken", accessToken);
        avatar = GetString(data, "avatar", avatar);
        money = GetLong(data, "money");
        xu = GetLong(data, "xu");
        // level and vip are read as long and then narrowed to int by a cast.
        level = (int)GetLong(data, "level");
        vip = (int)GetLong(data, "vip");
    }

    private static string GetString(Hashtable data, string key, string value)
    {
        return data[key] != null ? data[key].ToString() : value;
    }

    private static long GetLong(Hashtable data, string key)
    {
        object value = data[key];
        if (value == null)
        {
            // A missing number gives 0 rather than keeping a prior value.
            return 0;
        }
        if (value is string)
        {
            double d;
            // Text is read as a double first, so "12.9" gives 12 because the cast drops the
            // fraction, and unparsable text gives 0.
            return double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (long)d : 0;
        }
        // Other values, such as a boxed int or double, go through Convert.ToInt64, which rounds a
        // double to a whole number and throws on a value it cannot convert.
        return System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
    }
}
