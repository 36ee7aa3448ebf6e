// Stand-in for MiniJSON (the single-file JSON reader/writer): Json.Deserialize and Json.Serialize,
// handing the work on to System.Text.Json. Objects come back as Dictionary<string, object>, arrays
// as List<object>, whole numbers as long, other numbers as double; malformed text gives null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		#region Deserialize
		/// <summary>
		/// Parses a JSON text. Returns null for null, empty or malformed text.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}

			try
			{
				JsonDocumentOptions options = new JsonDocumentOptions();
				options.AllowTrailingCommas = true;
				options.CommentHandling = JsonCommentHandling.Skip;
				using (JsonDocument doc = JsonDocument.Parse(json, options))
				{
					return toObject(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		static object toObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						dict[property.Name] = toObject(property.Value);
					}
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(toObject(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long l;
					if (element.TryGetInt64(out l))
					{
						return l;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
		#endregion

		#region Serialize
		/// <summary>
		/// Writes an object as JSON text: dictionaries, lists and arrays, strings, bools, numbers
		/// (invariant culture), enums as their name, null, and anything else as its ToString().
		/// </summary>
		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				JsonWriterOptions options = new JsonWriterOptions();
				options.Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
				options.SkipValidation = true;
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
				{
					writeValue(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void writeValue(Utf8JsonWriter writer, object value)
		{
			if (value == null)
			{
				writer.WriteNullValue();
			}
			else if (value is string)
			{
				writer.WriteStringValue((string)value);
			}
			else if (value is bool)
			{
				writer.WriteBooleanValue((bool)value);
			}
			else if (value is Enum)
			{
				writer.WriteStringValue(value.ToString());
			}
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					writeValue(writer, entry.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IList)
			{
				writer.WriteStartArray();
				foreach (object item in (IList)value)
				{
					writeValue(writer, item);
				}
				writer.WriteEndArray();
			}
			else if (value is char)
			{
				writer.WriteStringValue(value.ToString());
			}
			else if (value is float || value is double || value is decimal)
			{
				writeNumber(writer, Convert.ToDouble(value, CultureInfo.InvariantCulture), value);
			}
			else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong)
			{
				writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture), true);
			}
			else
			{
				writer.WriteStringValue(value.ToString());
			}
		}

		static void writeNumber(Utf8JsonWriter writer, double d, object value)
		{
			if (double.IsNaN(d) || double.IsInfinity(d))
			{
				// JSON has no literal for these: they are written as their text.
				writer.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
				return;
			}
			string text;
			if (value is float)
			{
				text = ((float)value).ToString("R", CultureInfo.InvariantCulture);
			}
			else if (value is decimal)
			{
				text = ((decimal)value).ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				text = d.ToString("R", CultureInfo.InvariantCulture);
			}
			writer.WriteRawValue(text, true);
		}
		#endregion
	}
}
