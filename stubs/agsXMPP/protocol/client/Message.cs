// Stands in for the agsXMPP client library: the message stanza and the other client stanza types and handlers.
using System;
using agsXMPP.protocol.x;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.client
{
    public enum MessageType
    {
        normal,
        error,
        chat,
        groupchat,
        headline
    }

    public delegate void MessageHandler(object sender, Message msg);

    public delegate void IqHandler(object sender, IQ iq);

    public delegate void PresenceHandler(object sender, Presence pres);

    public class Message : Element
    {
        public string Body
        {
            get { return Child("body")?.Value; }
        }

        public MessageType Type
        {
            get
            {
                MessageType type;
                return Enum.TryParse(GetAttribute("type"), out type) ? type : MessageType.normal;
            }
        }

        public Jid From
        {
            get
            {
                var from = GetAttribute("from");
                return from == null ? null : new Jid(from);
            }
        }

        /// <summary>The &lt;delay/&gt; child, or null when the message was not delayed.</summary>
        public Delay XDelay
        {
            get { return (Delay)SelectSingleElement(typeof(Delay)); }
        }
    }

    public class IQ : Element
    {
    }

    public class Presence : Element
    {
    }
}
