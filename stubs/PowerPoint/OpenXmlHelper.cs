// Stand-in for Microsoft PowerPoint (Microsoft.Office.Interop.PowerPoint): shared helpers that read
// geometry, colours and placeholders from the .pptx through DocumentFormat.OpenXml, and write the
// images that PowerPoint's renderer would export.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Packaging;
	using A = DocumentFormat.OpenXml.Drawing;
	using P = DocumentFormat.OpenXml.Presentation;

	internal static class OpenXmlHelper
	{
		internal const float EmuPerPoint = 12700f;

		internal static float ToPoints(long emu)
		{
			return emu / EmuPerPoint;
		}

		internal static long ToEmu(float points)
		{
			return (long)Math.Round(points * EmuPerPoint);
		}

		/// <summary>Whether the element is one of the shapes of a shape tree.</summary>
		internal static bool IsShapeElement(OpenXmlElement element)
		{
			return element is P.Shape || element is P.Picture || element is P.ConnectionShape || element is P.GroupShape || element is P.GraphicFrame;
		}

		/// <summary>The shapes of a shape tree (or group) in z-order; an mc:AlternateContent gives the shape it holds.</summary>
		internal static List<OpenXmlElement> ShapeElements(OpenXmlElement tree)
		{
			List<OpenXmlElement> result = new List<OpenXmlElement>();
			if (tree == null)
				return result;

			foreach (OpenXmlElement child in tree.ChildElements)
			{
				if (IsShapeElement(child))
					result.Add(child);
				else if (child is AlternateContent)
				{
					OpenXmlElement inner = child.Descendants().FirstOrDefault(IsShapeElement);
					if (inner != null)
						result.Add(inner);
				}
			}
			return result;
		}

		internal static P.NonVisualDrawingProperties DrawingProperties(OpenXmlElement element)
		{
			return element.FirstChild == null ? null : element.FirstChild.GetFirstChild<P.NonVisualDrawingProperties>();
		}

		internal static P.ApplicationNonVisualDrawingProperties ApplicationProperties(OpenXmlElement element)
		{
			return element.FirstChild == null ? null : element.FirstChild.GetFirstChild<P.ApplicationNonVisualDrawingProperties>();
		}

		internal static P.PlaceholderShape Placeholder(OpenXmlElement element)
		{
			P.ApplicationNonVisualDrawingProperties properties = ApplicationProperties(element);
			return properties == null ? null : properties.GetFirstChild<P.PlaceholderShape>();
		}

		/// <summary>The a:xfrm (p:xfrm for a graphic frame) of the element, or null.</summary>
		internal static OpenXmlCompositeElement Transform(OpenXmlElement element)
		{
			if (element is P.GroupShape)
			{
				P.GroupShapeProperties properties = element.GetFirstChild<P.GroupShapeProperties>();
				return properties == null ? null : properties.TransformGroup;
			}
			if (element is P.GraphicFrame)
				return ((P.GraphicFrame)element).Transform;

			P.ShapeProperties shapeProperties = element.GetFirstChild<P.ShapeProperties>();
			return shapeProperties == null ? null : shapeProperties.Transform2D;
		}

		/// <summary>The element's own offset and size in EMU, or null when it has none (placeholders inherit theirs).</summary>
		internal static long[] OwnBounds(OpenXmlElement element)
		{
			OpenXmlCompositeElement transform = Transform(element);
			if (transform == null)
				return null;

			A.Offset offset = transform.GetFirstChild<A.Offset>();
			A.Extents extents = transform.GetFirstChild<A.Extents>();
			if (offset == null || extents == null)
				return null;

			return new long[] { offset.X ?? 0, offset.Y ?? 0, extents.Cx ?? 0, extents.Cy ?? 0 };
		}

		/// <summary>Offset and size in EMU, taken from the layout, master or notes master placeholder when the shape has none.</summary>
		internal static long[] Bounds(OpenXmlElement element, OpenXmlPart hostPart)
		{
			long[] bounds = OwnBounds(element);
			OpenXmlElement current = element;
			OpenXmlPart part = hostPart;
			while (bounds == null && current != null)
			{
				P.PlaceholderShape placeholder = Placeholder(current);
				if (placeholder == null)
					break;

				current = null;
				foreach (OpenXmlPart parent in ParentParts(part))
				{
					current = FindPlaceholder(parent, placeholder);
					if (current != null)
					{
						part = parent;
						bounds = OwnBounds(current);
						break;
					}
				}
			}
			return bounds ?? new long[4];
		}

		/// <summary>The parts a placeholder inherits from, nearest first.</summary>
		private static IEnumerable<OpenXmlPart> ParentParts(OpenXmlPart part)
		{
			if (part is SlidePart && ((SlidePart)part).SlideLayoutPart != null)
			{
				SlideLayoutPart layoutPart = ((SlidePart)part).SlideLayoutPart;
				yield return layoutPart;
				if (layoutPart.SlideMasterPart != null)
					yield return layoutPart.SlideMasterPart;
			}
			else if (part is SlideLayoutPart && ((SlideLayoutPart)part).SlideMasterPart != null)
				yield return ((SlideLayoutPart)part).SlideMasterPart;
			else if (part is NotesSlidePart && ((NotesSlidePart)part).NotesMasterPart != null)
				yield return ((NotesSlidePart)part).NotesMasterPart;
		}

		internal static P.ShapeTree ShapeTree(OpenXmlPart part)
		{
			P.CommonSlideData data = null;
			if (part is SlidePart)
				data = ((SlidePart)part).Slide.CommonSlideData;
			else if (part is SlideLayoutPart)
				data = ((SlideLayoutPart)part).SlideLayout.CommonSlideData;
			else if (part is SlideMasterPart)
				data = ((SlideMasterPart)part).SlideMaster.CommonSlideData;
			else if (part is NotesSlidePart)
				data = ((NotesSlidePart)part).NotesSlide.CommonSlideData;
			else if (part is NotesMasterPart)
				data = ((NotesMasterPart)part).NotesMaster.CommonSlideData;
			return data == null ? null : data.ShapeTree;
		}

		/// <summary>A layout is matched by placeholder index, a master by placeholder type.</summary>
		private static OpenXmlElement FindPlaceholder(OpenXmlPart part, P.PlaceholderShape placeholder)
		{
			List<OpenXmlElement> shapes = ShapeElements(ShapeTree(part));
			bool byIndex = part is SlideLayoutPart && placeholder.Index != null;
			foreach (OpenXmlElement shape in shapes)
			{
				P.PlaceholderShape other = Placeholder(shape);
				if (other == null)
					continue;
				if (byIndex ? (other.Index != null && other.Index.Value == placeholder.Index.Value) : TypeGroup(other) == TypeGroup(placeholder))
					return shape;
			}
			return null;
		}

		private static string TypeGroup(P.PlaceholderShape placeholder)
		{
			P.PlaceholderValues type = placeholder.Type != null ? placeholder.Type.Value : P.PlaceholderValues.Object;
			if (type == P.PlaceholderValues.CenteredTitle)
				return P.PlaceholderValues.Title.ToString();
			if (type == P.PlaceholderValues.SubTitle || type == P.PlaceholderValues.Object)
				return P.PlaceholderValues.Body.ToString();
			return type.ToString();
		}

		/// <summary>Size of the picture PowerPoint renders for the element: the rotated box grown by the outline and shadow.</summary>
		internal static float[] RenderedBounds(Shape shape)
		{
			double angle = shape.Rotation * Math.PI / 180.0;
			double width = Math.Abs(shape.Width * Math.Cos(angle)) + Math.Abs(shape.Height * Math.Sin(angle));
			double height = Math.Abs(shape.Width * Math.Sin(angle)) + Math.Abs(shape.Height * Math.Cos(angle));
			double left = shape.Left + (shape.Width - width) / 2;
			double top = shape.Top + (shape.Height - height) / 2;

			if (shape.Line.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
			{
				float lineWidth = shape.LineWidth;
				left -= lineWidth / 2;
				top -= lineWidth / 2;
				width += lineWidth;
				height += lineWidth;
			}

			ShapeShadowFormat shadow = shape.Shadow;
			width += Math.Abs(shadow.OffsetX) + shadow.Blur;
			height += Math.Abs(shadow.OffsetY) + shadow.Blur;

			return new float[] { (float)left, (float)top, (float)width, (float)height };
		}

		/// <summary>RGB packed as PowerPoint does (0x00BBGGRR) for a DrawingML colour element.</summary>
		internal static int? ColorOf(OpenXmlElement color, SlideMasterPart masterPart, P.ColorMapOverride colorMapOverride)
		{
			if (color is A.RgbColorModelHex && ((A.RgbColorModelHex)color).Val != null)
				return FromHex(((A.RgbColorModelHex)color).Val.Value);
			if (color is A.SystemColor && ((A.SystemColor)color).LastColor != null)
				return FromHex(((A.SystemColor)color).LastColor.Value);
			if (color is A.PresetColor && ((A.PresetColor)color).Val != null)
			{
				Color named = Color.FromName(((A.PresetColor)color).Val.Value.ToString());
				// A preset name that System.Drawing does not know gives null here, although
				// PowerPoint resolves every preset colour.
				return named.IsKnownColor ? (int?)(named.R | (named.G << 8) | (named.B << 16)) : null;
			}
			if (color is A.SchemeColor && ((A.SchemeColor)color).Val != null)
				return SchemeColor(((A.SchemeColor)color).Val.Value, masterPart, colorMapOverride);
			// Colour elements other than srgbClr, sysClr, prstClr and schemeClr, such as scrgbClr
			// and hslClr, give null in this stub, whereas PowerPoint resolves them to RGB.
			return null;
		}

		internal static int? SchemeColor(A.SchemeColorValues value, SlideMasterPart masterPart, P.ColorMapOverride colorMapOverride)
		{
			if (masterPart == null || masterPart.ThemePart == null)
				return null;

			string name = value.ToString();
			P.ColorMap map = masterPart.SlideMaster.ColorMap;
			if (colorMapOverride != null && colorMapOverride.OverrideColorMapping != null)
			{
				A.OverrideColorMapping over = colorMapOverride.OverrideColorMapping;
				name = Mapped(value, over.Background1, over.Text1, over.Background2, over.Text2) ?? name;
			}
			else if (map != null)
				name = Mapped(value, map.Background1, map.Text1, map.Background2, map.Text2) ?? name;

			A.ColorScheme scheme = masterPart.ThemePart.Theme.ThemeElements.ColorScheme;
			OpenXmlElement entry = scheme.ChildElements.FirstOrDefault(child => String.Equals(child.LocalName, SchemeName(name), StringComparison.OrdinalIgnoreCase));
			return entry == null || entry.FirstChild == null ? null : ColorOf(entry.FirstChild, null, null);
		}

		private static string Mapped(A.SchemeColorValues value, EnumValue<A.ColorSchemeIndexValues> background1, EnumValue<A.ColorSchemeIndexValues> text1, EnumValue<A.ColorSchemeIndexValues> background2, EnumValue<A.ColorSchemeIndexValues> text2)
		{
			EnumValue<A.ColorSchemeIndexValues> mapped = null;
			if (value == A.SchemeColorValues.Background1) mapped = background1;
			else if (value == A.SchemeColorValues.Text1) mapped = text1;
			else if (value == A.SchemeColorValues.Background2) mapped = background2;
			else if (value == A.SchemeColorValues.Text2) mapped = text2;
			return mapped == null ? null : mapped.Value.ToString();
		}

		/// <summary>Enum names (Dark1, Light1, Accent1, Hyperlink …) to the theme's element names.</summary>
		private static string SchemeName(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "dark1": return "dk1";
				case "light1": return "lt1";
				case "dark2": return "dk2";
				case "light2": return "lt2";
				case "hyperlink": return "hlink";
				case "followedhyperlink": return "folHlink";
				default: return name;
			}
		}

		private static int FromHex(string hex)
		{
			int value = Convert.ToInt32(hex, 16);
			return ((value >> 16) & 0xFF) | (value & 0xFF00) | ((value & 0xFF) << 16);
		}

		/// <summary>
		/// Writes a blank image of the given size; the renderer is not rebuilt here. The file is written
		/// through a managed FileStream so that MONO_IOMAP maps backslash paths.
		/// </summary>
		internal static void WriteBlankImage(string path, System.Drawing.Imaging.ImageFormat format, int width, int height, Color background)
		{
			using (Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height)))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
					graphics.Clear(background);
				using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
					bitmap.Save(stream, format);
			}
		}

		/// <summary>Image format for an export filter name such as "png", "jpg", "gif" or "bmp".</summary>
		internal static System.Drawing.Imaging.ImageFormat FormatOf(string filterName)
		{
			switch ((filterName ?? "").Trim('.').ToLowerInvariant())
			{
				case "png": return System.Drawing.Imaging.ImageFormat.Png;
				case "jpg":
				case "jpeg": return System.Drawing.Imaging.ImageFormat.Jpeg;
				case "gif": return System.Drawing.Imaging.ImageFormat.Gif;
				case "bmp": return System.Drawing.Imaging.ImageFormat.Bmp;
				case "tif":
				case "tiff": return System.Drawing.Imaging.ImageFormat.Tiff;
				default: throw new ArgumentException("Export filter not found: " + filterName);
			}
		}
	}
}
