/*
 * Carries the outcome of an operation as public fields, and formats success, message and data into
 * one line of text for logging.
 */
using System;

namespace CloudBox.Helpers
{
    public class ResultResponse
    {
        public bool success;
        public String msg = "";
        public int errorCode = -1;
        public int requestType = -1;
        public object data = null;
        public ResultTypeEnum resultType;

        public String ToString()
        {
            // Only success, msg and data appear in the text; errorCode, requestType and resultType
            // are left out.
            String result = "------------------success = " + success + ", msg = " + msg;
            if (data != null)
            {
                result += ", data = " + data.ToString();
            }
            else
            {
                result += ", data = ";
            }

            return result;
        }
    }
}
