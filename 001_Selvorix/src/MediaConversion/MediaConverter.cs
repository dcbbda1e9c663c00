namespace MediaConversion
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;

    using Selvorix.PPT2HTML5;

    using StreamFileExport;

    /// <summary>
    /// Class that packages FFMPEG as an embedded binary resource
    /// Includes helper methods to convert audio and video files
    /// </summary>
    internal class MediaConverter
    {
        #region Static Fields

        /// <summary>
        ///     The _initialized.
        /// </summary>
        private static bool _initialized;

        /// <summary>
        ///     The _standalone ffmpeg.
        /// </summary>
        private static string _standaloneFfmpeg;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets Path
        /// </summary>
        private static string Path
        {
            // The tool is unpacked once per process to a fixed name in the user temp folder, so
            // every converter in the process shares that one file.
            get
            {
                if (_standaloneFfmpeg == null)
                {
                    _standaloneFfmpeg = System.IO.Path.Combine(
                        System.IO.Path.GetTempPath(), "ffmpeg.exe");
                }

                return _standaloneFfmpeg;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Converts an audio input file to the output file in the designated output format
        /// </summary>
        /// <param name="audioInputPath">
        /// The audio Input Path.
        /// </param>
        /// <param name="fileToWriteTo">
        /// The File To Write To.
        /// </param>
        /// <param name="outputAudioFormat">
        /// The output Audio Format.
        /// </param>
        public static void ConvertAudio(string audioInputPath, string fileToWriteTo, AudioFormat outputAudioFormat)
        {
            // Formats other than Mp3 and OggVorbis fall through both checks, and then no output is
            // produced.
            if (outputAudioFormat == AudioFormat.MP3)
            {
                CallFfmpeg(audioInputPath, fileToWriteTo, "mp3");
            }

            if (outputAudioFormat == AudioFormat.OggVorbis)
            {
                CallFfmpeg(audioInputPath, fileToWriteTo, "ogg");
            }
        }

        /// <summary>
        /// Converts a video input file to the output file in the designated output format
        /// </summary>
        /// <param name="videoInputPath">
        /// The video Input Path.
        /// </param>
        /// <param name="fileToWriteTo">
        /// The File To Write To.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <param name="height">
        /// The height.
        /// </param>
        /// <param name="outputVideoFormat">
        /// The output Video Format.
        /// </param>
        public static void ConvertVideo(
            string videoInputPath, 
            string fileToWriteTo, 
            float width, 
            float height, 
            VideoFormat outputVideoFormat)
        {
            // width and height never reach the tool, and a format not listed here produces no
            // output.
            if (outputVideoFormat == VideoFormat.MP4)
            {
                CallFfmpeg(videoInputPath, fileToWriteTo, "mp4");
            }

            if (outputVideoFormat == VideoFormat.OggTheora)
            {
                CallFfmpeg(videoInputPath, fileToWriteTo, "ogv");
            }

            if (outputVideoFormat == VideoFormat.WebM)
            {
                CallFfmpeg(videoInputPath, fileToWriteTo, "webm");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes FFMPEG
        /// </summary>
        private static void CheckFfmpegInitialization()
        {
            // The file check comes first so a copy deleted after unpacking is written again, even
            // when _initialized is already true.
            if (File.Exists(Path) && _initialized)
            {
                return;
            }

            // Overwrites whatever sits at the temp path with the copy embedded in this assembly
            // under the resource name given here.
            StreamExtensions.SaveToFile(
                Assembly.GetExecutingAssembly().GetManifestResourceStream("FFMPEGAPI.ffmpeg.exe"), Path);
            _initialized = true;
        }

        /// <summary>
        /// Calls FFMPeg on its commandline interface with the supplied arguments.
        /// This constructs the command as a string to be passed as an argument.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="outputFileName">
        /// The output File Name.
        /// </param>
        /// <param name="designation">
        /// The designation.
        /// </param>
        private static void CallFfmpeg(string path, string outputFileName, string designation)
        {
            // Any failure, from unpacking the tool to starting the process, is swallowed, so
            // callers cannot tell whether the output file was written.
            try
            {
                CheckFfmpegInitialization();

                using (var process = new Process())
                {
                    process.StartInfo.FileName = Path;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;

                    process.StartInfo.RedirectStandardOutput = false;

                    // Both paths go inside double quotes, so any quotes in them are removed first to
                    // keep each one a single argument.
                    process.StartInfo.Arguments = string.Format("-y -i \"{0}\" -f {1} \"{2}\"", StripQuotes(path), designation, StripQuotes(outputFileName));
                    process.Start();
                    // Blocks until the tool exits; its exit code is never read, so a conversion that
                    // fails still returns normally.
                    process.WaitForExit();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes double quotes so a value cannot break out of its command line argument.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The value without double quotes.
        /// </returns>
        private static string StripQuotes(string value)
        {
            // A null value stays null, and string.Format then writes it as an empty string.
            return value == null ? null : value.Replace("\"", string.Empty);
        }
        #endregion
    }
}
