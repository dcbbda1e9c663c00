// Stand-in for Microsoft PowerPoint's object model (text part): Shape.TextFrame2 and the Office-core
// TextRange2 / Font2 / ThreeDFormat behind it. The fill type of the text and the 3-D rotation of the
// text body are read from the .pptx; the stand-in draws no reflection, text shadow, WordArt or 3-D
// preset, so those read as none (Reflection 0, Shadow and WordArt mixed, preset mixed).
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Linq;
	using Microsoft.Office.Core;
	using A = DocumentFormat.OpenXml.Drawing;

	public class TextFrame2
	{
		private readonly TextFrame frame;

		internal TextFrame2(Shape shape)
		{
			frame = new TextFrame(shape);
		}

		public Microsoft.Office.Core.TextRange2 TextRange
		{
			get { return new TextFrame2Range(frame.TextRange); }
		}

		/// <summary>Rotations of the text body's a:scene3d camera (a:rot lon, lat, rev in 60000ths of a degree).</summary>
		public ThreeDFormat ThreeD
		{
			get
			{
				A.BodyProperties body = frame.Styles().BodyChain().FirstOrDefault();
				A.Scene3DType scene = body == null ? null : body.GetFirstChild<A.Scene3DType>();
				A.Rotation rotation = scene == null || scene.Camera == null ? null : scene.Camera.Rotation;
				if (rotation == null)
					return new ThreeDFormat(0, 0, 0);
				return new ThreeDFormat(rotation.Longitude / 60000f, rotation.Latitude / 60000f, rotation.Revolution / 60000f);
			}
		}
	}

	internal class TextFrame2Range : Microsoft.Office.Core.TextRange2
	{
		private readonly TextRange range;

		internal TextFrame2Range(TextRange range)
		{
			this.range = range;
		}

		public Font2 Font
		{
			get { return new Font2(range); }
		}

		public IEnumerator GetEnumerator()
		{
			foreach (TextRange item in range)
				yield return new TextFrame2Range(item);
		}
	}
}

namespace Microsoft.Office.Core
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using Microsoft.Office.Interop.PowerPoint;
	using A = DocumentFormat.OpenXml.Drawing;

	public class Font2
	{
		private readonly TextRange range;

		internal Font2(TextRange range)
		{
			this.range = range;
		}

		/// <summary>The runs' fill: the nearest a:solidFill / a:gradFill / a:pattFill / a:blipFill; mixed when the runs differ.</summary>
		public TextFill2 Fill
		{
			get
			{
				TextStyles styles = range.Frame.Styles();
				List<MsoFillType> types = range.Sources(range.Frame.Story())
					.Select(source => FillType(styles.CharacterChain(source.Key, source.Value))).Distinct().ToList();
				return new TextFill2(types.Count == 1 ? types[0] : MsoFillType.msoFillMixed);
			}
		}

		private static MsoFillType FillType(IEnumerable<OpenXmlElement> chain)
		{
			foreach (OpenXmlElement source in chain)
			{
				OpenXmlElement fill = source.ChildElements.FirstOrDefault(e => e is A.NoFill || e is A.SolidFill || e is A.GradientFill || e is A.PatternFill || e is A.BlipFill);
				if (fill is A.GradientFill)
					return MsoFillType.msoFillGradient;
				if (fill is A.PatternFill)
					return MsoFillType.msoFillPatterned;
				if (fill is A.BlipFill)
					return fill.GetFirstChild<A.Tile>() != null ? MsoFillType.msoFillTextured : MsoFillType.msoFillPicture;
				if (fill != null)
					return MsoFillType.msoFillSolid;
			}
			return MsoFillType.msoFillSolid;
		}

		public TextReflection2 Reflection
		{
			get { return new TextReflection2(); }
		}

		public ShadowFormat Shadow
		{
			get { return new TextShadow2(); }
		}

		public MsoPresetTextEffect WordArtformat
		{
			get { return MsoPresetTextEffect.msoTextEffectMixed; }
		}
	}

	public class TextFill2
	{
		internal TextFill2(MsoFillType type)
		{
			Type = type;
		}

		public MsoFillType Type { get; private set; }
	}

	public class TextReflection2
	{
		internal TextReflection2()
		{
		}

		public MsoReflectionType Type
		{
			get { return MsoReflectionType.msoReflectionTypeNone; }
		}
	}

	internal class TextShadow2 : ShadowFormat
	{
		public MsoShadowType Type
		{
			get { return MsoShadowType.msoShadowMixed; }
			set { throw new NotSupportedException(); }
		}
	}

	public class ThreeDFormat
	{
		internal ThreeDFormat(float rotationX, float rotationY, float rotationZ)
		{
			RotationX = rotationX;
			RotationY = rotationY;
			RotationZ = rotationZ;
		}

		public float RotationX { get; private set; }
		public float RotationY { get; private set; }
		public float RotationZ { get; private set; }

		public MsoPresetThreeDFormat PresetThreeDFormat
		{
			get { return MsoPresetThreeDFormat.msoPresetThreeDFormatMixed; }
		}
	}
}
