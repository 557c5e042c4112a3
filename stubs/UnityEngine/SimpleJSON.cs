// Stand-in for the SimpleJSON library (its old API, with JSONClass), written from its callers in
// NetworkManager.cs and StarDataManager.cs: it parses and writes JSON objects, arrays, strings,
// numbers, true, false and null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
    }

#pragma warning disable CS0660, CS0661 // == null is true for a missing key; Equals stays by reference.
    /// <summary>
    /// A string, a number, true, false or null, kept as its text. A missing key reads as a node that
    /// equals null, whose AsInt is 0 and Count 0, and which joins its parent when a child is
    /// assigned to it.
    /// </summary>
    public class JSONNode
    {
        private string value = "null";
        private bool isString;
        private readonly bool missing;
        private readonly JSONNode parent;
        private readonly string key;

        public JSONNode() { }

        private JSONNode(string value, bool isString)
        {
            this.value = value;
            this.isString = isString;
        }

        private JSONNode(JSONNode parent, string key)
        {
            missing = true;
            this.parent = parent;
            this.key = key;
        }

        public virtual JSONNode this[string aKey]
        {
            get => new JSONNode(this, aKey);
            set
            {
                if (!missing)
                    return;
                var joined = new JSONClass();
                if (parent != null)
                    parent[key] = joined;
                joined[aKey] = value;
            }
        }

        public virtual JSONNode this[int aIndex] => new JSONNode(null, null);

        public virtual int Count => 0;

        public virtual string Value => missing ? null : value;

        public int AsInt
        {
            // AsInt parses the text as a double and truncates it, so "3.7" gives 3 and "1e3" gives
            // 1000. SimpleJSON's old API reads it with int.TryParse, which gives 0 for both.
            get => double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? (int)number : 0;
            set
            {
                this.value = value.ToString(CultureInfo.InvariantCulture);
                isString = false;
            }
        }

        /// <summary>
        /// Any text other than true or false gives false here. SimpleJSON's old API gives true for
        /// any other non-empty value.
        /// </summary>
        public bool AsBool => bool.TryParse(value, out bool result) && result;

        public virtual void Add(JSONNode aItem) { }

        public static implicit operator string(JSONNode d) => d?.Value;

        public static bool operator ==(JSONNode a, object b) => b is null ? a is null || a.missing : ReferenceEquals(a, b);

        public static bool operator !=(JSONNode a, object b) => !(a == b);

        public override string ToString()
        {
            var text = new StringBuilder();
            Write(text);
            return text.ToString();
        }

        internal virtual void Write(StringBuilder text)
        {
            if (isString)
                WriteString(text, value);
            else
                text.Append(value);
        }

        internal static void WriteString(StringBuilder text, string s)
        {
            text.Append('"');
            foreach (char c in s)
                text.Append(c == '"' || c == '\\' ? "\\" + c : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString());
            text.Append('"');
        }

        /// <summary>Null for empty text; an exception for text that is not JSON.</summary>
        public static JSONNode Parse(string aJSON)
        {
            int i = 0;
            return ParseValue(aJSON, ref i);
        }

        private static JSONNode ParseValue(string s, ref int i)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length)
                return null;
            if (s[i] == '{' || s[i] == '[')
            {
                char close = s[i] == '{' ? '}' : ']';
                JSONNode container = close == '}' ? new JSONClass() : new JSONArray();
                i++;
                SkipSpace(s, ref i);
                if (s[i] == close)
                {
                    i++;
                    return container;
                }
                do
                {
                    SkipSpace(s, ref i);
                    if (close == ']')
                    {
                        container.Add(ParseValue(s, ref i));
                    }
                    else
                    {
                        string name = ParseString(s, ref i);
                        SkipSpace(s, ref i);
                        Expect(s, i++, ':');
                        container[name] = ParseValue(s, ref i);
                    }
                    SkipSpace(s, ref i);
                }
                while (i < s.Length && s[i++] == ',');
                Expect(s, i - 1, close);
                return container;
            }
            if (s[i] == '"')
                return new JSONNode(ParseString(s, ref i), true);
            int start = i;
            while (i < s.Length && ",:]} \t\r\n".IndexOf(s[i]) < 0)
                i++;
            string token = s.Substring(start, i - start);
            if (token != "true" && token != "false" && token != "null" && !double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                throw new FormatException("JSON: unexpected '" + token + "' at " + start);
            return new JSONNode(token, false);
        }

        private static string ParseString(string s, ref int i)
        {
            Expect(s, i, '"');
            var text = new StringBuilder();
            for (i++; s[i] != '"'; i++)
            {
                if (s[i] != '\\')
                {
                    text.Append(s[i]);
                    continue;
                }
                char escaped = s[++i];
                if (escaped == 'u')
                {
                    text.Append((char)Convert.ToInt32(s.Substring(i + 1, 4), 16));
                    i += 4;
                }
                else
                {
                    text.Append(escaped switch { 'n' => '\n', 'r' => '\r', 't' => '\t', 'b' => '\b', 'f' => '\f', _ => escaped });
                }
            }
            i++;
            return text.ToString();
        }

        private static void SkipSpace(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
        }

        private static void Expect(string s, int i, char c)
        {
            if (i >= s.Length || s[i] != c)
                throw new FormatException("JSON: '" + c + "' expected at " + i);
        }
    }
#pragma warning restore CS0660, CS0661

    public class JSONData : JSONNode
    {
        public JSONData(int aData) => AsInt = aData;
    }

    public class JSONClass : JSONNode
    {
        private readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get => items.TryGetValue(aKey, out JSONNode node) ? node : base[aKey];
            set => items[aKey] = value;
        }

        public override int Count => items.Count;

        public override string Value => ToString();

        internal override void Write(StringBuilder text)
        {
            text.Append('{');
            foreach (KeyValuePair<string, JSONNode> item in items)
            {
                if (text[text.Length - 1] != '{')
                    text.Append(',');
                WriteString(text, item.Key);
                text.Append(':');
                item.Value.Write(text);
            }
            text.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int aIndex] => aIndex >= 0 && aIndex < items.Count ? items[aIndex] : base[aIndex];

        public override int Count => items.Count;

        public override string Value => ToString();

        public override void Add(JSONNode aItem) => items.Add(aItem);

        internal override void Write(StringBuilder text)
        {
            text.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0)
                    text.Append(',');
                items[i].Write(text);
            }
            text.Append(']');
        }
    }
}
