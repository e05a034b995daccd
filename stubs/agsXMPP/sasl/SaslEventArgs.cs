// Stands in for the agsXMPP client library: arguments of the event raised when login starts.
using System;

namespace agsXMPP.sasl
{
    public delegate void SaslEventHandler(object sender, SaslEventArgs args);

    public class SaslEventArgs : EventArgs
    {
    }
}
