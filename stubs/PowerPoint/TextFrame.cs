// Stand-in for Microsoft PowerPoint's object model (text part): Shape.TextFrame, read from the
// shape's p:txBody in the opened .pptx.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Linq;
	using Microsoft.Office.Core;
	using A = DocumentFormat.OpenXml.Drawing;

	public class TextFrame
	{
		internal readonly Shape Shape;

		internal TextFrame(Shape shape)
		{
			Shape = shape;
		}

		internal TextStyles Styles()
		{
			return new TextStyles(Shape.Element);
		}

		internal TextStory Story()
		{
			return TextStory.Build(Styles().TxBody);
		}

		public MsoTriState HasText
		{
			get { return Story().Text.ToString().Any(c => c != '\r' && c != '\v') ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
		}

		/// <summary>Left inset in points (bodyPr lIns, 0.1 inch when no level sets it).</summary>
		public float MarginLeft
		{
			get { return Styles().Inset(body => body.LeftInset, 91440); }
		}

		public TextRange TextRange
		{
			get { return new TextRange(this, 0, Story().Length, TextUnit.Whole); }
		}
	}
}
