// Stands in for the agsXMPP client library: a roster item (only a handler parameter type here).
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.iq.roster
{
    public class RosterItem : Element
    {
    }
}
