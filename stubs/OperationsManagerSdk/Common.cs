// Plain stand-in for the Operations Manager SDK's common types (namespace
// Microsoft.EnterpriseManagement.Common): its exceptions, and the criteria that select the
// elements of ManagementGroup.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Microsoft.EnterpriseManagement.Common
{
    public class ServerDisconnectedException : Exception
    {
        public ServerDisconnectedException(string message) : base(message)
        {
        }
    }

    public class ServiceNotRunningException : Exception
    {
        public ServiceNotRunningException(string message) : base(message)
        {
        }
    }

    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// "Property = 'value'" clauses joined by AND; an element fits when each named attribute has
    /// its value. An empty expression fits every element.
    /// </summary>
    public class Criteria
    {
        private List<KeyValuePair<string, string>> m_Clauses = new List<KeyValuePair<string, string>>();

        public Criteria(string expression)
        {
            foreach (string clause in expression.Split(new string[] { " AND " }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = clause.Split(new char[] { '=' }, 2);
                m_Clauses.Add(new KeyValuePair<string, string>(parts[0].Trim(), parts[1].Trim().Trim('\'')));
            }
        }

        internal bool Matches(XmlElement element)
        {
            return m_Clauses.All(c => string.Equals(element.GetAttribute(c.Key), c.Value, StringComparison.OrdinalIgnoreCase));
        }
    }
}
