// Plain stand-in for the Operations Manager SDK's connection and management group (namespace
// Microsoft.EnterpriseManagement): the real SDK and its management server can't be had here. The
// group is the ManagementGroup.xml file beside this assembly; sign-in is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement
{
    /// <summary>
    /// Where and as whom to connect; the credentials are kept but not checked.
    /// </summary>
    public class ManagementGroupConnectionSettings
    {
        public ManagementGroupConnectionSettings(string serverName)
        {
            ServerName = serverName;
        }

        public string ServerName { get; private set; }
        public string UserName { get; set; }
        public SecureString Password { get; set; }
        public string Domain { get; set; }
    }

    /// <summary>
    /// The management group held in ManagementGroup.xml. EntityTypes, Monitoring, ManagementPacks
    /// and Overrides are the group itself.
    /// </summary>
    public class ManagementGroup
    {
        private XmlDocument m_Data;

        private ManagementGroup()
        {
            Reconnect();
        }

        /// <summary>
        /// The data file beside this assembly.
        /// </summary>
        internal static string DataFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ManagementGroup).Assembly.Location), "ManagementGroup.xml"); }
        }

        /// <summary>
        /// Opens the group when the server is this machine; any other server, or none, can't be
        /// reached.
        /// </summary>
        public static ManagementGroup Connect(ManagementGroupConnectionSettings settings)
        {
            string server = settings.ServerName ?? "";
            if (!server.Equals("localhost", StringComparison.OrdinalIgnoreCase) && !server.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                throw new ServerDisconnectedException("The server '" + server + "' can't be reached.");
            }
            return new ManagementGroup();
        }

        public bool IsConnected
        {
            get { return m_Data != null; }
        }

        public ManagementGroup EntityTypes
        {
            get { return this; }
        }

        public ManagementGroup Monitoring
        {
            get { return this; }
        }

        public ManagementGroup ManagementPacks
        {
            get { return this; }
        }

        public ManagementGroup Overrides
        {
            get { return this; }
        }

        /// <summary>
        /// Reads the data file again.
        /// </summary>
        public void Reconnect()
        {
            XmlDocument data = new XmlDocument();
            data.Load(DataFile);
            m_Data = data;
        }

        /// <summary>
        /// Elements under the path that fit the criteria.
        /// </summary>
        private IEnumerable<XmlElement> Select(string xpath, Criteria criteria)
        {
            return m_Data.SelectNodes(xpath).Cast<XmlElement>().Where(criteria.Matches);
        }

        /// <summary>
        /// The one element with this id, or ObjectNotFoundException.
        /// </summary>
        private XmlElement Find(string xpath, Guid id)
        {
            XmlElement found = Select(xpath, new Criteria("Id = '" + id + "'")).FirstOrDefault();
            if (found == null)
            {
                throw new ObjectNotFoundException("No element with id '" + id + "' in the management group.");
            }
            return found;
        }

        public IList<ManagementPackClass> GetClasses()
        {
            return GetClasses(new ManagementPackClassCriteria(""));
        }

        public IList<ManagementPackClass> GetClasses(ManagementPackClassCriteria criteria)
        {
            return Select("/ManagementGroup/Classes/Class", criteria).Select(e => new ManagementPackClass(this, e)).ToList();
        }

        public ManagementPackClass GetClass(Guid id)
        {
            return new ManagementPackClass(this, Find("/ManagementGroup/Classes/Class", id));
        }

        public ManagementPackMonitor GetMonitor(Guid id)
        {
            return new ManagementPackMonitor(this, Find("/ManagementGroup/Monitors/Monitor", id));
        }

        public IList<ManagementPackMonitor> GetMonitors(ManagementPackMonitorCriteria criteria)
        {
            return Select("/ManagementGroup/Monitors/Monitor", criteria).Select(e => new ManagementPackMonitor(this, e)).ToList();
        }

        public IList<ManagementPack> GetManagementPacks(ManagementPackCriteria criteria)
        {
            return Select("/ManagementGroup/ManagementPacks/ManagementPack", criteria).Select(e => new ManagementPack(this, e)).ToList();
        }

        public IList<ManagementPackOverride> GetOverrides(ManagementPackOverrideCriteria criteria)
        {
            return Select("/ManagementGroup/Overrides/Override", criteria).Select(e => e.HasAttribute("Parameter") ? new ManagementPackMonitorConfigurationOverride(e) : (ManagementPackOverride)new ManagementPackMonitorPropertyOverride(this, e)).ToList();
        }

        public MonitoringObject GetMonitoringObject(Guid id)
        {
            return new MonitoringObject(Find("/ManagementGroup/MonitoringObjects/MonitoringObject", id));
        }

        /// <summary>
        /// The objects of the criteria's class and of the classes derived from it.
        /// </summary>
        public IList<MonitoringObject> GetMonitoringObjects(MonitoringObjectCriteria criteria)
        {
            List<MonitoringObject> objects = new List<MonitoringObject>();
            foreach (XmlElement e in Select("/ManagementGroup/MonitoringObjects/MonitoringObject", criteria))
            {
                for (ManagementPackClass c = GetClass(Guid.Parse(e.GetAttribute("Class"))); c != null; c = c.Base)
                {
                    if (c.Id == criteria.Class.Id)
                    {
                        objects.Add(new MonitoringObject(e));
                        break;
                    }
                }
            }
            return objects;
        }

        /// <summary>
        /// Stores the pack's overrides in the data file, which is read anew first so that what
        /// another process stored stays.
        /// </summary>
        internal void Store(string packName, IEnumerable<ManagementPackMonitorPropertyOverride> overrides)
        {
            Reconnect();
            XmlElement list = (XmlElement)m_Data.SelectSingleNode("/ManagementGroup/Overrides");
            foreach (ManagementPackMonitorPropertyOverride o in overrides)
            {
                XmlElement stored = Select("/ManagementGroup/Overrides/Override", new Criteria("Name = '" + o.Name + "'")).FirstOrDefault();
                if (stored == null)
                {
                    stored = (XmlElement)list.AppendChild(m_Data.CreateElement("Override"));
                }
                stored.SetAttribute("Name", o.Name);
                stored.SetAttribute("ManagementPack", packName);
                stored.SetAttribute("TargetId", o.Monitor.Id.ToString());
                stored.SetAttribute("ContextObjectId", o.ContextInstance.ToString());
                stored.SetAttribute("Context", o.Context.Id.ToString());
                stored.SetAttribute("Property", o.Property.ToString());
                stored.SetAttribute("Value", o.Value);
                stored.SetAttribute("DisplayName", o.DisplayName);
            }
            m_Data.Save(DataFile);
        }
    }
}
