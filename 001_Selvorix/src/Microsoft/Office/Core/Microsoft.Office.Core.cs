/*
 * Declares the managed views of Office core and PowerPoint COM types that the program uses to read
 * and change slides, shapes, text and animations. Each interface carries ComImport, a Guid and
 * TypeIdentifier, so the runtime binds it to the COM interface with that IID and treats it as the
 * same type as any other declaration with the same identity. Each enum carries TypeIdentifier with
 * a type library scope and a full name, for the same equivalence. Callers walk the object graph
 * through getters that return further interfaces, for example Effect to EffectParameters to
 * ColorFormat, and every member is dispatched by its declared DispId. None of these types holds
 * state of its own.
 */
namespace Microsoft.Office.Core
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	/// <summary>
	/// The interface used to identify Microsoft.Office.Core.ShadowFormat
	/// </summary>
	[TypeIdentifier()] [Guid("000C031B-0000-0000-C000-000000000046")] [ComImport()] public interface ShadowFormat : _IMsoDispObj
	{
		// Properties

		[DispId(105)]
		MsoShadowType Type {[DispId(105)] get; [DispId(105)] [param: In] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Core.TextRange2
	/// </summary>
	[TypeIdentifier()] [Guid("000C0397-0000-0000-C000-000000000046")] [DefaultMember("Text")] [ComImport()] public interface TextRange2 : _IMsoDispObj, System.Collections.IEnumerable
	{
		/// <summary>
		/// Read-only, because no setter is declared. The getter marshals the returned COM pointer
		/// as an interface, so the caller gets a runtime-callable wrapper typed as Font2 rather
		/// than a raw pointer.
		/// </summary>
		[DispId(11)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Core.Font2 Font{[DispId(11)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
	}
}

namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	/// <summary>
	/// The enumeration used to declare the values of Microsoft.Office.Interop.PowerPoint.MsoAnimDirection
	/// </summary>
	[Guid("9D777915-EB83-4F30-AAE5-D96DB9A3CF7A")] [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.MsoAnimDirection" )] public enum MsoAnimDirection
	{
		/// <summary>
		/// These numbers cross to COM as the enum's underlying int, so each value must stay exactly
		/// as written; renaming a member is harmless, but renumbering or inserting one shifts what
		/// PowerPoint receives. The values run without gaps from 0 to 44.
		/// </summary>
		msoAnimDirectionNone = 0,
		msoAnimDirectionUp = 1,
		msoAnimDirectionRight = 2,
		msoAnimDirectionDown = 3,
		msoAnimDirectionLeft = 4,
		/// <summary>
		/// Declared with the plain value 5 in the same sequence as its neighbours; it is not a bit
		/// pattern, so code should compare it for equality and not use it with bitwise AND.
		/// </summary>
		msoAnimDirectionOrdinalMask = 5,
		msoAnimDirectionUpLeft = 6,
		msoAnimDirectionUpRight = 7,
		msoAnimDirectionDownRight = 8,
		msoAnimDirectionDownLeft = 9,
		msoAnimDirectionTop = 10,
		msoAnimDirectionBottom = 11,
		msoAnimDirectionTopLeft = 12,
		msoAnimDirectionTopRight = 13,
		msoAnimDirectionBottomRight = 14,
		msoAnimDirectionBottomLeft = 15,
		/// <summary>
		/// The values from here to 57 continue the same contiguous run; a cast such as
		/// (MsoAnimDirection)16 yields msoAnimDirectionHorizontal.
		/// </summary>
		msoAnimDirectionHorizontal = 16,
		msoAnimDirectionVertical = 17,
		msoAnimDirectionAcross = 18,
		msoAnimDirectionIn = 19,
		msoAnimDirectionOut = 20,
		msoAnimDirectionClockwise = 21,
		msoAnimDirectionCounterclockwise = 22,
		msoAnimDirectionHorizontalIn = 23,
		msoAnimDirectionHorizontalOut = 24,
		msoAnimDirectionVerticalIn = 25,
		msoAnimDirectionVerticalOut = 26,
		msoAnimDirectionSlightly = 27,
		msoAnimDirectionCenter = 28,
		msoAnimDirectionInSlightly = 29,
		msoAnimDirectionInCenter = 30,
		msoAnimDirectionInBottom = 31,
		msoAnimDirectionOutSlightly = 32,
		msoAnimDirectionOutCenter = 33,
		msoAnimDirectionOutBottom = 34,
		/// <summary>
		/// The Font-named members, 35 to 40, share this enum with the spatial ones, so a Direction
		/// property typed with this enum can carry either kind of value.
		/// </summary>
		msoAnimDirectionFontBold = 35,
		msoAnimDirectionFontItalic = 36,
		msoAnimDirectionFontUnderline = 37,
		msoAnimDirectionFontStrikethrough = 38,
		msoAnimDirectionFontShadow = 39,
		msoAnimDirectionFontAllCaps = 40,
		msoAnimDirectionInstant = 41,
		msoAnimDirectionGradual = 42,
		/// <summary>
		/// The last two members, 43 and 44, close the range; an int outside 0 to 44 still casts to
		/// this enum without error, but it matches no named member.
		/// </summary>
		msoAnimDirectionCycleClockwise = 43,
		msoAnimDirectionCycleCounterclockwise = 44,
	}

	/// <summary>
	/// The enumeration used to declare the values of Microsoft.Office.Interop.PowerPoint.MsoAnimEffect
	/// </summary>
	[Guid("4927EA82-23FB-4F6F-9C8B-4204CEB23D21")] [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.MsoAnimEffect" )] public enum MsoAnimEffect
	{
		/// <summary>
		/// Passed to COM as the underlying int, like every enum here. The values run without gaps
		/// from 0 to 150, so a member's value is its position in the list; for example,
		/// msoAnimEffectFade is the eleventh entry and has the value 10.
		/// </summary>
		msoAnimEffectCustom = 0,
		msoAnimEffectAppear = 1,
		msoAnimEffectFly = 2,
		msoAnimEffectBlinds = 3,
		msoAnimEffectBox = 4,
		msoAnimEffectCheckerboard = 5,
		msoAnimEffectCircle = 6,
		msoAnimEffectCrawl = 7,
		msoAnimEffectDiamond = 8,
		msoAnimEffectDissolve = 9,
		msoAnimEffectFade = 10,
		msoAnimEffectFlashOnce = 11,
		msoAnimEffectPeek = 12,
		msoAnimEffectPlus = 13,
		msoAnimEffectRandomBars = 14,
		msoAnimEffectSpiral = 15,
		msoAnimEffectSplit = 16,
		msoAnimEffectStretch = 17,
		msoAnimEffectStrips = 18,
		msoAnimEffectSwivel = 19,
		msoAnimEffectWedge = 20,
		msoAnimEffectWheel = 21,
		msoAnimEffectWipe = 22,
		msoAnimEffectZoom = 23,
		/// <summary>
		/// Sits in the middle of the range with the ordinary value 24, so range checks over these
		/// values must not assume any grouping by meaning.
		/// </summary>
		msoAnimEffectRandomEffects = 24,
		msoAnimEffectBoomerang = 25,
		msoAnimEffectBounce = 26,
		msoAnimEffectColorReveal = 27,
		msoAnimEffectCredits = 28,
		msoAnimEffectEaseIn = 29,
		msoAnimEffectFloat = 30,
		msoAnimEffectGrowAndTurn = 31,
		msoAnimEffectLightSpeed = 32,
		msoAnimEffectPinwheel = 33,
		msoAnimEffectRiseUp = 34,
		msoAnimEffectSwish = 35,
		msoAnimEffectThinLine = 36,
		msoAnimEffectUnfold = 37,
		msoAnimEffectWhip = 38,
		msoAnimEffectAscend = 39,
		msoAnimEffectCenterRevolve = 40,
		msoAnimEffectFadedSwivel = 41,
		msoAnimEffectDescend = 42,
		msoAnimEffectSling = 43,
		msoAnimEffectSpinner = 44,
		msoAnimEffectStretchy = 45,
		msoAnimEffectZip = 46,
		msoAnimEffectArcUp = 47,
		msoAnimEffectFadedZoom = 48,
		msoAnimEffectGlide = 49,
		msoAnimEffectExpand = 50,
		msoAnimEffectFlip = 51,
		msoAnimEffectShimmer = 52,
		msoAnimEffectFold = 53,
		/// <summary>
		/// The Change-named members run from here to 58 and continue at 60; 59 in between is
		/// msoAnimEffectGrowShrink, so these names do not form an unbroken block.
		/// </summary>
		msoAnimEffectChangeFillColor = 54,
		msoAnimEffectChangeFont = 55,
		msoAnimEffectChangeFontColor = 56,
		msoAnimEffectChangeFontSize = 57,
		msoAnimEffectChangeFontStyle = 58,
		msoAnimEffectGrowShrink = 59,
		msoAnimEffectChangeLineColor = 60,
		msoAnimEffectSpin = 61,
		msoAnimEffectTransparency = 62,
		msoAnimEffectBoldFlash = 63,
		msoAnimEffectBlast = 64,
		msoAnimEffectBoldReveal = 65,
		msoAnimEffectBrushOnColor = 66,
		msoAnimEffectBrushOnUnderline = 67,
		msoAnimEffectColorBlend = 68,
		msoAnimEffectColorWave = 69,
		msoAnimEffectComplementaryColor = 70,
		msoAnimEffectComplementaryColor2 = 71,
		msoAnimEffectContrastingColor = 72,
		msoAnimEffectDarken = 73,
		msoAnimEffectDesaturate = 74,
		msoAnimEffectFlashBulb = 75,
		msoAnimEffectFlicker = 76,
		msoAnimEffectGrowWithColor = 77,
		msoAnimEffectLighten = 78,
		msoAnimEffectStyleEmphasis = 79,
		msoAnimEffectTeeter = 80,
		msoAnimEffectVerticalGrow = 81,
		msoAnimEffectWave = 82,
		/// <summary>
		/// The three Media members hold 83 to 85, while msoAnimEffectMediaPlayFromBookmark sits
		/// apart at 150, so a check such as value &gt;= 83 &amp;&amp; value &lt;= 85 misses that
		/// one.
		/// </summary>
		msoAnimEffectMediaPlay = 83,
		msoAnimEffectMediaPause = 84,
		msoAnimEffectMediaStop = 85,
		/// <summary>
		/// The Path-named members start here at 86 and run contiguously to 149, the value of
		/// msoAnimEffectPathRight.
		/// </summary>
		msoAnimEffectPathCircle = 86,
		msoAnimEffectPathRightTriangle = 87,
		msoAnimEffectPathDiamond = 88,
		msoAnimEffectPathHexagon = 89,
		msoAnimEffectPath5PointStar = 90,
		msoAnimEffectPathCrescentMoon = 91,
		msoAnimEffectPathSquare = 92,
		msoAnimEffectPathTrapezoid = 93,
		msoAnimEffectPathHeart = 94,
		msoAnimEffectPathOctagon = 95,
		msoAnimEffectPath6PointStar = 96,
		msoAnimEffectPathFootball = 97,
		msoAnimEffectPathEqualTriangle = 98,
		msoAnimEffectPathParallelogram = 99,
		msoAnimEffectPathPentagon = 100,
		msoAnimEffectPath4PointStar = 101,
		msoAnimEffectPath8PointStar = 102,
		msoAnimEffectPathTeardrop = 103,
		msoAnimEffectPathPointyStar = 104,
		msoAnimEffectPathCurvedSquare = 105,
		msoAnimEffectPathCurvedX = 106,
		msoAnimEffectPathVerticalFigure8 = 107,
		msoAnimEffectPathCurvyStar = 108,
		msoAnimEffectPathLoopdeLoop = 109,
		msoAnimEffectPathBuzzsaw = 110,
		msoAnimEffectPathHorizontalFigure8 = 111,
		msoAnimEffectPathPeanut = 112,
		msoAnimEffectPathFigure8Four = 113,
		msoAnimEffectPathNeutron = 114,
		msoAnimEffectPathSwoosh = 115,
		msoAnimEffectPathBean = 116,
		msoAnimEffectPathPlus = 117,
		msoAnimEffectPathInvertedTriangle = 118,
		msoAnimEffectPathInvertedSquare = 119,
		msoAnimEffectPathLeft = 120,
		msoAnimEffectPathTurnRight = 121,
		msoAnimEffectPathArcDown = 122,
		msoAnimEffectPathZigzag = 123,
		msoAnimEffectPathSCurve2 = 124,
		msoAnimEffectPathSineWave = 125,
		msoAnimEffectPathBounceLeft = 126,
		msoAnimEffectPathDown = 127,
		msoAnimEffectPathTurnUp = 128,
		msoAnimEffectPathArcUp = 129,
		msoAnimEffectPathHeartbeat = 130,
		msoAnimEffectPathSpiralRight = 131,
		msoAnimEffectPathWave = 132,
		msoAnimEffectPathCurvyLeft = 133,
		msoAnimEffectPathDiagonalDownRight = 134,
		msoAnimEffectPathTurnDown = 135,
		msoAnimEffectPathArcLeft = 136,
		msoAnimEffectPathFunnel = 137,
		msoAnimEffectPathSpring = 138,
		msoAnimEffectPathBounceRight = 139,
		msoAnimEffectPathSpiralLeft = 140,
		msoAnimEffectPathDiagonalUpRight = 141,
		msoAnimEffectPathTurnUpRight = 142,
		msoAnimEffectPathArcRight = 143,
		msoAnimEffectPathSCurve1 = 144,
		msoAnimEffectPathDecayingWave = 145,
		msoAnimEffectPathCurvyRight = 146,
		msoAnimEffectPathStairsDown = 147,
		msoAnimEffectPathUp = 148,
		msoAnimEffectPathRight = 149,
		/// <summary>
		/// The highest value in the enum. An int above 150 still casts to MsoAnimEffect, but it
		/// matches no named member.
		/// </summary>
		msoAnimEffectMediaPlayFromBookmark = 150,
	}

	/// <summary>
	/// The enumeration used to declare the values of Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType
	/// </summary>
	[Guid("45F2ED98-F126-47EF-9521-420DD5D364AF")] [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType" )] public enum MsoAnimTriggerType
	{
		/// <summary>
		/// The only negative value in this enum. Code that tests for a valid trigger with value
		/// &gt; 0 will treat both this member and msoAnimTriggerNone as not set.
		/// </summary>
		msoAnimTriggerMixed = -1,
		msoAnimTriggerNone = 0,
		msoAnimTriggerOnPageClick = 1,
		/// <summary>
		/// WithPrevious (2) and AfterPrevious (3) are adjacent ints, so any arithmetic or ordering
		/// on these values must keep them in this order.
		/// </summary>
		msoAnimTriggerWithPrevious = 2,
		msoAnimTriggerAfterPrevious = 3,
		msoAnimTriggerOnShapeClick = 4,
		/// <summary>
		/// The highest value, 5; the enum covers -1 and then 0 to 5.
		/// </summary>
		msoAnimTriggerOnMediaBookmark = 5,
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.ActionSetting
	/// </summary>
	[TypeIdentifier()] [Guid("9149348D-5A91-11CF-8700-00AA0060263B")] [ComImport()] public interface ActionSetting
	{
		// Properties

		[DispId(2003)]
		Microsoft.Office.Interop.PowerPoint.PpActionType Action {[DispId(2003)] get; [DispId(2003)] [param: In] set; }
		/// <summary>
		/// Read-only: the Hyperlink object itself cannot be replaced through this property, only
		/// changed through its own Address and SubAddress setters. It uses DispId 2008 of
		/// ActionSetting, which is unrelated to DispId 2008 on BulletFormat.Type, because DispIds
		/// are scoped to each interface.
		/// </summary>
		[DispId(2008)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.Hyperlink Hyperlink{[DispId(2008)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.ActionSettings
	/// </summary>
	[TypeIdentifier()] [Guid("9149348C-5A91-11CF-8700-00AA0060263B")] [ComImport()] public interface ActionSettings : Microsoft.Office.Interop.PowerPoint.Collection, System.Collections.IEnumerable
	{
		// Default Indexed Parameterized Property

		[DispId(0)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.ActionSetting this[[In] Microsoft.Office.Interop.PowerPoint.PpMouseActivation Index]{[DispId(0)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
	}

	/// <summary>
	/// The enumeration used to declare the values of Microsoft.Office.Interop.PowerPoint.PpActionType
	/// </summary>
	[Guid("EB78AE17-FAD3-4EDF-8A0B-0A379069749B")] [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpActionType" )] public enum PpActionType
	{
		/// <summary>
		/// The value -2 lies outside the contiguous run 0 to 12 that follows, so range checks such
		/// as value &gt;= 0 exclude it.
		/// </summary>
		ppActionMixed = -2,
		ppActionNone = 0,
		ppActionNextSlide = 1,
		ppActionPreviousSlide = 2,
		ppActionFirstSlide = 3,
		ppActionLastSlide = 4,
		ppActionLastSlideViewed = 5,
		ppActionEndShow = 6,
		/// <summary>
		/// The value 7 pairs with ActionSetting.Hyperlink; the Hyperlink getter is available
		/// whatever the Action value is, because the interface places no such constraint.
		/// </summary>
		ppActionHyperlink = 7,
		ppActionRunMacro = 8,
		ppActionRunProgram = 9,
		ppActionNamedSlideShow = 10,
		ppActionOLEVerb = 11,
		/// <summary>
		/// The highest value, 12; the enum covers -2 and then 0 to 12.
		/// </summary>
		ppActionPlay = 12,
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.BulletFormat
	/// </summary>
	[TypeIdentifier()] [Guid("91493497-5A91-11CF-8700-00AA0060263B")] [DefaultMember("Visible")] [ComImport()] public interface BulletFormat
	{
		// Properties

		[DispId(2003)]
		int Character {[DispId(2003)] get; [DispId(2003)] [param: In] set; }
		/// <summary>
		/// The property itself has no DispId; the ids 2008 on the getter and setter are what the
		/// dispatch uses. The same pattern repeats on many properties below.
		/// </summary>
		Microsoft.Office.Interop.PowerPoint.PpBulletType Type {[DispId(2008)] get; [DispId(2008)] [param: In] set; }
		/// <summary>
		/// Typed with PpNumberedBulletStyle, so assignments pass that enum's underlying int across
		/// COM unchanged.
		/// </summary>
		Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle Style {[DispId(2009)] get; [DispId(2009)] [param: In] set; }
		/// <summary>
		/// Read-only int, with no setter declared.
		/// </summary>
		[DispId(2012)] int Number{[DispId(2012)] get; }
	}

	/// <summary>
	/// The enumeration used to declare the values of Microsoft.Office.Interop.PowerPoint.PpBulletType
	/// </summary>
	[Guid("66B3A5BE-C68B-42E2-8EF9-A5BD49AF516B")] [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpBulletType" )] public enum PpBulletType
	{
		/// <summary>
		/// Uses -2, like ppActionMixed, and lies below the 0 to 3 run, so value &gt;= 0 checks
		/// exclude it.
		/// </summary>
		ppBulletMixed = -2,
		ppBulletNone = 0,
		ppBulletUnnumbered = 1,
		ppBulletNumbered = 2,
		/// <summary>
		/// The highest value, 3; the enum covers -2 and then 0 to 3.
		/// </summary>
		ppBulletPicture = 3,
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.ColorFormat
	/// </summary>
	[Guid("91493452-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [DefaultMember("RGB")] [ComImport()] public interface ColorFormat
	{
		// Properties

		[DispId(0)]
		int RGB {[DispId(0)] get; [DispId(0)] [param: In] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.CustomLayout
	/// </summary>
	[Guid("914934F3-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface CustomLayout
	{
		// Properties

		[DispId(2016)] int Index{[DispId(2016)] get; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.Design
	/// </summary>
	[TypeIdentifier()] [Guid("914934D7-5A91-11CF-8700-00AA0060263B")] [ComImport()] public interface Design
	{
		// Properties

		[DispId(2007)] int Index{[DispId(2007)] get; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.Effect
	/// </summary>
	[Guid("914934DF-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface Effect
	{
		// Properties

		[DispId(2003)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.Shape Shape{[DispId(2003)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; [DispId(2003)] [param: In][param: MarshalAsAttribute(UnmanagedType.Interface)] set; }
		/// <summary>
		/// Read-only; the returned Timing object is reached only through this getter.
		/// </summary>
		[DispId(2009)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.Timing Timing{[DispId(2009)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
		/// <summary>
		/// Typed with MsoAnimEffect, so assigning it sends that enum's int value, 0 to 150, to COM.
		/// </summary>
		Microsoft.Office.Interop.PowerPoint.MsoAnimEffect EffectType {[DispId(2010)] get; [DispId(2010)] [param: In] set; }
		/// <summary>
		/// Read-only; returns the EffectParameters interface declared below, so a caller reads or
		/// sets Direction, Amount and Color2 through the object it returns.
		/// </summary>
		[DispId(2011)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.EffectParameters EffectParameters{[DispId(2011)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
		/// <summary>
		/// A plain int, both readable and writable; no range is enforced on the managed side.
		/// </summary>
		int Paragraph {[DispId(2014)] get; [DispId(2014)] [param: In] set; }
		/// <summary>
		/// Typed with MsoTriState from the core namespace rather than bool, so the caller must
		/// compare it against that enum's members and not treat it as true or false.
		/// </summary>
		Microsoft.Office.Core.MsoTriState Exit {[DispId(2016)] get; [DispId(2016)] [param: In] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.EffectParameters
	/// </summary>
	[TypeIdentifier()] [Guid("914934E1-5A91-11CF-8700-00AA0060263B")] [ComImport()] public interface EffectParameters
	{
		// Properties

		[DispId(2003)]
		Microsoft.Office.Interop.PowerPoint.MsoAnimDirection Direction {[DispId(2003)] get; [DispId(2003)] [param: In] set; }
		/// <summary>
		/// A float, both readable and writable; no range is enforced on the managed side.
		/// </summary>
		float Amount {[DispId(2004)] get; [DispId(2004)] [param: In] set; }
		/// <summary>
		/// Read-only; the ColorFormat it returns exposes RGB as a read/write int, so a colour is
		/// changed through that object rather than by replacing Color2.
		/// </summary>
		[DispId(2006)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.ColorFormat Color2{[DispId(2006)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.FillFormat
	/// </summary>
	[TypeIdentifier()] [Guid("9149347E-5A91-11CF-8700-00AA0060263B")] [ComImport()] public interface FillFormat
	{
		// Properties

		[DispId(100)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.ColorFormat BackColor{[DispId(100)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; [DispId(100)] [param: In][param: MarshalAsAttribute(UnmanagedType.Interface)] set; }
		/// <summary>
		/// Uses DispId 113, while LineFormat.Visible uses 112; each interface keeps its own DispId
		/// numbering.
		/// </summary>
		Microsoft.Office.Core.MsoTriState Visible {[DispId(113)] get; [DispId(113)] [param: In] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.Font
	/// </summary>
	[Guid("91493495-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface Font
	{
		// Properties

		[DispId(2003)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.ColorFormat Color{[DispId(2003)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
		/// <summary>
		/// The style flags from here to 408 are MsoTriState values rather than bools, so each is
		/// read or set through that enum.
		/// </summary>
		Microsoft.Office.Core.MsoTriState Bold {[DispId(2004)] get; [DispId(2004)] [param: In] set; }
		Microsoft.Office.Core.MsoTriState Italic {[DispId(2005)] get; [DispId(2005)] [param: In] set; }
		Microsoft.Office.Core.MsoTriState Shadow {[DispId(2006)] get; [DispId(2006)] [param: In] set; }
		/// <summary>
		/// The DispIds go from 2006 straight to 2008, and later from 2011 to 2014. Each accessor
		/// names its id explicitly, so gaps do not matter, but every number must stay exactly as
		/// written.
		/// </summary>
		Microsoft.Office.Core.MsoTriState Underline {[DispId(2008)] get; [DispId(2008)] [param: In] set; }
		Microsoft.Office.Core.MsoTriState Subscript {[DispId(2009)] get; [DispId(2009)] [param: In] set; }
		Microsoft.Office.Core.MsoTriState Superscript {[DispId(2010)] get; [DispId(2010)] [param: In] set; }
		/// <summary>
		/// A float, both readable and writable; no range is checked on the managed side.
		/// </summary>
		float BaselineOffset {[DispId(2011)] get; [DispId(2011)] [param: In] set; }
		/// <summary>
		/// A float, both readable and writable; fractional sizes pass through unchanged.
		/// </summary>
		float Size {[DispId(2014)] get; [DispId(2014)] [param: In] set; }
		/// <summary>
		/// Marshaled as BStr in both directions, so the value travels to COM as a length-prefixed
		/// COM string.
		/// </summary>
		[DispId(2015)] [return: MarshalAsAttribute(UnmanagedType.BStr)] string Name{[DispId(2015)] [return: MarshalAsAttribute(UnmanagedType.BStr)] get; [DispId(2015)] [param: In][param: MarshalAsAttribute(UnmanagedType.BStr)] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.Hyperlink
	/// </summary>
	[Guid("91493465-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface Hyperlink
	{
		// Properties

		[DispId(2004)] [return: MarshalAsAttribute(UnmanagedType.BStr)] string Address{[DispId(2004)] [return: MarshalAsAttribute(UnmanagedType.BStr)] get; [DispId(2004)] [param: In][param: MarshalAsAttribute(UnmanagedType.BStr)] set; }
		/// <summary>
		/// Marshaled as BStr like Address. The two strings are separate properties, so setting one
		/// leaves the other unchanged.
		/// </summary>
		[DispId(2005)] [return: MarshalAsAttribute(UnmanagedType.BStr)] string SubAddress{[DispId(2005)] [return: MarshalAsAttribute(UnmanagedType.BStr)] get; [DispId(2005)] [param: In][param: MarshalAsAttribute(UnmanagedType.BStr)] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.LineFormat
	/// </summary>
	[Guid("9149347F-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface LineFormat
	{
		// Properties

		[DispId(112)]
		Microsoft.Office.Core.MsoTriState Visible {[DispId(112)] get; [DispId(112)] [param: In] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.LinkFormat
	/// </summary>
	[Guid("91493489-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface LinkFormat
	{
		// Properties

		[DispId(2003)]
		[return: MarshalAsAttribute(UnmanagedType.BStr)]
		string SourceFullName {[DispId(2003)] [return: MarshalAsAttribute(UnmanagedType.BStr)] get; [DispId(2003)] [param: In][param: MarshalAsAttribute(UnmanagedType.BStr)] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.PageSetup
	/// </summary>
	[Guid("91493466-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface PageSetup
	{
		// Properties

		[DispId(2004)] float SlideHeight {[DispId(2004)] get; [DispId(2004)] [param: In] set; }
		/// <summary>
		/// A float with its own DispId 2005, alongside SlideHeight at 2004; both are readable and
		/// writable.
		/// </summary>
		[DispId(2005)] float SlideWidth{[DispId(2005)] get; [DispId(2005)] [param: In] set; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.ParagraphFormat
	/// </summary>
	[Guid("91493496-5A91-11CF-8700-00AA0060263B")] [TypeIdentifier()] [ComImport()] public interface ParagraphFormat
	{
		// Properties

		[DispId(2004)] [return: MarshalAsAttribute(UnmanagedType.Interface)] Microsoft.Office.Interop.PowerPoint.BulletFormat Bullet{[DispId(2004)] [return: MarshalAsAttribute(UnmanagedType.Interface)] get; }
	}

	/// <summary>
	/// The interface used to identify Microsoft.Office.Interop.PowerPoint.PlaceholderFormat
	/// </summary>
	[TypeIdentifier()] [Guid("91493477-5A91-11CF-8700-00AA0060263B")] [ComImport()] public interface PlaceholderFormat
	{
		// Properties

		[DispId(2003)]
		Microsoft.Office.Interop.PowerPoint.PpPlaceholderType Type {[DispId(2003)] get; }
		/// <summary>
		/// Read-only. It returns an MsoShapeType from the core namespace, while Type above returns
		/// the PowerPoint PpPlaceholderType.
		/// </summary>
		[DispId(2005)] Microsoft.Office.Core.MsoShapeType ContainedType{[DispId(2005)] get; }
	}
}
