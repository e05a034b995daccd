using System;

namespace CloudBox.Utils
{
    public static class Preconditions
    {
        public static T CheckNotNull<T>(T reference) where T : class
        {
            if (reference == null)
            {
                throw new ArgumentNullException();
            }
            return reference;
        }

        public static void CheckState(bool expression, string message)
        {
            if (!expression)
            {
                throw new InvalidOperationException(message);
            }
        }
    }
}
