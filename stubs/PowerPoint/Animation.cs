// Stand-in for Microsoft PowerPoint's animation timeline (TimeLine, Sequence, Effect, Timing,
// EffectParameters of Microsoft.Office.Interop.PowerPoint), read from the slide's p:timing main sequence.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using Microsoft.Office.Core;
	using P = DocumentFormat.OpenXml.Presentation;

	public class TimeLine
	{
		private readonly Slide slide;

		internal TimeLine(Slide slide)
		{
			this.slide = slide;
		}

		public Sequence MainSequence
		{
			get
			{
				P.Timing timing = slide.Part.Slide.Timing;
				P.CommonTimeNode main = timing == null ? null : timing.Descendants<P.CommonTimeNode>().FirstOrDefault(node => node.NodeType != null && node.NodeType.Value == P.TimeNodeValues.MainSequence);
				List<P.CommonTimeNode> effects = main == null ? new List<P.CommonTimeNode>() : main.Descendants<P.CommonTimeNode>().Where(node => node.NodeType != null && (node.NodeType.Value == P.TimeNodeValues.ClickEffect || node.NodeType.Value == P.TimeNodeValues.WithEffect || node.NodeType.Value == P.TimeNodeValues.AfterEffect)).ToList();
				// Effects are rebuilt from the XML on every read, and the setters of
				// SequenceEffect (Shape, EffectType, Paragraph, Exit) change only that wrapper. In
				// this stub a change is lost on the next MainSequence read and never reaches the
				// slide, unlike PowerPoint, where an effect's properties are live and saved with
				// the presentation.
				return new Sequence(effects.Select(node => (Effect)new SequenceEffect(slide, node)).ToList());
			}
		}
	}

	public class Sequence : Collection
	{
		private readonly List<Effect> effects;

		internal Sequence(List<Effect> effects)
		{
			this.effects = effects;
		}

		public int Count
		{
			get { return effects.Count; }
		}

		public Effect this[int index]
		{
			// An index outside 1..Count throws ArgumentOutOfRangeException from the list in this
			// stub, where PowerPoint raises a COM error.
			get { return effects[index - 1]; }
		}

		public IEnumerator GetEnumerator()
		{
			return effects.GetEnumerator();
		}
	}

	/// <summary>One effect node (clickEffect, withEffect or afterEffect) of the main sequence.</summary>
	public class SequenceEffect : Effect
	{
		private Shape shape;
		private readonly Timing timing;
		private MsoAnimEffect effectType;
		private readonly EffectParameters parameters;
		private int paragraph;
		private MsoTriState exit;

		internal SequenceEffect(Slide slide, P.CommonTimeNode node)
		{
			P.ShapeTarget target = node.Descendants<P.ShapeTarget>().FirstOrDefault();
			if (target != null && target.ShapeId != null)
			{
				OpenXmlElement element = slide.Part.Slide.CommonSlideData.ShapeTree.Descendants().FirstOrDefault(candidate => OpenXmlHelper.IsShapeElement(candidate) && OpenXmlHelper.DrawingProperties(candidate) != null && OpenXmlHelper.DrawingProperties(candidate).Id.Value.ToString() == target.ShapeId.Value);
				if (element != null)
					shape = new Shape(slide, slide.Part, element);
			}

			P.ParagraphIndexRange range = target == null ? null : target.Descendants<P.ParagraphIndexRange>().FirstOrDefault();
			paragraph = range == null || range.Start == null ? 0 : (int)range.Start.Value + 1;

			MsoAnimTriggerType trigger = node.NodeType.Value == P.TimeNodeValues.ClickEffect ? MsoAnimTriggerType.msoAnimTriggerOnPageClick
				: node.NodeType.Value == P.TimeNodeValues.WithEffect ? MsoAnimTriggerType.msoAnimTriggerWithPrevious
				: MsoAnimTriggerType.msoAnimTriggerAfterPrevious;
			P.Condition condition = node.StartConditionList == null ? null : node.StartConditionList.Elements<P.Condition>().FirstOrDefault();
			float delay = condition == null ? 0 : Seconds(condition.Delay);
			float duration = node.Descendants<P.CommonTimeNode>().Select(child => Seconds(child.Duration)).DefaultIfEmpty(0).Max();
			timing = new Timing(trigger, delay, duration);

			P.TimeNodePresetClassValues? presetClass = node.PresetClass == null ? (P.TimeNodePresetClassValues?)null : node.PresetClass.Value;
			exit = presetClass == P.TimeNodePresetClassValues.Exit ? MsoTriState.msoTrue : MsoTriState.msoFalse;
			effectType = EffectTypeOf(presetClass, node.PresetId == null ? 0 : node.PresetId.Value);
			parameters = new SequenceEffectParameters(node, presetClass == P.TimeNodePresetClassValues.Entrance || presetClass == P.TimeNodePresetClassValues.Exit ? node.PresetSubtype : null);
		}

		/// <summary>
		/// Entrance and exit preset ids are the MsoAnimEffect numbers; emphasis ids 1-9 (fill colour to
		/// transparency) and media calls (play, pause, stop) are shifted onto theirs; others read as custom.
		/// </summary>
		private static MsoAnimEffect EffectTypeOf(P.TimeNodePresetClassValues? presetClass, int presetId)
		{
			if (presetClass == P.TimeNodePresetClassValues.Entrance || presetClass == P.TimeNodePresetClassValues.Exit)
				return (MsoAnimEffect)presetId;
			if (presetClass == P.TimeNodePresetClassValues.Emphasis && presetId >= 1 && presetId <= 9)
				return MsoAnimEffect.msoAnimEffectChangeFillColor + (presetId - 1);
			if (presetClass == P.TimeNodePresetClassValues.MediaCall && presetId >= 1 && presetId <= 3)
				return MsoAnimEffect.msoAnimEffectMediaPlay + (presetId - 1);
			return MsoAnimEffect.msoAnimEffectCustom;
		}

		/// <summary>A time in milliseconds ("indefinite" and absent count as 0) in seconds.</summary>
		private static float Seconds(StringValue milliseconds)
		{
			int value;
			return milliseconds != null && Int32.TryParse(milliseconds.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value / 1000f : 0f;
		}

		public Shape Shape
		{
			get { return shape; }
			set { shape = value; }
		}

		public Timing Timing
		{
			get { return timing; }
		}

		public MsoAnimEffect EffectType
		{
			get { return effectType; }
			set { effectType = value; }
		}

		public EffectParameters EffectParameters
		{
			get { return parameters; }
		}

		/// <summary>1-based paragraph of a paragraph target, else 0.</summary>
		public int Paragraph
		{
			get { return paragraph; }
			set { paragraph = value; }
		}

		public MsoTriState Exit
		{
			get { return exit; }
			set { exit = value; }
		}
	}

	/// <summary>
	/// Timing is read-only in this stub, whereas PowerPoint also lets TriggerType, TriggerDelayTime
	/// and Duration be set.
	/// </summary>
	public class Timing
	{
		private readonly MsoAnimTriggerType triggerType;
		private readonly float triggerDelayTime;
		private readonly float duration;

		internal Timing(MsoAnimTriggerType triggerType, float triggerDelayTime, float duration)
		{
			this.triggerType = triggerType;
			this.triggerDelayTime = triggerDelayTime;
			this.duration = duration;
		}

		public MsoAnimTriggerType TriggerType
		{
			get { return triggerType; }
		}

		/// <summary>Seconds.</summary>
		public float TriggerDelayTime
		{
			get { return triggerDelayTime; }
		}

		/// <summary>Seconds: the longest behaviour of the effect.</summary>
		public float Duration
		{
			get { return duration; }
		}
	}

	/// <summary>Direction from the preset subtype; Amount (rotation or scale) and Color2 only for effects that have them.</summary>
	public class SequenceEffectParameters : EffectParameters
	{
		private readonly P.CommonTimeNode node;
		private MsoAnimDirection direction;

		internal SequenceEffectParameters(P.CommonTimeNode node, Int32Value subtype)
		{
			this.node = node;
			switch (subtype == null ? 0 : subtype.Value)
			{
				case 1: direction = MsoAnimDirection.msoAnimDirectionTop; break;
				case 2: direction = MsoAnimDirection.msoAnimDirectionRight; break;
				case 3: direction = MsoAnimDirection.msoAnimDirectionTopRight; break;
				case 4: direction = MsoAnimDirection.msoAnimDirectionBottom; break;
				case 6: direction = MsoAnimDirection.msoAnimDirectionBottomRight; break;
				case 8: direction = MsoAnimDirection.msoAnimDirectionLeft; break;
				case 9: direction = MsoAnimDirection.msoAnimDirectionTopLeft; break;
				case 12: direction = MsoAnimDirection.msoAnimDirectionBottomLeft; break;
				case 16: direction = MsoAnimDirection.msoAnimDirectionIn; break;
				case 32: direction = MsoAnimDirection.msoAnimDirectionOut; break;
				default: direction = MsoAnimDirection.msoAnimDirectionNone; break;
			}
		}

		public MsoAnimDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		/// <summary>Degrees of an animRot, or percent of an animScale.</summary>
		public float Amount
		{
			get
			{
				P.AnimateRotation rotation = node.Descendants<P.AnimateRotation>().FirstOrDefault(element => element.By != null);
				if (rotation != null)
					return rotation.By.Value / 60000f;
				P.ByPosition scale = node.Descendants<P.AnimateScale>().Select(element => element.ByPosition).FirstOrDefault(by => by != null && by.X != null);
				if (scale != null)
					return scale.X.Value / 1000f;
				throw new InvalidOperationException("This effect has no amount.");
			}
			// Setting Amount always throws here, where PowerPoint changes the rotation or scale of
			// the effect.
			set { throw new NotSupportedException("The stand-in does not change effects."); }
		}

		/// <summary>The target colour of an animClr.</summary>
		public ColorFormat Color2
		{
			get
			{
				P.ToColor to = node.Descendants<P.AnimateColor>().Select(element => element.ToColor).FirstOrDefault(color => color != null && color.FirstChild != null);
				int? rgb = to == null ? null : OpenXmlHelper.ColorOf(to.FirstChild, null, null);
				if (rgb == null)
					throw new InvalidOperationException("This effect has no colour.");
				return new FillColorFormat(rgb.Value);
			}
		}
	}
}
