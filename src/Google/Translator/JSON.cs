/*
 * Decodes JSON text by recursive descent over one index passed by reference. ParseValue dispatches
 * on the first non-white character, ParseString reads quoted text and its escapes, and Expect
 * consumes one required character. JsonDecode then checks that only whitespace follows the value.
 * The file also declares the kinds of content sent for translation and the completion callbacks.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Google.Translator
{
	/// <summary>
	/// Decodes the replies of the translation service: objects become Hashtable, arrays ArrayList,
	/// every number a double, true/false bool, strings string and null null.
	/// </summary>
	public static class JSON
	{
		/// <summary>Decodes a JSON text; throws when it is not valid JSON.</summary>
		public static object JsonDecode(string json)
		{
			int index = 0;
			object value = ParseValue(json, ref index);
			SkipWhite(json, ref index);
			// Rejects trailing text; for example, "[1] x" fails here after the array has parsed.
			if (index != json.Length)
				throw new FormatException("JSON: unexpected text at " + index);
			return value;
		}

		static object ParseValue(string json, ref int index)
		{
			SkipWhite(json, ref index);
			if (index >= json.Length)
				throw new FormatException("JSON: unexpected end");
			char c = json[index];
			if (c == '{')
			{
				var table = new Hashtable();
				index++;
				SkipWhite(json, ref index);
				if (json[index] == '}') { index++; return table; }
				while (true)
				{
					SkipWhite(json, ref index);
					string key = ParseString(json, ref index);
					SkipWhite(json, ref index);
					Expect(json, ref index, ':');
					// A repeated key keeps its last value.
					table[key] = ParseValue(json, ref index);
					SkipWhite(json, ref index);
					if (json[index] == '}') { index++; return table; }
					Expect(json, ref index, ',');
				}
			}
			if (c == '[')
			{
				var list = new ArrayList();
				index++;
				SkipWhite(json, ref index);
				if (json[index] == ']') { index++; return list; }
				while (true)
				{
					list.Add(ParseValue(json, ref index));
					SkipWhite(json, ref index);
					if (json[index] == ']') { index++; return list; }
					Expect(json, ref index, ',');
				}
			}
			if (c == '"')
				return ParseString(json, ref index);
			foreach (string word in new[] { "true", "false", "null" })
			{
				// The text is compared ordinally at the index, so only lowercase true, false and
				// null count as literals.
				if (string.CompareOrdinal(json, index, word, 0, word.Length) == 0)
				{
					index += word.Length;
					return word == "null" ? null : (object)(word == "true");
				}
			}
			int start = index;
			// Collects the run of number characters and leaves validation to double.Parse; for
			// example, "-1.5e3" gives -1500, and every number, integral or not, comes back as a
			// double.
			while (index < json.Length && "+-0123456789.eE".IndexOf(json[index]) >= 0)
				index++;
			return double.Parse(json.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		static string ParseString(string json, ref int index)
		{
			Expect(json, ref index, '"');
			var sb = new StringBuilder();
			while (json[index] != '"')
			{
				char c = json[index++];
				if (c != '\\')
				{
					sb.Append(c);
					continue;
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
						sb.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						index += 4;
						break;
					default: sb.Append(c); break;
				}
			}
			// Steps past the closing quote.
			index++;
			return sb.ToString();
		}

		static void SkipWhite(string json, ref int index)
		{
			while (index < json.Length && char.IsWhiteSpace(json[index]))
				index++;
		}

		static void Expect(string json, ref int index, char c)
		{
			if (index >= json.Length || json[index] != c)
				throw new FormatException("JSON: '" + c + "' expected at " + index);
			index++;
		}
	}

	/// <summary>The kind of text sent to translate.</summary>
	public enum ContentType
	{
		Text,
		Html
	}

	public delegate void TranslationCompleteEventHandler(Translation translation);

	public delegate void DetectionCompleteEventHandler(Detection detection);
}
