/*
 * Turns PowerPoint text and bullet settings, read through the PowerPoint COM interop types, into
 * plain strings. HasPrivateUseCharacter walks a text range character by character and reports
 * whether any character falls in the Unicode Private Use Area, stopping at the first hit.
 * GetBulletText reads a paragraph's bullet format and yields one of three results: an empty string
 * for no bullet, an HTML entity or the raw glyph for a symbol bullet, or the item number for a
 * numbered bullet. The two methods share no state and can be called in any order.
 */
using System;
using System.Runtime.CompilerServices;

namespace PptBulletText
{
	internal static class BulletTextHelper
	{
		/// <summary>
		/// Bounds of the Unicode Basic Multilingual Plane Private Use Area, 0xE000 to 0xF8FF; the
		/// check below includes both ends.
		/// </summary>
		private const int PrivateUseStart = 57344;

		private const int PrivateUseEnd = 63743;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool HasPrivateUseCharacter(Microsoft.Office.Interop.PowerPoint.TextRange range)
		{
			// Characters(-1, -1) covers the whole range, so every character is inspected in turn;
			// an empty range never enters the loop and falls through to false.
			foreach (Microsoft.Office.Interop.PowerPoint.TextRange character in range.Characters(-1, -1))
			{
				// Only the first UTF-16 code unit is tested, so a character outside the Basic
				// Multilingual Plane is judged by its high surrogate, which lies below 0xE000 and
				// never matches.
				int charCode = character.Text[0];
				if (charCode >= PrivateUseStart && charCode <= PrivateUseEnd)
				{
					return true;
				}
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetBulletText(Microsoft.Office.Interop.PowerPoint.BulletFormat bullet)
		{
			// Any exception from the interop calls or from the conversion below is swallowed and
			// becomes an empty string, so a failure looks the same to callers as a missing bullet.
			try
			{
				if (bullet.Type == Microsoft.Office.Interop.PowerPoint.PpBulletType.ppBulletNone)
				{
					return string.Empty;
				}
				if (bullet.Type == Microsoft.Office.Interop.PowerPoint.PpBulletType.ppBulletUnnumbered)
				{
					// The raw glyph is the default result; char.ConvertFromUtf32 throws for
					// surrogate code points or values above 0x10FFFF, and the catch turns that
					// into an empty string.
					string bulletText = char.ConvertFromUtf32(bullet.Character);
					// Listed codes are replaced by HTML entity text: Character 8226 yields
					// "&bull;" and 252 yields "&#10003;", while an unlisted code such as 65 keeps
					// the converted glyph "A". Codes 118 and 167 map to the same entity.
					switch (bullet.Character)
					{
					case 8226:
						bulletText = "&bull;";
						break;
					case 111:
						bulletText = "&#9675;";
						break;
					case 110:
						bulletText = "&#9632;";
						break;
					case 113:
						bulletText = "&#10065;";
						break;
					case 118:
						bulletText = "&#10070;";
						break;
					case 167:
						bulletText = "&#10070;";
						break;
					case 216:
						bulletText = "&#10148;";
						break;
					case 252:
						bulletText = "&#10003;";
						break;
					}
					return $"{bulletText}";
				}
				if (bullet.Type == Microsoft.Office.Interop.PowerPoint.PpBulletType.ppBulletNumbered)
				{
					// Every listed style sets the suffix to empty and any other style leaves it
					// empty, so the result is the bare number: bullet.Number 3 gives "3" whatever
					// the style.
					string suffix = "";
					switch (bullet.Style)
					{
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletStyleMixed:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletAlphaLCPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletAlphaUCPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletRomanLCParenBoth:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletRomanLCParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletRomanLCPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletRomanUCPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletAlphaLCParenBoth:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletAlphaLCParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletAlphaUCParenBoth:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletAlphaUCParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicParenBoth:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicPlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletRomanUCParenBoth:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletRomanUCParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletSimpChinPlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletSimpChinPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletCircleNumDBPlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletCircleNumWDWhitePlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletCircleNumWDBlackPlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletTradChinPlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletTradChinPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicAlphaDash:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicAbjadDash:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletHebrewAlphaDash:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletKanjiKoreanPlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletKanjiKoreanPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicDBPlain:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletArabicDBPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletThaiAlphaPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletThaiAlphaParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletThaiAlphaParenBoth:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletThaiNumPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletThaiNumParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletThaiNumParenBoth:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletHindiAlphaPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletHindiNumPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletKanjiSimpChinDBPeriod:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletHindiNumParenRight:
					case Microsoft.Office.Interop.PowerPoint.PpNumberedBulletStyle.ppBulletHindiAlpha1Period:
						suffix = "";
						break;
					}
					return $"{bullet.Number}{suffix}";
				}
			}
			catch
			{
				return "";
			}
			// Reached for bullet types other than none, unnumbered and numbered.
			return string.Empty;
		}
	}
}
