using System;
using System.IO;
using System.Xml;

namespace SCOMMaintenanceToolGUI
{
    /// <summary>
    /// Writes the files that JobsHandler reads: the jobs file (Maintenance.xml) and the login
    /// details file (JHdetails.xml).
    /// </summary>
    class FileManagement
    {
        private string m_JobsFile = "Maintenance.xml";
        private string m_JobsHandlerFile = "JHdetails.xml";

        /// <summary>
        /// Makes the jobs file with root SCOMMaintenance unless it exists, and returns its name.
        /// </summary>
        /// <param name="name"></param>
        public string CreateXMLFile(string name)
        {
            m_JobsFile = name;
            if (!File.Exists(name))
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement("SCOMMaintenance"));
                doc.Save(name);
                GlobalVariables.log.Debug("Create " + name + ".");
            }
            return name;
        }

        /// <summary>
        /// Appends a job to the jobs file. The ids go to the *Id elements that JobsHandler reads,
        /// the display names to the *Name elements; times are written as HH:mm.
        /// </summary>
        public void AddJob(DateTime start, string startValue, DateTime end, string endValue, string overrideID,
            string monitorObjectId, string monitorObjectDName, string monitorObjectPath, string monitorId,
            string monitorDName, string ClassId, string ClassDName, string activeFlag)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(m_JobsFile);
            XmlElement job = doc.CreateElement("job");
            XmlElement startTime = AddElement(job, "StartTime", null);
            AddElement(startTime, "Value", start.ToString("HH:mm"));
            AddElement(startTime, "Property", startValue);
            XmlElement endTime = AddElement(job, "EndTime", null);
            AddElement(endTime, "Value", end.ToString("HH:mm"));
            AddElement(endTime, "Property", endValue);
            AddElement(job, "OverrideIdentifier", overrideID);
            AddElement(job, "MonitorObjectId", monitorObjectId);
            AddElement(job, "MonitorObjectName", monitorObjectDName);
            AddElement(job, "MonitorObjectPath", monitorObjectPath);
            AddElement(job, "MonitorId", monitorId);
            AddElement(job, "MonitorName", monitorDName);
            AddElement(job, "ClassId", ClassId);
            AddElement(job, "ClassName", ClassDName);
            AddElement(job, "Property", "Enabled");
            AddElement(job, "Active", activeFlag);
            doc.DocumentElement.AppendChild(job);
            doc.Save(m_JobsFile);
            GlobalVariables.log.Debug("Add job for object '" + monitorObjectDName + "' and monitor '" + monitorDName + "'.");
        }

        /// <summary>
        /// Makes the login details file anew with root JobsHandler; returns "File exists" when it
        /// was there and "" when it is new.
        /// </summary>
        /// <param name="name"></param>
        public string CreateJobsHandlerFile(string name)
        {
            m_JobsHandlerFile = name;
            string state = (File.Exists(name) ? "File exists" : "");
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(doc.CreateElement("JobsHandler"));
            doc.Save(name);
            return state;
        }

        /// <summary>
        /// Writes the login details; the password comes encrypted.
        /// </summary>
        public void AddJHDetails(string user, string password, string server, string domain)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(m_JobsHandlerFile);
            AddElement(doc.DocumentElement, "Username", user);
            AddElement(doc.DocumentElement, "Password", password);
            AddElement(doc.DocumentElement, "Server", server);
            AddElement(doc.DocumentElement, "Domain", domain);
            doc.Save(m_JobsHandlerFile);
        }

        /// <summary>
        /// Appends a child element, with its text when text isn't null.
        /// </summary>
        private XmlElement AddElement(XmlElement parent, string name, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            if (text != null)
            {
                element.InnerText = text;
            }
            parent.AppendChild(element);
            return element;
        }
    }
}
