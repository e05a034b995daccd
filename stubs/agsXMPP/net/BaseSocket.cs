// Stands in for the agsXMPP client library: the client socket settings and socket data handler.
using System.Net.Security;

namespace agsXMPP.net
{
    public enum SocketConnectionType
    {
        Direct
    }

    public class BaseSocket
    {
        public delegate void OnSocketDataHandler(object sender, byte[] data, int count);

        /// <summary>Raised only for certificate errors on a TLS connection; this stand-in connects in plain text only.</summary>
#pragma warning disable 67
        public event RemoteCertificateValidationCallback OnValidateCertificate;
#pragma warning restore 67
    }
}
