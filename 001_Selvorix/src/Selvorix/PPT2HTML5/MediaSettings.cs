/*
 * Holds per-format switches for exporting video (MP4, Ogg, WebM) and audio (MP3, Ogg). The
 * internal constructor sets every flag to true, so a new instance exports every format until a
 * flag is cleared.
 */
namespace Selvorix.PPT2HTML5
{
    public sealed class MediaSettings
    {
        public bool ExportVideoToMP4 { get; set; }
        public bool ExportVideoToOgg { get; set; }
        public bool ExportVideoToWebM { get; set; }

        public bool ExportAudioToMP3 { get; set; }
        public bool ExportAudioToOgg { get; set; }

        internal MediaSettings()
        {
            this.ExportVideoToMP4 = true;
            this.ExportVideoToOgg = true;
            this.ExportVideoToWebM = true;

            this.ExportAudioToMP3 = true;
            this.ExportAudioToOgg = true;
        }
    }
}
