using System.Text;

namespace CloudBox.Utils
{
    public static class StringUtils
    {
        public static byte[] StringToUTF8Bytes(string value)
        {
            return Encoding.UTF8.GetBytes(value ?? "");
        }

        public static string UTF8BytesToString(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
