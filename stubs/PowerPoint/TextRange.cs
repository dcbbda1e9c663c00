// Stand-in for Microsoft PowerPoint's object model (text part): TextRange, a stretch of a shape's
// text read from the opened .pptx. Units follow PowerPoint: a paragraph ends with its '\r', a line
// is a paragraph piece closed by a line break (there is no layout engine, so no wrapping), a word is
// its characters with the blanks after them, a run is the text of one a:r. Bounds are a plain
// estimate from the shape box, the insets, the indents and the font size of each character.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using A = DocumentFormat.OpenXml.Drawing;

	public class TextRange : IEnumerable
	{
		private const float CharacterWidth = 0.5f;
		private const float LineSpacing = 1.2f;
		private const double EmuPerPoint = 12700.0;

		internal readonly TextFrame Frame;
		internal readonly int Start;
		internal readonly int Length;
		private readonly TextUnit unit;

		internal TextRange(TextFrame frame, int start, int length, TextUnit unit)
		{
			Frame = frame;
			Start = start;
			Length = length;
			this.unit = unit;
		}

		public String Text
		{
			get
			{
				TextStory story = Frame.Story();
				int start = Math.Min(Start, story.Length);
				return story.Text.ToString(start, Math.Min(Length, story.Length - start));
			}
		}

		/// <summary>Number of units (paragraphs, runs...) the range was taken as.</summary>
		public int Count
		{
			get { return Frame.Story().Split(unit, Start, Length).Count; }
		}

		public TextRange Paragraphs(int Start = -1, int Length = -1) { return Units(TextUnit.Paragraphs, Start, Length); }
		public TextRange Lines(int Start = -1, int Length = -1) { return Units(TextUnit.Lines, Start, Length); }
		public TextRange Words(int Start = -1, int Length = -1) { return Units(TextUnit.Words, Start, Length); }
		public TextRange Runs(int Start = -1, int Length = -1) { return Units(TextUnit.Runs, Start, Length); }
		public TextRange Characters(int Start = -1, int Length = -1) { return Units(TextUnit.Characters, Start, Length); }

		/// <summary>
		/// Both arguments omitted: the whole range, counted in the given unit. Start only: one unit.
		/// Start past the last unit: an empty range at the end.
		/// </summary>
		private TextRange Units(TextUnit kind, int start, int length)
		{
			if (start == -1 && length == -1)
				return new TextRange(Frame, Start, Length, kind);
			if (start == -1)
				start = 1;
			if (length == -1)
				length = 1;
			if (start < 1 || length < 0)
				throw new ArgumentException("The specified value is out of range.");

			List<KeyValuePair<int, int>> units = Frame.Story().Split(kind, Start, Length);
			if (start > units.Count)
				return new TextRange(Frame, Start + Length, 0, kind);
			KeyValuePair<int, int> first = units[start - 1];
			if (length == 0)
				return new TextRange(Frame, first.Key, 0, kind);
			KeyValuePair<int, int> last = units[Math.Min(start - 1 + length, units.Count) - 1];
			return new TextRange(Frame, first.Key, last.Key + last.Value - first.Key, kind);
		}

		public IEnumerator GetEnumerator()
		{
			foreach (KeyValuePair<int, int> item in Frame.Story().Split(unit, Start, Length))
				yield return new TextRange(Frame, item.Key, item.Value, unit);
		}

		public Font Font
		{
			get { return new TextFont(this); }
		}

		public ParagraphFormat ParagraphFormat
		{
			get { return new TextParagraphFormat(this); }
		}

		public ActionSettings ActionSettings
		{
			get { return new TextActionSettings(this); }
		}

		public int IndentLevel
		{
			get { return TextStyles.LevelOf(FirstParagraph(Frame.Story())) + 1; }
		}

		public void Delete()
		{
			Frame.Story().Delete(Start, Length);
		}

		internal A.Paragraph FirstParagraph(TextStory story)
		{
			return story.Paragraphs.Count == 0 ? null : story.Paragraphs[story.ParagraphAt(Start)];
		}

		/// <summary>The distinct (paragraph, run) pairs that format the range; an empty range gives the one at its start.</summary>
		internal List<KeyValuePair<A.Paragraph, OpenXmlElement>> Sources(TextStory story)
		{
			List<KeyValuePair<A.Paragraph, OpenXmlElement>> sources = new List<KeyValuePair<A.Paragraph, OpenXmlElement>>();
			int end = Math.Min(Start + Length, story.Length);
			for (int i = Start; i < end; i++)
			{
				KeyValuePair<A.Paragraph, OpenXmlElement> source = new KeyValuePair<A.Paragraph, OpenXmlElement>(story.Paragraphs[story.ParagraphOf[i]], story.RunOf[i]);
				if (!sources.Contains(source))
					sources.Add(source);
			}
			if (sources.Count == 0)
				sources.Add(new KeyValuePair<A.Paragraph, OpenXmlElement>(FirstParagraph(story), Start < story.Length ? story.RunOf[Start] : null));
			return sources;
		}

		public float BoundLeft { get { return Bounds()[0]; } }
		public float BoundTop { get { return Bounds()[1]; } }
		public float BoundWidth { get { return Bounds()[2]; } }
		public float BoundHeight { get { return Bounds()[3]; } }

		/// <summary>Left, top, width, height in points of the characters of the range.</summary>
		private float[] Bounds()
		{
			TextStory story = Frame.Story();
			float[][] boxes = Layout(story, Frame.Styles());
			int end = Math.Min(Start + Length, story.Length);
			if (end <= Start)
			{
				float[] at = Start < story.Length ? boxes[Start] : new float[] { Frame.Shape.Left, Frame.Shape.Top, 0, 0 };
				return new float[] { at[0], at[1], 0, 0 };
			}
			float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
			for (int i = Start; i < end; i++)
			{
				left = Math.Min(left, boxes[i][0]);
				top = Math.Min(top, boxes[i][1]);
				right = Math.Max(right, boxes[i][0] + boxes[i][2]);
				bottom = Math.Max(bottom, boxes[i][1] + boxes[i][3]);
			}
			return new float[] { left, top, right - left, bottom - top };
		}

		/// <summary>A box per character: half the font size wide, lines 1.2 font sizes high, placed by indent, alignment and anchor.</summary>
		private float[][] Layout(TextStory story, TextStyles styles)
		{
			float[][] boxes = new float[story.Length][];
			Dictionary<OpenXmlElement, float> sizes = new Dictionary<OpenXmlElement, float>();
			float[] widths = new float[story.Length];
			float[] heights = new float[story.Length];
			for (int i = 0; i < story.Length; i++)
			{
				A.Paragraph paragraph = story.Paragraphs[story.ParagraphOf[i]];
				OpenXmlElement key = story.RunOf[i] ?? paragraph;
				float size;
				if (!sizes.TryGetValue(key, out size))
				{
					int? hundredths = TextStyles.First(styles.CharacterChain(paragraph, story.RunOf[i]), p => p.FontSize == null ? null : (int?)p.FontSize.Value);
					size = hundredths.HasValue ? hundredths.Value / 100f : 18f;
					sizes[key] = size;
				}
				char c = story.Text[i];
				widths[i] = c == '\r' || c == '\v' ? 0 : size * CharacterWidth;
				heights[i] = size * LineSpacing;
			}

			Shape shape = Frame.Shape;
			float insetLeft = styles.Inset(body => body.LeftInset, 91440);
			float insetTop = styles.Inset(body => body.TopInset, 45720);
			float areaWidth = shape.Width - insetLeft - styles.Inset(body => body.RightInset, 91440);
			float areaHeight = shape.Height - insetTop - styles.Inset(body => body.BottomInset, 45720);

			float y = 0;
			foreach (KeyValuePair<int, int> line in story.Split(TextUnit.Lines, 0, story.Length))
			{
				A.Paragraph paragraph = story.Paragraphs[story.ParagraphOf[line.Key]];
				List<A.TextParagraphPropertiesType> chain = styles.ParagraphChain(paragraph);
				Int32Value margin = chain.Select(p => p.LeftMargin).FirstOrDefault(v => v != null);
				Int32Value indent = chain.Select(p => p.Indent).FirstOrDefault(v => v != null);
				EnumValue<A.TextAlignmentTypeValues> alignment = chain.Select(p => p.Alignment).FirstOrDefault(v => v != null);
				bool firstLine = line.Key == 0 || story.Text[line.Key - 1] == '\r';
				bool bulleted = TextStyles.Bullet(chain) is A.CharacterBullet || TextStyles.Bullet(chain) is A.AutoNumberedBullet || TextStyles.Bullet(chain) is A.PictureBullet;

				float x = (float)((margin == null ? 0 : margin.Value) / EmuPerPoint);
				if (firstLine && !bulleted && indent != null)
					x += (float)(indent.Value / EmuPerPoint);
				float lineWidth = 0, lineHeight = 0;
				for (int i = line.Key; i < line.Key + line.Value; i++)
				{
					lineWidth += widths[i];
					lineHeight = Math.Max(lineHeight, heights[i]);
				}
				String align = alignment == null ? "l" : alignment.InnerText;
				if (align == "ctr")
					x += (areaWidth - x - lineWidth) / 2;
				else if (align == "r")
					x = areaWidth - lineWidth;

				for (int i = line.Key; i < line.Key + line.Value; i++)
				{
					boxes[i] = new float[] { x, y, widths[i], lineHeight };
					x += widths[i];
				}
				y += lineHeight;
			}

			String anchor = styles.BodyChain().Select(body => body.Anchor).Where(v => v != null).Select(v => v.InnerText).FirstOrDefault();
			float shift = anchor == "ctr" ? (areaHeight - y) / 2 : anchor == "b" ? areaHeight - y : 0;
			foreach (float[] box in boxes)
			{
				box[0] += shape.Left + insetLeft;
				box[1] += shape.Top + insetTop + shift;
			}
			return boxes;
		}
	}
}
