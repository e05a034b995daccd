// Stands in for the agsXMPP client library: the <delay/> child that marks a message as delivered late.
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.x
{
    public class Delay : Element
    {
    }
}
