/*
 * Command-line example that drives PresentationConverter from start to finish. It prints the
 * environment, the library version and the licence, then opens the presentation named by the first
 * argument. It writes thumbnails into a thumbs subfolder of the second argument and converts the
 * presentation to index.html in that folder. A failed open ends the program with code 1. A
 * thumbnail error is printed and the run goes on, and the HTML5 outcome, success or error, is
 * printed with exit code 0.
 */
using System;
using System.IO;
using Selvorix.PPT2HTML5;

namespace Selvorix.Example
{
    /// <summary>
    /// Пример вызова библиотеки: Selvorix.Example.exe &lt;presentation.pptx&gt; &lt;output folder&gt;.
    /// </summary>
    internal static class Program
    {
        private static int Main( string[] args )
        {
            // Both the presentation path and the output folder are needed; with fewer arguments
            // only the usage line is printed.
            if( args.Length < 2 )
            {
                Console.WriteLine( "usage: Selvorix.Example <presentation.pptx> <output folder>" );
                return 1;
            }

            PresentationConverter converter = new PresentationConverter();

            EnvironmentInfo environment = PresentationConverter.TestEnvironment();
            Console.WriteLine( "PowerPoint: {0}, version {1}, ready: {2}",
                environment.IsPowerPointInstalled, environment.PowerPointVersion, environment.ReadyToConvertion );
            Console.WriteLine( "Library version: {0}", converter.GetVersion() );
            Console.WriteLine( "Licence: {0}", converter.GetLicenseInfo() );

            // The program stops here on an open error, since the thumbnail and conversion calls
            // come after it.
            PresentationOpenedResult opened = converter.OpenPresentation( args[0] );
            if( opened.IsErrorReturned )
            {
                Console.WriteLine( "Open: {0}", opened.ErrorMessage );
                return 1;
            }
            PresentationInfo info = opened.Presentation;
            Console.WriteLine( "Presentation: \"{0}\" by {1}, {2} x {3}, {4} slides",
                info.Title, info.Author, info.Width, info.Height, info.SlidesCount );

            // 0.5f is passed as the scale argument, with the thumbs folder placed under the output
            // folder.
            ThumbsGeneratedResult thumbs = converter.GenerateThumbnails( Path.Combine( args[1], "thumbs" ), 0.5f );
            if( thumbs.IsErrorReturned )
            {
                Console.WriteLine( "Thumbnails: {0}", thumbs.ErrorMessage );
            }
            foreach( string thumb in thumbs.Thumbs )
            {
                Console.WriteLine( "Thumbnail: {0}", thumb );
            }

            ConversionFinishResult converted = converter.ConvertToHTML5( Path.Combine( args[1], "index.html" ) );
            Console.WriteLine( converted.IsErrorReturned ? "HTML5: " + converted.ErrorMessage : "HTML5: " + converted.HtmlPath );
            return 0;
        }
    }
}
