/*
 * Holds application-wide state in static fields, each exposed through a plain get/set property: a
 * logger, a management group, lists of management pack classes and monitors, a selected class and
 * monitor, and two class criteria. Nothing is initialised here and every field starts null, so
 * other code must assign MainMG, the lists and log before any reader uses them. No locking or
 * validation is done, so all callers share one unsynchronised copy, and setting a property simply
 * replaces the previous value.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;

namespace SCOMMaintenanceToolGUI
{
    static class GlobalVariables
    {
        private static ILog m_Log = null;
        private static ManagementGroup m_MainMG = null;
        private static IList<ManagementPackClass> m_ClassList = null;
        private static IList<ManagementPackMonitor> m_MonitorList = null;   
        private static ManagementPackClass m_SelectedClass = null;
        private static ManagementPackMonitor m_SelectedMonitor = null;
        private static ManagementPackClassCriteria m_classCriteria = null;
        private static ManagementPackClassCriteria m_superClassCriteria = null;

        public static ManagementGroup MainMG
        {
            get { return GlobalVariables.m_MainMG; }
            set { GlobalVariables.m_MainMG = value; }
        }

        public static IList<ManagementPackClass> ClassList
        {
            get { return GlobalVariables.m_ClassList; }
            set { GlobalVariables.m_ClassList = value; }
        }

        public static IList<ManagementPackMonitor> MonitorList
        {
            get { return GlobalVariables.m_MonitorList; }
            set { GlobalVariables.m_MonitorList = value; }
        }

        public static ManagementPackClass SelectedClass
        {
            get { return GlobalVariables.m_SelectedClass; }
            set { GlobalVariables.m_SelectedClass = value; }
        }

        public static ManagementPackMonitor SelectedMonitor
        {
            get { return GlobalVariables.m_SelectedMonitor; }
            set { GlobalVariables.m_SelectedMonitor = value; }
        }

        public static ManagementPackClassCriteria classCriteria
        {
            get { return GlobalVariables.m_classCriteria; }
            set { GlobalVariables.m_classCriteria = value; }
        }

        public static ManagementPackClassCriteria superClassCriteria
        {
            get { return GlobalVariables.m_superClassCriteria; }
            set { GlobalVariables.m_superClassCriteria = value; }
        }

        /// <summary>
        /// The getter returns null until a logger is assigned, so logging through it before that
        /// throws a NullReferenceException.
        /// </summary>
        public static ILog log
        {
            get { return GlobalVariables.m_Log; }
            set { GlobalVariables.m_Log = value; }
        }
    }
}
