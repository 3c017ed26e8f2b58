using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Conversions between plain text and rich text (RTF).</summary>
	public static class Converter
	{
		private static bool IsRtf(string text)
		{
			return text != null && text.TrimStart().StartsWith(@"{\rtf");
		}

		/// <summary>The text as RTF; text that already is RTF is returned as it is.</summary>
		public static string ConvertToRtfIfNot(this string text)
		{
			if (IsRtf(text))
				return text;
			using (RichTextBox rtb = new RichTextBox())
			{
				rtb.Text = text ?? "";
				return rtb.Rtf;
			}
		}

		/// <summary>Plain text as RTF.</summary>
		public static string ConvertTextToRtf(string text)
		{
			using (RichTextBox rtb = new RichTextBox())
			{
				rtb.Text = text ?? "";
				return rtb.Rtf;
			}
		}

		/// <summary>Plain text as RTF, its characters taken literally (no markup read from it).</summary>
		public static string ConvertTextToRtfNoMarkup(string text)
		{
			return ConvertTextToRtf(text);
		}

		/// <summary>Plain text as RTF in this font and colour.</summary>
		public static string ConvertTextToRtf(string text, System.Drawing.Font font, System.Drawing.Color farbe)
		{
			using (RichTextBox rtb = new RichTextBox())
			{
				rtb.Text = text ?? "";
				rtb.SelectAll();
				rtb.SelectionFont = font;
				rtb.SelectionColor = farbe;
				return rtb.Rtf;
			}
		}

		/// <summary>The plain text of a text that may be RTF (as ConvertRtfToText).</summary>
		public static string ConvertToTextIfNot(this string text)
		{
			return ConvertRtfToText(text);
		}

		/// <summary>Whether the text is rich text (RTF).</summary>
		public static bool IsRichText(string text)
		{
			return IsRtf(text);
		}

		/// <summary>The second (rich) text appended to the first, as RTF.</summary>
		public static string ConcatRtf(string rtf1, string rtf2)
		{
			using (RichTextBox rtb = new RichTextBox())
			{
				rtb.Rtf = ConvertToRtfIfNot(rtf1);
				rtb.Select(rtb.TextLength, 0);
				rtb.SelectedRtf = ConvertToRtfIfNot(rtf2);
				return rtb.Rtf;
			}
		}

		/// <summary>The plain text of an RTF text; other text is returned as it is.</summary>
		public static string ConvertRtfToText(string rtf)
		{
			if (!IsRtf(rtf))
				return rtf;
			using (RichTextBox rtb = new RichTextBox())
			{
				rtb.Rtf = rtf;
				return rtb.Text;
			}
		}

		/// <summary>A one-line preview of a (rich) text for lists.</summary>
		public static string VorschauText(string text)
		{
			if (text == null)
				return "";
			if (IsRtf(text))
				using (RichTextBox rtb = new RichTextBox())
				{
					rtb.Rtf = text;
					text = rtb.Text;
				}
			return text.Replace("\r", " ").Replace("\n", " ").Trim();
		}
	}
}
