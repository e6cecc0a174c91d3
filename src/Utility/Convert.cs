/*
 * Static text helpers with no shared state: money in full and short form, date parsing and
 * printing, ASCII bytes, an MD5 hex digest, query-string splitting, and swapping the currency
 * words for configured names. Only the currency renaming reads outside state, the GameManager's
 * ClientSetting.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Utility
{
    public class Convert
    {
        /// <summary>
        /// Money with thousands separators, e.g. 1234567 gives "1,234,567". A string that is not a
        /// number comes back unchanged.
        /// </summary>
        public static string Chip(object money)
        {
            // null counts as zero rather than throwing.
            if (money == null)
            {
                return "0";
            }
            decimal value;
            string text = money as string;
            if (text != null)
            {
                // NumberStyles.Number with the invariant culture reads "1,234.5" as 1234.5; text
                // such as "12abc" fails and is returned as given.
                if (!decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                {
                    return text;
                }
            }
            else
            {
                // System.Convert is written out because inside this class Convert names the class
                // itself; a type it cannot convert throws.
                value = System.Convert.ToDecimal(money, CultureInfo.InvariantCulture);
            }
            // Up to two decimals are kept and the rest is rounded: 1234.567 gives "1,234.57" and 5
            // gives "5".
            return value.ToString("#,0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Short form cut (not rounded) to two decimals: 1500 gives "1.5K", 2000000 gives "2M".
        /// </summary>
        public static string ChipToK(long money)
        {
            long abs = Math.Abs(money);
            // The absolute value picks the unit, so negatives get one too: -1500 gives "-1.5K".
            if (abs >= 1000000000)
            {
                return ShortForm(money, 1000000000, "B");
            }
            if (abs >= 1000000)
            {
                return ShortForm(money, 1000000, "M");
            }
            if (abs >= 1000)
            {
                return ShortForm(money, 1000, "K");
            }
            return money.ToString(CultureInfo.InvariantCulture);
        }

        private static string ShortForm(long money, long unit, string suffix)
        {
            // Converting to decimal before multiplying by 100 keeps large longs from overflowing.
            // For 1999 the steps are 199.9, then 199, then 1.99, giving "1.99K"; truncation goes
            // toward zero for negatives too.
            decimal value = Math.Truncate((decimal)money * 100 / unit) / 100;
            return value.ToString("0.##", CultureInfo.InvariantCulture) + suffix;
        }

        public static DateTime StringToTime(string time, string culture)
        {
            // The named culture decides the date order; an unknown culture name or unparsable text
            // throws.
            return DateTime.Parse(time, CultureInfo.GetCultureInfo(culture));
        }

        public static string TimeToStringFull(DateTime time)
        {
            // The invariant culture keeps this 24-hour, dash-separated form on any device culture.
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static byte[] StringToAscii(string text)
        {
            // Characters outside ASCII come out as '?'.
            return Encoding.ASCII.GetBytes(text);
        }

        public static string Md5Sum(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                // The text is hashed as UTF-8, and each of the 16 bytes is written as two
                // lowercase hex digits, giving 32 characters.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Splits a=1&amp;b=2 into names and values; the values stay URL-escaped.
        /// </summary>
        public static NameValueCollection ParseQueryString(string query)
        {
            NameValueCollection result = new NameValueCollection();
            foreach (KeyValuePair<string, string> pair in ParseQueryStringHelper(query))
            {
                result[pair.Key] = pair.Value;
            }
            return result;
        }

        /// <summary>
        /// Throws FormatException when a part has no name or the body holds line breaks, as a
        /// multipart upload does.
        /// </summary>
        public static Dictionary<string, string> ParseQueryStringHelper(string query)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Leading '?' characters are dropped, so "?a=1" and "a=1" give the same result.
            query = query.TrimStart('?');
            if (query.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
            {
                throw new FormatException("Not a query string");
            }
            // Empty parts, as in "a=1&&b=2" or after a trailing '&', are skipped.
            foreach (string part in query.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = part.IndexOf('=');
                // Only the first '=' splits, so "a=b=c" gives name a and value "b=c"; a part with
                // no '=' gets an empty value, and a repeated name keeps its last value.
                string key = index < 0 ? part : part.Substring(0, index);
                if (key.Length == 0)
                {
                    throw new FormatException("Not a query string");
                }
                result[key] = index < 0 ? string.Empty : part.Substring(index + 1);
            }
            return result;
        }

        /// <summary>
        /// Replaces the currency words Xu and IP with the names the game settings give them.
        /// </summary>
        public static string ChangeTextToCurrentMoney(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            ClientSetting stt = global::Singleton<global::GameManager>.Instance.stt;
            // Word boundaries leave longer words such as "Xuan" untouched, and only XU and Xu
            // match, not xu.
            text = Regex.Replace(text, @"\b(XU|Xu)\b", stt.currentNameXu);
            // IP is replaced after Xu, so a configured Xu name holding the word IP is renamed too.
            return Regex.Replace(text, @"\bIP\b", stt.currentNameIP);
        }
    }
}

namespace Utility.Extension
{
    public static class StringExtension
    {
        public static string ChangeTextToCurrentMoney(this string text)
        {
            return global::Utility.Convert.ChangeTextToCurrentMoney(text);
        }
    }
}
