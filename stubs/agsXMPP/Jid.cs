// Stands in for the agsXMPP client library: a Jabber id "user@server/resource".
namespace agsXMPP
{
    public class Jid
    {
        private readonly string jid;

        public Jid(string jid)
        {
            this.jid = jid ?? "";
            var rest = this.jid;
            var slash = rest.IndexOf('/');
            if (slash >= 0)
                rest = rest.Substring(0, slash);
            var at = rest.IndexOf('@');
            User = at >= 0 ? rest.Substring(0, at) : null;
            // Unlike agsXMPP's Jid, this stub exposes no Resource.
            Server = at >= 0 ? rest.Substring(at + 1) : rest;
        }

        public string User { get; }

        public string Server { get; }

        public override string ToString()
        {
            return jid;
        }
    }
}
