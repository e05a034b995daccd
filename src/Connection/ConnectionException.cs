/*
 * Wraps network failures in a RemoteException. When built from an exception with a non-empty
 * message, it also posts a NetError file message and marks the main form disconnected. The string
 * constructor does neither.
 */
#region Using Directives

using System;
using CloudBox.Context;
using CloudBox.Helpers;


#endregion

namespace CloudBox.Connection
{
    public class ConnectionException : RemoteException
    {
        public ConnectionException(Exception ex)
            : base("Connection Exception occurs", ex)
        {
            if (!string.IsNullOrEmpty(ex.Message))
            {
                CloudBoxHelper.SendFileOptMsg(null, eFileOpt.NetError);
                RuntimeContext.GetContext().MainForm.NetConnectedState = false;
            }
        }
        public ConnectionException(string msg)
            : base(msg)
        { }
    }
}
