// Stand-in for Microsoft PowerPoint's Slide object with its notes page, transition, design, layout and
// background (Microsoft.Office.Interop.PowerPoint), read from the slide part of the .pptx.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Drawing;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Packaging;
	using Microsoft.Office.Core;
	using A = DocumentFormat.OpenXml.Drawing;
	using P = DocumentFormat.OpenXml.Presentation;

	public class Slide
	{
		internal readonly Presentation OwnerPresentation;
		internal readonly SlidePart Part;

		internal Slide(Presentation presentation, SlidePart part)
		{
			OwnerPresentation = presentation;
			Part = part;
		}

		private P.SlideId SlideIdElement
		{
			get
			{
				string relationshipId = OwnerPresentation.Part.GetIdOfPart(Part);
				return OwnerPresentation.Part.Presentation.SlideIdList.Elements<P.SlideId>().First(id => id.RelationshipId == relationshipId);
			}
		}

		/// <summary>1-based position in the presentation.</summary>
		public int SlideIndex
		{
			get { return OwnerPresentation.Part.Presentation.SlideIdList.Elements<P.SlideId>().ToList().IndexOf(SlideIdElement) + 1; }
		}

		/// <summary>The p:sldId id.</summary>
		public int SlideID
		{
			get { return (int)SlideIdElement.Id.Value; }
		}

		public Shapes Shapes
		{
			get { return new Shapes(this, Part, Part.Slide.CommonSlideData.ShapeTree); }
		}

		/// <summary>The notes slide; without one its shape collection is empty.</summary>
		public SlideRange NotesPage
		{
			get
			{
				NotesSlidePart notesPart = Part.NotesSlidePart;
				P.ShapeTree tree = notesPart == null ? null : notesPart.NotesSlide.CommonSlideData.ShapeTree;
				return new SlideRange(new Shapes(this, notesPart, tree));
			}
		}

		public SlideShowTransition SlideShowTransition
		{
			get { return new SlideShowTransition(Part.Slide); }
		}

		public TimeLine TimeLine
		{
			get { return new TimeLine(this); }
		}

		private SlideLayoutPart LayoutPart
		{
			get { return Part.SlideLayoutPart; }
		}

		private SlideMasterPart MasterPart
		{
			get { return LayoutPart == null ? null : LayoutPart.SlideMasterPart; }
		}

		/// <summary>msoFalse only when the slide has a background of its own.</summary>
		public MsoTriState FollowMasterBackground
		{
			// PowerPoint also lets this property be set; this stub has only a getter, which checks
			// whether p:bg is present.
			get { return Part.Slide.CommonSlideData.Background == null ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
		}

		public Design Design
		{
			get
			{
				int index = 0;
				if (MasterPart != null)
				{
					string relationshipId = OwnerPresentation.Part.GetIdOfPart(MasterPart);
					index = OwnerPresentation.Part.Presentation.SlideMasterIdList.Elements<P.SlideMasterId>().ToList().FindIndex(id => id.RelationshipId == relationshipId) + 1;
				}
				return new SlideDesign(index);
			}
		}

		public Master Master
		{
			get { return new Master(OwnerPresentation, MasterPart); }
		}

		public CustomLayout CustomLayout
		{
			get
			{
				int index = 0;
				if (MasterPart != null && LayoutPart != null)
				{
					string relationshipId = MasterPart.GetIdOfPart(LayoutPart);
					index = MasterPart.SlideMaster.SlideLayoutIdList.Elements<P.SlideLayoutId>().ToList().FindIndex(id => id.RelationshipId == relationshipId) + 1;
				}
				return new SlideCustomLayout(index);
			}
		}

		public SlideBackground Background
		{
			get { return new SlideBackground(new BackgroundFill(BackgroundColor)); }
		}

		/// <summary>The fill colour of the slide's own background, else its layout's, else its master's.</summary>
		internal int BackgroundColor
		{
			get
			{
				P.Background background = Part.Slide.CommonSlideData.Background;
				if (background == null && LayoutPart != null)
					background = LayoutPart.SlideLayout.CommonSlideData.Background;
				if (background == null && MasterPart != null)
					background = MasterPart.SlideMaster.CommonSlideData.Background;

				OpenXmlElement color = null;
				if (background != null && background.BackgroundProperties != null)
				{
					OpenXmlElement fill = background.BackgroundProperties.FirstChild;
					if (fill is A.SolidFill)
						color = fill.FirstChild;
					else if (fill is A.GradientFill)
						color = fill.Descendants<A.GradientStop>().Select(stop => stop.FirstChild).FirstOrDefault();
				}
				else if (background != null && background.BackgroundStyleReference != null)
					color = background.BackgroundStyleReference.FirstChild;

				int? rgb = color == null ? null : OpenXmlHelper.ColorOf(color, MasterPart, Part.Slide.ColorMapOverride);
				if (rgb == null && color == null)
					rgb = OpenXmlHelper.SchemeColor(A.SchemeColorValues.Background1, MasterPart, Part.Slide.ColorMapOverride);
				return rgb ?? 0xFFFFFF;
			}
		}

		/// <summary>Writes a blank image in the slide's background colour, of the given size or else the slide's size in points.</summary>
		public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0)
		{
			// PowerPoint draws the slide's shapes into the exported file; this stub fills the
			// whole image with BackgroundColor alone, so no slide content appears in it.
			int width = ScaleWidth > 0 ? ScaleWidth : (int)Math.Round(OwnerPresentation.SlideWidthPoints);
			int height = ScaleHeight > 0 ? ScaleHeight : (int)Math.Round(OwnerPresentation.SlideHeightPoints);
			int rgb = BackgroundColor;
			OpenXmlHelper.WriteBlankImage(FileName, OpenXmlHelper.FormatOf(FilterName), width, height, Color.FromArgb(rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF));
		}
	}

	/// <summary>The notes page of a slide, as Slide.NotesPage returns it.</summary>
	public class SlideRange
	{
		private readonly Shapes shapes;

		internal SlideRange(Shapes shapes)
		{
			this.shapes = shapes;
		}

		public Shapes Shapes
		{
			get { return shapes; }
		}
	}

	public class SlideShowTransition
	{
		private readonly P.Slide slide;

		internal SlideShowTransition(P.Slide slide)
		{
			this.slide = slide;
		}

		/// <summary>The effect of the slide's p:transition; ppEffectNone without one, ppEffectMixed for one not listed.</summary>
		public PpEntryEffect EntryEffect
		{
			// EntryEffect is read-only here, while PowerPoint also lets it be set, and this stub
			// reads no other transition settings such as duration or speed.
			get
			{
				// A transition inside mc:AlternateContent is read from its fallback, which holds the plain p:transition.
				P.Transition transition = slide.Descendants<P.Transition>().LastOrDefault();
				if (transition == null)
					return PpEntryEffect.ppEffectNone;

				OpenXmlElement effect = transition.ChildElements.FirstOrDefault(child => child.LocalName != "sndAc" && child.LocalName != "extLst");
				if (effect == null)
					return PpEntryEffect.ppEffectNone;

				string direction = Attribute(effect, "dir");
				bool vertical = direction == "vert";
				switch (effect.LocalName)
				{
					case "cut": return Attribute(effect, "thruBlk") == "1" || Attribute(effect, "thruBlk") == "true" ? PpEntryEffect.ppEffectCutThroughBlack : PpEntryEffect.ppEffectCut;
					case "fade": return Attribute(effect, "thruBlk") == "1" || Attribute(effect, "thruBlk") == "true" ? PpEntryEffect.ppEffectFade : PpEntryEffect.ppEffectFadeSmoothly;
					case "random": return PpEntryEffect.ppEffectRandom;
					case "dissolve": return PpEntryEffect.ppEffectDissolve;
					case "circle": return PpEntryEffect.ppEffectCircleOut;
					case "diamond": return PpEntryEffect.ppEffectDiamondOut;
					case "blinds": return vertical ? PpEntryEffect.ppEffectBlindsVertical : PpEntryEffect.ppEffectBlindsHorizontal;
					case "checker": return vertical ? PpEntryEffect.ppEffectCheckerboardDown : PpEntryEffect.ppEffectCheckerboardAcross;
					case "randomBar": return vertical ? PpEntryEffect.ppEffectRandomBarsVertical : PpEntryEffect.ppEffectRandomBarsHorizontal;
					case "comb": return vertical ? PpEntryEffect.ppEffectCombVertical : PpEntryEffect.ppEffectCombHorizontal;
					case "zoom": return direction == "in" ? PpEntryEffect.ppEffectBoxIn : PpEntryEffect.ppEffectBoxOut;
					case "cover": return Side(direction, PpEntryEffect.ppEffectCoverLeft, PpEntryEffect.ppEffectCoverUp, PpEntryEffect.ppEffectCoverRight, PpEntryEffect.ppEffectCoverDown, PpEntryEffect.ppEffectCoverLeftUp, PpEntryEffect.ppEffectCoverRightUp, PpEntryEffect.ppEffectCoverLeftDown, PpEntryEffect.ppEffectCoverRightDown);
					case "pull": return Side(direction, PpEntryEffect.ppEffectUncoverLeft, PpEntryEffect.ppEffectUncoverUp, PpEntryEffect.ppEffectUncoverRight, PpEntryEffect.ppEffectUncoverDown, PpEntryEffect.ppEffectUncoverLeftUp, PpEntryEffect.ppEffectUncoverRightUp, PpEntryEffect.ppEffectUncoverLeftDown, PpEntryEffect.ppEffectUncoverRightDown);
					case "wipe": return Side(direction, PpEntryEffect.ppEffectWipeLeft, PpEntryEffect.ppEffectWipeUp, PpEntryEffect.ppEffectWipeRight, PpEntryEffect.ppEffectWipeDown, PpEntryEffect.ppEffectWipeLeft, PpEntryEffect.ppEffectWipeUp, PpEntryEffect.ppEffectWipeLeft, PpEntryEffect.ppEffectWipeDown);
					case "strips": return Side(direction ?? "lu", PpEntryEffect.ppEffectStripsUpLeft, PpEntryEffect.ppEffectStripsUpLeft, PpEntryEffect.ppEffectStripsUpRight, PpEntryEffect.ppEffectStripsDownLeft, PpEntryEffect.ppEffectStripsUpLeft, PpEntryEffect.ppEffectStripsUpRight, PpEntryEffect.ppEffectStripsDownLeft, PpEntryEffect.ppEffectStripsDownRight);
					case "split":
						bool inward = direction == "in";
						return Attribute(effect, "orient") == "vert"
							? (inward ? PpEntryEffect.ppEffectSplitVerticalIn : PpEntryEffect.ppEffectSplitVerticalOut)
							: (inward ? PpEntryEffect.ppEffectSplitHorizontalIn : PpEntryEffect.ppEffectSplitHorizontalOut);
					default: return PpEntryEffect.ppEffectMixed;
				}
			}
		}

		private static string Attribute(OpenXmlElement element, string name)
		{
			return element.GetAttributes().Where(attribute => attribute.LocalName == name).Select(attribute => attribute.Value).FirstOrDefault();
		}

		private static PpEntryEffect Side(string direction, PpEntryEffect left, PpEntryEffect up, PpEntryEffect right, PpEntryEffect down, PpEntryEffect leftUp, PpEntryEffect rightUp, PpEntryEffect leftDown, PpEntryEffect rightDown)
		{
			switch (direction)
			{
				case "u": return up;
				case "r": return right;
				case "d": return down;
				case "lu": return leftUp;
				case "ru": return rightUp;
				case "ld": return leftDown;
				case "rd": return rightDown;
				default: return left;
			}
		}
	}

	public class SlideDesign : Design
	{
		private readonly int index;

		internal SlideDesign(int index)
		{
			this.index = index;
		}

		public int Index
		{
			get { return index; }
		}
	}

	public class SlideCustomLayout : CustomLayout
	{
		private readonly int index;

		internal SlideCustomLayout(int index)
		{
			this.index = index;
		}

		public int Index
		{
			get { return index; }
		}
	}

	/// <summary>The slide background, as Slide.Background returns it.</summary>
	public class SlideBackground
	{
		private readonly FillFormat fill;

		internal SlideBackground(FillFormat fill)
		{
			this.fill = fill;
		}

		public FillFormat Fill
		{
			get { return fill; }
		}
	}

	public class BackgroundFill : FillFormat
	{
		private ColorFormat backColor;
		private MsoTriState visible = MsoTriState.msoTrue;

		internal BackgroundFill(int rgb)
		{
			backColor = new FillColorFormat(rgb);
		}

		public ColorFormat BackColor
		{
			get { return backColor; }
			// Setting BackColor or Visible only stores the value in this object, unlike
			// PowerPoint, where it changes the slide's fill; a later Background call reads the XML
			// again.
			set { backColor = value; }
		}

		public MsoTriState Visible
		{
			get { return visible; }
			set { visible = value; }
		}
	}

	/// <summary>A fill colour as PowerPoint packs it (0x00BBGGRR).</summary>
	public class FillColorFormat : ColorFormat
	{
		private int rgb;

		internal FillColorFormat(int rgb)
		{
			this.rgb = rgb;
		}

		public int RGB
		{
			get { return rgb; }
			// Setting RGB only changes this field and leaves the slide part as it was, unlike
			// PowerPoint, where it recolours the background.
			set { rgb = value; }
		}
	}
}
