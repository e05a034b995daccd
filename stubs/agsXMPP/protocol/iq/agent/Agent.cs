// Stands in for the agsXMPP client library: an agent item (only a handler parameter type here).
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.iq.agent
{
    public class Agent : Element
    {
    }
}
