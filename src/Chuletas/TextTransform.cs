/*
 * Rewrites text in two ways: TextReplace splices regex match results into a string, and TextCase
 * changes letter case in plain text or in every text node of an HTML document. The string Replace
 * overloads copy the source into a StringBuilder and share one splicing loop, while the HTML path
 * decodes each text node, changes its case and encodes it again.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Html;
using HtmlAgilityPack;

namespace Chuletas
{
	static class TextReplace
	{
		public static string Replace(string source, IEnumerable<Match> matches, string replacement)
		{
			var sb = new StringBuilder(source, source.Length + 1024);
			return Replace(sb, matches, replacement).ToString();
		}

		public static string Replace(string source, List<Match> matches, string replacement)
		{
			var sb = new StringBuilder(source, source.Length + matches.Count * replacement.Length);
			return Replace(sb, matches, replacement).ToString();
		}

		/// <summary>
		/// Matches must come from the same original text, in ascending Index order and not
		/// overlapping, because offset tracks how far earlier replacements moved later positions.
		/// Example: source "a1b22", matches "1" at 1 and "22" at 3, replacement "[$0]": "[1]" adds
		/// 2, so "22" is removed at 3+2=5, giving "a[1]b[22]".
		/// </summary>
		public static StringBuilder Replace(StringBuilder source, IEnumerable<Match> matches, string replacement)
		{
			int offset = 0;
			foreach (Match match in matches)
			{
				string repl = match.Result(replacement);

				source = source.Remove(match.Index + offset, match.Length);
				source = source.Insert(match.Index + offset, repl);
				offset += repl.Length - match.Length;
			}

			return source;
		}
	}

	
	static class TextCase
	{
		public static string DoHtmlTransformation(string html, CaseTransformation transformation)
		{
			return HtmlHelpers.ProcessStringHtml(html,
			    delegate(HtmlDocument document)
			    {
			        DoHtmlTransformation(document, transformation);
			    }
			);
		}

		public static void DoHtmlTransformation(HtmlDocument document, CaseTransformation transformation)
		{
			HtmlNodeCollection nodes = document.DocumentNode.SelectNodes("//text()");
			if (nodes != null)
			{
				// Entities are decoded before the case change and the text encoded again after it,
				// so "&amp;" stays an entity and does not become "&AMP;".
				foreach (HtmlTextNode node in nodes)
					node.InnerHtml = HtmlDocument.HtmlEncode(TextCase.DoTransformation(HtmlEntity.DeEntitize(node.Text), transformation));
			}
		}

		public static string DoTransformation(string text, CaseTransformation transformation)
		{
			switch (transformation)
			{
				case CaseTransformation.AllUpper:
					return text.ToUpper();
				case CaseTransformation.AllLower:
					return text.ToLower();
				case CaseTransformation.AlternateUpperLower:
					{
						char[] chars = text.ToCharArray();
						for (int i = 0; i < chars.Length; i++)
						{
							char c = chars[i];
							// Swaps each character's case, so "aB1" becomes "Ab1"; characters
							// without case come out unchanged.
							chars[i] = char.ToUpper(c) == c ? char.ToLower(c) : char.ToUpper(c);
						}
						return new string(chars);
					}
				default:
					return text;
			}
		}
	}
}
