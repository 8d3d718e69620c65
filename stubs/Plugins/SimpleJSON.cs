// Stand-in for the SimpleJSON plugin (namespace SimpleJSON): the node types and the members src calls.
// Reading and writing JSON text is handed on to System.Text.Json. A missing key or index gives null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } }

		public virtual JSONNode this[string aKey] { get { return null; } }

		public virtual int Count { get { return 0; } }

		/// <summary>The text of a value node; empty for an object or an array.</summary>
		public virtual string Value { get { return string.Empty; } }

		public int AsInt
		{
			get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
		}

		public uint AsUInt
		{
			get { uint v; return uint.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
		}

		public JSONArray AsArray { get { return this as JSONArray; } }

		public JSONClass AsObject { get { return this as JSONClass; } }

		public static implicit operator string(JSONNode d)
		{
			return ReferenceEquals(d, null) ? null : d.Value;
		}

		public static implicit operator JSONNode(string s)
		{
			return s == null ? null : new JSONData(s, true);
		}

		/// <summary>Base64 of UTF-8 JSON text. Text that is not base64 or not JSON gives null.</summary>
		public static JSONNode LoadFromBase64(string aBase64)
		{
			try
			{
				// SimpleJSON's own LoadFromBase64 reads its binary node format from the decoded
				// bytes, not JSON text; here the bytes must be UTF-8 JSON.
				return JSON.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(aBase64)));
			}
			catch (FormatException)
			{
				return null;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		internal virtual void Write(Utf8JsonWriter w) { }

		public override string ToString()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
				{
					Write(w);
				}
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}
	}

	public class JSONData : JSONNode
	{
		private readonly string _value;
		private readonly bool _isString;

		public JSONData(string aValue, bool aIsString)
		{
			_value = aValue;
			_isString = aIsString;
		}

		public override string Value { get { return _value; } }

		internal override void Write(Utf8JsonWriter w)
		{
			if (_isString) w.WriteStringValue(_value);
			else w.WriteRawValue(_value);
		}
	}

	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> _list = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return (aIndex < 0 || aIndex >= _list.Count) ? null : _list[aIndex]; }
		}

		public override int Count { get { return _list.Count; } }

		public void Add(JSONNode aItem)
		{
			_list.Add(aItem);
		}

		internal override void Write(Utf8JsonWriter w)
		{
			w.WriteStartArray();
			foreach (JSONNode n in _list)
			{
				if (n == null) w.WriteNullValue();
				else n.Write(w);
			}
			w.WriteEndArray();
		}
	}

	/// <summary>A JSON object; keys keep the order of the text, and this[int] reads by that order.</summary>
	public class JSONClass : JSONNode
	{
		private readonly List<string> _keys = new List<string>();
		private readonly Dictionary<string, JSONNode> _dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			// SimpleJSON itself returns a lazy placeholder node for a missing key, which only
			// equals null through ==; here it is a real null.
			get { JSONNode n; return (aKey != null && _dict.TryGetValue(aKey, out n)) ? n : null; }
		}

		public override JSONNode this[int aIndex]
		{
			get { return (aIndex < 0 || aIndex >= _keys.Count) ? null : _dict[_keys[aIndex]]; }
		}

		public override int Count { get { return _keys.Count; } }

		public ArrayList GetKeys()
		{
			return new ArrayList(_keys);
		}

		internal void Add(string aKey, JSONNode aItem)
		{
			if (!_dict.ContainsKey(aKey)) _keys.Add(aKey);
			_dict[aKey] = aItem;
		}

		internal override void Write(Utf8JsonWriter w)
		{
			w.WriteStartObject();
			foreach (string k in _keys)
			{
				w.WritePropertyName(k);
				if (_dict[k] == null) w.WriteNullValue();
				else _dict[k].Write(w);
			}
			w.WriteEndObject();
		}
	}

	public static class JSON
	{
		/// <summary>Throws on text that is not JSON.</summary>
		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
			{
				return From(doc.RootElement);
			}
		}

		private static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					{
						JSONClass c = new JSONClass();
						foreach (JsonProperty p in e.EnumerateObject()) c.Add(p.Name, From(p.Value));
						return c;
					}
				case JsonValueKind.Array:
					{
						JSONArray a = new JSONArray();
						foreach (JsonElement i in e.EnumerateArray()) a.Add(From(i));
						return a;
					}
				case JsonValueKind.String:
					return new JSONData(e.GetString(), true);
				case JsonValueKind.Null:
				case JsonValueKind.Undefined:
					return null;
				default:
					return new JSONData(e.GetRawText(), false);
			}
		}
	}
}
