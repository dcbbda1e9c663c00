// Stand-in for Microsoft PowerPoint's Application and Presentations objects
// (Microsoft.Office.Interop.PowerPoint). There is no PowerPoint and no COM here: presentations are
// read from the .pptx file through DocumentFormat.OpenXml.
namespace Microsoft.Office.Interop.PowerPoint
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using DocumentFormat.OpenXml;
	using DocumentFormat.OpenXml.Packaging;
	using Microsoft.Office.Core;

	public class Application
	{
		private readonly Presentations presentations;

		/// <summary>The shape last copied with Shape.Copy, pasted by Shapes.Paste/PasteSpecial.</summary>
		internal OpenXmlElement Clipboard;

		public Application()
		{
			presentations = new Presentations(this);
		}

		public string Version
		{
			get { return "16.0"; }
		}

		public Presentations Presentations
		{
			get { return presentations; }
		}

		public void Quit()
		{
		}
	}

	public class Presentations : Collection
	{
		private readonly Application application;
		private readonly List<Presentation> items = new List<Presentation>();

		internal Presentations(Application application)
		{
			this.application = application;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		/// <summary>
		/// Reads the whole file into memory and opens an editable package on that copy, so edits never
		/// touch the file and the presentation stays usable after Close.
		/// </summary>
		public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
		{
			if (FileName == null)
				throw new ArgumentNullException("FileName");

			byte[] bytes = File.ReadAllBytes(FileName);
			MemoryStream stream = new MemoryStream();
			stream.Write(bytes, 0, bytes.Length);
			stream.Position = 0;

			PresentationDocument document = PresentationDocument.Open(stream, true);
			Presentation presentation = new Presentation(application, document);
			items.Add(presentation);
			return presentation;
		}
	}
}
