/*
 * Holds shared string values for the namespace: a folder name, an extension, three file names, a
 * URI-style prefix and three parameter names.
 */
namespace EVVEVAN.BrivaLor.PowerPoint
{
    /// <summary>
    /// The fields are static readonly, not const, so other assemblies read the current values at
    /// run time instead of copies fixed when they were compiled.
    /// </summary>
    public static class Consts
    {
        public static readonly string FOLDER_NAME = "EVVEVAN-PPTX";

        public static readonly string ZIP_EXTENSION = ".dr-pptx";

        public static readonly string METADATA_FILE_NAME = "METADATA.xml";

        public static readonly string XML_FILE_NAME = "ConvertInfo.xml";

        public static readonly string THUMBNAIL_FILE_NAME = "thumbnail.png";

        public static readonly string PROTOCOL_PPTX_CONVERT = "pptxconvert://";

        public static readonly string SOURCE_PARAMETER_NAME = "Source";
        public static readonly string DEST_PARAMETER_NAME = "Dest";
        public static readonly string INCLUDE_ORIGINAL_PPTX_PARAMETER_NAME = "IncludeOriginalPptx";
    }
}
