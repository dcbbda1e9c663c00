// Stand-in for Microsoft PowerPoint's object model (text part): the Font, ColorFormat,
// ParagraphFormat, BulletFormat, ActionSettings, ActionSetting and Hyperlink of a TextRange, computed
// from the run and paragraph properties of the opened .pptx and what they inherit. Setters the
// library never calls are not supported.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Packaging;
	using Microsoft.Office.Core;
	using A = DocumentFormat.OpenXml.Drawing;

	internal class TextFont : Font
	{
		private readonly TextRange range;

		internal TextFont(TextRange range)
		{
			this.range = range;
		}

		/// <summary>Property sources of each run in the range.</summary>
		private List<List<OpenXmlElement>> Chains()
		{
			TextStyles styles = range.Frame.Styles();
			return range.Sources(range.Frame.Story()).Select(source => styles.CharacterChain(source.Key, source.Value)).ToList();
		}

		/// <summary>True or false when every run agrees, mixed otherwise.</summary>
		private MsoTriState State(Func<A.TextCharacterPropertiesType, bool?> pick)
		{
			List<bool> values = Chains().Select(chain => TextStyles.First(chain, pick) ?? false).Distinct().ToList();
			if (values.Count > 1)
				return MsoTriState.msoTriStateMixed;
			return values[0] ? MsoTriState.msoTrue : MsoTriState.msoFalse;
		}

		private int Baseline()
		{
			return TextStyles.First(Chains()[0], p => p.Baseline == null ? null : (int?)p.Baseline.Value) ?? 0;
		}

		public ColorFormat Color
		{
			get { return new TextColorFormat(range.Frame.Styles().Color(Chains()[0])); }
		}

		public MsoTriState Bold
		{
			// In PowerPoint the Font setters change the text; in this class every setter except
			// Name's throws NotSupportedException.
			get { return State(p => p.Bold == null ? null : (bool?)p.Bold.Value); }
			set { throw new NotSupportedException(); }
		}

		public MsoTriState Italic
		{
			get { return State(p => p.Italic == null ? null : (bool?)p.Italic.Value); }
			set { throw new NotSupportedException(); }
		}

		/// <summary>An outer shadow in the run's effect list.</summary>
		public MsoTriState Shadow
		{
			get
			{
				return State(p =>
				{
					A.EffectList effects = p.GetFirstChild<A.EffectList>();
					return effects == null ? null : (bool?)(effects.GetFirstChild<A.OuterShadow>() != null);
				});
			}
			set { throw new NotSupportedException(); }
		}

		public MsoTriState Underline
		{
			get { return State(p => p.Underline == null ? null : (bool?)(p.Underline.InnerText != "none")); }
			set { throw new NotSupportedException(); }
		}

		public MsoTriState Subscript
		{
			get { return State(p => p.Baseline == null ? null : (bool?)(p.Baseline.Value < 0)); }
			set { throw new NotSupportedException(); }
		}

		public MsoTriState Superscript
		{
			get { return State(p => p.Baseline == null ? null : (bool?)(p.Baseline.Value > 0)); }
			set { throw new NotSupportedException(); }
		}

		/// <summary>The baseline shift as a fraction of the font size (a:rPr baseline is in thousandths of a percent).</summary>
		public float BaselineOffset
		{
			get { return Baseline() / 100000f; }
			set { throw new NotSupportedException(); }
		}

		public float Size
		{
			get
			{
				int? hundredths = TextStyles.First(Chains()[0], p => p.FontSize == null ? null : (int?)p.FontSize.Value);
				return hundredths.HasValue ? hundredths.Value / 100f : 18f;
			}
			set { throw new NotSupportedException(); }
		}

		/// <summary>The latin typeface, theme references resolved; setting it writes a:latin into every run of the range.</summary>
		public String Name
		{
			get { return range.Frame.Styles().FontName(Chains()[0]); }
			set
			{
				foreach (KeyValuePair<A.Paragraph, OpenXmlElement> source in range.Sources(range.Frame.Story()))
				{
					OpenXmlElement properties;
					if (source.Value != null)
					{
						properties = source.Value.GetFirstChild<A.RunProperties>();
						if (properties == null)
							properties = source.Value.PrependChild(new A.RunProperties());
					}
					else if (source.Key != null)
					{
						properties = source.Key.GetFirstChild<A.EndParagraphRunProperties>();
						if (properties == null)
							properties = source.Key.AppendChild(new A.EndParagraphRunProperties());
					}
					else
						continue;

					A.LatinFont latin = properties.GetFirstChild<A.LatinFont>();
					if (latin == null)
					{
						latin = new A.LatinFont();
						// a:latin comes before a:ea, a:cs, a:sym, the links, a:rtl and a:extLst.
						OpenXmlElement after = properties.ChildElements.FirstOrDefault(e => e is A.EastAsianFont || e is A.ComplexScriptFont || e is A.SymbolFont || e is A.HyperlinkOnClick || e is A.HyperlinkOnMouseOver || e is A.RightToLeft || e is A.ExtensionList);
						if (after != null)
							properties.InsertBefore(latin, after);
						else
							properties.AppendChild(latin);
					}
					latin.Typeface = value;
				}
			}
		}
	}

	internal class TextColorFormat : ColorFormat
	{
		private readonly int rgb;

		internal TextColorFormat(int rgb)
		{
			this.rgb = rgb;
		}

		/// <summary>0x00BBGGRR.</summary>
		public int RGB
		{
			get { return rgb; }
			// PowerPoint recolours the text when RGB is set; this setter always throws instead.
			set { throw new NotSupportedException(); }
		}
	}

	internal class TextParagraphFormat : ParagraphFormat
	{
		private readonly TextRange range;

		internal TextParagraphFormat(TextRange range)
		{
			this.range = range;
		}

		public BulletFormat Bullet
		{
			get { return new TextBulletFormat(range); }
		}
	}

	/// <summary>The bullet of the range's first paragraph.</summary>
	internal class TextBulletFormat : BulletFormat
	{
		/// <summary>a:buAutoNum schemes in PpNumberedBulletStyle order (index = value).</summary>
		private static readonly String[] Schemes =
		{
			"alphaLcPeriod", "alphaUcPeriod", "arabicParenR", "arabicPeriod", "romanLcParenBoth", "romanLcParenR", "romanLcPeriod", "romanUcPeriod",
			"alphaLcParenBoth", "alphaLcParenR", "alphaUcParenBoth", "alphaUcParenR", "arabicParenBoth", "arabicPlain", "romanUcParenBoth", "romanUcParenR",
			"ea1ChsPlain", "ea1ChsPeriod", "circleNumDbPlain", "circleNumWdWhitePlain", "circleNumWdBlackPlain", "ea1ChtPlain", "ea1ChtPeriod",
			"arabic1Minus", "arabic2Minus", "hebrew2Minus", "ea1JpnKorPlain", "ea1JpnKorPeriod", "arabicDbPlain", "arabicDbPeriod",
			"thaiAlphaPeriod", "thaiAlphaParenR", "thaiAlphaParenBoth", "thaiNumPeriod", "thaiNumParenR", "thaiNumParenBoth",
			"hindiAlphaPeriod", "hindiNumPeriod", "ea1JpnChsDbPeriod", "hindiNumParenR", "hindiAlpha1Period",
		};

		private readonly TextRange range;

		internal TextBulletFormat(TextRange range)
		{
			this.range = range;
		}

		private OpenXmlElement Setting()
		{
			return TextStyles.Bullet(range.Frame.Styles().ParagraphChain(range.FirstParagraph(range.Frame.Story())));
		}

		/// <summary>The bullet character's code point (the nearest a:buChar, PowerPoint's • when none is set).</summary>
		public int Character
		{
			get
			{
				A.CharacterBullet bullet = range.Frame.Styles().ParagraphChain(range.FirstParagraph(range.Frame.Story()))
					.Select(p => p.GetFirstChild<A.CharacterBullet>()).FirstOrDefault(b => b != null && b.Char != null && b.Char.Value.Length > 0);
				return bullet == null ? 8226 : Char.ConvertToUtf32(bullet.Char.Value, 0);
			}
			// Character, Type and Style can be set in PowerPoint's BulletFormat; here each setter
			// throws.
			set { throw new NotSupportedException(); }
		}

		public PpBulletType Type
		{
			get
			{
				OpenXmlElement setting = Setting();
				if (setting is A.CharacterBullet)
					return PpBulletType.ppBulletUnnumbered;
				if (setting is A.AutoNumberedBullet)
					return PpBulletType.ppBulletNumbered;
				if (setting is A.PictureBullet)
					return PpBulletType.ppBulletPicture;
				return PpBulletType.ppBulletNone;
			}
			set { throw new NotSupportedException(); }
		}

		public PpNumberedBulletStyle Style
		{
			get
			{
				A.AutoNumberedBullet bullet = range.Frame.Styles().ParagraphChain(range.FirstParagraph(range.Frame.Story()))
					.Select(p => p.GetFirstChild<A.AutoNumberedBullet>()).FirstOrDefault(b => b != null);
				int index = bullet == null || bullet.Type == null ? -1 : Array.IndexOf(Schemes, bullet.Type.InnerText);
				return index < 0 ? PpNumberedBulletStyle.ppBulletStyleMixed : (PpNumberedBulletStyle)index;
			}
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// startAt plus the earlier paragraphs of the same level numbered with the same scheme, counted
		/// back to the first one that is not (deeper paragraphs and empty ones are passed over).
		/// </summary>
		public int Number
		{
			get
			{
				TextStory story = range.Frame.Story();
				TextStyles styles = range.Frame.Styles();
				A.Paragraph paragraph = range.FirstParagraph(story);
				A.AutoNumberedBullet bullet = TextStyles.Bullet(styles.ParagraphChain(paragraph)) as A.AutoNumberedBullet;
				if (bullet == null)
					return 0;
				String scheme = bullet.Type == null ? null : bullet.Type.InnerText;
				int level = TextStyles.LevelOf(paragraph);
				int number = bullet.StartAt == null ? 1 : bullet.StartAt.Value;

				for (int index = story.Paragraphs.IndexOf(paragraph) - 1; index >= 0; index--)
				{
					A.Paragraph other = story.Paragraphs[index];
					int otherLevel = TextStyles.LevelOf(other);
					if (otherLevel > level || !other.Descendants<A.Text>().Any(t => t.Text.Length > 0))
						continue;
					if (otherLevel < level)
						break;
					A.AutoNumberedBullet otherBullet = TextStyles.Bullet(styles.ParagraphChain(other)) as A.AutoNumberedBullet;
					if (otherBullet == null || (otherBullet.Type == null ? null : otherBullet.Type.InnerText) != scheme)
						break;
					number++;
				}
				return number;
			}
		}
	}

	internal class TextActionSettings : ActionSettings
	{
		private readonly TextRange range;

		internal TextActionSettings(TextRange range)
		{
			this.range = range;
		}

		public ActionSetting this[PpMouseActivation Index]
		{
			get { return new TextActionSetting(range, Index); }
		}

		public int Count
		{
			get { return 2; }
		}

		public IEnumerator GetEnumerator()
		{
			yield return this[PpMouseActivation.ppMouseClick];
			yield return this[PpMouseActivation.ppMouseOver];
		}
	}

	/// <summary>
	/// The a:hlinkClick (or a:hlinkMouseOver) of the range's first run: ppaction://hlinkshowjump gives
	/// the slide-show jumps, ppaction://hlinksldjump a hyperlink with an empty Address whose SubAddress is "id,index,title" of
	/// the target slide, a plain link a hyperlink to the relationship's external target.
	/// </summary>
	internal class TextActionSetting : ActionSetting
	{
		private PpActionType action = PpActionType.ppActionNone;
		private String address = String.Empty;
		private String subAddress = String.Empty;

		internal TextActionSetting(TextRange range, PpMouseActivation activation)
		{
			// The link is read once, here, so this object keeps the action and addresses from when
			// it was made instead of following later changes as PowerPoint's objects do.
			TextStory story = range.Frame.Story();
			OpenXmlElement run = range.Sources(story)[0].Value;
			A.RunProperties properties = run == null ? null : run.GetFirstChild<A.RunProperties>();
			A.HyperlinkType link = properties == null ? null : activation == PpMouseActivation.ppMouseClick ? (A.HyperlinkType)properties.GetFirstChild<A.HyperlinkOnClick>() : properties.GetFirstChild<A.HyperlinkOnMouseOver>();
			if (link != null)
				Read(link, range.Frame.Shape);
		}

		private void Read(A.HyperlinkType link, Shape shape)
		{
			String kind = link.Action == null ? String.Empty : link.Action.Value;
			String id = link.Id == null ? String.Empty : link.Id.Value;
			OpenXmlPart part = TextStyles.PartOf(shape.Element);

			if (kind.StartsWith("ppaction://hlinkshowjump", StringComparison.OrdinalIgnoreCase))
			{
				String jump = kind.Substring(kind.IndexOf("jump=", StringComparison.OrdinalIgnoreCase) + 5).ToLowerInvariant();
				switch (jump)
				{
					case "nextslide": action = PpActionType.ppActionNextSlide; break;
					case "previousslide": action = PpActionType.ppActionPreviousSlide; break;
					case "firstslide": action = PpActionType.ppActionFirstSlide; break;
					case "lastslide": action = PpActionType.ppActionLastSlide; break;
					case "lastslideviewed": action = PpActionType.ppActionLastSlideViewed; break;
					case "endshow": action = PpActionType.ppActionEndShow; break;
				}
			}
			else if (kind.StartsWith("ppaction://hlinksldjump", StringComparison.OrdinalIgnoreCase))
			{
				action = PpActionType.ppActionHyperlink;
				OpenXmlPart target = null;
				try { target = part.GetPartById(id); }
				catch (ArgumentOutOfRangeException) { }
				Presentation presentation = shape.OwnerSlide == null ? null : shape.OwnerSlide.OwnerPresentation;
				if (target != null && presentation != null)
					foreach (Slide slide in presentation.Slides)
						if (slide.Part == target)
							subAddress = String.Format("{0},{1},{2}", slide.SlideID, slide.SlideIndex, TextStyles.SlideTitle(slide.Part));
			}
			else if (kind.Length == 0 || kind.StartsWith("ppaction://hlink", StringComparison.OrdinalIgnoreCase))
			{
				ReferenceRelationship relationship = part == null ? null : part.HyperlinkRelationships.Cast<ReferenceRelationship>().Concat(part.ExternalRelationships).FirstOrDefault(r => r.Id == id);
				if (relationship != null)
				{
					action = PpActionType.ppActionHyperlink;
					address = relationship.Uri.OriginalString;
				}
			}
			else if (kind.StartsWith("ppaction://macro", StringComparison.OrdinalIgnoreCase))
				action = PpActionType.ppActionRunMacro;
			else if (kind.StartsWith("ppaction://program", StringComparison.OrdinalIgnoreCase))
				action = PpActionType.ppActionRunProgram;
			else if (kind.StartsWith("ppaction://customshow", StringComparison.OrdinalIgnoreCase))
				action = PpActionType.ppActionNamedSlideShow;
			else if (kind.StartsWith("ppaction://ole", StringComparison.OrdinalIgnoreCase))
				action = PpActionType.ppActionOLEVerb;
			else if (kind.StartsWith("ppaction://media", StringComparison.OrdinalIgnoreCase))
				action = PpActionType.ppActionPlay;
		}

		public PpActionType Action
		{
			get { return action; }
			// PowerPoint lets Action be set to change the link; this setter throws, as do Address
			// and SubAddress on TextHyperlink.
			set { throw new NotSupportedException(); }
		}

		public Hyperlink Hyperlink
		{
			get { return new TextHyperlink(address, subAddress); }
		}
	}

	internal class TextHyperlink : Hyperlink
	{
		private readonly String address;
		private readonly String subAddress;

		internal TextHyperlink(String address, String subAddress)
		{
			this.address = address;
			this.subAddress = subAddress;
		}

		public String Address
		{
			get { return address; }
			set { throw new NotSupportedException(); }
		}

		public String SubAddress
		{
			get { return subAddress; }
			set { throw new NotSupportedException(); }
		}
	}
}
