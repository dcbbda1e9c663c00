/*
 * Converts audio by unpacking two executables from the assembly's embedded resources into the
 * presentation's shared temp root and running them as hidden child processes.
 * ConvertWithPrimaryTool turns an MP3 into a WAV, and ConvertWithSecondaryTool turns a WAV into an
 * OGG. Each copies its input into the temp root, runs its tool to completion, then copies the
 * expected result to the caller's path. Any exception makes either method return false instead of
 * throwing.
 */
using System.IO;
using System.Reflection;
using Selvorix.PPT2HTML5;
using Selvorix.PPT2HTML5.PowerPoint;

namespace ExternalTools
{
    class ExternalConverter
    {
        /// <summary>
        /// Only its TempFolder, the root shared by all jobs, is used, so tools and intermediate
        /// files are not kept per job.
        /// </summary>
        private PPresentation presentation;


        private void ExtractPrimaryTool()
        {
            // A tool already present in the root is reused as it is, so extraction only happens
            // when the file is missing.
            string fileName = Path.Combine(presentation.TempFolder, "mp3.exe");
            if (File.Exists(fileName))
            {
                return;
            }

            Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Selvorix.PPT2HTML5.LibreConvert.mp3.exe");
            StreamFileExport.StreamExtensions.SaveToFile(stream, fileName);
        }


        private void ExtractSecondaryTool()
        {
            var fileName = Path.Combine(presentation.TempFolder, "ogg.exe");
            if (File.Exists(fileName))
            {
                return;
            }

            Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Selvorix.PPT2HTML5.LibreConvert.ogg.exe");
            StreamFileExport.StreamExtensions.SaveToFile(stream, fileName);
        }



        public bool ConvertWithPrimaryTool(string mp3, string output)
        {
            try
            {
                ExtractPrimaryTool();

                // The copy keeps the input's file name, so two inputs with the same name overwrite
                // each other in the shared root.
                var tempMp3File = Path.Combine(presentation.TempFolder, Path.GetFileName(mp3));
                File.Copy(mp3, tempMp3File, true);

                var tempWavFile = Path.Combine(presentation.TempFolder, Path.GetFileNameWithoutExtension(mp3) + ".wav");
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo.FileName = presentation.TempFolder + "\\" + "mp3.exe";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.Arguments = "-f \"" + tempMp3File + "\"";
                    process.Start();
                    // This blocks until the tool exits. The exit code is not read, so success is
                    // judged only by whether the expected .wav can then be copied.
                    process.WaitForExit();
                }

                File.Copy(tempWavFile, output, true);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public bool ConvertWithSecondaryTool(string wav, string output)
        {
            try
            {
                ExtractSecondaryTool();

                var tempWavFile = Path.Combine(presentation.TempFolder, Path.GetFileName(wav));
                File.Copy(wav, tempWavFile, true);

                var tempOggFile = Path.Combine(presentation.TempFolder, Path.GetFileNameWithoutExtension(wav) + ".ogg");

                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo.FileName = presentation.TempFolder + "\\" + "ogg.exe";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardOutput = false;
                    // Unlike the primary tool's call, the output path is passed explicitly with
                    // -o.
                    process.StartInfo.Arguments = "-q -f \"" + tempWavFile + "\"" + " -o " + "\"" + tempOggFile + "\"" + " -b 18000 -m 40";

                    process.Start();
                    process.WaitForExit();
                }

                File.Copy(tempOggFile, output, true);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public ExternalConverter(PPresentation presentation)
        {
            this.presentation = presentation;
        }

    }
}
