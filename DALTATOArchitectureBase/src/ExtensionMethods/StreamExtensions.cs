using System.IO;

namespace DALTATOArchitectureBase.ExtensionMethods
{
    /// <summary>
    /// Byte contents of streams.
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// All the bytes of the stream (from its start when it can seek, as MemoryStream.ToArray does).
        /// </summary>
        public static byte[] ToArray(this Stream stream)
        {
            if (stream is MemoryStream memoryStream)
            {
                return memoryStream.ToArray();
            }
            using (var copy = new MemoryStream())
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
