// Stand-in for Microsoft PowerPoint's object model (text part): the character model behind
// TextRange. The text of a p:txBody is laid out the way PowerPoint's TextRange shows it: paragraphs
// end with '\r' (the last one has no mark), a line break (a:br) reads as '\v', and every character
// knows the a:p and the a:r/a:fld it comes from.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using DocumentFormat.OpenXml;
	using A = DocumentFormat.OpenXml.Drawing;

	internal enum TextUnit
	{
		Whole,
		Paragraphs,
		Lines,
		Words,
		Runs,
		Characters,
	}

	internal sealed class TextStory
	{
		internal readonly List<A.Paragraph> Paragraphs = new List<A.Paragraph>();
		internal readonly StringBuilder Text = new StringBuilder();
		/// <summary>Index into Paragraphs for each character.</summary>
		internal readonly List<int> ParagraphOf = new List<int>();
		/// <summary>The a:r or a:fld that formats each character; null for a mark of an empty paragraph.</summary>
		internal readonly List<OpenXmlElement> RunOf = new List<OpenXmlElement>();
		/// <summary>The element each character is stored in: a:r, a:fld, a:br, or the a:p for its paragraph mark.</summary>
		internal readonly List<OpenXmlElement> PieceOf = new List<OpenXmlElement>();
		internal readonly List<int> OffsetInPiece = new List<int>();

		internal int Length { get { return Text.Length; } }

		internal static TextStory Build(OpenXmlElement txBody)
		{
			TextStory story = new TextStory();
			if (txBody == null)
				return story;

			story.Paragraphs.AddRange(txBody.Elements<A.Paragraph>());
			for (int p = 0; p < story.Paragraphs.Count; p++)
			{
				OpenXmlElement lastRun = null;
				foreach (OpenXmlElement child in story.Paragraphs[p].ChildElements)
				{
					if (child is A.Run || child is A.Field)
					{
						A.Text t = child.GetFirstChild<A.Text>();
						String text = t == null ? String.Empty : t.Text;
						for (int i = 0; i < text.Length; i++)
							story.Add(text[i], p, child, child, i);
						lastRun = child;
					}
					else if (child is A.Break)
						story.Add('\v', p, lastRun, child, 0);
				}
				if (p < story.Paragraphs.Count - 1)
					story.Add('\r', p, lastRun, story.Paragraphs[p], 0);
			}
			return story;
		}

		private void Add(char c, int paragraph, OpenXmlElement run, OpenXmlElement piece, int offset)
		{
			Text.Append(c);
			ParagraphOf.Add(paragraph);
			RunOf.Add(run);
			PieceOf.Add(piece);
			OffsetInPiece.Add(offset);
		}

		private static bool IsBlank(char c)
		{
			return c == ' ' || c == '\t' || c == '\u00a0';
		}

		/// <summary>True when a new unit of the given kind starts at index (inside a range starting at start).</summary>
		private bool StartsUnit(TextUnit unit, int index, int start)
		{
			if (index == start)
				return true;
			char previous = Text[index - 1];
			switch (unit)
			{
				case TextUnit.Paragraphs:
					return ParagraphOf[index] != ParagraphOf[index - 1];
				case TextUnit.Lines:
					return previous == '\r' || previous == '\v';
				case TextUnit.Words:
					// A word is its characters plus the blanks after them; line and paragraph marks close it.
					return previous == '\r' || previous == '\v' || (IsBlank(previous) && !IsBlank(Text[index]) && Text[index] != '\r' && Text[index] != '\v');
				case TextUnit.Runs:
					return RunOf[index] != RunOf[index - 1] || ParagraphOf[index] != ParagraphOf[index - 1];
				case TextUnit.Characters:
					return true;
				default:
					return false;
			}
		}

		/// <summary>Splits [start, start + length) into units as (start, length) pairs.</summary>
		internal List<KeyValuePair<int, int>> Split(TextUnit unit, int start, int length)
		{
			List<KeyValuePair<int, int>> units = new List<KeyValuePair<int, int>>();
			int end = Math.Min(start + length, Length);
			if (unit == TextUnit.Whole)
			{
				units.Add(new KeyValuePair<int, int>(start, Math.Max(0, end - start)));
				return units;
			}
			int unitStart = start;
			for (int i = start; i < end; i++)
			{
				if (i > start && StartsUnit(unit, i, start))
				{
					units.Add(new KeyValuePair<int, int>(unitStart, i - unitStart));
					unitStart = i;
				}
			}
			if (end > unitStart)
				units.Add(new KeyValuePair<int, int>(unitStart, end - unitStart));
			return units;
		}

		/// <summary>Paragraph index shown at a position (the last paragraph for the end of the text).</summary>
		internal int ParagraphAt(int index)
		{
			if (index < Length)
				return ParagraphOf[index];
			return Math.Max(0, Paragraphs.Count - 1);
		}

		/// <summary>
		/// Removes [start, start + length) from the XML: text is cut out of its runs, emptied runs and
		/// covered breaks go, and a covered paragraph mark joins the next paragraph to its own.
		/// </summary>
		internal void Delete(int start, int length)
		{
			int end = Math.Min(start + length, Length);
			if (end <= start)
				return;

			// Cut text pieces from the end so earlier offsets stay valid.
			for (int i = end - 1; i >= start;)
			{
				OpenXmlElement piece = PieceOf[i];
				int last = i;
				while (i - 1 >= start && PieceOf[i - 1] == piece)
					i--;
				int first = i;
				i--;

				if (piece is A.Run || piece is A.Field)
				{
					A.Text t = piece.GetFirstChild<A.Text>();
					String text = t.Text;
					int from = OffsetInPiece[first];
					t.Text = text.Remove(from, OffsetInPiece[last] - from + 1);
					if (t.Text.Length == 0)
						piece.Remove();
				}
				else if (piece is A.Break)
					piece.Remove();
				else if (piece is A.Paragraph)
				{
					// Paragraph mark: the next paragraph's content moves into this one.
					A.Paragraph paragraph = (A.Paragraph)piece;
					A.Paragraph next = Paragraphs[ParagraphOf[first] + 1];
					OpenXmlElement endMark = paragraph.GetFirstChild<A.EndParagraphRunProperties>();
					foreach (OpenXmlElement child in next.ChildElements.ToList())
					{
						if (child is A.Run || child is A.Field || child is A.Break)
						{
							child.Remove();
							if (endMark != null)
								paragraph.InsertBefore(child, endMark);
							else
								paragraph.AppendChild(child);
						}
					}
					next.Remove();
				}
			}
		}
	}
}
