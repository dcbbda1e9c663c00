// Stand-in for Microsoft PowerPoint's object model (text part): how a shape's text inherits its
// formatting. A paragraph's properties come from its a:pPr, then the shape's list style, then (for a
// placeholder) the matching layout and master placeholders and the master's text styles, then the
// presentation's default text style; theme colours and theme fonts are looked up in the master's theme.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Packaging;
	using A = DocumentFormat.OpenXml.Drawing;
	using P = DocumentFormat.OpenXml.Presentation;

	internal sealed class TextStyles
	{
		private const double EmuPerPoint = 12700.0;

		internal readonly OpenXmlElement ShapeElement;
		internal readonly OpenXmlElement TxBody;
		internal readonly OpenXmlPart Part;
		/// <summary>The placeholder kind ("title", "body", "dt"...) or null when the shape is no placeholder.</summary>
		internal readonly String PlaceholderKind;

		private readonly List<OpenXmlElement> inheritedShapes = new List<OpenXmlElement>();
		private readonly OpenXmlElement masterStyle;
		private readonly OpenXmlElement defaultStyle;
		private readonly A.FontReference fontReference;
		private readonly A.Theme theme;
		private readonly P.ColorMap colorMap;

		internal TextStyles(OpenXmlElement shapeElement)
		{
			ShapeElement = shapeElement;
			TxBody = shapeElement == null ? null : shapeElement.ChildElements.FirstOrDefault(e => e.LocalName == "txBody");
			Part = PartOf(shapeElement);

			P.PlaceholderShape placeholder = shapeElement == null ? null : shapeElement.Descendants<P.PlaceholderShape>().FirstOrDefault();
			if (placeholder != null)
				PlaceholderKind = placeholder.Type != null ? placeholder.Type.InnerText : "obj";

			OpenXmlPartRootElement layout = null;
			OpenXmlPartRootElement master = null;
			ThemePart themePart = null;
			if (Part is SlidePart)
			{
				SlideLayoutPart layoutPart = ((SlidePart)Part).SlideLayoutPart;
				SlideMasterPart masterPart = layoutPart == null ? null : layoutPart.SlideMasterPart;
				layout = layoutPart == null ? null : layoutPart.SlideLayout;
				master = masterPart == null ? null : masterPart.SlideMaster;
				themePart = masterPart == null ? null : masterPart.ThemePart;
			}
			else if (Part is NotesSlidePart)
			{
				NotesMasterPart notesMasterPart = ((NotesSlidePart)Part).NotesMasterPart;
				master = notesMasterPart == null ? null : notesMasterPart.NotesMaster;
				themePart = notesMasterPart == null ? null : notesMasterPart.ThemePart;
			}
			theme = themePart == null ? null : themePart.Theme;
			colorMap = master == null ? null : master.GetFirstChild<P.ColorMap>();

			if (placeholder != null)
			{
				OpenXmlElement layoutShape = FindPlaceholder(layout, placeholder, true);
				if (layoutShape != null)
					inheritedShapes.Add(layoutShape);
				OpenXmlElement masterShape = FindPlaceholder(master, placeholder, false);
				if (masterShape != null)
					inheritedShapes.Add(masterShape);

				if (master is P.SlideMaster)
				{
					P.TextStyles styles = ((P.SlideMaster)master).TextStyles;
					if (styles != null)
					{
						String kind = NormalKind(PlaceholderKind);
						masterStyle = kind == "title" ? (OpenXmlElement)styles.TitleStyle : kind == "body" ? (OpenXmlElement)styles.BodyStyle : styles.OtherStyle;
					}
				}
				else if (master is P.NotesMaster)
					masterStyle = ((P.NotesMaster)master).NotesStyle;
			}
			else if (shapeElement != null)
			{
				P.ShapeStyle shapeStyle = shapeElement.GetFirstChild<P.ShapeStyle>();
				fontReference = shapeStyle == null ? null : shapeStyle.FontReference;
			}

			PresentationDocument document = Part == null ? null : Part.OpenXmlPackage as PresentationDocument;
			if (document != null && document.PresentationPart != null && document.PresentationPart.Presentation != null)
				defaultStyle = document.PresentationPart.Presentation.DefaultTextStyle;
		}

		internal static OpenXmlPart PartOf(OpenXmlElement element)
		{
			OpenXmlElement root = element;
			while (root != null && root.Parent != null)
				root = root.Parent;
			if (root is P.Slide)
				return ((P.Slide)root).SlidePart;
			if (root is P.NotesSlide)
				return ((P.NotesSlide)root).NotesSlidePart;
			if (root is P.SlideLayout)
				return ((P.SlideLayout)root).SlideLayoutPart;
			if (root is P.SlideMaster)
				return ((P.SlideMaster)root).SlideMasterPart;
			if (root is P.NotesMaster)
				return ((P.NotesMaster)root).NotesMasterPart;
			return null;
		}

		private static String NormalKind(String kind)
		{
			if (kind == "title" || kind == "ctrTitle")
				return "title";
			if (kind == "body" || kind == "obj" || kind == "subTitle")
				return "body";
			return kind;
		}

		/// <summary>The placeholder a layout (by idx, then kind) or a master (by kind) holds for this one.</summary>
		private static OpenXmlElement FindPlaceholder(OpenXmlPartRootElement root, P.PlaceholderShape placeholder, bool byIndex)
		{
			if (root == null)
				return null;
			String kind = NormalKind(placeholder.Type != null ? placeholder.Type.InnerText : "obj");
			OpenXmlElement byKind = null;
			foreach (P.Shape shape in root.Descendants<P.Shape>())
			{
				P.PlaceholderShape other = shape.Descendants<P.PlaceholderShape>().FirstOrDefault();
				if (other == null)
					continue;
				if (byIndex && placeholder.Index != null && other.Index != null && other.Index.Value == placeholder.Index.Value)
					return shape;
				if (byKind == null && NormalKind(other.Type != null ? other.Type.InnerText : "obj") == kind)
					byKind = shape;
			}
			return byKind;
		}

		private static A.TextParagraphPropertiesType Level(OpenXmlElement container, int level)
		{
			if (container == null)
				return null;
			String name = "lvl" + (level + 1) + "pPr";
			return container.ChildElements.FirstOrDefault(e => e.LocalName == name) as A.TextParagraphPropertiesType;
		}

		private static OpenXmlElement ListStyle(OpenXmlElement shape)
		{
			OpenXmlElement txBody = shape.ChildElements.FirstOrDefault(e => e.LocalName == "txBody");
			return txBody == null ? null : txBody.GetFirstChild<A.ListStyle>();
		}

		internal static int LevelOf(A.Paragraph paragraph)
		{
			A.ParagraphProperties properties = paragraph == null ? null : paragraph.GetFirstChild<A.ParagraphProperties>();
			return properties != null && properties.Level != null ? properties.Level.Value : 0;
		}

		/// <summary>Paragraph property sources, nearest first.</summary>
		internal List<A.TextParagraphPropertiesType> ParagraphChain(A.Paragraph paragraph)
		{
			List<A.TextParagraphPropertiesType> chain = new List<A.TextParagraphPropertiesType>();
			int level = LevelOf(paragraph);
			if (paragraph != null && paragraph.GetFirstChild<A.ParagraphProperties>() != null)
				chain.Add(paragraph.GetFirstChild<A.ParagraphProperties>());
			if (ShapeElement != null)
				chain.Add(Level(ListStyle(ShapeElement), level));
			foreach (OpenXmlElement shape in inheritedShapes)
				chain.Add(Level(ListStyle(shape), level));
			chain.Add(Level(masterStyle, level));
			chain.Add(Level(defaultStyle, level));
			chain.RemoveAll(item => item == null);
			return chain;
		}

		/// <summary>The nearest bullet setting (a:buNone, a:buChar, a:buAutoNum or a:buBlip), or null.</summary>
		internal static OpenXmlElement Bullet(IEnumerable<A.TextParagraphPropertiesType> chain)
		{
			foreach (A.TextParagraphPropertiesType source in chain)
			{
				OpenXmlElement bullet = source.ChildElements.FirstOrDefault(e => e is A.NoBullet || e is A.CharacterBullet || e is A.AutoNumberedBullet || e is A.PictureBullet);
				if (bullet != null)
					return bullet;
			}
			return null;
		}

		/// <summary>Character property sources for a run (its a:rPr or the a:endParaRPr), nearest first.</summary>
		internal List<OpenXmlElement> CharacterChain(A.Paragraph paragraph, OpenXmlElement run)
		{
			List<OpenXmlElement> chain = new List<OpenXmlElement>();
			OpenXmlElement properties = run != null ? run.GetFirstChild<A.RunProperties>() : paragraph == null ? null : (OpenXmlElement)paragraph.GetFirstChild<A.EndParagraphRunProperties>();
			if (properties != null)
				chain.Add(properties);
			List<A.TextParagraphPropertiesType> paragraphs = ParagraphChain(paragraph);
			A.TextParagraphPropertiesType presentationLevel = Level(defaultStyle, LevelOf(paragraph));
			foreach (A.TextParagraphPropertiesType source in paragraphs)
			{
				// The shape's style font (p:style/a:fontRef) ranks just above the presentation defaults.
				if (source == presentationLevel && fontReference != null)
					chain.Add(fontReference);
				A.DefaultRunProperties defaults = source.GetFirstChild<A.DefaultRunProperties>();
				if (defaults != null)
					chain.Add(defaults);
			}
			if (fontReference != null && !chain.Contains(fontReference))
				chain.Add(fontReference);
			return chain;
		}

		/// <summary>The first value a source in the chain gives, or null.</summary>
		internal static T? First<T>(IEnumerable<OpenXmlElement> chain, Func<A.TextCharacterPropertiesType, T?> pick) where T : struct
		{
			foreach (OpenXmlElement source in chain)
			{
				A.TextCharacterPropertiesType properties = source as A.TextCharacterPropertiesType;
				if (properties == null)
					continue;
				T? value = pick(properties);
				if (value.HasValue)
					return value;
			}
			return null;
		}

		internal String FontName(IEnumerable<OpenXmlElement> chain)
		{
			foreach (OpenXmlElement source in chain)
			{
				A.LatinFont latin = source.GetFirstChild<A.LatinFont>();
				if (latin != null && latin.Typeface != null && !String.IsNullOrEmpty(latin.Typeface.Value))
					return ThemeFont(latin.Typeface.Value);
				A.FontReference reference = source as A.FontReference;
				if (reference != null && reference.Index != null)
					return ThemeFont(reference.Index.InnerText == "major" ? "+mj-lt" : "+mn-lt");
			}
			return ThemeFont(NormalKind(PlaceholderKind) == "title" ? "+mj-lt" : "+mn-lt");
		}

		private String ThemeFont(String typeface)
		{
			if (!typeface.StartsWith("+", StringComparison.Ordinal))
				return typeface;
			A.FontScheme scheme = theme == null || theme.ThemeElements == null ? null : theme.ThemeElements.FontScheme;
			OpenXmlCompositeElement fonts = scheme == null ? null : typeface.StartsWith("+mj", StringComparison.Ordinal) ? (OpenXmlCompositeElement)scheme.MajorFont : scheme.MinorFont;
			A.LatinFont latin = fonts == null ? null : fonts.GetFirstChild<A.LatinFont>();
			return latin != null && latin.Typeface != null ? latin.Typeface.Value : "Arial";
		}

		/// <summary>The colour of the first source with a solid fill, as 0x00BBGGRR; black when none has one.</summary>
		internal int Color(IEnumerable<OpenXmlElement> chain)
		{
			foreach (OpenXmlElement source in chain)
			{
				OpenXmlElement fill = source is A.FontReference ? source : source.GetFirstChild<A.SolidFill>();
				int? color = fill == null ? null : ColorOf(fill.ChildElements.FirstOrDefault());
				if (color.HasValue)
					return color.Value;
			}
			return 0;
		}

		/// <summary>
		/// Only a:srgbClr, a:sysClr (through its lastClr) and a:schemeClr give a colour in this
		/// stub, and only a:lumMod and a:lumOff change it; a:scrgbClr, a:hslClr and a:prstClr read
		/// as no colour, and transforms such as a:tint, a:shade or a:satMod are ignored, whereas
		/// PowerPoint renders all of these.
		/// </summary>
		private int? ColorOf(OpenXmlElement color)
		{
			String hex = null;
			if (color is A.RgbColorModelHex)
				hex = ((A.RgbColorModelHex)color).Val;
			else if (color is A.SystemColor)
				hex = ((A.SystemColor)color).LastColor;
			else if (color is A.SchemeColor && ((A.SchemeColor)color).Val != null)
				hex = SchemeHex(((A.SchemeColor)color).Val.InnerText);
			if (hex == null || hex.Length != 6)
				return null;

			int rgb = Int32.Parse(hex, NumberStyles.HexNumber);
			int red = (rgb >> 16) & 0xFF, green = (rgb >> 8) & 0xFF, blue = rgb & 0xFF;

			A.LuminanceModulation modulation = color.GetFirstChild<A.LuminanceModulation>();
			A.LuminanceOffset offset = color.GetFirstChild<A.LuminanceOffset>();
			if (modulation != null || offset != null)
				AdjustLuminance(ref red, ref green, ref blue, modulation == null ? 100000 : modulation.Val.Value, offset == null ? 0 : offset.Val.Value);

			return red | (green << 8) | (blue << 16);
		}

		private String SchemeHex(String name)
		{
			if (colorMap != null)
			{
				OpenXmlAttribute mapped = colorMap.GetAttributes().FirstOrDefault(a => a.LocalName == name);
				if (mapped.Value != null)
					name = mapped.Value;
			}
			A.ColorScheme scheme = theme == null || theme.ThemeElements == null ? null : theme.ThemeElements.ColorScheme;
			OpenXmlElement entry = scheme == null ? null : scheme.ChildElements.FirstOrDefault(e => e.LocalName == name);
			OpenXmlElement value = entry == null ? null : entry.FirstChild;
			if (value is A.RgbColorModelHex)
				return ((A.RgbColorModelHex)value).Val;
			if (value is A.SystemColor)
				return ((A.SystemColor)value).LastColor;
			return null;
		}

		/// <summary>Applies a:lumMod / a:lumOff (thousandths of a percent) in HSL space.</summary>
		private static void AdjustLuminance(ref int red, ref int green, ref int blue, int modulation, int offset)
		{
			double r = red / 255.0, g = green / 255.0, b = blue / 255.0;
			double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
			double lightness = (max + min) / 2, hue = 0, saturation = 0;
			if (max != min)
			{
				double delta = max - min;
				saturation = lightness > 0.5 ? delta / (2 - max - min) : delta / (max + min);
				hue = max == r ? (g - b) / delta + (g < b ? 6 : 0) : max == g ? (b - r) / delta + 2 : (r - g) / delta + 4;
				hue /= 6;
			}
			lightness = Math.Max(0, Math.Min(1, lightness * modulation / 100000.0 + offset / 100000.0));

			if (saturation == 0)
				r = g = b = lightness;
			else
			{
				double q = lightness < 0.5 ? lightness * (1 + saturation) : lightness + saturation - lightness * saturation;
				double p = 2 * lightness - q;
				r = HueToRgb(p, q, hue + 1.0 / 3);
				g = HueToRgb(p, q, hue);
				b = HueToRgb(p, q, hue - 1.0 / 3);
			}
			red = (int)Math.Round(r * 255);
			green = (int)Math.Round(g * 255);
			blue = (int)Math.Round(b * 255);
		}

		private static double HueToRgb(double p, double q, double t)
		{
			if (t < 0) t += 1;
			if (t > 1) t -= 1;
			if (t < 1.0 / 6) return p + (q - p) * 6 * t;
			if (t < 1.0 / 2) return q;
			if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
			return p;
		}

		/// <summary>Body properties of the shape, then of the placeholders it inherits from.</summary>
		internal List<A.BodyProperties> BodyChain()
		{
			List<A.BodyProperties> chain = new List<A.BodyProperties>();
			foreach (OpenXmlElement shape in new[] { ShapeElement }.Concat(inheritedShapes))
			{
				OpenXmlElement txBody = shape == null ? null : shape.ChildElements.FirstOrDefault(e => e.LocalName == "txBody");
				A.BodyProperties body = txBody == null ? null : txBody.GetFirstChild<A.BodyProperties>();
				if (body != null)
					chain.Add(body);
			}
			return chain;
		}

		/// <summary>An inset of the text box in points (EMU attribute picked from the body chain).</summary>
		internal float Inset(Func<A.BodyProperties, Int32Value> pick, int defaultEmu)
		{
			foreach (A.BodyProperties body in BodyChain())
			{
				Int32Value value = pick(body);
				if (value != null && value.HasValue)
					return (float)(value.Value / EmuPerPoint);
			}
			return (float)(defaultEmu / EmuPerPoint);
		}

		/// <summary>The text of a slide's title placeholder, paragraphs joined by '\r'.</summary>
		internal static String SlideTitle(SlidePart slide)
		{
			if (slide == null || slide.Slide == null)
				return String.Empty;
			foreach (P.Shape shape in slide.Slide.Descendants<P.Shape>())
			{
				P.PlaceholderShape placeholder = shape.Descendants<P.PlaceholderShape>().FirstOrDefault();
				if (placeholder != null && placeholder.Type != null && NormalKind(placeholder.Type.InnerText) == "title")
					return TextStory.Build(shape.TextBody).Text.ToString();
			}
			return String.Empty;
		}
	}
}
