// Stand-in for Microsoft PowerPoint's Presentation object and its page setup, masters, document
// properties and slide collection (Microsoft.Office.Interop.PowerPoint). Everything is read from the
// package opened in memory by Presentations.Open.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Packaging;
	using Microsoft.Office.Core;
	using A = DocumentFormat.OpenXml.Drawing;
	using P = DocumentFormat.OpenXml.Presentation;

	public class Presentation
	{
		internal readonly Application Application;
		internal readonly PresentationDocument Document;

		internal Presentation(Application application, PresentationDocument document)
		{
			this.Application = application;
			this.Document = document;
		}

		internal PresentationPart Part
		{
			get { return Document.PresentationPart; }
		}

		public PageSetup PageSetup
		{
			get { return new PresentationPageSetup(this); }
		}

		/// <summary>The first slide master of the presentation.</summary>
		public Master SlideMaster
		{
			get
			{
				P.SlideMasterId id = Part.Presentation.SlideMasterIdList.Elements<P.SlideMasterId>().First();
				return new Master(this, (SlideMasterPart)Part.GetPartById(id.RelationshipId));
			}
		}

		public Slides Slides
		{
			get { return new Slides(this); }
		}

		/// <summary>Read by late binding as Item[name].Value, as with PowerPoint's DocumentProperties.</summary>
		public object BuiltInDocumentProperties
		{
			get { return new DocumentProperties(Document); }
		}

		/// <summary>Writes the presentation, with the edits made so far, as a .pptx file.</summary>
		public void SaveCopyAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoFalse)
		{
			// FileFormat and EmbedTrueTypeFonts are ignored: this stub always writes an Open XML
			// package, where PowerPoint honours both.
			using (FileStream stream = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite))
			using (Document.Clone(stream))
			{
			}
		}

		/// <summary>
		/// The package stays open in memory: the library keeps using a presentation after Close when
		/// releasing the COM object fails, as it does without COM.
		/// </summary>
		public void Close()
		{
		}

		internal float SlideWidthPoints
		{
			get { return OpenXmlHelper.ToPoints(Part.Presentation.SlideSize.Cx.Value); }
		}

		internal float SlideHeightPoints
		{
			get { return OpenXmlHelper.ToPoints(Part.Presentation.SlideSize.Cy.Value); }
		}
	}

	public class PresentationPageSetup : PageSetup
	{
		private readonly Presentation presentation;

		internal PresentationPageSetup(Presentation presentation)
		{
			this.presentation = presentation;
		}

		public float SlideHeight
		{
			get { return presentation.SlideHeightPoints; }
			set { presentation.Part.Presentation.SlideSize.Cy = (int)OpenXmlHelper.ToEmu(value); }
		}

		public float SlideWidth
		{
			get { return presentation.SlideWidthPoints; }
			set { presentation.Part.Presentation.SlideSize.Cx = (int)OpenXmlHelper.ToEmu(value); }
		}
	}

	public class Master
	{
		private readonly Presentation presentation;
		internal readonly SlideMasterPart Part;

		internal Master(Presentation presentation, SlideMasterPart part)
		{
			this.presentation = presentation;
			this.Part = part;
		}

		/// <summary>The master's own name, else its theme's name.</summary>
		public string Name
		{
			get
			{
				P.CommonSlideData data = Part.SlideMaster.CommonSlideData;
				if (data != null && data.Name != null && !String.IsNullOrEmpty(data.Name.Value))
					return data.Name.Value;
				if (Part.ThemePart != null && Part.ThemePart.Theme.Name != null)
					return Part.ThemePart.Theme.Name.Value;
				return String.Empty;
			}
		}

		public float Width
		{
			get { return presentation.SlideWidthPoints; }
		}

		public float Height
		{
			get { return presentation.SlideHeightPoints; }
		}
	}

	/// <summary>The package's core properties under PowerPoint's built-in property names.</summary>
	public class DocumentProperties
	{
		private readonly PresentationDocument document;

		internal DocumentProperties(PresentationDocument document)
		{
			this.document = document;
		}

		public DocumentProperty this[string name]
		{
			get
			{
				System.IO.Packaging.PackageProperties properties = document.PackageProperties;
				// Only Title and Author are known here. PowerPoint's built-in properties include
				// more names, such as Subject and Keywords, which this stub rejects with
				// ArgumentException.
				switch (name)
				{
					case "Title": return new DocumentProperty(properties.Title);
					case "Author": return new DocumentProperty(properties.Creator);
					default: throw new ArgumentException("Invalid document property name: " + name);
				}
			}
		}
	}

	public class DocumentProperty
	{
		private readonly object value;

		internal DocumentProperty(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}
	}

	public class Slides : Collection
	{
		private readonly Presentation presentation;

		internal Slides(Presentation presentation)
		{
			this.presentation = presentation;
		}

		private List<P.SlideId> Ids
		{
			get
			{
				P.SlideIdList list = presentation.Part.Presentation.SlideIdList;
				return list == null ? new List<P.SlideId>() : list.Elements<P.SlideId>().ToList();
			}
		}

		public int Count
		{
			get { return Ids.Count; }
		}

		public Slide this[int index]
		{
			get
			{
				List<P.SlideId> ids = Ids;
				// PowerPoint raises a COM error for a bad index, while this stub throws
				// ArgumentOutOfRangeException.
				if (index < 1 || index > ids.Count)
					throw new ArgumentOutOfRangeException("index", "Slides index out of range: " + index);
				return new Slide(presentation, (SlidePart)presentation.Part.GetPartById(ids[index - 1].RelationshipId));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return Ids.Select(id => new Slide(presentation, (SlidePart)presentation.Part.GetPartById(id.RelationshipId))).ToList().GetEnumerator();
		}

		/// <summary>Inserts an empty slide on the requested layout (the master's blank layout for ppLayoutBlank).</summary>
		public Slide Add(int Index, PpSlideLayout Layout)
		{
			PresentationPart presentationPart = presentation.Part;
			List<SlideLayoutPart> layouts = presentationPart.SlideMasterParts.SelectMany(master => master.SlideLayoutParts).ToList();
			// Any layout other than ppLayoutBlank falls back to the first layout of the first
			// master, as does a blank request when no blank layout exists. The new slide also gets
			// no placeholders, unlike PowerPoint, which applies the requested layout and fills in
			// its placeholders.
			SlideLayoutPart layoutPart = layouts.FirstOrDefault(layout => Layout == PpSlideLayout.ppLayoutBlank && layout.SlideLayout.Type != null && layout.SlideLayout.Type.Value == P.SlideLayoutValues.Blank) ?? layouts.First();

			SlidePart slidePart = presentationPart.AddNewPart<SlidePart>();
			slidePart.Slide = new P.Slide(
				new P.CommonSlideData(
					new P.ShapeTree(
						new P.NonVisualGroupShapeProperties(
							new P.NonVisualDrawingProperties() { Id = 1U, Name = "" },
							new P.NonVisualGroupShapeDrawingProperties(),
							new P.ApplicationNonVisualDrawingProperties()),
						new P.GroupShapeProperties(new A.TransformGroup()))),
				new P.ColorMapOverride(new A.MasterColorMapping()));
			slidePart.AddPart(layoutPart);

			if (presentationPart.Presentation.SlideIdList == null)
				presentationPart.Presentation.SlideIdList = new P.SlideIdList();
			P.SlideIdList list = presentationPart.Presentation.SlideIdList;
			List<P.SlideId> ids = list.Elements<P.SlideId>().ToList();
			uint id = Math.Max(255U, ids.Count == 0 ? 0U : ids.Max(slideId => slideId.Id.Value)) + 1;
			P.SlideId slideIdElement = new P.SlideId() { Id = id, RelationshipId = presentationPart.GetIdOfPart(slidePart) };
			if (Index - 1 < ids.Count && Index >= 1)
				list.InsertBefore(slideIdElement, ids[Index - 1]);
			else
				list.Append(slideIdElement);

			return new Slide(presentation, slidePart);
		}
	}
}
