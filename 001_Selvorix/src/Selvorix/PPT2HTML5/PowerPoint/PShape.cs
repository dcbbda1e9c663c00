/*
 * Describes one slide shape for XML output through XmlSerializer. Rotation, size, position,
 * z-index, image path and animation names become attributes, while audio items, paragraphs and
 * video paths become repeated child elements. The PAnimation object and the IELeft and IETop
 * coordinates are marked XmlIgnore, so they exist only in memory and are not written. The
 * constructor creates the three lists, so items can be added to a new shape straight away, though
 * a setter can still replace any list with null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using PptBulletText;

namespace Selvorix.PPT2HTML5.PowerPoint
{
	public class PShape
	{
		private float angle;

		private PAnimation animation;

		private string anim;

		private List<PAudio> audioList;

		private double width;

		private double height;

		private double leftPos;

		private double topPos;

		private double ieLeft;

		private double ieTop;

		private List<PParagraph> paragraphs;

		private string imagePath;

		private List<string> videoPathList;

		private string zIndex;

		private string animClass;

		[XmlAttribute("angle")]
		public float Angle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return angle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				angle = value;
			}
		}

		/// <summary>
		/// Not serialized; the string Anim attribute is written instead, and nothing in this class
		/// derives one from the other.
		/// </summary>
		[XmlIgnore]
		public PAnimation Animation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return animation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				animation = value;
			}
		}

		[XmlAttribute("anim")]
		public string Anim
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return anim;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				anim = value;
			}
		}

		/// <summary>
		/// XmlElement on a list writes each item as its own audio element directly under the shape,
		/// with no wrapping element; an empty list writes nothing.
		/// </summary>
		[XmlElement("audio")]
		public List<PAudio> AudioList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return audioList;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				audioList = value;
			}
		}

		[XmlAttribute("width")]
		public double Width
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return width;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				width = value;
			}
		}

		[XmlAttribute("height")]
		public double Height
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return height;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				height = value;
			}
		}

		[XmlAttribute("left_pos")]
		public double LeftPos
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return leftPos;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				leftPos = value;
			}
		}

		[XmlAttribute("top_pos")]
		public double TopPos
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return topPos;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				topPos = value;
			}
		}

		/// <summary>
		/// Kept alongside LeftPos and TopPos but excluded from XML; the two pairs are set
		/// independently.
		/// </summary>
		[XmlIgnore]
		public double IELeft
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ieLeft;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ieLeft = value;
			}
		}

		[XmlIgnore]
		public double IETop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ieTop;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ieTop = value;
			}
		}

		/// <summary>
		/// Each PParagraph becomes a separate element named paragraphs, one per item, rather than
		/// one container holding them all.
		/// </summary>
		[XmlElement("paragraphs")]
		public List<PParagraph> Paragraphs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return paragraphs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				paragraphs = value;
			}
		}

		[XmlAttribute("img")]
		public string ImagePath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return imagePath;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				imagePath = value;
			}
		}

		/// <summary>
		/// Each path string is written as the text of its own video element.
		/// </summary>
		[XmlElement("video")]
		public List<string> VideoPathList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return videoPathList;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				videoPathList = value;
			}
		}

		/// <summary>
		/// A string rather than a number, so whatever text the caller sets is written as given into
		/// the zindex attribute.
		/// </summary>
		[XmlAttribute("zindex")]
		public string ZIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return zIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				zIndex = value;
			}
		}

		[XmlAttribute("anim_class")]
		public string AnimClass
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return animClass;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				animClass = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PShape()
		{
			AudioList = new List<PAudio>();
			VideoPathList = new List<string>();
			Paragraphs = new List<PParagraph>();
		}
	}
}
