using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.Schema.Common.Interfaces.Parser;

namespace Quest.Schema.Common.Interfaces.Parser
{
    /// <summary>A multi-part name (server.database.schema.object) as a body writes it.</summary>
    public sealed class QName : IEnumerable<string>
    {
        private readonly List<string> m_parts;

        public QName(IEnumerable<string> parts)
        {
            m_parts = parts.ToList();
        }

        public int Count
        {
            get { return m_parts.Count; }
        }

        public string this[int index]
        {
            get { return m_parts[index]; }
        }

        public IEnumerator<string> GetEnumerator()
        {
            return m_parts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join(".", m_parts);
        }
    }
}

namespace Quest.Schema.Common.Parser
{
    /// <summary>A platform's SQL parser.</summary>
    public abstract class ParserService
    {
        /// <summary>The parse of a module body as XML (PARSEINFO/CHUNK/CREATE/...).</summary>
        public abstract XmlDocument GetBodyDoc(string body);

        /// <summary>The multi-part names of the objects a text refers to.</summary>
        public abstract IEnumerable<QName> GetObjectIdentifiers(string text);
    }
}
