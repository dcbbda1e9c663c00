// Stand-in for Microsoft PowerPoint's Shape, Shapes and ShapeRange objects with their shadow,
// placeholder, link, fill and line formats (Microsoft.Office.Interop.PowerPoint). A shape wraps its
// p:sp / p:pic / p:cxnSp / p:grpSp / p:graphicFrame element; edits change the package in memory.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Packaging;
	using Microsoft.Office.Core;
	using A = DocumentFormat.OpenXml.Drawing;
	using P = DocumentFormat.OpenXml.Presentation;

	public class Shape
	{
		/// <summary>The shape's element on its slide or notes slide.</summary>
		internal readonly OpenXmlElement Element;
		internal readonly Slide OwnerSlide;
		/// <summary>The slide or notes slide part holding the element (null for a clipboard copy).</summary>
		internal readonly OpenXmlPart HostPart;

		internal Shape(Slide ownerSlide, OpenXmlPart hostPart, OpenXmlElement element)
		{
			OwnerSlide = ownerSlide;
			HostPart = hostPart;
			Element = element;
		}

		private P.NonVisualDrawingProperties DrawingProperties
		{
			get { return OpenXmlHelper.DrawingProperties(Element); }
		}

		public int Id
		{
			get { return (int)DrawingProperties.Id.Value; }
		}

		/// <summary>
		/// Name can only be read in this stub, while PowerPoint's Shape.Name can also be set to
		/// rename the shape.
		/// </summary>
		public string Name
		{
			get { return DrawingProperties.Name == null ? String.Empty : DrawingProperties.Name.Value; }
		}

		public MsoShapeType Type
		{
			get { return OpenXmlHelper.Placeholder(Element) != null ? MsoShapeType.msoPlaceholder : ContentType; }
		}

		/// <summary>The kind of shape, leaving aside whether it is a placeholder.</summary>
		internal MsoShapeType ContentType
		{
			get
			{
				if (Element is P.GroupShape)
					return MsoShapeType.msoGroup;
				if (Element is P.GraphicFrame)
				{
					A.GraphicData data = Element.Descendants<A.GraphicData>().FirstOrDefault();
					string uri = data == null || data.Uri == null ? "" : data.Uri.Value;
					if (uri.EndsWith("/table"))
						return MsoShapeType.msoTable;
					if (uri.EndsWith("/chart"))
						return MsoShapeType.msoChart;
					if (uri.EndsWith("/diagram"))
						return MsoShapeType.msoSmartArt;
					if (uri.EndsWith("/ole"))
						return Element.Descendants().Any(element => element.LocalName == "control") ? MsoShapeType.msoOLEControlObject : MsoShapeType.msoEmbeddedOLEObject;
					return MsoShapeType.msoShapeTypeMixed;
				}
				if (Element is P.Picture)
					return MediaKind == null ? MsoShapeType.msoPicture : MsoShapeType.msoMedia;

				string preset = Preset;
				if (Element is P.ConnectionShape || preset == "line" || preset == "straightConnector1")
					return MsoShapeType.msoLine;
				P.NonVisualShapeDrawingProperties shapeProperties = Element.FirstChild == null ? null : Element.FirstChild.GetFirstChild<P.NonVisualShapeDrawingProperties>();
				if (shapeProperties != null && shapeProperties.TextBox != null && shapeProperties.TextBox.Value)
					return MsoShapeType.msoTextBox;
				if (preset == null && Element.Descendants<A.CustomGeometry>().Any())
					return MsoShapeType.msoFreeform;
				return MsoShapeType.msoAutoShape;
			}
		}

		/// <summary>The a:prstGeom name, or null.</summary>
		private string Preset
		{
			get
			{
				P.ShapeProperties properties = Element.GetFirstChild<P.ShapeProperties>();
				A.PresetGeometry geometry = properties == null ? null : properties.GetFirstChild<A.PresetGeometry>();
				return geometry == null || geometry.Preset == null ? null : geometry.Preset.InnerText;
			}
		}

		public MsoAutoShapeType AutoShapeType
		{
			get
			{
				MsoShapeType type = ContentType;
				if (type != MsoShapeType.msoAutoShape && type != MsoShapeType.msoTextBox)
					return type == MsoShapeType.msoFreeform ? MsoAutoShapeType.msoShapeNotPrimitive : MsoAutoShapeType.msoShapeMixed;

				string preset = Preset ?? "rect";
				MsoAutoShapeType result;
				return AutoShapes.TryGetValue(preset, out result) ? result : MsoAutoShapeType.msoShapeNotPrimitive;
			}
		}

		/// <summary>a:prstGeom names of the auto shape types declared in MsoAutoShapeType.</summary>
		internal static readonly Dictionary<string, MsoAutoShapeType> AutoShapes = new Dictionary<string, MsoAutoShapeType>
		{
			{ "rect", MsoAutoShapeType.msoShapeRectangle }, { "parallelogram", MsoAutoShapeType.msoShapeParallelogram },
			{ "trapezoid", MsoAutoShapeType.msoShapeTrapezoid }, { "diamond", MsoAutoShapeType.msoShapeDiamond },
			{ "roundRect", MsoAutoShapeType.msoShapeRoundedRectangle }, { "octagon", MsoAutoShapeType.msoShapeOctagon },
			{ "triangle", MsoAutoShapeType.msoShapeIsoscelesTriangle }, { "rtTriangle", MsoAutoShapeType.msoShapeRightTriangle },
			{ "ellipse", MsoAutoShapeType.msoShapeOval }, { "hexagon", MsoAutoShapeType.msoShapeHexagon },
			{ "plus", MsoAutoShapeType.msoShapeCross }, { "pentagon", MsoAutoShapeType.msoShapeRegularPentagon },
			{ "can", MsoAutoShapeType.msoShapeCan }, { "cube", MsoAutoShapeType.msoShapeCube },
			{ "bevel", MsoAutoShapeType.msoShapeBevel }, { "foldedCorner", MsoAutoShapeType.msoShapeFoldedCorner },
			{ "smileyFace", MsoAutoShapeType.msoShapeSmileyFace }, { "donut", MsoAutoShapeType.msoShapeDonut },
			{ "noSmoking", MsoAutoShapeType.msoShapeNoSymbol }, { "blockArc", MsoAutoShapeType.msoShapeBlockArc },
			{ "heart", MsoAutoShapeType.msoShapeHeart }, { "lightningBolt", MsoAutoShapeType.msoShapeLightningBolt },
			{ "sun", MsoAutoShapeType.msoShapeSun }, { "moon", MsoAutoShapeType.msoShapeMoon },
			{ "arc", MsoAutoShapeType.msoShapeArc }, { "bracketPair", MsoAutoShapeType.msoShapeDoubleBracket },
			{ "bracePair", MsoAutoShapeType.msoShapeDoubleBrace }, { "plaque", MsoAutoShapeType.msoShapePlaque },
			{ "leftBracket", MsoAutoShapeType.msoShapeLeftBracket }, { "rightBracket", MsoAutoShapeType.msoShapeRightBracket },
			{ "leftBrace", MsoAutoShapeType.msoShapeLeftBrace }, { "rightBrace", MsoAutoShapeType.msoShapeRightBrace },
			{ "rightArrow", MsoAutoShapeType.msoShapeRightArrow }, { "leftArrow", MsoAutoShapeType.msoShapeLeftArrow },
			{ "upArrow", MsoAutoShapeType.msoShapeUpArrow }, { "downArrow", MsoAutoShapeType.msoShapeDownArrow },
			{ "leftRightArrow", MsoAutoShapeType.msoShapeLeftRightArrow }, { "upDownArrow", MsoAutoShapeType.msoShapeUpDownArrow },
			{ "quadArrow", MsoAutoShapeType.msoShapeQuadArrow }, { "leftRightUpArrow", MsoAutoShapeType.msoShapeLeftRightUpArrow },
			{ "bentArrow", MsoAutoShapeType.msoShapeBentArrow }, { "uturnArrow", MsoAutoShapeType.msoShapeUTurnArrow },
			{ "leftUpArrow", MsoAutoShapeType.msoShapeLeftUpArrow }, { "bentUpArrow", MsoAutoShapeType.msoShapeBentUpArrow },
			{ "curvedRightArrow", MsoAutoShapeType.msoShapeCurvedRightArrow }, { "curvedLeftArrow", MsoAutoShapeType.msoShapeCurvedLeftArrow },
			{ "curvedUpArrow", MsoAutoShapeType.msoShapeCurvedUpArrow }, { "curvedDownArrow", MsoAutoShapeType.msoShapeCurvedDownArrow },
			{ "stripedRightArrow", MsoAutoShapeType.msoShapeStripedRightArrow }, { "notchedRightArrow", MsoAutoShapeType.msoShapeNotchedRightArrow },
			{ "homePlate", MsoAutoShapeType.msoShapePentagon }, { "chevron", MsoAutoShapeType.msoShapeChevron },
			{ "rightArrowCallout", MsoAutoShapeType.msoShapeRightArrowCallout }, { "leftArrowCallout", MsoAutoShapeType.msoShapeLeftArrowCallout },
			{ "upArrowCallout", MsoAutoShapeType.msoShapeUpArrowCallout }, { "downArrowCallout", MsoAutoShapeType.msoShapeDownArrowCallout },
			{ "leftRightArrowCallout", MsoAutoShapeType.msoShapeLeftRightArrowCallout }, { "upDownArrowCallout", MsoAutoShapeType.msoShapeUpDownArrowCallout },
			{ "quadArrowCallout", MsoAutoShapeType.msoShapeQuadArrowCallout }, { "circularArrow", MsoAutoShapeType.msoShapeCircularArrow },
			{ "star5", MsoAutoShapeType.msoShape5pointStar },
		};

		private long[] Bounds
		{
			get { return OpenXmlHelper.Bounds(Element, HostPart); }
		}

		public float Left
		{
			get { return OpenXmlHelper.ToPoints(Bounds[0]); }
			set { OwnTransform().GetFirstChild<A.Offset>().X = OpenXmlHelper.ToEmu(value); }
		}

		public float Top
		{
			get { return OpenXmlHelper.ToPoints(Bounds[1]); }
			set { OwnTransform().GetFirstChild<A.Offset>().Y = OpenXmlHelper.ToEmu(value); }
		}

		public float Width
		{
			get { return OpenXmlHelper.ToPoints(Bounds[2]); }
			set { OwnTransform().GetFirstChild<A.Extents>().Cx = OpenXmlHelper.ToEmu(value); }
		}

		public float Height
		{
			get { return OpenXmlHelper.ToPoints(Bounds[3]); }
			set { OwnTransform().GetFirstChild<A.Extents>().Cy = OpenXmlHelper.ToEmu(value); }
		}

		/// <summary>Degrees clockwise, 0 to 360.</summary>
		public float Rotation
		{
			get
			{
				OpenXmlCompositeElement transform = OpenXmlHelper.Transform(Element);
				Int32Value rotation = transform is A.Transform2D ? ((A.Transform2D)transform).Rotation : transform is A.TransformGroup ? ((A.TransformGroup)transform).Rotation : null;
				float degrees = rotation == null ? 0 : (rotation.Value / 60000f) % 360;
				return degrees < 0 ? degrees + 360 : degrees;
			}
			set
			{
				OpenXmlCompositeElement transform = OwnTransform();
				int rotation = (int)Math.Round(value * 60000);
				if (transform is A.Transform2D)
					((A.Transform2D)transform).Rotation = rotation == 0 ? null : (Int32Value)rotation;
				else if (transform is A.TransformGroup)
					((A.TransformGroup)transform).Rotation = rotation == 0 ? null : (Int32Value)rotation;
			}
		}

		/// <summary>The element's own transform, written from the inherited geometry when it has none.</summary>
		private OpenXmlCompositeElement OwnTransform()
		{
			if (OpenXmlHelper.OwnBounds(Element) != null)
				return OpenXmlHelper.Transform(Element);

			long[] bounds = Bounds;
			A.Offset offset = new A.Offset() { X = bounds[0], Y = bounds[1] };
			A.Extents extents = new A.Extents() { Cx = bounds[2], Cy = bounds[3] };
			if (Element is P.GroupShape)
			{
				P.GroupShapeProperties groupProperties = Element.GetFirstChild<P.GroupShapeProperties>();
				groupProperties.TransformGroup = new A.TransformGroup(offset, extents, new A.ChildOffset() { X = bounds[0], Y = bounds[1] }, new A.ChildExtents() { Cx = bounds[2], Cy = bounds[3] });
				return groupProperties.TransformGroup;
			}
			if (Element is P.GraphicFrame)
			{
				((P.GraphicFrame)Element).Transform = new P.Transform(offset, extents);
				return ((P.GraphicFrame)Element).Transform;
			}

			P.ShapeProperties properties = Element.GetFirstChild<P.ShapeProperties>();
			if (properties == null)
				properties = Element.InsertAfter(new P.ShapeProperties(), Element.FirstChild);
			properties.Transform2D = new A.Transform2D(offset, extents);
			return properties.Transform2D;
		}

		/// <summary>1-based position in the z-order of the slide (or group) holding the shape.</summary>
		public int ZOrderPosition
		{
			get
			{
				OpenXmlElement container = Element.Parent;
				while (container != null && !(container is P.ShapeTree) && !(container is P.GroupShape))
					container = container.Parent;
				return OpenXmlHelper.ShapeElements(container).IndexOf(Element) + 1;
			}
		}

		/// <summary>
		/// Visible has no setter in this stub; in PowerPoint, Shape.Visible can be both read and
		/// set.
		/// </summary>
		public MsoTriState Visible
		{
			get { return DrawingProperties.Hidden != null && DrawingProperties.Hidden.Value ? MsoTriState.msoFalse : MsoTriState.msoTrue; }
		}

		public MsoTriState HasTextFrame
		{
			get { return Element.GetFirstChild<P.TextBody>() != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
		}

		public TextFrame TextFrame
		{
			get { return new TextFrame(this); }
		}

		public TextFrame2 TextFrame2
		{
			get { return new TextFrame2(this); }
		}

		public ShapeShadowFormat Shadow
		{
			get
			{
				P.ShapeProperties properties = Element.GetFirstChild<P.ShapeProperties>();
				A.EffectList effects = properties == null ? null : properties.GetFirstChild<A.EffectList>();
				return new ShapeShadowFormat(effects == null ? null : effects.OuterShadow);
			}
		}

		public PlaceholderFormat PlaceholderFormat
		{
			get
			{
				P.PlaceholderShape placeholder = OpenXmlHelper.Placeholder(Element);
				if (placeholder == null)
					throw new InvalidOperationException("This shape is not a placeholder.");
				return new ShapePlaceholderFormat(placeholder, ContentType);
			}
		}

		/// <summary>The nvPr child naming the media file of a picture, or null.</summary>
		private OpenXmlElement MediaKind
		{
			get
			{
				P.ApplicationNonVisualDrawingProperties properties = OpenXmlHelper.ApplicationProperties(Element);
				return properties == null ? null : properties.ChildElements.FirstOrDefault(child => child.LocalName == "videoFile" || child.LocalName == "quickTimeFile" || child.LocalName == "audioFile" || child.LocalName == "wavAudioFile" || child.LocalName == "audioCd");
			}
		}

		public PpMediaType MediaType
		{
			get
			{
				OpenXmlElement media = MediaKind;
				if (media == null)
					throw new InvalidOperationException("This shape is not a media object.");
				return media.LocalName == "videoFile" || media.LocalName == "quickTimeFile" ? PpMediaType.ppMediaTypeMovie : PpMediaType.ppMediaTypeSound;
			}
		}

		public LinkFormat LinkFormat
		{
			get { return new ShapeLinkFormat(this, MediaKind); }
		}

		public FillFormat Fill
		{
			get { return new ShapeFill(this); }
		}

		public LineFormat Line
		{
			get { return new ShapeLine(this); }
		}

		/// <summary>Outline width in points (0.75 when the outline sets none).</summary>
		internal float LineWidth
		{
			get
			{
				P.ShapeProperties properties = Element.GetFirstChild<P.ShapeProperties>();
				A.Outline outline = properties == null ? null : properties.GetFirstChild<A.Outline>();
				return outline != null && outline.Width != null ? OpenXmlHelper.ToPoints(outline.Width.Value) : 0.75f;
			}
		}

		/// <summary>The master colour scheme used to resolve colours of this shape.</summary>
		internal SlideMasterPart MasterPart
		{
			get { return OwnerSlide == null || OwnerSlide.Part.SlideLayoutPart == null ? null : OwnerSlide.Part.SlideLayoutPart.SlideMasterPart; }
		}

		/// <summary>
		/// Writes a blank image for the shape, of the given size (relative to the slide, scaled to fit or
		/// as given) or else of the shape's own size in points. Metafile formats are not available.
		/// </summary>
		public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth = 0, int ScaleHeight = 0, PpExportMode ExportMode = PpExportMode.ppRelativeToSlide)
		{
			// PowerPoint draws the shape itself into the exported file and also writes the
			// metafile filters, ppShapeFormatEMF and ppShapeFormatWMF; here those filters reach
			// the default case and throw.
			System.Drawing.Imaging.ImageFormat format;
			switch (Filter)
			{
				case PpShapeFormat.ppShapeFormatGIF: format = System.Drawing.Imaging.ImageFormat.Gif; break;
				case PpShapeFormat.ppShapeFormatJPG: format = System.Drawing.Imaging.ImageFormat.Jpeg; break;
				case PpShapeFormat.ppShapeFormatPNG: format = System.Drawing.Imaging.ImageFormat.Png; break;
				case PpShapeFormat.ppShapeFormatBMP: format = System.Drawing.Imaging.ImageFormat.Bmp; break;
				default: throw new NotSupportedException("Shape export filter not available: " + Filter);
			}

			float[] rendered = OpenXmlHelper.RenderedBounds(this);
			double width = rendered[2];
			double height = rendered[3];
			if (ScaleWidth > 0 && ScaleHeight > 0)
			{
				if (ExportMode == PpExportMode.ppScaleToFit)
				{
					double factor = Math.Min(ScaleWidth / Math.Max(width, 1), ScaleHeight / Math.Max(height, 1));
					width *= factor;
					height *= factor;
				}
				else if (ExportMode == PpExportMode.ppScaleXY)
				{
					width = ScaleWidth;
					height = ScaleHeight;
				}
				else
				{
					width *= ScaleWidth / OwnerSlide.OwnerPresentation.SlideWidthPoints;
					height *= ScaleHeight / OwnerSlide.OwnerPresentation.SlideHeightPoints;
				}
			}

			Color background = format.Equals(System.Drawing.Imaging.ImageFormat.Png) || format.Equals(System.Drawing.Imaging.ImageFormat.Gif) ? Color.Transparent : Color.White;
			OpenXmlHelper.WriteBlankImage(PathName, format, (int)Math.Round(width), (int)Math.Round(height), background);
		}

		public void Delete()
		{
			OpenXmlElement element = Element;
			if (element.Parent is AlternateContentChoice || element.Parent is AlternateContentFallback)
				element = element.Parent.Parent;
			element.Remove();
		}

		/// <summary>Puts a copy of the shape, with its geometry written out, on the application's clipboard.</summary>
		public void Copy()
		{
			// The clone goes into this stub's Application.Clipboard property, not onto the system
			// clipboard that PowerPoint's Shape.Copy uses, so other programs never see it.
			long[] bounds = Bounds;
			OpenXmlElement copy = Element.CloneNode(true);
			if (OpenXmlHelper.OwnBounds(copy) == null)
				new Shape(OwnerSlide, null, copy).OwnTransformFrom(bounds);
			OwnerSlide.OwnerPresentation.Application.Clipboard = copy;
		}

		private void OwnTransformFrom(long[] bounds)
		{
			P.ShapeProperties properties = Element.GetFirstChild<P.ShapeProperties>();
			if (properties == null)
				properties = Element.InsertAfter(new P.ShapeProperties(), Element.FirstChild);
			properties.Transform2D = new A.Transform2D(new A.Offset() { X = bounds[0], Y = bounds[1] }, new A.Extents() { Cx = bounds[2], Cy = bounds[3] });
		}
	}

	public class Shapes : Collection
	{
		private readonly Slide ownerSlide;
		private readonly OpenXmlPart hostPart;
		private readonly OpenXmlCompositeElement tree;

		internal Shapes(Slide ownerSlide, OpenXmlPart hostPart, OpenXmlCompositeElement tree)
		{
			this.ownerSlide = ownerSlide;
			this.hostPart = hostPart;
			this.tree = tree;
		}

		private List<Shape> Items
		{
			get { return OpenXmlHelper.ShapeElements(tree).Select(element => new Shape(ownerSlide, hostPart, element)).ToList(); }
		}

		public int Count
		{
			get { return Items.Count; }
		}

		/// <summary>
		/// The indexer here takes only a 1-based number; PowerPoint's Shapes.Item also accepts a
		/// shape name as its index.
		/// </summary>
		public Shape this[int index]
		{
			get
			{
				List<Shape> items = Items;
				if (index < 1 || index > items.Count)
					throw new ArgumentOutOfRangeException("index", "Shapes index out of range: " + index);
				return items[index - 1];
			}
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		private uint NextId()
		{
			uint max = tree.Descendants<P.NonVisualDrawingProperties>().Select(properties => properties.Id == null ? 0U : properties.Id.Value).DefaultIfEmpty(0U).Max();
			return max + 1;
		}

		private Shape Append(OpenXmlElement element)
		{
			tree.AppendChild(element);
			return new Shape(ownerSlide, hostPart, element);
		}

		/// <summary>Adds an auto shape with PowerPoint's default style (accent fill and outline).</summary>
		public Shape AddShape(MsoAutoShapeType Type, float Left, float Top, float Width, float Height)
		{
			// Only the types listed in Shape.AutoShapes can be added; any other MsoAutoShapeType
			// throws ArgumentException here, where PowerPoint also draws auto shape types outside
			// that table.
			string preset = Shape.AutoShapes.Where(entry => entry.Value == Type).Select(entry => entry.Key).FirstOrDefault();
			if (preset == null)
				throw new ArgumentException("Auto shape type not available: " + Type);

			uint id = NextId();
			P.Shape shape = new P.Shape(
				new P.NonVisualShapeProperties(
					new P.NonVisualDrawingProperties() { Id = id, Name = Type.ToString().Substring(8) + " " + (id - 1) },
					new P.NonVisualShapeDrawingProperties(),
					new P.ApplicationNonVisualDrawingProperties()),
				new P.ShapeProperties(
					new A.Transform2D(
						new A.Offset() { X = OpenXmlHelper.ToEmu(Left), Y = OpenXmlHelper.ToEmu(Top) },
						new A.Extents() { Cx = OpenXmlHelper.ToEmu(Width), Cy = OpenXmlHelper.ToEmu(Height) }),
					new A.PresetGeometry(new A.AdjustValueList()) { Preset = new EnumValue<A.ShapeTypeValues>() { InnerText = preset } }),
				new P.ShapeStyle(
					new A.LineReference(new A.SchemeColor() { Val = A.SchemeColorValues.Accent1 }) { Index = 2U },
					new A.FillReference(new A.SchemeColor() { Val = A.SchemeColorValues.Accent1 }) { Index = 1U },
					new A.EffectReference(new A.SchemeColor() { Val = A.SchemeColorValues.Accent1 }) { Index = 0U },
					new A.FontReference(new A.SchemeColor() { Val = A.SchemeColorValues.Light1 }) { Index = A.FontCollectionIndexValues.Minor }),
				new P.TextBody(new A.BodyProperties() { Anchor = A.TextAnchoringTypeValues.Center }, new A.ListStyle(), new A.Paragraph(new A.ParagraphProperties() { Alignment = A.TextAlignmentTypeValues.Center }, new A.EndParagraphRunProperties() { Language = "en-US" })));
			return Append(shape);
		}

		/// <summary>Pastes the clipboard shape at its own position.</summary>
		public ShapeRange Paste()
		{
			OpenXmlElement clipboard = ownerSlide.OwnerPresentation.Application.Clipboard;
			if (clipboard == null)
				throw new InvalidOperationException("The clipboard is empty.");

			OpenXmlElement copy = clipboard.CloneNode(true);
			uint id = NextId();
			foreach (P.NonVisualDrawingProperties properties in copy.Descendants<P.NonVisualDrawingProperties>())
				properties.Id = id++;
			return new ShapeRange(new List<Shape> { Append(copy) });
		}

		/// <summary>Pastes the clipboard shape as a picture the size PowerPoint renders it (ppPastePNG), or as a shape (ppPasteDefault).</summary>
		public ShapeRange PasteSpecial(PpPasteDataType DataType = PpPasteDataType.ppPasteDefault, MsoTriState DisplayAsIcon = MsoTriState.msoFalse, string IconFileName = "", int IconIndex = 0, string IconLabel = "", MsoTriState Link = MsoTriState.msoFalse)
		{
			// DisplayAsIcon, IconFileName, IconIndex, IconLabel and Link are ignored. Any data
			// type other than ppPasteDefault gives a picture whose a:blip holds no image, where
			// PowerPoint pastes the content in the requested format.
			if (DataType == PpPasteDataType.ppPasteDefault)
				return Paste();

			OpenXmlElement clipboard = ownerSlide.OwnerPresentation.Application.Clipboard;
			if (clipboard == null)
				throw new InvalidOperationException("The clipboard is empty.");

			float[] bounds = OpenXmlHelper.RenderedBounds(new Shape(ownerSlide, null, clipboard));
			uint id = NextId();
			P.Picture picture = new P.Picture(
				new P.NonVisualPictureProperties(
					new P.NonVisualDrawingProperties() { Id = id, Name = "Picture " + (id - 1) },
					new P.NonVisualPictureDrawingProperties(new A.PictureLocks() { NoChangeAspect = true }),
					new P.ApplicationNonVisualDrawingProperties()),
				new P.BlipFill(new A.Blip(), new A.Stretch(new A.FillRectangle())),
				new P.ShapeProperties(
					new A.Transform2D(
						new A.Offset() { X = OpenXmlHelper.ToEmu(bounds[0]), Y = OpenXmlHelper.ToEmu(bounds[1]) },
						new A.Extents() { Cx = OpenXmlHelper.ToEmu(bounds[2]), Cy = OpenXmlHelper.ToEmu(bounds[3]) }),
					new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle }));
			return new ShapeRange(new List<Shape> { Append(picture) });
		}

		/// <summary>The shapes with the given names (or 1-based indexes); a repeated name takes the next shape so named.</summary>
		public ShapeRange Range(object Index)
		{
			List<Shape> items = Items;
			List<Shape> selected = new List<Shape>();
			IEnumerable keys = Index is string || !(Index is IEnumerable) ? new object[] { Index } : (IEnumerable)Index;
			foreach (object key in keys)
			{
				Shape match = key is string
					? items.FirstOrDefault(shape => shape.Name == (string)key && !selected.Contains(shape))
					: items.ElementAtOrDefault(Convert.ToInt32(key) - 1);
				if (match == null)
					throw new ArgumentException("Shape not found: " + key);
				selected.Add(match);
			}
			return new ShapeRange(selected);
		}
	}

	public class ShapeRange : Collection
	{
		private readonly List<Shape> shapes;

		internal ShapeRange(List<Shape> shapes)
		{
			this.shapes = shapes;
		}

		public int Count
		{
			get { return shapes.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return shapes.GetEnumerator();
		}

		/// <summary>Moves the shapes into a new group placed at the z-position of the frontmost one.</summary>
		public Shape Group()
		{
			if (shapes.Count < 2)
				throw new InvalidOperationException("A group needs at least two shapes.");

			Shape first = shapes[0];
			OpenXmlElement container = first.Element.Parent;
			List<OpenXmlElement> members = OpenXmlHelper.ShapeElements(container).Where(element => shapes.Any(shape => shape.Element == element)).ToList();

			double left = double.MaxValue, top = double.MaxValue, right = double.MinValue, bottom = double.MinValue;
			foreach (Shape shape in shapes)
			{
				double angle = shape.Rotation * Math.PI / 180.0;
				double width = Math.Abs(shape.Width * Math.Cos(angle)) + Math.Abs(shape.Height * Math.Sin(angle));
				double height = Math.Abs(shape.Width * Math.Sin(angle)) + Math.Abs(shape.Height * Math.Cos(angle));
				double x = shape.Left + (shape.Width - width) / 2;
				double y = shape.Top + (shape.Height - height) / 2;
				left = Math.Min(left, x);
				top = Math.Min(top, y);
				right = Math.Max(right, x + width);
				bottom = Math.Max(bottom, y + height);
			}

			uint id = container.Descendants<P.NonVisualDrawingProperties>().Select(properties => properties.Id == null ? 0U : properties.Id.Value).DefaultIfEmpty(0U).Max() + 1;
			long x0 = OpenXmlHelper.ToEmu((float)left), y0 = OpenXmlHelper.ToEmu((float)top);
			long cx = OpenXmlHelper.ToEmu((float)(right - left)), cy = OpenXmlHelper.ToEmu((float)(bottom - top));
			P.GroupShape group = new P.GroupShape(
				new P.NonVisualGroupShapeProperties(
					new P.NonVisualDrawingProperties() { Id = id, Name = "Group " + (id - 1) },
					new P.NonVisualGroupShapeDrawingProperties(),
					new P.ApplicationNonVisualDrawingProperties()),
				new P.GroupShapeProperties(new A.TransformGroup(
					new A.Offset() { X = x0, Y = y0 }, new A.Extents() { Cx = cx, Cy = cy },
					new A.ChildOffset() { X = x0, Y = y0 }, new A.ChildExtents() { Cx = cx, Cy = cy })));

			container.InsertAfter(group, members[members.Count - 1]);
			foreach (OpenXmlElement member in members)
			{
				member.Remove();
				group.AppendChild(member);
			}
			return new Shape(first.OwnerSlide, first.HostPart, group);
		}
	}

	/// <summary>The outer shadow of a shape (spPr/a:effectLst/a:outerShdw); without one: Size 100, Blur 0, offsets 0.</summary>
	public class ShapeShadowFormat
	{
		private readonly A.OuterShadow shadow;

		internal ShapeShadowFormat(A.OuterShadow shadow)
		{
			this.shadow = shadow;
		}

		/// <summary>Shadow size in percent of the shape.</summary>
		public float Size
		{
			// Size, Blur, OffsetX and OffsetY are read-only in this stub, while PowerPoint's
			// ShadowFormat lets each of them be set.
			get { return shadow == null || shadow.HorizontalRatio == null ? 100f : shadow.HorizontalRatio.Value / 1000f; }
		}

		public float Blur
		{
			get { return shadow == null || shadow.BlurRadius == null ? 0f : OpenXmlHelper.ToPoints(shadow.BlurRadius.Value); }
		}

		public float OffsetX
		{
			get { return (float)(Distance * Math.Cos(Direction)); }
		}

		public float OffsetY
		{
			get { return (float)(Distance * Math.Sin(Direction)); }
		}

		private double Distance
		{
			get { return shadow == null || shadow.Distance == null ? 0 : OpenXmlHelper.ToPoints(shadow.Distance.Value); }
		}

		private double Direction
		{
			get { return shadow == null || shadow.Direction == null ? 0 : shadow.Direction.Value / 60000.0 * Math.PI / 180.0; }
		}
	}

	public class ShapePlaceholderFormat : PlaceholderFormat
	{
		private readonly P.PlaceholderShape placeholder;
		private readonly MsoShapeType containedType;

		internal ShapePlaceholderFormat(P.PlaceholderShape placeholder, MsoShapeType containedType)
		{
			this.placeholder = placeholder;
			this.containedType = containedType;
		}

		/// <summary>From the p:ph type (obj when absent) and orientation.</summary>
		public PpPlaceholderType Type
		{
			get
			{
				bool vertical = placeholder.Orientation != null && placeholder.Orientation.Value == P.DirectionValues.Vertical;
				P.PlaceholderValues type = placeholder.Type != null ? placeholder.Type.Value : P.PlaceholderValues.Object;
				switch (type)
				{
					case P.PlaceholderValues.Title: return vertical ? PpPlaceholderType.ppPlaceholderVerticalTitle : PpPlaceholderType.ppPlaceholderTitle;
					case P.PlaceholderValues.Body: return vertical ? PpPlaceholderType.ppPlaceholderVerticalBody : PpPlaceholderType.ppPlaceholderBody;
					case P.PlaceholderValues.CenteredTitle: return PpPlaceholderType.ppPlaceholderCenterTitle;
					case P.PlaceholderValues.SubTitle: return PpPlaceholderType.ppPlaceholderSubtitle;
					case P.PlaceholderValues.Chart: return PpPlaceholderType.ppPlaceholderChart;
					case P.PlaceholderValues.Table: return PpPlaceholderType.ppPlaceholderTable;
					case P.PlaceholderValues.ClipArt: return PpPlaceholderType.ppPlaceholderBitmap;
					case P.PlaceholderValues.Diagram: return PpPlaceholderType.ppPlaceholderOrgChart;
					case P.PlaceholderValues.Media: return PpPlaceholderType.ppPlaceholderMediaClip;
					case P.PlaceholderValues.SlideNumber: return PpPlaceholderType.ppPlaceholderSlideNumber;
					case P.PlaceholderValues.Header: return PpPlaceholderType.ppPlaceholderHeader;
					case P.PlaceholderValues.Footer: return PpPlaceholderType.ppPlaceholderFooter;
					case P.PlaceholderValues.DateAndTime: return PpPlaceholderType.ppPlaceholderDate;
					case P.PlaceholderValues.Picture: return PpPlaceholderType.ppPlaceholderPicture;
					case P.PlaceholderValues.SlideImage: return PpPlaceholderType.ppPlaceholderPicture;
					default: return vertical ? PpPlaceholderType.ppPlaceholderVerticalObject : PpPlaceholderType.ppPlaceholderObject;
				}
			}
		}

		public MsoShapeType ContainedType
		{
			get { return containedType; }
		}
	}

	/// <summary>The file a media shape links to; an embedded file has no link.</summary>
	public class ShapeLinkFormat : LinkFormat
	{
		private readonly Shape shape;
		private readonly OpenXmlElement media;

		internal ShapeLinkFormat(Shape shape, OpenXmlElement media)
		{
			this.shape = shape;
			this.media = media;
		}

		public string SourceFullName
		{
			get
			{
				string relationshipId = media == null ? null : media.GetAttributes().Where(attribute => attribute.LocalName == "link").Select(attribute => attribute.Value).FirstOrDefault();
				ExternalRelationship link = relationshipId == null || shape.HostPart == null ? null : shape.HostPart.ExternalRelationships.FirstOrDefault(relationship => relationship.Id == relationshipId);
				if (link == null)
					throw new InvalidOperationException("This shape has no linked file.");
				return link.Uri.IsAbsoluteUri && link.Uri.IsFile ? link.Uri.LocalPath : Uri.UnescapeDataString(link.Uri.OriginalString);
			}
			set { throw new NotSupportedException("The stand-in does not relink files."); }
		}
	}

	/// <summary>Whether the shape is filled: its own spPr fill, else its style's fill reference.</summary>
	public class ShapeFill : FillFormat
	{
		private readonly Shape shape;

		internal ShapeFill(Shape shape)
		{
			this.shape = shape;
		}

		private P.ShapeProperties Properties
		{
			get { return shape.Element.GetFirstChild<P.ShapeProperties>(); }
		}

		private OpenXmlElement OwnFill
		{
			get
			{
				P.ShapeProperties properties = Properties;
				return properties == null ? null : properties.ChildElements.FirstOrDefault(child => child is A.NoFill || child is A.SolidFill || child is A.GradientFill || child is A.BlipFill || child is A.PatternFill || child is A.GroupFill);
			}
		}

		public ColorFormat BackColor
		{
			get
			{
				OpenXmlElement fill = OwnFill;
				OpenXmlElement color = fill is A.SolidFill ? fill.FirstChild : null;
				if (fill == null)
				{
					P.ShapeStyle style = shape.Element.GetFirstChild<P.ShapeStyle>();
					color = style == null || style.FillReference == null ? null : style.FillReference.FirstChild;
				}
				int? rgb = color == null ? null : OpenXmlHelper.ColorOf(color, shape.MasterPart, null);
				return new FillColorFormat(rgb ?? 0xFFFFFF);
			}
			set { throw new NotSupportedException("The stand-in does not recolour fills."); }
		}

		public MsoTriState Visible
		{
			get
			{
				OpenXmlElement fill = OwnFill;
				if (fill != null)
					return fill is A.NoFill ? MsoTriState.msoFalse : MsoTriState.msoTrue;
				P.ShapeStyle style = shape.Element.GetFirstChild<P.ShapeStyle>();
				return style != null && style.FillReference != null && style.FillReference.Index != null && style.FillReference.Index.Value > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			}
			set
			{
				OpenXmlElement fill = OwnFill;
				if (value == MsoTriState.msoTrue)
				{
					if (fill is A.NoFill)
						fill.Remove();
					return;
				}
				if (fill != null)
					fill.Remove();
				P.ShapeProperties properties = Properties;
				OpenXmlElement before = properties.ChildElements.LastOrDefault(child => child is A.Transform2D || child is A.CustomGeometry || child is A.PresetGeometry);
				if (before == null)
					properties.PrependChild(new A.NoFill());
				else
					properties.InsertAfter(new A.NoFill(), before);
			}
		}
	}

	/// <summary>Whether the shape has an outline: its own a:ln fill, else its style's line reference.</summary>
	public class ShapeLine : LineFormat
	{
		private readonly Shape shape;

		internal ShapeLine(Shape shape)
		{
			this.shape = shape;
		}

		private A.Outline Outline
		{
			get
			{
				P.ShapeProperties properties = shape.Element.GetFirstChild<P.ShapeProperties>();
				return properties == null ? null : properties.GetFirstChild<A.Outline>();
			}
		}

		public MsoTriState Visible
		{
			get
			{
				A.Outline outline = Outline;
				OpenXmlElement fill = outline == null ? null : outline.ChildElements.FirstOrDefault(child => child is A.NoFill || child is A.SolidFill || child is A.GradientFill || child is A.PatternFill);
				if (fill != null)
					return fill is A.NoFill ? MsoTriState.msoFalse : MsoTriState.msoTrue;
				P.ShapeStyle style = shape.Element.GetFirstChild<P.ShapeStyle>();
				return style != null && style.LineReference != null && style.LineReference.Index != null && style.LineReference.Index.Value > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			}
			set
			{
				A.Outline outline = Outline;
				if (outline == null)
				{
					if (value == MsoTriState.msoTrue)
						return;
					P.ShapeProperties properties = shape.Element.GetFirstChild<P.ShapeProperties>();
					OpenXmlElement before = properties.ChildElements.LastOrDefault(child => child is A.Transform2D || child is A.CustomGeometry || child is A.PresetGeometry || child is A.NoFill || child is A.SolidFill || child is A.GradientFill || child is A.BlipFill || child is A.PatternFill || child is A.GroupFill);
					outline = before == null ? properties.PrependChild(new A.Outline()) : properties.InsertAfter(new A.Outline(), before);
				}
				foreach (OpenXmlElement fill in outline.ChildElements.Where(child => child is A.NoFill || child is A.SolidFill || child is A.GradientFill || child is A.PatternFill).ToList())
					fill.Remove();
				if (value == MsoTriState.msoFalse)
					outline.PrependChild(new A.NoFill());
			}
		}
	}
}
