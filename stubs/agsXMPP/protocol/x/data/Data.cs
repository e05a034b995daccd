// Stands in for the agsXMPP client library: a data form <x xmlns="jabber:x:data" type="..."/>.
using System;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.x.data
{
    public enum XDataFormType
    {
        form,
        submit,
        cancel,
        result
    }

    public class Data : Element
    {
        public XDataFormType Type
        {
            get
            {
                XDataFormType type;
                return Enum.TryParse(GetAttribute("type"), out type) ? type : XDataFormType.form;
            }
        }
    }
}
