using System.IO;

namespace CloudBox.Utils
{
    public static class IOUtils
    {
        /// <summary>
        /// 从输入流复制 length 个字节到输出流
        /// </summary>
        public static void StreamCopy(Stream input, Stream output, long length)
        {
            byte[] buffer = new byte[81920];
            while (length > 0)
            {
                int read = input.Read(buffer, 0, (int)System.Math.Min(buffer.Length, length));
                if (read <= 0)
                {
                    throw new EndOfStreamException("Stream ended " + length + " bytes early");
                }
                output.Write(buffer, 0, read);
                length -= read;
            }
        }
    }
}
