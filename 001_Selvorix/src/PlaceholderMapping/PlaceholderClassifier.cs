/*
 * Sorts a PowerPoint interop shape into PlaceholderType, which selects the master text style used
 * for spacing fallback.
 */
using System;
using Selvorix.PPT2HTML5.PowerPoint;

namespace PlaceholderMapping
{
	internal static class PlaceholderClassifier
	{
		public static PlaceholderType Classify(Microsoft.Office.Interop.PowerPoint.Shape shape)
		{
			// PlaceholderFormat is read only after this check has confirmed the shape is a
			// placeholder.
			if (shape.Type != Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
			{
				return PlaceholderType.NotPlaceholder;
			}
			else if (shape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderTitle || shape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderCenterTitle || shape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderVerticalTitle)
			{
				return PlaceholderType.Title;
			}
			else if (shape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderBody || shape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderVerticalBody)
			{
				return PlaceholderType.Body;
			}
			else
			{
				return PlaceholderType.Other;
			}
		}
	}
}
