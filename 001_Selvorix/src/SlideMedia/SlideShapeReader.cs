/*
 * Reads two things from a .pptx package through the Open XML SDK: a text run's character spacing,
 * and the link target of a slide's video or audio. Each call opens the file read-only and locates
 * the slide by its zero-based position in the slide ID list. It then finds the shape by its
 * drawing id. The package is disposed before the method returns, and any failure is swallowed and
 * reported as null.
 */
using System;
using System.Linq;

namespace SlideMedia
{
	internal static class SlideShapeReader
	{
		/// <summary>
		/// Uses the run's own spc attribute first. Only if that is absent does it look at the slide
		/// master's text style for the given placeholder type and level. spc is in hundredths of a
		/// point, so spc="300" gives 3.0 and "-50" gives -0.5.
		/// </summary>
		public static Single? GetRunSpacing(int slideIndex, int shapeId, int runIndex, int level, Selvorix.PPT2HTML5.PowerPoint.PlaceholderType placeholderType, string filePath)
		{
			Single? spacing = default(Single?);
			try
			{
				using (var document = DocumentFormat.OpenXml.Packaging.PresentationDocument.Open(filePath, false))
				{
					var presentationPart = document.PresentationPart;
					var slideIds = presentationPart.Presentation.SlideIdList.ChildElements;
					var relationshipId = ((DocumentFormat.OpenXml.Presentation.SlideId)slideIds[slideIndex]).RelationshipId;
					var slidePart = (DocumentFormat.OpenXml.Packaging.SlidePart)presentationPart.GetPartById(relationshipId);
					var shapes = slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Shape>().ToList();
					// Matches on the cNvPr id. If no shape has that id, shape is null and the next
					// line throws into the outer catch, so the method returns null.
					var shape = shapes.Find(x => x.NonVisualShapeProperties.NonVisualDrawingProperties.Id.Value == shapeId);
					// runIndex is zero-based across every a:r in the shape, over all its
					// paragraphs. An index past the end, or a run without rPr, also ends in the
					// outer catch.
					var runSpacing = shape.Descendants<DocumentFormat.OpenXml.Drawing.Run>().ToList()[runIndex].RunProperties.Spacing;
					if (runSpacing != null)
					{
						spacing = (int)runSpacing / 100f;
					}
					if (!spacing.HasValue)
					{
						try
						{
							// The master's text styles are reached through the slide's layout
							// part. A missing part or style throws into the inner catch, and the
							// result stays null.
							var textStyles = slidePart.SlideLayoutPart.SlideMasterPart.SlideMaster.TextStyles;
							DocumentFormat.OpenXml.Presentation.TextListStyleType listStyle = null;
							// Non-placeholder shapes skip the fallback. A type outside Title, Body
							// and Other leaves listStyle null.
							if (placeholderType != Selvorix.PPT2HTML5.PowerPoint.PlaceholderType.NotPlaceholder)
							{
								if (placeholderType == Selvorix.PPT2HTML5.PowerPoint.PlaceholderType.Title)
								{
									listStyle = textStyles.TitleStyle;
								}
								else if (placeholderType == Selvorix.PPT2HTML5.PowerPoint.PlaceholderType.Body)
								{
									listStyle = textStyles.BodyStyle;
								}
								else if (placeholderType == Selvorix.PPT2HTML5.PowerPoint.PlaceholderType.Other)
								{
									listStyle = textStyles.OtherStyle;
								}
								if (listStyle != null)
								{
									DocumentFormat.OpenXml.Drawing.DefaultRunProperties runProperties = null;
									// level is one-based, from 1 to 9, matching lvl1pPr to
									// lvl9pPr. Any other value leaves runProperties null, so no
									// spacing is set. A missing level element throws into the
									// inner catch.
									if (level == 1)
									{
										runProperties = listStyle.Level1ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 2)
									{
										runProperties = listStyle.Level2ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 3)
									{
										runProperties = listStyle.Level3ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 4)
									{
										runProperties = listStyle.Level4ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 5)
									{
										runProperties = listStyle.Level5ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 6)
									{
										runProperties = listStyle.Level6ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 7)
									{
										runProperties = listStyle.Level7ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 8)
									{
										runProperties = listStyle.Level8ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									else if (level == 9)
									{
										runProperties = listStyle.Level9ParagraphProperties.GetFirstChild<DocumentFormat.OpenXml.Drawing.DefaultRunProperties>();
									}
									if (runProperties != null && runProperties.Spacing != null)
									{
										// Uses the same hundredths-of-a-point scaling as the run's
										// own value.
										spacing = (int)runProperties.Spacing / 100f;
									}
								}
							}
						}
						catch 
						{
						}
					}
				}
			}
			catch 
			{
			}
			return spacing;
		}
		
		/// <summary>
		/// Each wrapper passes only a type token, which chooses the video or audio branch at every
		/// step of GetMediaPath.
		/// </summary>
		public static String GetVideoPath(int slideIndex, int shapeId, string filePath)
		{
			return GetMediaPath(slideIndex, shapeId, filePath, typeof(DocumentFormat.OpenXml.Presentation.Video));
		}
		public static String GetAudioPath(int slideIndex, int shapeId, string filePath)
		{
			return GetMediaPath(slideIndex, shapeId, filePath, typeof(DocumentFormat.OpenXml.Presentation.Audio));
		}
		/// <summary>
		/// Resolves the path in three hops. First it finds the timing media element whose first
		/// target spid equals shapeId, then the p:pic in the shape tree with that same cNvPr id,
		/// then the r:link on the picture's videoFile or audioFile element. A value is returned
		/// only from the reference-relationship branch, as that relationship's Uri text. Every
		/// other outcome, including any exception, ends at return null.
		/// </summary>
		private static String GetMediaPath(int slideIndex, int shapeId, string filePath, Type mediaType)
		{
			try
			{
				using (var document = DocumentFormat.OpenXml.Packaging.PresentationDocument.Open(filePath, false))
				{
					var presentationPart = document.PresentationPart;
					var slideIds = presentationPart.Presentation.SlideIdList.ChildElements;
					var relationshipId = ((DocumentFormat.OpenXml.Presentation.SlideId)slideIds[slideIndex]).RelationshipId;
					var slidePart = (DocumentFormat.OpenXml.Packaging.SlidePart)presentationPart.GetPartById(relationshipId);
					DocumentFormat.OpenXml.OpenXmlCompositeElement media = null;
					if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Video))
					{
						// spid is a string attribute, so shapeId is compared as text, for example
						// 5 against "5". A media element with no ShapeTarget throws inside the
						// predicate.
						media = slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Video>().FirstOrDefault(x => x.Descendants<DocumentFormat.OpenXml.Presentation.ShapeTarget>().FirstOrDefault().ShapeId.Value == shapeId.ToString());
					}
					else if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Audio))
					{
						media = slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Audio>().FirstOrDefault(x => x.Descendants<DocumentFormat.OpenXml.Presentation.ShapeTarget>().FirstOrDefault().ShapeId.Value == shapeId.ToString());
					}
					// If no media element matched, media is null and this line throws into the
					// catch.
					var shapeTarget = media.Descendants<DocumentFormat.OpenXml.Presentation.ShapeTarget>().FirstOrDefault();
					DocumentFormat.OpenXml.OpenXmlCompositeElement mediaFile = null;
					if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Video))
					{
						// Takes the first picture whose cNvPr id text equals the target spid, then
						// the first a:videoFile element beneath it. If no picture matches, the
						// line throws.
						mediaFile = slidePart.Slide.CommonSlideData.ShapeTree.Descendants<DocumentFormat.OpenXml.Presentation.Picture>().Where(p => (string)(DocumentFormat.OpenXml.OpenXmlSimpleType)p.NonVisualPictureProperties.Descendants<DocumentFormat.OpenXml.Presentation.NonVisualDrawingProperties>().FirstOrDefault().Id == (string)shapeTarget.ShapeId).FirstOrDefault().Descendants<DocumentFormat.OpenXml.Drawing.VideoFromFile>().FirstOrDefault();
					}
					else if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Audio))
					{
						mediaFile = slidePart.Slide.CommonSlideData.ShapeTree.Descendants<DocumentFormat.OpenXml.Presentation.Picture>().Where(p => (string)(DocumentFormat.OpenXml.OpenXmlSimpleType)p.NonVisualPictureProperties.Descendants<DocumentFormat.OpenXml.Presentation.NonVisualDrawingProperties>().FirstOrDefault().Id == (string)shapeTarget.ShapeId).FirstOrDefault().Descendants<DocumentFormat.OpenXml.Drawing.AudioFromFile>().FirstOrDefault();
					}
					DocumentFormat.OpenXml.Packaging.ExternalRelationship externalRelationship = null;
					if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Video))
					{
						// The link id is looked up first among the slide's external relationships.
						externalRelationship = slidePart.ExternalRelationships.Where(rel => rel.Id == (string)((DocumentFormat.OpenXml.Drawing.VideoFromFile)mediaFile).Link).FirstOrDefault();
					}
					else if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Audio))
					{
						externalRelationship = slidePart.ExternalRelationships.Where(rel => rel.Id == (string)((DocumentFormat.OpenXml.Drawing.AudioFromFile)mediaFile).Link).FirstOrDefault();
					}
					if (externalRelationship == null)
					{
						// Reached only when no external relationship has the link id. The same id
						// is then resolved against the slide's reference relationships.
						DocumentFormat.OpenXml.Packaging.ReferenceRelationship referenceRelationship = null;
						if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Video))
						{
							referenceRelationship = slidePart.GetReferenceRelationship(((DocumentFormat.OpenXml.Drawing.VideoFromFile)mediaFile).Link);
						}
						else if (mediaType == typeof(DocumentFormat.OpenXml.Presentation.Audio))
						{
							referenceRelationship = slidePart.GetReferenceRelationship(((DocumentFormat.OpenXml.Drawing.AudioFromFile)mediaFile).Link);
						}
						if (referenceRelationship != null)
						{
							// Uri.ToString gives the unescaped text of the stored link.
							return referenceRelationship.Uri.ToString();
						}
					}
				}
			}
			catch 
			{
			}
			return null;
		}
	}
}
