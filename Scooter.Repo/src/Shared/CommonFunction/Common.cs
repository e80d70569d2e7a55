/*
 * Adds a Stream extension that reads everything left in a stream into one byte array.
 */
using System.IO;

namespace Scooter.Repo.Shared.CommonFunction
{
    public static class Common
    {
        public static byte[] ReadFully(this Stream input)
        {
            // Each call allocates a 16 MiB (16,777,216-byte) buffer. An empty stream yields an
            // empty array.
            var buffer = new byte[16 * 1024 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Read returning 0 marks the end of the stream. The input stream is left open.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
