// Stand-in for Microsoft PowerPoint's object model (text part): the text enumerations of
// Microsoft.Office.Interop.PowerPoint and Microsoft.Office.Core that the library uses or that the
// text stand-in returns. Members keep PowerPoint's own numeric values.
namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpMouseActivation
	{
		ppMouseClick = 1,
		ppMouseOver = 2,
	}

	public enum PpNumberedBulletStyle
	{
		ppBulletStyleMixed = -2,
		ppBulletAlphaLCPeriod = 0,
		ppBulletAlphaUCPeriod = 1,
		ppBulletArabicParenRight = 2,
		ppBulletArabicPeriod = 3,
		ppBulletRomanLCParenBoth = 4,
		ppBulletRomanLCParenRight = 5,
		ppBulletRomanLCPeriod = 6,
		ppBulletRomanUCPeriod = 7,
		ppBulletAlphaLCParenBoth = 8,
		ppBulletAlphaLCParenRight = 9,
		ppBulletAlphaUCParenBoth = 10,
		ppBulletAlphaUCParenRight = 11,
		ppBulletArabicParenBoth = 12,
		ppBulletArabicPlain = 13,
		ppBulletRomanUCParenBoth = 14,
		ppBulletRomanUCParenRight = 15,
		ppBulletSimpChinPlain = 16,
		ppBulletSimpChinPeriod = 17,
		ppBulletCircleNumDBPlain = 18,
		ppBulletCircleNumWDWhitePlain = 19,
		ppBulletCircleNumWDBlackPlain = 20,
		ppBulletTradChinPlain = 21,
		ppBulletTradChinPeriod = 22,
		ppBulletArabicAlphaDash = 23,
		ppBulletArabicAbjadDash = 24,
		ppBulletHebrewAlphaDash = 25,
		ppBulletKanjiKoreanPlain = 26,
		ppBulletKanjiKoreanPeriod = 27,
		ppBulletArabicDBPlain = 28,
		ppBulletArabicDBPeriod = 29,
		ppBulletThaiAlphaPeriod = 30,
		ppBulletThaiAlphaParenRight = 31,
		ppBulletThaiAlphaParenBoth = 32,
		ppBulletThaiNumPeriod = 33,
		ppBulletThaiNumParenRight = 34,
		ppBulletThaiNumParenBoth = 35,
		ppBulletHindiAlphaPeriod = 36,
		ppBulletHindiNumPeriod = 37,
		ppBulletKanjiSimpChinDBPeriod = 38,
		ppBulletHindiNumParenRight = 39,
		ppBulletHindiAlpha1Period = 40,
	}
}

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Unlike PowerPoint's MsoFillType, this enumeration has no msoFillBackground (5); the other
	/// Office enumerations here likewise hold only some of their library members.
	/// </summary>
	public enum MsoFillType
	{
		msoFillMixed = -2,
		msoFillSolid = 1,
		msoFillPatterned = 2,
		msoFillGradient = 3,
		msoFillTextured = 4,
		msoFillPicture = 6,
	}

	public enum MsoReflectionType
	{
		msoReflectionTypeNone = 0,
	}

	public enum MsoPresetTextEffect
	{
		msoTextEffectMixed = -2,
	}

	public enum MsoPresetThreeDFormat
	{
		msoPresetThreeDFormatMixed = -2,
	}
}
