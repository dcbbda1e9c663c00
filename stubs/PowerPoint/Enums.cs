// Stand-in for Microsoft PowerPoint's object model (Microsoft.Office.Core / Microsoft.Office.Interop.PowerPoint):
// PowerPoint is a host program with no COM here, so these declarations replace its interop types.
// Enum members keep PowerPoint's own numeric values; only the members the library uses or the
// stand-in returns are declared.
namespace Microsoft.Office.Core
{
	using System;

	/// <summary>Base of the Office core objects.</summary>
	public interface _IMsoDispObj
	{
	}

	public enum MsoTriState
	{
		msoTriStateMixed = -2,
		msoTrue = -1,
		msoFalse = 0,
	}

	public enum MsoShapeType
	{
		msoShapeTypeMixed = -2,
		msoAutoShape = 1,
		msoChart = 3,
		msoFreeform = 5,
		msoGroup = 6,
		msoEmbeddedOLEObject = 7,
		msoLine = 9,
		msoOLEControlObject = 12,
		msoPicture = 13,
		msoPlaceholder = 14,
		msoTextEffect = 15,
		msoMedia = 16,
		msoTextBox = 17,
		msoTable = 19,
		msoSmartArt = 24,
	}

	public enum MsoShadowType
	{
		msoShadowMixed = -2,
	}

	/// <summary>Preset geometries (a:prstGeom) the stand-in recognises; others read as msoShapeNotPrimitive.</summary>
	public enum MsoAutoShapeType
	{
		msoShapeMixed = -2,
		msoShapeRectangle = 1,
		msoShapeParallelogram = 2,
		msoShapeTrapezoid = 3,
		msoShapeDiamond = 4,
		msoShapeRoundedRectangle = 5,
		msoShapeOctagon = 6,
		msoShapeIsoscelesTriangle = 7,
		msoShapeRightTriangle = 8,
		msoShapeOval = 9,
		msoShapeHexagon = 10,
		msoShapeCross = 11,
		msoShapeRegularPentagon = 12,
		msoShapeCan = 13,
		msoShapeCube = 14,
		msoShapeBevel = 15,
		msoShapeFoldedCorner = 16,
		msoShapeSmileyFace = 17,
		msoShapeDonut = 18,
		msoShapeNoSymbol = 19,
		msoShapeBlockArc = 20,
		msoShapeHeart = 21,
		msoShapeLightningBolt = 22,
		msoShapeSun = 23,
		msoShapeMoon = 24,
		msoShapeArc = 25,
		msoShapeDoubleBracket = 26,
		msoShapeDoubleBrace = 27,
		msoShapePlaque = 28,
		msoShapeLeftBracket = 29,
		msoShapeRightBracket = 30,
		msoShapeLeftBrace = 31,
		msoShapeRightBrace = 32,
		msoShapeRightArrow = 33,
		msoShapeLeftArrow = 34,
		msoShapeUpArrow = 35,
		msoShapeDownArrow = 36,
		msoShapeLeftRightArrow = 37,
		msoShapeUpDownArrow = 38,
		msoShapeQuadArrow = 39,
		msoShapeLeftRightUpArrow = 40,
		msoShapeBentArrow = 41,
		msoShapeUTurnArrow = 42,
		msoShapeLeftUpArrow = 43,
		msoShapeBentUpArrow = 44,
		msoShapeCurvedRightArrow = 45,
		msoShapeCurvedLeftArrow = 46,
		msoShapeCurvedUpArrow = 47,
		msoShapeCurvedDownArrow = 48,
		msoShapeStripedRightArrow = 49,
		msoShapeNotchedRightArrow = 50,
		msoShapePentagon = 51,
		msoShapeChevron = 52,
		msoShapeRightArrowCallout = 53,
		msoShapeLeftArrowCallout = 54,
		msoShapeUpArrowCallout = 55,
		msoShapeDownArrowCallout = 56,
		msoShapeLeftRightArrowCallout = 57,
		msoShapeUpDownArrowCallout = 58,
		msoShapeQuadArrowCallout = 59,
		msoShapeCircularArrow = 60,
		msoShape5pointStar = 92,
		msoShapeNotPrimitive = 138,
	}
}

namespace Microsoft.Office.Interop.PowerPoint
{
	using System;

	/// <summary>Base of PowerPoint's collections.</summary>
	public interface Collection : System.Collections.IEnumerable
	{
		/// <summary>
		/// This stub's Collection declares only Count and enumeration, without the Item method of
		/// PowerPoint's Collection, so each collection that needs indexing declares its own
		/// indexer.
		/// </summary>
		int Count { get; }
	}

	public enum PpPlaceholderType
	{
		ppPlaceholderMixed = -2,
		ppPlaceholderTitle = 1,
		ppPlaceholderBody = 2,
		ppPlaceholderCenterTitle = 3,
		ppPlaceholderSubtitle = 4,
		ppPlaceholderVerticalTitle = 5,
		ppPlaceholderVerticalBody = 6,
		ppPlaceholderObject = 7,
		ppPlaceholderChart = 8,
		ppPlaceholderBitmap = 9,
		ppPlaceholderMediaClip = 10,
		ppPlaceholderOrgChart = 11,
		ppPlaceholderTable = 12,
		ppPlaceholderSlideNumber = 13,
		ppPlaceholderHeader = 14,
		ppPlaceholderFooter = 15,
		ppPlaceholderDate = 16,
		ppPlaceholderVerticalObject = 17,
		ppPlaceholderPicture = 18,
	}

	public enum PpSlideLayout
	{
		ppLayoutBlank = 12,
	}

	public enum PpSaveAsFileType
	{
		ppSaveAsOpenXMLPresentation = 24,
	}

	public enum PpMediaType
	{
		ppMediaTypeMixed = -2,
		ppMediaTypeOther = 1,
		ppMediaTypeSound = 2,
		ppMediaTypeMovie = 3,
	}

	public enum PpShapeFormat
	{
		ppShapeFormatGIF = 0,
		ppShapeFormatJPG = 1,
		ppShapeFormatPNG = 2,
		ppShapeFormatBMP = 3,
		ppShapeFormatWMF = 4,
		ppShapeFormatEMF = 5,
	}

	public enum PpExportMode
	{
		ppRelativeToSlide = 1,
		ppClipRelativeToSlide = 2,
		ppScaleToFit = 3,
		ppScaleXY = 4,
	}

	public enum PpPasteDataType
	{
		ppPasteDefault = 0,
		ppPastePNG = 6,
	}

	/// <summary>Slide transitions (p:transition) the stand-in recognises.</summary>
	public enum PpEntryEffect
	{
		ppEffectMixed = -2,
		ppEffectNone = 0,
		ppEffectCut = 257,
		ppEffectCutThroughBlack = 258,
		ppEffectRandom = 513,
		ppEffectBlindsHorizontal = 769,
		ppEffectBlindsVertical = 770,
		ppEffectCheckerboardAcross = 1025,
		ppEffectCheckerboardDown = 1026,
		ppEffectCoverLeft = 1281,
		ppEffectCoverUp = 1282,
		ppEffectCoverRight = 1283,
		ppEffectCoverDown = 1284,
		ppEffectCoverLeftUp = 1285,
		ppEffectCoverRightUp = 1286,
		ppEffectCoverLeftDown = 1287,
		ppEffectCoverRightDown = 1288,
		ppEffectDissolve = 1537,
		ppEffectFade = 1793,
		ppEffectUncoverLeft = 2049,
		ppEffectUncoverUp = 2050,
		ppEffectUncoverRight = 2051,
		ppEffectUncoverDown = 2052,
		ppEffectUncoverLeftUp = 2053,
		ppEffectUncoverRightUp = 2054,
		ppEffectUncoverLeftDown = 2055,
		ppEffectUncoverRightDown = 2056,
		ppEffectRandomBarsHorizontal = 2305,
		ppEffectRandomBarsVertical = 2306,
		ppEffectStripsUpLeft = 2561,
		ppEffectStripsUpRight = 2562,
		ppEffectStripsDownLeft = 2563,
		ppEffectStripsDownRight = 2564,
		ppEffectWipeLeft = 2817,
		ppEffectWipeUp = 2818,
		ppEffectWipeRight = 2819,
		ppEffectWipeDown = 2820,
		ppEffectBoxOut = 3073,
		ppEffectBoxIn = 3074,
		ppEffectSplitHorizontalOut = 3585,
		ppEffectSplitHorizontalIn = 3586,
		ppEffectSplitVerticalOut = 3587,
		ppEffectSplitVerticalIn = 3588,
		ppEffectCircleOut = 3845,
		ppEffectDiamondOut = 3846,
		ppEffectCombHorizontal = 3847,
		ppEffectCombVertical = 3848,
		ppEffectFadeSmoothly = 3849,
	}
}
