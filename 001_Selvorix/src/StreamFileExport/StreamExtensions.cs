/*
 * Copies a stream's entire contents into a new or truncated file, rewinding first and moving data
 * through a fixed 64 KB buffer.
 */
namespace StreamFileExport
{
    using System.IO;
    using System.Runtime.CompilerServices;

    static class StreamExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveToFile(this Stream stream, string path)
        {
            // Rewinding makes the copy start at the beginning, whatever the stream's current
            // position, so the stream must support seeking.
            stream.Seek(0L, SeekOrigin.Begin);
            var fileStream = new FileStream(path, FileMode.Create);
            var buffer = new byte[65536];
            try
            {
                int bytesRead;
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fileStream.Write(buffer, 0, bytesRead);
                }
            }
            finally
            {
                // This runs even if a read or write throws, so partial data is flushed and the
                // file handle is released.
                fileStream.Flush();
                fileStream.Close();
            }
        }
    }
}
