// Plain stand-in for the Operations Manager SDK's monitoring objects (namespace
// Microsoft.EnterpriseManagement.Monitoring), read from ManagementGroup.xml.
using System;
using System.Xml;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public class MonitoringObject
    {
        internal MonitoringObject(XmlElement element)
        {
            Id = Guid.Parse(element.GetAttribute("Id"));
            DisplayName = element.GetAttribute("DisplayName");
            Path = element.GetAttribute("Path");
        }

        public Guid Id { get; private set; }
        public string DisplayName { get; private set; }
        public string Path { get; private set; }
    }

    /// <summary>
    /// Objects of the class (and of the classes derived from it) that fit the expression.
    /// </summary>
    public class MonitoringObjectCriteria : Criteria
    {
        public MonitoringObjectCriteria(string expression, ManagementPackClass managementPackClass) : base(expression)
        {
            Class = managementPackClass;
        }

        internal ManagementPackClass Class { get; private set; }
    }
}
