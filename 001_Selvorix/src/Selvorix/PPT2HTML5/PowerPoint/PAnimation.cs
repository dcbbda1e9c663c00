/*
 * Holds the settings of one shape animation as a plain mutable record: ordering numbers, timing,
 * delay, stacking order, and an optional effect name, type, direction, colour and amount. Every
 * property reads and writes its backing field directly with no checks, so any value is stored as
 * given, including negatives and null strings. ZOrderPozition is the only value the constructor
 * sets, to 1. The other ints and floats start at 0, and the strings and nullable fields start at
 * null.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using PptBulletText;

namespace Selvorix.PPT2HTML5.PowerPoint
{
	public class PAnimation
	{
		/// <summary>
		/// Starts at 1 rather than 0 because of the constructor. It is stored apart from the string
		/// zOrder field, and nothing here keeps the two consistent.
		/// </summary>
		private int zOrderPozition;

		private int animationOrder;

		/// <summary>
		/// A float, while animationOrder is an int; the two are independent fields and neither is
		/// derived from the other.
		/// </summary>
		private float order;

		private float timming;

		private float delay;

		private string zOrder;

		private int action;

		private int paragraph;

		private string cssEffect;

		private string effectColor;

		/// <summary>
		/// These nullable effect fields use null to mean no value was set, which stays distinct
		/// from 0 or an enum's first member.
		/// </summary>
		private int? effectAmount;

		private PAnimationEffectName? effectName;

		private PAnimationEffectType? effectType;

		private PAnimationEffectDirection? effectDirection;

		public int ZOrderPozition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return zOrderPozition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				zOrderPozition = value;
			}
		}

		public int AnimationOrder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return animationOrder;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				animationOrder = value;
			}
		}

		public float Order
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return order;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				order = value;
			}
		}

		public float Timming
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return timming;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				timming = value;
			}
		}

		public float Delay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return delay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				delay = value;
			}
		}

		public string ZOrder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return zOrder;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				zOrder = value;
			}
		}

		public int Action
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return action;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				action = value;
			}
		}

		public int Paragraph
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return paragraph;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				paragraph = value;
			}
		}

		public string CssEffect
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return cssEffect;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				cssEffect = value;
			}
		}

		public string EffectColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return effectColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				effectColor = value;
			}
		}

		public int? EffectAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return effectAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				effectAmount = value;
			}
		}

		public PAnimationEffectName? EffectName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return effectName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				effectName = value;
			}
		}

		public PAnimationEffectType? EffectType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return effectType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				effectType = value;
			}
		}

		public PAnimationEffectDirection? EffectDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return effectDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				effectDirection = value;
			}
		}

		/// <summary>
		/// Only ZOrderPozition gets a value here; callers must set everything else.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PAnimation()
		{
			ZOrderPozition = 1;
		}
	}
}
