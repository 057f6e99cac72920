// Plain stand-in for the Operations Manager SDK's management pack elements (namespace
// Microsoft.EnterpriseManagement.Configuration): each is read from an element of
// ManagementGroup.xml, and a pack's new overrides are stored back there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.EnterpriseManagement.Common;

namespace Microsoft.EnterpriseManagement.Configuration
{
    public class ManagementPackCriteria : Criteria
    {
        public ManagementPackCriteria(string expression) : base(expression)
        {
        }
    }

    public class ManagementPackClassCriteria : Criteria
    {
        public ManagementPackClassCriteria(string expression) : base(expression)
        {
        }
    }

    public class ManagementPackMonitorCriteria : Criteria
    {
        public ManagementPackMonitorCriteria(string expression) : base(expression)
        {
        }
    }

    public class ManagementPackOverrideCriteria : Criteria
    {
        public ManagementPackOverrideCriteria(string expression) : base(expression)
        {
        }
    }

    public enum ManagementPackMonitorProperty
    {
        Enabled
    }

    /// <summary>
    /// A failure of a pack's check; the detail is in ExceptionCode and ExceptionParameters.
    /// </summary>
    public class ManagementPackException : Exception
    {
        public ManagementPackException(string message, string exceptionCode, string[] exceptionParameters, Exception innerException) : base(message, innerException)
        {
            ExceptionCode = exceptionCode;
            ExceptionParameters = exceptionParameters;
        }

        public string ExceptionCode { get; private set; }
        public string[] ExceptionParameters { get; private set; }
    }

    public class ManagementPack
    {
        private ManagementGroup m_Group;
        private List<ManagementPackMonitorPropertyOverride> m_NewOverrides = new List<ManagementPackMonitorPropertyOverride>();

        internal ManagementPack(ManagementGroup group, XmlElement element)
        {
            m_Group = group;
            Name = element.GetAttribute("Name");
            Sealed = element.GetAttribute("Sealed") == "true";
        }

        public string Name { get; private set; }
        public bool Sealed { get; private set; }

        internal void Add(ManagementPackMonitorPropertyOverride newOverride)
        {
            m_NewOverrides.Add(newOverride);
        }

        /// <summary>
        /// Throws when the pack would hold two overrides of the same monitor, object and property
        /// under different names.
        /// </summary>
        public void Verify()
        {
            // Unlike the SDK's Verify, which checks the whole pack, this stub checks one thing
            // only: whether a pending property override matches another override of the pack on
            // monitor, object and property under a different name. It then throws VerifyFailed,
            // whose inner VerifyOverrideDuplicate names both overrides in its ExceptionParameters.
            IEnumerable<ManagementPackOverride> held = m_Group.GetOverrides(new ManagementPackOverrideCriteria("ManagementPack = '" + Name + "'")).Concat(m_NewOverrides);
            foreach (ManagementPackMonitorPropertyOverride added in m_NewOverrides)
            {
                foreach (ManagementPackMonitorPropertyOverride other in held.OfType<ManagementPackMonitorPropertyOverride>())
                {
                    if (other.Name != added.Name && other.Monitor.Id == added.Monitor.Id && other.ContextInstance == added.ContextInstance && other.Property == added.Property)
                    {
                        ManagementPackException duplicate = new ManagementPackException("Override '" + added.Name + "' duplicates override '" + other.Name + "'.", "VerifyOverrideDuplicate", new string[] { added.Name, other.Name }, null);
                        throw new ManagementPackException("Verification of management pack '" + Name + "' failed.", "VerifyFailed", new string[] { Name }, duplicate);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the new and changed overrides in the management group.
        /// </summary>
        public void AcceptChanges()
        {
            m_Group.Store(Name, m_NewOverrides);
            m_NewOverrides.Clear();
        }
    }

    public class ManagementPackClass
    {
        internal ManagementPackClass(ManagementGroup group, XmlElement element)
        {
            Id = Guid.Parse(element.GetAttribute("Id"));
            Name = element.GetAttribute("Name");
            DisplayName = element.HasAttribute("DisplayName") ? element.GetAttribute("DisplayName") : null;
            Base = element.GetAttribute("Base") == "" ? null : group.GetClass(Guid.Parse(element.GetAttribute("Base")));
        }

        public Guid Id { get; private set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public ManagementPackClass Base { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Path holds the element's name.
    /// </summary>
    public class ManagementPackElementIdentifier
    {
        internal ManagementPackElementIdentifier(string name)
        {
            Path = new string[] { name };
        }

        public IList<string> Path { get; private set; }
    }

    public class ManagementPackMonitor
    {
        private ManagementGroup m_Group;
        private string m_PackName;

        internal ManagementPackMonitor(ManagementGroup group, XmlElement element)
        {
            m_Group = group;
            m_PackName = element.GetAttribute("ManagementPack");
            Id = Guid.Parse(element.GetAttribute("Id"));
            Name = element.GetAttribute("Name");
            DisplayName = element.HasAttribute("DisplayName") ? element.GetAttribute("DisplayName") : null;
            XmlTag = element.GetAttribute("XmlTag");
            Identifier = new ManagementPackElementIdentifier(Name);
        }

        public Guid Id { get; private set; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public string XmlTag { get; private set; }
        public ManagementPackElementIdentifier Identifier { get; private set; }

        public ManagementPack GetManagementPack()
        {
            return m_Group.GetManagementPacks(new ManagementPackCriteria("Name = '" + m_PackName + "'"))[0];
        }
    }

    public abstract class ManagementPackOverride
    {
        public string Name { get; protected set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Sets a parameter of a monitor's configuration; an Override element with a Parameter.
    /// </summary>
    public class ManagementPackMonitorConfigurationOverride : ManagementPackOverride
    {
        internal ManagementPackMonitorConfigurationOverride(XmlElement element)
        {
            Name = element.GetAttribute("Name");
        }
    }

    /// <summary>
    /// Sets a monitor's property for one object of the context class.
    /// </summary>
    public class ManagementPackMonitorPropertyOverride : ManagementPackOverride
    {
        /// <summary>
        /// A new or changed override of the pack, stored by its AcceptChanges.
        /// </summary>
        public ManagementPackMonitorPropertyOverride(ManagementPack managementPack, string name)
        {
            Name = name;
            managementPack.Add(this);
        }

        internal ManagementPackMonitorPropertyOverride(ManagementGroup group, XmlElement element)
        {
            Name = element.GetAttribute("Name");
            Monitor = group.GetMonitor(Guid.Parse(element.GetAttribute("TargetId")));
            Property = (ManagementPackMonitorProperty)Enum.Parse(typeof(ManagementPackMonitorProperty), element.GetAttribute("Property"));
            Value = element.GetAttribute("Value");
            Context = group.GetClass(Guid.Parse(element.GetAttribute("Context")));
            DisplayName = element.GetAttribute("DisplayName");
            ContextInstance = Guid.Parse(element.GetAttribute("ContextObjectId"));
        }

        public ManagementPackMonitor Monitor { get; set; }
        public ManagementPackMonitorProperty Property { get; set; }
        public string Value { get; set; }
        public ManagementPackClass Context { get; set; }
        public string DisplayName { get; set; }
        public Guid ContextInstance { get; set; }
    }
}
