/*
 * Turns JSON text into Hashtable, ArrayList, string, number, bool or null values by recursive
 * descent. JsonDecode makes an instance that holds the text and a shared cursor. ParseValue picks
 * a reader by the first non-space character, and the object and array readers call it again for
 * nested values. A ref flag carries failure through all levels, and JsonDecode returns null if the
 * flag was cleared anywhere or if anything but whitespace follows the first value.
 */
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// Small JSON reader: objects become Hashtable, arrays ArrayList, integral numbers int or long,
/// other numbers double. Bad text gives null.
/// </summary>
public class JSON
{
    private string json;
    /// <summary>
    /// Index of the next unread character; each reader leaves it just past what it consumed.
    /// </summary>
    private int index;

    private JSON(string text)
    {
        json = text;
    }

    public static object JsonDecode(string text)
    {
        if (text == null)
        {
            return null;
        }
        JSON parser = new JSON(text);
        bool success = true;
        object value = parser.ParseValue(ref success);
        parser.SkipWhite();
        // Trailing text makes the whole input bad: for "1 2" the number stops at index 1,
        // whitespace moves it to 2, and 2 < 3 gives null.
        if (!success || parser.index < text.Length)
        {
            return null;
        }
        return value;
    }

    private void SkipWhite()
    {
        while (index < json.Length && char.IsWhiteSpace(json[index]))
        {
            index++;
        }
    }

    private bool Match(string word)
    {
        // Only a prefix is compared, so "truex" matches true and leaves "x" for the caller to
        // reject, while a shorter tail such as "tru" at the end just differs.
        if (string.CompareOrdinal(json, index, word, 0, word.Length) == 0)
        {
            index += word.Length;
            return true;
        }
        return false;
    }

    private object ParseValue(ref bool success)
    {
        SkipWhite();
        if (index >= json.Length)
        {
            success = false;
            return null;
        }
        char c = json[index];
        if (c == '{')
        {
            return ParseObject(ref success);
        }
        if (c == '[')
        {
            return ParseArray(ref success);
        }
        if (c == '"')
        {
            return ParseString(ref success);
        }
        if (c == '-' || char.IsDigit(c))
        {
            return ParseNumber(ref success);
        }
        if (Match("true"))
        {
            return true;
        }
        if (Match("false"))
        {
            return false;
        }
        if (!Match("null"))
        {
            success = false;
        }
        return null;
    }

    private Hashtable ParseObject(ref bool success)
    {
        Hashtable table = new Hashtable();
        index++;
        SkipWhite();
        if (index < json.Length && json[index] == '}')
        {
            index++;
            return table;
        }
        while (success)
        {
            SkipWhite();
            if (index >= json.Length || json[index] != '"')
            {
                break;
            }
            string key = ParseString(ref success);
            SkipWhite();
            if (!success || index >= json.Length || json[index] != ':')
            {
                break;
            }
            index++;
            object value = ParseValue(ref success);
            // A repeated key keeps the last value.
            table[key] = value;
            SkipWhite();
            // After a comma the next pass needs a quoted key, so a trailing comma as in {"a":1,}
            // fails.
            if (index < json.Length && json[index] == ',')
            {
                index++;
                continue;
            }
            if (index < json.Length && json[index] == '}')
            {
                index++;
                return table;
            }
            break;
        }
        success = false;
        return null;
    }

    private ArrayList ParseArray(ref bool success)
    {
        ArrayList list = new ArrayList();
        index++;
        SkipWhite();
        if (index < json.Length && json[index] == ']')
        {
            index++;
            return list;
        }
        while (success)
        {
            // The value is added before the flag is looked at. For [1,] the second ParseValue
            // meets ']' and clears success, the bracket still returns the list, and JsonDecode
            // drops it on the flag.
            list.Add(ParseValue(ref success));
            SkipWhite();
            if (index < json.Length && json[index] == ',')
            {
                index++;
                continue;
            }
            if (index < json.Length && json[index] == ']')
            {
                index++;
                return list;
            }
            break;
        }
        success = false;
        return null;
    }

    private string ParseString(ref bool success)
    {
        StringBuilder sb = new StringBuilder();
        index++;
        while (index < json.Length)
        {
            char c = json[index++];
            if (c == '"')
            {
                return sb.ToString();
            }
            if (c != '\\')
            {
                sb.Append(c);
                continue;
            }
            if (index >= json.Length)
            {
                break;
            }
            c = json[index++];
            switch (c)
            {
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'u':
                    int code;
                    if (index + 4 > json.Length || !int.TryParse(json.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                    {
                        success = false;
                        return null;
                    }
                    sb.Append((char)code);
                    index += 4;
                    break;
                // Other escaped characters stand for themselves: \" \\ and \/ give the quote,
                // backslash and slash, and \q gives q.
                default: sb.Append(c); break;
            }
        }
        success = false;
        return null;
    }

    private object ParseNumber(ref bool success)
    {
        int start = index;
        // Takes the longest run of these characters without checking their order; the parses below
        // decide.
        while (index < json.Length && "+-0123456789.eE".IndexOf(json[index]) >= 0)
        {
            index++;
        }
        string number = json.Substring(start, index - start);
        long l;
        // Whole numbers in int range come back boxed as int and larger ones as long: 42 gives int,
        // 3000000000 gives long.
        if (long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
        {
            if (l >= int.MinValue && l <= int.MaxValue)
            {
                return (int)l;
            }
            return l;
        }
        double d;
        // Reached for text with '.' or 'e' and for integers past long: 1.5 and 1e3 both give
        // double, 1e3 as 1000.0.
        if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
        {
            return d;
        }
        success = false;
        return null;
    }
}
